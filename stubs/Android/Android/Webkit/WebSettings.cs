// Plain Android stand-in (stubs/): a web view's settings keep what is set on them.
namespace Android.Webkit
{
    public partial class WebSettings : Java.Lang.Object
    {
        public bool JavaScriptEnabled { get; set; }
    }
}
