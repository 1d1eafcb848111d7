// Plain Android stand-in (stubs/): a web view, named by the bindings as a parameter. Nothing draws or loads.
namespace Android.Webkit
{
    public partial class WebView : Android.Views.View
    {
        public WebView(Android.Content.Context context) : base(context) { }
    }
}
