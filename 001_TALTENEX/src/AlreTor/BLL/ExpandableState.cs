namespace AlreTor.BLL
{
    /// <summary>
    /// Whether an expandable item is open or closed, or on its way between the two. Undefined is
    /// the state before anything was set.
    /// </summary>
    public enum ExpandableState
    {
        Undefined,
        Collapsed,
        Expanding,
        Expanded,
        Collapsing
    }
}
