namespace TALTENEX.Fodbold.BLL{

    public enum SignUpType{

	    /// <summary>
	    /// Undefined is value 0 and is the default type.
	    /// </summary>
	    Undefined,
	    Auto,
	    Manual,
	    Available,
	    Selected

    }

}
