namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Font styles (typefaces) embedded in the framework
    /// </summary>
    public enum MontserratFontWeight { 

	    /// <summary>
	    /// Values follow alphabetical declared order from Black at 0 to Thin at 9.
	    /// </summary>
	    Black,
	    Bold,
	    ExtraBold,
	    ExtraLight,
	    Italic,
	    Light,
	    Medium,
	    Regular,
	    SemiBold,
	    Thin

    }

}
