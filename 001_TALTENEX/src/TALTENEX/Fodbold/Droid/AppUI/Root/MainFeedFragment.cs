/*
 * Builds the main feed page as a flexible-scroll page whose body is a vertical stack of horizontal
 * tile lists, a version notice, a sponsor banner, a Google ad and a bottom graphic. Reactive
 * subscriptions on the view model drive it. A non-null PageHeaderItems value creates the flexible
 * controller through the nested data source, and that data source's GetBottom call supplies
 * ScrollView. Each FeedItemsLoaded value then rebuilds the stack in the order returned by
 * GetFeedContents. Section views are created once and cached in fields; each rebuild detaches the
 * stacked children and re-adds the cached views, pushing new data only when a section has items.
 * Task clicks arrive over the message bus and fetch the match before opening a screen.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.GoogleAds;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.MatchEvent;
using TALTENEX.Fodbold.Droid.AppUI.MatchResult;
using TALTENEX.Fodbold.Droid.AppUI.MatchSelect;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.Passport;
using TALTENEX.Fodbold.Droid.AppUI.Pool;
using TALTENEX.Fodbold.Droid.AppUI.Sponsor;
using TALTENEX.Fodbold.Droid.AppUI.Statistics;
using TALTENEX.Fodbold.Droid.AppUI.UserAccount;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Microsoft.Maui.ApplicationModel;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Notification;
using AlreTor.BLL.Utilities;
using System.Reactive.Linq;
using System;
using AndroidX.Fragment.App;
using Task = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed.Task;
using Orientation = Android.Widget.Orientation;
using Direction = AlreTor.BLL.Direction;

namespace TALTENEX.Fodbold.Droid.AppUI.Root;
/// <summary>
/// Also serves as the ReactiveUI view for MainFeedViewModel, so bindings and WhenAnyValue
/// subscriptions run against the same view model object that BaseViewModel holds.
/// </summary>
public class MainFeedFragment : FragmentBase, IViewFor<MainFeedViewModel> {
    /// <summary>
    /// Preset section heights are converted to pixels once, when the fragment is constructed;
    /// GetHRecyclerViewHeight adds 10.Px() or 20.Px() on top of these depending on the item count.
    /// </summary>
    private readonly int _matchTaskViewHeight = 235.Px();
    private readonly int _favoriteMatchesViewHeight = 125.Px();
    private readonly int _klubOfficeAssignmentsViewHeight = 125.Px();
    private readonly int _newsViewHeight = 315.Px();
    private readonly int _delightersViewHeight = 180.Px();
    private readonly int _nationalTeamMatchesViewHeight = 260.Px();
    private readonly int _birthdaysViewHeight = 165.Px();
    private readonly int _bannerHeight = 200.Px();

    /// <summary>
    /// Lazily created by the Update*ListView methods and kept for the fragment's lifetime, so a
    /// feed rebuild reattaches the same instance rather than building a new recycler view.
    /// </summary>
    private RecyclerViewWithIndicatorsView? _preMatchView;
    private RecyclerViewWithIndicatorsView? _postMatchView;
    private RecyclerViewWithIndicatorsView? _favoriteMatchesView;
    private RecyclerViewWithIndicatorsView? _klubOfficeAssignmentsView;
    private RecyclerViewWithIndicatorsView? _newsView;
    private RecyclerViewWithIndicatorsView? _delightersView;
    private RecyclerViewWithIndicatorsView? _nationalTeamMatchesView;
    private RecyclerViewWithIndicatorsView? _birthdaysView;
    private LinearLayout? _bannerContainerView;
    /// <summary>
    /// The lists most recently pushed to the favorite and club-office views; their click handlers
    /// were captured when each view was first created, so they read these fields to index the
    /// current items.
    /// </summary>
    private List<ListItemModel>? _favoriteMatchesItems;
    private List<ListItemModel>? _klubOfficeAssignmentsItems;
    private LinearLayout? _versionView;
    private RelativeLayout? _bottomGraphicView;
    private View? _bottomFiller;

    /// <summary>
    /// Set inside SetupRXValueObservables so OnFirstStart calls SetupRX only when the subscriptions
    /// have not already been made.
    /// </summary>
    private bool _valueObserablesInited;
    /// <summary>
    /// Records the login state read at the start of the most recent UpdateFeedElements call.
    /// </summary>
    private bool _loggedInOnLastUpdate;

    private FootballGoogleAdsView? _googleAdsView;
    private LinearLayout? _googleAdsContainerView;

    /// <summary>
    /// Backed by BaseViewModel through a cast, so assigning any other view model type through
    /// IViewFor throws InvalidCastException.
    /// </summary>
    public MainFeedViewModel ViewModel {
        get => (MainFeedViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object? IViewFor.ViewModel {
        get => ViewModel;
        set => ViewModel = (MainFeedViewModel)value!;
    }

    /// <summary>
    /// Page appearance properties are set before the view model is assigned; a null vm is replaced
    /// by a fresh MainFeedViewModel, and the view model records this fragment's type as its
    /// associated view.
    /// </summary>
    public MainFeedFragment(MainFeedViewModel? vm): base(PageMode.FlexibleController) {
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        BusyActivitySpinnerBackgroundColor = ColorInfo.Transparent;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("FrontPage");
        AutoRevealPageTopBackgroundImage = true;
        BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        BottomGapFillerViewColor = StyleManager.AppColor.BackgroundRed.Color;
        ReceiveGlobalScrollUpdates = true;
        AddUIFeatures(UIFeature.FloatingMenu, UIFeature.ScrollView);

        ViewModel = vm ?? new MainFeedViewModel();
        ViewModel.AssociatedViewType = GetType();
    }

    /// <summary>
    /// Android re-creates fragments through a public parameterless constructor, which here
    /// delegates with a new view model.
    /// </summary>
    public MainFeedFragment() : this(new MainFeedViewModel()) {
    }

    /// <summary>
    /// Every subscription is stored in valueObservables and observed on the synchronization context
    /// current when this runs, so the handlers post back to the thread that set them up.
    /// </summary>
    protected override void SetupRXValueObservables() {
        base.SetupRXValueObservables();
        _valueObserablesInited = true;
        // Each non-null PageHeaderItems value calls InitView, which builds a new
        // FlexibleDataSource and reinitializes the flexible controller, not only the first value.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x != null).ObserveOn(SynchronizationContext.Current!).Subscribe(x => InitView()));
        // A feed reload rebuilds the whole stack; ShowFeed does nothing until GetBottom has
        // supplied ScrollView, so a load arriving earlier draws nothing until the next value.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.FeedItemsLoaded).WhereNotNull()
            .ObserveOn(SynchronizationContext.Current!).Subscribe(x => {
                ShowFeed();
                UpdateSlimHeader();
            }));
        // The emitted bool is passed on as resetScrollPosition; the header view is only touched
        // once the flexible data source exists.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UpdateMainFeedHeader).WhereNotNull()
            .ObserveOn(SynchronizationContext.Current!).Subscribe(x => {
                UpdateSlimHeader();
                if (FlexiblePageDataSource != null) UpdateMainFeedHeaderView(x!.Value);
            }));
        // The count is stored on the global app instance before the navigation badge is redrawn,
        // so the badge reads the new value.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.MessageCount).WhereNotNull()
            .ObserveOn(SynchronizationContext.Current!).Subscribe(x => {
                GlobalApp.Instance.UnReadMessageAmount = x;
                UpdateNavigationBagde();
            }));
        // Tiles anywhere in the app publish "TaskClicked" with a Task payload; this page turns
        // those messages into navigation.
        valueObservables.Add(MessageBus.Current.Listen<Task>("TaskClicked")
            .ObserveOn(SynchronizationContext.Current!).Subscribe(HandleMatchTaskClicked));
        // Only a true value runs the post-login tasks; WhenAnyValue also emits the current value
        // on subscribe, so a user who is already logged in triggers them right away.
        valueObservables.Add(BaseViewModel.WhenAnyValue(vm => vm.LocalUserLoggedIn).WhereNotNull().ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x => {
                if (x!.Value) PerformPostLoginTasks();
            }));
    }

    /// <summary>
    /// Subscriptions are set up here if the base class has not already done so. The header starts
    /// full for logged-in users and slim otherwise; UpdateSlimHeader refines this once feed data
    /// arrives.
    /// </summary>
    protected override void OnFirstStart() {
        base.OnFirstStart();
        if (!_valueObserablesInited) SetupRX();

        if (AuthorizationUtils.IsUserLoggedIn()) {
            IsSlimHeader = false;
        }
        else {
            IsSlimHeader = true;
        }
    }

    /// <summary>
    /// On the first resume this sets the navigation bar and notification settings. Later resumes
    /// refresh the message count, deliver a pending deep link and resume the banner and ad paused
    /// in OnPause. A deep link on the first resume is invoked from UpdateFeedElements instead,
    /// after the feed is built.
    /// </summary>
    public override void OnResume() {
        base.OnResume();
        if (resumeCount == 1) {
            SetDefaultNavigationBarButtons();
            // Development builds get an extra left navigation button that pushes the sandbox page.
            if (Global.IsDev) {
                NavigationBar?.AppendNavigationBarLeftButtons(
                    new NavBarButtonInfo(NavBarButton.MDC_ic_eye_white_24pt, () => new Sandbox.SandboxFragment().Push())
                );
            }

            NotificationUtils.UpdateNotificationSettings();
        }
        else {
            ViewModel.GetMessageCount.Execute().Subscribe();
            // A link the app was opened with while the feed was already shown (AppLinkInterceptionActivity).
            SSNotificationCenter.Current.BeginInvokeDeepLink();
            _bannerContainerView?.FindFirstSubview<BannerView<RelativeLayout>>()?.Resume();
            _googleAdsView?.AdView?.Resume();
        }

        // Runs on every resume, not only the first, whenever Didomi is enabled.
        if (DidomiUtils.IsEnabled) {
            DidomiUtils.InitializeUI(Activity!);
        }
    }

    /// <summary>
    /// Pairs with OnResume: the banner and ad are paused here and resumed on every resume after the
    /// first.
    /// </summary>
    public override void OnPause() {
        base.OnPause();
        _bannerContainerView?.FindFirstSubview<BannerView<RelativeLayout>>()?.Suspend();
        _googleAdsView?.AdView?.Pause();
    }

    /// <summary>
    /// Only the ad view is destroyed explicitly; the cached section views are left to the
    /// fragment's view teardown.
    /// </summary>
    public override void OnDestroy() {
        base.OnDestroy();
        _googleAdsView?.Destroy();
    }

    /// <summary>
    /// Fetches the passport conditions and pushes the acceptance screen only when conditions exist
    /// and PromptUser is set; the accompanying text is shown as the screen's main text.
    /// </summary>
    protected static async void PerformPostLoginTasks() {
        (Condition? conditions, string? conditionsText) = await PassportUtils.GetConditions();
        if (conditions != null && conditions.PromptUser) ShowPassportConditionAcceptFragment();

        // The local function captures the deconstructed conditions and text, so the pushed screen
        // receives exactly the values just fetched.
        void ShowPassportConditionAcceptFragment() {
            new PassportConditionAcceptFragment {
                ViewModel = { Conditions = conditions, ConditionMainText = conditionsText }
            }.Push();
        }
    }

    /// <summary>
    /// Every start of a global vertical scroll is reported to UXCam through the view model.
    /// </summary>
    public override void OnGlobalScrollStarted(Direction direction) {
        base.OnGlobalScrollStarted(direction);
        ViewModel.RecordUXCamVerticalScroll();
    }

    /// <summary>
    /// After the controller exists the busy spinner background switches from the transparent value
    /// set in the constructor to black.
    /// </summary>
    private void InitView() {
        InitFlexibleController(new FlexibleDataSource(this));
        BusyActivitySpinnerBackgroundColor = ColorInfo.Black;
    }

    /// <summary>
    /// Called from GetBottom once ScrollView is assigned. The header view update runs only after
    /// the content header's fade completes, and is skipped when there is no content header.
    /// </summary>
    private void RevealPageCoreElements() {
        ScrollView!.FadeAlphaTo(1.0f);
        ContentHeaderView?.FadeAlphaTo(1.0f, completion: () => UpdateMainFeedHeaderView());
    }

    /// <summary>
    /// Guards against feed data arriving before GetBottom has created the scroll view.
    /// </summary>
    private void ShowFeed() {
        if (ScrollView == null) {
            return;
        }

        UpdateFeedElements();
    }

    /// <summary>
    /// The full header is shown only to a logged-in user whose PersonActivities or LiveMatches
    /// passes NotNullAndAnyGreaterThan(1); a logged-out user always gets the slim header.
    /// </summary>
    private void UpdateSlimHeader() {
        if (AuthorizationUtils.IsUserLoggedIn()) {
            if (ViewModel.PersonActivities.NotNullAndAnyGreaterThan(1)
                || ViewModel.LiveMatches.NotNullAndAnyGreaterThan(1)
            ) {
                IsSlimHeader = false;
            }
            else {
                IsSlimHeader = true;
            }
        }
        else {
            IsSlimHeader = true;
        }
    }

    /// <summary>
    /// Clears the stack, then re-adds sections in the exact order GetFeedContents returns, since
    /// AddToScrollView appends. A content type with no case is skipped. If a type appears twice,
    /// the second call finds its cached view already attached, so that view is not added again and
    /// only its data is updated.
    /// </summary>
    private void UpdateFeedElements() {
        RemoveAllFromScrollView();
        var loggedIn = AuthorizationUtils.IsUserLoggedIn(AuthorizationUtils.LocalUser);
        _loggedInOnLastUpdate = loggedIn;

        ViewModel.GetFeedContents().ForEach(x => {
            switch (x.ContentType) {
                case MainFeedViewModel.FeedContent.FeedContentType.SystemMessage:
                    UpdateIsNewestVersionView();
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.PreTasks:
                    UpdatePreMatchListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.PostTasks:
                    UpdatePostMatchListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.FavoriteMatches:
                    UpdateFavoriteMatchesListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.KlubOfficeAssignments:
                    UpdateKlubOfficeAssignmentListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.Delighters:
                    UpdateDelightersListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.NationalTeamMatches:
                    UpdateNationalTeamMatchesListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.Birthdays:
                    UpdateBirthdayListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.News:
                    UpdateNewsListView(x.ListItemModels);
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.Banner:
                    UpdateBannerView();
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.Toolbox:
                    UpdateBottomGraphic();
                    break;
                case MainFeedViewModel.FeedContent.FeedContentType.GoogleAd:
                    UpdateGoogleAdsView(x.ListItemModels);
                    break;
            }
        });
        // The bottom fill is applied after all sections are stacked, so it is sized against the
        // final content.
        ScrollView!.UpdateBottomFill(StyleManager.AppColor.BackgroundRed.Color);
        // While the page is still in its first resume, each rebuild also delivers a pending deep
        // link, so the link opens over a built feed; later resumes deliver links from OnResume.
        if (resumeCount == 1) {
            SSNotificationCenter.Current.BeginInvokeDeepLink();
        }
    }

    /// <summary>
    /// The header view is reached through the data source's header fragment; if that view is not a
    /// MainFeedHeaderView, the `as` cast yields null and nothing is updated.
    /// </summary>
    private void UpdateMainFeedHeaderView(bool resetScrollPosition = false) {
        if (FlexiblePageDataSource == null) {
            return;
        }

        (((MainFeedHeaderFragment?)FlexiblePageDataSource.Header!)?.HeaderView as MainFeedHeaderView)?.UpdateMainFeedElements(resetScrollPosition);
    }

    /// <summary>
    /// The view keeps the height from its first creation, but AddToScrollView resets its layout
    /// height on each reattach, so height follows the current item count. With an empty list the
    /// view is still stacked but keeps its previous data.
    /// </summary>
    private void UpdatePreMatchListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _matchTaskViewHeight);
        _preMatchView ??= CreateHRecyclerView(items, viewHeight,
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_preMatchView.HasParentView()) AddToScrollView(_preMatchView, viewHeight);

        if (items.NotNullAndAny()) _preMatchView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
    }

    /// <summary>
    /// Same pattern as the pre-match list, using the same preset height for post-match tasks.
    /// </summary>
    private void UpdatePostMatchListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _matchTaskViewHeight);
        _postMatchView ??= CreateHRecyclerView(items, viewHeight,
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_postMatchView.HasParentView()) AddToScrollView(_postMatchView, viewHeight);

        if (items.NotNullAndAny()) _postMatchView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
    }

    /// <summary>
    /// Fetching cases wire OnComplete and OnFailure before calling GetMatchWithPerson, so a fast
    /// response still reaches a handler. Navigation runs on the main thread through
    /// BeginInvokeOnMainThread. Every case clears IsBusy, either in the completion or failure
    /// handler or directly for MatchSelect.
    /// </summary>
    private void HandleMatchTaskClicked(Task task) {
        // Busy is cleared again in each completion or failure handler; MatchSelect opens a screen
        // directly, so busy is cleared before that screen is pushed.
        ViewModel.IsBusy = true;
        // A new DTO per click keeps the handlers of one request from firing for another.
        var dto = new MatchDTO();
        switch (task.eTypeId) {
            case Task.eType.MatchTeamCard:
                dto.OnComplete += (sender, e) => {
                    MainThread.BeginInvokeOnMainThread(() => {
                        ViewModel.IsBusy = false;
                        var match = UnifiedMatch.From(dto);
                        // Opening the team card goes through GrantNavigationOrLogin, so a user
                        // without access is sent to login before BeginOpenTeamCard runs.
                        NavigationUtils.GrantNavigationOrLogin(NavigationIdentifier.MatchTeamCard, () => BeginOpenTeamCard(match));
                    });
                };
                dto.OnFailure += (sender, e) => {
                    ViewModel.IsBusy = false;
                    DialogUtils.ShowAlert(Context!, "Der skete en fejl ved hentning af data", "");
                };
                dto.GetMatchWithPerson(task.MatchId, task.PoolId, AuthorizationUtils.LocalPerson!.ID);
                break;

            case Task.eType.MatchEventReportLivescore:
                dto.OnComplete += (sender, e) => {
                    MainThread.BeginInvokeOnMainThread(() => {
                        ViewModel.IsBusy = false;
                        // The livescore event report is opened by navigation identifier, with the
                        // match and report type passed under the "match" and "reportType" keys.
                        NavigationUtils.NavigateOrLogIn(NavigationIdentifier.MatchEventReport, new Dictionary<string, object?>
                            {
                                {"match", UnifiedMatch.From(dto)},
                                {"reportType", MatchEventReportType.Livescore}
                            }
                        );
                    });
                };
                dto.OnFailure += (sender, e) => {
                    ViewModel.IsBusy = false;
                    DialogUtils.ShowAlert(Context!, "Der skete en fejl ved hentning af data", "");
                };
                dto.GetMatchWithPerson(task.MatchId, task.PoolId, AuthorizationUtils.LocalPerson!.ID);
                break;

            case Task.eType.MatchResultReportLivescore:
                dto.OnComplete += (sender, e) => {
                    ViewModel.IsBusy = false;
                    MainThread.BeginInvokeOnMainThread(() => {
                        // The result report is pushed directly, without a navigation or login
                        // check.
                        new MatchResultReportFragment(UnifiedMatch.From(dto), null).Push();
                    });
                };
                dto.OnFailure += (sender, e) => {
                    ViewModel.IsBusy = false;
                    DialogUtils.ShowAlert(Context!, "Der skete en fejl ved hentning af data", "");
                };
                dto.GetMatchWithPerson(task.MatchId, task.PoolId, AuthorizationUtils.LocalPerson!.ID);
                break;

            // Both report types open the match-fact report for the task's own team.
            case Task.eType.MatchEventReportAss:
            case Task.eType.MatchEventReportAss2:
                dto.OnComplete += (sender, e) => {
                    ViewModel.IsBusy = false;
                    MainThread.BeginInvokeOnMainThread(() => {
                        new MatchEventReportFragment(UnifiedMatch.From(dto), task.TeamId,
                            MatchEventReportType.MatchFact).Push();
                    });
                };
                dto.OnFailure += (sender, e) => {
                    ViewModel.IsBusy = false;
                    DialogUtils.ShowAlert(Context!, "Der skete en fejl ved hentning af data", "");
                };
                dto.GetMatchWithPerson(task.MatchId, task.PoolId, AuthorizationUtils.LocalPerson!.ID);
                break;

            case Task.eType.MatchSelect:
                ViewModel.IsBusy = false;
                // No data is fetched for this case, so busy is cleared before the match select
                // screen is pushed.
                new MatchSelectFragment(MatchSelectViewModel.SearchContext.PersonAllMatches, 0, 2).Push();
                break;
        }
    }

    /// <summary>
    /// The focus index from the view model is only used as the start index when the view is first
    /// created; later rebuilds keep the existing view and position handling.
    /// </summary>
    private void UpdateFavoriteMatchesListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _favoriteMatchesViewHeight);
        // The click handler indexes the items list last pushed with UpdateData.
        _favoriteMatchesView ??= CreateHRecyclerView(items, viewHeight,
            index => HandleFavoriteMatchClicked(_favoriteMatchesItems![index].Payload),
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding,
            startIndex: ViewModel.FeedFavoriteMatchesFocusIndex);
        if (!_favoriteMatchesView.HasParentView()) AddToScrollView(_favoriteMatchesView, viewHeight);

        if (items.NotNullAndAny()) {
            _favoriteMatchesItems = items;
            _favoriteMatchesView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
        }
    }

    /// <summary>
    /// A FavoriteMatch payload opens its match page; a RelatedContentListItemModel opens its deep
    /// link at once; any other payload is ignored.
    /// </summary>
    private static void HandleFavoriteMatchClicked(object? payload) {
        if (payload is FavoriteMatch match) {
            new Match.MatchFragment(match.MatchId, match.PoolId).Push();
            return;
        }
        var contentListItem = payload as RelatedContentListItemModel;
        if (contentListItem != null) {
            SSNotificationCenter.Current.AddDeepLink(contentListItem.DeepLinkUrl, invokeFirstDeepLink: true);
        }
    }

    /// <summary>
    /// Clicks go to the tile configuration of the clicked item in the last pushed list, not to its
    /// payload.
    /// </summary>
    private void UpdateKlubOfficeAssignmentListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _klubOfficeAssignmentsViewHeight);
        _klubOfficeAssignmentsView ??= CreateHRecyclerView(items, viewHeight,
            index => HandleKlubOfficeAssignmentClicked(_klubOfficeAssignmentsItems![index].TileConfiguration),
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_klubOfficeAssignmentsView.HasParentView()) AddToScrollView(_klubOfficeAssignmentsView, viewHeight);

        if (items.NotNullAndAny()) {
            _klubOfficeAssignmentsItems = items;
            _klubOfficeAssignmentsView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
        }
    }

    /// <summary>
    /// Only ListItemImageTileConfiguration tiles navigate, through their TargetUrl deep link; other
    /// configurations do nothing.
    /// </summary>
    private static void HandleKlubOfficeAssignmentClicked(TileConfigurationBase? tileConfig) {
        if (tileConfig is ListItemImageTileConfiguration configuration) {
            SSNotificationCenter.Current.AddDeepLink(configuration.TargetUrl, invokeFirstDeepLink: true);
        }
    }

    /// <summary>
    /// The click handler indexes ViewModel.FeedNews by tile index, so the news tiles must be in the
    /// same order as FeedNews.
    /// </summary>
    private void UpdateNewsListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _newsViewHeight);
        _newsView ??= CreateHRecyclerView(items, viewHeight,
            index => HandleNewsClicked(ViewModel.FeedNews![index]),
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_newsView.HasParentView()) AddToScrollView(_newsView, viewHeight);

        if (items.NotNullAndAny()) _newsView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
    }

    private static void HandleNewsClicked(BLL.DAL.AppService.DTO.News news) {
        FragmentBase.OpenNewsItemPage(news);
    }

    /// <summary>
    /// Like the news list, clicks index ViewModel.FeedDelighters, which must match the tile order.
    /// </summary>
    private void UpdateDelightersListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _delightersViewHeight);
        _delightersView ??= CreateHRecyclerView(items, viewHeight,
            index => HandleDelighterClicked(ViewModel.FeedDelighters![index]),
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_delightersView.HasParentView()) AddToScrollView(_delightersView, viewHeight);

        if (items.NotNullAndAny()) _delightersView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
    }

    /// <summary>
    /// Pool-type delighters read PoolId.Value and TeamId.Value, and match types also read MatchId,
    /// so these must have values for those types; calling .Value on an empty nullable throws
    /// InvalidOperationException. NotLoggedIn presents login with an empty completion, and other
    /// types are ignored.
    /// </summary>
    private void HandleDelighterClicked(Delighter delighter) {
        switch (delighter.Type) {
            case DelighterType.TeamMostGoals:
            case DelighterType.TeamMostAssists:
                new TeamStatisticsFragment(delighter.TeamId).Push();
                break;
            case DelighterType.PoolPosition:
            case DelighterType.PoolMostGoals:
            case DelighterType.PoolFewestGoals:
                var poolPageNode = new RowPoolTeamModel(0, delighter.PoolId.Value, delighter.TeamId.Value);
                new PoolFragment(poolPageNode, PoolViewModel.PageNodeFlag.Position).Push();
                break;
            case DelighterType.MatchManOfMatch:
            case DelighterType.MatchVideo:
                new MatchFragment(delighter.MatchId!.Value, delighter.PoolId!.Value, delighter.TeamId.Value).Push();
                break;
            case DelighterType.NotLoggedIn:
                LoginPresenter.Present(Activity!, () => { });
                break;
        }
    }

    /// <summary>
    /// Clicks index ViewModel.FeedNationalTeamMatches, which must match the tile order.
    /// </summary>
    private void UpdateNationalTeamMatchesListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _nationalTeamMatchesViewHeight);
        _nationalTeamMatchesView ??= CreateHRecyclerView(items, viewHeight,
            index => HandleNationalTeamMatchClicked(ViewModel.FeedNationalTeamMatches![index]),
            peekLeft: StyleManager.Dimension.TileOuterPadding, peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_nationalTeamMatchesView.HasParentView()) AddToScrollView(_nationalTeamMatchesView, viewHeight);

        if (items.NotNullAndAny()) _nationalTeamMatchesView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
    }

    /// <summary>
    /// The team type is passed as a DTO carrying only its Id, together with the match id and
    /// gender.
    /// </summary>
    private static void HandleNationalTeamMatchClicked(NationalTeamMatch nationalTeamMatch) {
        NTeamTeamTypeDTO teamType = new NTeamTeamTypeDTO {
            Id = nationalTeamMatch.TeamTypeId
        };

        new MatchFragment(nationalTeamMatch.Id, nationalTeamMatch.Gender, teamType).Push();
    }

    /// <summary>
    /// Birthday tiles get no click handler, so selecting them does nothing here.
    /// </summary>
    private void UpdateBirthdayListView(List<ListItemModel> items) {
        var viewHeight = GetHRecyclerViewHeight(items, _birthdaysViewHeight);
        _birthdaysView ??= CreateHRecyclerView(items, viewHeight, peekLeft: StyleManager.Dimension.TileOuterPadding,
            peekRight: StyleManager.Dimension.TileOuterPadding);
        if (!_birthdaysView.HasParentView()) AddToScrollView(_birthdaysView, viewHeight);

        if (items.NotNullAndAny()) _birthdaysView.UpdateData(items, ViewModel.ResetFeedListPositionsOnReload);
    }

    /// <summary>
    /// Built once from the first system message and cached, so later rebuilds keep the text and URL
    /// from that first build. First() throws on an empty list, so a SystemMessage section requires
    /// at least one message. The button opens the message URL in an external activity with the
    /// NewTask flag.
    /// </summary>
    private void UpdateIsNewestVersionView() {
        LinearLayout Create() {
            var systemMessage = ViewModel.SystemMessages.First();
            LinearLayout outer = new LinearLayout(Context);
            outer.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            outer.SetLinearLayoutParameters(Screen.Width, LP.WrapContent);
            var tileModel = ViewModel.GetNewestVersionTileModel(systemMessage.Text)!;
            var config = ViewModel.GetNewestVersionTileConfiguration(
                () => {
                    var intent = new Intent(Intent.ActionView, systemMessage.Url.ToUri());
                    intent.SetFlags(ActivityFlags.NewTask);
                    this.StartActivity(intent);
                }, systemMessage.ButtonText);

            var view = new InfoBoxTileView(Context!, config);
            view.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent,
                new Margins(25.Px(), 0, 25.Px(), 0));
            view.Background =
                ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.TaltenexRed.Color, StyleManager.CornerRadius.ListCell);
            view.UpdateTile(tileModel.Title!, config, tileModel.Payload);
            outer.Add(view);
            return outer;
        }

        _versionView ??= Create();

        if (!_versionView.HasParentView())
            AddToScrollView(_versionView, LP.WrapContent,
                new Margins(20.Px(), 0, 20.Px(), 10.Px()));
    }

    /// <summary>
    /// Created once and reattached on rebuilds. The container hides itself when the banner fails to
    /// load.
    /// </summary>
    private void UpdateBannerView() {
        _bannerContainerView ??= Create();

        if (!_bannerContainerView.HasParentView()) AddToScrollView(_bannerContainerView, _bannerHeight,
            new Margins(0, 10.Px(), 0, 10.Px()));

        // The layout parameters set inside Create are replaced by AddToScrollView, which fixes the
        // container at _bannerHeight with 10.Px() top and bottom margins.
        LinearLayout Create() {
            var bannerContainer = new LinearLayout(Context);
            bannerContainer.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            bannerContainer.SetLinearLayoutParameters(Screen.Width, LP.MatchParent,
                new Margins(0, 10.Px(), 0, 10.Px()));

            var bannerConfig = new SponsorInfo(SponsorBannerType.App2FeedSponsor);
            var banner = BannerView<RelativeLayout>.Create(Context!, bannerConfig);
            banner.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.White.Color, 5.Px());
            banner.SetClipChildren(true);
            banner.OutlineProvider = ViewOutlineProvider.Background;
            banner.ClipToOutline = true;
            bannerContainer.Add(banner);
            var margin = 25.Px();
            // The banner height is the width left after 25.Px() side margins, divided by
            // MathUtils.AspectRatio(1080, 600) and rounded.
            var bannerHeight = ((Screen.Width - margin * 2) / MathUtils.AspectRatio(1080, 600)).RoundedInt();
            banner.SetLinearLayoutParameters(LP.MatchParent, bannerHeight, new Margins(margin, 0, margin, 0));
            banner.LoadFailure += (s, e) => bannerContainer.Gone();

            return bannerContainer;
        }
    }

    /// <summary>
    /// Returns early unless FirstIfSingleElementOrDefault yields an item whose payload, cast to
    /// PageAdsModel, is non-null. isReload starts true, and CreateAdsContainerView sets it to
    /// false, so the first call loads with isReload false and every later rebuild passes true.
    /// </summary>
    private void UpdateGoogleAdsView(List<ListItemModel> items) {
        var listItem = items.FirstIfSingleElementOrDefault();
        if (listItem == null) return;
        var adsModel = (PageAdsModel?)listItem.Payload;
        if (adsModel == null) return;

        var isReload = true;

        _googleAdsContainerView ??= CreateAdsContainerView();

        if (!_googleAdsContainerView.HasParentView()) AddToScrollView(_googleAdsContainerView, LP.WrapContent);

        // The failure handler is reassigned on every call. It hides the whole container, and
        // development builds also show a toast.
        _googleAdsView!.OnLoadAdFailed = () => {
            _googleAdsContainerView.Gone();
            if (Global.IsDev) ShowToast("Google Ads-banner kunne ikke hentes");
        };

        _googleAdsView?.LoadAd(adsModel, isReload);

        // The ad is square: with a 1080 px screen and a 75 px padding, the width is 1080 − 150 =
        // 930 and the height is also 930. It sits between two 10.Px() spacers on a gray container.
        LinearLayout CreateAdsContainerView() {
            isReload = false;
            var padding = 25.Px();
            var adsViewWidth = Screen.Width - padding * 2;
            var adsViewHeight = adsViewWidth;
            _googleAdsView = new FootballGoogleAdsView(Context!) {
                FixedSize = new Size(adsViewWidth, adsViewHeight)
            };
            _googleAdsView.Build();
            _googleAdsView.SetRoundedBackground(StyleManager.AppColor.White.Color, 5.Px());

            var adsContanier = new LinearLayout(Context!) {
                Orientation = Orientation.Vertical
            };
            adsContanier.AddSpacerView(10.Px());
            adsContanier.Add(_googleAdsView);
            adsContanier.AddSpacerView(10.Px());
            adsContanier.SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
            adsContanier.SetLinearLayoutParameters(Screen.Width, LP.WrapContent);
            _googleAdsView.SetLinearLayoutParameters(LP.MatchParent, adsViewHeight, new Margins(padding, 0, padding, 0));
            return adsContanier;
        }
    }

    /// <summary>
    /// Stacked at twice the default content-header height. A gray frame of one base height sits at
    /// the top of the red background.
    /// </summary>
    private void UpdateBottomGraphic() {
        int baseHeight = ContentViewHeader.DefaultHeight;

        RelativeLayout Create() {
            var gv = new RelativeLayout(Context!);
            gv.SetBackgroundColor(StyleManager.AppColor.BackgroundRed.Color);
            var fWhite = new FrameLayout(Context!);
            fWhite.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent);
            fWhite.SetRoundedBackground(StyleManager.AppColor.White.Color, 0, 0, baseHeight, baseHeight);
            var fGray = new FrameLayout(Context!);
            fGray.SetRelativeLayoutParameters(LP.MatchParent, baseHeight);
            fGray.SetRoundedBackground(StyleManager.AppColor.BackgroundGray.Color, 0, 0, baseHeight, baseHeight);
            gv.Add(fGray);
            return gv;
        }

        _bottomGraphicView ??= Create();

        if (!_bottomGraphicView.HasParentView()) AddToScrollView(_bottomGraphicView, baseHeight * 2);

        // RemoveAllFromScrollView disposes the filler and nulls the field, so each rebuild that
        // reaches this point appends a fresh red spacer of the floating-menu inset at the end of
        // the stack.
        _bottomFiller ??= ScrollView!.AddStackedSpacer(AppGlobal.FloatingMenuBottomInset,
            StyleManager.AppColor.BackgroundRed.Color);
    }

    /// <summary>
    /// Appends the view to the stack and then sets its layout to the full screen width, so stack
    /// order equals call order and any layout set earlier is replaced.
    /// </summary>
    private void AddToScrollView(View view, int viewHeight, Margins? margins = null) {
        ScrollView!.AddStackedSubview(view);
        if (margins == null)
            view.SetLinearLayoutParameters(Screen.Width, viewHeight);
        else
            view.SetLinearLayoutParameters(Screen.Width, viewHeight, margins);
    }

    /// <summary>
    /// Detaches every stacked child but keeps the cached section views in their fields, so the
    /// Update methods can reattach them. The filler is disposed and cleared so a new one is
    /// created.
    /// </summary>
    private void RemoveAllFromScrollView() {
        ScrollView?.StackView?
            .Children()
            .ForEach(RemoveFromScrollView);
        _bottomFiller?.Dispose();
        _bottomFiller = null;
    }

    private void RemoveFromScrollView(View view) {
        view.RemoveFromSuperview();
    }

    /// <summary>
    /// The item count is fixed when the view is built, and itemSelected receives the tile index.
    /// Each horizontal index change is reported to UXCam with the item's identifier.
    /// </summary>
    private RecyclerViewWithIndicatorsView CreateHRecyclerView(List<ListItemModel> items, int presetViewHeight,
        Action<int>? itemSelected = null, float peekLeft = 0.0F, float peekRight = 0.0F, int startIndex = 0) {
        var view = new RecyclerViewWithIndicatorsView(Context!,
            items.Count,
            itemSelected,
            presetViewHeight,
            peekLeft, peekRight,
            startIndex);
        view.Build();
        view.SetLinearLayoutParameters(Screen.Width, presetViewHeight);
        view.OnIndexDidChange = (x) => ViewModel.RecordUXCamHorizontalScroll(x.Identifier);
        return view;
    }

    /// <summary>
    /// For example, one item with the 235 preset gives 235.Px() + 10.Px(), while three items give
    /// 235.Px() + 20.Px(); an empty list also takes the smaller addition.
    /// </summary>
    private static int GetHRecyclerViewHeight(List<ListItemModel> items, int presetViewHeight) {
        return items.Count <= 1 ? presetViewHeight + 10.Px() : presetViewHeight + 20.Px();
    }

    /// <summary>
    /// Supplies the header, content header and bottom fragment for the flexible controller.
    /// GetHeader assigns Header, which GetContentHeader then reads, and GetBottom hands the scroll
    /// view back to the fragment.
    /// </summary>
    private class FlexibleDataSource: FlexibleScrollDataSource {
        private readonly MainFeedFragment _fragment;

        public FlexibleDataSource(MainFeedFragment fragment): base(true) {
            _fragment = fragment;
        }

        /// <summary>
        /// Uses the first header item whose Extras is a PageHeaderConfiguration, falling back to
        /// the base header if the factory returns null. The remaining items are passed to the
        /// fragment's handler, and without such an item the base header is used.
        /// </summary>
        public override FlexibleScrollHeaderFragment? GetHeader() {
            var pageHeader = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (pageHeader != null) {
                Header = PageHeaderFactory.CreateHeaderFragment(pageHeader,
                    _fragment.ViewModel.NonPageHeaderConfigurationItems, () => { }) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else {
                Header = base.GetHeader();
            }

            return Header;
        }

        /// <summary>
        /// Links a new gray ContentViewHeader to the header fragment; this relies on Header having
        /// been set by GetHeader and being a PageHeaderFragment.
        /// </summary>
        public override ViewGroup GetContentHeader(ColorInfo? color = null) {
            var header = new ContentViewHeader(_fragment.Activity!);
            header.BackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            ((PageHeaderFragment?)Header)!.ContentViewHeader = header;
            return header;
        }

        /// <summary>
        /// The scroll view comes out through the out parameter and is stored on the fragment. From
        /// this point ShowFeed can draw, and the scroll view and header are faded in.
        /// </summary>
        public override AndroidX.Fragment.App.Fragment GetBottom() {
            var fragment = FootballFlexibleContentFragment.CreateScrollViewFragment(_fragment.Context!,
                _fragment.BottomContentBackgroundColor, _fragment.UIFeatures,
                out var scrollView);
            _fragment.ScrollView = scrollView;
            _fragment.RevealPageCoreElements();
            return fragment;
        }
    }
}
