namespace AlreTor.BLL
{
    /// <summary>
    /// What a calendar subscription holds.
    /// </summary>
    public enum ICalContentType
    {
        Match,
        MatchProgram,
        HOActivities
    }
}
