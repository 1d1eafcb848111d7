namespace AlreTor.BLL
{
    /// <summary>
    /// Which side of a match a team, event or result belongs to; None is neither.
    /// </summary>
    public enum TeamSide
    {
        None,
        Home,
        Away
    }
}
