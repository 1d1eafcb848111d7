// Plain Android stand-in (stubs/): a web view's browser-UI client; there is no browser UI here.
namespace Android.Webkit
{
    public partial class WebChromeClient : Java.Lang.Object
    {
    }
}
