using Android.Runtime;

namespace Java.Interop {
	internal class __TypeRegistrations {
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		public static void RegisterPackages ()
		{
			// The two arrays pair by index: each package prefix is served by the converter at the
			// same position, so reorder them together.
			global::Java.Interop.TypeManager.RegisterPackages (new[] {
				"com/caldetra",
				"com/caldetra/xamarin",
			}, new[] {
				new global::System.Converter<string, global::System.Type> (lookup_com_caldetra_package),
				new global::System.Converter<string, global::System.Type> (lookup_com_caldetra_xamarin_package),
			});
		}
		
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		static global::System.Type Lookup (string[] mappings, string javaType)
		{
			string assemblyQualifiedName = global::Java.Interop.TypeManager.LookupTypeMapping (mappings, javaType);
			// Null means the Java type has no mapping, or the mapped managed type could not be
			// loaded.
			return assemblyQualifiedName == null ? null : global::System.Type.GetType (assemblyQualifiedName);
		}
		
		static string[] package_com_caldetra_mappings;
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		static global::System.Type lookup_com_caldetra_package (string klass)
		{
			// Built on first lookup without a lock; racing callers only rebuild an identical
			// array.
			if (package_com_caldetra_mappings == null) {
				package_com_caldetra_mappings = new string[]{            "com/caldetra/CaldeTra:Com.internals.CaldeTra.CaldeTra",            "com/caldetra/CaldeTraKtxInternal:Com.internals.CaldeTra.CaldeTraKtxInternal",        };
			}
			return Lookup (package_com_caldetra_mappings, klass);
		}

		static string[] package_com_caldetra_xamarin_mappings;
		[global::System.Runtime.Versioning.SupportedOSPlatformAttribute ("android21.0")]
		static global::System.Type lookup_com_caldetra_xamarin_package (string klass)
		{
			if (package_com_caldetra_xamarin_mappings == null) {
				package_com_caldetra_xamarin_mappings = new string[]{            "com/caldetra/xamarin/XamarinAPI:Com.internals.CaldeTra.UXXam",        };
			}
			return Lookup (package_com_caldetra_xamarin_mappings, klass);
		}
	}
}
