/*
 * Hosts an Android WebView inside a fragment and shows either an HTML string or a URL, depending
 * on sourceType. OnCreateView inflates the root layout, finds the content container in it and
 * builds the view model from source and baseUrl. On the first resume a WebView is created,
 * inserted into that container and loaded. The nested Client forwards page starts and intercepted
 * URLs to the fragment, which checks them for app callback deep links, NavigationMonitoringOptions
 * matches and, when HandleMobilePay is set, mobile pay hand-offs. Back presses walk the web view
 * history before leaving the fragment.
 */
#region Using directives

using System;
using Android.Views;
using Android.OS;
using System.Runtime.CompilerServices;
using Android.Webkit;
using Android.Net;
using AndroidX.Fragment.App;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.Widget;
using System.Net.Mail;
using System.Collections.Generic;
using Newtonsoft.Json;
using ReactiveUI;
using System.Reactive.Linq;
using System.Reactive;
using Android.Graphics;
using AndroidX.Core.Content;
using Android.Content;
using Android.Content.PM;
using System.Linq;

using static AlreTor.BLL.SSLib;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.ViewModels;
using AlreTor.BLL;
using AlreTor.BLL.Notification;
using AlreTor.BLL.Payment;

#endregion

namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>   A fragment dialog that views a webpage. </summary>
    /// <seealso cref="T:AndroidX.Fragment.App.DialogFragment"/>
    public class WebPageFragment<TContentLayout>
        : ReactiveFragmentBase<TContentLayout>
        , IMobilePayController
        , IViewFor<WebPageViewModel>
        where TContentLayout: View
    {
        /// <summary>
        /// Must be positive for OnCreateView to inflate anything.
        /// </summary>
        private int rootLayoutRes;
        /// <summary>
        /// Used as a view id looked up inside the inflated root, not as a layout to inflate.
        /// </summary>
        private int contentLayoutRes;

        /// <summary>
        /// Stays null until the first resume creates it.
        /// </summary>
        private WebView webView;

        /// <summary>
        /// When false, back presses skip the web view history and go straight to OnNavigatedBack
        /// and the base handling.
        /// </summary>
        public bool RouteNavigationToWebView { get; set; } = true;

        protected string title;
        protected string source;
        protected WwwSourceType sourceType;
        protected string baseUrl;
        private RequestHttpHeader[] requestHeaders;

        #region Properties

        /// <summary>   Gets or sets the view model. </summary>
        /// <value> The view model. </value>
        public WebPageViewModel ViewModel { get; set; }
        /// <summary>
        /// The cast throws InvalidCastException when set to anything other than a WebPageViewModel
        /// or null.
        /// </summary>
        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (WebPageViewModel)value; }
        /// <summary>
        /// Checked on every page start. Within an option, a visible MonitorUrlSubstring is tried
        /// before the MonitorUrlSubstrings list, and the list is only searched when the single
        /// substring does not match.
        /// </summary>
        public System.WebViewNavigationMonitoringOptions[] NavigationMonitoringOptions { get; set; }
        /// <summary>
        /// Called only when back navigation is neither suppressed nor taken by the web view
        /// history.
        /// </summary>
        public System.Action OnNavigatedBack { get; set; }
        /// <summary>
        /// When true, OnBackNavigation returns true at once, skipping the web view history and
        /// OnNavigatedBack.
        /// </summary>
        public bool SuppressBackNavigationBlocking { get; set; }

        public bool PaymentComplete { get; set; }
        /// <summary>
        /// Read in OnCreate and again when the web view is created, so it must be set before
        /// OnCreate to take full effect.
        /// </summary>
        public bool HandleMobilePay { get; set; }
        /// <summary>
        /// Compared case-sensitively with the URL scheme and case-insensitively as a substring of
        /// the host.
        /// </summary>
        public string MobilePayString { get; set; } = "mobilepayonline";
        /// <summary>
        /// Set to true by the client's MobilePayStarted callback.
        /// </summary>
        public bool IsProcessingMobilePay { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the &lt;see cref="WebPageFragment{TContentLayout}"/&gt;
        /// class.
        /// </summary>
        public WebPageFragment() : base()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebPageFragment{TContentLayout}"/> class.
        /// </summary>
        /// <param name="rootLayoutRes">    The root layout resourcel. </param>
        /// <param name="contentLayoutRes"> The content layout resourcel. </param>
        public WebPageFragment(int rootLayoutRes, int contentLayoutRes)
            : base()
        {
            this.rootLayoutRes = rootLayoutRes;
            this.contentLayoutRes = contentLayoutRes;
        }

        /// <summary>
        /// Only stores the values; nothing is rendered until OnCreateView and the first OnResume.
        /// </summary>
        public WebPageFragment(int rootLayoutRes, int contentLayoutRes, WwwSourceType sourceType, string source, string baseUrl, string title)
            : this(rootLayoutRes, contentLayoutRes)
        {
            this.source = source;
            this.sourceType = sourceType;
            this.baseUrl = baseUrl;
        }

        #endregion

        #region Methods
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            if (HandleMobilePay)
            {
                MobilePayUtils.Init(fragment: this);
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflation happens once per instance, so a recreated view reuses the same root and
            // ContentLayout.
            if (rootLayout is null && rootLayoutRes > 0 )
            {
                rootLayout = inflater.Inflate(rootLayoutRes, null);
                // Find the main container in the root layut, to be used while displaying a cusom
                // ErrorAction or a progress spinner.
                ContentLayout = rootLayout.FindViewById<TContentLayout>(contentLayoutRes);
            }

            // Rebuilt on every OnCreateView call; any other sourceType leaves ViewModel unchanged.
            switch (sourceType)
            {
                case WwwSourceType.HtmlText:
                    ViewModel = WebPageViewModel.CreateWithHtmlText(source, baseUrl);
                    break;
                case WwwSourceType.DirectUrl:
                    ViewModel = WebPageViewModel.CreateWithUrl(source, baseUrl);
                    break;
            }

            return rootLayout;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Check count to prevent redundant rendering
            if (resumeCount == 1)
            {
                // Any other sourceType creates no web view at all.
                switch (sourceType)
                {
                    case WwwSourceType.HtmlText:
                        RenderFromHtml();
                        break;
                    case WwwSourceType.DirectUrl:
                        RenderFromDirectUrl();
                        break;
                }
            }
        }

        /// <summary>   Executes the 'back navigation' action. </summary>
        /// <returns>   True to not block the back navigation. </returns>
        public override bool OnBackNavigation()
        {
            if (SuppressBackNavigationBlocking)
                return true;

            // webView is created only on the first resume. A back press before that, or after
            // CreateWebView failed, falls through to the default back navigation.
            if (RouteNavigationToWebView && webView != null && webView.CanGoBack())
            {
                // Returning false consumes the back press, so the fragment stays open while the
                // web view steps back a page.
                webView.GoBack();
                return false;
            }

            OnNavigatedBack?.Invoke();
            return base.OnBackNavigation();
        }

        private void RenderFromHtml()
        {
            // If creation fails, nothing is loaded and the exception is not surfaced.
            if (CreateWebView())
            {
                // Google: When loading from a string, WebView assumes UTF-8 encoding
                webView.LoadDataWithBaseURL(ViewModel.BaseUrl, ViewModel.Html, "text/html", "utf-8", "");
            }
        }

        private void RenderFromDirectUrl()
        {
            if (CreateWebView())
            {
                // Is the URL a file to be loadedd via docs.google.com/viewer?
                if (ViewModel.Source.IsPdfPath() || ViewModel.Source.IsExcelPath())
                {
                    webView.LoadUrl("https://docs.google.com/viewer?url=" + System.Uri.EscapeDataString(ViewModel.Source));
                }
                else if (ViewModel.RequestHttpHeaders.NotNullAndAny())
                {
                    var headers = new Dictionary<string, string>();
                    // Two headers with the same name make Dictionary.Add throw ArgumentException.
                    ViewModel.RequestHttpHeaders.ForEach(x => headers.Add(x.Name, x.Value));
                    webView.LoadUrl(ViewModel.Source, headers);
                }
                else
                {
                    webView.LoadUrl(ViewModel.Source);
                }
            }
        }
        /// <summary>
        /// Builds a new web view on each call and returns false if any step throws.
        /// </summary>
        bool CreateWebView()
        {
            try
            {
                webView = new WebView(this.Context);
                // A ContentLayout that is not a ViewGroup makes the AddView call throw, which is
                // caught and reported as false. Adding at index 0 places the web view beneath the
                // container's other children.
                webView.LayoutParameters = new global::Android.Widget.RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                (this.ContentLayout as ViewGroup).AddView(webView, 0);
                webView.FillLayout();

                var settings = webView.Settings;
                settings.DefaultTextEncodingName = "utf-8";
                settings.JavaScriptEnabled = true;
                settings.AllowFileAccess = true;

                webView.SetWebChromeClient(new WebChromeClient());

                // The client copies HandleMobilePay and MobilePayString now, so later changes to
                // these properties do not reach it.
                var client = new Client(this, HandleMobilePay, MobilePayString);
                webView.SetWebViewClient(client);

                // A matching app callback deep link is handed to the notification center, and
                // NavigationMonitoringOptions are then not checked for that URL.
                client.PageStarted = url =>
                {
                    if (AppResources.IsAppDeepLink(url) && !AppResources.HandleDeepLinkByApp(url) && url.Contains("fodboldapp?action=mp_callback", System.StringComparison.OrdinalIgnoreCase))
                    {
                        SSNotificationCenter.Current.AddDeepLink(url, true);
                    }
                    else if (NavigationMonitoringOptions.NotNullAndAny())
                    {
                        // Every matching option gets TriggeredByUrlSubstring set, but only the
                        // last matching one in array order is handled.
                        System.WebViewNavigationMonitoringOptions monitoringOptions = null;
                        NavigationMonitoringOptions?.ForEach(x =>
                        {
                            // Matching is ordinal, so it is case-sensitive.
                            if (x.MonitorUrlSubstring.HasVisibleCharacters() && url.Contains(x.MonitorUrlSubstring, System.StringComparison.Ordinal))
                            {
                                x.TriggeredByUrlSubstring = x.MonitorUrlSubstring;
                                monitoringOptions = x;
                            }
                            else if (x.MonitorUrlSubstrings.NotNullAndAny())
                            {
                                foreach (var urlSubString in x.MonitorUrlSubstrings)
                                {
                                    if (url.Contains(urlSubString, System.StringComparison.Ordinal))
                                    {
                                        x.TriggeredByUrlSubstring = urlSubString;
                                        monitoringOptions = x;
                                        break;
                                    }
                                }
                            }
                        });

                        // The handler runs at most once per page start.
                        if (monitoringOptions != null)
                        {
                            this.HandleMonitorOptionsTriggered(monitoringOptions);
                        }
                    }
                };

                client.MobilePayStarted = () =>
                {
                    this.IsProcessingMobilePay = true;
                };

                return true;
            }
            catch (Exception)
            {
                // The exception is discarded, and webView may already be assigned when a later
                // step fails.
                return false;
            }
        }

        private void HandleMonitorOptionsTriggered(System.WebViewNavigationMonitoringOptions options)
        {
            // Visibility is set either way, so a later trigger with HideWebView false shows the
            // view again. Invisible still keeps the view's layout space.
            this.webView.Visibility = options.HideWebView ? ViewStates.Invisible : ViewStates.Visible;

            // The callback receives the substring that matched, not the full URL.
            options.OnTriggeredBy?.Invoke(options.TriggeredByUrlSubstring);
        }

        #endregion

        /// <summary>
        /// Reports page events to the fragment through delegates and, when mobile pay handling is
        /// on, decides which URLs the web view may load.
        /// </summary>
        private class Client : WebViewClient
        {
            DialogFragment _fragment;
            readonly bool _handleMobilePay;
            readonly string _mobilePayString;

            public Action<string> PageStarted { get; set; }

            public Action<string> PageFinished { get; set; }

            public Action MobilePayStarted { get; set; }

            public Client(DialogFragment fragment, bool handleMobilePay, string mobilePayString)
            {
                _fragment = fragment;
                _handleMobilePay = handleMobilePay;
                _mobilePayString = mobilePayString;
            }

            public override void OnPageStarted(WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
                // Logs every page start, including URLs that carry query data.
                System.SSLogger.Log("WebViewClient.OnPageStarted called with URL: " + url);
                PageStarted?.Invoke(url);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                PageFinished?.Invoke(url);
            }

            /// <summary>
            /// Returning false lets the web view load the URL itself, which is what happens for
            /// every URL when mobile pay handling is off.
            /// </summary>
            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                if (!_handleMobilePay)
                {
                    return false;
                }

                var url = request.Url.ToString();
                var uri = Android.Net.Uri.Parse(url);

                // The log line includes the full URL.
                System.SSLogger.Log($"PAYMENT ## MP -> WebViewClient.ShouldOverrideUrlLoading -> {uri}");

                // Matching is on the scheme exactly, or on the host ignoring case. Returning true
                // stops the web view from loading the mobile pay URL and leaves the hand-off to
                // the app. uri.Host can be null for URLs without a host, which then do not match
                // on the host.
                if (uri.Scheme == _mobilePayString || uri.Host?.Contains(_mobilePayString, StringComparison.OrdinalIgnoreCase) == true)
                {
                    MobilePayStarted?.Invoke();
                    return true;
                }
                else if (AppResources.IsAppDeepLink(url) && !AppResources.HandleDeepLinkByApp(url) && url.Contains("fodboldapp?action=mp_callback", System.StringComparison.OrdinalIgnoreCase))
                {
                    // Returning true here also keeps the web view from trying to load the callback
                    // deep link itself.
                    SSNotificationCenter.Current.AddDeepLink(url, true);
                    return true;
                }

                return false;
            }
        }
    }
}
