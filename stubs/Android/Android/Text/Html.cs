// Plain Android stand-in (stubs/): android.text.Html, as HtmlCompat's legacy mode.
namespace Android.Text
{
    public partial class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source) => AndroidX.Core.Text.HtmlCompat.FromHtml(source, AndroidX.Core.Text.HtmlCompat.FromHtmlModeLegacy);

        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => AndroidX.Core.Text.HtmlCompat.FromHtml(source, (int)flags);
    }

    [System.Flags]
    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        SeparatorLineBreakParagraph = 1,
        SeparatorLineBreakHeading = 2,
        SeparatorLineBreakListItem = 4,
        SeparatorLineBreakList = 8,
        SeparatorLineBreakDiv = 16,
        SeparatorLineBreakBlockquote = 32,
        ModeCompact = 63,
    }
}
