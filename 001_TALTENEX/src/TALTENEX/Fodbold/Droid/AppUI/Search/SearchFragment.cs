/*
 * Shows a search page made of a slim "Søg" header, a five-segment control and a pager of
 * SearchContextFragment pages, one for each entry in _configurations. The header and segment
 * constraints are queued under one name and activated together. The pager is built 50 ms later and
 * attached through a child fragment transaction. A tapped segment shows the page at its index, and
 * a paged swipe sets the segment's selected index, so the two follow each other. When a page
 * reports updated results, the page under the selected segment has its list faded back in at row
 * 1.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.Search
{
    [Page("SearchPage")]
    public class SearchFragment : FragmentBase, IViewFor<SearchViewModel>, IActivatableView
    {
        private SlimPageHeaderView _headerView;
        private SSMenuControl _segmentedControl;
        private SearchContextConfiguration[] _configurations;
        private SearchViewModel.SearchContext _initialSearchPage;

        /// <summary>
        /// This queue name collects the header and segmented-control constraints until
        /// ActivateQueue applies them as one batch.
        /// </summary>
        private string _constraintQueueName = "searchFragment";

        public SearchViewModel ViewModel
        {
            get => (SearchViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (SearchViewModel)value;
        }

        /// <summary>
        /// The order of configurations sets the page order. initialSearchPage picks which page the
        /// pager opens on.
        /// </summary>
        public SearchFragment(SearchViewModel.SearchContext initialSearchPage, params SearchContextConfiguration[] configurations)
        {
            _initialSearchPage = initialSearchPage;
            _configurations = configurations;
            StatusBarStyle = VisualAppearance.Dark;
            AddUIFeature(UIFeature.FloatingMenu);
        }

        /// <summary>
        /// The default five contexts follow the same order as the segment titles Klub, Række, Live,
        /// Kampe and Spillested, so segment index and page index match. The boolean becomes
        /// IsMultidimensional for each page, which is true only for LiveMatch and Match.
        /// </summary>
        public SearchFragment(SearchViewModel.SearchContext initialSearchPage)
        {
            StatusBarStyle = VisualAppearance.Dark;
            _initialSearchPage = initialSearchPage;
            _configurations = new[]
            {
                new SearchContextConfiguration(SearchViewModel.SearchContext.Club, false),
                new SearchContextConfiguration(SearchViewModel.SearchContext.Row, false),
                new SearchContextConfiguration(SearchViewModel.SearchContext.LiveMatch, true),
                new SearchContextConfiguration(SearchViewModel.SearchContext.Match, true),
                new SearchContextConfiguration(SearchViewModel.SearchContext.Stadium, false)
            };
            AddUIFeature(UIFeature.FloatingMenu);
        }

        public SearchFragment()
        {
        }

        public SearchFragment(SearchPageRequest pageRequest) : this(pageRequest.initialSearchPage, pageRequest.configurations)
        {
        }

        protected override void OnFirstStart()
        {
            base.OnFirstStart();
            SetDefaultNavigationBarButtons(null);
            InitView();
        }

        /// <summary>
        /// The header is created first because the segmented control's top is constrained to the
        /// header's bottom. The pager is built after both queued sets are active and a 50 ms await
        /// has passed, and it is constrained below the segmented control.
        /// </summary>
        private async void InitView()
        {
            InitHeader();
            InitSegmentedControl();
            ANLayoutConstraints.ActivateQueue(_constraintQueueName);
            await Task.Delay(50);
            InitPager();
        }

        private void InitHeader()
        {
            _headerView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration { Title = "Søg" });
            SafeView.Add(_headerView);
            ANLayoutConstraints.Queue(_constraintQueueName, new ANLayoutConstraint[]
            {
                _headerView.ConstrainFillWidth(15.Px()),
                _headerView.ConstrainWrapHeight()
            });
        }

        private void InitSegmentedControl()
        {
            _segmentedControl = SSMenuControl.CreateSegmentedControl(Context);
            _segmentedControl.Id = NextControlId();
            _segmentedControl.SelectedSegmentTitleFont = AppResources.GetFont(MontserratFontWeight.SemiBold);
            SafeView.Add(_segmentedControl);
            // The bar's height is twice its corner radius; for example, a radius of 18 px gives a
            // 36 px bar.
            ANLayoutConstraints.Queue(_constraintQueueName, new ANLayoutConstraint[]
            {
                _segmentedControl.Constrain(ConstraintAnchor.Top, _headerView, ConstraintAnchor.Bottom),
                _segmentedControl.ConstrainFillWidth(20.Px()),
                _segmentedControl.ConstrainHeight(_segmentedControl.BarCornerRadius * 2)
            });

            // Animation stays off while the items are added and the bar is shown, and is turned
            // back on afterwards.
            _segmentedControl.AnimateChangesEnabled = false;
            _segmentedControl.Build();
            _segmentedControl.AddItem(CreateSegmentItem("Klub", 0));
            _segmentedControl.AddItem(CreateSegmentItem("Række", 1));
            _segmentedControl.AddItem(CreateSegmentItem("Live", 2));
            _segmentedControl.AddItem(CreateSegmentItem("Kampe", 3));
            _segmentedControl.AddItem(CreateSegmentItem("Spillested", 4));
            _segmentedControl.Show(true, 500);
            _segmentedControl.AnimateChangesEnabled = true;
        }

        private SSMenuControlItemModel CreateSegmentItem(string title, int pageIndex)
        {
            return new SSMenuControlItemModel()
                .SetTitle(title)
                .SetTitleFont(AppResources.GetFont(MontserratFontWeight.Light))
                .SetTitleFontSize(12)
                .SetTitleColor(ColorInfo.Black)
                .SetItemDidShow((_, _) =>
                {
                    PagerController?.ShowPage(pageIndex);
                });
        }

        /// <summary>
        /// The page is found through the segment control's SelectedIndex, not through viewModelID.
        /// Its list is hidden, moved to row 1 without animation, and faded back in.
        /// </summary>
        private void HandleSearchContextResultUpdated(string viewModelID)
        {
            (PagerController.SourceFragments[_segmentedControl.SelectedIndex] as FragmentBase).With(x =>
            {
                x.RecyclerView.Alpha = 0f;
                x.RecyclerView.ScrollToRow(1, false);
                x.RecyclerView.FadeAlphaTo(1f);
            });
        }

        private void InitPager()
        {
            var container = new FrameLayout(Context);
            SafeView.Add(container);
            ANLayoutConstraints.Activate(new ANLayoutConstraint[]
            {
                container.ConstrainFillWidth(),
                container.ConstrainFillHeightBelow(_segmentedControl, 10.Px())
            });

            // FindIndex returns the position of the first configuration whose context matches the
            // initial one, or -1 if none does.
            PagerController = new PagerFragment(this)
            {
                InitialPageIndex = _configurations.ToList().FindIndex(x => x.SearchContext == _initialSearchPage),
                PagerDelegate = new BottomPagerDelegate(this)
            };

            var transaction = ChildFragmentManager.BeginTransaction();
            transaction.Add(container.Id, PagerController, "PagerFragment");
            // Commits even if the host's state has already been saved. In that case the
            // transaction may be lost when the state is restored.
            transaction.CommitAllowingStateLoss();
        }

        /// <summary>
        /// The page count equals the number of configurations. Each page is built once, cached by
        /// index and reused on later requests.
        /// </summary>
        public class PagerFragment : FootballContentPagerFragment
        {
            private readonly SearchFragment _fragment;

            public PagerFragment(SearchFragment fragment)
            {
                _fragment = fragment;
                SetPageCount(_fragment._configurations.Length);
            }

            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                var page = GetIndexedPage(index);
                if (page == null)
                {
                    var configuration = _fragment._configurations[index];
                    // The callback sends each page's result updates back to the parent fragment,
                    // which then refreshes the selected page's list.
                    page = new SearchContextFragment(PageMode.PagerChild, configuration.SearchContext, configuration.IsMultidimensional,
                        id => _fragment.HandleSearchContextResultUpdated(id));
                }
                return SetIndexedPage(page, index);
            }
        }

        private class BottomPagerDelegate : FlexibleScrollPagerDelegate
        {
            private readonly SearchFragment _fragment;

            public BottomPagerDelegate(SearchFragment fragment)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Swiping the pager updates the segment's selected index, keeping the segment control
            /// in step with the visible page.
            /// </summary>
            public override void PageDidChange(Fragment fragment, int index)
            {
                _fragment._segmentedControl.ViewModel.SelectedIndex = index;
            }
        }
    }
}
