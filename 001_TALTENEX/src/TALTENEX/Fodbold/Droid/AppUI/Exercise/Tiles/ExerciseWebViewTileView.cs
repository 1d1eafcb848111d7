/*
 * Shows an embedded video in a 250-pixel list row using a web view, and manages how touches on it
 * are shared with the surrounding list. The string passed to UpdateTile is turned into a frame URL
 * by YouTubeVideoUtils and loaded once, with video cookies disabled only around the load call.
 * Touch events from both the tile and the web view reach OnTouch, which records where a press
 * started and forwards move events to the grandparent RecyclerViewExtended. The web view client
 * opens non-redirect navigations in an outside app through an ACTION_VIEW intent, and the chrome
 * client passes full-screen views to a callback.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Webkit;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Extensions;
using AlreTor.BLL.CurrentPlatform.Views;
using View = Android.Views.View;
using WebView = Android.Webkit.WebView;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;

using Android.Views;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Java.Interop;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.Tiles
{
    public class ExerciseWebViewTileView : ListItemTileView, View.IOnTouchListener

    {
        SSWebView _webView;
        /// <summary>
        /// Set after the first load; later UpdateTile calls then leave the web view as it is, even
        /// with new data.
        /// </summary>
        bool _isLoaded;
        /// <summary>
        /// Position of the last Down event, which Move events are measured against.
        /// </summary>
        float _x1, _y1;

        public ExerciseWebViewTileView(Android.Content.Context context, ListItemTileConfiguration configuration) :
            base(context, configuration)
        {
            Configuration = configuration;
            // The tile listens to its own touches; InitTile adds the same listener to the web
            // view.
            SetOnTouchListener(this);
        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            // Width matches the parent and height is fixed at 250 pixels.
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, 250.Px());
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up) //quick fix for issue (scrolling on links allows clicking of elements)
                Parent.RequestDisallowInterceptTouchEvent(true);
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Subclasses should override this method instead of constructor.
        /// </summary>
        protected override void InitTile()
        {
            _webView = new (Context);
            _webView.Settings.DefaultTextEncodingName = "utf-8";
            _webView.Settings.JavaScriptEnabled = true;
            _webView.Settings.SetPluginState(WebSettings.PluginState.Off);
            _webView.Settings.AllowFileAccess = true;
            ContentView.Add(_webView);
            _webView.SetOnTouchListener(this);
            _webView.SetWebViewClient(new WebViewYoutube(this));
            // The full-screen callback is empty, so entering or leaving full screen does nothing
            // beyond the base chrome client's handling.
            _webView.SetWebChromeClient(new MyWebChromeClient(v => { }));
            ANLayoutConstraints.Activate(_webView.ConstrainFilled());
            // base.InitTile runs only after the web view is built, added and constrained.
            base.InitTile();
        }

        public override void UpdateTile(object data)
        {
            //call to super to update title specific elem in base
            base.UpdateTile(data);
            // Only the first call loads anything, while base.UpdateTile still runs on every call.
            if (_isLoaded)
                return;
            
            // Cookies are disabled only for the duration of the LoadSource call and restored right
            // after it.
            VideoUtils.DisableCookies();
            // data must be a string; the cast throws InvalidCastException for any other non-null
            // type.
            _webView.LoadSource(new WebViewSource(YouTubeVideoUtils.SelfHostedYoutubeVideoFrameUrl((string)data)));
            VideoUtils.RestoreCookies();
            
            _isLoaded = true;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            switch (e.Action)
            {
                case MotionEventActions.Down:
                    // Down stores the start point and lets the parents intercept again.
                    _x1 = e.GetX();
                    _y1 = e.GetY();
                    _webView.RequestDisallowInterceptTouchEvent(false);
                    SSLogger.Log("RequestDisallowInterceptTouchEvent(true)");
                    break;

                case MotionEventActions.Move:
                    float x = e.GetX();
                    float y = e.GetY();
                    // Deltas are measured from the Down point, not the previous Move; e.g. down at
                    // (100, 200) and move to (130, 210) gives deltaX 30 and deltaY 10, which takes
                    // the horizontal branch.
                    float deltaX = x - _x1;
                    float deltaY = y - _y1;

                    // Either branch asks the web view's parents not to intercept and hands the
                    // event to the grandparent; if that is not a RecyclerViewExtended, the as cast
                    // gives null and the call throws NullReferenceException.
                    if (Math.Abs(deltaX) > Math.Abs(deltaY))
                    {
                        // X movement is greater than Y, handle as horizontal scroll
                        _webView.RequestDisallowInterceptTouchEvent(true);
                        SSLogger.Log("RequestDisallowInterceptTouchEvent(true)");

                        (Parent.Parent as RecyclerViewExtended).OnTouchEvent(e);
                    }
                    else
                    {
                        // Y movement is greater than X, handle as vertical scroll
                        _webView.RequestDisallowInterceptTouchEvent(true);
                        SSLogger.Log("RequestDisallowInterceptTouchEvent(false)");

                        (Parent.Parent as RecyclerViewExtended).OnTouchEvent(e);
                    }

                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    // Up or Cancel clears the request, so the parents may intercept again.
                    _webView.RequestDisallowInterceptTouchEvent(false);
                    SSLogger.Log("RequestDisallowInterceptTouchEvent(false)");

                    break;
            }

            return false; // Allow other listeners to handle the touch event
        }

        /// <summary>
        /// Only the custom-view overrides add behaviour; the JS dialog and touch-icon overrides
        /// just pass through to the base.
        /// </summary>
        public class MyWebChromeClient : WebChromeClient
        {
            Action<View> _fullscreenCallback;

            public MyWebChromeClient(Action<View> fullscreenCallback) : base()
            {
                _fullscreenCallback = fullscreenCallback;
            }

            public override bool OnJsAlert(WebView view, string url, string message, JsResult result)
            {
                return base.OnJsAlert(view, url, message, result);
            }

            public override bool OnJsConfirm(WebView view, string url, string message, JsResult result)
            {
                return base.OnJsConfirm(view, url, message, result);
            }

            public override bool OnJsPrompt(WebView view, string url, string message, string defaultValue,
                JsPromptResult result)
            {
                return base.OnJsPrompt(view, url, message, defaultValue, result);
            }

            public override void OnReceivedTouchIconUrl(WebView view, string url, bool precomposed)
            {
                base.OnReceivedTouchIconUrl(view, url, precomposed);
            }

            public override void OnShowCustomView(View view, ICustomViewCallback callback)
            {
                base.OnShowCustomView(view, callback);
                // The shown view goes to the callback, and hiding passes null, so a callback can
                // tell the two apart.
                _fullscreenCallback?.Invoke(view);
            }

            public override void OnHideCustomView()
            {
                base.OnHideCustomView();
                _fullscreenCallback?.Invoke(null);
            }
        }

        class WebViewYoutube : WebViewClient
        {
            readonly ExerciseWebViewTileView _fragment;


            public WebViewYoutube(ExerciseWebViewTileView _fragment)
            {
                this._fragment = _fragment;
            }

            public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
            {
                // A request that is not a redirect opens in an outside app through an ACTION_VIEW
                // intent started from the tile's Context, and returning true keeps the web view
                // from loading it; redirects return false and load in place.
                if (!request.IsRedirect)
                {
                    Intent intent = new Intent(Intent.ActionView,
                        request.Url); //if user clicked on link which opens a new site, open native
                    _fragment.Context.StartActivity(intent);
                    return true;
                }

                return false;
            }
        }
        
    }
}
