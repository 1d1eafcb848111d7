/*
 * Shows the club assignment page for one club access and request id in a flexible-scroll layout,
 * with a floating header above one recycler-view page. The constructor sets colours, a header
 * background image and UI features, then creates the view model. When header items are set,
 * OnPageHeaderItemsWasSet installs the FlexibleDataSource, which builds the header and creates the
 * PagerFragment. That page's GetPage stores the recycler view on the fragment. The form is started
 * later, from OnRecyclerViewSet, so InitForm runs once a list exists. Selections from the list are
 * written to the view model's SelectedListIndexPath.
 */
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;
using ReactiveUI;
using System.Linq;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("KlubOfficeClubAssignmentPage")]
public class KlubOfficeClubAssignmentFragment : FragmentBase, IViewFor<KlubOfficeClubAssignmentViewModel> {
    #region ReactiveUI

    /// <summary>
    /// Typed access to BaseViewModel; an unset value gives null, and a view model of another type
    /// makes the cast throw.
    /// </summary>
    public new KlubOfficeClubAssignmentViewModel? ViewModel {
        get => (KlubOfficeClubAssignmentViewModel)BaseViewModel!;
        set => BaseViewModel = value;
    }
    /// <summary>
    /// Lets ReactiveUI read and write the view model through the untyped interface; a value of the
    /// wrong type throws on set.
    /// </summary>
    object? IViewFor.ViewModel {
        get => ViewModel;
        set => ViewModel = (KlubOfficeClubAssignmentViewModel?)value;
    }
    #endregion

    #region Ctor

    /// <summary>
    /// The view model initializer reads Mode and UIFeatures, so both must be set above it.
    /// </summary>
    public KlubOfficeClubAssignmentFragment(ClubAccessModel clubAccess, int requestId) {
        Mode = PageMode.FlexibleController;

        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.FlatListView];
        ViewModel = new KlubOfficeClubAssignmentViewModel(clubAccess, requestId) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
    }

    /// <summary>
    /// Splits the payload tuple into its club access and id parts for the main constructor.
    /// </summary>
    public KlubOfficeClubAssignmentFragment(PageRequest<(ClubAccessModel payload, int id)> pageRequest)
        : this(pageRequest.Payload.payload, pageRequest.Payload.id) { }

    #endregion

    #region Events

    public override void ViewDidLoad() {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
    }

    protected override void OnPageHeaderItemsWasSet() {
        base.OnPageHeaderItemsWasSet();

        // Unlike the deposit list page, nothing else runs here; form setup waits for
        // OnRecyclerViewSet.
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnRecyclerViewSet() {
        base.OnRecyclerViewSet();

        // Runs after the base has handled the new recycler view, so InitForm sees the list that
        // GetPage stored.
        ViewModel!.InitForm();
    }

    #endregion

    #region Private / Internal 
    #endregion

    #region Other Public Members 
    #endregion

    #region Other non-public Members 

    class FlexibleDataSource : FlexibleScrollDataSource {
        readonly KlubOfficeClubAssignmentFragment _fragment;

        public FlexibleDataSource(KlubOfficeClubAssignmentFragment fragment) : base(false) {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment? GetHeader() {
            // Takes the first header item with a PageHeaderConfiguration in Extras;
            // PageHeaderItems must not be null when this runs.
            var firstTile = _fragment.ViewModel!.PageHeaderItems!.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (firstTile != null) {
                // If the factory gives null, the base header is used, and the non-configuration
                // items are handed to the fragment either way.
                Header = PageHeaderFactory.CreateHeaderFragment(firstTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            
            } else {
                // Throws if the base header is not a BaseFloatingPageHeaderFragment; null passes
                // through.
                Header = (PageHeaders.BaseFloatingPageHeaderFragment)base.GetHeader();
            }
           
            return Header;
        }

        /// <summary>
        /// A null colour falls back to the fragment's gray bottom background.
        /// </summary>
        public override ViewGroup GetContentHeader(ColorInfo? color) => new ContentViewHeader(_fragment.Activity!) { BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor };

        public override AndroidX.Fragment.App.Fragment? GetBottom() {
            // The pager is kept on the fragment so other code can reach the bottom content.
            _fragment.PagerController = new PagerFragment(_fragment);

            return _fragment.PagerController;
        }
    }

    class PagerFragment : FootballContentPagerFragment {
        readonly KlubOfficeClubAssignmentFragment _fragment;

        public PagerFragment(KlubOfficeClubAssignmentFragment fragment) {
            _fragment = fragment;
        }

        /// <summary>
        /// Leaves _fragment unset; GetPage assumes the other constructor was used.
        /// </summary>
        public PagerFragment() { }

        /// <summary>
        /// Every call overwrites the fragment's RecyclerView with the newly created list.
        /// </summary>
        protected override AndroidX.Fragment.App.Fragment? GetPage(int index) {
            var result = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context!,
                _fragment.UIFeatures, 
                indexPath => _fragment.ViewModel!.SelectedListIndexPath = indexPath,
                out var recyclerView);

            _fragment.RecyclerView = recyclerView;
            return SetIndexedPage(result, index);
        }
    }

    #endregion
}
