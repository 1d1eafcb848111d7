namespace AlreTor.BLL
{
    /// <summary>
    /// Size class of a control (button, search bar); the views map each to their own heights.
    /// </summary>
    public enum SizeCategory
    {
        XXSmall,
        XSmall,
        ExtraSmall,
        Small,
        Normal,
        Medium,
        ExtraMedium,
        Large,
        ExtraLarge,
        XLarge,
        Huge
    }
}
