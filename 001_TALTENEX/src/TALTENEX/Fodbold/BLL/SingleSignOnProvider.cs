namespace TALTENEX.Fodbold.BLL{

	public enum SingleSignOnProvider{

		/// <summary>
		/// Used as value for unknown or unidentified provider
		/// </summary>
		Undefined,

		/// <summary>
		/// Facebook is 1 and Apple is 2.
		/// </summary>
		Facebook,
		Apple

	}

}
