using System.Globalization;

namespace AlreTor.BLL
{
    /// <summary>
    /// Text helpers shared by the app's messages and web views.
    /// </summary>
    public static partial class StringUtils
    {
        /// <summary>
        /// The html inside a content-editable div with the given id and font size (px), after a
        /// viewport meta tag fixed at the given scale.
        /// </summary>
        public static string GetEditableHtmlWithViewport(string html, string divId, int fontSize, float scale)
        {
            var s = scale.ToString(CultureInfo.InvariantCulture);
            return $"<meta name='viewport' content='width=device-width, initial-scale={s},maximum-scale={s}'/>"
                 + $"<div id='{divId}' contenteditable='true' style='font-size:{fontSize}px;'>{html ?? ""}</div>";
        }

        /// <summary>
        /// The line break the app's messages use.
        /// </summary>
        public static string NewLine => Environment.NewLine;
    }
}
