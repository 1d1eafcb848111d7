namespace TALTENEX.Fodbold.BLL{

	/// <summary>
	/// Used for Landscape android use and other related specific issues where the View Model is shared across two views
	/// </summary>
    public enum ViewContext{

	    /// <summary>
	    /// Undefined is value 0; each other member names the view sharing the view model.
	    /// </summary>
	    Undefined,
	    UserTeamList,
	    UserTeamListExpired,
	    UserAccountOptions,
	    GenderSelection
    }

}
