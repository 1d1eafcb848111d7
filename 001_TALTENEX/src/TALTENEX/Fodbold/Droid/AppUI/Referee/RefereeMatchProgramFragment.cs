/*
 * Runs the referee match-program page in the flexible-scroll page mode. On the first resume it
 * sets the navigation buttons, wires up the reactive subscriptions and starts a match-program
 * fetch. Each time the view model publishes non-null PageHeaderItems, InitView rebuilds the
 * flexible controller from the nested FlexibleDataSource. That data source supplies the header
 * fragment, a content header and a PagerFragment, whose page holds the recycler view. Message-bus
 * signals refresh the header subtitle or refetch the list, and tapping a row either opens a match
 * or loads the next chunk of items.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.MatchProgram;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using ReactiveUI;

using Newtonsoft.Json;
using Square.Picasso;
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
    public class RefereeMatchProgramFragment : FragmentBase, IViewFor<RefereeMatchProgramViewModel>
    {

        /// <summary>
        /// The view model lives in the base class's BaseViewModel and is cast back on every read.
        /// </summary>
        public RefereeMatchProgramViewModel ViewModel
        {
            get => (RefereeMatchProgramViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        
        object IViewFor.ViewModel
        {
            get => ViewModel;
            // Assigning any other type through the IViewFor interface throws InvalidCastException
            // at this cast.
            set => ViewModel = (RefereeMatchProgramViewModel)value;
        }

        /// <summary>
        /// The view model is created here, before any lifecycle callback, so the subscriptions in
        /// SetupRXValueObservables always have an instance to observe.
        /// </summary>
        public RefereeMatchProgramFragment() : base(PageMode.FlexibleController)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            BottomGapFillerViewColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("RefereeMatchProgramPage");
            UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.SectionedListView };

            ViewModel = new RefereeMatchProgramViewModel();
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // WhenAnyValue emits the current value as soon as it is subscribed, so the null filter
            // skips the empty state before the first fetch. Every later non-null assignment
            // rebuilds the view again.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    InitView();
                }));

            // ObserveOn uses the SynchronizationContext captured when the subscription is made, so
            // the header update runs back on that thread.
            valueObservables.Add(MessageBus.Current.Listen<object>("UpdateRefereeMatchProgramHeader")
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    UpdateHeaderSubTitle();
                }));

            // Only a true value triggers a subscription, so resetting TriggerICal to false does
            // nothing here.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.TriggerICal)
                .Where(x => x == true)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x =>
                {
                    new ICalHelper(Context).SubscribeWithUser(ViewModel.UserContent.RefereeCalendarURL, ICalContentType.MatchProgram);
                }));

            // Unlike the other subscriptions, this one has no ObserveOn, so the fetch starts on
            // whatever thread publishes the message.
            valueObservables.Add(MessageBus.Current.Listen<bool>("RefereeMatchProgramListIsDirty")
                .Subscribe(x =>
                {
                    // ReactiveCommand.Execute is cold, so the trailing Subscribe is what actually
                    // runs the fetch.
                    ViewModel.FetchMatchProgram.Execute().Subscribe();
                }));

        }

        public override void OnResume()
        {
            base.OnResume();

            // One-time setup: later resumes neither resubscribe nor refetch.
            if (resumeCount == 1)
            {
                SetDefaultNavigationBarButtons();
                SetupRX();

                ViewModel.FetchMatchProgram.Execute().Subscribe();
            }


        }

        void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
            RevealPageTopBackgroundImageIfNeeded();
        }

        void UpdateHeaderSubTitle()
        {
            // If the header is not a floating page header, the as-casts yield null and the
            // resulting exception is caught below. The subtitle then simply stays unchanged.
            try
            {
                (((HeaderFragment as PageHeaders.BaseFloatingPageHeaderFragment).HeaderView as PageHeaders.BaseFloatingHeaderView)).UpdateTitle(ViewModel.ViewTitle, ViewModel.DateIntervalInfoMessage);

            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }


        protected override void OnListItemSelected(ListItemModel listItem)
        {
            if (listItem.Payload is UnifiedMatch)
            {
                UnifiedMatch match = (UnifiedMatch)listItem.Payload;
                if (match == null) return;

                // Round entries have no match page; the user gets an alert instead of navigation.
                if (match.RefMatch.IsRound)
                {
                    RxInteraction.Command.ShowAlertDialog(@"Det er ikke muligt at se yderligere information om stævnet");
                }
                else
                {
                    new Match.MatchFragment(match).Push();
                }
            }

            // Checked separately from the match case, so a fetch-forward row loads the next chunk
            // of items through ListRefresh.
            if (listItem.IsFetchForwardItem)
            {
                ViewModel.ListRefresh.Forward();
            }
        }
        
        
        class FlexibleDataSource : FlexibleScrollDataSource
        {
            readonly RefereeMatchProgramFragment _fragment;

            public FlexibleDataSource(RefereeMatchProgramFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {

                // Only the first tile whose Extras is a PageHeaderConfiguration is used. If the
                // factory returns null, the base header is used instead.
                TileModel pageHeader = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (pageHeader != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeader, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    // The remaining configuration items are handed to the fragment only when a
                    // configured header was built.
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }
              
                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // A null color falls back to the fragment's bottom content background color.
                return new ViewHeaders.ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
                };
            }

            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                // A new pager is created and stored on the fragment on every call, starting at
                // InitialTabIndex.
                _fragment.PagerController = new PagerFragment(_fragment)
                {
                    InitialPageIndex = _fragment.InitialTabIndex
                };
                return _fragment.PagerController;
            }
        }

        public class PagerFragment : FootballContentPagerFragment
        {

            readonly RefereeMatchProgramFragment _fragment;

            public PagerFragment(RefereeMatchProgramFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
                // The pager is hidden at first, so it appears only after loading.
                HidePagerOnLoad = true;
            }

            public PagerFragment()
            {
            }


            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                // Every index gets the same kind of recycler page. The selection callback writes
                // the tapped index path into the view model.
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures, (indexPath) =>
                {
                    _fragment.ViewModel.SelectedListIndexPath = indexPath;
                }, out RecyclerViewExtended recyclerView);

                recyclerView.SetBackgroundColor(_fragment.BottomContentBackgroundColor);
                // The fragment keeps only the most recently created recycler view.
                _fragment.RecyclerView = recyclerView;

                return SetIndexedPage(fragment, index);
            }
        }
    }
}
