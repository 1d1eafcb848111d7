// Plain Android stand-in (stubs/): a web view's browser-UI client; there is no browser UI here, so a
// script's dialogs are left to the default (not handled) and no custom view is shown.
namespace Android.Webkit
{
    public partial class WebChromeClient : Java.Lang.Object
    {
        public WebChromeClient() { }

        public virtual bool OnJsAlert(WebView view, string url, string message, JsResult result) => false;

        public virtual bool OnJsConfirm(WebView view, string url, string message, JsResult result) => false;

        public virtual bool OnJsPrompt(WebView view, string url, string message, string defaultValue, JsPromptResult result) => false;

        public virtual void OnReceivedTouchIconUrl(WebView view, string url, bool precomposed) { }

        public virtual void OnShowCustomView(Android.Views.View view, ICustomViewCallback callback) { }

        public virtual void OnHideCustomView() { }

        public virtual void OnProgressChanged(WebView view, int newProgress) { }

        public virtual void OnReceivedTitle(WebView view, string title) { }

        public partial interface ICustomViewCallback : Android.Runtime.IJavaObject
        {
            void OnCustomViewHidden();
        }
    }

    public partial class JsResult : Java.Lang.Object
    {
        public bool? Confirmed { get; private set; }

        public void Confirm() => Confirmed = true;

        public void Cancel() => Confirmed = false;
    }

    public partial class JsPromptResult : JsResult
    {
        public string Result { get; private set; }

        public void Confirm(string result)
        {
            Result = result;
            Confirm();
        }
    }
}
