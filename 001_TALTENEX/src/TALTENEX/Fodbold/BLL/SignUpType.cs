namespace TALTENEX.Fodbold.BLL{

    public enum SignUpType{

	    /// <summary>
	    /// Undefined is value 0 and is the default type.
	    /// </summary>
	    Undefined,
	    Auto,
	    Manual,
	    Available,
	    Selected,

	    /// <summary>
	    /// The names the activity form uses: members sign up on a list themselves (Manual), or say
	    /// they are available and the coach selects (Available).
	    /// </summary>
	    OnList = Manual,
	    OnInfo = Available

    }

}
