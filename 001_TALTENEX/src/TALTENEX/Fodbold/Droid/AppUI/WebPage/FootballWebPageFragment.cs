/*
 * Shows a URL in a web page fragment wrapped in the app's own chrome. When the view is created, an
 * optional slim title header is added to mainLayout, an app navigation bar is inserted at the top
 * of the root layout, and the content gets a bottom margin equal to the navigation bar's height.
 * On resume, the status bar is made transparent with content coloured to match the appearance, and
 * any pending navigation pop is carried out. If a payment has just completed, that pop is delayed
 * until the user confirms an alert.
 */
using Android.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.Droid.AppUI.WebPage;

public class FootballWebPageFragment : WebPageFragment<Android.Widget.FrameLayout>
{
    private string _title;
    private TALTENEX.Fodbold.Droid.AppUI.Controls.AppNavigationBar _navigationBar;
    private TALTENEX.Fodbold.Droid.AppUI.PageHeaders.SlimPageHeaderView _headerView;
    /// <summary>
    /// Dark gives white status bar content and is also passed to the navigation bar.
    /// </summary>
    private VisualAppearance _appearance = VisualAppearance.Dark;
    /// <summary>
    /// Loads the given URL directly; the title decides whether a header is shown.
    /// </summary>
    public FootballWebPageFragment(string url, string title) : base(Resource.Layout.app_webpagefragment, Resource.Id.textView2)
    {
        sourceType = AlreTor.BLL.WwwSourceType.DirectUrl;
        source = url;
        _title = title;
    }
    
    /// <summary>
    /// Leaves the source and the title unset.
    /// </summary>
    public FootballWebPageFragment() : base()
    {
    }

    public override void OnViewCreated(Android.Views.View view, Android.OS.Bundle savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);

        InitHeaderIfNeeded();
        InitNavigationBar();
        
        // Keeps the web content clear of an area as tall as the navigation bar.
        ContentLayout.SetLayoutBottomMargin(TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.AppNavigationBarHeight);
    }
    
    public override void OnResume()
    {
        base.OnResume();
        if (Activity is Base.FragmentHostActivity fragmentHostActivity)
        {
            fragmentHostActivity.ColorizeStatusBar(StyleManager.AppColor.Transparent.Color, _appearance == VisualAppearance.Dark ? StyleManager.AppColor.White.Color : StyleManager.AppColor.FootballBlack.Color);
        }
        
        // When a pop is pending and a payment has just completed, the user sees a confirmation
        // first, and dismissing it pops two levels. Any other pending pop runs at once.
        if (AppLogic.Utils.NavigationUtils.HasPendingPop())
        {
            if (IsProcessingMobilePay && PaymentComplete)
            {
                DialogUtils.ShowAlert(Context, "Ordren blev fuldført!", TALTENEX.Fodbold.BLL.TXT.Info, TALTENEX.Fodbold.BLL.TXT.Ok, null, () =>
                {
                    AppLogic.Utils.NavigationUtils.PopLevels(2, true);
                });
            }
            else
            {
                AppLogic.Utils.NavigationUtils.PopPending();
            }
        }
    }
    
    private void InitNavigationBar()
    {
        _navigationBar = new Controls.AppNavigationBar(Context, false, _appearance, null);
        // Goes through the activity's back dispatcher when one is available, so this button
        // behaves like the system back action; otherwise it pops navigation directly.
        _navigationBar.OnBackPressed = () =>
        {
            if (Activity is Base.FragmentHostActivity fragmentHostActivity)
            {
                fragmentHostActivity.OnBackPressedDispatcher.OnBackPressed();
            }
            else
            {
                AppLogic.Utils.NavigationUtils.Pop();
            }
        };
        
        (rootLayout as LinearLayout).AddView(_navigationBar, 0);
        // The top margin equals the status bar height, which keeps the bar below the transparent
        // status bar set in OnResume.
        _navigationBar.SetLinearLayoutParameters(LP.MatchParent, TALTENEX.Fodbold.BLL.Styling.StyleManager.Dimension.AppNavigationBarHeight, new Margins(0, DisplayHelper.SharedInstance.StatusBarHeight, 0, 0));
        _navigationBar?.SetCenterLogo(Resource.Drawable.taltenex_logo);
        _navigationBar?.SetDefaultNavigationBarButtons(true);
    }
    
    private void InitHeaderIfNeeded()
    {
        // Titles that are empty or contain only invisible characters produce no header.
        if (_title.HasVisibleCharacters())
        {
            _headerView = AppLogic.Factory.PageHeaderFactory.CreateSlim(Context, new TALTENEX.Fodbold.BLL.ControlConfiguration.SlimPageHeaderConfiguration()
            {
                Title = _title,
                TitleFontSize = 20f,
            });
            rootLayout.FindViewById<FrameLayout>(Resource.Id.mainLayout).AddView(_headerView);
            _headerView.SetFrameLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(15.Px(), 0, 15.Px(), 0));
        }
    }
}
