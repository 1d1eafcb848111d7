// Plain Android stand-in (stubs/): a web view with no browser engine. It keeps the page it is told
// to load (a URL, or HTML data with its base URL) and runs its client's page-started and
// page-finished at once; each script handed to it is kept with its result callback, which the page
// (the host playing it) may answer. A navigation that the page makes is put to the client first.
using System.Collections.Generic;

namespace Android.Webkit
{
    public partial class WebView : Android.Widget.AbsoluteLayout
    {
        /// <summary>The objects the page's scripts may call, by the name they see.</summary>
        public System.Collections.Generic.Dictionary<string, Java.Lang.Object> JavascriptInterfaces { get; } = new System.Collections.Generic.Dictionary<string, Java.Lang.Object>();

        public virtual void AddJavascriptInterface(Java.Lang.Object obj, string interfaceName) => JavascriptInterfaces[interfaceName] = obj;

        public WebView(Android.Content.Context context) : this(context, null) { }

        public WebView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public WebSettings Settings { get; } = new WebSettings();

        public WebViewClient WebViewClient { get; private set; } = new WebViewClient();

        public WebChromeClient WebChromeClient { get; private set; }

        public string Url { get; private set; }

        /// <summary>The HTML of a page loaded from data, and the base URL its references resolve against.</summary>
        public string Data { get; private set; }

        public string BaseUrl { get; private set; }

        public List<(string Script, IValueCallback Callback)> EvaluatedScripts { get; } = new List<(string, IValueCallback)>();

        public virtual void SetWebViewClient(WebViewClient client) => WebViewClient = client ?? new WebViewClient();

        public virtual void SetWebChromeClient(WebChromeClient client) => WebChromeClient = client;

        public virtual void LoadUrl(string url)
        {
            // A javascript: URL runs its script in the page shown; it loads no page.
            if (url != null && url.StartsWith("javascript:"))
            {
                EvaluatedScripts.Add((url.Substring("javascript:".Length), null));
                return;
            }
            Data = null;
            BaseUrl = null;
            Load(url);
        }

        public virtual void LoadData(string data, string mimeType, string encoding) => LoadDataWithBaseURL(null, data, mimeType, encoding, null);

        public virtual void LoadDataWithBaseURL(string baseUrl, string data, string mimeType, string encoding, string historyUrl)
        {
            Data = data;
            BaseUrl = baseUrl;
            Load(string.IsNullOrEmpty(historyUrl) ? baseUrl ?? "about:blank" : historyUrl);
        }

        readonly List<string> history = new List<string>();

        /// <summary>The headers sent with the last page loaded by URL.</summary>
        public IDictionary<string, string> RequestHeaders { get; private set; }

        public virtual void LoadUrl(string url, IDictionary<string, string> additionalHttpHeaders)
        {
            LoadUrl(url);
            RequestHeaders = additionalHttpHeaders;
        }

        public bool CanGoBack() => history.Count > 1;

        /// <summary>Back to the page before in this view's history.</summary>
        public void GoBack()
        {
            if (!CanGoBack())
                return;
            history.RemoveAt(history.Count - 1);
            var previous = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            Load(previous);
        }

        void Load(string url)
        {
            RequestHeaders = null;
            history.Add(url);
            Url = url;
            WebViewClient.OnPageStarted(this, url, null);
            WebViewClient.OnPageFinished(this, url);
        }

        public virtual void EvaluateJavascript(string script, IValueCallback resultCallback)
            => EvaluatedScripts.Add((script, resultCallback));

        /// <summary>
        /// The page navigates to a URL (a link, or a page script setting the location): the client
        /// may take it over; otherwise the view loads it.
        /// </summary>
        public void NavigateFromPage(string url)
        {
            if (!WebViewClient.ShouldOverrideUrlLoading(this, new WebResourceRequest(Android.Net.Uri.Parse(url))))
                LoadUrl(url);
        }

        sealed partial class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
        {
            public WebResourceRequest(Android.Net.Uri url) { Url = url; }

            public Android.Net.Uri Url { get; }

            /// <summary>A navigation from the page is a tap on a link, not a redirect.</summary>
            public bool IsRedirect => false;

            public bool IsForMainFrame => true;

            public string Method => "GET";

            public bool HasGesture => true;
        }
    }
}
