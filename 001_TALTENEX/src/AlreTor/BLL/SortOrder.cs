namespace AlreTor.BLL
{
    /// <summary>
    /// The order of a list; Ascending (oldest or smallest first) is 0, the default.
    /// </summary>
    public enum SortOrder
    {
        Ascending,
        Descending
    }
}
