/*
 * Shows a list of club activities in one of two page modes and opens a detail page when one is
 * picked. The constructor chooses colours, header image and UI features for the mode and creates
 * the view model with the optional team. ViewDidLoad wires the reactive bindings and then builds
 * either a flexible scroll layout, with a floating header and a pager holding a recycler view, or
 * a plain recycler view. A row tap writes SelectedListIndexPath on the view model, and the
 * subscription on SelectedClubActivity pushes ClubActivitiesItemFragment. Activities are fetched
 * again on every resume.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ClubActivities.ClubActivitiesItem;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.ViewModels.ClubActivities;
using System.Reactive.Disposables;
using ReactiveUI;
using Android.Content;
using Android.Views.InputMethods;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities
{
    /// <summary>
    /// Implements IViewFor so ReactiveUI bindings can reach the view model, which is stored in
    /// BaseViewModel of the base fragment.
    /// </summary>
    public class ClubActivitiesListFragment : FragmentBase, IViewFor<ClubActivityListViewModel>
    {
        public new ClubActivityListViewModel ViewModel
        {
            get => (ClubActivityListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// The untyped interface property casts on set, so assigning any other view model type
        /// throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubActivityListViewModel)value;
        }

        public ClubActivitiesListFragment(PageMode pageMode = PageMode.FlexibleController, HOTeamDTO hoTeam = null)
            : base(pageMode)
        {
            Mode = pageMode;
            // Any mode other than these two sets no colours or features here and keeps whatever
            // the base constructor set.
            switch (Mode)
            {
                case PageMode.FlexibleController:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.SectionedListView, UIFeature.ContextMenu };
                    break;
                case PageMode.PagerChild:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    UIFeatures = new UIFeature[] { UIFeature.SectionedListView };
                    break;
            }

            // The view model gets the same mode and feature array as the fragment, so both work
            // from one configuration.
            ViewModel = new ClubActivityListViewModel(hoTeam) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }
        /// <summary>
        /// Sets no mode and creates no view model; only the other constructor does that setup.
        /// </summary>
        public ClubActivitiesListFragment() { }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // Where drops null selections, so clearing the selection pushes nothing. ObserveOn
            // captures the synchronization context current when this method runs, so Push happens
            // on that thread.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.SelectedClubActivity)
                .Where(x => x != null)
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(x => {

                    // Either branch passes the activity's contact person, which is null when the
                    // activity has none.
                    if(x.ContactPerson != null)
                        new ClubActivitiesItemFragment(x.Id, x.ContactPerson).Push();
                    else
                        new ClubActivitiesItemFragment(x.Id, null).Push();
                })
                );
        }
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();

            // Header items are prepared only in FlexibleController mode, because only
            // FlexibleDataSource.GetHeader reads PageHeaderItems.
            if (Mode == PageMode.FlexibleController)
                ViewModel.InitPageHeadersIfNeeded();

            InitView();
        }

        public override void OnResume()
        {
            base.OnResume();
            // The command runs only once it is subscribed to, and its result is ignored here.
            // Running it on each resume reloads the list, for example after returning from an item
            // page.
            ViewModel.GetActivities.Execute().Subscribe();
        }

        void InitView()
        {
            switch (Mode)
            {
                case PageMode.FlexibleController:
                    InitFlexibleController(new FlexibleDataSource(this));
                    break;
                case PageMode.PagerChild:

                    // In PagerChild mode the recycler view goes straight into SafeView, and a tap
                    // only records the index path on the view model.
                    this.RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
                    {
                        ViewModel.SelectedListIndexPath = indexPath;
                    }, UIFeatures);
                    break;
            }
        }

        /// <summary>
        /// Feeds the flexible scroll layout its floating header, the header above the content, and
        /// the bottom pager.
        /// </summary>
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly ClubActivitiesListFragment _fragment;
            public FlexibleDataSource(ClubActivitiesListFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Uses the first item whose Extras is a PageHeaderConfiguration. If the factory
                // returns null, the base header is used instead, and the remaining non-header
                // items still go to the fragment.
                var headerTile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is BLL.ControlConfiguration.PageHeaderConfiguration);
                if (headerTile != null)
                {
                    Header = (BaseFloatingPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(headerTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                    Header = (BaseFloatingPageHeaderFragment)base.GetHeader();

                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null colour falls back to the fragment's BottomContentBackgroundColor.
                return new ViewHeaders.ContentViewHeader(_fragment.Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // Stored on the fragment as well, so the fragment keeps a reference to the pager
                // it shows.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        class PagerFragment : FootballContentPagerFragment
        {
            private readonly ClubActivitiesListFragment _fragment;

            public PagerFragment(ClubActivitiesListFragment fragment)
            {
                _fragment = fragment;
            }
            public PagerFragment() { }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // Each page builds its own recycler fragment, and RecyclerView is overwritten each
                // time, so the fragment refers to the recycler of the page created last.
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures, indexPath =>
                {
                    _fragment.ViewModel.SelectedListIndexPath = indexPath;
                }, out RecyclerViewExtended recyclerView);
                _fragment.RecyclerView = recyclerView;

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
