/*
 * Registers a lookup that maps Java class names under one package prefix to .NET type names.
 * RegisterPackages hands the prefix and its converter to TypeManager; on a request, the converter
 * builds its mapping table on first use and resolves the match with Type.GetType.
 */
using System;

namespace Java.Interop {
	// The universe of registered types is scattered across various packages.
	class __TypeRegistrations {

		static string[]? package_com_facebook_mappings;

		public static void RegisterPackages ()
		{
			TypeManager.RegisterPackages (new string[]{ "com/facebook" }, new Converter<string, Type>[]{ lookup_com_facebook_package });
		}
		
		[System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2057", Justification = "https://github.com/dotnet/android/issues/7009")]
		static Type? Lookup (string[] mappings, string javaType)
		{
			var dotnetType = TypeManager.LookupTypeMapping (mappings, javaType);
			// With no mapping the result is null and Type.GetType is never called.
			if (dotnetType == null)
				 return null;
			return Type.GetType (dotnetType);
		}

		static Type? lookup_com_facebook_package (string klass)
		{
			// Builds the table once only; each entry is Java name, colon, .NET name, where $ marks
			// a nested Java class and / a nested .NET type.
			package_com_facebook_mappings ??= new string[]{
				"com/facebook/CallbackManager$ActivityResultParameters:Com.Facebook.ICallbackManager/ActivityResultParameters",
				"com/facebook/CallbackManager$Factory:Com.Facebook.ICallbackManager/Factory",
			};
			return Lookup (package_com_facebook_mappings, klass);
		}
	}
}
