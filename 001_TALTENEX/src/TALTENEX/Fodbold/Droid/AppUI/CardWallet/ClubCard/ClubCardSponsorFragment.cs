/*
 * Shows a club card's sponsors as two tabbed lists inside a flexible scroll page. The constructor
 * styles the page, builds the view model from the card and picks the starting tab. The layout is
 * built only after the page header items are set: the nested data source supplies the header, a
 * content header and a pager at the bottom. The pager is stored on the fragment so that tab-bar
 * taps can switch its page. The pager builds a sponsor list fragment for an index only when
 * GetIndexedPage has none for it.
 */
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using System;
using System.Drawing;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Color = Android.Graphics.Color;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubCard
{
    public class ClubCardSponsorFragment : FragmentBase, IViewFor<ClubCardSponsorViewModel>
    {
        /// <summary>
        /// Hides the base property. The typed view model lives in BaseViewModel, so the getter
        /// casts it, and a base view model of another type throws InvalidCastException.
        /// </summary>
        new public ClubCardSponsorViewModel ViewModel
        {
            get => (ClubCardSponsorViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        /// <summary>
        /// The ReactiveUI view contract goes through the typed property, so assigning any other
        /// view model type throws InvalidCastException.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubCardSponsorViewModel)value;
        }
        
        ClubCardSponsorListViewModel.SponsorListType targetListType;

        public ClubCardSponsorFragment(ClubCardSponsorListViewModel.SponsorListType targetListType, ClubCardDTO clubCard)
        {
            this.Mode = PageMode.FlexibleController;
            this.targetListType = targetListType;
            
            this.PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            this.StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            this.PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            this.AutoRevealPageTopBackgroundImage = false;
            this.UIFeatures = new[] { UIFeature.FloatingMenu };
            
            // The pager later reads this view model's TabBarItemModels count and its ClubCard, so
            // it must be set before the page content is built.
            this.ViewModel = new ClubCardSponsorViewModel(clubCard);

            // The TALTENEX list is page 1 in PagerFragment.GetPage, so opening on that tab means
            // starting at index 1. Any other list type keeps the default start index.
            if (targetListType == ClubCardSponsorListViewModel.SponsorListType.TALTENEX)
                InitialTabIndex = 1;
        }

        /// <summary>
        /// Leaves ViewModel, the target list type and InitialTabIndex at their defaults.
        /// </summary>
        public ClubCardSponsorFragment() { }

        #region Lifecycle
        /// <summary>
        /// The flexible controller is not created here; that waits for OnPageHeaderItemsWasSet.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();
            SetupRX();
        }
        #endregion

        /// <summary>
        /// Building here means GetHeader can look for a PageHeaderConfiguration among
        /// ViewModel.PageHeaderItems once they have been set.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            InitView();
        }

        void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void OnTabBarIndexSelected(int index)
        {
            base.OnTabBarIndexSelected(index);

            // PagerController is assigned only in GetBottom, so a tab selection before the bottom
            // content exists does nothing.
            PagerController?.ShowPage(index);
        }

        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            ClubCardSponsorFragment _controller;

            public FlexibleDataSource(ClubCardSponsorFragment controller) : base(false)
            {
                _controller = controller;
            }

            /// <summary>
            /// Takes the first header item whose Extras is a PageHeaderConfiguration. If the
            /// factory returns null it falls back to the base header. The non-page-header items are
            /// handed to the controller only when such an item exists.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                TileModel? pageHeaderModel = _controller.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);

                if (pageHeaderModel != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel, _controller.ViewModel.NonPageHeaderConfigurationItems) ??
                             base.GetHeader();
                    _controller.HandleNonPageHeaderConfigurationItems(_controller.ViewModel.NonPageHeaderConfigurationItems);
                    return Header;
                }

                Header = base.GetHeader();
                return Header;
            }

            public override ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
            {
                // A null color falls back to the page's BottomContentBackgroundColor, so the
                // content header matches the pager's background.
                return new ContentViewHeader(_controller.Activity)
                {
                    BackgroundColor = color != null ? AlreTor.BLL.CurrentPlatform.ColorInfoExtensions.NativeColor(color) : _controller.BottomContentBackgroundColor
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // Each call creates a new pager and replaces the controller's reference. The start
                // page copies InitialTabIndex, which is 1 when the TALTENEX list was requested and
                // the default otherwise.
                _controller.PagerController = new PagerFragment(_controller) { InitialPageIndex = _controller.InitialTabIndex };
                return _controller.PagerController;
            }
        }

        public class PagerFragment : FootballContentPagerFragment
        {
            ClubCardSponsorFragment _controller;

            public PagerFragment(ClubCardSponsorFragment controller)
                : base(controller.BottomContentBackgroundColor)
            {
                _controller = controller;
                // The page count follows the tab bar model count, so the pager and the tab bar
                // offer the same number of tabs.
                SetPageCount(_controller.ViewModel.TabBarItemModels.Count);
            }
            public PagerFragment() { }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // A page already held for this index is reused. A new list fragment is created
                // only when none exists, and either way it passes through SetIndexedPage.
                var page = GetIndexedPage(index);
                if (page == null)
                {
                    // Tab order is fixed here: club sponsors, then TALTENEX sponsors. Any index
                    // above 1 leaves page null.
                    switch(index)
                    {
                        case 0:
                            // Both tabs get the same club card and differ only in the list type,
                            // in PagerChild mode.
                            page = new ClubCardSponsorListFragment(PageMode.PagerChild, ClubCardSponsorListViewModel.SponsorListType.Club, _controller.ViewModel.ClubCard);
                            break;
                        case 1:
                            page = new ClubCardSponsorListFragment(PageMode.PagerChild, ClubCardSponsorListViewModel.SponsorListType.TALTENEX, _controller.ViewModel.ClubCard);
                            break;
                    }
                }

                return SetIndexedPage(page, index);
            }
        }
    }
}
