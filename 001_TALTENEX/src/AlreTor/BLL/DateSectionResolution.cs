namespace AlreTor.BLL
{
    /// <summary>
    /// The span a dated list is grouped (sectioned) or stepped by; None is no grouping.
    /// </summary>
    public enum DateSectionResolution
    {
        None,
        Days,
        Weeks,
        Months
    }
}
