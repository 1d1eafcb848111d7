/*
 * Builds the unions page inside a flexible-scroll layout whose header comes from the view model's
 * page header items and whose body is a pager holding the recycler view. The order is driven by
 * base-class hooks. Once header items are set, InitFlexibleController is given a
 * FlexibleDataSource. Its GetBottom creates the PagerFragment, whose GetPage creates the recycler
 * view and stores it on this fragment. Only after the recycler view is set are the unions fetched.
 * Row taps are reported by writing SelectedListIndexPath on the view model.
 */
using System;
using System.Linq;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Unions;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AlreTor.BLL.CurrentPlatform;
using ReactiveUI;

namespace TALTENEX.Fodbold.Droid.AppUI.Unions
{
    /// <summary>
    /// The unions' contact page (from the main menu): a floating page header over a flat list of
    /// unions, each row with map, website, e-mail and phone buttons.
    /// </summary>
    [AlreTor.BLL.UI.Page("UnionListPage")]
    public class UnionListFragment : FragmentBase, IViewFor<UnionListViewModel>
    {
        /// <summary>
        /// Hides the base ViewModel with a typed view over BaseViewModel.
        /// </summary>
        public new UnionListViewModel ViewModel
        {
            get => (UnionListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (UnionListViewModel)value;
        }

        public UnionListFragment()
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,
                UIFeature.FlatListView
            };

            // The view model receives the same page mode and UI features as the page.
            ViewModel = new UnionListViewModel { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            // The flexible controller is built only after header items exist, because the data
            // source's GetHeader reads them.
            InitFlexibleController(new FlexibleDataSource(this));
        }

        protected override void OnRecyclerViewSet()
        {
            base.OnRecyclerViewSet();
            // Unions are requested only once the recycler view exists, and PagerFragment.GetPage
            // is what sets it.
            ViewModel.GetUnions.Execute().Subscribe();
        }

        private class FlexibleDataSource : AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollDataSource
        {
            private readonly UnionListFragment _fragment;

            public FlexibleDataSource(UnionListFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollHeaderFragment GetHeader()
            {
                // Uses the first header item whose Extras is a PageHeaderConfiguration. If there
                // is none, or the factory returns null, the base header is used. The remaining
                // items are handed to the fragment only when such an item exists. The result is
                // kept in Header.
                var configurationHeader = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (configurationHeader != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(configurationHeader, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            public override Android.Views.ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the fragment's bottom content background color.
                return new ViewHeaders.ContentViewHeader(_fragment.Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // Every call creates a new pager and replaces the fragment's PagerController.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly UnionListFragment _fragment;

            public PagerFragment(UnionListFragment fragment)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// This constructor leaves the fragment reference null, and GetPage dereferences it.
            /// </summary>
            public PagerFragment()
            {
            }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                    _fragment.Context,
                    _fragment.UIFeatures,
                    (IndexPath c) => { _fragment.ViewModel.SelectedListIndexPath = c; },
                    out var recyclerViewExtended
                );
                // Each page creates its own recycler view and overwrites the fragment's
                // RecyclerView, so the fragment keeps the last one created.
                _fragment.RecyclerView = recyclerViewExtended;

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
