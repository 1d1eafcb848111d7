/*
 * Shows a team's profile statistics as a flexible-scroll page, built from a view model created
 * from the team, pool, club, person and logo arguments. ViewDidLoad sets up the Rx subscriptions
 * and asks the view model for its page headers. Once PageHeaderItems holds a value, InitView
 * builds the page through FlexibleDataSource, which supplies the header, a gray content header and
 * a one-page pager whose page is a recycler view. The first resume runs the GetPlayerStatistics
 * command. Row taps go back to the view model as an index path, and a tap on the sorting item
 * opens the search filter picker.
 */
using System;
using System.Threading;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using ReactiveUI;
using System.Reactive.Linq;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform.Extensions;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TXT = TALTENEX.Fodbold.BLL.TXT;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics
{
    public class TeamStatisticsTeamProfilesFragment : FragmentBase, IViewFor<TeamStatisticsTeamProfilesViewModel>
    {
        RecyclerView _tableView;

        public FlexibleScrollHeaderFragment header;

        public TeamStatisticsTeamProfilesViewModel ViewModel
        {
            get => (TeamStatisticsTeamProfilesViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TeamStatisticsTeamProfilesViewModel)value;
        }

        /// <summary>
        /// Sets the page colours, header image and UI features before creating the view model,
        /// because the pager and recycler fragments later read BottomContentBackgroundColor and
        /// UIFeatures from this instance.
        /// </summary>
        public TeamStatisticsTeamProfilesFragment(int teamId, int poolId, string club, string person, string teamLogo)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;

            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;

            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            
            UIFeatures =
            [
                UIFeature.FloatingMenu,
                UIFeature.SectionedListView
            ];

            ViewModel = new TeamStatisticsTeamProfilesViewModel(teamId, poolId, club, person, teamLogo);
        }

        /// <summary>
        /// This constructor sets no view model, so ViewModel stays unset unless something assigns
        /// it later.
        /// </summary>
        public TeamStatisticsTeamProfilesFragment() { }
        
        
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            
            // Every non-null value of PageHeaderItems calls InitView again, which builds a new
            // FlexibleDataSource. The synchronization context is taken at the moment the
            // subscription is created, so the rebuild runs on the thread that set up the
            // subscriptions.
            valueObservables.Add(ViewModel
               .WhenAnyValue(vm => vm.PageHeaderItems)
               .Where(x => x != null)
               .ObserveOn(SynchronizationContext.Current)
               .Subscribe(x =>
               {
                   InitView();
               }));
        }
        
        

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();

            SetupRX();
            ViewModel.InitPageHeadersIfNeeded();
        }

        protected override void OnFirstResume()
        {
            base.OnFirstResume();

            // Subscribing is what makes the command run. The empty Subscribe ignores the result,
            // so any data must reach the view through the view model's own properties.
            ViewModel.GetPlayerStatistics.Execute().Subscribe();
        }

        void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        class FlexibleDataSource : FlexibleScrollDataSource
        {
            TeamStatisticsTeamProfilesFragment _controller;

            public FlexibleDataSource(TeamStatisticsTeamProfilesFragment controller) : base(false)
            {
                _controller = controller;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Only the first item whose Extras is a PageHeaderConfiguration builds the header.
                // The other items go to the factory and to HandleNonPageHeaderConfigurationItems.
                // If the factory returns null, the base header is used instead. Both branches
                // store the result in the controller's header field.
                var pageHeaderItem = _controller.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (pageHeaderItem != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(
                        pageHeaderItem, 
                        _controller.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _controller.HandleNonPageHeaderConfigurationItems(_controller.ViewModel.NonPageHeaderConfigurationItems);
                    _controller.header = Header;
                    
                    return Header;
                }

                Header = base.GetHeader();
                _controller.header = Header;
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_controller.Activity)
                    { BackgroundColor = StyleManager.AppColor.BackgroundGray.Color };
            }

            /// <summary>
            /// Every call creates a new PagerFragment and replaces the controller's
            /// PagerController, starting at InitialTabIndex.
            /// </summary>
            public override Fragment GetBottom()
            {
                _controller.PagerController =
                    new PagerFragment(_controller) { InitialPageIndex = _controller.InitialTabIndex };
                return _controller.PagerController;
            }
            
          
        }

        /// <summary>
        /// Joins the non-blank row and pool names with ", ". Trim removes the final space first, so
        /// TrimEnd can then drop the final comma. For example, "A" and "Pool 1" become "A, Pool 1,
        /// ", then "A, Pool 1,", then "A, Pool 1". If both names are blank, the result is "".
        /// </summary>
        public static string RowPool(PersonTeamsStatisticsDTO x)
        {
            var text = "";
            if (x.RowName.HasVisibleCharacters())
            {
                text += $"{x.RowName}, ";
            }
            if (x.PoolName.HasVisibleCharacters())
            {
                text += $"{x.PoolName}, ";
            }

            return text.Trim().TrimEnd(',');
        }
        protected override void OnListItemSelected(ListItemModel listItem)
        {
            // The cell identifier is compared with the enum member's name as a string, so it must
            // match that name exactly.
            if (listItem.CellIdentifier == TileIdentifier.SortingListItem.ToString())
            {
                ViewModel.PickSearchFilter();
            }
        }

        public class PagerFragment : FootballContentPagerFragment
        {
            TeamStatisticsTeamProfilesFragment _controller;

            public PagerFragment(TeamStatisticsTeamProfilesFragment controller) : base(
                controller.BottomContentBackgroundColor)
            {
                _controller = controller;
                // The pager always has exactly one page.
                SetPageCount(1);
            }

            /// <summary>
            /// This constructor leaves _controller null, and GetPage and OnRowSelected both read
            /// it.
            /// </summary>
            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // The new recycler view is stored on the controller, so each call to GetPage
                // replaces the reference the controller holds.
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_controller.Context,
                    _controller.UIFeatures, OnRowSelected, out var recyclerView);
                _controller.RecyclerView = recyclerView;
                return fragment;
            }

            void OnRowSelected(int row)
            {
                _controller.ViewModel.SelectedListIndexPath = IndexPath.FromRow(row);
            }
        }
    }
}
