/*
 * Shows the list of KlubOffice team assignments for one club access on a flexible-scroll page. The
 * list has a filter form above it, and the page subtitle passes into the view model. When the page
 * header items are set, a FlexibleDataSource is handed to InitFlexibleController. That data source
 * creates the header and a PagerFragment. The pager's GetPage builds a recycler-view fragment with
 * the view model's list filter configuration and assigns the list to the outer fragment. The
 * OnRecyclerViewSet override then calls InitForm. The page takes global scroll updates, and
 * scrolling up collapses the content-top-aligned form.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.ViewPager2.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.Droid.AppLogic;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using static System.AppPageManager;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reactive;
using Fragment = AndroidX.Fragment.App.Fragment;
using Direction = AlreTor.BLL.Direction;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice
{
    [Page("KlubOfficeTeamAssignmentListPage")]
    public class KlubOfficeTeamAssignmentListFragment : FragmentBase, IViewFor<KlubOfficeTeamAssignmentListViewModel>
    {
        /// <summary>
        /// Typed view of BaseViewModel: the getter casts whatever the base holds, and the setter
        /// writes through to the base.
        /// </summary>
        public new KlubOfficeTeamAssignmentListViewModel ViewModel
        {
            get => (KlubOfficeTeamAssignmentListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit IViewFor member for ReactiveUI. A value of any other type throws
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (KlubOfficeTeamAssignmentListViewModel)value;
        }

        #region Constructors

        /// <summary>
        /// Configures the page before the view model is built, because the view model copies Mode
        /// and UIFeatures. Scroll updates are turned on for the OnGlobalScrollStarted override
        /// below, and the recycler view reveal is held until rendering.
        /// </summary>
        public KlubOfficeTeamAssignmentListFragment(ClubAccessModel clubAccess, string subtitle)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
            ReceiveGlobalScrollUpdates = true;
            HoldRecyclerViewRevealUntilRendered = true;
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,
                UIFeature.FlatListView
            };

            // The subtitle is stored on the view model as ViewSubtitle rather than on the
            // fragment.
            ViewModel = new KlubOfficeTeamAssignmentListViewModel(clubAccess)
            {
                ViewSubtitle = subtitle,
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Takes the club access from the request payload and the subtitle from the request's
        /// PageSubtitle.
        /// </summary>
        public KlubOfficeTeamAssignmentListFragment(PageRequest<ClubAccessModel> pageRequest) : this(pageRequest.Payload, pageRequest.PageSubtitle)
        {
        }

        /// <summary>
        /// Chains to the main constructor with a null club access and a null subtitle. A view model
        /// is therefore still created and configured.
        /// </summary>
        public KlubOfficeTeamAssignmentListFragment() : this(null, null)
        {
        }

        #endregion

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Set default navigation buttons ie. back button on push and on modal the close and expand
            SetDefaultNavigationBarButtons();

            SetupRX();
        }

        /// <summary>
        /// The flexible controller is built only after the base has handled the new page header
        /// items, because GetHeader reads them.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            // Init FlexibleController
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Fills the form only after the base has processed the new RecyclerView.
        /// </summary>
        protected override void OnRecyclerViewSet()
        {
            base.OnRecyclerViewSet();
            ViewModel.InitForm();
        }

        /// <summary>
        /// Only an upward scroll start collapses the form at the top of the content; any other
        /// direction leaves it as it is.
        /// </summary>
        public override void OnGlobalScrollStarted(Direction direction)
        {
            base.OnGlobalScrollStarted(direction);

            if (direction == Direction.Up)
            {
                CollapseContentTopAlignedForm();
            }
        }

        /// <summary>
        /// Supplies the header, content header and bottom pager for the flexible scroll layout, all
        /// read from the owning fragment.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly KlubOfficeTeamAssignmentListFragment _fragment;

            public FlexibleDataSource(KlubOfficeTeamAssignmentListFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // This should not be sent to here..... :/ The ViewModel.PageHeaderItems should be the headerconfiguration
                var headerConfigurationTileModel = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);

                // If the factory returns null, the base header is used. The non-page-header items
                // are handed to the fragment only when a configuration item was found.
                if (headerConfigurationTileModel != null)
                {
                    // Create header
                    Header = PageHeaderFactory.CreateHeaderFragment(headerConfigurationTileModel, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    // Casts the base header to BaseFloatingPageHeaderFragment before storing it;
                    // if the base returns another header type, the cast throws.
                    Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
                }

                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // Uses the given colour when present; otherwise it uses the gray
                // BottomContentBackgroundColor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            public override Fragment GetBottom()
            {
                // Stores the pager on the outer fragment. No initial page index is set.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly KlubOfficeTeamAssignmentListFragment _fragment;

            public PagerFragment(KlubOfficeTeamAssignmentListFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Each call builds a new recycler-view fragment. The view model's list filter
            /// configuration is passed in, so the filter form is placed with the list, and list
            /// selections go to SelectedListIndexPath. Assigning the new list to the outer
            /// fragment's RecyclerView replaces any earlier one, and that assignment is what
            /// reaches InitForm through OnRecyclerViewSet.
            /// </summary>
            protected override Fragment GetPage(int index)
            {
                var contentFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                    _fragment.Context,
                    _fragment.ViewModel.GetListFilterControlConfiguration(),
                    _fragment.UIFeatures,
                    index => { _fragment.ViewModel.SelectedListIndexPath = index; },
                    out var recyclerView);

                _fragment.RecyclerView = recyclerView;
                return SetIndexedPage(contentFragment, index);
            }
        }
    }
}
