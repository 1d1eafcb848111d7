namespace AlreTor.BLL
{
    /// <summary>
    /// Kind of a status shown next to a value (a tag, a field's status line).
    /// </summary>
    public enum StatusStyle
    {
        Neutral,
        Positive,
        Negative,
        Warning,
        Success,
        Failure
    }
}
