namespace TALTENEX.Fodbold.BLL{

	/// <summary>
	/// Used when requesting filtered news information from the app's Model service layer. 
	/// </summary>
	public enum NotificationContext{

		/// <summary>
		/// None is value 0; this is the enum NotificationContext, not NewsContext.
		/// </summary>
		None,
		News,
		MyTeams

	}

}
