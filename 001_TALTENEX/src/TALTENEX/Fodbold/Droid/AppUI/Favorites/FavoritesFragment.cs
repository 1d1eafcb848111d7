/*
 * Shows the favorites page as a flexible scrolling page with a floating header above a two-page
 * pager: teams and match program. The constructor sets colors and features and creates the view
 * model. ViewDidLoad sets up navigation buttons and bindings, then asks the view model for page
 * header items. When those items arrive, OnPageHeaderItemsWasSet builds the flexible controller
 * through FlexibleDataSource. That data source creates the header, content header and pager and
 * stores the header and pager on this fragment. Tab selection and pager page changes then keep the
 * pager, sponsor header and header buttons aligned.
 */
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using System.Linq;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Favorites
{
[AlreTor.BLL.UI.Page("FavoritesPage")]
public class FavoritesFragment : FragmentBase, IViewFor<FavoritesViewModel>
{
    /// <summary>
    /// Holds the header built by FlexibleDataSource.GetHeader; it stays null until that runs, which
    /// is why the page-change handler checks it before updating the header buttons.
    /// </summary>
    public FlexibleScrollHeaderFragment header;

    /// <summary>
    /// Typed wrapper around BaseViewModel, so the base class and ReactiveUI bindings work on the
    /// same instance.
    /// </summary>
    public FavoritesViewModel ViewModel
    {
        get => (FavoritesViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// Untyped member used by ReactiveUI; the setter casts, so only a FavoritesViewModel can be
    /// assigned through it.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (FavoritesViewModel)value;
    }

    /// <summary>
    /// The deep link ID later chooses the pager's initial page in GetBottom, and the view model is
    /// created here so it exists before ViewDidLoad calls into it.
    /// </summary>
    public FavoritesFragment(string deepLinkID)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;

        PageTopBackgroundImageReference = new BLL.Media.PageHeaderImageReference("ClubPage");

        DeepLinkID = deepLinkID;
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.SectionedListView];
        this.ViewModel = new FavoritesViewModel();
    }

    /// <summary>
    /// Page-request construction forwards ChildPageIdentifier as the deep link, while the
    /// parameterless form passes an empty string.
    /// </summary>
    public FavoritesFragment(System.AppPageManager.PageRequest<object> pageRequest) : this(pageRequest.ChildPageIdentifier) { }
    public FavoritesFragment() : this(string.Empty) { }

    /// <summary>
    /// The flexible controller and pager are not built here but later, in OnPageHeaderItemsWasSet,
    /// after the header items requested last have been set.
    /// </summary>
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        SetDefaultNavigationBarButtons();

        SetupRX();

        ViewModel.InitPageHeadersIfNeeded();
    }

    /// <summary>
    /// Installs the data source that supplies the header, content header and pager, then keeps the
    /// floating header's buttons in step with the visible pager page.
    /// </summary>
    private void InitView()
    {
        this.InitFlexibleController(new FlexibleDataSource(this));

        // align segmented control and recyclerview indexes
        PagerController.PagerDelegate.OnPageDidChange += (s, index) =>
        {
            // set the the flexible scrollview header view buttons based on current page
            if (header != null)
            {
                (header as BaseFloatingPageHeaderFragment).UpdateHeaderButtons(ViewModel.GetCurrentButtonGroup(index));
            }
        };
    }

    /// <summary>
    /// Tab selection drives the pager directly and refreshes the content header sponsor for that
    /// tab index; it relies on PagerController having been created by GetBottom.
    /// </summary>
    protected override void OnTabBarIndexSelected(int index) 
    {
        PagerController.ShowPage(index);
        SetSponsorInContentViewHeader(ViewModel.GetContentPageSponsorInfo(index));
    } 

    /// <summary>
    /// GetHeader reads the page header items, so the controller is built only once they have been
    /// set.
    /// </summary>
    protected override void OnPageHeaderItemsWasSet()
    {
        InitView();
    }

    /// <summary>
    /// Supplies the parts of the flexible scroll layout and writes the built header and pager back
    /// onto the owning fragment.
    /// </summary>
    private class FlexibleDataSource : FlexibleScrollDataSource
    {
        FavoritesFragment _fragment;
        public FlexibleDataSource(FavoritesFragment fragment) : base(false)
        {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Only the first item whose Extras is a PageHeaderConfiguration drives the header. The
            // factory result falls back to the default header when it is null, and also when no
            // such item exists.
            TileModel headerConfigItem = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (headerConfigItem != null)
            {
                Header = PageHeaderFactory.CreateHeaderFragment(headerConfigItem, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                // The items that are not header configuration are handed back to the fragment only
                // when a configuration item was found.
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            } else
            {
                Header = base.GetHeader();
            }

            // Stored so the page-change handler set up in InitView can update this header's
            // buttons.
            _fragment.header = Header;

            return Header;
        }

        public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
        {
            // A null color falls back to the fragment's bottom content background color.
            return new AppUI.ViewHeaders.ContentViewHeader(_fragment.Activity) 
            { 
                BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor,
            };
        }

        public override Fragment GetBottom()
        {
            // clearing upp: assigning new values if 'Back' is used will trigger a new page build - which when we are in this scope, we already have one building just play nice and leave in 1st
            if (_fragment.DeepLinkID != null)
            {
                // Each call replaces PagerController with a new pager. The check is against null
                // only, so an empty deep link ID still takes this branch and InitialTabIndex is
                // not used.
                _fragment.PagerController = new PagerFragment(_fragment) { InitialPageDeepLinkID = _fragment.DeepLinkID };
            } else
            {
                _fragment.PagerController = new PagerFragment(_fragment) { InitialPageIndex = _fragment.InitialTabIndex };
            }

            return _fragment.PagerController;
        }
    }

    /// <summary>
    /// Builds the two favorites pages on first request and caches them by index.
    /// </summary>
    private class PagerFragment : FootballContentPagerFragment
    {
        FavoritesFragment _fragment;

        public PagerFragment(FavoritesFragment fragment) : base(2, fragment.BottomContentBackgroundColor) => _fragment = fragment;

        public PagerFragment()
        {
        }

        protected override Fragment GetPage(int index)
        {
            // A cached page is reused. On a miss, index 0 builds the teams page and index 1 the
            // match program page, which also inherits the parent's PageRequestOrigin. Any other
            // index leaves p null when it is passed to SetIndexedPage.
            Fragment p = GetIndexedPage(index);

            if (p == null)
            {
                switch (index)
                {
                    case 0: p = new FavoritesTeamFragment() { DeepLinkID = "Teams" }; break;
                    case 1: p = new FavoritesMatchProgramFragment() { DeepLinkID = "MatchProgram", PageRequestOrigin = _fragment.PageRequestOrigin }; break;
                }
            }

            return SetIndexedPage(p, index);
        }
    }
}
}
