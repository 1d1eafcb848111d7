namespace AlreTor.BLL
{
    /// <summary>
    /// Text helpers shared by the app's messages.
    /// </summary>
    public static partial class StringUtils
    {
        /// <summary>
        /// The line break the app's messages use.
        /// </summary>
        public static string NewLine => Environment.NewLine;
    }
}
