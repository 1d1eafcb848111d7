/*
 * Edit page for a practice match wish. The private constructor sets the page's look and features
 * and gives the new view model the same page mode and feature list, and the public constructor
 * adds the originating edit request. On the first resume it adds navigation buttons and
 * subscriptions. When header items arrive, it builds a flexible controller whose pager creates a
 * scroll-view page, hands that scroll view to the fragment and then asks the view model to fill
 * it.
 */
using System;
using System.Linq;
using static System.AppPageManager;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.UI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.PracticeMatch
{
    [Page("PracticeMatchWishEditorPage")]
    public class PracticeMatchWishEditorFragment : FragmentBase, IViewFor<PracticeMatchWishEditorViewModel>
    {
        public PracticeMatchWishEditorViewModel ViewModel { get => (PracticeMatchWishEditorViewModel)BaseViewModel; set => BaseViewModel = value; }

        object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (PracticeMatchWishEditorViewModel)value; }

        /// <summary>
        /// The view model receives Mode as set by the base constructor and the same UIFeatures
        /// array assigned just before.
        /// </summary>
        private PracticeMatchWishEditorFragment() : base(PageMode.FlexibleController)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("PracticeMatch");
            UIFeatures = [UIFeature.ScrollView, UIFeature.FloatingMenu, UIFeature.ContextMenu];
            ViewModel = new PracticeMatchWishEditorViewModel()
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// Keeps the incoming edit request on the view model as the page's origin.
        /// </summary>
        public PracticeMatchWishEditorFragment(EditPageRequest<PracticeMatchWish> pageRequest) : this()
        {
            ViewModel.PageRequestOrigin = pageRequest;
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            
            // Each non-null PageHeaderItems value rebuilds the flexible controller through
            // InitView.
            valueObservables.Add(
                ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => (x != null))
                .ObserveOn(System.Threading.SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                })
            );
        }

        public override void OnResume()
        {
            base.OnResume();
            // resumeCount of 1 limits the buttons and subscriptions to the first resume, so later
            // resumes do not add them again.
            if (resumeCount == 1)
            {
                SetDefaultNavigationBarButtons();
                SetupRX();
            }
        }

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly PracticeMatchWishEditorFragment _fragment;

            public FlexibleDataSource(PracticeMatchWishEditorFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var headTile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (headTile != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(headTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
                return Header;
            }

            public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
            {
                var clr = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor;
                return new ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = clr
                };
            }

            /// <summary>
            /// Unlike the pool page, no page count or initial index is passed to the pager here.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        class PagerFragment : TALTENEX.Fodbold.Droid.AppUI.Base.FootballContentPagerFragment
        {
            private readonly PracticeMatchWishEditorFragment _fragment;

            public PagerFragment(PracticeMatchWishEditorFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Leaves _fragment null; GetPage then returns an unwired scroll page.
            /// </summary>
            public PagerFragment()
            {
            }

            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // Every call makes a new scroll-view fragment and does not check for a cached page
                // first.
                var view = FootballFlexibleContentFragment.CreateScrollViewFragment(Context, out NestedScrollViewExtended scrollView);
                if (_fragment == null)
                    return SetIndexedPage(view, index);
                // The newest page's scroll view replaces the fragment's ScrollView, and its
                // spacing is set before the view model's InitView is called.
                _fragment.ScrollView = scrollView;
                _fragment.ScrollView.StackViewSpacing = StyleManager.Dimension.TileInnerSpacing;
                _fragment.ViewModel.InitView();
                return SetIndexedPage(view, index);
            }
        }


    }
}
