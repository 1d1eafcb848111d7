/*
 * Tells the Java interop type manager which managed types stand for Java classes under two package
 * prefixes, through lookup callbacks it calls with a Java class name.
 */
using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		public static void RegisterPackages ()
		{
			// The package array and converter array are matched by index, so a new package needs
			// its callback at the same position.
			global::Java.Interop.TypeManager.RegisterPackages (new[] {
				"com/uxcam",
				"com/uxcam/xamarin",
			}, new[] {
				new global::System.Converter<string, global::System.Type> (lookup_com_uxcam_package),
				new global::System.Converter<string, global::System.Type> (lookup_com_uxcam_xamarin_package),
			});
		}
		
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			string assemblyQualifiedName = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java class with no mapping yields null rather than an exception, and Type.GetType
			// also returns null if the named type cannot be loaded.
			return assemblyQualifiedName == null ? null : global::System.Type.GetType (assemblyQualifiedName);
		}
		
		static string[] package_com_uxcam_mappings;
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		static global::System.Type lookup_com_uxcam_package (string klass)
		{
			// Each table is built on the first lookup for its package and kept; each entry pairs a
			// Java class name with a managed type name, separated by a colon.
			if (package_com_uxcam_mappings == null) {
				package_com_uxcam_mappings = new string[]{            "com/uxcam/UXCam:Com.internals.UXCam.UXCam",            "com/uxcam/UXCamKtxInternal:Com.internals.UXCam.UXCamKtxInternal",        };
			}
			return Lookup (package_com_uxcam_mappings, klass);
		}

		static string[] package_com_uxcam_xamarin_mappings;
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		static global::System.Type lookup_com_uxcam_xamarin_package (string klass)
		{
			if (package_com_uxcam_xamarin_mappings == null) {
				package_com_uxcam_xamarin_mappings = new string[]{            "com/uxcam/xamarin/XamarinAPI:Com.internals.UXCam.UXXam",        };
			}
			return Lookup (package_com_uxcam_xamarin_mappings, klass);
		}
	}
}
