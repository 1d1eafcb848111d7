/*
 * Shows a club card's sponsor list, either as a full page with a floating header and a bottom
 * pager, or as a child page inside a pager. The constructor picks colors and UI features by page
 * mode and creates the view model. In pager-child mode, ViewDidLoad builds the recycler view at
 * once. In other modes it asks the view model for page headers, and OnPageHeaderItemsWasSet then
 * builds the flexible controller from the nested data source. Both paths load sponsors unless the
 * view model is a card list, and tapping a row pushes that sponsor's info page.
 */
using System;
using System.Linq;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class ClubCardSponsorListFragment : FragmentBase, IViewFor<ClubCardSponsorListViewModel>
    {
        public ClubCardSponsorListViewModel ViewModel
        {
            // The view model lives in the base class's BaseViewModel, so both properties read and
            // write the same object.
            get => (ClubCardSponsorListViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubCardSponsorListViewModel) value;
        }

        public ClubCardSponsorListFragment(PageMode mode, ClubCardSponsorListViewModel.SponsorListType sponsorListType, ClubCardDTO clubCard)
        {
            Mode = mode;
            // A mode other than these two keeps the base class defaults for colors and features.
            switch (Mode)
            {
                case PageMode.FlexibleController:
                    PageBackgroundColor        = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle             = VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;
                    UIFeatures = new[] {UIFeature.FlatListView, UIFeature.FloatingMenu};
                    break;
                case PageMode.PagerChild:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    UIFeatures = new[] {UIFeature.FlatListView};
                    break;
            }

            ViewModel = new ClubCardSponsorListViewModel(sponsorListType, clubCard);
        }

        /// <summary>
        /// Android recreates fragments through a public parameterless constructor; this one sets no
        /// mode and no view model.
        /// </summary>
        public ClubCardSponsorListFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // A pager child has no header of its own, so its list is built here. Other modes wait
            // for the header items and build the list in OnPageHeaderItemsWasSet.
            if (Mode == PageMode.PagerChild)
            {
                InitView();
            }
            else
            {
                ViewModel.InitPageHeadersIfNeeded();
                SetDefaultNavigationBarButtons();
            }

            // Runs after either branch, so both modes get the same bindings.
            SetupRX();
        }

        protected override void OnPageHeaderItemsWasSet()
        {
            InitFlexibleController(new FlexibleDataSource(this));
            if (!ViewModel.IsCardList)
            {
                // ReactiveUI's Execute returns a cold observable, so nothing runs without
                // Subscribe. The second tuple value is true only for the TALTENEX list type.
                ViewModel.GetClubCardSponsorList.Execute((false, ViewModel.ListType == ClubCardSponsorListViewModel.SponsorListType.TALTENEX)).Subscribe();
            }
        }

        private void InitView()
        {
            // Selecting a row stores its index path in the view model rather than acting here.
            RecyclerView = RecyclerViewFactory.Add(SafeView, index => ViewModel.SelectedListIndexPath = index, UIFeatures);
            if (!ViewModel.IsCardList)
            {
                ViewModel.GetClubCardSponsorList.Execute((false, ViewModel.ListType == ClubCardSponsorListViewModel.SponsorListType.TALTENEX)).Subscribe();
            }
        }

        protected override void OnListIndexPathSelected(IndexPath indexPath)
        {
            // Yields nothing when the row's payload is not a sponsor DTO, and then no page is
            // pushed.
            var payload = ViewModel.ListItemPayloadAt<ClubCardSponsorDTO>(indexPath.Row);
            if (payload is { } model)
            {
                var sponsorInfoFragment = new ClubCardSponsorInfoFragment(model, ViewModel.CardModel);
                sponsorInfoFragment.Push();
            }
        }

        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly ClubCardSponsorListFragment _fragment;

            public FlexibleDataSource(ClubCardSponsorListFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Uses the first header item whose Extras is a PageHeaderConfiguration.
                var headerConfiguration = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (headerConfiguration != null)
                {
                    // Falls back to the base header when the factory returns null.
                    Header = (BaseFloatingPageHeaderFragment) (PageHeaderFactory.CreateHeaderFragment(headerConfiguration, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    // Non-header items are handled only when a header configuration was found.
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (BaseFloatingPageHeaderFragment) base.GetHeader();
                }

                return Header;
            }

            public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
            {
                // A null color falls back to the fragment's bottom content background color.
                return new ViewHeaders.ContentViewHeader(_fragment.Activity) {BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor};
            }

            public override Fragment GetBottom()
            {
                // The pager is stored on the outer fragment so the fragment can reach it after the
                // flexible controller asks for it.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly ClubCardSponsorListFragment _fragment;

            public PagerFragment(ClubCardSponsorListFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // Each new page overwrites the outer fragment's RecyclerView, so the fragment
                // holds the list of the most recently created page.
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures, c => { _fragment.ViewModel.SelectedListIndexPath = c; }, out var rv);
                _fragment.RecyclerView = rv;
                return SetIndexedPage(fragment, index);
            }
        }
    }
}
