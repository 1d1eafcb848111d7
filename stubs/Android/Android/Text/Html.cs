// Plain Android stand-in (stubs/): android.text.Html, as HtmlCompat's legacy mode.
namespace Android.Text
{
    public partial class Html : Java.Lang.Object
    {
        public static ISpanned FromHtml(string source) => AndroidX.Core.Text.HtmlCompat.FromHtml(source, AndroidX.Core.Text.HtmlCompat.FromHtmlModeLegacy);
    }
}
