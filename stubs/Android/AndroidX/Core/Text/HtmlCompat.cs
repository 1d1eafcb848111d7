// Plain Android stand-in (stubs/): AndroidX's HtmlCompat. FromHtml turns HTML into its text as
// Android's legacy mode does: whitespace collapses, <br> breaks a line, a block ends with a blank
// line, tags go and entities are decoded.
using System.Net;
using System.Text.RegularExpressions;
using Android.Text;

namespace AndroidX.Core.Text
{
    public partial class HtmlCompat
    {
        public const int FromHtmlModeLegacy = 0;

        public static ISpanned FromHtml(string source, int flags)
        {
            var text = Regex.Replace(source ?? "", @"\s+", " ");
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"</(p|div|h[1-6]|li|blockquote)\s*>", "\n\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", "");
            return new SpannedString(WebUtility.HtmlDecode(text));
        }
    }
}
