namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Types (categories) of sports teams (calcio)
    /// </summary>
    public enum TeamTypes{

	    /// <summary>
	    /// Club is value 0 and is the default type.
	    /// </summary>
	    Club,
	    NTeam

    }

}
