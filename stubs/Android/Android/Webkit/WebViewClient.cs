// Plain Android stand-in (stubs/): a web view's client, told of page loads and asked about
// navigations; by default it lets the view load every URL itself.
namespace Android.Webkit
{
    public partial class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }

        public virtual void OnPageFinished(WebView view, string url) { }

        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
    }
}
