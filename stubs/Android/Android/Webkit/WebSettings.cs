// Plain Android stand-in (stubs/): a web view's settings keep what is set on them.
namespace Android.Webkit
{
    public partial class WebSettings : Java.Lang.Object
    {
        public string DefaultTextEncodingName { get; set; }

        public bool AllowFileAccess { get; set; }

        public bool JavaScriptEnabled { get; set; }
    }
}
