/*
 * An Android WebView subclass that loads HTML or URLs, sends tapped links to deep-link, mail,
 * phone, browser or in-place handling, and reports the page body's height and margins back to C#.
 * Each finished page makes the client call GetHtmlDimensions, which runs a javascript: URL calling
 * the exported DimensionsProcessor.Process. That call hops to the main thread, scales the values
 * by ViewportScale, raises HtmlDimensionsChanged, and schedules the next poll two seconds later.
 * LoadUrl records the host of every non-javascript URL in _authHost, and the client hands HTTP
 * credentials only to that host. ScrollEnabled can switch scrolling off entirely, and touches are
 * grouped into sessions reported through callbacks.
 */
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using Java.Interop;
using Microsoft.Maui.ApplicationModel;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Notification;
using AlreTor.BLL.Utilities;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class SSWebView : WebView
    {
        // Property to set value of InitialHtmlPaddingBottom
        public int InitialHtmlPaddingBottom { get; set; } = 0;
        /// <summary>
        /// Invoked by Client.OnReceivedHttpError with the failing response; when left null, HTTP
        /// errors are ignored.
        /// </summary>
        public Action<WebResourceResponse> OnHttpError { get; set; }

        /// <summary>
        /// Optional configuration; when given, the constructor loads its Source and keeps the view
        /// subscribed to later source updates.
        /// </summary>
        private WebViewConfiguration _webViewConfiguration = null;

        /// <summary>
        /// The setter also hides the vertical scrollbar and switches overscroll off, while
        /// OverScrollBy, ScrollTo and ComputeScroll read the backing field to block movement.
        /// </summary>
        public bool ScrollEnabled
        {
            get => _scrollEnabled;
            set
            {
                _scrollEnabled = value;
                VerticalScrollBarEnabled = value;
                OverScrollMode = _scrollEnabled ? OverScrollMode.Always : OverScrollMode.Never;
            }
        }

        public bool UseCustomFontIfAvailable { get; set; } = false;

        public event EventHandler<HtmlDimensions> HtmlDimensionsChanged;

        private bool _scrollEnabled = true;
        public bool OpenLinksExternally { get; set; } = true;
        /// <summary>
        /// Set by LoadHtml and used to convert the CSS pixel values reported by JavaScript, e.g. a
        /// body height of "800" at scale 1.5 becomes 1200.
        /// </summary>
        public float ViewportScale { get; private set; } = 1;

        /// <summary>
        /// The same instance is mutated and passed to every HtmlDimensionsChanged call, so a
        /// handler that keeps it sees later values.
        /// </summary>
        private readonly HtmlDimensions _htmlDimensions = new HtmlDimensions();
        /// <summary>
        /// Counts only changes in body height, not polls; reaching MaxHtmlDimensionCalculationCount
        /// stops the re-polling.
        /// </summary>
        private int _countHtmlDimensionCalculations = 0;
        public int MaxHtmlDimensionCalculationCount { get; set; } = int.MaxValue;
        /// <summary>
        /// Main-looper handler for the delayed re-polls; it is disposed and nulled on detach, and
        /// the null-conditional post then ends the polling loop.
        /// </summary>
        private Handler _htmlDimensionsTrigger = new Handler(Looper.MainLooper);
        private bool _touchSessionInProgress = false;
        private bool _touchSessionDidMove = false;
        private PointF _touchSessionBeginPosition;
        /// <summary>
        /// Host of the last non-javascript URL passed to LoadUrl; compared in
        /// OnReceivedHttpAuthRequest.
        /// </summary>
        private string _authHost = null;

        public SSWebView(Context context) : this(context, null)
        {
            // Init handled in second delegating constructor
        }

        /// <summary>
        /// The JavaScript bridge and client are registered before the configured source is loaded,
        /// so the first page can already report its dimensions and route its links.
        /// </summary>
        public SSWebView(Context context, WebViewConfiguration webViewConfiguration) : base(context)
        {
            _webViewConfiguration = webViewConfiguration;
            WebSettings settings = this.Settings;
            settings.DefaultTextEncodingName = "utf-8";
            settings.JavaScriptEnabled = true;
            settings.AllowFileAccess = true;

            HtmlDimensionsProcessor htmlDimensionsProcessor = new HtmlDimensionsProcessor()
            {
                DimensionsProcessed = (ValueTuple<string, string, string> dimensions) =>
                {
                    // Without a subscriber nothing is processed and no further poll is posted, so
                    // polling stops until the next page finishes.
                    if (HtmlDimensionsChanged != null)
                    {
                        // bodyHeight
                        int bodyInnerHeight = (dimensions.Item1.ToInt() * ViewportScale).RoundedInt();
                        // Only a change in height updates the stored values and raises the event;
                        // a margin change with the same height is not reported.
                        if (bodyInnerHeight != _htmlDimensions.BodyInnerHeight)
                        {
                            _countHtmlDimensionCalculations++;

                            _htmlDimensions.BodyInnerHeight = bodyInnerHeight;
                            _htmlDimensions.BodyMarginTop = (dimensions.Item2.RemoveEnding("px").ToInt() * ViewportScale).RoundedInt();
                            _htmlDimensions.BodyMarginBottom = (dimensions.Item3.RemoveEnding("px").ToInt() * ViewportScale).RoundedInt();

                            HtmlDimensionsChanged(this, _htmlDimensions);
                        }
                        // The next poll is scheduled whether or not this one found a change, 2000
                        // ms later.
                        if (MaxHtmlDimensionCalculationCount > _countHtmlDimensionCalculations)
                        {
                            _htmlDimensionsTrigger?.PostDelayed(() => { GetHtmlDimensions(); }, 2000);
                        }
                    }
                }
            };
            // The name must match window.DimensionsProcessor in the script built by
            // GetHtmlDimensions.
            AddJavascriptInterface(htmlDimensionsProcessor, "DimensionsProcessor");

            Client client = new Client(this);
            SetWebViewClient(client);
            // Called from ShouldOverrideUrlLoading for every non-redirect navigation. App deep
            // links come first; those the app cannot handle itself are handed to the notification
            // center.
            client.LinkTapped = (string link) =>
            {
                if (AppResources.IsAppDeepLink(link))
                {
                    if (!AppResources.HandleDeepLinkByApp(link))
                    {
                        SSNotificationCenter.Current.AddDeepLink(link, true);
                    }
                }
                else if (link.IsMailTo())
                {
                    HandleMailTo(link);
                }
                else if (link.IsTel())
                {
                    HandleTel(link);
                }
                else if (OpenLinksExternally)
                {
                    BrowserUtils.LaunchBrowser(link);
                }
                else
                {
                    // With OpenLinksExternally off, the link is loaded in place through LoadUrl.
                    // This does not pass through ShouldOverrideUrlLoading, so it does not loop
                    // back here. A tapped link does not become the credentials host.
                    base.LoadUrl(link);
                }
            };

            client.PageFinished = (url) =>
            {
                // The padding is applied once: resetting it to 0 keeps later page finishes from
                // adding it again. The javascript: URL leaves _authHost unchanged.
                if (InitialHtmlPaddingBottom > 0)
                {
                    var q = '"';
                    var scaledHeight = InitialHtmlPaddingBottom.Dp();
                    InitialHtmlPaddingBottom = 0;
                    var urlData = $"javascript:document.body.style.marginBottom={q}{scaledHeight}px{q}; void 0";
                    LoadUrl(urlData);
                }
            };
             // Assigning UpdateSource lets later configuration updates reload this view through
             // LoadSource.
             if (_webViewConfiguration != null)
            {
                // This makes updating of configs applied to uipages
                _webViewConfiguration.UpdateSource = (WebViewSource source) => { LoadSource(source); };
                if (_webViewConfiguration.Source != null)
                {
                    LoadSource(_webViewConfiguration.Source);
                }

            }
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            _htmlDimensionsTrigger?.Dispose();
            _htmlDimensionsTrigger = null;
        }

        public void LoadHtml(string html) => LoadHtml(html, null);

        public void LoadHtml(string html, string baseUrl) => LoadHtml(html, baseUrl, 1);

        public void LoadHtml(string html, float viewportScale) => LoadHtml(html, null, viewportScale);

        /// <summary>
        /// The viewport scale is stored before loading so the dimension callbacks for this page
        /// scale by it; the HTML is wrapped with a viewport meta tag that uses it as both scale
        /// arguments.
        /// </summary>
        public void LoadHtml(string html, string baseUrl, float viewportScale)
        {
            ViewportScale = viewportScale;

            string prepared = html.ToHtmlWithViewportMetaTag(viewportScale, viewportScale, UseCustomFontIfAvailable);
            LoadDataWithBaseURL(baseUrl, prepared, "text/html", "utf-8", "");
        }

        /// <summary>
        /// Loads the HTML as given and leaves ViewportScale at its previous value, which the
        /// dimension scaling then keeps using.
        /// </summary>
        public void LoadHtmlRaw(string html, string baseUrl)
        {
            LoadDataWithBaseURL(baseUrl, html, "text/html", "utf-8", "");
        }

        /// <summary>
        /// Only DirectUrl and HtmlText are handled; any other source type loads nothing. HTML
        /// sources load at scale 1 through LoadHtml.
        /// </summary>
        public void LoadSource(WebViewSource source) // Used for different loading cases
        {
            switch (source.Type)
            {
                case WwwSourceType.DirectUrl:
                    {
                        LoadUrl(source.Data);
                    }
                    break;
                case WwwSourceType.HtmlText:
                    {
                        if (source.Editable)
                        {
                            string injectableHtml = StringUtils.GetEditableHtmlWithViewport(source.Data, AppResources.GetHtmlContentEditableDivID(), 12, 1f);
                            LoadHtml(injectableHtml, source.BaseUrl);
                        }
                        else
                        {
                            LoadHtml(source.Data, source.BaseUrl);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// about:blank has no host, so after Unload the auth host is null and no credentials are
        /// handed out.
        /// </summary>
        public void Unload() => LoadUrl("about:blank");

        /// <summary>
        /// A page the app loads by URL sets the host that gets the app's HTTP credentials; a
        /// javascript: URL keeps it.
        /// </summary>
        public override void LoadUrl(string url)
        {
            // A null URL is treated like a normal URL here; its parsed host is null.
            if (url?.StartsWith("javascript:", StringComparison.Ordinal) != true)
            {
                _authHost = global::Android.Net.Uri.Parse(url ?? "")?.Host;
            }
            base.LoadUrl(url);
        }

        private void HandleMailTo(string url)
        {
            // opens up native email program

            string receiverEmail = url.Split(':')[1].Trim();
            if (!receiverEmail.HasVisibleCharacters()) return;

            MailSender.Compose(receiverEmail);
        }

        /// <summary>
        /// "tel:+123 456" yields "+123 456"; a blank number does nothing.
        /// </summary>
        private void HandleTel(string url)
        {
            // opens up native phone/call program
            string telNo = url.Split(':')[1].Trim();
            if (!telNo.HasVisibleCharacters()) return;

			PhoneDialer.Dial(Context, telNo);
        }

        /// <summary>
        /// With scrolling off, the base is never called and false is returned, so no overscroll
        /// happens.
        /// </summary>
        protected override bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent)
        {
            if (_scrollEnabled)
            {
                return base.OverScrollBy(deltaX, deltaY, scrollX, scrollY, scrollRangeX, scrollRangeY, maxOverScrollX, maxOverScrollY, isTouchEvent);
            }
            return _scrollEnabled;
        }

        public override void ScrollTo(int x, int y)
        {
            if (_scrollEnabled)
            {
                base.ScrollTo(x, y);
            }
        }

        public override void ComputeScroll()
        {
            if (_scrollEnabled)
            {
                base.ComputeScroll();
            }
        }

        /// <summary>
        /// Turns WebView callbacks into the owning view's actions and reads its private _authHost.
        /// </summary>
        class Client : WebViewClient
        {
            private readonly SSWebView _webView;

            public Action<string> PageStarted { get; set; }
            public Action<string> PageFinished { get; set; }
            public Action<string> LinkTapped { get; set; }

            public Client(SSWebView webView)
            {
                _webView = webView;
            }

            public override void OnPageStarted(WebView view, String url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
                SSLogger.Log($"WebViewClient.OnPageStarted called with URL: {url}");
                PageStarted?.Invoke(url);
            }

            /// <summary>
            /// Dimensions are requested before PageFinished runs, so the padding script queued by
            /// PageFinished loads after the measuring script.
            /// </summary>
            public override void OnPageFinished(WebView view, String url)
            {
                _webView.GetHtmlDimensions();
                base.OnPageFinished(view, url);
                PageFinished?.Invoke(url);
            }

            /// <summary>
            /// Credentials are supplied only when a credential exists and the challenging host
            /// equals the last loaded host, ignoring case; otherwise the base handling applies.
            /// </summary>
            public override void OnReceivedHttpAuthRequest(WebView webView, HttpAuthHandler handler, string host, string realm)
            {
                NetworkCredential credential = AppResources.GetHttpAuthRequestCredentials();
                if (credential != null && host != null && string.Equals(host, _webView._authHost, StringComparison.OrdinalIgnoreCase))
                {
                    handler.Proceed(credential.UserName, credential.Password);
                }
                else
                {
                    base.OnReceivedHttpAuthRequest(webView, handler, host, realm);
                }
            }

            public override void OnReceivedHttpError(WebView view, IWebResourceRequest request, WebResourceResponse errorResponse)
            {
                _webView.OnHttpError?.Invoke(errorResponse);
            }

            /// <summary>
            /// Every non-redirect navigation is cancelled here and handed to LinkTapped to decide;
            /// redirects continue inside the WebView.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                if (!request.IsRedirect)
                {
                    LinkTapped?.Invoke(request.Url.ToString());
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Goes through the overridden LoadUrl as a javascript: URL, so _authHost is kept.
        /// </summary>
        private void GetHtmlDimensions()
        {
            string bodyHeightJsFunc = "document.querySelector('body').offsetHeight";
            string bodyMarginTopFunc = "window.getComputedStyle(document.body).getPropertyValue('margin-top')";
            string bodyMarginBottomFunc = "window.getComputedStyle(document.body).getPropertyValue('margin-bottom')";
            string urlData = $"javascript:window.DimensionsProcessor.Process({bodyHeightJsFunc},{bodyMarginTopFunc},{bodyMarginBottomFunc});";
            LoadUrl(urlData);
        }

        /// <summary>
        /// divId is placed inside single quotes in the script as given; the innerHTML result is
        /// unescaped and HTML-decoded by JSResult before onResult receives it.
        /// </summary>
        public void GetDivContent(string divId, Action<string> onResult)
        {
            string js = "(function() { " + $"return (document.getElementById('{divId}').innerHTML); " + "})();";
            ExecJS(js, (x) => { onResult?.Invoke(x); });
        }

        /// <summary>
        /// Every result goes through JSResult with HTML decoding switched on.
        /// </summary>
        private void ExecJS(string js, Action<string> onResult)
        {
            EvaluateJavascript(js, new JSResult(js, true, onResult)); // IValueCallback is JSResult
        }

        /// <summary>
        /// Callback exceptions are logged and swallowed so the base WebView still receives every
        /// touch event.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent evnt)
        {
            try
            {
                OnTouched?.Invoke(evnt);
                switch (evnt.Action)
                {
                    case MotionEventActions.Down:
                        {
                            // A repeated Down within an open session keeps the original start
                            // position and does not raise OnTouchSessionBegin again.
                            if (!_touchSessionInProgress)
                            {
                                _touchSessionBeginPosition = new PointF(evnt.RawX, evnt.RawY);
                                OnTouchSessionBegin?.Invoke();
                            }
                            _touchSessionInProgress = true;
                        }
                        break;
                    case MotionEventActions.Move:
                        {
                            OnTouchMoved?.Invoke(evnt);

                            // Try to block horizontal swipe page transitions
                            PointF currentPosition = new PointF(evnt.RawX, evnt.RawY);
                            // Both coordinates must differ from the start, so a move that stays on
                            // the same Y (purely horizontal) is not counted; the callback fires
                            // once per session.
                            if (_touchSessionInProgress &&
                                currentPosition.X != _touchSessionBeginPosition.X &&
                                currentPosition.Y != _touchSessionBeginPosition.Y &&
                                !_touchSessionDidMove)
                            {
                                // This is first page move event
                                _touchSessionDidMove = true;
                                OnTouchSessionInitialMove?.Invoke();
                            }
                        }
                        break;
                    // Only Up closes a session; other actions such as Cancel leave the flags as
                    // they are.
                    case MotionEventActions.Up:
                        {
                            if (_touchSessionInProgress)
                            {
                                OnTouchSessionEnd?.Invoke();
                            }
                            _touchSessionInProgress = false;
                            _touchSessionDidMove = false;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
            }

            return base.OnTouchEvent(evnt);
        }

        public Action<MotionEvent> OnTouched { get; set; }
        public Action<MotionEvent> OnTouchMoved { get; set; }

        public Action OnTouchSessionBegin { get; set; }
        public Action OnTouchSessionInitialMove { get; set; }
        public Action OnTouchSessionEnd { get; set; }


        /// <summary>
        /// Adapts the EvaluateJavascript value callback to a C# action and cleans the returned JSON
        /// string.
        /// </summary>
        private class JSResult : Java.Lang.Object, IValueCallback
        {
            private readonly string js;
            private readonly bool decodeHtmlOnGet;
            private readonly Action<string> resultAction;

            public JSResult(string js, bool decodeHtmlOnGet, Action<string> resultAction)
            {
                this.js = js;
                this.decodeHtmlOnGet = decodeHtmlOnGet;
                this.resultAction = resultAction;
            }

            public void OnReceiveValue(Java.Lang.Object result)
            {
                // EvaluateJavascript returns a JSON-encoded value; unescaping and trimming quotes
                // turns "\"Tom &amp; Jerry\"" into Tom &amp; Jerry, and decoding then gives Tom &
                // Jerry.
                string safeResult = Regex.Unescape(((string)result)).TrimStart('"').TrimEnd('"');
                if (decodeHtmlOnGet)
                {
                    resultAction?.Invoke(HttpUtility.HtmlDecode(safeResult.ToString().TrimStart('{').TrimEnd('}')));
                }
                else
                {
                    resultAction?.Invoke(safeResult.ToString().TrimStart('{').TrimEnd('}'));
                }
            }
        }

        /// <summary>
        /// Process is called from JavaScript off the UI thread, so it posts to the main thread
        /// before the callback touches view state or the Handler.
        /// </summary>
        private class HtmlDimensionsProcessor : Java.Lang.Object
        {
            public Action<(string, string, string)> DimensionsProcessed { get; set; } = null;

            [Export, JavascriptInterface]
            public void Process(string bodyHeight, string bodyMarginTop, string bodyMarginBottom)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DimensionsProcessed?.Invoke((bodyHeight, bodyMarginTop, bodyMarginBottom));
                });
            }
        }
    }
}
