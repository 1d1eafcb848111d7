namespace AlreTor.BLL
{
    /// <summary>
    /// The side of a match a team, player or event belongs to.
    /// </summary>
    public enum TeamSide
    {
        None,
        Home,
        Away
    }
}
