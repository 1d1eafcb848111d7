namespace AlreTor.BLL
{
    public enum ListSectionCollapsibleState
    {
        Expanded,
        Collapsed
    }
}
