/*
 * Shows a KlubOffice team-assignment form for one club access and request id on a flexible-scroll
 * page. The view model is built in the constructor, and ViewDidLoad calls SetupRX. When the page
 * header items are set, a FlexibleDataSource is handed to InitFlexibleController. That data source
 * creates the header and a PagerFragment. The pager's GetPage creates a recycler-view fragment and
 * assigns its RecyclerView to the outer fragment. The OnRecyclerViewSet override then calls the
 * view model's InitForm, so the form is filled only once a recycler view exists.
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

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice
{
    [Page("KlubOfficeTeamAssignmentPage")]
    public class KlubOfficeTeamAssignmentFragment : FragmentBase, IViewFor<KlubOfficeTeamAssignmentViewModel>
    {
        /// <summary>
        /// Typed view of BaseViewModel: the getter casts whatever the base holds, and the setter
        /// writes through to the base.
        /// </summary>
        public new KlubOfficeTeamAssignmentViewModel ViewModel
        {
            get => (KlubOfficeTeamAssignmentViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit IViewFor member for ReactiveUI. A value of any other type throws
        /// InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (KlubOfficeTeamAssignmentViewModel)value;
        }

        #region Constructors

        /// <summary>
        /// Configures the page before creating the view model, because the view model copies Mode
        /// and UIFeatures when it is constructed. The header image is the shared "KlubOffice"
        /// reference, not one tied to a club or team.
        /// </summary>
        public KlubOfficeTeamAssignmentFragment(ClubAccessModel clubAccess, int requestId)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,
                UIFeature.FlatListView
            };

            ViewModel = new KlubOfficeTeamAssignmentViewModel(clubAccess, requestId)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// The payload tuple carries the club access in Item1 and the request id in Item2.
        /// </summary>
        public KlubOfficeTeamAssignmentFragment(PageRequest<(ClubAccessModel, int)> pageRequest) : this(pageRequest.Payload.Item1, pageRequest.Payload.Item2)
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
        /// The flexible controller is built from this hook, after the base has handled the new page
        /// header items, because GetHeader reads them.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            // Init FlexibleController
            InitFlexibleController(new FlexibleDataSource(this));
        }

        /// <summary>
        /// Fills the form only after the base has processed the new RecyclerView, so the form's
        /// rows have a list to render into.
        /// </summary>
        protected override void OnRecyclerViewSet()
        {
            base.OnRecyclerViewSet();
            ViewModel.InitForm();
        }

        /// <summary>
        /// Supplies the header, content header and bottom pager for the flexible scroll layout, all
        /// read from the owning fragment.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly KlubOfficeTeamAssignmentFragment _fragment;

            public FlexibleDataSource(KlubOfficeTeamAssignmentFragment fragment) : base(false)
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
                // BottomContentBackgroundColor set in the constructor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            public override Fragment GetBottom()
            {
                // Stores the pager on the outer fragment. No initial page index is set, so it
                // opens on whatever page the base pager starts on.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly KlubOfficeTeamAssignmentFragment _fragment;

            public PagerFragment(KlubOfficeTeamAssignmentFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Builds a new recycler-view content fragment on each call, with no lookup of a cached
            /// page first. Each call replaces the outer fragment's RecyclerView with the newest
            /// list, and that assignment is what leads to OnRecyclerViewSet and InitForm. List
            /// selections are written to the view model's SelectedListIndexPath.
            /// </summary>
            protected override Fragment GetPage(int index)
            {
                var contentFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                    _fragment.Context,
                    _fragment.UIFeatures,
                    index => { _fragment.ViewModel.SelectedListIndexPath = index; },
                    out var recyclerView);

                _fragment.RecyclerView = recyclerView;
                return SetIndexedPage(contentFragment, index);
            }
        }
    }
}
