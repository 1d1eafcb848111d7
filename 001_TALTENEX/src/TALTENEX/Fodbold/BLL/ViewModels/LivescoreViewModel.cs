/*
 * Drives one match-reporting screen in one of three modes (live score, match facts, referee),
 * holding match data, bindable state and commands for the view. A factory picks the mode, and the
 * constructor loads the user, device and an empty match info. FetchEvents then pulls events,
 * scores, teams and players from the service into the shared Info object and the observable
 * properties. Inserting, updating and deleting facts each go through a one-shot subscription on a
 * data object's completion events and end by fetching again. The match phase properties read
 * either the local store or the fetched events, chosen by IsReporting, and GetLivescoreState folds
 * them into one state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.LiveMatch;
using System.Threading;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Property changes go through ReactiveUI's RaiseAndSetIfChanged, which raises a notice only
    /// when the new value differs from the stored one.
    /// </summary>
    public class LivescoreViewModel : ViewModelBase
    {
        /// <summary>
        /// Produced only by GetLivescoreState, which tests Empty, Finished, Interrupted and Paused
        /// in that order and falls back to Running.
        /// </summary>
        public enum LivescoreStates
        {
            Empty,
            Running,
            Finished,
            Interrupted,
            Paused
        }

        /// <summary>
        /// Fixed at construction by the factory methods; it picks which event category FetchEvents
        /// requests and whether the fetched lists are filtered.
        /// </summary>
        public enum ReporterMode
        {
            Livescore,
            Facts,
            Referee
        }

        /// <summary>
        /// Switches every match phase property between this match's on-device store (true) and the
        /// events last fetched into Info (false).
        /// </summary>
        public bool IsReporting { get; set; }

        /// <summary>
        /// Read by InsertFact to choose the team id: Home gives the home team id, and any other
        /// value, None included, gives the away team id.
        /// </summary>
        public AlreTor.BLL.TeamSide MatchFactsTeamSide { get; set; }
        public RefereeMatchReportApproveModel RefMatchReportApproveModel { get; set; }
        public MatchRefereeResultDTO RefereeResult { get; set; }

        private ReporterMode reporterMode;
        private int poolId;
        /// <summary>
        /// Match and pool identify the match in every service call and local store lookup in this
        /// class.
        /// </summary>
        private int matchId;
        /// <summary>
        /// Filled once in the constructor through out parameters of ReadUserAndPerson; userId goes
        /// with every write and personId with the fetch.
        /// </summary>
        private long personId;
        private int userId;
        /// <summary>
        /// Taken from CoreSettings at construction and passed to the insert and update calls.
        /// </summary>
        private int deviceId;
        private double timeOffset;
        private AlreTor.BLL.Timing.ClockModel liveClock;
        private Timer syncLiveScoreTimer;
        private DateTime reportStarted;
        private MatchDTO matchInfo;
        private bool isSyncing;

        /// <summary>
        /// Each command wraps a task method below through CreateFromTask, so the view can bind to
        /// it and the command reports that it is executing while the task runs.
        /// </summary>
        public ReactiveCommand<AlreTor.BLL.TeamSide, object> AddEventCommand { get; private set; }
        public ReactiveCommand<Unit, object> ConfirmApproveRefReportCommand { get; private set; }
        public ReactiveCommand<RefereeMatchReportApproveModel, bool> ApproveRefReportCommand { get; private set; }

        /// <summary>
        /// Private, so creation goes through the factory methods, which set the mode and any extra
        /// property after this body has run.
        /// </summary>
        private LivescoreViewModel(string viewCaption, ReporterMode mode, int matchId, int poolId) : base()
        {
            ViewTitle = viewCaption;

            reporterMode = mode;
            this.matchId = matchId;
            this.poolId = poolId;

            UserAccount.ReadUserAndPerson(out userId, out personId);

            // Runs before anything here reads the local store, so the phase properties only see
            // the records this cleanup leaves.
            LiveScoreLocalStore.CleanUpInvalidRecords();

            deviceId = CoreSettings.Get().NotificationProviderId;

            // Info starts as an empty object so bindings have a target before the first fetch;
            // FetchEvents later fills this same instance instead of replacing it.
            info = new LiveMatchInfo();

            AddEventCommand = ReactiveUI.ReactiveCommand.CreateFromTask<AlreTor.BLL.TeamSide, object>((p) => AddEventImpl(p));

            ConfirmApproveRefReportCommand = ReactiveUI.ReactiveCommand.CreateFromTask<object>(
                _ => ConfirmApproveRefReportImpl());

            ApproveRefReportCommand = ReactiveUI.ReactiveCommand.CreateFromTask<RefereeMatchReportApproveModel, bool>(
                p => ApproveRefReportCommandImpl(p));
        }
        /// <summary>
        /// Starts at -1 until a minute is set through MatchFactsMinute.
        /// </summary>
        private int matchFactsMinute = -1;
        /// <summary>
        /// Only the three-argument facts factory sets this. FetchEvents compares it with both team
        /// ids to set the access flags below, and the default 0 holds unless a caller sets it.
        /// </summary>
        public int PlayerAccessTeamId { get; set; }
        public AlreTor.BLL.TeamSide PlayerAccessTeamSide { get; private set; }
        public bool HasHomePlayerAccess { get; private set; }
        public bool HasAwayPlayerAccess { get; private set; }
        /// <summary>
        /// True when the last fetch matched PlayerAccessTeamId to either team; it raises no change
        /// notice of its own.
        /// </summary>
        public bool HasPlayerAccess
        {
            get { return HasHomePlayerAccess || HasAwayPlayerAccess; }
        }

        public static LivescoreViewModel CreateLivescoreReporter(int matchId, int poolId)
        {
            return new LivescoreViewModel("Livescoreindberetning", ReporterMode.Livescore, matchId, poolId);
        }

        public static LivescoreViewModel CreateMatchFactsReporter(int matchId, int poolId)
        {
            return new LivescoreViewModel("Kampfaktaindberetning", ReporterMode.Facts, matchId, poolId);
        }

        /// <summary>
        /// The object initializer runs after the constructor, so PlayerAccessTeamId is in place
        /// before any fetch but is not visible inside the constructor.
        /// </summary>
        public static LivescoreViewModel CreateMatchFactsReporter(int matchId, int poolId, int playerMatchFactTeamId)
        {
            return new LivescoreViewModel("Kampfaktaindberetning", ReporterMode.Facts, matchId, poolId)
            {
                PlayerAccessTeamId = playerMatchFactTeamId
            };
        }

        /// <summary>
        /// Stores the referee result that RefReportCanEdit and HasRefResult inspect.
        /// </summary>
        public static LivescoreViewModel CreatRefereeReporter(int matchId, int poolId, MatchRefereeResultDTO refereeResult)
        {
            return new LivescoreViewModel("Dommerindberetning", ReporterMode.Referee, matchId, poolId) { RefereeResult = refereeResult };
        }

        #region Observable Members
        /// <summary>
        /// Shared match state filled in place by FetchEvents. Code here writes both through the
        /// field and through the property, and neither writing the field nor changing members of
        /// the object raises an Info change notice.
        /// </summary>
        LiveMatchInfo info;
        public LiveMatchInfo Info
        {
            get { return info; }
            set { this.RaiseAndSetIfChanged(ref this.info, value); }
        }

        private string liveClockDisplay;
        public string LiveClockDisplay
        {
            get { return liveClockDisplay; }
            set { this.RaiseAndSetIfChanged(ref this.liveClockDisplay, value); }
        }

        /// <summary>
        /// After a fetch this points at the same list object as Info.LiveScoreEvents, so it holds
        /// the reversed order that FetchEvents produces.
        /// </summary>
        private List<LiveScoreEvent> livescoreEvents;
        public List<LiveScoreEvent> LivescoreEvents
        {
            get { return livescoreEvents; }
            set { this.RaiseAndSetIfChanged(ref this.livescoreEvents, value); }
        }

        /// <summary>
        /// Starts empty so a binding sees a list before CreateLiveScoreEventsMatchView replaces it.
        /// </summary>
        private List<LiveScoreEvent> livescoreEventsMatchView = new List<LiveScoreEvent>();
        public List<LiveScoreEvent> LivescoreEventsMatchView
        {
            get { return livescoreEventsMatchView; }
            set { this.RaiseAndSetIfChanged(ref this.livescoreEventsMatchView, value); }
        }

        /// <summary>
        /// Normally set by UpdateLivescoreState; a direct assignment from outside bypasses
        /// GetLivescoreState.
        /// </summary>
        private LivescoreStates livescoreState;
        public LivescoreStates LivescoreState
        {
            get { return livescoreState; }
            set { this.RaiseAndSetIfChanged(ref this.livescoreState, value); }
        }

        private string awayTeamName;
        public string AwayTeamName
        {
            get { return awayTeamName; }
            set { this.RaiseAndSetIfChanged(ref this.awayTeamName, value); }
        }

        private string homeTeamName;
        public string HomeTeamName
        {
            get { return homeTeamName; }
            set { this.RaiseAndSetIfChanged(ref this.homeTeamName, value); }
        }

        /// <summary>
        /// Nullable copies for the view; FetchEvents sets both from Info after every successful
        /// fetch.
        /// </summary>
        private int? awayResult;
        public int? AwayResult
        {
            get { return awayResult; }
            set { this.RaiseAndSetIfChanged(ref this.awayResult, value); }
        }

        private int? homeResult;
        public int? HomeResult
        {
            get { return homeResult; }
            set { this.RaiseAndSetIfChanged(ref this.homeResult, value); }
        }

        private bool localAwayResultValid;
        public bool LocalAwayResultValid
        {
            get { return localAwayResultValid; }
            set { this.RaiseAndSetIfChanged(ref this.localAwayResultValid, value); }
        }

        private bool localHomeResultValid;
        public bool LocalHomeResultValid
        {
            get { return localHomeResultValid; }
            set { this.RaiseAndSetIfChanged(ref this.localHomeResultValid, value); }
        }

        /// <summary>
        /// The event the form is editing. PutFact reads its ID to choose insert or update, and the
        /// write methods take its minute, type, persons and GUID.
        /// </summary>
        private LiveScoreEvent editingLiveScoreEvent;
        public LiveScoreEvent EditingLiveScoreEvent
        {
            get { return editingLiveScoreEvent; }
            set { this.RaiseAndSetIfChanged(ref editingLiveScoreEvent, value); }
        }

        private LiveScoreEvent editingLiveScoreEventOrg;
        public LiveScoreEvent EditingLiveScoreEventOrg
        {
            get { return editingLiveScoreEventOrg; }
            set { this.RaiseAndSetIfChanged(ref editingLiveScoreEventOrg, value); }
        }

        private bool isEditingLiveScoreEvent;
        public bool IsEditingLiveScoreEvent
        {
            get { return isEditingLiveScoreEvent; }
            set { this.RaiseAndSetIfChanged(ref this.isEditingLiveScoreEvent, value); }
        }

        private LiveScoreLocalStore editingLiveScoreLocalStoreEvent;

        private bool infoLoaded;
        public bool InfoLoaded
        {
            get { return infoLoaded; }
            set { this.RaiseAndSetIfChanged(ref this.infoLoaded, value); }
        }

        /// <summary>
        /// Besides being a form value, in referee mode it decides whether the grouped player lists
        /// offer the placeholder group.
        /// </summary>
        private MatchEventType matchFactsEventType;
        public MatchEventType MatchFactsEventType
        {
            get { return matchFactsEventType; }
            set { this.RaiseAndSetIfChanged(ref matchFactsEventType, value); }
        }

        private List<LiveMatchInfo.Event> matchFactsAvailableEventTypes;
        public List<LiveMatchInfo.Event> MatchFactsAvailableEventTypes
        {
            get { return matchFactsAvailableEventTypes; }
            set
            {
                // The incoming list is edited in place, so the caller's list loses the same
                // entries, and that same object is then stored.
                var list = value;

                // Filtering happens only once a match has been loaded; before that the list is
                // stored unchanged.
                if ((info != null) && (info.Match != null))
                {
                    LiveMatchInfo.Event eventType;

                    // During or after a penalty shootout the entries with IDs 1, 2, 3, 6 and 23
                    // are removed; in any other phase the entries with IDs 20, 21, 22 and 24 are
                    // removed. For example, [1, 2, 20, 24] outside a shootout becomes [1, 2].
                    // SingleOrDefault throws if an ID appears twice.
                    if (IsPenaltyShootout || IsPenaltyShootoutFinished)
                    {
                        eventType = list.SingleOrDefault(x => x.ID == 1);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 2);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 3);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 6);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 23);
                        if (eventType != null)
                            list.Remove(eventType);
                    }
                    else
                    {
                        eventType = list.SingleOrDefault(x => x.ID == 20);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 21);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 22);
                        if (eventType != null)
                            list.Remove(eventType);

                        eventType = list.SingleOrDefault(x => x.ID == 24);
                        if (eventType != null)
                            list.Remove(eventType);
                    }
                }

                // The comparison is by reference, so setting the same list object again after
                // filtering raises no change notice.
                this.RaiseAndSetIfChanged(ref matchFactsAvailableEventTypes, value);
            }
        }

        PersonDTO matchFactsPlayer1;
        public PersonDTO MatchFactsPlayer1
        {
            get { return matchFactsPlayer1; }
            set { this.RaiseAndSetIfChanged(ref matchFactsPlayer1, value); }
        }

        PersonDTO matchFactsPlayer2;
        public PersonDTO MatchFactsPlayer2
        {
            get { return matchFactsPlayer2; }
            set { this.RaiseAndSetIfChanged(ref matchFactsPlayer2, value); }
        }

        public int MatchFactsMinute
        {
            get { return matchFactsMinute; }
            set { this.RaiseAndSetIfChanged(ref matchFactsMinute, value); }
        }

        PlayerBookingMisconduct matchFactsRefereeBookingMisconduct;
        public PlayerBookingMisconduct MatchFactsRefereeBookingMisconduct
        {
            get { return matchFactsRefereeBookingMisconduct; }
            set { this.RaiseAndSetIfChanged(ref matchFactsRefereeBookingMisconduct, value); }
        }

        List<BookingSpecification> _refBookingSpecifications;
        public List<BookingSpecification> RefBookingSpecifications
        {
            get
            {
                return _refBookingSpecifications;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _refBookingSpecifications, value);
            }
        }
        public List<string> RefBookingMisconductsGroupHeaders { get; private set; }

        List<List<BookingSpecification>> _refBookingSpecificationsGrouped;
        public List<List<BookingSpecification>> RefBookingSpecificationsGrouped
        {
            get
            {
                return _refBookingSpecificationsGrouped;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _refBookingSpecificationsGrouped, value);
            }
        }

        /// <summary>
        /// Builds up to three groups for a picker: an optional single placeholder player, then
        /// starters, then substitutes, where either substitute flag puts a player in the last
        /// group. For example, outside referee mode, starter A and substitute keeper B give
        /// [[placeholder], [A], [B]]; in referee mode for a non-own-goal event the result is [[A],
        /// [B]]. The lists are rebuilt on every read, with no change notice.
        /// </summary>
        public List<List<MatchTeamCardDTO.Player>> StarterSubGroupedHomePlayers
        {
            get
            {
                // Any exception, such as a missing match or player list, makes the getter return
                // null instead of throwing into the binding.
                try
                {
                    var starters_and_subs = new List<List<MatchTeamCardDTO.Player>>();

                    // mht pkt 2.1 i spec 1.0.0.pdf må 'Ukendt spiller' vælges for egne mål for de er Non-team-events
                    if (!IsRefereeReporterMode || MatchFactsEventType == MatchEventType.LiveScore_OwnGoal)
                    {
                        starters_and_subs.Add(new List<MatchTeamCardDTO.Player>() { new MatchTeamCardDTO.Player() { PersonFirstName = "Ukendt spiller" } });
                    }

                    starters_and_subs.Add(new List<MatchTeamCardDTO.Player>(Info.Match.HomeTeamPlayers.Where(x => !x.IsSubstitue && !x.IsSubstituteKeeper)));
                    starters_and_subs.Add(new List<MatchTeamCardDTO.Player>(Info.Match.HomeTeamPlayers.Where(x => x.IsSubstitue || x.IsSubstituteKeeper)));

                    return starters_and_subs;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same grouping and placeholder rule as the home list, built from the away team's players.
        /// </summary>
        public List<List<MatchTeamCardDTO.Player>> StarterSubGroupedAwayPlayers
        {
            get
            {
                try
                {
                    var starters_and_subs = new List<List<MatchTeamCardDTO.Player>>();

                    // mht pkt 2.1 i spec 1.0.0.pdf må 'Ukendt spiller' vælges for egne mål for de er Non-team-events
                    if (!IsRefereeReporterMode || MatchFactsEventType == MatchEventType.LiveScore_OwnGoal)
                    {
                        starters_and_subs.Add(new List<MatchTeamCardDTO.Player>() { new MatchTeamCardDTO.Player() { ID = 0, PersonFirstName = "Ukendt spiller" } });
                    }

                    starters_and_subs.Add(new List<MatchTeamCardDTO.Player>(Info.Match.AwayTeamPlayers.Where(x => !x.IsSubstitue && !x.IsSubstituteKeeper)));
                    starters_and_subs.Add(new List<MatchTeamCardDTO.Player>(Info.Match.AwayTeamPlayers.Where(x => x.IsSubstitue || x.IsSubstituteKeeper)));

                    return starters_and_subs;
                }
                catch
                {
                    return null;
                }
            }
        }

        private bool refReportApproveConfirmed;
        /// <summary>
        /// Set by ConfirmApproveRefReportImpl from the approval check or the user's dialog answer.
        /// </summary>
        public bool RefReportApproveConfirmed
        {
            get { return refReportApproveConfirmed; }
            set { this.RaiseAndSetIfChanged(ref this.refReportApproveConfirmed, value); }
        }

        private bool refReportApproveComplete;
        /// <summary>
        /// Set by ApproveRefReportCommandImpl once the result dialog has been closed.
        /// </summary>
        public bool RefReportApproveComplete
        {
            get { return refReportApproveComplete; }
            set { this.RaiseAndSetIfChanged(ref this.refReportApproveComplete, value); }
        }

        private bool refReportApproveConfirmedFinal;
        public bool RefReportApproveConfirmedFinal
        {
            get { return refReportApproveConfirmedFinal; }
            set { this.RaiseAndSetIfChanged(ref this.refReportApproveConfirmedFinal, value); }
        }

        private bool hasPenaltyAfterDraw;
        public bool HasPenaltyAfterDraw
        {
            get { return hasPenaltyAfterDraw; }
            set { this.RaiseAndSetIfChanged(ref this.hasPenaltyAfterDraw, value); }
        }

        public bool HasShownRefReportApproveReminder { get; set; }


        #endregion

        #region Local store

        /// <summary>
        /// Every record in the local store, across all matches.
        /// </summary>
        public List<LiveScoreLocalStore> GetAllLocal()
        {
            return LiveScoreLocalStore.GetAll();
        }

        /// <summary>
        /// Passing true limits the records to this view model's match id.
        /// </summary>
        public List<LiveScoreLocalStore> GetAllLocal(bool currentMatch)
        {
            if (currentMatch)
            {
                return LiveScoreLocalStore.GetAll(matchId);
            }
            else
            {
                return GetAllLocal();
            }
        }

        /// <summary>
        /// Looks up one local record by GUID, optionally restricted to the current match.
        /// </summary>
        public LiveScoreLocalStore GetLocalWithGuid(string guid, bool currentMatch)
        {
            if (currentMatch)
            {
                return LiveScoreLocalStore.GetWithGuid(guid, matchId);
            }
            else
            {
                return LiveScoreLocalStore.GetWithGuid(guid);
            }
        }
        #endregion

        #region Fetch
        void UpdateLivescoreState()
        {
            LivescoreState = GetLivescoreState();
        }

        /// <summary>
        /// The first test that matches wins. Each property reads the local store or Info again, so
        /// while reporting one call can query the store several times. Worked case: a cup match
        /// whose last event is a second-half finish at 1-1 makes IsMatchFinished false because the
        /// score is tied. That event is neither an interruption nor a pause type, so the state is
        /// Running.
        /// </summary>
        LivescoreStates GetLivescoreState()
        {
            if (IsMatchEmpty)
                return LivescoreStates.Empty;
            if (IsMatchFinished)
                return LivescoreStates.Finished;
            if (IsMatchInterrupted)
                return LivescoreStates.Interrupted;
            if (IsMatchPaused)
                return LivescoreStates.Paused;
            return LivescoreStates.Running;
        }

        /// <summary>
        /// Picks the event category from the reporter mode. Only the facts path awaits the fetch
        /// and then calls complete, so in the other modes complete is never invoked.
        /// </summary>
        public void FetchEvents(Action complete = null)
        {
            switch (reporterMode)
            {
                case ReporterMode.Livescore:
                    FetchLiveScoreEvents();
                    break;

                case ReporterMode.Facts:
                    FetchFatchEvents(complete);
                    break;

                case ReporterMode.Referee:
                    FetchRefereeEvents();
                    break;

                default:
                    FetchtAllEvents();
                    break;
            }
        }

        /// <summary>
        /// Asks for every category without the match data. Like the live score and referee
        /// variants, it starts the fetch without awaiting it and returns before any data has
        /// arrived.
        /// </summary>
        public void FetchtAllEvents()
        {
            FetchEvents(MatchEventCategory.Undefined, false);
        }

        public void FetchLiveScoreEvents()
        {
            FetchEvents(MatchEventCategory.LiveScore, false);
        }

        /// <summary>
        /// Being async void, it cannot be awaited by callers. complete runs only after the fetch
        /// and all Info updates have finished, and an exception from the fetch skips it.
        /// </summary>
        public async void FetchFatchEvents(Action complete)
        {
            await FetchEvents(MatchEventCategory.Facts, true);
            complete?.Invoke();
        }

        /// <summary>
        /// Facts and referee fetches also ask for the match data (includeMatch true).
        /// </summary>
        public void FetchRefereeEvents()
        {
            FetchEvents(MatchEventCategory.Referee, true);
        }

        
        /// <summary>
        /// Gets the whole match state in one call and fans it out: events, results, team names,
        /// man-of-the-match, player numbers and finally the access flags. IsBusy covers only the
        /// service call. A null response leaves every property untouched and queues an alert and a
        /// log line instead.
        /// </summary>
        private async Task<Unit> FetchEvents(MatchEventCategory type, bool includeMatch)
        {
            var facts = reporterMode == ReporterMode.Facts;
            var referee = reporterMode == ReporterMode.Referee;

            IsBusy = true;
            var res = await ServiceAPI.LiveScore.GetLiveScoreAndComment(matchId, poolId, userId, type, 0, 0, personId, includeMatch);
            IsBusy = false;

            if (res != null)
            {
                // Facts and referee modes take the event list exactly as returned and leave
                // SocialEvents as it was. Live score mode drops events carrying the fixed GUID
                // value from both lists and reverses the social list.
                if (facts || referee)
                {
                    info.LiveScoreEvents = res.LiveScoreEvents;
                }
                else
                {
                    Info.LiveScoreEvents = res.LiveScoreEvents.Where(evt => evt.GUID != "00000000-0000-0000-0000-000000000000").ToList();
                    Info.SocialEvents = res.SocialEvents.Where(evt => evt.GUID != "00000000-0000-0000-0000-000000000000").ToList();
                    Info.SocialEvents.Reverse();
                }

                // IsLivescore becomes true if any event has IsLiveScore set. The list is then
                // reversed in place, so Info.LiveScoreEvents, LivescoreEvents and every Last()
                // check below see the reverse of the service order. A null or empty list skips
                // both steps.
                if (Info.LiveScoreEvents.NotNullAndAny())
                {
                    Info.IsLivescore = Info.LiveScoreEvents.Exists(x => x.IsLiveScore);
                    Info.LiveScoreEvents.Reverse();
                }

                Info.MatchMinutes = res.MatchMinutes;
                Info.MatchExtraMinutes = res.MatchExtraMinutes;

                Info.HomeResult = res.HomeResult;
                Info.AwayResult = res.AwayResult;

                info.Match = res.Match;
                info.Events = res.Events;

                HomeResult = Info.HomeResult;
                AwayResult = Info.AwayResult;

                HomeTeamName = Info.Match.HomeTeam;
                AwayTeamName = Info.Match.AwayTeam;

                Info.HomeTeamMOM = res.HomeTeamMOM;
                Info.AwayTeamMOM = res.AwayTeamMOM;

                // Must run after Match and Events are assigned, because it looks up players and
                // event definitions in them.
                SetLiveScoreEventPlayerProperties();

                // Assigned after the player numbers are filled in, so a view bound to this list
                // sees completed events.
                LivescoreEvents = Info.LiveScoreEvents;

                // Example: with home team id 12 and away team id 34, a PlayerAccessTeamId of 34
                // gives side Away and sets only HasAwayPlayerAccess. A value matching neither id
                // gives side None and clears both flags.
                if (PlayerAccessTeamId == Info.Match.HomeTeamId.ToInt())
                {
                    PlayerAccessTeamSide = AlreTor.BLL.TeamSide.Home;
                    HasHomePlayerAccess = true;
                }
                else if (PlayerAccessTeamId == Info.Match.AwayTeamId.ToInt())
                {
                    PlayerAccessTeamSide = AlreTor.BLL.TeamSide.Away;
                    HasAwayPlayerAccess = true;
                }
                else
                {
                    PlayerAccessTeamSide = AlreTor.BLL.TeamSide.None;
                    HasHomePlayerAccess = HasAwayPlayerAccess = false;
                }

                // Flipped once, on the first successful fetch, and never reset here.
                if (!InfoLoaded)
                    InfoLoaded = true;
            }
            else
            {
                QueueAlertMessage("");
                SSLogger.Log("Error calling GetLiveScoreAndComment");
            }
            // The Unit result carries no data; all of the work is in the side effects above.
            return default;
        }
        #endregion

        /// <summary>
        /// Builds a display list from a copy, so Info.LiveScoreEvents keeps its order. Reversing
        /// the copy restores the service order. A marker with ID -2 and the reporting person goes
        /// at the end, one with ID -3 goes first when the match is finished, and one with ID -1 is
        /// then put in front of everything. Example: service order [a, b], held in Info as [b, a],
        /// gives [-1, -3, a, b, -2] when finished and [-1, a, b, -2] otherwise. With no events the
        /// view list is left as it was.
        /// </summary>
        void CreateLiveScoreEventsMatchView()
        {
            if (Info.LiveScoreEvents.NotNullAndAny())
            {
                var events = new List<LiveScoreEvent>(Info.LiveScoreEvents);

                events.Reverse();
                events.Add(new LiveScoreEvent() { ID = -2, Reporter = Info.Person });

                if (IsMatchFinished)
                    events.Insert(0, new LiveScoreEvent() { ID = -3, Reporter = Info.Person });


                events.Insert(0, new LiveScoreEvent() { ID = -1 });
                LivescoreEventsMatchView = events;
            }
        }


        /// <summary>
        /// Marked obsolete with the error flag set, so any call to it is a compile error.
        /// </summary>
        [Obsolete("Cannot be used used since Match is not included in service output when Type=3", true)]
        void ValidateMatchFactsScores()
        {
            int home;
            int away;

            ReadLocalScores(out home, out away);

            LocalHomeResultValid = home == info.HomeResult;
            LocalAwayResultValid = away == info.AwayResult;
        }

        /// <summary>
        /// Counts this match's local goal, penalty and own goal records per team by the TeamId
        /// stored on each record, so an own goal counts for whichever team id was saved with it.
        /// Records whose team id matches neither team are skipped. Example: a home goal, a home
        /// penalty and an own goal stored with the away id give home 2, away 1. Needs Info.Match to
        /// be loaded.
        /// </summary>
        public void ReadLocalScores(out int home, out int away)
        {
            var localScores = GetAllLocal(true);

            home = 0;
            away = 0;

            foreach (var l in localScores)
            {
                if (l.EventType == (Int32)MatchEventType.LiveScore_Goal || l.EventType == (Int32)MatchEventType.LiveScore_Penalty || l.EventType == (Int32)MatchEventType.LiveScore_OwnGoal)
                {
                    if (l.TeamId == Info.Match.HomeTeamId.ToInt())
                    {
                        home += 1;
                    }
                    else if (l.TeamId == Info.Match.AwayTeamId.ToInt())
                    {
                        away += 1;
                    }
                }
            }
        }

        /// <summary>
        /// Editability comes only from the event's IsEditable flag. The message is always filled
        /// with the localized text whatever the result, and creatorName is always empty.
        /// </summary>
        public void CheckEventEditability(LiveScoreEvent livescoreEvent, out bool editable, out string notEditableMessage, out string creatorName)
        {
            editable = livescoreEvent.IsEditable;
            notEditableMessage = TXT.Get("livescore_event_not_editable");
            creatorName = string.Empty;
        }

        /// <summary>
        /// Runs the synchronous store read on the thread pool so the calling thread is not blocked
        /// while it loads.
        /// </summary>
        async Task<List<LiveScoreLocalStore>> ReadAll()
        {
            return await Task.Run(() => LiveScoreLocalStore.GetAll());
        }

        /// <summary>
        /// Adds shirt numbers and a home or away flag to each event. Events whose type definition
        /// is marked non-team are skipped, while events with no matching definition are still
        /// handled. An own goal is flagged for the side opposite its TeamId, so its person is
        /// looked up among the other team's players. Example: an own goal with the home TeamId
        /// gives IsHomeTeamPlayer false and IsAwayTeamPlayer true, and the number comes from the
        /// away list.
        /// </summary>
        void SetLiveScoreEventPlayerProperties()
        {
            try
            {
                if (Info.LiveScoreEvents.NotNullAndAny())
                {
                    foreach (var e in Info.LiveScoreEvents)
                    {
                        // SingleOrDefault throws if two definitions share an ID; the outer catch
                        // then logs the error and the remaining events are not processed.
                        var evnt = Info.Events.SingleOrDefault(x => x.ID == (int)e.Type);

                        if (evnt == null || evnt.IsTeamEvent)
                        {
                            MatchTeamCardDTO.Player player = null;
                            MatchTeamCardDTO.Player player2 = null;

                            // If TeamId matches neither team, both flags keep whatever values the
                            // event already had.
                            if (e.TeamId == Info.Match.HomeTeamId.ToInt())
                            {
                                e.IsHomeTeamPlayer = e.Type != MatchEventType.LiveScore_OwnGoal;
                                e.IsAwayTeamPlayer = !e.IsHomeTeamPlayer;
                            }
                            else if (e.TeamId == Info.Match.AwayTeamId.ToInt())
                            {
                                e.IsAwayTeamPlayer = e.Type != MatchEventType.LiveScore_OwnGoal;
                                e.IsHomeTeamPlayer = !e.IsAwayTeamPlayer;
                            }

                            if (e.IsHomeTeamPlayer)
                            {
                                // Each lookup has its own catch, so a missing person, no matching
                                // player or a duplicate PersonID only leaves that one number
                                // unchanged. The second person is tried independently of the
                                // first.
                                try
                                {
                                    player = Info.Match.HomeTeamPlayers.SingleOrDefault(p => p.PersonID == e.Person.ID);
                                    
                                    e.PersonPlayerNumber = player.Number;
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    player2 = Info.Match.HomeTeamPlayers.SingleOrDefault(p => p.PersonID == e.Person2.ID);
                                    
                                    e.Person2PlayerNumber = player2.Number;
                                }
                                catch (Exception)
                                {
                                }
                            }
                            else if (e.IsAwayTeamPlayer)
                            {
                                try
                                {
                                    player = Info.Match.AwayTeamPlayers.SingleOrDefault(p => p.PersonID == e.Person.ID);
                                    
                                    e.PersonPlayerNumber = player.Number;
                                }
                                catch (Exception)
                                {
                                }

                                try
                                {
                                    player2 = Info.Match.AwayTeamPlayers.SingleOrDefault(p => p.PersonID == e.Person2.ID);
                                    
                                    e.Person2PlayerNumber = player2.Number;
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error setting livescore event player flags: {0}", ex.Message);
            }
        }

        #region Livescore facts

        /// <summary>
        /// An ID of 0 means the event is not stored yet, so it is inserted; any other ID is
        /// updated. A null editing event or any other exception is written to the console and not
        /// passed on.
        /// </summary>
        public void PutFact(bool isPersonOfficial = false)
        {
            try
            {
                if (EditingLiveScoreEvent.ID == 0)
                {
                    InsertFact(isPersonOfficial);
                }
                else
                {
                    UpdateFact();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Subscribes to the data object's completion and failure events before starting the
        /// insert, reacts to the first one that arrives and then disposes the subscription, so each
        /// call handles exactly one result. On success IsBusy stays set until the refetch clears
        /// it.
        /// </summary>
        void InsertFact(bool isPersonOfficial = false)
        {
            IsBusy = true;

            var dto = new MatchFactDTO();
            IDisposable subscription = null;
            subscription = Observable   
                        .Merge(
                            Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"),
                            Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure")
                        )
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe(async (result) =>
                        {
                            switch (result.EventArgs.EventName)
                            {
                                case "OnComplete":
                                    // A negative DBReturn value is treated as a refusal: the busy
                                    // flag is cleared and the returned message is shown. Zero or
                                    // above triggers a refetch that brings the new event in.
                                    if (dto.DBReturn.Value < 0)
                                    {
                                        IsBusy = false;

                                        // On iOS the alert waits 500 ms after the busy flag
                                        // clears.
                                        if (AlreTor.BLL.Global.AppPlatform.IsIOS())
                                            await Task.Delay(500);

                                        RxInteraction.Command.ShowAlertDialog(dto.DBReturn.Message, TXT.Get("info"), TXT.Get("ok"));
                                    }
                                    else
                                    {
                                        FetchEvents();
                                    }
                                    break;

                                case "OnFailure":
                                    Console.WriteLine(":-(");
                                    IsBusy = false;
                                    break;
                            }

                            // Disposing here ends the subscription after the first event. The
                            // variable is already assigned, because Subscribe returns before
                            // Insert is called below.
                            subscription.Dispose();

                        });


            int teamId;
            // Any side other than Home, None included, sends the away team id.
            teamId = (MatchFactsTeamSide == AlreTor.BLL.TeamSide.Home ? Info.Match.HomeTeamId.ToInt() : Info.Match.AwayTeamId.ToInt());

            // Zero is sent when no misconduct has been chosen.
            var bookingMatchconduct = 0;
            if(MatchFactsRefereeBookingMisconduct != null)
                bookingMatchconduct = MatchFactsRefereeBookingMisconduct.Id;

            // The lambda calls Insert with the editing event's fields. Null persons go out as id
            // 0, and the NullOrEmpty result of the current LivescoreEvents list is passed as a
            // flag.
            EditingLiveScoreEvent.With(x =>
                dto.Insert(
                    matchId,
                    poolId,
                    x.Minute,
                    (Int32)x.Type,
                    x.Person == null ? 0 : x.Person.ID,
                    x.Person2 == null ? 0 : x.Person2.ID,
                    teamId,
                    userId,
                    deviceId,
                    LivescoreEvents.NullOrEmpty(),
                    x.GUID,
                    IsRefereeReporterMode,
                    bookingMatchconduct,
                    isPersonOfficial,
                    x.UnknownPerson2
                )
            );
        }

        /// <summary>
        /// Same one-shot pattern as InsertFact, but it sends only the event's ID and editable
        /// fields, without match, pool or team. Any completion refetches without checking a
        /// DBReturn value.
        /// </summary>
        void UpdateFact()
        {
            IsBusy = true;

            var dto = new MatchFactDTO();
            IDisposable subscription = null;
            subscription = Observable
                        .Merge(
                            Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"),
                            Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure")
                        )
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe((result) =>
                        {
                            switch (result.EventArgs.EventName)
                            {
                                case "OnComplete":
                                    Console.WriteLine(":-)");
                                    FetchEvents();
                                    break;

                                case "OnFailure":
                                    Console.WriteLine(":-(");
                                    IsBusy = false;
                                    break;
                            }

                            subscription.Dispose();

                        });

            var bookingMatchconduct = 0;
            if (MatchFactsRefereeBookingMisconduct != null)
                bookingMatchconduct = MatchFactsRefereeBookingMisconduct.Id;

            EditingLiveScoreEvent.With(x =>
                dto.Update(
                    x.ID,
                    x.Minute,
                    (Int32)x.Type,
                    x.Person == null ? 0 : x.Person.ID,
                    x.Person2 == null ? 0 : x.Person2.ID,
                    userId,
                    deviceId,
                    IsRefereeReporterMode,
                    bookingMatchconduct,
                    x.UnknownPerson2
                )
            );
        }

        /// <summary>
        /// Same one-shot event pattern. On completion it refetches and hands onComplete to
        /// FetchEvents, which calls it only in facts mode; on failure it calls onFailure if one is
        /// given. IsBusy is not set here.
        /// </summary>
        public void DeleteFact(LiveScoreEvent lse, Action onComplete, Action onFailure)
        {
            var dto = new MatchFactDTO();
            IDisposable subscription = null;
            subscription = Observable
                        .Merge(
                            Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"),
                            Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure")
                        )
                        .ObserveOn(SynchronizationContext.Current)
                        .Subscribe((result) =>
                        {
                            switch (result.EventArgs.EventName)
                            {
                                case "OnComplete":
                                    FetchEvents(onComplete);
                                    break;

                                case "OnFailure":
                                    if(onFailure != null)
                                        onFailure();
                                    break;
                            }

                            subscription.Dispose();

                        });

            // The last argument compares references (both sides cast to object) to tell whether
            // lse is the final element of LivescoreEvents. After a fetch that element is the first
            // event in service order.
            dto.Delete(lse.ID, matchId, poolId, userId, (object)lse == (object)LivescoreEvents.Last());
        }

        #endregion Livescore facts


        async Task<object> AddEventImpl(AlreTor.BLL.TeamSide teamSide)
        {
            Console.WriteLine(teamSide);

            return null;
        }

        /// <summary>
        /// Does nothing when there are no events. Unless omitFishedEventCheck is set, it looks for
        /// a second-half finish or an extra-time second-half finish. If neither exists, it asks
        /// whether to approve anyway, sets RefReportApproveConfirmed from the answer and returns at
        /// once.
        /// </summary>
        async Task<object> ConfirmApproveRefReportImpl(bool omitFishedEventCheck = false)
        {
            if (LivescoreEvents.NullOrEmpty())
                return null;

            if (omitFishedEventCheck)
            {
                RefReportApproveConfirmed = true;
            }
            else
            {
                if (!new List<LiveScoreEvent>(LivescoreEvents).Exists(x => x.Type == MatchEventType.LiveScore_SecondHalfFinish || x.Type == MatchEventType.LiveScore_ExtraTime_SecondHalfFinish))
                {

                    // The dialog names the missing event by the server's name for the second-half
                    // finish type, falling back to the fixed text when Info has no such
                    // definition.
                    string evName = "Kamp slut";
                    if (Info != null && Info.Events.NotNullAndAny())
                    {
                        var evnt = Info.Events.SingleOrDefault(y => y.ID == (int)MatchEventType.LiveScore_SecondHalfFinish);
                        if (evnt != null)
                        {
                            evName = evnt.Name;
                        }
                    }

                    var recovery = await RxInteraction.Command.AwaitConfirmationDialog($"Der mangler en '{evName}' hændelse på kampen. Vil du godkende uden denne?", TXT.Get("ref_report_approve"), RxInteraction.Command.ApproveOption(), RxInteraction.Command.CancelOption());
                    // Only the Approve option confirms; cancelling or any other result leaves the
                    // flag false.
                    RefReportApproveConfirmed = (recovery == RxInteraction.Command.RecoveryOption.Approve);
                    return null;
                }
                else
                {
                    RefReportApproveConfirmed = true;
                }
            }

            RefReportApproveConfirmed = false;


            return null;
        }

        /// <summary>
        /// Posts the referee's final scores to the named service. Match, pool and user are always
        /// sent, and each score is added only when it has a value, so a null score is left out
        /// rather than sent as zero. Example: an ordinary-time 2-1 with no extra time or penalties
        /// sends five items.
        /// </summary>
        async Task<bool> ApproveRefReportCommandImpl(RefereeMatchReportApproveModel args)
        {
            var service = new ServiceProxy<string>("InsertRefMatchReportTALTENEX");
            // Sets the proxy's Timeout property to 120 before posting.
            service.Timeout = 120;

            var payload = new PostPayload();
            payload.AddItem("Match", args.Match);
            payload.AddItem("Pool", args.Pool);
            payload.AddItem("User", args.User);

            if (args.OrdinaryHomeScore.HasValue) payload.AddItem("OrdinaryHomeScore", args.OrdinaryHomeScore.Value);
            if (args.OrdinaryAwayScore.HasValue) payload.AddItem("OrdinaryAwayScore", args.OrdinaryAwayScore.Value);
            if (args.ExtraTimeHomeScore.HasValue) payload.AddItem("ExtraTimeHomeScore", args.ExtraTimeHomeScore.Value);
            if (args.ExtraTimeAwayScore.HasValue) payload.AddItem("ExtraTimeAwayScore", args.ExtraTimeAwayScore.Value);
            if (args.PenaltyHomeScore.HasValue) payload.AddItem("PenaltyHomeScore", args.PenaltyHomeScore.Value);
            if (args.PenaltyAwayScore.HasValue) payload.AddItem("PenaltyAwayScore", args.PenaltyAwayScore.Value);

            IsBusy = true;

            string json = await service.Post(payload);

            IsBusy = false;

            System.Console.WriteLine(json);

            // The raw response is parsed into a DBReturnDTO. Its message is shown if present;
            // otherwise a fixed success or failure text is chosen by IsSuccess.
            var dbr = new DBReturnDTO(json);

            await RxInteraction.Command.AwaitAlertDialog(dbr.Message ?? (dbr.IsSuccess ? "Indberetning fuldført!" : "Indberetning mislykkedes!"), TXT.Get("info"), TXT.Get("ok"));
            // Set after the user closes the dialog, whether or not the post succeeded; the return
            // value carries the success flag.
            RefReportApproveComplete = true;
            IsBusy = false;

            return dbr.IsSuccess;
        }

        /// <summary>
        /// Editing is allowed when there is no result, its ID is 0 or less, or its status text has
        /// no visible characters. Otherwise the status text is shown in an alert and false is
        /// returned. Example: ID 5 with a status text present blocks editing.
        /// </summary>
        public bool RefReportCanEdit()
        {
            bool result = RefereeResult == null || RefereeResult.ID <= 0 || !RefereeResult.StatusText.HasVisibleCharacters();

            if (!result)
            {
                RxInteraction.Command.ShowAlertDialog(RefereeResult.StatusText, TXT.Get("info"), TXT.Get("ok"));
            }

            return result;
        }

        /// <summary>
        /// The exact negation of the RefReportCanEdit test, without the alert.
        /// </summary>
        public bool HasRefResult => RefereeResult != null && RefereeResult.ID > 0 && RefereeResult.StatusText.HasVisibleCharacters();

        /// <summary>
        /// Also decides whether inserts and updates send the referee flag and whether the grouped
        /// player lists include the placeholder group.
        /// </summary>
        public bool IsRefereeReporterMode => reporterMode == ReporterMode.Referee;

        /// <summary>
        /// True only once a first-half start exists and the last event is not one of seven stop
        /// types: first-half, second-half, ordinary or either extra-time half finish, interruption
        /// start or auto stop. An empty list, or one without a first-half start, counts as not
        /// playing. While reporting it reads this match's local store, otherwise the fetched
        /// events.
        /// </summary>
        public bool IsMatchPlaying
        {
            get
            {
                if (IsReporting)
                {
                    var localScores = LiveScoreLocalStore.GetAll(matchId);
                    if (localScores.NotNullAndAny())
                    {
                        if (localScores.Find(lst => lst.EventType == (Int32)MatchEventType.LiveScore_FirstHalfStart) != null)
                        {
                            if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_FirstHalfFinish)
                                return false;
                            else if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_SecondHalfFinish)
                                return false;
                            else if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_OrdinaryMatchFinish)
                                return false;
                            else if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_ExtraTime_FirstHalfFinish)
                                return false;
                            else if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_ExtraTime_SecondHalfFinish)
                                return false;
                            else if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_MatchInterruptionStart)
                                return false;
                            else if (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_MatchAutoStopped)
                                return false;
                            else
                                return true;
                        }
                    }
                }
                else
                {
                    if (Info.LiveScoreEvents.NotNullAndAny())
                    {

                        if (Info.LiveScoreEvents.Find(lse => lse.Type == MatchEventType.LiveScore_FirstHalfStart) != null)
                        {
                            if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_FirstHalfFinish)
                                return false;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_SecondHalfFinish)
                                return false;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_OrdinaryMatchFinish)
                                return false;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_ExtraTime_FirstHalfFinish)
                                return false;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_ExtraTime_SecondHalfFinish)
                                return false;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_MatchInterruptionStart)
                                return false;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_MatchAutoStopped)
                                return false;
                            else
                                return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Looks only at the last event. Cup matches finish on auto stop, on an extra-time
        /// second-half finish, or on a second-half finish when the score is not tied; other matches
        /// finish on auto stop or a second-half finish. Example: a cup match ending its second half
        /// at 2-1 is finished, at 1-1 it is not. Both branches read Info.Match.CupTournament, so a
        /// match must be loaded.
        /// </summary>
        public bool IsMatchFinished
        {
            get
            {
                if (IsReporting)
                {
                    var localLiveScores = LiveScoreLocalStore.GetAll(matchId);
                    if (Info.Match.CupTournament)
                    {
                        if (localLiveScores.NotNullAndAny())
                        {
                            var localEvent = localLiveScores.Last();

                            if (localEvent.EventType == (Int32)MatchEventType.LiveScore_MatchAutoStopped)
                                return true;
                            else if (localEvent.EventType == (Int32)MatchEventType.LiveScore_SecondHalfFinish && !IsMatchTied)
                                return true;
                            else if (localEvent.EventType == (Int32)MatchEventType.LiveScore_ExtraTime_SecondHalfFinish)
                                return true;
                        }

                    }
                    else
                    {
                        if (localLiveScores.NotNullAndAny())
                        {
                            var localEvent = localLiveScores.Last();
                            if (localEvent.EventType == (Int32)MatchEventType.LiveScore_MatchAutoStopped)
                                return true;
                            else if (localEvent.EventType == (Int32)MatchEventType.LiveScore_SecondHalfFinish)
                                return true;
                        }
                    }

                }
                else
                {
                    if (Info.Match.CupTournament)
                    {
                        if (Info.LiveScoreEvents.NotNullAndAny())
                        {
                            var lse = Info.LiveScoreEvents.Last();

                            if (lse.Type == MatchEventType.LiveScore_MatchAutoStopped)
                                return true;
                            else if (lse.Type == MatchEventType.LiveScore_SecondHalfFinish && !IsMatchTied)
                                return true;
                            else if (lse.Type == MatchEventType.LiveScore_ExtraTime_SecondHalfFinish)
                                return true;
                        }
                    }
                    else
                    {
                        if (Info.LiveScoreEvents.NotNullAndAny())
                        {
                            if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_MatchAutoStopped)
                                return true;
                            else if (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_SecondHalfFinish)
                                return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Paused means the last event is a first-half finish, an extra-time first-half finish or
        /// an ordinary match finish.
        /// </summary>
        public bool IsMatchPaused
        {
            get
            {
                if (IsReporting)
                {
                    var localScores = LiveScoreLocalStore.GetAll(matchId);
                    if (localScores.NotNullAndAny() && (localScores.Last().EventType == (Int32)MatchEventType.LiveScore_FirstHalfFinish || localScores.Last().EventType == (Int32)MatchEventType.LiveScore_ExtraTime_FirstHalfFinish || localScores.Last().EventType == (Int32)MatchEventType.LiveScore_OrdinaryMatchFinish))
                        return true;
                }
                else
                {
                    if (Info.LiveScoreEvents.NotNullAndAny() && (Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_FirstHalfFinish || Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_ExtraTime_FirstHalfFinish || Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_OrdinaryMatchFinish))
                        return true;
                }


                return false;
            }
        }

        /// <summary>
        /// Interrupted only while the last event is an interruption start; any later event ends the
        /// state.
        /// </summary>
        public bool IsMatchInterrupted
        {
            get
            {
                if (IsReporting)
                {
                    var localScores = LiveScoreLocalStore.GetAll(matchId);
                    if (localScores.NotNullAndAny() && localScores.Last().EventType == (Int32)MatchEventType.LiveScore_MatchInterruptionStart)
                        return true;
                }
                else
                {
                    if (Info.LiveScoreEvents.NotNullAndAny() && Info.LiveScoreEvents.Last().Type == MatchEventType.LiveScore_MatchInterruptionStart)
                        return true;
                }


                return false;
            }
        }

        /// <summary>
        /// Empty when the chosen source has no events; while reporting, every read queries the
        /// local store.
        /// </summary>
        public bool IsMatchEmpty
        {
            get
            {
                if (IsReporting)
                {
                    return LiveScoreLocalStore.GetAll(matchId).NullOrEmpty();
                }
                else
                {
                    return Info.LiveScoreEvents.NullOrEmpty();
                }
            }
        }

        /// <summary>
        /// While reporting, compares the local goal counts from ReadLocalScores; otherwise compares
        /// the service results held in Info. Example: two local goal records for each team count as
        /// tied, whatever Info holds.
        /// </summary>
        public bool IsMatchTied
        {
            get
            {
                int home, away;

                if (IsReporting)
                {
                    ReadLocalScores(out home, out away);
                }
                else
                {
                    home = Info.HomeResult;
                    away = Info.AwayResult;
                }

                return (home == away);
            }
        }

        /// <summary>
        /// Returns false once the match counts as finished. In a cup match, any extra-time
        /// second-half finish in the list is enough; otherwise a shootout start without a shootout
        /// finish is needed. Example: non-cup events with a shootout start give true, and adding a
        /// shootout finish makes it false.
        /// </summary>
        public bool IsPenaltyShootout
        {
            get
            {
                if (IsMatchFinished)
                    return false;

                bool ets2nd = false, pfinish = false;

                if (IsReporting)
                {
                    var localScores = LiveScoreLocalStore.GetAll(matchId);
                    if (localScores.NotNullAndAny())
                    {
                        ets2nd = localScores.Exists(e => e.EventType == (Int32)MatchEventType.LiveScore_ExtraTime_SecondHalfFinish);

                        if (Info.Match.CupTournament && ets2nd) return true;

                        var pstart = localScores.Exists(e => e.EventType == (Int32)MatchEventType.LiveScore_PenaltyShootoutStart);

                        pfinish = localScores.Exists(e => e.EventType == (Int32)MatchEventType.LiveScore_PenaltyShootoutFinish);

                        if (pstart && !pfinish) return true;
                    }
                }
                else
                {
                    if (Info.LiveScoreEvents.NotNullAndAny())
                    {
                        ets2nd = Info.LiveScoreEvents.Exists(e => e.Type == MatchEventType.LiveScore_ExtraTime_SecondHalfFinish);

                        if (Info.Match.CupTournament && ets2nd) return true;

                        var pstart = Info.LiveScoreEvents.Exists(e => e.Type == MatchEventType.LiveScore_PenaltyShootoutStart);
                        
                        pfinish = Info.LiveScoreEvents.Exists(e => e.Type == MatchEventType.LiveScore_PenaltyShootoutFinish);

                        if (pstart && !pfinish) return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// True once any shootout finish exists in the chosen source, wherever it sits in the list;
        /// a null or empty source gives false.
        /// </summary>
        public bool IsPenaltyShootoutFinished
        {
            get
            {
                if (IsReporting)
                {
                    var localScores = LiveScoreLocalStore.GetAll(matchId);
                    if (localScores.NotNullAndAny())
                    {
                        return localScores.Exists(x => x.EventType == (Int32)MatchEventType.LiveScore_PenaltyShootoutFinish);
                    }
                }
                else
                {
                    if (Info.LiveScoreEvents.NotNullAndAny())
                    {
                        return Info.LiveScoreEvents.Exists(x => x.Type == MatchEventType.LiveScore_PenaltyShootoutFinish);
                    }
                }

                return false;
            }
        }

    }
}
