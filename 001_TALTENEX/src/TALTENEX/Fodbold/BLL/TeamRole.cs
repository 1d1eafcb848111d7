namespace TALTENEX.Fodbold.BLL{

    public enum TeamRole {

	    // Need to be in sync with values used on server side
	    NotSet			= 0,
	    /// <summary>
	    /// Values are explicit so they match the server's numbers.
	    /// </summary>
	    Coach			= 1,
	    Player			= 2,
	    ContactPerson	= 3
    }

}
