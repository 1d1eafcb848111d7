namespace TALTENEX.Fodbold.BLL{

    /// <summary>
    /// Font styles (typefaces) embedded in the framework
    /// </summary>
    public enum TALTENEXFontWeight{

	    /// <summary>
	    /// Implicit values follow declared order; adding a weight in the middle renumbers the rest.
	    /// </summary>
	    Bold,
	    BoldCondensed,
        BoldWide,
	    Regular,
	    RegularCondensed,
        RegularWide

    }

}
