/*
 * Drives a match-event list screen in three modes picked by MatchEventReportType: livescore
 * reporting or viewing backed by a LiveMatchViewModel, and match facts or referee reporting backed
 * by a LivescoreViewModel. Lifecycle callbacks from the view or a parent pager funnel into Resume
 * and Pause; the first resume calls the mode's Init method, and later calls resume or pause the
 * livescore clock and sync. Results in every mode flow into ShowMatchEvents, which rebuilds
 * FlatListItems from the current event source, adds MOM, reporter and info tiles, and applies
 * group styles. Adding and editing go through picker sheets and
 * MatchEventEditViewModel.EditViewInteraction, whose action writes back into the backing view
 * model and redraws the list. Shared mutable state includes cached officials, MOM access flags,
 * the highlight video and the scores set by refresh callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.LiveMatch;
using TALTENEX.Fodbold.BLL.MatchEvent;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels.Match;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using System.Reactive.Linq;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.Timing;
using ButtonConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration;
using Splat;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels; 

public class MatchEventReportViewModel : ViewModelBase
{
    /// <summary>
    /// Alert text shown when RegisterNewEventMinute refuses a team event or when a milestone insert
    /// reports false. It is an expression-bodied property, so the string is built on each read.
    /// </summary>
    public static string AddEventBlockedByMinuteZeroReason =>
        "Tilføjese af kamphændelse ikke muligt i øjeblikket. Prøv om nogle sekunder igen." + ControlChars.NewLines(2) +
        "Hvis problemet fortsætter, tjek internetforbindelsen og genstart evt. livescore indberetteren fra kamplisten.";

    /// <summary>
    /// Set only by the constructors. It decides which backing view model the other members read:
    /// Livescore uses _legacyLiveMatchViewModel, while MatchFact and Referee use
    /// _livescoreViewModel. The member for the other mode stays null.
    /// </summary>
    public MatchEventReportType ReportType { get; private set; }
    
    /// <summary>
    /// Plain properties without change notification. ShowMatchEvents reads these two flags to
    /// decide whether to append the primary reporter's contact tile and the secondary-reporter info
    /// box.
    /// </summary>
    public bool ShouldShowLiveMatchReporterInfo { get; private set; }
    public bool ShouldShowLiveMatchSecondaryReporterInfo { get; private set; }

    /// <summary>
    /// Nullable so that no choice has been made until a load finishes. It is set when info loads in
    /// match-fact or referee mode, and again at the end of each ShowMatchEvents pass.
    /// </summary>
    [ReactiveUI.Fody.Helpers.ReactiveAttribute] public bool? ShouldShowMatchReporterFloatingMenu { get; set; }

    private MatchPageHeaderConfiguration _pageHeaderConfiguration;

    /// <summary>
    /// Static, so the setting applies to every instance. OnAssociatedListItemSelected reads it
    /// before inserting an inline highlight video under a tapped event.
    /// </summary>
    public static bool VideoHighlightsEnabled = true;

    /// <summary>
    /// Reads _viewOnly, which only the first constructor sets. The player-access and referee
    /// constructors leave it false.
    /// </summary>
    public bool ViewOnly
    {
        get => _viewOnly;
    }

    public bool StandalonePage { get; set; }

    public UnifiedMatch Match
    {
        get => _match;
        set => this.RaiseAndSetIfChanged(ref _match, value);
    }

    public RefMatchDTO RefMatch
    {
        get => _refMatch;
        set => this.RaiseAndSetIfChanged(ref _refMatch, value);
    }

    /// <summary>
    /// Home and away score as strings, starting at ("0", "0"). Depending on the mode it comes from
    /// local livescore scores, server results or LivescoreViewModel results.
    /// </summary>
    public (string, string) ScoreDisplay
    {
        get => _scoreDisplay;
        set => this.RaiseAndSetIfChanged(ref _scoreDisplay, value);
    }

    public string LiveClockDisplay
    {
        get => _liveClockDisplay;
        set => this.RaiseAndSetIfChanged(ref _liveClockDisplay, value);
    }
    
    public LiveMatchViewModel.LivescoreStates? LivescoreState
    {
        get => _livescoreState;
        set => this.RaiseAndSetIfChanged(ref _livescoreState, value);
    }

    public string MatchStateDisplay
    {
        get => _matchStateDisplay;
        set => this.RaiseAndSetIfChanged(ref _matchStateDisplay, value);
    }

    public bool IsLiveScoreRunning
    {
        get => _isLiveScoreRunning;
        set => this.RaiseAndSetIfChanged(ref _isLiveScoreRunning, value);
    }

    public bool IsLiveScoreActive
    {
        get => _isLiveScoreActive;
        set => this.RaiseAndSetIfChanged(ref _isLiveScoreActive, value);
    }

    public bool EventControlsVisible
    {
        get => _eventControlsVisible;
        set => this.RaiseAndSetIfChanged(ref _eventControlsVisible, value);
    }

    /// <summary>
    /// The raw clock values copy LiveClock.Minute and LiveClock.Second, and fall back to 0 when no
    /// clock exists. They feed LiveClockDisplay.
    /// </summary>
    public int ClockRawMinute
    {
        get => _clockRawMinute;
        set => this.RaiseAndSetIfChanged(ref _clockRawMinute, value);
    }

    public int ClockRawSecond
    {
        get => _clockRawSecond;
        set => this.RaiseAndSetIfChanged(ref _clockRawSecond, value);
    }

    /// <summary>
    /// The display minute and extra minute come from UpdateClockDisplayMinute and
    /// UpdateClockDisplayExtraMinute. Those use server Info in view-only mode and the local report
    /// clock otherwise.
    /// </summary>
    public int ClockDisplayMinute
    {
        get => _clockDisplayMinute;
        set => this.RaiseAndSetIfChanged(ref _clockDisplayMinute, value);
    }

    public int ClockDisplaySecond
    {
        get => _clockDisplaySecond;
        set => this.RaiseAndSetIfChanged(ref _clockDisplaySecond, value);
    }

    public int ClockDisplayExtraMinute
    {
        get => _clockDisplayExtraMinute;
        set => this.RaiseAndSetIfChanged(ref _clockDisplayExtraMinute, value);
    }

    /// <summary>
    /// Countdown text for the next automatic view-only refresh.
    /// LivescoreRefreshCountDownClock_Updated writes it as m:ss, and RefreshLivescoreView resets it
    /// to the start value.
    /// </summary>
    public string RefreshCountDownDisplay
    {
        get => _refreshCountDownDisplay;
        set => this.RaiseAndSetIfChanged(ref _refreshCountDownDisplay, value);
    }

    /// <summary>
    /// Stays "2:00" until RefreshLivescoreView or a countdown tick overwrites it.
    /// </summary>
    private string _refreshCountDownDisplay = "2:00";

    /// <summary>
    /// Event types offered when adding a team event. In Livescore mode the list depends on the
    /// legacy match state: shootout, paused or interrupted, or normal play. Other modes return the
    /// team events of LivescoreViewModel.Info. Either branch yields null through ?. when the
    /// backing view model is not created yet.
    /// </summary>
    public IEnumerable<LiveMatchInfo.Event> SelectableTeamEvents
    {
        get
        {
            if (ReportType == MatchEventReportType.Livescore)
            {
                #region Penalty Shootout
                // During a penalty shootout, one synthetic event is built for each goal-selection
                // title, and the first two titles get IDs 20 and 21. The booking events and the
                // event with ID 6 are then appended from Info.Events.
                if (_legacyLiveMatchViewModel.IsPenaltyShootout)
                {
                    var events = new List<LiveMatchInfo.Event>();

                    var titles = _legacyLiveMatchViewModel.GetGoalSelectionTitles();
                    var n = 0;
                    LiveMatchInfo.Event lse = null;
                    // n counts titles, so the first title gets ID 20 and the second gets ID 21.
                    titles.ForEach(x =>
                    {
                        if (n == 0)
                        {
                            lse = new LiveMatchInfo.Event
                            {
                                ID = 20, IsTeamEvent = true, Name = x
                            };
                        }
                        else if (n == 1)
                        {
                            lse = new LiveMatchInfo.Event
                            {
                                ID = 21, IsTeamEvent = true, Name = x
                            };
                        }
                        events.Add(lse);
                        n++;
                    });
                    // Appends the real booking event types and ID 6 after the synthetic shootout
                    // entries, so those choices stay open during the shootout.
                    events.AddRange(_legacyLiveMatchViewModel?.Info.Events.Where(x => MatchEventReportUtils.BookingEventTypeInts.Contains(x.ID) || x.ID == 6));
                    return events;
                }
                #endregion

                #region Match Interruption
                // We know this is a temp. interruption, so only select these event types
                if (_legacyLiveMatchViewModel.IsMatchPaused || _legacyLiveMatchViewModel.IsMatchInterrupted)
                {
                    // While paused or interrupted, only booking events and ID 6 are offered, the
                    // same subset the shootout appends.
                    return _legacyLiveMatchViewModel?.Info.Events.Where(x => MatchEventReportUtils.BookingEventTypeInts.Contains(x.ID) || x.ID == 6);
                }
                #endregion
                
                // In normal play, every event flagged IsTeamEvent is offered.
                return _legacyLiveMatchViewModel?.Info.Events.Where(x => x.IsTeamEvent);
            }

            // Match-fact and referee modes read LivescoreViewModel. Before InitMatchFactReport or
            // InitRefereeReport has run, this returns null.
            return _livescoreViewModel?.Info.Events.Where(x => x.IsTeamEvent);
        }
    }

    public IEnumerable<LiveMatchInfo.Event> SelectableMilestoneEvents
    {
        get
        {
            // Milestones are events with IsTeamEvent false. The source is chosen by ReportType in
            // the same way as SelectableTeamEvents.
            if (ReportType != MatchEventReportType.Livescore) return _livescoreViewModel?.Info.Events.Where(x => !x.IsTeamEvent);
            return _legacyLiveMatchViewModel?.Info.Events.Where(x => !x.IsTeamEvent);
        }
    }

    /// <summary>
    /// Returns player groups for the chosen event type. Livescore wraps the legacy selection list
    /// in a single outer list and returns null when it is empty. Other modes return the starter and
    /// substitute groupings of one team, and null when MatchFactsTeamSide is None.
    /// </summary>
    public List<List<MatchTeamCardDTO.Player>> SelectablePlayers(MatchEventType eventType)
    {
        if (ReportType == MatchEventReportType.Livescore)
        {
            // NewEventType must be set before GetPlayerSelectionObjects is called, because the
            // legacy view model reads it when building the list. The assignment is a lasting side
            // effect on that view model.
            _legacyLiveMatchViewModel.NewEventType = eventType;
            var l = _legacyLiveMatchViewModel?.GetPlayerSelectionObjects();
            if (!l.NotNullAndAny()) return null;
            return new List<List<MatchTeamCardDTO.Player>> { l };
        }
            
        // An own goal is scored by a player of the opposing team. For example, with
        // MatchFactsTeamSide Home, the away players are returned.
        if (eventType == MatchEventType.LiveScore_OwnGoal)
        {
            switch (_livescoreViewModel.MatchFactsTeamSide)
            {
                case TeamSide.Home:
                    return _livescoreViewModel.StarterSubGroupedAwayPlayers;
                case TeamSide.Away:
                    return _livescoreViewModel.StarterSubGroupedHomePlayers;
            }
        }
        else
        {
            switch (_livescoreViewModel.MatchFactsTeamSide)
            {
                case TeamSide.Home:
                    return _livescoreViewModel.StarterSubGroupedHomePlayers;
                case TeamSide.Away:
                    return _livescoreViewModel.StarterSubGroupedAwayPlayers;
            }
        }

        return null;
    }

    /// <summary>
    /// Only referee mode offers officials. The lists are filled lazily, per side, by
    /// BeginAddRefereeEvent, so they are null until a team event has been started for that side.
    /// </summary>
    public List<MatchTeamCardPersonDTO> SelectableOfficialsForRefereeMatchEventReport
    {
        get
        {
            if (ReportType != MatchEventReportType.Referee) return null;
            if (_livescoreViewModel == null) return null;
            // TeamSide.None, used for milestones, yields null.
            return _livescoreViewModel.MatchFactsTeamSide switch
            {
                TeamSide.Home => _homeOfficials,
                TeamSide.Away => _awayOfficials,
                _ => null
            };
        }
    }

    public string RefReportApproveReminder
    {
        get
        {
            return "HUSK - godkend kampens hændelser og resultat ved at klikke på fluebenet øverst til højre!";
        }
    }

    /// <summary>
    /// Prefers LivescoreViewModel when it exists and falls back to the legacy view model. It
    /// returns false when neither has been created.
    /// </summary>
    public bool IsPenaltyShootout
    {
        get
        {
            if (_livescoreViewModel != null) return _livescoreViewModel.IsPenaltyShootout;
            if (_legacyLiveMatchViewModel != null) return _legacyLiveMatchViewModel.IsPenaltyShootout;
            return false;
        }
    }

    /// <summary>
    /// Exact view type names on each platform. OnAssociatedViewStart subscribes to the message-bus
    /// channels only when this holds.
    /// </summary>
    private bool AssociatedViewIsMatchEventReport => AssociatedViewTypeName == "MatchEventReportViewController" ||
                                                     AssociatedViewTypeName == "MatchEventReportFragment";
    
    /// <summary>
    /// Ordinal prefix match on the referee approval view's type name. Pause, Resume and
    /// OnAssociatedViewFinish return early when it matches, so lifecycle calls from that view leave
    /// the livescore state alone.
    /// </summary>
    private bool AssociatedViewIsRefereeApprove => AssociatedViewTypeName.StartsWith("MatchEventReportRefereeApprove", StringComparison.Ordinal);

    /// <summary>
    /// An empty string means team events may be added. A visible message blocks them: one when the
    /// match has not been started, another when the match or its penalty shootout is finished. It
    /// is read only in Livescore mode, where the legacy view model exists.
    /// </summary>
    private string LiveScoreTeamEventBlockReason
    {
        get
        {
            if (_legacyLiveMatchViewModel.IsMatchEmpty)
            {
                return "Start kampen ved at trykke på fløjten inden oprettelse af hold-hændelse.";
            }

            // Checked after the empty-match test, so an unstarted match always gets the start
            // message first.
            if (_legacyLiveMatchViewModel.IsMatchFinished || _legacyLiveMatchViewModel.IsPenaltyShootoutFinished)
            {
                return "Hold-hændelser kan ikke tilføjes da kampen er slut.";
            }

            return string.Empty;
        }
    }
    
    /// <summary>
    /// Common pause path for local and parent-controller pauses.
    /// </summary>
    private void Pause(bool fromLocal)
    {
        if (AssociatedViewIsRefereeApprove) return;
        
        var from = fromLocal ? "Local" : "Parent controller";
        SSLogger.Log($"MatchEventReport ## Pausing ## ReportType: {ReportType} ## Triggered from: {from}");
        // Only Livescore mode has a running clock and sync timer to stop.
        if (ReportType == MatchEventReportType.Livescore)
        {
            PauseLiveScore();
        }

        // The view-only refresh countdown is stopped in every mode. ShowMatchEvents creates a new
        // one on the next view-only redraw.
        TerminateLivescoreRefreshCountDownClock();
        // Clears the parent-resume marker, so the next OnAssociatedViewResume runs Resume locally
        // again.
        _didTriggerResumeFromParentController = false;
    }

    /// <summary>
    /// On the first resume, builds the page header (except inside a pager) and calls the mode's
    /// Init method. Later resumes only restart the livescore flow. Match-fact and referee modes do
    /// nothing after the first resume, because their observables keep the list current.
    /// </summary>
    private void Resume(bool firstResume, bool fromLocal)
    {
        if (AssociatedViewIsRefereeApprove) return;
        
        var from = fromLocal ? "Local" : "Parent controller";
        SSLogger.Log($"MatchEventReport ## Resuming ## ReportType: {ReportType} ## Triggered from: {from}");
        
        // A pager child leaves the header to its parent. InitPageHeaderItems also returns early if
        // headers already exist.
        if (firstResume && PageMode != PageMode.PagerChild)
        {
            InitPageHeaderItems();
        }
        switch (ReportType)
        {
            case MatchEventReportType.Livescore:
            {
                // The legacy view model is created inside the Init methods. Pause and the
                // non-first Resume branches depend on that having happened.
                if (firstResume)
                {
                    if (_viewOnly)
                    {
                        InitLivescoreView();
                    }
                    else
                    {
                        InitLivescoreReport();
                    }
                }
                else
                {
                    if (_viewOnly)
                    {
                        ResumeLivescoreView();
                    }
                    else
                    {
                        ResumeLivescoreReport();
                    }
                }
                break;
            }
            // Match facts initialise once. Later updates arrive through the subscriptions made in
            // SetupMatchFactReportRXValueObservables.
            case MatchEventReportType.MatchFact:
                if (firstResume)
                {
                    InitMatchFactReport();
                }
                break;
            case MatchEventReportType.Referee:
                if (firstResume)
                {
                    InitRefereeReport();
                }

                break;
            // Any other report type is treated as a read-only livescore view, and only when the
            // match is live.
            default:
                if (_match.IsLive)
                {
                    if (firstResume)
                    {
                        InitLivescoreView();
                    }
                    else
                    {
                        ResumeLivescoreView();
                    }
                }

                break;
        }
    }

    /// <summary>
    /// Called when the inline highlight video stops after reaching its end time. It removes the
    /// video tile, resets row backgrounds, re-applies group styling to the remaining event tiles
    /// and animates the change. A null status, or one that did not reach the end, leaves the list
    /// untouched.
    /// </summary>
    private void HandleHighlightVideoAutoUnloaded((VideoReference, VideoPlaybackStatus) info)
    {
        // Without DidReachEndTime the unload came from something other than playback finishing, so
        // the tile stays.
        if (info.Item2 == null || !info.Item2.DidReachEndTime) return;
        var videoTile = FlatListItems.Find(x => x.Payload is VideoReference);
        if (videoTile != null)
        {
            FlatListItems.ForEach(x => x.CellBackgroundColor = StyleManager.AppColor.White.ColorInfo);
                    
            // A copy is edited, so FlatListItems is replaced in one assignment rather than changed
            // in place.
            var groupableItems = new List<ListItemModel>(FlatListItems);
            groupableItems.Remove(videoTile);
            _groupableItems = groupableItems.Where(x => x.Payload is LiveScoreEvent || x.TileConfiguration is VideoPlayerListItemTileConfiguration);
            // _groupableItems only holds the filtered sequence during styling and is cleared right
            // after.
            if (_groupableItems.NotNullAndAny()) _groupableItems.ToList().SetCellGroupStyles();
            _groupableItems = null;
                    
            // Set before assigning FlatListItems so the removal is animated.
            AnimateListUpdates = true;
            FlatListItems = groupableItems;
        }
    }

    /// <summary>
    /// Receives the tapped side: Home or Away starts a team event, and any other value starts a
    /// milestone. It stays null when the first constructor is used with viewOnly true.
    /// </summary>
    public ReactiveCommand<TeamSide, Unit> BeginAddEvent { get; private set; }

    /// <summary>
    /// Builds the context menu only in Livescore mode. Full access adds release-match and
    /// reset-match entries. Dev builds add a link to the match page, help is added in every
    /// livescore case, and dev-debug builds add a local-store entry. Other modes keep whatever
    /// ContextMenuItems already holds.
    /// </summary>
    public override void InitContextMenu()
    {
        if (ReportType == MatchEventReportType.Livescore)
        {
            var menuItems = new List<ContextMenuViewModel.ItemViewModel>();
            // Releasing and resetting the match change data owned by the primary reporter, so
            // secondary reporters with limited access do not get these entries.
            if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Full)
            {
                menuItems.Add(new ContextMenuViewModel.ItemViewModel
                {
                    Title = TXT.Get("livescore_release_match"),
                    Icon = IconType.Settings,
                    SelectAction = () => BeginResignPerson()
                });
                
                menuItems.Add(new ContextMenuViewModel.ItemViewModel
                {
                    Title = TXT.Get("reset", "match"),
                    Icon = IconType.Settings,
                    SelectAction = () => ResetLivescore()
                });    
            }

            // Global.IsDev and Global.IsDevDebug gate test-only entries.
            if (Global.IsDev)
            {
                menuItems.Add(new ContextMenuViewModel.ItemViewModel
                {
                    Title = "Gå til kampsiden",
                    Subtitle = "(Dette menupunkt vises kun i testversioner)",
                    Icon = IconType.Football,
                    SelectAction = () => RequestPage(new MatchPageRequest(_match.MatchId, _match.PoolId))
                });
            }

            menuItems.Add(new ContextMenuViewModel.ItemViewModel
            {
                Title = "Hjælp",
                Icon = IconType.Help_Outline,
                SelectAction = () => RequestHelpContent("LivescoreGuide")
            });
                
            // Debug entry that reads every row of LiveScoreLocalStore and writes a log line.
            if (Global.IsDevDebug)
            {
                menuItems.Add(new ContextMenuViewModel.ItemViewModel
                {
                    Title = "DB",
                    SelectAction = () =>
                    {
                        LiveScoreLocalStore.GetAll();
                        SSLogger.Log("asdas");
                    }
                });
            }
                
            // The list is assigned in one step after all entries are added.
            ContextMenuItems = menuItems;
        }
    }

    /// <summary>
    /// When the app returns to the foreground, a running livescore is resumed in view or report
    /// form. A paused or finished match is left alone. A null state reads as the enum's default
    /// value.
    /// </summary>
    public override void OnAppDidActivate()
    {
        base.OnAppDidActivate();
        if (ReportType == MatchEventReportType.Livescore)
        {
            // Only a running match needs its clock handler and sync restarted.
            if (LivescoreState.GetValueOrDefault() == LiveMatchViewModel.LivescoreStates.Running)
            {
                if (_viewOnly)
                {
                    ResumeLivescoreView();
                }
                else
                {
                    ResumeLivescoreReport();
                }
            }
        }
    }

    /// <summary>
    /// Mirrors OnAppDidActivate: a running livescore has its clock and sync stopped while in the
    /// background.
    /// </summary>
    public override void OnAppWillDeactivate()
    {
        base.OnAppWillDeactivate();
        if (ReportType == MatchEventReportType.Livescore)
        {
            if (LivescoreState.GetValueOrDefault() == LiveMatchViewModel.LivescoreStates.Running)
            {
                PauseLiveScore();
            }
        }

        // Stopped whatever the mode or state, so no refresh countdown ticks in the background.
        TerminateLivescoreRefreshCountDownClock();
    }

    #region Init
    
    /// <summary>
    /// Used for livescore and match-fact screens. BeginAddEvent is created only for editable
    /// screens. Registering under RuntimeID lets tiles and edit interactions that carry
    /// UnderlyingViewModelProviderId or parentViewModelId reach this instance.
    /// </summary>
    public MatchEventReportViewModel(UnifiedMatch match, MatchEventReportType reportType, bool viewOnly)
    {
        Match = match;
        ReportType = reportType;
        _viewOnly = viewOnly;
        // Bindings to BeginAddEvent must tolerate null on read-only screens.
        if (!_viewOnly)
        {
            BeginAddEvent = ReactiveCommand.Create<TeamSide, Unit>(teamSide => BeginAddEventImpl(teamSide));
        }
        // Registration happens before InitAnalytics; the same order appears in all three
        // constructors.
        ViewModelProvider.Instance.Set(RuntimeID, this);
        InitAnalytics();
    }
    
    /// <summary>
    /// Player-access variant: the team id limits which side CreateMatchFactsReporter lets this user
    /// report for. _viewOnly keeps its default of false.
    /// </summary>
    public MatchEventReportViewModel(UnifiedMatch match, int playerAccessTeamId, MatchEventReportType reportType)
    {
        Match = match;
        ReportType = reportType;
        _playerAccessTeamId = playerAccessTeamId;
        BeginAddEvent = ReactiveCommand.Create<TeamSide, Unit>(teamSide => BeginAddEventImpl(teamSide));
        ViewModelProvider.Instance.Set(RuntimeID, this);
        InitAnalytics();
    }

    /// <summary>
    /// Referee variant. RefMatch must be set here because InitRefereeReport reads its ID, PoolId,
    /// result and booking text.
    /// </summary>
    public MatchEventReportViewModel(RefMatchProgramDTO refereeMatch, bool standalonePage)
    {
        // Match is built from the program DTO so the shared code paths that read Match also work
        // in referee mode.
        Match = UnifiedMatch.From(refereeMatch);
        RefMatch = refereeMatch.RefereeMatch;
        ReportType = MatchEventReportType.Referee;
        StandalonePage = standalonePage;
        BeginAddEvent = ReactiveCommand.Create<TeamSide, Unit>(teamSide => BeginAddEventImpl(teamSide));
        ViewModelProvider.Instance.Set(RuntimeID, this);
        InitAnalytics();
    }

    /// <summary>
    /// Needs Match to be set first, which every constructor does before calling it.
    /// </summary>
    private void InitAnalytics()
    {
        AnalyticsTrackingSegment = TrackingAppSegment.TU;
        AddAnalyticsTrackingParameter("MatchId", Match.MatchId);
        AddAnalyticsTrackingParameter("PoolId", Match.PoolId);
    }
    #endregion

    #region AppNavigation
    
    /// <summary>
    /// Called when the view starts. The main report views subscribe to three message-bus channels,
    /// and the handles are added to valueObservables. Then the highlight video is taken from the
    /// static MatchViewModel.SharedMatchVideo, or fetched if the match has video and nothing is
    /// shared yet.
    /// </summary>
    public override void OnAssociatedViewStart()
    {
        if (AssociatedViewIsMatchEventReport)
        {
            // Lets another screen trigger approval. ApproveRefereeReport uses _livescoreViewModel,
            // which exists only in match-fact and referee modes.
            valueObservables.Add(MessageBus.Current.Listen<bool>("ApproveRefereeReport").Subscribe(x =>
            {
                if (x) ApproveRefereeReport();
            }));

            valueObservables.Add(MessageBus.Current.Listen<bool>("UpdateUnifiedMatchLiveScoreStatusFromLegacy").Subscribe(x =>
            {
                UpdateUnifiedMatchLiveScoreStatusFromLegacy();
            }));
            
            valueObservables.Add(MessageBus.Current.Listen<LiveScoreStatus>("UpdateMatchLiveScoreStatus").Subscribe(x =>
            {
                UpdateMatchLiveScoreStatus(x);
            }));
        }
        
        // When the match has no video, the else branch copies whatever is shared, which may be
        // null. ShowMatchEvents then marks no event as having video.
        if (Match.HasMatchVideo && MatchViewModel.SharedMatchVideo == null)
        {
            _ = GetHighlightVideo();
        }
        else
        {
            _highlightVideo = MatchViewModel.SharedMatchVideo;
        }
    }

    /// <summary>
    /// The parent controller's resume sets _didTriggerResumeFromParentController, and then the
    /// view's own resume is skipped so Resume does not run twice. Example: parent resume sets true
    /// and runs Resume; the view resume that follows is skipped; a Pause sets false; the next view
    /// resume runs Resume locally.
    /// </summary>
    public override void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);
        // Explicit comparison with false; the field is a plain bool.
        if (_didTriggerResumeFromParentController == false)
        {
            Resume(firstResume, fromLocal:true);
        }
    }
    
    public override void OnAssociatedViewPause()
    {
        Pause(fromLocal:true);
    }

    /// <summary>
    /// Ignored for the referee approval view. Otherwise the legacy view model is cleaned up; ?.
    /// covers modes that never created it.
    /// </summary>
    public override void OnAssociatedViewFinish()
    {
        base.OnAssociatedViewFinish();
        if (AssociatedViewIsRefereeApprove) return;
        SSLogger.Log($"MatchEventReport ## Finishing ## ReportType: {ReportType}");
        // Only the legacy object is cleaned here. This view model's own CleanUp runs in
        // OnParentPagerFinish.
        _legacyLiveMatchViewModel?.CleanUp();
    }

    /// <summary>
    /// When the parent pager finishes, both this view model and the legacy livescore view model are
    /// cleaned up.
    /// </summary>
    public override void OnParentPagerFinish()
    {
        base.OnParentPagerFinish();
        CleanUp();
        _legacyLiveMatchViewModel?.CleanUp();
    }
    
    public override void OnParentControllerPause()
    {
        base.OnParentControllerPause();
        Pause(fromLocal:false);
    }
    
    public override void OnParentControllerResume(bool firstResume)
    {
        base.OnParentControllerResume(firstResume);
        _didTriggerResumeFromParentController = true;
        Resume(firstResume, fromLocal:false);
    }
    
    /// <summary>
    /// Handles a tapped row in three ways. National matches open the player page. Livescore event
    /// rows either toggle an inline highlight video (view-only) or open the mode's edit flow. Video
    /// tiles toggle playback.
    /// </summary>
    public override void OnAssociatedListItemSelected(ListItemModel listItem)
    {
        // National matches take listItem.Index as the position in _match.National.MatchEvents and
        // open a player page only for a player with a positive Id. Then the method returns.
        if (_match.National.IsNationalMatch)
        {
            // No bounds check is made here. The index has to match the position of the event in
            // National.MatchEvents.
            var model = _match.National.MatchEvents[listItem.Index];
            if (model.Player is { Id: > 0 })
            {
                var request = new AppPageManager.PageRequest<Tuple<NTeamPlayerDTO, Gender, NTeamTeamTypeDTO>>("NTeamPlayerPage", Tuple.Create(model.Player, _match.National.Gender, _match.National.TeamType));
                RequestPage(request);
            }
            return;
        }

        // Event rows carry a LiveScoreEvent payload.
        if (listItem.Payload is LiveScoreEvent lse)
        {
            // Read-only screens with highlights enabled show video. Editable screens fall through
            // to editing.
            if (_viewOnly && VideoHighlightsEnabled)
            {
                FlatListItems.ForEach(x => x.CellBackgroundColor = StyleManager.AppColor.White.ColorInfo);
                
                // A video tile is possible only when a match video is known and the event's source
                // MatchLiveScore has a positive highlight start.
                if (_highlightVideo != null && lse.SourceModel is MatchLiveScore livescore && livescore.HighLightVideoStart.HasPositiveValue())
                {
                    var flatList = new List<ListItemModel>(FlatListItems);
                    // At most one video tile is in the list at a time, so Find returns it or null.
                    var prevVideo = flatList.Find(x => x.TileConfiguration is VideoPlayerListItemTileConfiguration);
                    var addVideo = true;
                    // Tapping the row whose video is open closes it. Example: the video sits at
                    // index 5 and row 4 is tapped; 5 equals 4 + 1, so addVideo is false and the
                    // tile is only removed. Tapping row 7 instead adds a tile at 8 and removes the
                    // one at 5.
                    if (prevVideo != null) addVideo = prevVideo.Index != (listItem.Index + 1);

                    if (addVideo)
                    {
                        // The same light grey is used for the player background and for the tapped
                        // row.
                        var backgroundColor = ColorInfo.FromColorString("F6F6F6");
                        listItem.CellBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.FromColorString("F6F6F6");

                        // A missing duration becomes int.MaxValue, so playback runs from the
                        // highlight start without a set end.
                        var matchVideoHighLight = new MatchVideoHighLight { VideoUrl = _highlightVideo.Url, VideoStart = livescore.HighLightVideoStart.Value, VideoDuration = livescore.HighlightVideoDuration ?? int.MaxValue };

                        // Inserted directly below the tapped row.
                        flatList.Insert(listItem.Index + 1, new ListItemModel
                        {
                            Payload = matchVideoHighLight.ToVideoReference(),
                            CellIdentifier = TileIdentifier.VideoPlayerListItem.ToString(),
                            TileConfiguration = new VideoPlayerListItemTileConfiguration
                            {
                                PlayerBackgroundColor = backgroundColor,
                                RoundedCorners = false,
                                BorderRadius = 0,
                                ShowVisualClickEffect = false,
                                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                UnderlyingViewModelProviderId = RuntimeID
                            }
                        });
                    }

                    // The old tile is removed by reference after the insert, so moving it to a row
                    // below the old one still removes the correct tile.
                    if (prevVideo != null) flatList.Remove(prevVideo);

                    // Group styles are recomputed over event and video tiles so the new tile joins
                    // the rounded group. The field is cleared again right away.
                    _groupableItems = flatList.Where(x => x.Payload is LiveScoreEvent || x.TileConfiguration is VideoPlayerListItemTileConfiguration);
                    if (_groupableItems.NotNullAndAny()) _groupableItems.ToList().SetCellGroupStyles();
                    _groupableItems = null;

                    // Animation is on when only adding (no previous tile) or only removing (same
                    // row tapped), and off when the tile moves. Example: a previous tile exists
                    // and another row is tapped, so prevVideo is not null and addVideo is true,
                    // which gives false.
                    AnimateListUpdates = prevVideo == null || !addVideo;
                    FlatListItems = flatList;
                }
            }
            else
            {
                // Editable screens route the tap to the mode's own edit flow.
                switch (ReportType)
                {
                    case MatchEventReportType.Livescore:
                    {
                        // The tapped event is looked up in the local store by GUID. A row that is
                        // not stored locally does nothing.
                        var result = _legacyLiveMatchViewModel.GetLocalWithGuid(lse.GUID);
                        if (result is null) break;
                        // A finished match can no longer be edited here. The dialog offers to open
                        // the match-fact page for the same match instead.
                        if (_match.IsLive)
                        {
                            ShowLiveScoreEventSelectedOptionsPicker(result);
                        }
                        else
                        {
                            AlreTor.BLL.RxUI.RxInteraction.Command.ShowConfirmationDialog("Kampen er færdigspillet. Hvis du ønsker at ændre kamphændelser, gøres det under Kampfakta.", TXT.Info, new AlreTor.BLL.RxUI.RxInteraction.Command
                            {
                                CommandName = "Gå til Kampfakta",
                                CommandAction = new SSAction("", x => RequestPage(new MatchEventReportPageRequest(_match, MatchEventReportType.MatchFact, _viewOnly)))
                            }, new AlreTor.BLL.RxUI.RxInteraction.Command
                            {
                                CommandName = TXT.Get("cancel"),
                                CommandAction = new SSAction("", x => { })
                            });
                                
                        }
                    }
                        break;
                    case MatchEventReportType.MatchFact:
                        BeginEditMatchFactEvent(lse);
                        break;
                    case MatchEventReportType.Referee:
                        BeginEditRefereeEvent(lse);
                        break;
                }
            }

            return;
        }

        // Tapping a video tile toggles play and resume through the callback set on its tile
        // configuration. Tiles without that configuration are ignored.
        if (listItem.Payload is Tuple<MatchVideoHighLight, VideoReference> || listItem.Payload is VideoReference)
        {
            if (listItem.TileConfiguration is VideoPlayerListItemTileConfiguration tileConfig)
            {
                tileConfig.TogglePlayResume?.Invoke();
            }
        }
    }

    #endregion

    #region MatchEventReport

    /// <summary>
    /// Backs BeginAddEvent and returns Unit to fit ReactiveCommand. In Livescore mode, team events
    /// are blocked while LiveScoreTeamEventBlockReason has visible text, and that text is shown
    /// instead. Milestones are not gated here.
    /// </summary>
    private Unit BeginAddEventImpl(TeamSide teamSide)
    {
        if (teamSide == TeamSide.Home || teamSide == TeamSide.Away)
        {
            // The reason property is evaluated twice, once for the test and once for the message.
            // Each read recomputes it from the legacy state.
            if (ReportType == MatchEventReportType.Livescore && LiveScoreTeamEventBlockReason.HasVisibleCharacters())
            {
                ShowAlertDialog(LiveScoreTeamEventBlockReason, TXT.Info, TXT.Ok);
                return Unit.Default;
            }

            BeginAddTeamEvent(teamSide);
        }
        else
        {
            BeginAddMilestoneEvent();
        }

        return Unit.Default;
    }

    /// <summary>
    /// Routes a milestone add to the current mode. Match-fact and referee modes pass TeamSide.None,
    /// which opens the editor on the milestone picker.
    /// </summary>
    private void BeginAddMilestoneEvent()
    {
        switch (ReportType)
        {
            case MatchEventReportType.Livescore:
                BeginAddLiveScoreMilestoneEvent(false);
                break;
            case MatchEventReportType.MatchFact:
                BeginAddMatchFactEvent(TeamSide.None);
                break;
            case MatchEventReportType.Referee:
                BeginAddRefereeEvent(TeamSide.None);
                break;
        }
    }

    /// <summary>
    /// Routes a team event add for Home or Away to the current mode.
    /// </summary>
    private void BeginAddTeamEvent(TeamSide teamSide)
    {
        switch (ReportType)
        {
            case MatchEventReportType.Livescore:
                BeginAddLiveScoreTeamEvent(teamSide);
                break;
            case MatchEventReportType.MatchFact:
                BeginAddMatchFactEvent(teamSide);
                break;
            case MatchEventReportType.Referee:
                BeginAddRefereeEvent(teamSide);
                break;
        }
    }

    /// <summary>
    /// Shown when a limited-access (secondary) livescore reporter tries something reserved for the
    /// primary reporter.
    /// </summary>
    private void HandleLimitedAccess()
    {
        AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog("Begrænset adgang");
    }

    /// <summary>
    /// Broadcasts true on the "MatchSelectContextSetDirty" channel after livescore data changes, so
    /// listeners can reload.
    /// </summary>
    private void SendMessage_MatchSelectContextSetDirty()
    {
        RxMessageBus.SendMessage(true, "MatchSelectContextSetDirty");
    }
    
    /// <summary>
    /// Builds the page header once: a match header tile, then a grey content header. In referee
    /// mode the match header also gets an approve button that calls ApproveRefereeReport. The
    /// header configuration keeps RuntimeID so it can reach this instance.
    /// </summary>
    protected override void InitPageHeaderItems()
    {
        // Returns early if headers already exist, so repeated first resumes do not rebuild them.
        if (PageHeaderItems != null) return;

        var headerItems = new List<TileModel>();

        _pageHeaderConfiguration = new MatchPageHeaderConfiguration(Match, true) { MatchEventReportType = ReportType, UnderlyingViewModelProviderId = RuntimeID };
        headerItems.Add(new TileModel
        {
            CellIdentifier = TileIdentifier.MatchPageHeader.ToString(),
            Extras = _pageHeaderConfiguration
        });

        // Only referee reports have an approval step.
        if (ReportType == MatchEventReportType.Referee)
        {
            var refApproveButtonConfig = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration[]
                {
                    new ButtonConfiguration()
                        .SetText("Godkend indberetning")
                        .SetIconBundleResource("ic_check_circle_white_48pt")
                        .SetIconSize(22f)
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(ApproveRefereeReport)
                });

            _pageHeaderConfiguration.ChildControlConfigurations.Add(refApproveButtonConfig);
        }

        // A second tile separates the header from the list with the grey background used by the
        // rows.
        headerItems.Add(new TileModel
        {
            CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
        });
        
        PageHeaderItems = headerItems;
    }
    
    /// <summary>
    /// Resolves the match highlight video. A value already in the static
    /// MatchViewModel.SharedMatchVideo is reused and null is returned. Otherwise the video list is
    /// fetched, the first entry is stored in both places and returned. Any exception is swallowed,
    /// IsBusy is reset and null is returned.
    /// </summary>
    private async Task<MatchVideoDTO> GetHighlightVideo()
    {
        // The static share lets other screens for the same match reuse the fetched video without
        // another request.
        var videos = MatchViewModel.SharedMatchVideo;
        if (videos != null)
        {
            _highlightVideo = videos;
            return null;
        }

        IsBusy = true;
        try
        {
            // IsBusy is reset on both the success and the exception path.
            var matchVideoDTOS = await ServiceAPI.MatchVideo.GetMatchVideoList(Match.MatchId, Match.PoolId);

            IsBusy = false;
            if (matchVideoDTOS.NotNullAndAny())
            {
                // Only the first video in the list is used for highlights.
                _highlightVideo = matchVideoDTOS[0];
                MatchViewModel.SharedMatchVideo = _highlightVideo;
            }
                    
            return _highlightVideo;
        }
        catch
        {
            IsBusy = false;
            return null;
        }
    }

    #endregion

    #region LiveScore

    /// <summary>
    /// Elapsed handler for the System.Timers timer, so it runs on a thread-pool thread. It fetches
    /// events, stores the server scores and sets _resultIsUpdated, so UpdateLiveScoreAndClock shows
    /// these scores from then on, and redraws.
    /// </summary>
    private void HandleTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        SSLogger.Log("LiveScoreEvents update");
        // Errors are only logged. The next timer tick tries again.
        _legacyLiveMatchViewModel.GetLiveScoreEvents(() =>
        {
            _resultIsUpdated = true;
            _homeScoreUpdated = _legacyLiveMatchViewModel.Info.HomeResult;
            _awayScoreUpdated = _legacyLiveMatchViewModel.Info.AwayResult;
            
            ShowMatchEvents();
        }, (ex, s) => SSLogger.Log(s));
    }
    
    /// <summary>
    /// Creates the legacy view model with reporter access, attaches the clock handler and loads
    /// match info behind a spinner. The success callback picks one of several screens based on
    /// access level, assigned person and state. A failure shows an error and closes the view. List
    /// refresh is set up disabled until events are known.
    /// </summary>
    private void InitLivescoreReport()
    {
        _legacyLiveMatchViewModel = new LiveMatchViewModel(
            liveScoreMatchId: _match.MatchId.ToString(), 
            liveScorePoolId: _match.PoolId, 
            deviceUserPersonID: AuthorizationUtils.LocalPerson.ID, 
            deviceUserID: AuthorizationUtils.LocalUser.UserID, 
            deviceGUID: CoreSettings.GetDeviceID(), 
            allowReporterAccess: true);
        
        // Removing before adding keeps a single subscription even if this runs again on the same
        // object.
        _legacyLiveMatchViewModel.LiveScoreClockUpdated -= LiveMatchViewModel_LiveScoreClockUpdated;
        _legacyLiveMatchViewModel.LiveScoreClockUpdated += LiveMatchViewModel_LiveScoreClockUpdated;
        
        var deviceUUID = AppResources.GetDeviceID();
        // The spinner stays until GetInfo calls back on either path.
        Command.ShowHudSpinner(); // Use new (platform agnostic) RXUI api
        _legacyLiveMatchViewModel.GetInfo(() =>
        {
            Command.DismissHud(); // Use new (platform agnostic) RXUI api
            
            if (ViewOnly)
            {
                if (Global.IsDevDebug)
                {
                    System.Timers.Timer timer = new System.Timers.Timer(30 * 1000);
                    timer.Elapsed += HandleTimerElapsed;
                    timer.Start();
                }
                else
                {
                    System.Timers.Timer timer = new System.Timers.Timer(2 * 60 * 1000);
                    timer.Elapsed += HandleTimerElapsed;
                    timer.Start();
                }
                
            }
                
            // Secondary reporter: limited access, a started match and a known primary person. The
            // reporter flags are set so ShowMatchEvents appends the contact and info tiles.
            if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Limited && _legacyLiveMatchViewModel.LivescoreState != LiveMatchViewModel.LivescoreStates.Empty && _legacyLiveMatchViewModel.Info.Person != null)
            {
                if (!ViewOnly)
                {
                    ShouldShowLiveMatchReporterInfo = true;
                    ShouldShowLiveMatchSecondaryReporterInfo = true;
                }
                
                ShowMatchEvents();
            }
            else if (_legacyLiveMatchViewModel.Info.Person.ID == 0)
            {
                // Person ID 0 means nobody has claimed the match. The list then shows a button
                // that calls AssignPerson.
                ShowNoAssignedPersonMessage();
            }
            else if (_legacyLiveMatchViewModel.Info.Person.ID == AuthorizationUtils.LocalPerson.ID)
            {
                // The local user is the primary reporter. Events are shown only when no match
                // length needs to be entered; after the 0.65 second delay, the match-length editor
                // opens instead when one is needed.
                CheckMatchLiveScoreMatchLength(0.65, matchLengthOk: (ok) =>
                {
                    if (ok)
                    {
                        UpdateUnifiedMatchLiveScoreStatusFromLegacy();
                        ShowMatchEvents();
                    }
                });
            }
            else if (_legacyLiveMatchViewModel.LivescoreState == LiveMatchViewModel.LivescoreStates.Empty)
            {
                // Someone else reports, but the match has not started. The primary's contact tile
                // and the secondary info box are shown, and pull-to-refresh is enabled.
                ShowPreMatchSecondaryReporterInfo();
            }
            else
            {
                // If we don't take this overwrite, the ui still believes the match is going
                UpdateUnifiedMatchLiveScoreStatusFromLegacy();
                ShowMatchEvents();
            }

            // Runs after whichever branch was taken, so score, clock and state texts reflect the
            // loaded info.
            UpdateLiveScoreAndClock();
        }, async (ex, err) =>
        {
            Command.DismissHud(); // Use new (platform agnostic) RXUI api
            await Command.AwaitAlertDialog(TXT.Get("livescore_no_data"), TXT.Get("error"), TXT.Get("ok"));
            RequestCloseView();
        });

        // Pull-to-refresh is off and handled by OnAssociatedListRefresh. Backward pulls there
        // trigger a full reload.
        ConfigureListRefresh(pullToRefreshEnabled:false);
        ListRefresh.CustomImplementation = true;
        ListRefresh.BackwardTitle = "Slip for at opdatere";
        ListRefresh.OverallEnabled = false; // false until match events has been fetched
    }

    /// <summary>
    /// Read-only counterpart of InitLivescoreReport: no reporter access, no branching on who
    /// reports. Events are shown as soon as info arrives, and a failure closes the view after an
    /// alert.
    /// </summary>
    private void InitLivescoreView()
    {
        _legacyLiveMatchViewModel = new LiveMatchViewModel(
            liveScoreMatchId: _match.MatchId.ToString(), 
            liveScorePoolId: _match.PoolId, 
            deviceUserPersonID: AuthorizationUtils.LocalPerson.ID, 
            deviceUserID: AuthorizationUtils.LocalUser.UserID, 
            deviceGUID: CoreSettings.GetDeviceID(), 
            allowReporterAccess: false);
        
        _legacyLiveMatchViewModel.LiveScoreClockUpdated -= LiveMatchViewModel_LiveScoreClockUpdated;
        _legacyLiveMatchViewModel.LiveScoreClockUpdated += LiveMatchViewModel_LiveScoreClockUpdated;
        
        var deviceUUID = AppResources.GetDeviceID();
        Command.ShowHudSpinner(); // Use new (platform agnostic) RXUI api
        _legacyLiveMatchViewModel.GetInfo(() =>
        {
            Command.DismissHud(); // Use new (platform agnostic) RXUI api
            ShowMatchEvents();

        }, async (ex, err) =>
        {
            Command.DismissHud(); // Use new (platform agnostic) RXUI api
            await Command.AwaitAlertDialog(TXT.Get("livescore_no_data"), TXT.Get("error"), TXT.Get("ok"));
            RequestCloseView();
        });
        
    }

    /// <summary>
    /// Marks the legacy view model idle, detaches the clock handler, stops the clock and clears the
    /// sync timer. It requires the legacy view model to exist, which is why Pause calls it only in
    /// Livescore mode.
    /// </summary>
    private void PauseLiveScore()
    {
        _legacyLiveMatchViewModel.Idle = true;
        _legacyLiveMatchViewModel.LiveScoreClockUpdated -= LiveMatchViewModel_LiveScoreClockUpdated;
        _legacyLiveMatchViewModel.StopLiveScoreClock();
        _legacyLiveMatchViewModel.ClearSyncLiveScoreTimer();
    }

    /// <summary>
    /// Undoes PauseLiveScore for a reporter: clears Idle, re-attaches the clock handler and reloads
    /// info. Both callbacks move to the main thread through MainThread.BeginInvokeOnMainThread
    /// before touching UI.
    /// </summary>
    private void ResumeLivescoreReport()
    {
        _legacyLiveMatchViewModel.Idle = false;
        
        _legacyLiveMatchViewModel.LiveScoreClockUpdated -= LiveMatchViewModel_LiveScoreClockUpdated;
        _legacyLiveMatchViewModel.LiveScoreClockUpdated += LiveMatchViewModel_LiveScoreClockUpdated;

        _legacyLiveMatchViewModel.GetInfo(() =>
        {
            // The success path only dismisses the HUD. The clock handler keeps the display current
            // from here.
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            {
                Command.DismissHud(); // Use new (platform agnostic) RXUI api
            });
        }, (ex, err) =>
        {
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(async () =>
            {
                Command.DismissHud(); // Use new (platform agnostic) RXUI api
                await Command.AwaitAlertDialog(TXT.Get("livescore_no_data"), TXT.Get("error"), TXT.Get("ok"));
                RequestCloseView();
            });
        });
    }

    /// <summary>
    /// Read-only resume: clears Idle, re-attaches the clock handler and reloads events through
    /// RefreshLivescoreView, which also resets the countdown text.
    /// </summary>
    private void ResumeLivescoreView()
    {
        _legacyLiveMatchViewModel.Idle = false;
        _legacyLiveMatchViewModel.LiveScoreClockUpdated -= LiveMatchViewModel_LiveScoreClockUpdated;
        _legacyLiveMatchViewModel.LiveScoreClockUpdated += LiveMatchViewModel_LiveScoreClockUpdated;
        RefreshLivescoreView();
    }

    /// <summary>
    /// Claims the match for the local person. On success, running on the main thread, it grants
    /// full access locally, refreshes score and clock, checks the match length after 0.75 s,
    /// redraws and broadcasts the dirty message. On failure it shows the server's error, or a fixed
    /// message when that is null.
    /// </summary>
    private void AssignPerson()
    {
        Command.ShowHudSpinner(); // Use new (platform agnostic) RXUI api
        _legacyLiveMatchViewModel.InsertLiveScorePerson(result =>
        {
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            { 
                Command.DismissHud(); // Use new (platform agnostic) RXUI api
                // Set locally so the context menu and edit guards treat the user as primary at
                // once, without reloading info.
                _legacyLiveMatchViewModel.Access.Level = LivescoreAccess.AccessLevel.Full;
                UpdateLiveScoreAndClock();
                // Delayed because the backend needs a moment to create the new report before match
                // length can be read.
                CheckMatchLiveScoreMatchLength(.75);

                ShowMatchEvents();
                SendMessage_MatchSelectContextSetDirty();
            });
        }, (ex, err) =>
        {
            Microsoft.Maui.ApplicationModel.MainThread.BeginInvokeOnMainThread(() =>
            { 
                Command.DismissHud(); // Use new (platform agnostic) RXUI api
                Command.ShowAlertDialog(err ?? "Der opstod desværre en fejl under registrering. Prøv venligst igen."); // Use new (platform agnostic) RXUI api
            });
        });
    }

    /// <summary>
    /// Only a backward pull reloads. It forces a full GetInfo through RefreshLivescoreView(true).
    /// </summary>
    public override void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
    {
        if (direction == ListRefreshState.RefreshDirection.Backward)
        {
            RefreshLivescoreView(true);
            // The refresh indicator is ended right away. RefreshLivescoreView does not wait for
            // the fetch to finish.
            endRefresh?.Invoke();
        }
    }

    /// <summary>
    /// A non-blank MatchLengthInputText means the match length must be set before play. In that
    /// case the method opens the length editor filled from Info.Match and reports false to
    /// matchLengthOk. Otherwise it reports true. delaySeconds is in seconds: AssignPerson passes
    /// .75, which waits 750 ms.
    /// </summary>
    private async void CheckMatchLiveScoreMatchLength(double delaySeconds = 0, Action<bool> matchLengthOk = null)
    {
        // Waiting a new livescore report to be created in backend after AssignPerson.
        if (delaySeconds > 0) await Task.Delay(TimeSpan.FromSeconds(delaySeconds));
        if (!string.IsNullOrWhiteSpace(_legacyLiveMatchViewModel.Info.MatchLengthInputText))
        {
            // The interaction is kept in a field because its Save callback reads the edited
            // lengths back from it.
            _matchLengthViewInteraction = new MatchEventReportMatchLengthViewInteraction
            {
                ViewTitle = "Kamptid",
                MatchLengthInputText = _legacyLiveMatchViewModel.Info.MatchLengthInputText,
                ShowExtraTime = _legacyLiveMatchViewModel.Info.Match.ShowLiveScoreExtraTime,
                HalfLength = _legacyLiveMatchViewModel.Info.Match.MatchHalfTime,
                OrdinaryTotalLength = _legacyLiveMatchViewModel.Info.Match.MatchLengthOrdinary,
                ExtraTimeTotalLength = _legacyLiveMatchViewModel.Info.Match.MatchExtraTime,
                Save = () => InsertMatchLiveScoreMatchLength(_matchLengthViewInteraction.OrdinaryTotalLength, _matchLengthViewInteraction.HalfLength,
                    _matchLengthViewInteraction.ExtraTimeTotalLength)
            };

            // Save calls InsertMatchLiveScoreMatchLength, which closes the interaction on both
            // outcomes.
            RxViewInteraction.Start(_matchLengthViewInteraction);
            
            // false tells the caller not to show events yet, because the length editor now covers
            // the screen.
            matchLengthOk?.Invoke(false);

            // Dev builds show an extra notice for one fixed match id 750 ms after the editor
            // opens.
            if (Global.IsDev && Match.MatchId == 776749)
            {
                await Task.Delay(750);
                ShowAlertDialog(
                    $"Denne besked vises kun i testversioner for denne kamp.{Environment.NewLine}{Environment.NewLine}Kamp 776749 er hardkodet i serviceudtrækket på test. UI'et kan testes, men kamptiden kan ikke sættes.",
                    "Kamp 776749", TXT.Ok);
            }
        }
        else
        {
            // No length input is needed, so the caller may go on showing events.
            matchLengthOk?.Invoke(true);
        }
    }

    /// <summary>
    /// Sends the entered lengths, waits briefly on success (see the comment below), shows the
    /// server message, closes the editor and reloads info with empty callbacks. On failure it shows
    /// the message and closes the editor without reloading.
    /// </summary>
    private async void InsertMatchLiveScoreMatchLength(int ordinaryTotalLength, int halfLength, int extraTimeTotalLength)
    {
        ShowHudSpinner();
        var dbReturn = await ServiceAPI.LiveScore.InsertMatchLiveScoreMatchLength(Match.MatchId, Match.PoolId, ordinaryTotalLength, halfLength, extraTimeTotalLength, AuthorizationUtils.LocalUser.UserID);
        DismissHud();
        // ParsedAndSuccess requires a parsed response that reports success. Anything else goes to
        // the failure branch.
        if (dbReturn.ParsedAndSuccess)
        {
            // Waiting the new matchlength to be saved in backend
            await Task.Delay(500);
            await Command.AwaitAlertDialog(dbReturn.Message, "", TXT.Ok);
            // Exiting happens after the user dismisses the message dialog.
            _matchLengthViewInteraction.Exit();
            // The reload is fire-and-forget. Both callbacks are empty, so errors are ignored.
            _legacyLiveMatchViewModel.GetInfo(() =>
            { 
            }, (ex, err) =>
            {
            });
        }
        else
        {
            await Command.AwaitAlertDialog(dbReturn.Message, "", TXT.Ok);
            _matchLengthViewInteraction.Exit();
        }
    }

    /// <summary>
    /// Gives up the reporter role after confirmation. Only the Custom1 choice proceeds. On success
    /// the view closes; on failure an alert is shown and the view stays open.
    /// </summary>
    private async void BeginResignPerson()
    {
        var result = await AwaitConfirmationDialog(TXT.Get("livescore_release_match_message"), TXT.Get("livescore_release_match"), Command.Custom1Option("Afgiv bold"), Command.CancelOption());

        // Cancel or any other choice leaves the reporter role in place.
        if (result != Command.RecoveryOption.Custom1) return;
        ShowHudSpinner();
        _legacyLiveMatchViewModel.DeleteLiveScorePerson(dbr =>
        {
            DismissHud();
            RequestCloseView();
        }, (ex, error) =>
        {
            DismissHud();
            ShowAlertDialog("Der opstod desværre en fejl. Prøv venligst igen.");
        });
    }

    /// <summary>
    /// Opens the milestone picker. The next expected milestone decides which of six entries are
    /// enabled. Index 0 starts a half (or ends the shootout), 1 ends the first half, 2 starts the
    /// second half, 3 ends play, 4 interrupts and 5 resumes. AddLiveScoreMilestoneEvent maps the
    /// chosen index back to an event.
    /// </summary>
    private void BeginAddLiveScoreMilestoneEvent(bool calledFromAdjustStartTime)
    {
        // Secondary reporters cannot add milestones.
        if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Limited)
        {
            HandleLimitedAccess();
            return;
        }

        // When called back from BeginAdjustLiveScoreStartTime, the next milestone is forced to
        // first-half start and the start-time check is skipped, so the adjustment dialog does not
        // loop.
        var milestoneEvent = calledFromAdjustStartTime ? MatchEventType.LiveScore_FirstHalfStart : _legacyLiveMatchViewModel.GetNextLiveScoreMilestone();
        // Six flags, one per picker title. A milestone missing from the switch keeps all zeros,
        // which leaves only reset and cancel usable.
        var buttonConfig = new[] { 0, 0, 0, 0, 0, 0 };
        switch (milestoneEvent)
        {
            case MatchEventType.LiveScore_FirstHalfStart:
                // A match length that is still required has to be entered before kick-off, so the
                // length editor opens instead of the picker.
                if (!string.IsNullOrWhiteSpace(_legacyLiveMatchViewModel.Info.MatchLengthInputText))
                {
                    CheckMatchLiveScoreMatchLength();
                    return;
                }
                // If the scheduled start threshold has passed, the user is first asked how to set
                // the real start time. That flow calls back here with calledFromAdjustStartTime
                // true.
                if (calledFromAdjustStartTime || _legacyLiveMatchViewModel.CheckMatchStartThreshold())
                {
                    buttonConfig = new[] { 1, 0, 0, 0, 0, 0 };
                }
                else
                {
                    BeginAdjustLiveScoreStartTime();
                    return;
                }
                break;
            // Example: at half-time expected, {0,1,0,0,1,0} enables "finish first half" (1) and
            // "interrupt" (4).
            case MatchEventType.LiveScore_FirstHalfFinish:
                buttonConfig = new[] { 0, 1, 0, 0, 1, 0 };
                break;
            case MatchEventType.LiveScore_SecondHalfStart:
                buttonConfig = new[] { 0, 0, 1, 0, 0, 0 };
                break;
            case MatchEventType.LiveScore_SecondHalfFinish:
                buttonConfig = new[] { 0, 0, 0, 1, 1, 0 };
                break;
            case MatchEventType.LiveScore_OrdinaryMatchFinish:
                buttonConfig = new[] { 0, 0, 0, 1, 1, 0 };
                break;
            case MatchEventType.LiveScore_ExtraTime_FirstHalfStart:
                buttonConfig = new[] { 1, 0, 0, 0, 0, 0 };
                break;
            case MatchEventType.LiveScore_ExtraTime_FirstHalfFinish:
                buttonConfig = new[] { 0, 1, 0, 0, 1, 0 };
                break;
            case MatchEventType.LiveScore_ExtraTime_SecondHalfStart:
                buttonConfig = new[] { 0, 0, 1, 0, 0, 0 };
                break;
            case MatchEventType.LiveScore_ExtraTime_SecondHalfFinish:
                buttonConfig = new[] { 0, 0, 0, 1, 1, 0 };
                break;
            case MatchEventType.LiveScore_MatchInterruptionFinish:
                buttonConfig = new[] { 0, 0, 0, 0, 0, 1 };
                break;
            case MatchEventType.LiveScore_PenaltyShootoutFinish:
                buttonConfig = new[] { 1, 0, 0, 0, 0, 0 };
                break;
        }

        // Picker rows are built from the legacy titles, with the flags controlling which are
        // enabled.
        var items = new List<PickerSheetListItemModel>();
        var titles = _legacyLiveMatchViewModel.GetMilestoneSelectionTitles(false);
        var n = 0;
        // n indexes buttonConfig, so there must be no more titles than its six flags.
        titles.ForEach(x =>
        {
            // Disabled rows are still listed but cannot be picked.
            var enabled = buttonConfig[n] == 1;
            items.Add(new PickerSheetListItemModel()
            {
                Title = x, Index = n, IsEnabled = enabled,
                ItemSelected = row =>
                {
                    var item = (PickerSheetListItemModel)row;
                    AddLiveScoreMilestoneEvent(item.Index);
                }
            });
            n++;
        });
        
        // Reset is appended after the milestones and is not tied to the flags. ResetLivescore
        // applies its own access checks.
        items.Add(new PickerSheetListItemModel
        {
            Title =  TXT.Get("reset", "match"),
            ItemSelected = x => ResetLivescore()
        });
        
        items.Add(PickerSheetListItemModel.CancelItem);
        RequestPickerSheet("Vælg hændelse", items.ToArray());
    }

    /// <summary>
    /// Maps a picker index to the milestone to insert locally. The extra-time variant is used when
    /// IsExtraTime is set. Each insert result goes to LiveScoreMilestoneInsertionDone, and the
    /// paths that end the match also start HandleLiveScoreFinished.
    /// </summary>
    private async void AddLiveScoreMilestoneEvent(int i)
    {
        switch (i)
        {
            // In a shootout, index 0 ends it, and therefore the match, after confirmation.
            // Otherwise it starts the first half of ordinary or extra time.
            case 0:
            {
                // Penalty shoottout start
                if (_legacyLiveMatchViewModel.IsPenaltyShootout)
                {
                    if ((await Command.AwaitConfirmationDialog("Vil du afslutte straffesparkskonkurrencen og dermed kampen?", "Bekræft", Command.YesOption(), Command.CancelOption())).IsPositive())
                    {
                        var penaltyShootoutFinished =
                            await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                                MatchEventType.LiveScore_PenaltyShootoutFinish);
                        LiveScoreMilestoneInsertionDone(penaltyShootoutFinished);
                        HandleLiveScoreFinished();
                    }
                }
                else
                {
                    // No confirmation is asked for half starts.
                    var firstHalfStartDone = _legacyLiveMatchViewModel.IsExtraTime
                        ? await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                            MatchEventType.LiveScore_ExtraTime_FirstHalfStart)
                        : await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                            MatchEventType.LiveScore_FirstHalfStart);
                    LiveScoreMilestoneInsertionDone(firstHalfStartDone);
                }
            }
                break;
            // Index 1 ends the first half and is ignored during a shootout.
            case 1:
            {
                if (!_legacyLiveMatchViewModel.IsPenaltyShootout)
                {
                    var firstHalfFinishDone = _legacyLiveMatchViewModel.IsExtraTime
                        ? await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                            MatchEventType.LiveScore_ExtraTime_FirstHalfFinish)
                        : await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                            MatchEventType.LiveScore_FirstHalfFinish);
                    LiveScoreMilestoneInsertionDone(firstHalfFinishDone);
                }
            }
                break;
            // Index 2 starts the second half of ordinary or extra time.
            case 2:
            {
                var secondtHalfStartDone = _legacyLiveMatchViewModel.IsExtraTime
                    ? await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                        MatchEventType.LiveScore_ExtraTime_SecondHalfStart)
                    : await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                        MatchEventType.LiveScore_SecondHalfStart);
                LiveScoreMilestoneInsertionDone(secondtHalfStartDone);
            }
                break;
            // Index 3 ends play, and the event type depends on what comes next. Example: ordinary
            // time, extra time configured, score 1-1 gives OrdinaryMatchFinish and the match
            // continues. Extra time running and still tied gives ExtraTime_SecondHalfFinish and
            // the match continues, followed by the penalty notice. Extra time running but not tied
            // gives ExtraTime_SecondHalfFinish with a confirmation to end the match.
            case 3:
            {
                var isExtraTimeRunning = _legacyLiveMatchViewModel.IsExtraTime;
                var isMatchTied = _legacyLiveMatchViewModel.IsMatchTied;
                var showExtraTime = _legacyLiveMatchViewModel.ShowExtraTime;
                var showPenaltyShootout = _legacyLiveMatchViewModel.ShowPenaltyShootout;
                var isDirectPenalty = _legacyLiveMatchViewModel.IsDirectPenaltyShootout;
                
                var matchFinished = true;
                var eventType = MatchEventType.LiveScore_SecondHalfFinish;
                // Tied at the end of ordinary time with extra time to come, so ordinary time
                // closes and the match continues.
                if ((showExtraTime && !isExtraTimeRunning) && isMatchTied)
                {
                    matchFinished = false;
                    eventType = MatchEventType.LiveScore_OrdinaryMatchFinish;
                }
                else if (showPenaltyShootout && isMatchTied)
                {
                    // Tied with a penalty shootout to come, which gives the same ordinary finish.
                    matchFinished = false;
                    eventType = MatchEventType.LiveScore_OrdinaryMatchFinish;
                }

                // Once extra time is running, the finish is the extra-time second half, overriding
                // the choices above.
                eventType = isExtraTimeRunning
                    ? MatchEventType.LiveScore_ExtraTime_SecondHalfFinish
                    : eventType;
                // Tied after extra time means the match goes on to penalties.
                if ((isExtraTimeRunning && isMatchTied)) matchFinished = false;
                
                // Only a final whistle asks for confirmation, and only a confirmed one triggers
                // HandleLiveScoreFinished.
                if (matchFinished)
                {
                    // Just to validate this.
                    if ((await Command.AwaitConfirmationDialog(
                             "Vil du afslutte kampen?", "Bekræft", Command.YesOption(),
                             Command.CancelOption())).IsPositive())
                    {
                        var matchFinishedDone =
                            await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                                eventType);
                        LiveScoreMilestoneInsertionDone(matchFinishedDone);
                        HandleLiveScoreFinished();
                    }

                }
                else
                {
                    // A non-final finish is inserted without asking.
                    var matchFinishedDone =
                        await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                            eventType);
                    LiveScoreMilestoneInsertionDone(matchFinishedDone);

                    // Tells the reporter that a shootout follows, either after a tied extra time
                    // or when penalties come straight after a tied ordinary time.
                    if ((isExtraTimeRunning || isDirectPenalty) && isMatchTied)
                    {
                        Command.ShowAlertDialog(
                            TXT.Get("livescore_penaltyshootout_info"),
                            TXT.Get("penaltyshootout"), TXT.Ok); // Use new (platform agnostic) RXUI api
                    }
                }
            }
                break;
            // Indexes 4 and 5 start and end a match interruption.
            case 4:
            {
                var matchInterruptedDone =
                    await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                        MatchEventType.LiveScore_MatchInterruptionStart);
                LiveScoreMilestoneInsertionDone(matchInterruptedDone);
            }
                break;
            case 5:
            {
                var matchInterruptFinishedDone =
                    await _legacyLiveMatchViewModel.InsertLiveScoreMilestoneLocally(
                        MatchEventType.LiveScore_MatchInterruptionFinish);
                LiveScoreMilestoneInsertionDone(matchInterruptFinishedDone);
            }
                break;
        }
    }

    /// <summary>
    /// Runs after each local milestone insert. The sync timer is cleared and score and clock
    /// refreshed on both outcomes. A successful insert broadcasts the dirty message, redraws after
    /// 200 ms and syncs after another 200 ms. A failed insert shows
    /// AddEventBlockedByMinuteZeroReason after 750 ms.
    /// </summary>
    private async void LiveScoreMilestoneInsertionDone(bool inserted)
    {
        // Cleared first so a scheduled sync does not run between the local insert and the explicit
        // sync below.
        _legacyLiveMatchViewModel.ClearSyncLiveScoreTimer();
        UpdateLiveScoreAndClock();
        // The 200 ms gaps order the work: redraw from the local store first, then sync it to the
        // server.
        if (inserted)
        {
            SendMessage_MatchSelectContextSetDirty();
            await Task.Delay(200);
            ShowMatchEvents();
            await Task.Delay(200);
            _legacyLiveMatchViewModel.SyncLiveScoreEvents();
        }
        else
        {
            // The delay lets the picker sheet close before the alert appears.
            await Task.Delay(750);
            ShowAlertDialog(AddEventBlockedByMinuteZeroReason, TXT.Info, TXT.Ok);
        }
    }

    /// <summary>
    /// Starts a new team event for a livescore reporter. Limited access is refused. Unless the
    /// match is paused, RegisterNewEventMinute must succeed first. Then TargetTeam is set and the
    /// editor opens with no record. Its action applies the chosen event and players, redraws, syncs
    /// and broadcasts.
    /// </summary>
    private void BeginAddLiveScoreTeamEvent(TeamSide teamSide)
    {
        if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Limited)
        {
            HandleLimitedAccess();
            return;
        }
            
        // While paused, no minute is registered and the call is skipped.
        if (!_legacyLiveMatchViewModel.IsMatchPaused)
        {
            // A false result blocks the add and shows the minute-zero message.
            if (!_legacyLiveMatchViewModel.RegisterNewEventMinute())
            {
                ShowAlertDialog(AddEventBlockedByMinuteZeroReason, TXT.Info, TXT.Ok);
                return;
            }
        }
            
        // TargetTeam must be set before the editor opens, because the legacy selection code reads
        // it.
        _legacyLiveMatchViewModel.TargetTeam = teamSide;
        // Stored in _matchEventEditViewInteraction so the interaction for the event being added
        // stays reachable from this view model.
        StartViewInteraction(_matchEventEditViewInteraction = new MatchEventEditViewModel.EditViewInteraction(
            type: MatchEventReportType.Livescore, record: (LiveScoreLocalStore)null, teamSide: teamSide, parentViewModelId: RuntimeID,
            action: async interaction =>
            {
                // The editor is closed before the data work so the list redraw happens on the
                // screen underneath.
                interaction.Exit();
                _legacyLiveMatchViewModel.NewEventType = (MatchEventType)interaction.Event.ID;
                var player1 = interaction.Player1;
                var player2 = interaction.Player2;
                // Cleared before HandlePlayerSelection so an already scheduled sync cannot run
                // during the local write. SyncLiveScoreEvents is called explicitly afterwards.
                _legacyLiveMatchViewModel.ClearSyncLiveScoreTimer();
                _legacyLiveMatchViewModel.HandlePlayerSelection(player1, player2, interaction.UnknownPerson2);
                _legacyLiveMatchViewModel.EditingLiveScoreEvent = null;
                
                await Task.Delay(200);
                ShowMatchEvents();
                await Task.Delay(200);
                _legacyLiveMatchViewModel.SyncLiveScoreEvents();

                SendMessage_MatchSelectContextSetDirty();
            }));
    }

    /// <summary>
    /// Asked when kick-off is late. Custom1 keeps the current time (adjustment null), Custom2 uses
    /// the scheduled MatchStartDateTime, and Custom3 opens a time picker capped at now. Each path
    /// re-enters BeginAddLiveScoreMilestoneEvent with true, so the start-time check is not
    /// repeated. Any other result does nothing.
    /// </summary>
    private async void BeginAdjustLiveScoreStartTime()
    {
        var userChoice = await Command.AwaitConfirmationDialog(string.Format("Kampens starttidspunkt er overskredet.\n\nDu kan vælge at fortsætte med det nuværende tidspunkt, at sætte kampstart til {0}, eller manuelt at sætte starttidspunktet.\n\nBemærk, denne handling kan ikke fortrydes!",
            _legacyLiveMatchViewModel.Info.Match.Time), "Kampstart",
            new Command
            {
                CommandName = TXT.Continue, CommandRecoveryOption = Command.RecoveryOption.Custom1
            }, new Command
            {
                CommandName = _legacyLiveMatchViewModel.Info.Match.Time,
                CommandRecoveryOption = Command.RecoveryOption.Custom2
            },
            new Command
            {
                CommandName = "Sæt manuelt",
                CommandRecoveryOption = Command.RecoveryOption.Custom3
            });
        // Declared outside the switch because the dismissal lambda captures it as the fallback
        // time.
        DateTime initialLocalValue;
        switch (userChoice)
        {
            // A null adjustment makes the legacy view model use the moment of insertion.
            case Command.RecoveryOption.Custom1:
                _legacyLiveMatchViewModel.MatchStartDateTimeAdjusted = null;
                BeginAddLiveScoreMilestoneEvent(true);
                break;
            // The button's caption is Info.Match.Time, and choosing it copies MatchStartDateTime
            // into the adjustment.
            case Command.RecoveryOption.Custom2:
                _legacyLiveMatchViewModel.MatchStartDateTimeAdjusted = _legacyLiveMatchViewModel.MatchStartDateTime;
                BeginAddLiveScoreMilestoneEvent(true);
                break;
            // The picker starts at now and cannot go later than now, so the start cannot lie in
            // the future.
            case Command.RecoveryOption.Custom3:
                initialLocalValue = DateTime.Now; initialLocalValue = initialLocalValue.AtSecond(initialLocalValue.Second);
                RequestTimePickerSheet(new DateTimePickerSheetRequestInfo
                {
                    Title = "Vælg klokkeslæt",
                    CloseButton = DateTimePickerSheetRequestInfo.CloseButtonMode.Apply,
                    InitialDateTime = initialLocalValue,
                    MaxDateTime = initialLocalValue,
                });

                // Each scroll stores the latest value. The value is applied only on a dismissal
                // that is not a cancel.
                OnDateTimePickerSheetValueChanged = (DateTime dt) =>
                {
                    _adjustLiveScoreStartTime = dt;
                };
                // If the user never scrolled, the initial time is used. The field is cleared so a
                // later picker starts fresh, and the 300 ms delay lets the sheet close before the
                // milestone picker opens.
                OnDateTimePickerSheetDismissed = async cancelled =>
                {
                    if (!cancelled)
                    {
                        _legacyLiveMatchViewModel.MatchStartDateTimeAdjusted =
                            _adjustLiveScoreStartTime ?? initialLocalValue;
                        _adjustLiveScoreStartTime = null;
                        await Task.Delay(300);
                        BeginAddLiveScoreMilestoneEvent(true);
                    }
                };
                break;
        }
    }

    /// <summary>
    /// Holds the last picked start time between a picker change and its dismissal.
    /// </summary>
    private DateTime? _adjustLiveScoreStartTime;

    /// <summary>
    /// After the final whistle, waits 1.5 s and then offers to open the result report, prefilled
    /// from the local scores. Penalty scores are included when the match is decided by penalties
    /// after a draw, and are zero otherwise.
    /// </summary>
    private async void HandleLiveScoreFinished()
    {
        // The delay leaves time for the milestone insert, the redraw and the sync started just
        // before.
        await Task.Delay(1500);
        if ((await Command.AwaitConfirmationDialog("Tak fordi du førte livescore på kampen. Vil du indberette kampens resultat nu?", "Livescore afsluttet",
                Command.YesOption(), Command.NoOption())).IsPositive())
        {
            _legacyLiveMatchViewModel.Info.Match.With(m =>
            {
                // The tuple passed on is always (home, away, home penalties, away penalties).
                if (m.IsPenaltyAfterDraw)
                {
                    _legacyLiveMatchViewModel.ReadLocalScores(out int homeScore, out int awayScore, out int homePenaltyScore, out int awayPenaltyScore);
                    BeginOpenMatchReport(m.Id.ToInt(), null, (homeScore, awayScore, homePenaltyScore, awayPenaltyScore));
                }
                else
                {
                    _legacyLiveMatchViewModel.ReadLocalScores(out int homeScore, out int awayScore);
                    BeginOpenMatchReport(m.Id.ToInt(), null, (homeScore, awayScore, 0, 0));
                }
            });
        }
    }

    /// <summary>
    /// Options for a tapped livescore event. A limited reporter tapping a milestone gets nothing.
    /// Full access gets special handling for event types 18 and 7 and for milestones. Otherwise a
    /// picker is shown: limited access can only set players, and full access can edit or delete.
    /// </summary>
    private async void ShowLiveScoreEventSelectedOptionsPicker(LiveScoreLocalStore record)
    {
        // Milestones belong to the primary reporter, so a secondary's tap is ignored without a
        // message.
        if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Limited && _legacyLiveMatchViewModel.IsLiveScoreMilestone((MatchEventType)record.EventType))
        {
            return;
        }
            
        // For full access, type 18 is not editable and only an alert is shown. Limited access
        // falls through to the picker.
        if (record.EventType == 18)
        {
            if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Full)
            {
                AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog(TXT.Get("livescore_event_not_editable"));
                return;
            }
        }
        
        AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption userChoice;
        // For full access, deleting type 7 resets the whole livescore report. The confirmation
        // here counts as the only one, so ResetLivescore is called with false.
        if (record.EventType == 7)
        {
            if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Full)
            {
                // IsProgressive on the result decides whether the delete goes ahead.
                userChoice = await Command.AwaitConfirmationDialog(TXT.Get("livescore_event_matchstart_delete_info"), TXT.Get("livescore_event_not_editable"), Command.DeleteOption(), Command.CancelOption());
                if (userChoice.IsProgressive())
                {
                    ResetLivescore(false);
                }
                return;
            }
        }

        // Deleting a milestone also deletes the events after it. The view then reloads from the
        // server through RefreshLivescoreView.
        if (_legacyLiveMatchViewModel.IsLiveScoreMilestone(record.EventType.ToEnum<MatchEventType>()))
        {
            if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Full)
            {
                userChoice = await Command.AwaitConfirmationDialog(TXT.Get("livescore_event_milestone_delete_info"), TXT.Get("livescore_event_not_editable"), Command.DeleteOption(), Command.CancelOption());
                if (userChoice.IsProgressive())
                {
                    // Errors are only logged. The list keeps its current content.
                    _legacyLiveMatchViewModel.DeleteMatchLiveScoreWithFollowing(record, dbReturn =>
                    {
                        RefreshLivescoreView();
                    }, (ex, err) =>
                    {
                        SSLogger.Log("Error deleting");
                    });
                }
                return;
            }
        }
            
        // Items depend on access level, and a cancel row is always appended last.
        var items = new List<PickerSheetListItemModel>();
        switch (_legacyLiveMatchViewModel.Access.Level)
        {
            // A secondary reporter may only fill in player names on an existing event. The editor
            // opens on the first person, and its action mirrors the add flow but sends no dirty
            // broadcast.
            case LivescoreAccess.AccessLevel.Limited:
                items.Add(new PickerSheetListItemModel()
                {
                    Title = "Angiv spiller", ItemSelected = x =>
                    {
                        _legacyLiveMatchViewModel.EditingLiveScoreEvent = record;
                        _legacyLiveMatchViewModel.SetTargetTeam(record.TeamId);
                        // Any TeamId other than the home team id counts as the away side.
                        var teamSide = record.TeamId == _legacyLiveMatchViewModel.Info.Match.HomeTeamId.ToInt()
                            ? TeamSide.Home
                            : TeamSide.Away;
                        switch (record.EventType)
                        {
                            default:
                                StartViewInteraction(new MatchEventEditViewModel.EditViewInteraction(
                                        type: MatchEventReportType.Livescore, record: record, teamSide: teamSide, parentViewModelId: RuntimeID,
                                        action: async interaction =>
                                        {
                                            interaction.Exit();
                                            _legacyLiveMatchViewModel.NewEventType = (MatchEventType)interaction.Event.ID;
                                            var player1 = interaction.Player1;
                                            var player2 = interaction.Player2;
                                            _legacyLiveMatchViewModel.ClearSyncLiveScoreTimer();
                                            _legacyLiveMatchViewModel.HandlePlayerSelection(player1, player2, interaction.UnknownPerson2);
                                            _legacyLiveMatchViewModel.EditingLiveScoreEvent = null;
                
                                            await Task.Delay(200);
                                            ShowMatchEvents();
                                            await Task.Delay(200);
                                            _legacyLiveMatchViewModel.SyncLiveScoreEvents();

                                        })
                                    { Event = _legacyLiveMatchViewModel.Info.Events.SingleOrDefault(x => x.ID == record.EventType), InitialEditor = MatchEventEditViewModel.Editors.Person1 });
                                break;
                        }
                    }
                });
                break;
            // The primary reporter gets Edit, which uses the same editor setup, and Delete.
            case LivescoreAccess.AccessLevel.Full:
                items.Add(new PickerSheetListItemModel()
                {
                    Title = TXT.Edit, ItemSelected = x =>
                    {
                        _legacyLiveMatchViewModel.EditingLiveScoreEvent = record;
                        _legacyLiveMatchViewModel.SetTargetTeam(record.TeamId);
                        var teamSide = record.TeamId == _legacyLiveMatchViewModel.Info.Match.HomeTeamId.ToInt()
                            ? TeamSide.Home
                            : TeamSide.Away;
                        switch (record.EventType)
                        {
                            default:
                                StartViewInteraction(new MatchEventEditViewModel.EditViewInteraction(
                                    type: MatchEventReportType.Livescore, record: record, teamSide: teamSide, parentViewModelId: RuntimeID,
                                    action: async interaction =>
                                    {
                                        interaction.Exit();
                                        _legacyLiveMatchViewModel.NewEventType = (MatchEventType)interaction.Event.ID;
                                        var player1 = interaction.Player1;
                                        var player2 = interaction.Player2;
                                        _legacyLiveMatchViewModel.ClearSyncLiveScoreTimer();
                                        _legacyLiveMatchViewModel.HandlePlayerSelection(player1, player2, interaction.UnknownPerson2);
                                        _legacyLiveMatchViewModel.EditingLiveScoreEvent = null;
                
                                        await Task.Delay(200);
                                        ShowMatchEvents();
                                        await Task.Delay(200);
                                        _legacyLiveMatchViewModel.SyncLiveScoreEvents();

                                    })
                                { Event = _legacyLiveMatchViewModel.Info.Events.SingleOrDefault(x => x.ID == record.EventType), InitialEditor = MatchEventEditViewModel.Editors.Person1 });
                                break;
                        }
                    }
                });
                // Delete asks once more, shows a spinner and removes the single report by GUID. It
                // redraws on success and shows an alert on failure.
                items.Add(new PickerSheetListItemModel()
                {
                    Title = TXT.Delete, ItemSelected = async x =>
                    {
                        userChoice = await Command.AwaitConfirmationDialog(TXT.Get("livescore_event_delete_info"),
                            TXT.Delete, Command.DeleteOption(), Command.CancelOption());
                        if (userChoice.IsProgressive())
                        {
                            ShowHudSpinner();
                            // The success callback's parameter is named x, which hides the picker
                            // item x of the outer lambda.
                            _legacyLiveMatchViewModel.DeleteSingleLiveScoreReport(record.GUID, x => { DismissHud(); ShowMatchEvents(); },(ex, err) =>
                            {
                                DismissHud();
                                ShowAlertDialog("Der opstod en fejl under sletning af hændelsen!", "Info", TXT.Ok);
                            });
                        }
                    }
                });
                break;
        }

        items.Add(PickerSheetListItemModel.CancelItem);
            
        RequestPickerSheet("Vælg handling", items.ToArray());
            
    }
    
    /// <summary>
    /// Resets the match's livescore. Limited access is refused, and a match without an assigned
    /// reporter is reported as already reset. With requestConfirmation the user must confirm twice,
    /// and the method then calls itself with false. Without it, the report is reset: success
    /// broadcasts, refreshes and closes the view, and failure refreshes and shows an alert.
    /// </summary>
    private async void ResetLivescore(bool requestConfirmation = true)
    {
        if (_legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Limited)
        {
            HandleLimitedAccess();
            return;
        }
        
        // After a reset there is no assigned reporter, so a second reset stops here.
        if (!_legacyLiveMatchViewModel.MatchHasReporterPersonAssigned)
        { 
            Command.ShowAlertDialog("Kampen er allerede nulstillet", TXT.Info, TXT.Ok); // Use new (platform agnostic) RXUI api
            return;
        }

        // Both dialogs must be accepted, Reset and then Confirm. The 100 ms pause lets the first
        // dialog close before the second opens.
        if (requestConfirmation)
        {
            var response = await Command.AwaitConfirmationDialog(TXT.Get("reset_livescore_confirm_message"), TXT.Get("reset_livescore_confirm_caption"), Command.ResetOption(TXT.Get("reset")), Command.CancelOption());
            if (response == Command.RecoveryOption.Reset)
            {
                await Task.Delay(100);
                var responseReset = await Command.AwaitConfirmationDialog(TXT.Get("confirm_certain_message"), TXT.Get("confirm_certain_caption"), Command.OkOption(), Command.CancelOption());
                if (responseReset == Command.RecoveryOption.Confirm)
                {
                    // Recursing with false reuses the single code path that performs the reset.
                    ResetLivescore(false);
                }
            }
        }
        else
        {
            // Score and clock are refreshed on both outcomes so the header matches the store after
            // a partial failure.
            Command.ShowHudSpinner();
            _legacyLiveMatchViewModel.ResetReport(() =>
            {
                SendMessage_MatchSelectContextSetDirty();
                Command.DismissHud();
                UpdateLiveScoreAndClock();
                RequestCloseView();
            }, () =>
            {
                Command.DismissHud();
                UpdateLiveScoreAndClock();
                Command.ShowAlertDialog("Der opstod en fejl under sletning af en eller flere af livescore hændelserne!", "Info", TXT.Ok);
            });
        }
    }
 
    #region CommonProps
    
    /// <summary>
    /// Limited access means someone else is the primary reporter. It is false in modes without a
    /// legacy view model.
    /// </summary>
    private bool IsSecondaryLivescoreReporter => _legacyLiveMatchViewModel != null && _legacyLiveMatchViewModel.Access.Level == LivescoreAccess.AccessLevel.Limited;

    private (string, string) _scoreDisplay = ("0", "0");
    private string _matchStateDisplay = "Ikke påbegyndt";
    #endregion
    
    /// <summary>
    /// The countdown length in milliseconds pairs with the start text: 31000 with "0:30" in
    /// dev-debug builds and 121000 with "2:00" otherwise.
    /// </summary>
    private int _liveScoreViewRefreshCountDownDuration = Global.IsDevDebug ? 31000 : 121000;
    private string _liveScoreViewRefreshCountDownStartDisplay = Global.IsDevDebug ? "0:30" : "2:00";

    /// <summary>
    /// Each clock tick from the legacy view model refreshes score, clock and state texts.
    /// </summary>
    private void LiveMatchViewModel_LiveScoreClockUpdated(object sender, EventArgs e)
    {
        UpdateLiveScoreAndClock();
    }

    /// <summary>
    /// Refreshes the header from the legacy view model. Scores come from the latest server refresh
    /// when one happened, from the local store on reporter screens, and are otherwise left as they
    /// are. The clock values fall back to 0 when there is no clock. A penalty shootout
    /// short-circuits the state text.
    /// </summary>
    private void UpdateLiveScoreAndClock()
    {
        var homeScore = -1;
        var awayScore = -1;

        // _resultIsUpdated is never reset, so after the first view refresh the server scores win
        // from then on.
        if (_resultIsUpdated)
        {
            homeScore = _homeScoreUpdated;
            awayScore = _awayScoreUpdated;
        }
        else if (!ViewOnly)
        {
            _legacyLiveMatchViewModel.ReadLocalScores(out homeScore, out awayScore);
        }
        
        // -1 marks that no score source applied. Example: a view-only screen before its first
        // refresh keeps both at -1, so ScoreDisplay is left unchanged.
        if (homeScore > -1) ScoreDisplay = (homeScore.ToString(), awayScore.ToString());

        // Without an assigned reporter the livescore is not active, whatever state is stored.
        if (!_legacyLiveMatchViewModel.MatchHasReporterPersonAssigned)
        {
            IsLiveScoreActive = false;
        }
        else
        {
            IsLiveScoreActive = _legacyLiveMatchViewModel.LivescoreState == LiveMatchViewModel.LivescoreStates.Running ||
                                _legacyLiveMatchViewModel.LivescoreState == LiveMatchViewModel.LivescoreStates.Paused ||
                                _legacyLiveMatchViewModel.LivescoreState == LiveMatchViewModel.LivescoreStates.Interrupted;
        }
        
        // The raw clock is the running stopwatch value. The display minute and second below come
        // from the match-time fields.
        ClockRawMinute = _legacyLiveMatchViewModel.LiveClock != null
            ? _legacyLiveMatchViewModel.LiveClock.Minute
            : 0;
        
        ClockRawSecond = _legacyLiveMatchViewModel.LiveClock != null
            ? _legacyLiveMatchViewModel.LiveClock.Second
            : 0;

        UpdateClockDisplayMinute(_legacyLiveMatchViewModel.LiveClock);

        ClockDisplaySecond = _legacyLiveMatchViewModel.LiveClock != null
            ? _legacyLiveMatchViewModel.LiveClock.MatchSecond
            : 0;

        UpdateClockDisplayExtraMinute(_legacyLiveMatchViewModel.LiveClock);

        // Zero-padded mm:ss from the raw values. For example, minute 7 and second 5 give "07:05",
        // and minute 105 prints as "105:00" style with all digits.
        LiveClockDisplay = $"{ClockRawMinute:00}:{ClockRawSecond:00}";
        EventControlsVisible = _legacyLiveMatchViewModel.MatchHasReporterPersonAssigned;

        // During a shootout the clock is not running, and the method returns before LivescoreState
        // is copied.
        if (_legacyLiveMatchViewModel.IsPenaltyShootout)
        {
            MatchStateDisplay = "STRAFFESPARK";
            IsLiveScoreRunning = false;
            return;
        }

        // A state without a case leaves MatchStateDisplay as it was.
        switch (_legacyLiveMatchViewModel.LivescoreState)
        {
            case LiveMatchViewModel.LivescoreStates.Empty:
                MatchStateDisplay = "Ikke påbegyndt";
                break;
            case LiveMatchViewModel.LivescoreStates.Finished:
                MatchStateDisplay = "FÆRDIGSPILLET";
                break;
            case LiveMatchViewModel.LivescoreStates.Interrupted:
                MatchStateDisplay = "Kamp afbrudt";
                break;
            case LiveMatchViewModel.LivescoreStates.Paused:
                MatchStateDisplay = "Pause";
                break;
            case LiveMatchViewModel.LivescoreStates.Running:
                MatchStateDisplay = "I gang";
                break;
        }

        // Copied last so observers see the new state after the texts are updated.
        LivescoreState = _legacyLiveMatchViewModel.LivescoreState;
        IsLiveScoreRunning = _legacyLiveMatchViewModel.LivescoreState == LiveMatchViewModel.LivescoreStates.Running;
    }

    /// <summary>
    /// View-only screens show the server's minute, and reporters show their local clock's minute.
    /// Both fall back to 0 when the source is missing.
    /// </summary>
    private void UpdateClockDisplayMinute(LivescoreReportClock clock)
    {
        if (_viewOnly) ClockDisplayMinute = _legacyLiveMatchViewModel.Info != null ? _legacyLiveMatchViewModel.Info.MatchMinutes : 0;
        else ClockDisplayMinute = clock != null ? clock.MatchMinute : 0;
    }

    /// <summary>
    /// Same source split as UpdateClockDisplayMinute, applied to the added-time minute.
    /// </summary>
    private void UpdateClockDisplayExtraMinute(LivescoreReportClock clock)
    {
        if (_viewOnly) ClockDisplayExtraMinute = 
            _legacyLiveMatchViewModel.Info != null ? _legacyLiveMatchViewModel.Info.MatchExtraMinutes : 0;
        else ClockDisplayExtraMinute = clock != null ? clock.MatchExtraMinute : 0;
    }

    /// <summary>
    /// Update UnifiedMatch.LiveScoreStatus based on LegacyLiveMatchViewModel info
    /// </summary>
    private void UpdateUnifiedMatchLiveScoreStatusFromLegacy()
    {
        // Each link in the chain must be non-null, otherwise nothing changes.
        if (Match != null && _legacyLiveMatchViewModel != null && _legacyLiveMatchViewModel.Info != null && _legacyLiveMatchViewModel.Info.Match != null)
        {
            Match.LiveScoreStatus = _legacyLiveMatchViewModel.Info.Match.LiveScoreStatus;
        }
        
    }
    
    /// <summary>
    /// Same function as UpdateUnifiedMatchLiveScoreStatusFromLegacy but without the message bus in match select.
    /// </summary>
    private void UpdateMatchLiveScoreStatus(LiveScoreStatus status)
    {
        // Receives the status from the "UpdateMatchLiveScoreStatus" channel. A null Match is
        // ignored.
        if (Match != null)
        {
            Match.LiveScoreStatus = status;
        }
    }

    /// <summary>
    /// Replaces any existing countdown clock with a new one. Only the Finished handler is attached
    /// here; StartLivescoreRefreshCountDownClock attaches Updated.
    /// </summary>
    private void InitLivescoreRefreshCountDownClock()
    {
        // Terminating first detaches the old clock's handlers before the field is overwritten.
        TerminateLivescoreRefreshCountDownClock();
        _liveScoreViewRefreshCountDownClock = new ClockModel();
        _liveScoreViewRefreshCountDownClock.CountDownFinished += LivescoreRefreshCountDownClock_Finished;
    }

    /// <summary>
    /// Stops the clock, detaches both handlers and clears the field. It does nothing when no clock
    /// exists, so Pause and deactivation can call it in any mode.
    /// </summary>
    private void TerminateLivescoreRefreshCountDownClock()
    {
        if (_liveScoreViewRefreshCountDownClock != null)
        {
            _liveScoreViewRefreshCountDownClock.Stop();
            _liveScoreViewRefreshCountDownClock.CountDownUpdated -= LivescoreRefreshCountDownClock_Updated;
            _liveScoreViewRefreshCountDownClock.CountDownFinished -= LivescoreRefreshCountDownClock_Finished;
            _liveScoreViewRefreshCountDownClock = null;
        }
    }

    /// <summary>
    /// Starts a countdown on the current clock. It does nothing without one, so
    /// InitLivescoreRefreshCountDownClock must run first.
    /// </summary>
    private void StartLivescoreRefreshCountDownClock()
    {
        if (_liveScoreViewRefreshCountDownClock == null) return;
        
        // Ends any countdown still tracked by id, so only one is tracked at a time.
        FinishLivescoreRefreshCountDownClock();
        _liveScoreViewRefreshCountDownClock.CountDownUpdated += LivescoreRefreshCountDownClock_Updated;
        // The GUID is kept so FinishLivescoreRefreshCountDownClock can end this countdown later.
        _liveScoreViewRefreshCountDownId = _liveScoreViewRefreshCountDownClock.AddCountDown(_liveScoreViewRefreshCountDownDuration).GUID;
    }

    /// <summary>
    /// Guid.Empty means no countdown is tracked. After finishing, the id is reset to it.
    /// </summary>
    private void FinishLivescoreRefreshCountDownClock()
    {
        if (_liveScoreViewRefreshCountDownClock == null) return;
        // Guards against finishing with an id that was never assigned.
        if (_liveScoreViewRefreshCountDownId != Guid.Empty)
        {
            _liveScoreViewRefreshCountDownClock.FinishCountDown(_liveScoreViewRefreshCountDownId);
            _liveScoreViewRefreshCountDownId = Guid.Empty;
        }
    }

    #region Properties
    
    /// <summary>
    /// Backs Livescore mode only. It is created in InitLivescoreReport or InitLivescoreView and
    /// stays null in other modes.
    /// </summary>
    private LiveMatchViewModel _legacyLiveMatchViewModel;
    private UnifiedMatch _match;
    private RefMatchDTO _refMatch;
    private string _liveClockDisplay;
    private int _clockRawMinute = 0;
    private int _clockRawSecond = 0;
    private int _clockDisplayMinute = 0;
    private int _clockDisplaySecond = 0;
    private int _clockDisplayExtraMinute = 0;
    private MatchEventReportMatchLengthViewInteraction _matchLengthViewInteraction;
    
    /// <summary>
    /// Set by refresh callbacks, and together with the two score fields below it overrides local
    /// scores in UpdateLiveScoreAndClock.
    /// </summary>
    private bool _resultIsUpdated = false;
    private int _homeScoreUpdated = 0;
    private int _awayScoreUpdated = 0;
    private LiveMatchViewModel.LivescoreStates? _livescoreState;
    private bool _eventControlsVisible;
    private ClockModel _liveScoreViewRefreshCountDownClock;
    /// <summary>
    /// Guid.Empty means no countdown is running.
    /// </summary>
    private Guid _liveScoreViewRefreshCountDownId = Guid.Empty;
    private bool _isLiveScoreActive;
    /// <summary>
    /// True while the parent controller owns the resume. See OnAssociatedViewResume and Pause.
    /// </summary>
    private bool _didTriggerResumeFromParentController;
    /// <summary>
    /// Scratch holder used during group styling and cleared right after.
    /// </summary>
    private IEnumerable<ListItemModel> _groupableItems;
    /// <summary>
    /// National match events mapped to LiveScoreEvent by InitMatchFactReport.
    /// </summary>
    private List<LiveScoreEvent> _nationMatchEvents;
    /// <summary>
    /// Officials per side, fetched on the first referee team event for that side and then reused.
    /// </summary>
    private List<MatchTeamCardPersonDTO> _homeOfficials;
    private List<MatchTeamCardPersonDTO> _awayOfficials;
    #endregion
    
    #region LiveScoreIndberetter
    
    /// <summary>
    /// Shows the remaining time as m:ss. For example, 95 seconds left prints "1:35". Formatting
    /// errors are written to the console and the text stays as it was.
    /// </summary>
    private void LivescoreRefreshCountDownClock_Updated(object sender, ClockModelEventArgs e)
    {
        try
        {
            // The custom format escapes the colon; "m" gives minutes without padding and "ss"
            // gives padded seconds.
            RefreshCountDownDisplay = e.CountDown.TimeLeft.ToString(@"m\:ss");
        }
        catch (Exception ex)
        {
            Console.WriteLine("Failed to update refresh button: {0}", ex.Message);
        }
    }

    /// <summary>
    /// Refreshes the view-only list when a countdown ends. The next redraw starts a new countdown,
    /// so this repeats.
    /// </summary>
    private void LivescoreRefreshCountDownClock_Finished(object sender, ClockModelEventArgs e)
    {
        try
        {
            // Only a countdown with DidComplete set triggers the refresh.
            if (e.CountDown.DidComplete) RefreshLivescoreView();
        }
        catch (Exception ex)
        {
            Console.WriteLine("Failed to handle countdown finished event: {0}", ex.Message);
        }
    }

    /// <summary>
    /// Reloads the read-only livescore. With info already loaded and no full refresh requested,
    /// only events are fetched, and the server scores and state are stored before redrawing.
    /// Otherwise GetInfo reloads everything and redraws. Errors are ignored on both paths.
    /// </summary>
    public void RefreshLivescoreView(bool fullRefresh = false)
    {
        RefreshCountDownDisplay = _liveScoreViewRefreshCountDownStartDisplay;
        // A backward pull passes fullRefresh true and always takes the GetInfo path.
        if (_legacyLiveMatchViewModel.HasInfo && !fullRefresh)
        {
            _legacyLiveMatchViewModel.GetAllEvents(() =>
            {
                _resultIsUpdated = true;
                _homeScoreUpdated = _legacyLiveMatchViewModel.Info.HomeResult;
                _awayScoreUpdated = _legacyLiveMatchViewModel.Info.AwayResult;
                ShowMatchEvents();
                LivescoreState = _legacyLiveMatchViewModel.LivescoreState;
                IsLiveScoreRunning = _legacyLiveMatchViewModel.LivescoreState ==
                                     LiveMatchViewModel.LivescoreStates.Running;
            }, (ex, err) => { });
        }
        else
        {
            // On this path the scores are not copied to the update fields.
            _legacyLiveMatchViewModel.GetInfo(ShowMatchEvents, (ex, err) => { });
        }
    }

    #endregion
    
    #region MatchFakta
    
    /// <summary>
    /// Backs match-fact and referee modes. It stays null for national matches and in Livescore
    /// mode.
    /// </summary>
    private LivescoreViewModel _livescoreViewModel;

    /// <summary>
    /// Team id from the player-access constructor. It is 0 when another constructor is used.
    /// </summary>
    private int _playerAccessTeamId;
    private bool _viewOnly;
    /// <summary>
    /// The MOM players are copied from Info into Match only once. Later tiles use Match, which
    /// PickMOM updates.
    /// </summary>
    private bool _momIsLoaded;
    /// <summary>
    /// null means access has not been fetched yet. ShowMatchEvents fills both flags with one call
    /// to GetLiveScoreAccess.
    /// </summary>
    private bool? _homeAccessMOM;
    private bool? _awayAccessMOM;
    /// <summary>
    /// The MOM tile added by the second MOM path in ShowMatchEvents.
    /// </summary>
    private ListItemModel _momTile;
    /// <summary>
    /// Set by the livescore add flow to the editor it opens.
    /// </summary>
    private MatchEventEditViewModel.EditViewInteraction _matchEventEditViewInteraction;

    private bool _isLiveScoreRunning;
    private MatchVideoDTO _highlightVideo;
    /// <summary>
    /// Text for the secondary reporter's info box, built once because the field is static.
    /// </summary>
    private static string SecondaryReporterInfo =
        "Du kan tilrette navne på spillere ved at klikke på hændelsen. Alt andet styres af den primære Livescore-indberetter." +
        ControlChars.NewLines(2) + "Træk ned for at opdatere.";
    
    /// <summary>
    /// National matches map their events to LiveScoreEvent and draw the list right away, without
    /// creating LivescoreViewModel. Other matches create a match-facts LivescoreViewModel,
    /// subscribe to it and start fetching. The subscriptions then redraw the list.
    /// </summary>
    private void InitMatchFactReport()
    {
        // The national path returns early, so code that uses _livescoreViewModel must check for
        // national matches first.
        if (_match.National.IsNationalMatch)
        {
            _nationMatchEvents = new List<LiveScoreEvent>();
            _match.National.MatchEvents.ForEach(x =>
            {
                #region Map NationMatchEvents onto LiveScoreEvent (convention: NTeamLiveScoreViewController.renderTableViewContent())
                // A national event type not listed below stays Undefined.
                var eventType = MatchEventType.Undefined;
                switch (x.EventType)
                {
                    case NTeamMatchEventDTO.MatchEventType.Goal:
                        eventType = MatchEventType.LiveScore_Goal;
                        break;
                    case NTeamMatchEventDTO.MatchEventType.OwnGoal:
                        eventType = MatchEventType.LiveScore_OwnGoal;
                        break;
                    // Both yellow card kinds map to a plain yellow card. A yellow followed by a
                    // red maps to a second yellow.
                    case NTeamMatchEventDTO.MatchEventType.YellowCard2:
                    case NTeamMatchEventDTO.MatchEventType.YellowCard1:
                        eventType = MatchEventType.LiveScore_YellowCard;
                        break;
                    case NTeamMatchEventDTO.MatchEventType.YellowCard_RedCard:
                        eventType = MatchEventType.LiveScore_SecondYellowCard;
                        break;
                    case NTeamMatchEventDTO.MatchEventType.RedCard:
                        eventType = MatchEventType.LiveScore_RedCard;
                        break;
                }

                // isAwayTeamPlayer picks the opponent's side, and otherwise the national team's
                // own side.
                var name = x.PlayerFullName(out var isAwayTeamPlayer);
                var side = isAwayTeamPlayer ? _match.National.OpponentTeamSide : _match.National.TeamSide;
                
                // The full name goes into FirstName, and ShowMatchEvents reads FirstName for
                // national events.
                _nationMatchEvents.Add(new LiveScoreEvent
                {
                    IsHomeTeamPlayer = side == TeamSide.Home,
                    IsAwayTeamPlayer = side == TeamSide.Away,
                    Minute = x.MatchTime,
                    Person = new PersonDTO { ID = long.MaxValue, FirstName = name }, // ID > 0 !!!
                    Type = eventType
                });
                #endregion
            });
            ShowMatchEvents();
            return;
        }
        
        // _playerAccessTeamId limits reporting to one team when it is set.
        _livescoreViewModel = LivescoreViewModel.CreateMatchFactsReporter(Match.MatchId, Match.PoolId, _playerAccessTeamId);
        // The subscriptions are made before FetchEvents so the InfoLoaded and LivescoreEvents
        // changes caused by the fetch reach the handlers.
        SetupMatchFactReportRXValueObservables();
        _livescoreViewModel.FetchEvents();
    }

    /// <summary>
    /// Connects the match-facts LivescoreViewModel to this screen. IsBusy is mirrored, info load
    /// sets the scores and shows the controls on editable screens, and each non-null event list
    /// triggers a redraw.
    /// </summary>
    private void SetupMatchFactReportRXValueObservables()
    {
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.IsBusy).Subscribe(x =>
        {
            IsBusy = x;
        }));
        
        // SkipWhile only drops the leading false values. ObserveOn uses the synchronization
        // context current at subscription, so handlers run on that context.
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.InfoLoaded).SkipWhile(x => !x).ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
        {
            ScoreDisplay = (_livescoreViewModel.HomeResult.GetValueOrZero().ToString(), _livescoreViewModel.AwayResult.GetValueOrZero().ToString());
            EventControlsVisible = !ViewOnly;
            ShouldShowMatchReporterFloatingMenu = !ViewOnly;
        }));
        
        // Redraws on every new LivescoreEvents value after the first non-null one.
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.LivescoreEvents).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
        {
            ShowMatchEvents();
        }));
    }

    /// <summary>
    /// Opens the editor for a new match-fact event. The MatchFacts* selection state is reset and a
    /// fresh EditingLiveScoreEvent is created. With player access, only the user's own team is
    /// allowed. For example, a user with home access only who taps Away gets an alert.
    /// TeamSide.None also gets the alert in that case, because neither side test matches.
    /// </summary>
    private void BeginAddMatchFactEvent(TeamSide teamSide)
    {
        // Local function, so the reset and the editor setup run the same way whether or not access
        // is checked.
        void OpenEventEditor()
        {
            _livescoreViewModel.MatchFactsTeamSide = teamSide;
            _livescoreViewModel.MatchFactsEventType = MatchEventType.Undefined;
            _livescoreViewModel.MatchFactsPlayer1 = null;
            _livescoreViewModel.MatchFactsPlayer2 = null;
            // A new empty event is the target that SubmitMatchFactEvent fills in.
            _livescoreViewModel.EditingLiveScoreEvent = new LiveScoreEvent();
            var interaction = new MatchEventEditViewModel.EditViewInteraction(
                type: MatchEventReportType.MatchFact, record: (LiveScoreEvent)null, teamSide: teamSide, 
                parentViewModelId: RuntimeID, action: SubmitMatchFactEvent);
            // None starts on the milestone editor instead of team events.
            if (teamSide == TeamSide.None) interaction.InitialEditor = MatchEventEditViewModel.Editors.MilestoneEvent;
            StartViewInteraction(interaction);
        }
        
        // HasPlayerAccess is set when the view model was created with a player-access team.
        if (_livescoreViewModel.HasPlayerAccess)
        {
            // The tapped side must match one of the user's access flags.
            if ((teamSide == TeamSide.Home && _livescoreViewModel.HasHomePlayerAccess) || (teamSide == TeamSide.Away && _livescoreViewModel.HasAwayPlayerAccess))
            {
                OpenEventEditor();
            }
            else
            {
                ShowAlertDialog("Du har ikke adgang til at indberette for dette hold", TXT.Info, TXT.Ok);
            }
        }
        else
        {
            OpenEventEditor();
        }
    }

    /// <summary>
    /// Opens edit or delete options for an existing match-fact event, once CheckEventEditability
    /// allows it. Edit prepares the selection state from the event and opens the editor. Delete
    /// asks for confirmation and removes the fact.
    /// </summary>
    private void BeginEditMatchFactEvent(LiveScoreEvent lse)
    {
        // editTitle is shown as the alert when the event cannot be edited.
        _livescoreViewModel.CheckEventEditability(lse, out bool editable, out string editTitle, out string editMessage);
        if (!editable)
        {
            ShowAlertDialog(editTitle);
            return;
        }

        // The delete callbacks are created on first use and reused, through the ??= style
        // assignments below, by later taps on the same picker.
        System.Action deleteProcessingComplete = null;
        System.Action deleteProcessingFailure = null;
        
        var items = new List<PickerSheetListItemModel>();
        items.Add(new PickerSheetListItemModel()
        {
            Title = TXT.Edit, ItemSelected = x =>
            {
                // The event type decides the side and the offered types. A milestone gets None
                // with milestone types, and a team event gets its team's side with team types.
                var selectedEvent = _livescoreViewModel.Info.Events.SingleOrDefault(e => e.ID == (int)lse.Type);
                if (selectedEvent != null && !selectedEvent.IsTeamEvent)
                {
                    _livescoreViewModel.MatchFactsTeamSide = TeamSide.None;
                    _livescoreViewModel.MatchFactsAvailableEventTypes = _livescoreViewModel.Info.Events.Where(e => !e.IsTeamEvent).ToList();
                }
                else
                {
                    // Any TeamId other than the home team id counts as the away side.
                    _livescoreViewModel.MatchFactsTeamSide = lse.TeamId == _livescoreViewModel.Info.Match.HomeTeamId.ToInt() ? TeamSide.Home : TeamSide.Away;
                    _livescoreViewModel.MatchFactsAvailableEventTypes = _livescoreViewModel.Info.Events.Where(e => e.IsTeamEvent).ToList();
                }
                _livescoreViewModel.MatchFactsEventType = lse.Type;
                _livescoreViewModel.MatchFactsPlayer1 = null;
                _livescoreViewModel.MatchFactsPlayer2 = null;
                _livescoreViewModel.MatchFactsRefereeBookingMisconduct = null;
                _livescoreViewModel.EditingLiveScoreEvent = lse;
                var interaction = new MatchEventEditViewModel.EditViewInteraction(
                    type: MatchEventReportType.MatchFact, record: lse, teamSide: _livescoreViewModel.MatchFactsTeamSide, 
                    parentViewModelId: RuntimeID, action: SubmitMatchFactEvent)
                {
                    Event = _livescoreViewModel.Info.Events.SingleOrDefault(x => x.ID == (int)lse.Type),
                    MatchMinute = lse.Minute.GetValueOrZero()
                };
                
                // Milestones open on the minute editor, and team events on the first person.
                if (lse.Type.IsMilestoneEvent()) interaction.InitialEditor = MatchEventEditViewModel.Editors.MatchMinute;
                else interaction.InitialEditor = MatchEventEditViewModel.Editors.Person1;
                
                StartViewInteraction(interaction);
            }
        });
        
        items.Add(new PickerSheetListItemModel()
        {
            Title = TXT.Delete, ItemSelected = async x =>
            {
                if ((await AwaitConfirmationDialog("BEMÆRK: Sletning af hændelsen kan ikke fortrydes!", "Bekræft sletning",
                        Command.DeleteOption(), Command.CancelOption())).IsProgressive())
                {
                    ShowHudSpinner();

                    // A spinner shows while deleting. Success redraws and failure shows an alert.
                    _livescoreViewModel.DeleteFact(lse, deleteProcessingComplete ?? (deleteProcessingComplete = () =>
                    {
                        DismissHud();
                        ShowMatchEvents();
                    }), deleteProcessingFailure ?? (deleteProcessingFailure = () =>
                    {
                        DismissHud();
                        ShowAlertDialog("Der opstod en fejl under sletning af hændelsen!", "Info", TXT.Ok);
                    }));
                }
                
            }
        });
        
        items.Add(PickerSheetListItemModel.CancelItem);
            
        RequestPickerSheet("Vælg handling", items.ToArray());
    }

    /// <summary>
    /// The editor's save action for match facts. The chosen event, players, misconduct and minute
    /// are copied into both the MatchFacts* fields and EditingLiveScoreEvent. Then the editor
    /// closes, the method waits 350 ms and PutFact saves. Highlight flags on events and players are
    /// cleared afterwards.
    /// </summary>
    private async void SubmitMatchFactEvent(MatchEventEditViewModel.EditViewInteraction interaction)
    {
        // Registered first so the editing target is cleared when the editor view closes.
        OnRequestedViewClosed = () => _livescoreViewModel.EditingLiveScoreEvent = null;
        
        _livescoreViewModel.MatchFactsEventType = (MatchEventType)interaction.Event.ID;
        _livescoreViewModel.MatchFactsPlayer1 = interaction.Player1?.ToPerson();
        _livescoreViewModel.MatchFactsPlayer2 = interaction.Player2?.ToPerson();
        _livescoreViewModel.MatchFactsRefereeBookingMisconduct = interaction.RefereePlayerBookingMisconduct;
        _livescoreViewModel.MatchFactsMinute = interaction.MatchMinute;
        // EditingLiveScoreEvent is set by BeginAddMatchFactEvent or BeginEditMatchFactEvent before
        // the editor opens, and these writes depend on it.
        _livescoreViewModel.EditingLiveScoreEvent.Type = (MatchEventType)interaction.Event.ID;
        _livescoreViewModel.EditingLiveScoreEvent.Person = interaction.Player1?.ToPerson();
        _livescoreViewModel.EditingLiveScoreEvent.Person2 = interaction.Player2?.ToPerson();
        _livescoreViewModel.EditingLiveScoreEvent.Minute = interaction.MatchMinute;
        _livescoreViewModel.EditingLiveScoreEvent.UnknownPerson2 = interaction.UnknownPerson2;
        if (interaction.RefereePlayerBookingMisconduct != null) _livescoreViewModel.EditingLiveScoreEvent.BookingMisconductId = interaction.RefereePlayerBookingMisconduct.Id;
        // Match facts close the editor before saving. SubmitRefereeEvent saves before closing.
        RequestCloseView();
        // The 350 ms wait lets the close finish before PutFact starts.
        await Task.Delay(350);
        _livescoreViewModel.PutFact(interaction.IsPersonOfficial);
        
        // ForEachIfNotNull tolerates null lists. The Match check guards the player lists.
        _livescoreViewModel.Info.Events.ForEachIfNotNull(x => x.Highlight = false);
        if (_livescoreViewModel.Info.Match != null) {
            _livescoreViewModel.Info.Match.HomeTeamPlayers.ForEachIfNotNull(x => x.Highlight = false);
            _livescoreViewModel.Info.Match.AwayTeamPlayers.ForEachIfNotNull(x => x.Highlight = false);
        }
    }
    #endregion
    
    #region Referee report

    /// <summary>
    /// Creates the referee-mode LivescoreViewModel from RefMatch, which only the referee
    /// constructor sets. It copies HasPenaltyAfterDraw, subscribes and starts fetching referee
    /// events.
    /// </summary>
    private void InitRefereeReport()
    {
        _livescoreViewModel = LivescoreViewModel.CreatRefereeReporter(_refMatch.ID, _refMatch.PoolId, _refMatch.MatchRefereeResult);
        // Copied here because the approve interaction reads HasPenaltyAfterDraw from the
        // LivescoreViewModel.
        _livescoreViewModel.HasPenaltyAfterDraw = _refMatch.HasPenaltyAfterDraw;
        SetupRefereeReportRXValueObservables();
        _livescoreViewModel.FetchRefereeEvents();
    }

    /// <summary>
    /// Same wiring as match facts, with controls always shown, plus two approval flows. A true
    /// RefReportApproveConfirmed opens the approve editor. A true RefReportApproveComplete closes
    /// the view. Each flag is reset to false after it is handled.
    /// </summary>
    private void SetupRefereeReportRXValueObservables()
    {
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.IsBusy).Subscribe(x =>
        {
            IsBusy = x;
        }));
                
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.InfoLoaded).SkipWhile(x => !x).ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
        {
            ScoreDisplay = (_livescoreViewModel.HomeResult.GetValueOrZero().ToString(), _livescoreViewModel.AwayResult.GetValueOrZero().ToString());
            EventControlsVisible = true;
            ShouldShowMatchReporterFloatingMenu = true;
        }));
        
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.LivescoreEvents).SkipWhile(x => x == null).ObserveOn(SynchronizationContext.Current).Subscribe(_ =>
        {
            ShowMatchEvents();
        }));

        // SkipWhile drops the initial false. Setting false at the end raises one more false, which
        // the if ignores, so the next true opens the editor again. This subscription has no
        // ObserveOn.
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.RefReportApproveConfirmed).SkipWhile(x => !x).Subscribe(x =>
        {
            if (x)
            {
                // The approve editor shares this view model's RuntimeID. Its lifecycle calls are
                // the ones that AssociatedViewIsRefereeApprove makes Pause and Resume ignore.
                var vi = new MatchEventReportRefereeApproveViewInteraction
                {
                    UnderlyingViewModelProviderId = RuntimeID,
                    HasPenaltyAfterDraw = _livescoreViewModel.HasPenaltyAfterDraw,
                    Save = async vi =>
                    {
                        var refMatchReportApproveModel = vi.RefMatchReportApproveModel;
                        SSLogger.Log($"Save: {refMatchReportApproveModel.OrdinaryHomeScore}, {refMatchReportApproveModel.OrdinaryAwayScore}, {refMatchReportApproveModel.ExtraTimeHomeScore}, {refMatchReportApproveModel.ExtraTimeAwayScore}, {refMatchReportApproveModel.PenaltyHomeScore}, {refMatchReportApproveModel.PenaltyAwayScore}");
                        var userChoice =
                            await Command.AwaitConfirmationDialog("Er du sikker på at du vil godkende kampens hændelser og resultat?",
                                TXT.Get("confirm"), Command.ConfirmOption(), Command.CancelOption());
                        if (userChoice.IsPositive())
                        {
                            // The command runs only after the user confirms. Cancelling leaves the
                            // editor open.
                            await _livescoreViewModel.ApproveRefReportCommand.Execute(refMatchReportApproveModel);
                        }
                    }
                };
                StartViewInteraction(vi);
            }

            // Resets the trigger so a later approve request is seen as a change.
            _livescoreViewModel.RefReportApproveConfirmed = false;
        }));
        
        // Completion closes the report view, and the flag is reset for the next approval.
        valueObservables.Add(_livescoreViewModel.WhenAnyValue(vm => vm.RefReportApproveComplete).ObserveOn(SynchronizationContext.Current).Subscribe(x =>
        {
            if (x) RequestCloseView();
            _livescoreViewModel.RefReportApproveComplete = false;
        }));
    }

    /// <summary>
    /// Starts a referee event. It returns quietly when the report can no longer be edited, and
    /// shows the booking text when one exists. It requires event types to be loaded, and otherwise
    /// asks the user to contact support. The side's officials are fetched the first time a team
    /// event is started for that side.
    /// </summary>
    private async void BeginAddRefereeEvent(TeamSide teamSide)
    {
        // An explicit comparison with false; RefReportCanEdit returns a bool.
        if (_livescoreViewModel.RefReportCanEdit() == false) return;
        // A non-blank booking text blocks new events, and the text itself is shown.
        if (!_refMatch.IsTALTENEXBookingText.IsNullEmptyOrWhiteSpace())
        {
            ShowAlertDialog(_refMatch.IsTALTENEXBookingText);
            return;
        }

        // No event types means nothing can be offered, which leads to the support alert in the
        // else branch.
        if (_livescoreViewModel.Info.Events.NotNullAndAny())
        {
            // Officials are fetched once per side through a MatchTeamCardViewModel with officials
            // enabled, and then cached.
            if (teamSide == TeamSide.Home && _homeOfficials.NullOrEmpty())
            {
                TALTENEX.Fodbold.BLL.ViewModels.Match.MatchTeamCardViewModel matchTeamCardVM;
                // A missing card type becomes 0 for the team-card request.
                var teamTypeId = Match.MatchTeamCardType == null ? 0 : Match.MatchTeamCardType.Id;
                
                matchTeamCardVM = new MatchTeamCardViewModel(
                    matchId: Match.MatchId, poolId: Match.PoolId, teamId: Match.HomeTeamId.ToInt(), matchTeamCardType: teamTypeId, 
                    personId: AuthorizationUtils.LocalPerson.ID, showOfficials: true);
                
                await matchTeamCardVM.GetTeamCard.Execute();
                
                // Save step
                _homeOfficials = matchTeamCardVM.OfficialList;
                matchTeamCardVM = null;
            }
            else if (teamSide == TeamSide.Away && _awayOfficials.NullOrEmpty())
            {
                TALTENEX.Fodbold.BLL.ViewModels.Match.MatchTeamCardViewModel matchTeamCardVM;
                var teamTypeId = Match.MatchTeamCardType == null ? 0 : Match.MatchTeamCardType.Id;

                matchTeamCardVM = new MatchTeamCardViewModel(
                    matchId: Match.MatchId, poolId: Match.PoolId, teamId: Match.AwayTeamId.ToInt(), matchTeamCardType: teamTypeId, 
                    personId: AuthorizationUtils.LocalPerson.ID, showOfficials: true);
                
                await matchTeamCardVM.GetTeamCard.Execute();
                
                // Save step
                _awayOfficials = matchTeamCardVM.OfficialList;
                matchTeamCardVM = null;
            }
            
            // Selection state is reset the same way as in the match-fact add flow.
            _livescoreViewModel.MatchFactsTeamSide = teamSide;
            _livescoreViewModel.MatchFactsEventType = MatchEventType.Undefined;
            _livescoreViewModel.MatchFactsPlayer1 = null;
            _livescoreViewModel.MatchFactsPlayer2 = null;
            _livescoreViewModel.MatchFactsRefereeBookingMisconduct = null;
            _livescoreViewModel.EditingLiveScoreEvent = new LiveScoreEvent();

            var interaction = new MatchEventEditViewModel.EditViewInteraction(
                type: MatchEventReportType.Referee, record: (LiveScoreEvent)null, teamSide: teamSide, 
                parentViewModelId: RuntimeID, action: SubmitRefereeEvent);
            // None opens on the milestone editor.
            if (teamSide == TeamSide.None) interaction.InitialEditor = MatchEventEditViewModel.Editors.MilestoneEvent;
            StartViewInteraction(interaction);
        }
        else
        {
            // The alert uses the no-event-types caption with a support message.
            ShowAlertDialog(TXT.Get("contact_taltenex_it_support"), TXT.Get("no_livescore_eventypes_available"));
        }
    }

    /// <summary>
    /// Referee counterpart of BeginEditMatchFactEvent, with the extra RefReportCanEdit guard before
    /// the editability check.
    /// </summary>
    private void BeginEditRefereeEvent(LiveScoreEvent lse)
    {
        // Once the report is no longer editable, taps on events do nothing.
        if (!_livescoreViewModel.RefReportCanEdit()) return;
        
        _livescoreViewModel.CheckEventEditability(lse, out bool editable, out string editTitle, out string editMessage);
        if (!editable)
        {
            ShowAlertDialog(editTitle);
            return;
        }

        System.Action deleteProcessingComplete = null;
        System.Action deleteProcessingFailure = null;

        var items = new List<PickerSheetListItemModel>();
        items.Add(new PickerSheetListItemModel()
        {
            Title = TXT.Edit, ItemSelected = x =>
            {
                var selectedEvent = _livescoreViewModel.Info.Events.SingleOrDefault(e => e.ID == (int)lse.Type);
                if (selectedEvent != null && !selectedEvent.IsTeamEvent)
                {
                    _livescoreViewModel.MatchFactsTeamSide = TeamSide.None;
                    _livescoreViewModel.MatchFactsAvailableEventTypes = _livescoreViewModel.Info.Events.Where(e => !e.IsTeamEvent).ToList();
                }
                else
                {
                    _livescoreViewModel.MatchFactsTeamSide = lse.TeamId == _livescoreViewModel.Info.Match.HomeTeamId.ToInt() ? TeamSide.Home : TeamSide.Away;
                    _livescoreViewModel.MatchFactsAvailableEventTypes = _livescoreViewModel.Info.Events.Where(e => e.IsTeamEvent).ToList();
                }
                _livescoreViewModel.MatchFactsEventType = lse.Type;
                _livescoreViewModel.MatchFactsPlayer1 = null;
                _livescoreViewModel.MatchFactsPlayer2 = null;
                _livescoreViewModel.MatchFactsRefereeBookingMisconduct = null;
                _livescoreViewModel.EditingLiveScoreEvent = lse;
                
                var interaction = new MatchEventEditViewModel.EditViewInteraction(
                    type: MatchEventReportType.Referee, record: lse, teamSide: _livescoreViewModel.MatchFactsTeamSide, 
                    parentViewModelId: RuntimeID, action: SubmitRefereeEvent)
                {
                    Event = _livescoreViewModel.Info.Events.SingleOrDefault(x => x.ID == (int)lse.Type),
                    MatchMinute = lse.Minute.GetValueOrZero()
                };
                
                if (lse.Type.IsMilestoneEvent()) interaction.InitialEditor = MatchEventEditViewModel.Editors.MatchMinute;
                else interaction.InitialEditor = MatchEventEditViewModel.Editors.Person1;
                
                StartViewInteraction(interaction);
            }
        });
        
        items.Add(new PickerSheetListItemModel()
        {
            Title = TXT.Delete, ItemSelected = async x =>
            {
                if ((await AwaitConfirmationDialog("BEMÆRK: Sletning af hændelsen kan ikke fortrydes!", "Bekræft sletning",
                        Command.DeleteOption(), Command.CancelOption())).IsProgressive())
                {
                    ShowHudSpinner();

                    _livescoreViewModel.DeleteFact(lse, deleteProcessingComplete ?? (deleteProcessingComplete = () =>
                    {
                        DismissHud();
                        ShowMatchEvents();
                    }), deleteProcessingFailure ?? (deleteProcessingFailure = () =>
                    {
                        DismissHud();
                        ShowAlertDialog("Der opstod en fejl under sletning af hændelsen!", "Info", TXT.Ok);
                    }));
                }
                
            }
        });
        
        items.Add(PickerSheetListItemModel.CancelItem);
            
        RequestPickerSheet("Vælg handling", items.ToArray());
    }

    /// <summary>
    /// The editor's save action in referee mode. When the editor marks the person as an official,
    /// the official's Person is used as the first person. The fact is saved through PutFact before
    /// the editor closes, without a delay. Highlight flags are cleared as in match facts.
    /// </summary>
    private void SubmitRefereeEvent(MatchEventEditViewModel.EditViewInteraction interaction)
    {
        OnRequestedViewClosed = () => _livescoreViewModel.EditingLiveScoreEvent = null;
        
        _livescoreViewModel.MatchFactsEventType = (MatchEventType)interaction.Event.ID;
        // The same person choice is written to both the MatchFacts* field and the editing event.
        _livescoreViewModel.MatchFactsPlayer1 = interaction.IsPersonOfficial ? interaction.Official.Person : interaction.Player1?.ToPerson();
        _livescoreViewModel.MatchFactsPlayer2 = interaction.Player2?.ToPerson();
        _livescoreViewModel.MatchFactsRefereeBookingMisconduct = interaction.RefereePlayerBookingMisconduct;
        _livescoreViewModel.MatchFactsMinute = interaction.MatchMinute;
        _livescoreViewModel.EditingLiveScoreEvent.Type = (MatchEventType)interaction.Event.ID;
        _livescoreViewModel.EditingLiveScoreEvent.Person = interaction.IsPersonOfficial ? interaction.Official.Person : interaction.Player1?.ToPerson() ;
        _livescoreViewModel.EditingLiveScoreEvent.Person2 = interaction.Player2?.ToPerson();
        _livescoreViewModel.EditingLiveScoreEvent.Minute = interaction.MatchMinute;
        if (interaction.RefereePlayerBookingMisconduct != null) _livescoreViewModel.EditingLiveScoreEvent.BookingMisconductId = interaction.RefereePlayerBookingMisconduct.Id;
        // The IsPersonOfficial flag is passed on so the save knows the first person is an
        // official.
        _livescoreViewModel.PutFact(interaction.IsPersonOfficial);
        RequestCloseView();
        
        _livescoreViewModel.Info.Events.ForEachIfNotNull(x => x.Highlight = false);
        if (_livescoreViewModel.Info.Match != null) {
            _livescoreViewModel.Info.Match.HomeTeamPlayers.ForEachIfNotNull(x => x.Highlight = false);
            _livescoreViewModel.Info.Match.AwayTeamPlayers.ForEachIfNotNull(x => x.Highlight = false);
        }
    }

    /// <summary>
    /// Starts approval when the report is still editable. It is reached from the header button and
    /// from the "ApproveRefereeReport" channel.
    /// </summary>
    public void ApproveRefereeReport()
    {
        // Subscribe is needed because a ReactiveCommand's Execute returns a cold observable that
        // runs only when subscribed.
        if (_livescoreViewModel.RefReportCanEdit()) _livescoreViewModel.ConfirmApproveRefReportCommand.Execute().Subscribe();
    }
    #endregion
    
    #region Presentation
    
    /// <summary>
    /// Replaces the list with a single no-data item whose button claims the match through
    /// AssignPerson.
    /// </summary>
    private void ShowNoAssignedPersonMessage()
    {
        FlatListItems = ListItemModelFactory.NoDataDescription.List(NoDataIllustration.None, TXT.Get("livescore_no_assigned_person"), new TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration(TXT.Get("livescore_claim_match"), ButtonConfiguration.ColorStyle.BlackGhost, AlreTor.BLL.SizeCategory.Large, AssignPerson));
    }

    private void ShowPreMatchReporterInfo(PersonDTO person)
    {
        var text = "Kampens primære livescore-indberetter er " + person.FullName;
        FlatListItems = ListItemModelFactory.NoDataDescription.List(NoDataIllustration.None, text, new TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonConfiguration(TXT.Get("contact"), ButtonConfiguration.ColorStyle.BlackGhost, AlreTor.BLL.SizeCategory.Large, () => { Command.ShowAlertDialog("Åbner personinfo siden");}));
    }

    /// <summary>
    /// Builds the pre-kickoff screen for a secondary reporter: the primary's contact tile and the
    /// info box.
    /// </summary>
    private void ShowPreMatchSecondaryReporterInfo()
    {
        var listItems = new List<ListItemModel>();

        ShowLiveMatchReporterInfo(listItems);
        ShowLiveMatchSecondaryReporterInfo(listItems);
        
        // Refresh is enabled here although there are no events, so the list can be pulled before
        // the first event exists.
        ListRefresh.OverallEnabled = true;
        
        FlatListItems = listItems;
    }

    /// <summary>
    /// Appends a contact tile for the primary reporter from Info.Person. Phone and email are always
    /// wired. SMS is wired only when the person accepts SMS and has a mobile number. The image is
    /// the remote profile picture or the embedded dummy.
    /// </summary>
    private void ShowLiveMatchReporterInfo(List<ListItemModel> listItems)
    {
        var matchContact = new MatchContactDTO { Person = _legacyLiveMatchViewModel.Info.Person };
        var listItemModel = new ListItemModel
        {
            Title = matchContact.Person.FullName,
            Subtitle = "Primær livescore-indberetter",
            IndexPath = IndexPath.Zero,
            Payload = matchContact,
            ShowVisualClickEffect = false,
            CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ContactPersonListItem)
            {
                ShowVisualClickEffect = false,
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = RuntimeID
            }
        };
        
        // A null smsAction leaves the SMS button without a handler.
        Action<IndexPath> smsAction = matchContact.Person.RecieveEmailAndSMS &&
                                      matchContact.Person.Mobile.HasVisibleCharacters()
            ? (indexPath) => RequestSMSComposer(matchContact.Person.Mobile.ToNewArray())
            : null;
        
        var tileConfig = ContactPersonListItemTileConfiguration.Create(listItemModel, matchContact, RuntimeID,
            phoneButtonClicked: (indexPath) => RequestPhoneDialer(matchContact.PhoneNumbers()),
            emailButtonClicked: (indexPath) => RequestEmailSender(null, matchContact.Person.Email),
            smsButtonClicked: smsAction
        );

        // The dummy resource name is also passed as the fallback for a remote image that fails to
        // load.
        if (matchContact.Person.User.ProfileImagePath.HasVisibleCharacters())
        {
            tileConfig.LeftSideImage = new ImageReference(matchContact.Person.User.ProfileImagePath,
                ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName());
            tileConfig.LeftSideImageInspectionEnabled = true;
            tileConfig.LeftSideImageInspectionTitle = matchContact.Person.FullName;
        }
        else
        {
            tileConfig.LeftSideImage = new ImageReference(AppResources.GetProfileDummyImageResName(), ImageReference.ReferenceType.EmbeddedResource);
        }
        
        listItemModel.TileConfiguration = tileConfig;
        listItems.Add(listItemModel);
    }

    /// <summary>
    /// Appends the secondary-reporter info box with the static SecondaryReporterInfo text.
    /// </summary>
    private void ShowLiveMatchSecondaryReporterInfo(List<ListItemModel> listItems)
    {
        listItems.Add(new ListItemModel
        {
            CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
            Payload = SecondaryReporterInfo,
            TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView),
        });
    }

    /// <summary>
    /// Adds a reporter tile from the server's livescore info. showFirst, used in MatchFact mode,
    /// inserts a thank-you tile at the top. Otherwise a tile with the person's name is appended at
    /// the bottom. A livescore message replaces the title and suppresses the detail row.
    /// </summary>
    private void ShowMatchReporterInfo(List<ListItemModel> listItems, PersonDTO person, bool showFirst, string matchLiveScoreMessage = "")
    {
        // NotNullAndAny on a string checks for at least one character. The default "" therefore
        // means no message.
        var hasLSMsg = matchLiveScoreMessage.NotNullAndAny();
        // The two layouts differ in position, title, font weights and corner radius.
        if (showFirst)
        {
            var listItem = new ListItemModel
            {
                Title = hasLSMsg ? matchLiveScoreMessage : "Tak til livescore-indberetter",
                IndexPath = IndexPath.Zero,
                Payload = person,
                ShowVisualClickEffect = false,
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID,
                    TitleFontSize = StyleManager.AppFont.Body.Size,
                    TitleFontWeight = MontserratFontWeight.Regular,
                    DetailFontSize = StyleManager.AppFont.ListItemTitle.Size,
                    DetailFontWeight = MontserratFontWeight.SemiBold,
                    BorderRadius = 10,
                    LeftSideImage = new ImageReference(person.User.ProfileImagePath,
                        ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = person.FullName,
                    LeftSideImageShape = Shape2D.Circle,
                    LeftSideImageVerticalAlignment = Alignment.VCenter
                }
            };
            if (!hasLSMsg)
            {
                listItem.TextDetails = new[]
                {
                    new TextRow(person.FullName, StyleManager.AppFont.ListItemTitle.Size, SystemFontWeight.SemiBold,
                        StyleManager.AppColor.FootballBlack.ColorInfo)
                };
            }

            // Inserted at index 0 so it appears above the events.
            listItems.Insert(0, listItem);
        }
        else
        {
            var listItem = new ListItemModel
            {
                Title = hasLSMsg ? matchLiveScoreMessage : person.FullName,
                IndexPath = IndexPath.Zero,
                Payload = person,
                ShowVisualClickEffect = false,
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID,
                
                    TitleFontSize = StyleManager.AppFont.ListItemTitle.Size,
                    TitleFontWeight = MontserratFontWeight.SemiBold,
  
                    DetailFontSize = StyleManager.AppFont.ListItemTitle.Size,
                    DetailFontWeight = MontserratFontWeight.SemiBold,
                    
                    LeftSideImage = new ImageReference(person.User.ProfileImagePath,
                        ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = person.FullName,
                    LeftSideImageShape = Shape2D.Circle,
                    LeftSideImageVerticalAlignment = Alignment.VCenter
                }
            };
            if (!hasLSMsg)
            {
                listItem.TextDetails = new[]
                {
                    new TextRow("Livescore-indberetter", StyleManager.AppFont.Body.Size, SystemFontWeight.Regular,
                        StyleManager.AppColor.FootballBlack.ColorInfo)
                };
            }

            // Appended below the events and any MOM tile.
            listItems.Add(listItem);
        }
    }

    /// <summary>
    /// Rebuilds the whole list. It picks the events and score for the mode, prepares the MOM tile,
    /// shows a no-data item for empty non-livescore lists, sets side and names on each event and
    /// builds its row. Then it adds MOM, reporter and info tiles, applies group styles and
    /// publishes FlatListItems. Last come the referee score broadcast, the refresh switch and the
    /// floating menu. It is async void, so the service calls and awaits happen after callers
    /// return.
    /// </summary>
    private async void ShowMatchEvents()
    {
        var listItems = new List<ListItemModel>();
        var liveScoreEvents = new List<LiveScoreEvent>();

        // Livescore uses server events on view-only screens and the local store on reporter
        // screens.
        if (ReportType == MatchEventReportType.Livescore)
        {
            // A view-only screen needs loaded info, otherwise it falls to the local-store branch.
            if (ViewOnly && _legacyLiveMatchViewModel.Info != null)
            {
                liveScoreEvents = _legacyLiveMatchViewModel.Info.LiveScoreEvents;
                // List<T>.Reverse reorders in place the list held by Info, so the order shown
                // depends on the order Info held.
                liveScoreEvents.Reverse();

                // Each view-only redraw starts a new refresh countdown, and its completion calls
                // RefreshLivescoreView.
                InitLivescoreRefreshCountDownClock();
                StartLivescoreRefreshCountDownClock();

                ScoreDisplay = (_legacyLiveMatchViewModel.Info.HomeResult.ToString(),
                    _legacyLiveMatchViewModel.Info.AwayResult.ToString());
            }
            else
            {
                // Reporters show events and score straight from the local store.
                liveScoreEvents = _legacyLiveMatchViewModel.GetAllLocalConvertedToLiveScoreEvents();
                _legacyLiveMatchViewModel.ReadLocalScores(out int homeScore, out int awayScore);
                ScoreDisplay = (homeScore.ToString(), awayScore.ToString());

                // The secondary flags set here decide whether the contact and info tiles are
                // appended below.
                if (!ViewOnly && IsSecondaryLivescoreReporter)
                {
                    ShouldShowLiveMatchReporterInfo = true;
                    ShouldShowLiveMatchSecondaryReporterInfo = true;
                }
            }
        }
        else
        {
            // National matches use the events mapped in InitMatchFactReport and leave ScoreDisplay
            // alone.
            if (_match.National.IsNationalMatch)
            {
                liveScoreEvents = _nationMatchEvents;
            }
            else
            {
                liveScoreEvents = _livescoreViewModel.LivescoreEvents;
                ScoreDisplay = (_livescoreViewModel.HomeResult.GetValueOrZero().ToString(),
                    _livescoreViewModel.AwayResult.GetValueOrZero().ToString());
            }
        }

        ListItemModel momListItem = null;
        // The MOM tile needs MatchFact mode, a visible result that is shown and a non-national
        // match.
        if (ReportType == MatchEventReportType.MatchFact && Match.MatchResult.HasVisibleCharacters() && Match.ShowResult && !_match.National.IsNationalMatch)
        {
            if (!ViewOnly)
            {
                // Access is fetched once. Its two flags decide which side's MOM the user may pick.
                if (!_homeAccessMOM.HasValue)
                {
                    var access = await AccessUtils.LiveScore.GetLiveScoreAccess(Match);
                    _homeAccessMOM = access.isInHomeTeam;
                    _awayAccessMOM = access.isInAwayTeam;
                }
            }

            // The tile is built here but appended only after the events.
            momListItem = GetMomTile();
        }

        // Livescore keeps going on an empty list so reporter tiles and refresh settings still
        // apply.
        if (liveScoreEvents.NullOrEmpty() && ReportType != MatchEventReportType.Livescore)
        {
            var title = ViewOnly ? TXT.Get("no_matchevents") : TXT.Get("no_matchevents_getstarted");
            listItems.Add(ListItemModelFactory.NoDataDescription.Item(NoDataIllustration.Default, title, null));

            FlatListItems = listItems;
            return;
        }

        // IndexPath rows start at 1. The reporter tiles built later use IndexPath.Zero.
        for (var i = 0; i < liveScoreEvents.Count; i++)
        {
            var x = liveScoreEvents[i];
            if (x.IsHomeTeamPlayer)
            {
                // An own goal counts for the opponent. For example, a home player's own goal gets
                // Side Away, and an away player's gets Home.
                x.Side = x.Type == MatchEventType.LiveScore_OwnGoal ? TeamSide.Away : TeamSide.Home;
            }
            else if (x.IsAwayTeamPlayer)
            {
                x.Side = x.Type == MatchEventType.LiveScore_OwnGoal ? TeamSide.Home : TeamSide.Away;
            }
            else
            {
                x.Side = TeamSide.None;
            }
            
            #region MyRegion
            // Player events move the event name into EventDetail and show the person's name as
            // EventName. National events use FirstName, which holds the full name mapped earlier.
            switch (x.Type)
            {
                case MatchEventType.LiveScore_Goal:
                case MatchEventType.LiveScore_OwnGoal:
                case MatchEventType.LiveScore_Penalty:
                case MatchEventType.LiveScore_YellowCard:
                case MatchEventType.LiveScore_RedCard:
                case MatchEventType.LiveScore_SecondYellowCard:
                case MatchEventType.LiveScore_PenaltyShootoutGoal:
                case MatchEventType.LiveScore_PenaltyShootoutMiss:
                case MatchEventType.LiveScore_PenaltyMiss:
                    // The swap happens on the event object itself, so the event's EventName and
                    // EventDetail are changed in place by each pass.
                    x.EventDetail = x.EventName;
                    x.EventName = _match.National.IsNationalMatch ? x.Person.FirstName : x.LiveScoreViewPersonName;
                    break;
                // Substitutions show the name of the second person.
                case MatchEventType.LiveScore_Substitution:
                    x.EventName = x.LiveScoreViewPerson2TeamLineupName;
                    break;
                case MatchEventType.LiveScore_FirstHalfStart:
                case MatchEventType.LiveScore_FirstHalfFinish:
                case MatchEventType.LiveScore_SecondHalfStart:
                case MatchEventType.LiveScore_SecondHalfFinish:
                case MatchEventType.LiveScore_MatchInterruptionStart:
                case MatchEventType.LiveScore_MatchInterruptionFinish:
                case MatchEventType.LiveScore_ExtraTime_FirstHalfStart:
                case MatchEventType.LiveScore_ExtraTime_FirstHalfFinish:
                case MatchEventType.LiveScore_ExtraTime_SecondHalfStart:
                case MatchEventType.LiveScore_ExtraTime_SecondHalfFinish:
                case MatchEventType.LiveScore_OrdinaryMatchFinish:
                case MatchEventType.LiveScore_PenaltyShootoutFinish:
                    x.EventName = x.EventName;
                    break;
                // Auto-stopped matches get an "(automatisk)" suffix on the event name.
                case MatchEventType.LiveScore_MatchAutoStopped:
                    x.EventName = string.Format("{0} (automatisk)", x.EventName);
                    break;
                default:
                    break;
            }
            #endregion

            // A row has video when a match video is known and its source has a positive highlight
            // start. OnAssociatedListItemSelected applies the same test.
            x.HasVideo = _highlightVideo != null && x.SourceModel is MatchLiveScore livescore && livescore.HighLightVideoStart.HasPositiveValue();
            // Rows can be tapped on editable screens and for national matches; read-only club rows
            // have no tap effect.
            listItems.Add(new ListItemModel
            {
                IndexPath = IndexPath.FromRowSection(i + 1, 0),
                Payload = x,
                CellIdentifier = TileIdentifier.MatchEventListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.MatchEventListItem)
                {
                    ShowVisualClickEffect = !ViewOnly || Match.National.IsNationalMatch,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID
                }
            });

            // First and last markers for group styling. Example with three events: i = 0 is first,
            // i = 2 is last, and i = 1 is neither.
            x.IsFirst = i == 0;
            x.IsLast = i == liveScoreEvents.Count - 1;
        }
        
        if (momListItem != null) listItems.Add(momListItem);

        if (ShouldShowLiveMatchReporterInfo) ShowLiveMatchReporterInfo(listItems);
        if (ShouldShowLiveMatchSecondaryReporterInfo) ShowLiveMatchSecondaryReporterInfo(listItems);

        // Only event and video tiles take part in the rounded group styling.
        var groupableItems = listItems.Where(x => x.Payload is LiveScoreEvent || x.TileConfiguration is VideoPlayerListItemTileConfiguration);
        if (groupableItems.NotNullAndAny()) groupableItems.ToList().SetCellGroupStyles();

        // Second MOM path for editable match facts. When the first MOM block was skipped, for
        // example because no result is shown, access is still null. It is fetched here and the
        // tile is appended, but only on the first pass.
        if (ReportType == MatchEventReportType.MatchFact && !ViewOnly)
        {
            if (!_homeAccessMOM.HasValue)
            {
                var access = await AccessUtils.LiveScore.GetLiveScoreAccess(Match);
                _homeAccessMOM = access.isInHomeTeam;
                _awayAccessMOM = access.isInAwayTeam;

                _momTile = GetMomTile();
                listItems.Add(_momTile);
            }
        }

        // Reporter info comes from a service call, so it appears only after that call returns. It
        // is skipped for referee reports, national matches and empty lists.
        if (liveScoreEvents.NotNullAndAny() && ReportType != MatchEventReportType.Referee && !_match.National.IsNationalMatch)
        {
            var liveScoreInfo = await ServiceAPI.LiveScore.GetLiveScoreInfo(Match.MatchId, Match.PoolId, AuthorizationUtils.LocalUser.UserID, AuthorizationUtils.LocalUser.PersonId);
            // A livescore message from the server wins over the public reporter's name.
            if (liveScoreInfo != null && liveScoreInfo.MatchLiveScoreMessage.NotNullAndAny())
            {
                ShowMatchReporterInfo(listItems, liveScoreInfo.Person, ReportType == MatchEventReportType.MatchFact, liveScoreInfo.MatchLiveScoreMessage);
            }
            else if (liveScoreInfo != null && liveScoreInfo.Person != null && liveScoreInfo.Person.IsPublic && _viewOnly)
            {
                // Without a message, the reporter is shown only on read-only screens and only when
                // the person is public.
                ShowMatchReporterInfo(listItems, liveScoreInfo.Person, ReportType == MatchEventReportType.MatchFact);
            }
        }
        
        // FlatListItems is assigned once with the complete list.
        FlatListItems = listItems;

        // Referee mode broadcasts the current score on "MatchHeaderScoreDisplayUpdate" so the
        // header can follow edits. Null results become 0.
        if (ReportType == MatchEventReportType.Referee && _livescoreViewModel != null)
        {
            var homeResult = _livescoreViewModel.HomeResult.GetValueOrZero();
            var awayResult = _livescoreViewModel.AwayResult.GetValueOrZero();
            var matchId = this.Match != null ? this.Match.MatchId : 0;
            SSLogger.Log($"MatchResult ## Dispatched from: MatchEventReportViewModel ## Match: {matchId}");
            RxMessageBus.SendMessage(new MatchScore(homeResult, awayResult, matchId), "MatchHeaderScoreDisplayUpdate");
        }
        
        // Refresh is on when there are events, or for a secondary reporter who pulls to get the
        // primary's updates.
        if (ReportType == MatchEventReportType.Livescore && ListRefresh != null)
        {
            ListRefresh.OverallEnabled = liveScoreEvents.NotNullAndAny() || IsSecondaryLivescoreReporter;
        }
        
        // Secondary reporters and read-only screens get no floating menu. This runs on every pass.
        ShouldShowMatchReporterFloatingMenu = !IsSecondaryLivescoreReporter && !ViewOnly;
    }

    /// <summary>
    /// Lets the user pick a side's MOM from Match's players. Choosing a player with a valid person
    /// id posts an update and, when the server reports success, stores the player on Match and
    /// redraws. An unparsed or null response gives no feedback. A player without a person id gets
    /// the default error. An empty squad only gets an alert.
    /// </summary>
    private void PickMOM(TeamSide teamSide)
    {
        var items = new List<PickerSheetListItemModel>();
        // The players come from Match, not from the livescore info.
        var players = teamSide == TeamSide.Home ? Match.HomeTeamPlayers : Match.AwayTeamPlayers;
        if (players.NotNullAndAny())
        {
            players.ForEach(player =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = player.PersonFullName,
                    Payload = player,
                    ItemSelected = async a =>
                    {
                        var listItem = (PickerSheetListItemModel)a;
                        var p = (MatchTeamCardDTO.Player)listItem.Payload;
                        
                        // A person id of 0 or less cannot be saved.
                        if (p.PersonID > 0)
                        {
                            var serviceProxy = new ServiceProxy<string>("UpdateMatchLiveScoreMOM");
                            var payload = new PostPayload();

                            // Sending the existing MOM id makes this an update of that entry.
                            // Without one, no Id is sent.
                            if (teamSide == TeamSide.Home && Match.HomeTeamMOMId > 0) payload.AddItem("Id", Match.HomeTeamMOMId);
                            else if (teamSide == TeamSide.Away && Match.AwayTeamMOMId > 0) payload.AddItem("Id", Match.AwayTeamMOMId);
                            
                            payload.AddItem("Match", Match.MatchId);
                            payload.AddItem("Pool", Match.PoolId);
                            payload.AddItem("Team", teamSide == TeamSide.Home ? Match.HomeTeamId.ToInt() : Match.AwayTeamId.ToInt());
                            payload.AddItem("Person", p.PersonID);
                            payload.AddItem("User", AuthorizationUtils.LocalUser.UserID);
                            
                            IsBusy = true;
                            var success = await serviceProxy.Post(payload);
                            IsBusy = false;
                            
                            // A null response ends the method silently, with IsBusy already reset.
                            if (success != null)
                            {
                                var dbReturn = new DBReturnDTO(success);
                                // An unparsed reply is ignored, and a parsed failure shows the
                                // server's message.
                                if (dbReturn.Parsed)
                                {
                                    if (dbReturn.IsSuccess)
                                    {
                                        if (teamSide == TeamSide.Home)
                                        {
                                            Match.HomeTeamMOM = p.ToPerson();
                                            Match.HomeTeamMOM.ImageUrl = p.ProfileImage;
                                        }
                                        else
                                        {
                                            Match.AwayTeamMOM = p.ToPerson();
                                            Match.AwayTeamMOM.ImageUrl = p.ProfileImage;
                                        }

                                        ShowMatchEvents();
                                    }
                                    else
                                    {
                                        ShowAlertDialog(dbReturn.Message);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Shown when the selected player has no person id.
                            ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                        }
                    }
                });
            });

            var selectedMOM = teamSide == TeamSide.Home ? Match.HomeTeamMOM : Match.AwayTeamMOM;
            // The current MOM is preselected. FindIndex returns -1 when the MOM is not among the
            // players, the same value used when there is no MOM.
            RequestPickerSheet(TXT.Get("pick_mom"), items.ToArray(), selectedMOM != null ? players.FindIndex(player => player.PersonID == selectedMOM.ID) : -1);
        }
        else
        {
            ShowAlertDialog("Der er ingen spillere tilgængelige", TXT.Info, TXT.Close);
        }
    }

    /// <summary>
    /// Builds the MOM tile. On the first call it copies both MOM persons, ids and image paths from
    /// the LivescoreViewModel's info into Match. Access flags default to false while unknown.
    /// Tapping a player image opens PickMOM for the side the user may edit, and otherwise shows an
    /// alert; taps are wired only on editable screens.
    /// </summary>
    private ListItemModel GetMomTile()
    {
        // Copying once means a MOM picked through PickMOM is not overwritten by older info on
        // later redraws.
        if (!_momIsLoaded)
        {
            _momIsLoaded = true;
            Match.HomeTeamMOM = _livescoreViewModel.Info?.HomeTeamMOM?.Person;
            if (Match.HomeTeamMOM != null)
            {
                // The id is kept so PickMOM can send it and update the existing entry.
                Match.HomeTeamMOMId = _livescoreViewModel.Info.HomeTeamMOM.Id;
                Match.HomeTeamMOM.ImageUrl = _livescoreViewModel.Info?.HomeTeamMOM?.Person?.User?.ProfileImagePath;
            }
            
            Match.AwayTeamMOM = _livescoreViewModel.Info?.AwayTeamMOM?.Person;
            if (Match.AwayTeamMOM != null)
            {
                Match.AwayTeamMOMId = _livescoreViewModel.Info.AwayTeamMOM.Id;
                Match.AwayTeamMOM.ImageUrl = _livescoreViewModel.Info?.AwayTeamMOM?.Person?.User?.ProfileImagePath;
            }
        }

        // The two access flags feed the tile. GetValueOrDefault turns an unfetched null into
        // false.
        var tileConfig = new MomListItemTileConfiguration(TileIdentifier.MomListItem)
        {
            ShowVisualClickEffect = false,
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            TileBackgroundColor = AlreTor.BLL.Drawing.ColorInfo.Transparent,
            AccessHomeMOM = _homeAccessMOM.GetValueOrDefault(),
            AccessAwayMOM = _awayAccessMOM.GetValueOrDefault()
        };
        
        // Read-only screens leave PlayerImageClicked unset, so taps on the images do nothing.
        if (!ViewOnly)
        {
            tileConfig.PlayerImageClicked = teamSide =>
            {
                if (teamSide == TeamSide.Home)
                {
                    if (_homeAccessMOM.IsTrue()) PickMOM(teamSide);
                    else
                    {
                        ShowAlertDialog("Du har ikke adgang til dette", TXT.Info, TXT.Close);
                    }
                }
                else if (teamSide == TeamSide.Away)
                {
                    if (_awayAccessMOM.IsTrue()) PickMOM(teamSide);
                    else
                    {
                        ShowAlertDialog("Du har ikke adgang til dette", TXT.Info, TXT.Close);
                    }
                }
            };
        }
        
        // The payload is the (home, away) MOM pair, and either may be null.
        return new ListItemModel
        {
            Payload = (Match.HomeTeamMOM, Match.AwayTeamMOM),
            CellIdentifier = TileIdentifier.MomListItem.ToString(),
            TileConfiguration = tileConfig
        };
    }

    #endregion
    #endregion
}
