/*
 * Shows a single web page under a content header on a page styled with a red background and a
 * page-header image. The view model's title is set from the constructor, and the URL is kept for
 * loading. ViewDidLoad wires the observables and asks the view model to prepare its page headers;
 * once PageHeaderItems becomes non-null, InitView adds the header and the web view and loads the
 * URL. Link taps inside the page are handed to an external viewer through
 * WebViewClientWithoutLinks, not followed in place.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Webkit;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Microsoft.Maui.Graphics;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using System.Reactive.Linq;
using Android.Graphics;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using Square.Picasso;
using static Android.OS.Bundle;
using Color = Android.Graphics.Color;
using Object = Java.Lang.Object;
using Rect = Android.Graphics.Rect;
using ReactiveUI;
using Android.Graphics.Drawables;
using System.Linq;
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Java.Lang;
using Microsoft.Maui.Graphics.Text;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using Exception = System.Exception;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise;

public class ExerciseWebViewFragment : FragmentBase, IViewFor<FlexibleWebPageViewModel>
{
    private ContentViewHeader _contentViewHeader;
    private SSWebView _contentWebView;
    /// <summary>
    /// Loaded only in InitView, so it takes effect only after page header items appear.
    /// </summary>
    private readonly string _url;
    
    public new FlexibleWebPageViewModel ViewModel
    {
        get => (FlexibleWebPageViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (FlexibleWebPageViewModel)value;
    }

    public ExerciseWebViewFragment(string title, string url)
    {
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        
        Mode = PageMode.Normal;
        		PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
        		UIFeatures = new[] {UIFeature.FloatingMenu,UIFeature.SectionedListView };
        		// The view model is built after Mode and UIFeatures are set, so it receives
        		// PageMode.Normal and the floating-menu and sectioned-list features.
        		ViewModel = new FlexibleWebPageViewModel
        		{
        			PageMode = Mode,
        			AssociatedUIFeatures = UIFeatures
        		};
        ViewModel.Title = title;
        _url = url;
    }

    /// <summary>
    /// Parameterless constructor used when the fragment is recreated. It creates the view model and
    /// leaves the url and title unset.
    /// </summary>
    public ExerciseWebViewFragment() : this(null, null)
    {
        
    }
    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // InitView runs each time PageHeaderItems changes to a non-null value; ObserveOn the
        // current synchronization context keeps the view work on the thread that set up the
        // subscription.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x is not null).ObserveOn(SynchronizationContext.Current)
            .Subscribe(x =>
            {
                InitView();
            }));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        this.SetDefaultNavigationBarButtons();

        // Observables are wired before InitPageHeadersIfNeeded, so the view model's header items
        // are observed once it fills them.
        SetupRX();
        ViewModel.InitPageHeadersIfNeeded();
    }

    private void InitView()
    {
        _contentViewHeader = ContentViewHeaderFactory.Create(Context,StyleManager.AppColor.BackgroundGray.Color);
        SafeView.Add(_contentViewHeader);

        _contentWebView = new SSWebView(Context);
        SafeView.Add(_contentWebView);

        // The header fills the width at its natural height, and the web view fills the remaining
        // space below it.
        ANLayoutConstraints.Activate(_contentViewHeader.ConstrainFillWidth(), _contentViewHeader.ConstrainWrapHeight(),
            _contentWebView.ConstrainFilledBelow(_contentViewHeader));
        
        // The client is installed before LoadUrl, so it governs every navigation after the first
        // load.
        _contentWebView.SetWebViewClient(new WebViewClientWithoutLinks(this));
        _contentWebView.LoadUrl(_url);
    }
}

class WebViewClientWithoutLinks : WebViewClient
{
    private readonly ExerciseWebViewFragment _fragment;
    public WebViewClientWithoutLinks(ExerciseWebViewFragment _fragment)
    {
        this._fragment = _fragment;
    }

    /// <summary>
    /// Each link the page tries to follow is sent out as an ACTION_VIEW intent through the
    /// fragment, and returning true stops the web view from navigating itself, so the shown page
    /// never changes.
    /// </summary>
    public override bool ShouldOverrideUrlLoading(WebView? view, IWebResourceRequest? request)
    {
        var intent = new Intent(Intent.ActionView,request.Url);
        _fragment.StartActivity(intent);
        return true;
    }
}
