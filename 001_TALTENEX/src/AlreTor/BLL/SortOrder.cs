namespace AlreTor.BLL
{
    public enum SortOrder
    {
        Ascending,
        Descending
    }
}
