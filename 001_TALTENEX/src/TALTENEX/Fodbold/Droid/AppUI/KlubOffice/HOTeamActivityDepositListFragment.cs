/*
 * Shows a list page for a team activity and club pair, with a floating header above a single
 * recycler-view page. The constructor sets colours and UI features and builds the view model from
 * the tuple payload. ViewDidLoad adds the navigation buttons and reactive bindings. When header
 * items arrive, OnPageHeaderItemsWasSet installs a FlexibleDataSource, which builds the header
 * from the view model's items and creates a PagerFragment whose page hands its recycler view back
 * to this fragment. Row taps go to the view model's SelectedListIndexPath.
 */
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using ReactiveUI;
using System.Linq;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("HOTeamActivityDepositListPage")]
public class HOTeamActivityDepositListFragment : FragmentBase, IViewFor<HOTeamActivityDepositListViewModel> {
    #region ReactiveUI

    /// <summary>
    /// Shadows the base property with a typed view over BaseViewModel: an unset value reads as
    /// null, and a view model of another type makes the cast throw InvalidCastException.
    /// </summary>
    public new HOTeamActivityDepositListViewModel? ViewModel {
        get => (HOTeamActivityDepositListViewModel)BaseViewModel!;
        set => BaseViewModel = value;
    }
    /// <summary>
    /// The non-generic IViewFor entry point used by ReactiveUI; setting it casts, so an object of
    /// the wrong type throws.
    /// </summary>
    object? IViewFor.ViewModel {
        get => ViewModel;
        set => ViewModel = (HOTeamActivityDepositListViewModel?)value;
    }
    #endregion

    #region Ctor

    /// <summary>
    /// Mode and UIFeatures must be assigned before the view model is created, because its
    /// initializer copies them into PageMode and AssociatedUIFeatures.
    /// </summary>
    public HOTeamActivityDepositListFragment((TeamActivityPersonModel payload, HOTeamDTO club) activityTeam) {
        Mode = PageMode.FlexibleController;

        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
        HoldRecyclerViewRevealUntilRendered = true;
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.FlatListView];
        ViewModel = new HOTeamActivityDepositListViewModel(activityTeam) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
    }

    /// <summary>
    /// Forwards the whole payload tuple unchanged to the main constructor.
    /// </summary>
    public HOTeamActivityDepositListFragment(PageRequest<(TeamActivityPersonModel payload, HOTeamDTO club)> pageRequest) 
        : this(pageRequest.Payload) { }

    #endregion

    #region Events

    public override void ViewDidLoad() {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnPageHeaderItemsWasSet() {
        base.OnPageHeaderItemsWasSet();

        // UpdateTiles is called only after InitFlexibleController, so the view model refreshes its
        // tiles once the data source is installed.
        InitFlexibleController(new FlexibleDataSource(this));

        ViewModel!.UpdateTiles();
    }

    #endregion

    #region Private / Internal 
    #endregion

    #region Other Public Members 
    #endregion

    #region Other non-public Members 

    class FlexibleDataSource : FlexibleScrollDataSource {
        readonly HOTeamActivityDepositListFragment _fragment;

        public FlexibleDataSource(HOTeamActivityDepositListFragment fragment) : base(false) {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment? GetHeader() {
            // Picks the first header item whose Extras is a PageHeaderConfiguration; a null
            // PageHeaderItems throws here.
            var firstTile = _fragment.ViewModel!.PageHeaderItems!.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (firstTile != null) {
                // A null result from the factory falls back to the base header, and the leftover
                // non-configuration items are still passed to the fragment.
                Header = PageHeaderFactory.CreateHeaderFragment(firstTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            
            } else {
                // This cast throws if the base header is a fragment of another type; a null header
                // stays null.
                Header = (PageHeaders.BaseFloatingPageHeaderFragment)base.GetHeader();
            }
           
            return Header;
        }

        /// <summary>
        /// Uses the given colour when one is passed, otherwise the gray
        /// BottomContentBackgroundColor set in the constructor.
        /// </summary>
        public override ViewGroup GetContentHeader(ColorInfo? color) => new ContentViewHeader(_fragment.Activity!) { BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor };

        /// <summary>
        /// Stores the pager on the fragment as well, so the fragment can reach the bottom content
        /// it returns.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment? GetBottom() {
            _fragment.PagerController = new PagerFragment(_fragment);

            return _fragment.PagerController;
        }
    }

    class PagerFragment : FootballContentPagerFragment {
        readonly HOTeamActivityDepositListFragment _fragment;

        public PagerFragment(HOTeamActivityDepositListFragment fragment) {
            _fragment = fragment;
        }

        /// <summary>
        /// With this constructor _fragment stays unset, and GetPage dereferences it.
        /// </summary>
        public PagerFragment() { }

        /// <summary>
        /// Each call replaces the fragment's RecyclerView, so the fragment keeps the list from the
        /// most recently created page.
        /// </summary>
        protected override AndroidX.Fragment.App.Fragment? GetPage(int index) {
            var result = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context!,
                _fragment.UIFeatures, 
                indexPath => _fragment!.ViewModel!.SelectedListIndexPath = indexPath,
                out var recyclerView);

            _fragment.RecyclerView = recyclerView;
            return SetIndexedPage(result, index);
        }
    }

    #endregion
}
