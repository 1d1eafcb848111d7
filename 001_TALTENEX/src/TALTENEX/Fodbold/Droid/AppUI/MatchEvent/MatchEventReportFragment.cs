/*
 * Hosts a match event report page on Android and lets the user add events to the match through a
 * floating menu. Each constructor picks a page mode (a child inside a pager, or a standalone
 * flexible controller), colors and UI features, then builds the view model with that mode and
 * feature set. Once the view loads, the subscriptions added to valueObservables react to the view
 * model. When header items arrive, the flexible controller is built through FlexibleDataSource,
 * whose bottom part is a PagerFragment whose pages create the recycler views. Event-control flags
 * show or hide a three-button add-event menu, and interaction requests from the view model open
 * one of three dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.MatchEvent;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using View = Android.Views.View;
using ImageReference = AlreTor.BLL.Media.ImageReference;
using EditViewInteraction = TALTENEX.Fodbold.BLL.ViewModels.MatchEventEditViewModel.EditViewInteraction;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchEvent
{
    [Page("MatchEventReport")]
    public partial class MatchEventReportFragment : FragmentBase, IViewFor<MatchEventReportViewModel>
    {
        /// <summary>
        /// Dialogs last presented for each interaction kind. Only the edit dialog reference is
        /// cleared again when it is dismissed.
        /// </summary>
        private MatchEventReportSetMatchLengthFragment _setMatchLengthFragment;
        private MatchEventEditFragment _matchEventEditFragment;
        private MatchEventReportRefereeApproveFragment _matchEventRefereeApproveFragment;
        /// <summary>
        /// Stored in the base class as BaseViewModel. The getter casts, so it throws
        /// InvalidCastException if BaseViewModel holds any other view model type.
        /// </summary>
        public new MatchEventReportViewModel ViewModel
        {
            get => (MatchEventReportViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Explicit ReactiveUI IViewFor member that routes through the typed property; the setter's
        /// cast throws if given another type.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MatchEventReportViewModel)value;
        }

        /// <summary>
        /// viewOnly yields a plain gray pager child with only the flat list feature. Otherwise it
        /// yields a standalone page with header image, floating menu and bottom fillers, plus a
        /// context menu for Livescore reports. All of these must be set before the view model is
        /// created below, because it is handed Mode and UIFeatures as they stand then.
        /// </summary>
        public MatchEventReportFragment(UnifiedMatch match, MatchEventReportType reportType, bool viewOnly)
        {
            if (viewOnly)
            {
                Mode = PageMode.PagerChild;
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                AddUIFeatures(UIFeature.FlatListView);
            }
            else
            {
                Mode = PageMode.FlexibleController;
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                BottomGapFillerViewColor = StyleManager.AppColor.DangerYellow.Color;
                StatusBarStyle = VisualAppearance.Light;

                PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                AdjustUIOnListViewScrolledSensitivity = 1.16f;
                AddUIFeatures(UIFeature.FloatingMenu, UIFeature.FlatListView, UIFeature.RecyclerViewPaddingBottomFiller,
                              UIFeature.ContentViewHeaderBottomFiller);
                if (reportType == MatchEventReportType.Livescore)
                {
                    AddUIFeature(UIFeature.ContextMenu);
                }
            }

            // The view model receives the page mode, feature set and this fragment's type, so its
            // later decisions match how this page was configured.
            ViewModel = new MatchEventReportViewModel(match, reportType, viewOnly)
                        {
                            PageMode = Mode,
                            AssociatedUIFeatures = UIFeatures,
                            AssociatedViewType = GetType()
                        };
        }

        /// <summary>
        /// Player-access variant: always a standalone page. Unlike the editable path above, it sets
        /// no bottom content color or gap filler color and adds no filler features, so
        /// GetContentHeader falls back to whatever BottomContentBackgroundColor the base holds.
        /// </summary>
        public MatchEventReportFragment(UnifiedMatch match, int playerAccessTeamId, MatchEventReportType reportType)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            AdjustUIOnListViewScrolledSensitivity = 1.16f;
            AddUIFeatures(UIFeature.FloatingMenu, UIFeature.FlatListView);
            if (reportType == MatchEventReportType.Livescore)
            {
                AddUIFeature(UIFeature.ContextMenu);
            }

            ViewModel = new MatchEventReportViewModel(match, playerAccessTeamId, reportType)
                        {
                            PageMode = Mode,
                            AssociatedUIFeatures = UIFeatures,
                            AssociatedViewType = GetType()
                        };
        }

        /// <summary>
        /// Referee variant: a non-standalone page becomes a pager child with a nested floating
        /// menu. A standalone one becomes a flexible controller with the referee header image.
        /// </summary>
        public MatchEventReportFragment(RefMatchProgramDTO refereeMatch, bool standalonePage)
        {
            if (!standalonePage)
            {
                Mode = PageMode.PagerChild;
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                AddUIFeatures(UIFeature.FlatListView, UIFeature.NestedFloatingMenu);
            }
            else
            {
                Mode = PageMode.FlexibleController;
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("MatchEventReportReferee");
                AdjustUIOnListViewScrolledSensitivity = 1.16f;
                AddUIFeatures(UIFeature.FloatingMenu, UIFeature.FlatListView);
            }

            ViewModel = new MatchEventReportViewModel(refereeMatch, standalonePage)
                        {
                            PageMode = Mode,
                            AssociatedUIFeatures = UIFeatures,
                            AssociatedViewType = GetType()
                        };
        }

        /// <summary>
        /// Sets no mode, features or view model. Anything that reads ViewModel needs one assigned
        /// first.
        /// </summary>
        public MatchEventReportFragment()
        {
        }

        /// <summary>
        /// Unpacks a page request into the match, report type and view-only flag of the first
        /// constructor.
        /// </summary>
        public MatchEventReportFragment(MatchEventReportPageRequest pageRequest) : this(pageRequest.Match, pageRequest.ReportType, pageRequest.ViewOnly)
        {
        }

        /// <summary>
        /// Each subscription observes on the SynchronizationContext that is current when this
        /// method runs, so the view updates happen on that context's thread.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();
            // WhenAnyValue also emits the current value on subscribe, so an already-filled header
            // list builds the flexible controller at once. Every later non-null list rebuilds it
            // with a new data source.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null).ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(x =>
                                              {
                                                  InitStandalonePageView();
                                              }));

            // The menu is created lazily. The second null check is needed because InitFloatingMenu
            // can return without creating one, when the reporter flag is not true or no container
            // exists. View-only pages, or a false value, hide any existing menu.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.EventControlsVisible).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                                                                                                                                           {
                                                                                                                                               if (x && !ViewModel.ViewOnly)
                                                                                                                                               {
                                                                                                                                                   if (FloatingMenu == null)
                                                                                                                                                   {
                                                                                                                                                       InitFloatingMenu();
                                                                                                                                                   }

                                                                                                                                                   if (FloatingMenu != null && FloatingMenu.Visibility == ViewStates.Gone)
                                                                                                                                                   {
                                                                                                                                                       // Only a menu in the Gone state is shown, so
                                                                                                                                                       // repeated true emissions do not re-show it.
                                                                                                                                                       // BringToFront lifts it above sibling views in its
                                                                                                                                                       // container.
                                                                                                                                                       FloatingMenu.Show(false); ((View)FloatingMenu).BringToFront();
                                                                                                                                                   }
                                                                                                                                               }
                                                                                                                                               else
                                                                                                                                               {
                                                                                                                                                   FloatingMenu?.Hide();
                                                                                                                                               }
                                                                                                                                           }));
            // The flag is nullable: null emissions are dropped and only a true value shows the
            // menu. This drives the same menu as EventControlsVisible, so the latest emission of
            // either decides visibility. For example, EventControlsVisible true followed by this
            // flag false leaves the menu hidden.
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ShouldShowMatchReporterFloatingMenu).WhereNotNull().ObserveOn(SynchronizationContext.Current)
                                   .Subscribe(x =>
                                              {
                                                  if (x.IsTrue())
                                                  {
                                                      if (FloatingMenu == null)
                                                      {
                                                          InitFloatingMenu();
                                                      }

                                                      if (FloatingMenu != null && FloatingMenu.Visibility == ViewStates.Gone)
                                                      {
                                                          FloatingMenu.Show(false); ((View)FloatingMenu).BringToFront();
                                                      }
                                                  }
                                                  else
                                                  {
                                                      FloatingMenu?.Hide();
                                                  }
                                              }));
        }

        /// <summary>
        /// Only the view-only and the non-standalone referee pages build their recycler view
        /// directly on SafeView. The other pages get theirs from PagerFragment.GetPage. SetupRX
        /// runs last, after these views exist.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            if (ViewModel.ViewOnly)
            {
                // Selection is written to the view model as an index path. Whether rows react to
                // taps is then set from the match being national or the report being a match-fact
                // report.
                RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
                                                                 {
                                                                     ViewModel.SelectedListIndexPath = indexPath;
                                                                 }, UIFeatures);
                ((View)RecyclerView).SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);

                (RecyclerView.Source as FootballRecyclerViewAdapter).UserInteractionEnabled = ViewModel.Match.National.IsNationalMatch || ViewModel.ReportType == MatchEventReportType.MatchFact;
            }
            else if (ViewModel.ReportType == MatchEventReportType.Referee && !ViewModel.StandalonePage)
            {
                // The menu is built and hidden before the list exists. The subscriptions show it
                // later.
                InitChildPageView();
                // This factory callback delivers a bare row index, so it is wrapped with
                // IndexPath.FromRow to match the view-only branch.
                RecyclerView = RecyclerViewFactory.Add(SafeView, index =>
                                                                 {
                                                                     ViewModel.SelectedListIndexPath = IndexPath.FromRow(index);
                                                                 }, UIFeatures);
                ((View)RecyclerView).SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            }

            SetupRX();
        }

        /// <summary>
        /// Lifecycle notifications go to the base first, then to the view model.
        /// </summary>
        public override void OnAppDidActivate()
        {
            base.OnAppDidActivate();
            ViewModel.OnAppDidActivate();
        }

        public override void OnAppWillDeactivate()
        {
            base.OnAppWillDeactivate();
            ViewModel.OnAppWillDeactivate();
        }

        /// <summary>
        /// Each call creates a fresh data source, so every new header item list rebuilds header,
        /// content header and pager.
        /// </summary>
        void InitStandalonePageView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
        }

        void InitChildPageView()
        {
            InitFloatingMenu();
            FloatingMenu?.Hide();
        }

        /// <summary>
        /// Does nothing unless the reporter flag is true. A pager child places its menu in the
        /// current page fragment's container, because the host page owns the floating area. A
        /// standalone page uses its own container. Both branches return if a menu already exists,
        /// so repeated calls from the subscriptions do not add a second menu.
        /// </summary>
        protected override void InitFloatingMenu()
        {
            if (!ViewModel.ShouldShowMatchReporterFloatingMenu.IsTrue())
            {
                return;
            }

            if (Mode == PageMode.PagerChild)
            {
                if (FloatingMenu != null || App.CurrentPageFragment == null || App.CurrentPageFragment.FloatingMenuContainer == null)
                {
                    return;
                }

                FloatingMenu = FloatingMenuFactory.Add(App.CurrentPageFragment.FloatingMenuContainer);
            }
            else if (Mode == PageMode.FlexibleController)
            {
                if (FloatingMenu != null || FloatingMenuContainer == null)
                {
                    return;
                }

                FloatingMenu = FloatingMenuFactory.Add(FloatingMenuContainer);
                // Lifts the menu above the system navigation bar: its height plus 10.Px().
                FloatingMenu.SetLayoutBottomMargin(DisplayHelper.SharedInstance.SystemNavigationBarHeight + 10.Px());
            }

            // The menu is centered horizontally, and the icon size is taken from the menu's item
            // size through Percent(40).
            FloatingMenu.FloatingMenuGravity = GravityFlags.CenterHorizontal;
            FloatingMenuIconSize = FloatingMenu.ItemSize.Percent(40);
            // Home, whistle and away buttons start an event for TeamSide.Home, TeamSide.None and
            // TeamSide.Away. Execute on a ReactiveUI command returns a cold observable, so the
            // Subscribe call is what actually runs the command.
            FloatingMenuItems = new List<SSMenuControlItemModel>
                                {
                                    new SSMenuControlItemModel().SetIcon(new ImageReference("MatchEventMenu_Home_80", ImageReference.ReferenceType.EmbeddedResource))
                                                                .SetIconSize(FloatingMenuIconSize)
                                                                .SetBorderWidth(3)
                                                                .SetItemClicked(_ => ViewModel.BeginAddEvent.Execute(TeamSide.Home).Subscribe()),
                                    new SSMenuControlItemModel().SetIcon(new ImageReference("MatchEventMenu_Whistle_80", ImageReference.ReferenceType.EmbeddedResource))
                                                                .SetIconSize(FloatingMenuIconSize)
                                                                .SetBorderWidth(3)
                                                                .SetItemClicked(_ => ViewModel.BeginAddEvent.Execute(TeamSide.None).Subscribe()),
                                    new SSMenuControlItemModel().SetIcon(new ImageReference("MatchEventMenu_Away_80", ImageReference.ReferenceType.EmbeddedResource))
                                                                .SetIconSize(FloatingMenuIconSize)
                                                                .SetBorderWidth(3)
                                                                .SetItemClicked(_ => ViewModel.BeginAddEvent.Execute(TeamSide.Away).Subscribe())
                                };
            FloatingMenuItems.ForEach(x => FloatingMenu.AddItem(x));
            // Animation is off while the items are built, so they appear without animating. It is
            // turned back on for later changes, and the menu stays hidden until a subscription
            // shows it.
            FloatingMenu.AnimateChangesEnabled = false;
            FloatingMenu.Build();
            FloatingMenu.AnimateChangesEnabled = true;
            FloatingMenu.Hide();
            // Applies the chosen gravity to how the menu is positioned within its container.
            SetFloatingMenuHorizontalGravity(FloatingMenu.FloatingMenuGravity);
        }

        /// <summary>
        /// Dispatches on the configuration's runtime type. The first match presents its dialog and
        /// returns, and any other configuration type is ignored. Each dismissal handler sets
        /// AssociatedViewType back to this fragment's type.
        /// </summary>
        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            if (configuration is MatchEventReportMatchLengthViewInteraction matchLengthInteraction)
            {
                _setMatchLengthFragment = new MatchEventReportSetMatchLengthFragment(matchLengthInteraction);
                _setMatchLengthFragment.Present();
                _setMatchLengthFragment.OnDialogDismissed += (s, e) =>
                                                             {
                                                                 ViewModel.AssociatedViewType = GetType();
                                                             };
                return;
            }

            if (configuration is EditViewInteraction editInteraction)
            {
                _matchEventEditFragment = new MatchEventEditFragment(editInteraction);
                _matchEventEditFragment.Present();
                // A named handler is used here so OnMatchEventEditDialogDismissed can detach it
                // from the dialog again.
                _matchEventEditFragment.OnDialogDismissed += OnMatchEventEditDialogDismissed;
                return;
            }

            if (configuration is MatchEventReportRefereeApproveViewInteraction refereeApproveInteraction)
            {
                _matchEventRefereeApproveFragment = new MatchEventReportRefereeApproveFragment(refereeApproveInteraction);
                _matchEventRefereeApproveFragment.Present();
                _matchEventRefereeApproveFragment.OnDialogDismissed += (s, e) =>
                                                                       {
                                                                           ViewModel.AssociatedViewType = GetType();
                                                                       };
            }
        }

        /// <summary>
        /// Like the other dialogs' handlers, points the view model back at this page once the edit
        /// dialog has closed, and lets go of the dialog.
        /// </summary>
        private void OnMatchEventEditDialogDismissed(object sender, EventArgs e)
        {
            ViewModel.AssociatedViewType = GetType();

            if (_matchEventEditFragment != null)
            {
                _matchEventEditFragment.OnDialogDismissed -= OnMatchEventEditDialogDismissed;
                _matchEventEditFragment = null;
            }
        }

        /// <summary>
        /// Supplies the three parts the flexible controller asks for: header, content header and
        /// bottom pager. It reads everything from the owning fragment's view model at the time of
        /// each call.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly MatchEventReportFragment _fragment;

            public FlexibleDataSource(MatchEventReportFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the first header item whose Extras is a PageHeaderConfiguration. If the factory
            /// returns null, or no such item exists, the base header is used. The remaining
            /// non-configuration items are passed to HandleNonPageHeaderConfigurationItems only
            /// when a configuration item was found.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                TileModel pageHeaderInfo = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (pageHeaderInfo != null)
                {
                    // The callback adds a live match clock, bound to the view model's RuntimeID,
                    // only for Livescore reports. It also requires the content header to be a
                    // ContentViewHeader; otherwise the header stays unchanged.
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderInfo, _fragment.ViewModel.NonPageHeaderConfigurationItems, () =>
                                                                                                                                         {
                                                                                                                                             if (_fragment.ViewModel.ReportType == MatchEventReportType.Livescore && _fragment.ContentHeaderView != null)
                                                                                                                                             {
                                                                                                                                                 if (_fragment.ContentHeaderView is ContentViewHeader header)
                                                                                                                                                 {
                                                                                                                                                     MatchEventClockView matchClock =
                                                                                                                                                         new MatchEventClockView(_fragment.Context, _fragment.ViewModel.RuntimeID);
                                                                                                                                                     header.AddCustomView(matchClock,
                                                                                                                                                                          new Margins(20.Px(), 0, 20.Px(), 10.Px()));
                                                                                                                                                 }
                                                                                                                                             }
                                                                                                                                         }) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
                }

                return Header;
            }

            /// <summary>
            /// A null color falls back to the fragment's BottomContentBackgroundColor. For example,
            /// the player-access constructor never sets that color.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_fragment.Activity)
                       {
                           BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
                       };
            }

            /// <summary>
            /// A new pager is created on each call and stored on the fragment as PagerController,
            /// replacing any previous one.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        /// <summary>
        /// The base receives the fragment's bottom background color for its pages.
        /// </summary>
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly MatchEventReportFragment _fragment;

            public PagerFragment(MatchEventReportFragment fragment) : base(fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Each page builds its own recycler view fragment. Selections on that page write to
            /// the shared view model's SelectedListIndexPath. Every call overwrites the fragment's
            /// RecyclerView, so it refers to the most recently created page's list.
            /// </summary>
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                FootballFlexibleContentFragment fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context, _fragment.UIFeatures,
                                                                                                                      indexPath =>
                                                                                                                      {
                                                                                                                          _fragment.ViewModel.SelectedListIndexPath = indexPath;
                                                                                                                      }, out RecyclerViewExtended recyclerView);
                _fragment.RecyclerView = recyclerView;

                // The new content fragment is returned through SetIndexedPage together with its
                // page index.
                return SetIndexedPage(fragment, index);
            }
        }
    }
}
