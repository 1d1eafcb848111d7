/*
 * Shows a full-screen dialog with one of three kinds of content: an image loaded from a URL, help
 * HTML fetched from the service and shown in a web view above a close button, or a view supplied
 * by the caller. Callers configure it through chained Set methods, whose values InitView reads to
 * build a root layout, a content layout and the chosen content. The static IsShowing flag is
 * raised while building and lowered on close or on a build failure. Close raises Dismissing and
 * Dismissed around the dismissal, and touches, button taps and failures are reported through
 * events.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.CustomViews;
using AlreTor.BLL.CurrentPlatform.Dialogs;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Sys;
using System;
using System.Threading.Tasks;
using Color = Android.Graphics.Color;

namespace TALTENEX.Fodbold.Droid.AppUI.FullScreenOverlayView
{
public class FullScreenOverlayView : DialogExtended
{
    /// <summary>
    /// Static, so it is shared by every overlay instance rather than describing this one.
    /// </summary>
    public static bool IsShowing = false;

    Activity activity;

    public bool IsTransparent { get; set; }
    public bool HideSystemBars { get; set; }

    /// <summary>
    /// True only when all four margins are positive. For example, margins of 10, 10, 10, 0 count as
    /// none, so the content fills the dialog with its background color instead of the delegate's
    /// inner view.
    /// </summary>
    public bool HasMargins => margins != null && margins.Left > 0 && margins.Top > 0 && margins.Right > 0 && margins.Bottom > 0;

    public event EventHandler<EventArgs> Click;
    void RaiseClick() => this.Click?.Invoke(this, EventArgs.Empty);

    public event EventHandler<EventArgs> TouchDown;
    void RaiseTouchDown() => TouchDown?.Invoke(this, EventArgs.Empty);

    public event EventHandler<EventArgs> TouchUp;
    void RaiseTouchUp() => TouchUp?.Invoke(this, EventArgs.Empty);

    public event EventHandler<EventArgs> SourceError;
    void RaiseSourceError() => SourceError?.Invoke(this, EventArgs.Empty);

    public event EventHandler<EventArgs> PositiveButtonClick;
    public event EventHandler<EventArgs> NegativeButtonClick;

    public event EventHandler<EventArgs> BuildError;

    public event EventHandler<EventArgs> Dismissing;
    public event EventHandler<EventArgs> Dismissed;

    #region Properties

    ContentType contentType;

    /// <summary>
    /// Setters return this so configuration can be chained; the values are read when InitView
    /// builds the content, so later changes do not alter content already built.
    /// </summary>
    public FullScreenOverlayView SetContentType(ContentType contentType)
    {
        this.contentType = contentType;

        return this;
    }

    string source;
    /// <summary>
    /// For ImageUrl the source is the image URI, and for HelpContentHtml it is passed to the help
    /// content request; both also use it as the tracking name.
    /// </summary>
    public FullScreenOverlayView SetSource(string source)
    {
        this.source = source;

        return this;
    }

    public FullScreenOverlayView SetMargins(Margins margins)
    {
        this.margins = margins;
        
        return this;
    }

    Layout layout = Layout.Default;
    public FullScreenOverlayView SetLayout(Layout l)
    {
        layout = l;

        return this;
    }

    string baseUrl;
    public FullScreenOverlayView SetBaseUrl(string url)
    {
        baseUrl = url;

        return this;
    }

    public Action OnBackPressedAction { get; set; }

    /// <summary>
    /// Needed for ContentType.View: InitView adds it to the content layout and closes the overlay
    /// when it raises TimedOut or CloseOverlay.
    /// </summary>
    FullScreenOverlayBaseContentView injectedView;
    public FullScreenOverlayView SetView(FullScreenOverlayBaseContentView view)
    {
        injectedView = view;

        return this;
    }

    /// <summary>
    /// When it is null at build time, InitView substitutes a default FullScreenOverlayViewDelegate.
    /// </summary>
    public FullScreenOverlayViewDelegate Delegate { get; set; }

    /// <summary>
    /// Chooses between the faded, delayed close and the immediate one when Close() is called.
    /// </summary>
    public bool AnimateContentOnClose { get; set; }

    #endregion

    #region Private Variables

    FDKButton destructiveButton;
    RelativeLayout mainView, contentView, buttonsContainer;
    ExtendedWebView webView;

    FDKButton.FDKButtonHeight buttonsHeight;

    /// <summary>
    /// The content background defaults to opaque white. IsTransparent switches it to transparent,
    /// and ImageUrl content switches it to black with alpha taken from contentBackgroundAlpha.
    /// </summary>
    Color contentBackgroundColor = StyleManager.AppColor.White.Color;
    float contentBackgroundAlpha = 1f;
    int contentBackgroundCornerRadius = 7.Pixels();

    /// <summary>
    /// Zero margins by default, so HasMargins is false unless SetMargins supplies four positive
    /// values.
    /// </summary>
    Margins margins = new Margins(0);

    bool windowAnimations = true;

    #endregion

    public FullScreenOverlayView(Context context, int style) : base(context, style)
    {
        // The context must be an Activity; any other context fails this cast.
        activity = (Activity)context;
    }

    public static FullScreenOverlayView Create(Context context)
    {
        return new FullScreenOverlayView(context, 2132017529);
    }

    /// <summary>
    /// Window styling runs here, and any exception is only logged. IsTransparent also swaps the
    /// background color that CreateContentView applies later. HideSystemBars requests no title and
    /// full-screen flags; Android accepts window feature requests only before content is added,
    /// which InitView does.
    /// </summary>
    protected override void OnCreate(Bundle savedInstanceState)
    {
        try
        {
            SystemUtils.OSStatusBar.Colorize(Window, StyleManager.AppColor.Black.Color);

            if (IsTransparent)
            {
                contentBackgroundColor = StyleManager.AppColor.Transparent.Color;
                Window.SetBackgroundDrawable(new ColorDrawable(StyleManager.AppColor.Transparent.Color));
            }

            if (HideSystemBars)
            {
                this.RequestWindowFeature((int)WindowFeatures.NoTitle);
                Window.SetFlags(WindowManagerFlags.Fullscreen, WindowManagerFlags.Fullscreen);
            }
        } catch (Exception ex)
        {
            System.Console.WriteLine(ex.Message);
        }
    }

    /// <summary>
    /// Down raises TouchDown; Up raises TouchUp and then Click. Both are consumed, and other
    /// actions go to the base handler.
    /// </summary>
    public override bool OnTouchEvent(MotionEvent e)
    {
        switch (e.Action)
        {
            case MotionEventActions.Down:
                RaiseTouchDown();
                return true;
            case MotionEventActions.Up:
                RaiseTouchUp();
                RaiseClick();
                return true;
        }

        return base.OnTouchEvent(e);
    }

    /// <summary>
    /// Clears the system-update display flag and runs the caller's action before the base back
    /// handling.
    /// </summary>
    public override void OnBackPressed()
    {
        SystemMonitor.SharedInstance.IsDisplayingSystemUpdate = false;

        OnBackPressedAction?.Invoke();
        base.OnBackPressed();
    }

    /// <summary>
    /// Losing focus closes with a fade through Close(bool) directly, so Dismissed is raised on this
    /// path but Dismissing is not.
    /// </summary>
    protected override void OnFocusLost()
    {
        SystemMonitor.SharedInstance.IsDisplayingSystemUpdate = false;

        Close(true);
    }

    /// <summary>
    /// Drops the activity reference; nothing else is released.
    /// </summary>
    public void CleanUp()
    {
        activity = null;
    }

    /// <summary>
    /// Assigning lp.Flags replaces every existing window flag with DimBehind alone, and the dim
    /// amount of 0.5 darkens what lies behind the dialog by half.
    /// </summary>
    private void ApplyWindowAttributes()
    {
        WindowManagerLayoutParams lp = Window.Attributes;

        lp.Flags = WindowManagerFlags.DimBehind;
        if (windowAnimations)
        {
            lp.WindowAnimations = Android.Resource.Style.AnimationDialog;
        }

        lp.DimAmount = 0.5f;
    }

    /// <summary>
    /// Because the method is async void, its caller regains control at the first await. For
    /// HelpContentHtml, base.InitView therefore runs only after the help content request completes.
    /// The window styling below sits outside the try, so failures there are not caught by it.
    /// </summary>
    protected override async void InitView()
    {
        // The status bar is made transparent with dark icons, and SystemUiVisibility is replaced
        // by the light-status-bar flag alone.
        Window.With(w => 
        {
            w.ClearFlags(WindowManagerFlags.TranslucentStatus);
            w.AddFlags(WindowManagerFlags.DrawsSystemBarBackgrounds);
            w.SetStatusBarColor(StyleManager.AppColor.Transparent.Color);
            w.DecorView.SystemUiVisibility = (StatusBarVisibility)SystemUiFlags.LightStatusBar;
        });

        try
        {
            if (Delegate == null)
            {
                Delegate = new FullScreenOverlayViewDelegate();
            }

            // Set before any content is built, so it is already raised if building fails; the
            // catch blocks lower it again.
            IsShowing = true;

            mainView = new RelativeLayout(Context);
            mainView.Click += (a,b) =>
            {
            };
            AddContentView(mainView, new ViewGroup.LayoutParams(LP.MatchParent, LP.MatchParent));

            #region Content 

            switch (contentType)
            {
                case ContentType.ImageUrl:
                    // With contentBackgroundAlpha at 1, alpha is Math.Round(255 * 1) = 255, an
                    // opaque black backdrop. This must precede CreateContentView, which applies
                    // the color.
                    contentBackgroundColor = new Color(0, 0, 0, (int)Math.Round(255 * contentBackgroundAlpha));
                    CreateContentView();

                    ImageView imageView = new ImageView(Context);
                    imageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
                    imageView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);
                    contentView.AddView(imageView);

                    // Tapping the image closes the overlay.
                    imageView.Click += (sender, e) =>
                    {
                        Close();
                    };

                    ShowLoadingActivity();

                    // The image is requested 500 ms later on the main looper; tracking happens in
                    // the same callback whatever the load outcome.
                    new Handler(Looper.MainLooper).PostDelayed(() =>
                    {
                        imageView.LoadFromUri(Context, source.ToUri(), true, ImageView.ScaleType.CenterInside, (success) =>
                        {
                            if (success)
                            {
                                HideLoadingActivity();
                            }
                            else
                            {
                                ShowContentLoadError();
                            }
                        });

                        GATrack(source);
                    }, 500);
                
                    break;
                case ContentType.HelpContentHtml:
                    // Buttons are created before the web view, because CreateWebView places the
                    // web view above buttonsContainer by its Id.
                    CreateContentView();
                    CreateButtons();
                    ShowLoadingActivity();

                    // give little time for a fancy ui and enough time for the messages to be transmitted before requested
                    await Task.Delay(250);
                    HelpContentDTO content = await ServiceAPI.HelpContent.GetHelpContent(2, Global.AppVersion.ToString(), source);

                    HideLoadingActivity();

                    // A null response or a body without visible characters takes the error path
                    // instead of building a web view.
                    if (content != null && content.Content.HasVisibleCharacters())
                    {
                        CreateWebView(content.Content, content.BaseUrl, true);
                    }
                    else
                    {
                        ShowContentLoadError();
                    }

                    GATrack(source);

                    break;
                case ContentType.View:
                    // injectedView must have been set through SetView; tracking uses its runtime
                    // type name.
                    CreateContentView();
                    contentView.AddView(injectedView);
                    injectedView.TimedOut += (sender, e) => { Close(); };
                    injectedView.CloseOverlay += (sender, e) => { Close(); };

                    GATrack(injectedView.GetType().Name);
                    break;
            }

            #endregion

        } catch (Java.Lang.IllegalStateException ex) // modal open prior building completed, don't support ANRs!
        {
            // Either failure logs, lowers IsShowing and closes, and base.InitView still runs
            // afterwards.
            System.Console.WriteLine("FullScreenOverlayView Java.Lang.IllegalStateException -> " + ex.Message);
            IsShowing = false;
            Close();
        } catch (System.Exception ex)
        {
            System.Console.WriteLine("FullScreenOverlayView Exception -> " + ex.Message);
            IsShowing = false;
            Close();
        }
    
        base.InitView();
    }

    #region UI Management

    private ColorDrawable GetTransparentDrawable()
    {
        return new ColorDrawable(StyleManager.AppColor.Transparent.Color);
    }

    /// <summary>
    /// With margins, the content layout is inset by them, centered and filled with the delegate's
    /// inner view, giving a card over the root. Without margins it fills the dialog and takes
    /// contentBackgroundColor directly. It is then added to mainView, which must already exist.
    /// </summary>
    private void CreateContentView()
    {
        contentView = new RelativeLayout(Context);
        contentView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, LP.MatchParent);

        if (HasMargins)
        {
            View v = Delegate.GetInnerContentView(Context);

            (contentView.LayoutParameters as RelativeLayout.LayoutParams).With(lp =>
            {
                lp.SetMargins(margins.Left, margins.Top, margins.Right, margins.Bottom);
                lp.AddRule(LayoutRules.CenterInParent);
            });

            (contentView as ViewGroup).AddView(v);
        } else
        {
            contentView.SetBackgroundColor(contentBackgroundColor);
        }

        (mainView as ViewGroup).AddView(contentView);
    }

    /// <summary>
    /// The container starts invisible and fades in once added. Its height comes from the size specs
    /// of buttonsHeight, and it sits at the bottom, lifted by the system navigation bar height plus
    /// 10 px.
    /// </summary>
    private void CreateButtons()
    {
        int buttonMargins = 15.Pixels();


        int calculatedWidth = 0;

        buttonsContainer = new RelativeLayout(Context);
        buttonsContainer.SetGravity(GravityFlags.Center);
        // A fixed Id lets the web view be laid out Above this container.
        buttonsContainer.Id = 54353;
        buttonsContainer.Alpha = 0f;

        switch (layout)
        {
            case Layout.Default:
                // The Default layout builds a single close button sized by
                // Screen.Width.Percent(40) and centered horizontally; tapping it raises
                // NegativeButtonClick.
                calculatedWidth = Screen.Width.Percent(40);
                buttonsHeight = FDKButton.FDKButtonHeight.Large;
                destructiveButton = FDKButton.Create(Context, buttonsHeight, "Luk", StyleManager.AppColor.NegativeButton.Color, StyleManager.AppColor.White.Color);
           
                destructiveButton.Click += (sender, e) => { NegativeButtonClick.Raise(this); };
                destructiveButton.BringToFront();

                
                // relative layout parent
                buttonsContainer.Add(destructiveButton);
                destructiveButton.SetRelativeLayoutParameters(calculatedWidth, destructiveButton.ActualHeight, new LayoutRuleInfo(LayoutRules.CenterHorizontal));

                break;
            // Accept adds no button, so buttonsHeight keeps its current value for the container
            // height.
            case Layout.Accept:

                break;
        }

        buttonsContainer.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, FDKButton.GetButtonSizeSpecs(buttonsHeight).Item1);
        (buttonsContainer.LayoutParameters as RelativeLayout.LayoutParams).With(lp =>
        {
            // content view
            lp.AddRule(LayoutRules.AlignParentBottom);
            lp.TopMargin = buttonMargins;
            lp.BottomMargin = DisplayHelper.SharedInstance.SystemNavigationBarHeight + 10.Px();
        });

        contentView.AddView(buttonsContainer);
        buttonsContainer.FadeAlphaTo(1f);
    }

    private void CreateWebView(string html, string baseurl = "", bool alignAboveButtons = true)
    {
        // The height is screen height minus status bar height, and the top margin set below is the
        // status bar height, so the view starts just under the status bar. Any failure here is
        // logged and reported through BuildError instead of closing the overlay.
        try
        {
            webView = new ExtendedWebView(Context);
            webView.LayoutParameters = new RelativeLayout.LayoutParams(LP.MatchParent, Screen.Height - DisplayHelper.SharedInstance.StatusBarHeight);

            if (alignAboveButtons)
            {
                (webView.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.Above, buttonsContainer.Id);
            }
            contentView.AddView(webView);

            WebSettings webSettings = webView.Settings;
            webSettings.DefaultTextEncodingName = "utf-8";

            webSettings.JavaScriptEnabled = true;
            webSettings.SetPluginState(Android.Webkit.WebSettings.PluginState.Off);
            webSettings.AllowFileAccess = true;

            // The HTML is loaded against the given base URL, so relative links and resources
            // resolve against it.
            webView.LoadDataWithBaseURL(baseurl, html, "text/html", "utf-8", "");
            webView.SetWebViewClient(new WebViewClientWithoutLinks(this));

            (webView.LayoutParameters as RelativeLayout.LayoutParams).With(lp => 
            {
                lp.TopMargin = DisplayHelper.SharedInstance.StatusBarHeight;
            });
        }
        catch(Exception ex)
        {
            Console.WriteLine(ex.Message);

            BuildError.Raise(this);
        }
    }

    /// <summary>
    /// Every navigation the page attempts is handed to the system as a view intent and reported as
    /// handled, so the web view keeps showing the loaded HTML.
    /// </summary>
    private class WebViewClientWithoutLinks : WebViewClient
    {
        readonly FullScreenOverlayView _fragment;

        public WebViewClientWithoutLinks(FullScreenOverlayView _fragment)
        {
            this._fragment = _fragment;
        }

        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            Intent intent = new Intent(Intent.ActionView, request.Url);
            _fragment.Context.StartActivity(intent);

            return true;
        }
    }

    public void Close()
    {
        // Raises Dismissing, then closes with or without a fade according to
        // AnimateContentOnClose.
        Dismissing.Raise(this);
        Close(AnimateContentOnClose);
    }

    public void Close(bool fade)
    {
        // With fade, the content fades out, and dismissal, the Dismissed event and the IsShowing
        // reset follow 500 ms later; without it, all three happen at once. Both paths use
        // contentView, so it must have been created.
        if (fade)
        {
            contentView.FadeAlphaTo(0f);

            contentView.PostDelayed(() =>
            {
                Dismiss();

                this.Dismissed.Raise(this);
                IsShowing = false;
               
            }, 500);
        }
        else
        {
            Dismiss();

            Dismissed.Raise(this);

            IsShowing = false;
        }
    }

    private void ShowLoadingActivity()
    {
        // The spinner color depends on the backdrop: the default white gets a red wheel, while the
        // black ImageUrl backdrop or a transparent one gets the toolbar color.
        if (contentView != null)
        {
           contentView.StartProgress(contentBackgroundColor == StyleManager.AppColor.White.Color ? ProgressView.WheelColor.Red : ProgressView.WheelColor.ToolBarColor)
                .With<ProgressView>(p => 
                {
                    (p.LayoutParameters as RelativeLayout.LayoutParams).AddRule(LayoutRules.CenterInParent);
                });
        }
    }

    private void HideLoadingActivity()
    {
        // Does nothing when the content layout was never created.
        if (contentView != null)
        {
            contentView.StopProgress();
        }
    }

    private void ShowContentLoadError()
    {
    }
    #endregion

    private void GATrack(string subname)
    {
    }

    /// <summary>
    /// InitView handles only ImageUrl, HelpContentHtml and View; any other value builds no content.
    /// </summary>
    public enum ContentType
    {
        ImageUrl = 0,
        EmbeddedImage = 1,
        Webpage = 2,
        HelpContentHtml = 3,
        HelpContentImage = 4,
        HtmlText = 5,
        View = 6
    }

    /// <summary>
    /// Chooses the button set that CreateButtons builds.
    /// </summary>
    public enum Layout
    {
        Default = 0,
        Accept = 1
    }
}
}
