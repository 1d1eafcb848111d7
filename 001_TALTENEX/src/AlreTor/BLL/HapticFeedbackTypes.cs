namespace AlreTor.BLL
{
    /// <summary>
    /// The kinds of haptic feedback a view model can ask the screen for. None is the idle value
    /// (no request).
    /// </summary>
    public enum HapticFeedbackTypes
    {
        None,
        Unspecified,
        Success,
        Warning,
        Error,
        TimesClockPunchIn,
        TimesClockPunchOut
    }
}
