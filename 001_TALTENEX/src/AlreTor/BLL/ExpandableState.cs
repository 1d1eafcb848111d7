namespace AlreTor.BLL
{
    /// <summary>
    /// State of content that folds out and in; Expanding and Collapsing last while it animates.
    /// </summary>
    public enum ExpandableState
    {
        Undefined,
        Expanded,
        Collapsed,
        Expanding,
        Collapsing
    }
}
