namespace AlreTor.BLL
{
    /// <summary>
    /// The kind of a user message (message bar, snack bar, HUD), which picks its colours and icon.
    /// </summary>
    public enum MessageType
    {
        Undefined,
        Info,
        Success,
        Warning,
        Error
    }
}
