using Android.Content;
using Android.Graphics;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The measures and colours every dialog shares: the padding around its content, the
    /// rounding of its outer corners and its title bar.
    /// </summary>
    public static class SSDialogSettings
    {
        public static int ContentPadding => 15.Px();

        public static float OuterCornerRadius => 8.Px();

        public static float TitleMinHeight => 40.Px();

        public static Color TitleTextColor { get; set; } = new Color(25, 25, 25);

        public static Color DelimiterColor { get; set; } = new Color(0, 0, 0, 26);
    }

    public static class SSDialog
    {
        /// <summary>A thin line dividing a dialog's title or content from what follows.</summary>
        public static FrameLayout GetDelimiter(Context context)
        {
            var delimiter = new FrameLayout(context);
            delimiter.SetBackgroundColor(SSDialogSettings.DelimiterColor);
            return delimiter;
        }
    }
}
