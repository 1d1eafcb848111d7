/*
 * Registers three Java package prefixes with TypeManager. Each prefix is paired with a function
 * that turns a JNI class name from that package into a managed Type. Each function fills its
 * mapping table on first use and then hands the search to Lookup, which returns null when nothing
 * matches.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Android.Runtime;

namespace Java.Interop
{
	[global::System.Runtime.CompilerServices.IgnoresAccessChecksToAttribute ("Mono.Android")]
	partial class __TypeRegistrations {
		static string[] package_com_facebook_internal_mappings;
		static string[] package_com_facebook_internal_logging_dumpsys_mappings;
		static string[] package_com_facebook_share_mappings;

		public static void RegisterPackages ()
		{
			// Prefixes and converters are paired by position, so the two arrays must keep the same
			// order and the same length.
			TypeManager.RegisterPackages (
					new[] {
						"com/facebook/internal",
						"com/facebook/internal/logging/dumpsys",
						"com/facebook/share",
					},
					new Converter<string, Type>[] {
						lookup_com_facebook_internal_package,
						lookup_com_facebook_internal_logging_dumpsys_package,
						lookup_com_facebook_share_package,
					});
		}

		[UnconditionalSuppressMessage ("Trimming", "IL2057",
				Justification="Caller uses DynamicallyAccessedMembers to preserve property: https://github.com/xamarin/java.interop/issues/736")]
		static Type Lookup (string[] mappings, string javaType)
		{
			// A null result from LookupTypeMapping means no entry matched, and the method then
			// returns null. Type.GetType also yields null when the named type cannot be loaded.
			var assemblyQualifiedName = TypeManager.LookupTypeMapping (mappings, javaType);
			return assemblyQualifiedName == null ? null : Type.GetType (assemblyQualifiedName);
		}

		static Type lookup_com_facebook_internal_package (string klass)
		{
			// The array is built on the first call and reused after that. Each entry pairs a JNI
			// class name with a managed type name, joined by a colon.
			if (package_com_facebook_internal_mappings == null) {
				package_com_facebook_internal_mappings = new string[]{
					"com/facebook/internal/DialogFeature$DefaultImpls:Com.Facebook.Internal.IDialogFeature/DefaultImpls",
				};
			}
			return Lookup (package_com_facebook_internal_mappings, klass);
		}

		static Type lookup_com_facebook_internal_logging_dumpsys_package (string klass)
		{
			if (package_com_facebook_internal_logging_dumpsys_mappings == null) {
				package_com_facebook_internal_logging_dumpsys_mappings = new string[]{
					"com/facebook/internal/logging/dumpsys/EndToEndDumper$Companion:Com.Facebook.Internal.Logging.Dumpsys.IEndToEndDumper/Companion",
				};
			}
			return Lookup (package_com_facebook_internal_logging_dumpsys_mappings, klass);
		}

		static Type lookup_com_facebook_share_package (string klass)
		{
			if (package_com_facebook_share_mappings == null) {
				package_com_facebook_share_mappings = new string[]{
					"com/facebook/share/Sharer$Result:Com.Facebook.Share.ISharer/Result",
				};
			}
			return Lookup (package_com_facebook_share_mappings, klass);
		}
	}
}
