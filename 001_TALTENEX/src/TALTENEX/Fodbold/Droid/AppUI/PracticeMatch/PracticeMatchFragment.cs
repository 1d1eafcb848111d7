/*
 * Builds a practice-match page that shows match wishes in a two-page pager under a flexible
 * scrolling header. The constructor sets styling, UI features and a new view model, and
 * ViewDidLoad wires navigation buttons and the reactive subscriptions. When header items arrive, a
 * FlexibleDataSource is created; it builds the header and the pager, and it stores the pager in
 * PagerController. When wishes arrive, they are pushed into every list page of that pager. Wishes
 * can arrive before the pager pages exist, so feeding waits and retries until they do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;
using ControlConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration;
using FlexibleScroll = AlreTor.BLL.CurrentPlatform.FlexibleScroll;

namespace TALTENEX.Fodbold.Droid.AppUI.PracticeMatch
{
    [Page("PracticeMatchPage")]
    public class PracticeMatchFragment:FragmentBase, IViewFor<PracticeMatchViewModel>
    {
        /// <summary>
        /// Typed view over BaseViewModel; assigning a different view model type through the untyped
        /// IViewFor setter throws on the cast.
        /// </summary>
        public new PracticeMatchViewModel ViewModel
        {
            get => (PracticeMatchViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (PracticeMatchViewModel)value;
        }

        class FlexibleDataSource:FlexibleScroll.FlexibleScrollDataSource
        {
            private readonly PracticeMatchFragment _fragment;

            public FlexibleDataSource(PracticeMatchFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScroll.FlexibleScrollHeaderFragment GetHeader()
            {
                // Only the first header item whose Extras is a PageHeaderConfiguration is used. If
                // there is no such item, the base header is used.
                var item = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is ControlConfiguration.PageHeaderConfiguration);
                
                if (item != null)
                {
                    // A null result from the factory falls back to the base header, and whichever
                    // header results is cast to the floating header type.
                    Header = (BaseFloatingPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(item, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    // The remaining non-header configuration items are handed back to the page
                    // only on the custom-header path.
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                    Header = base.GetHeader();

                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the page's bottom content background color.
                return new ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            public override Fragment GetBottom()
            {
                // Each call replaces PagerController, which FeedPagerChildren and tab selection
                // read.
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        class PagerFragment:Base.FootballContentPagerFragment
        {
            private readonly PracticeMatchFragment _fragment;

            /// <summary>
            /// Two pages, matching the two cases built in GetPage.
            /// </summary>
            public PagerFragment(PracticeMatchFragment fragment):base(2, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Leaves _fragment null, so GetPage can only return pages that are already indexed.
            /// </summary>
            public PagerFragment()
            {
            }

            protected override Fragment GetPage(int index)
            {
                // A cached page is reused. Otherwise index 0 builds the Approved list and index 1
                // the Pending list, both with the same user and person ids and reload action. Any
                // other index yields null.
                var fragment = GetIndexedPage(index) ??
                               (index switch
                               {
                                   0 => new PracticeMatchListFragment(PracticeMatchListType.Approved, _fragment.ViewModel.UserId, _fragment.ViewModel.PersonId, _fragment.ViewModel.ReloadWishes), 
                                   1 => new PracticeMatchListFragment(PracticeMatchListType.Pending, _fragment.ViewModel.UserId, _fragment.ViewModel.PersonId, _fragment.ViewModel.ReloadWishes),
                                   _ => null
                               });
                               
                // The page, possibly null, is registered under its index and returned.
                return SetIndexedPage(fragment, index);
            }
        }
        
        public PracticeMatchFragment():base(PageMode.FlexibleController)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor 
                = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;

            PageTopBackgroundImageReference = new PageHeaderImageReference("PracticeMatch");
            AutoRevealPageTopBackgroundImage = false;

            UIFeatures = new []
            {
                UIFeature.FloatingMenu,
                UIFeature.ContextMenu
            };

            // Mode has already been set by the base constructor to FlexibleController, so the view
            // model sees the same mode.
            ViewModel = new PracticeMatchViewModel {PageMode = Mode, AssociatedUIFeatures = UIFeatures};
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every non-null change of header items rebuilds the flexible controller with a fresh
            // data source, on the synchronization context current when subscribing.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x=>InitView()));

            // Non-null wish lists are forwarded to the pager pages on that same context.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Wishes)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => FeedPagerChildren(x)));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        private async void FeedPagerChildren(List<PracticeMatchWish> wishes)
        {
            // Feeding waits while the pager, its page array, any missing slot or any null slot is
            // absent. For example, with PageCount 2 and pages [list, null], it retries.
            if (PagerController?.SourceFragments == null || PagerController.SourceFragments.Length < PagerController.PageCount || PagerController.SourceFragments.Contains(null))
            {
                // The retry runs every 50 ms with no limit until all pages exist.
                await Task.Delay(50);
                FeedPagerChildren(wishes);
                return;
            }

            // Each list page receives the same full list, and pages of any other type are skipped.
            PagerController.SourceFragments.ForEach(y =>
            {
                if (y is PracticeMatchListFragment fragment)
                {
                    fragment.ViewModel.UnsortedWishes = wishes;
                }
            });
        }

        protected override void OnTabBarIndexSelected(int index)
        {
            // The tab index is passed straight to the pager as a page index.
            PagerController.ShowPage(index);
        }

    }
}
