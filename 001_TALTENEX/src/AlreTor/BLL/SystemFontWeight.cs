namespace AlreTor.BLL
{
    /// <summary>
    /// Font weights, thinnest first. DemiBold is the same weight as SemiBold.
    /// </summary>
    public enum SystemFontWeight
    {
        Thin,
        ExtraLight,
        Light,
        Regular,
        Medium,
        SemiBold,
        DemiBold = SemiBold,
        Bold,
        ExtraBold,
        Black,
        REGULAR = Regular,
        BOLD = Bold
    }
}
