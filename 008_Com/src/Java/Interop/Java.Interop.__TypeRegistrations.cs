#pragma warning disable 1591



namespace Java.Interop {
	/// <summary>
	///  This class generates registration data for any API that is bundled by Xamarin.Android for use by generated
	///  Android bindings. It contains a list of all packages and corresponding types that will be registered to
	///  enable loading of generated Android API wrappers.
	/// </summary>
	/// <remarks>
	///  This class is automatically generated when binding android libraries.
	/// </remarks>
	class __TypeRegistrations {
		
		// stores package to type mappings for the com.facebook.gamingservices.model android library project
		static string[] package_com_facebook_gamingservices_model_mappings;
		
		// stores package to type mappings for the com.facebook.gamingservices android library project
		static string[] package_com_facebook_gamingservices_mappings;
		
		public static void RegisterPackages ()
		{
			// The two arrays are matched by index. The converter at position i resolves Java names
			// under package i, so both lists must stay in the same order.
			TypeManager.RegisterPackages (
				new string[]{"com/facebook/gamingservices/model", "com/facebook/gamingservices"},

				new System.Converter<string, System.Type>[]{(System.Converter<string, System.Type>)lookup_com_facebook_gamingservices_model_package, (System.Converter<string, System.Type>)lookup_com_facebook_gamingservices_package});
		}
		
		/// <summary>
		/// Type.GetType on a name built at run time cannot be followed by the trimmer, hence the
		/// suppression.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.UnconditionalSuppressMessage ("Trimming", "IL2057", Justification = "Android contract types are preserved by Android workload.")]
		static System.Type Lookup (string[] mappings, string javaType)
		{
			string type = TypeManager.LookupTypeMapping (mappings, javaType);
			// A Java name without an entry yields null rather than an exception.
			return type == null ? null : System.Type.GetType (type);
		}
		
		static System.Type lookup_com_facebook_gamingservices_model_package (string klass)
		{
			// The table is built on first lookup without a lock. A racing second build produces an
			// identical array, so either assignment is equivalent.
			if (package_com_facebook_gamingservices_model_mappings == null) {
				package_com_facebook_gamingservices_model_mappings = new string[]{
						"com/facebook/gamingservices/model/ContextChooseContent$CREATOR:Com.Facebook.Gamingservices.Model.ContextChooseContent/Creator",
						"com/facebook/gamingservices/model/ContextCreateContent$CREATOR:Com.Facebook.Gamingservices.Model.ContextCreateContent/Creator",
						"com/facebook/gamingservices/model/ContextSwitchContent$CREATOR:Com.Facebook.Gamingservices.Model.ContextSwitchContent/Creator",
				};
			}
			return Lookup (package_com_facebook_gamingservices_model_mappings, klass);
		}
		
		static System.Type lookup_com_facebook_gamingservices_package (string klass)
		{
			if (package_com_facebook_gamingservices_mappings == null) {
				package_com_facebook_gamingservices_mappings = new string[]{
						"com/facebook/gamingservices/Tournament$CREATOR:Com.Facebook.Gamingservices.Tournament/Creator",
						"com/facebook/gamingservices/TournamentConfig$CREATOR:Com.Facebook.Gamingservices.TournamentConfig/Creator",
				};
			}
			return Lookup (package_com_facebook_gamingservices_mappings, klass);
		}
	}
}
