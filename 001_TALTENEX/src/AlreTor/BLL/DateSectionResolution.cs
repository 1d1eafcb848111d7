namespace AlreTor.BLL
{
    /// <summary>
    /// The unit a dated list is split into sections by (or stepped by); None is 0, so an unset
    /// value gives no sections.
    /// </summary>
    public enum DateSectionResolution
    {
        None,
        Days,
        Weeks,
        Months
    }
}
