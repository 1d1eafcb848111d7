using Android.Content;
using Android.Webkit;

namespace TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView
{
    /// <summary>The web view of the full-screen overlay, with JavaScript on for the pages it shows.</summary>
    public class ExtendedWebView : WebView
    {
        public ExtendedWebView(Context context) : base(context)
        {
            Settings.JavaScriptEnabled = true;
        }
    }
}
