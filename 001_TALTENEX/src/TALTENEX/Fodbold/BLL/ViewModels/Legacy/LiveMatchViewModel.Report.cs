/*
 * Drives live score reporting for one match: milestone events (halves, extra time, interruptions,
 * penalty shootout) and goals go into LiveScoreLocalStore. The match state, the next allowed
 * milestone and the running clock are not kept in fields; each is worked out on demand from the
 * ordered milestone history. A reporter with full access reads that history from the local store,
 * and everyone else reads the server events loaded by GetInfo or GetEvents. GetInfo must run
 * first: it fills Info, sets the access level and, for full access, starts the one-second clock
 * timer and sends unsynced events. Server calls go through Run, and local records are changed or
 * deleted only after the server confirms, except for events never sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.LiveMatch;

namespace TALTENEX.Fodbold.BLL.ViewModels.Legacy
{
    /// <summary>
    /// The live score reporter of one match: events are written to the local store first
    /// (LiveScoreLocalStore) and then sent to the server; the state and the clock follow the
    /// latest milestone event.
    /// </summary>
    public partial class LiveMatchViewModel
    {
        /// <summary>
        /// Returned by LivescoreState; each value is chosen from the latest milestone and never
        /// stored.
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
        /// Delay in milliseconds before a retry after a failed sync (30 000 ms is 30 seconds).
        /// </summary>
        private const int SyncRetryMs = 30 * 1000;
        /// <summary>
        /// CheckMatchStartThreshold allows this many minutes past the scheduled start.
        /// </summary>
        private const int MatchStartThresholdMinutes = 10;

        /// <summary>
        /// MilestoneHistory keeps only these types, so other event types such as goals and shootout
        /// kicks never change the state or the clock.
        /// </summary>
        private static readonly MatchEventType[] Milestones =
        {
            MatchEventType.LiveScore_FirstHalfStart, MatchEventType.LiveScore_FirstHalfFinish,
            MatchEventType.LiveScore_SecondHalfStart, MatchEventType.LiveScore_SecondHalfFinish,
            MatchEventType.LiveScore_MatchInterruptionStart, MatchEventType.LiveScore_MatchInterruptionFinish,
            MatchEventType.LiveScore_ExtraTime_FirstHalfStart, MatchEventType.LiveScore_ExtraTime_FirstHalfFinish,
            MatchEventType.LiveScore_ExtraTime_SecondHalfStart, MatchEventType.LiveScore_ExtraTime_SecondHalfFinish,
            MatchEventType.LiveScore_OrdinaryMatchFinish, MatchEventType.LiveScore_MatchAutoStopped,
            MatchEventType.LiveScore_PenaltyShootoutStart, MatchEventType.LiveScore_PenaltyShootoutFinish
        };

        /// <summary>
        /// Converted from the string id given to the constructor; every local store query and
        /// server call is keyed by this integer.
        /// </summary>
        private readonly int matchId;
        private readonly int poolId;
        private readonly long personId;
        private readonly int userId;
        private readonly int deviceId;
        /// <summary>
        /// When true, a user who is not the assigned reporter still gets Limited access, but only
        /// while some reporter is assigned (see SetAccess).
        /// </summary>
        private readonly bool allowReporterAccess;

        /// <summary>
        /// Ticks every second while running; StartLiveScoreClock disposes the old timer and makes a
        /// new one.
        /// </summary>
        private Timer clockTimer;
        /// <summary>
        /// Single-shot retry timer made after a failed sync; any earlier one is disposed before a
        /// new one is made.
        /// </summary>
        private Timer syncLiveScoreTimer;
        /// <summary>
        /// Stops a second SyncLiveScoreEvents while a send is in flight; both the success and the
        /// failure callback reset it.
        /// </summary>
        private bool isSyncing;
        /// <summary>
        /// Set by RegisterNewEventMinute and read only when HandlePlayerSelection inserts a new
        /// event.
        /// </summary>
        private int newEventMinute;
        private int newEventExtraMinute;

        public LiveMatchViewModel(string liveScoreMatchId, int liveScorePoolId, long deviceUserPersonID, int deviceUserID, int deviceGUID, bool allowReporterAccess)
        {
            matchId = liveScoreMatchId.ToInt();
            poolId = liveScorePoolId;
            personId = deviceUserPersonID;
            userId = deviceUserID;
            deviceId = deviceGUID;
            this.allowReporterAccess = allowReporterAccess;
            // Info stays empty and Access stays at its default level until GetInfo succeeds.
            Access = new LivescoreAccess();
            Info = new LiveMatchInfo();
        }

        /// <summary>
        /// Raised on each clock tick from the timer's thread-pool thread, and once after GetInfo;
        /// CleanUp drops all handlers.
        /// </summary>
        public event EventHandler LiveScoreClockUpdated;

        public LiveMatchInfo Info { get; private set; }
        public bool HasInfo { get; private set; }
        public LivescoreAccess Access { get; private set; }
        public LivescoreReportClock LiveClock { get; private set; }
        /// <summary>
        /// While true, the clock timer keeps running but skips updating LiveClock and raising
        /// LiveScoreClockUpdated.
        /// </summary>
        public bool Idle { get; set; }

        public MatchEventType NewEventType { get; set; }
        public TeamSide TargetTeam { get; set; }
        public LiveScoreLocalStore EditingLiveScoreEvent { get; set; }
        /// <summary>
        /// Optional chosen time for the first half start; InsertLiveScoreMilestoneLocally uses it
        /// and then clears it.
        /// </summary>
        public DateTime? MatchStartDateTimeAdjusted { get; set; }

        #region State

        /// <summary>
        /// An assigned person with ID 0 counts as no reporter.
        /// </summary>
        public bool MatchHasReporterPersonAssigned => Info?.Person != null && Info.Person.ID != 0;

        public bool ShowExtraTime => Info?.Match != null && Info.Match.ShowLiveScoreExtraTime;
        public bool ShowPenaltyShootout => Info?.Match != null && Info.Match.ShowLiveScorePenalty;
        /// <summary>
        /// A shootout straight after ordinary time, with no extra time in between.
        /// </summary>
        public bool IsDirectPenaltyShootout => ShowPenaltyShootout && !ShowExtraTime;

        public DateTime MatchStartDateTime
        {
            get
            {
                if (Info?.Match == null) return DateTime.Now;
                var date = Info.Match.Date.Date;
                // Adds the parsed time text to the date part of the match date: a Time of 18:30
                // gives that day at 18:30. Unparseable text gives midnight, and with no match
                // loaded the result is the current time.
                return TimeSpan.TryParse(Info.Match.Time, out var time) ? date + time : date;
            }
        }

        /// <summary>
        /// The milestone types of the match, oldest first: the reporter's local store with full
        /// access, else the server's events.
        /// </summary>
        private List<(MatchEventType Type, DateTime Created)> MilestoneHistory()
        {
            // Local records hold Created as ticks, hence the DateTime conversion; server events
            // already carry a DateTime.
            IEnumerable<(MatchEventType, DateTime)> all = Access.Level == LivescoreAccess.AccessLevel.Full
                ? LiveScoreLocalStore.GetAll(matchId).Select(x => ((MatchEventType)x.EventType, new DateTime(x.Created)))
                : (Info?.LiveScoreEvents ?? new List<LiveScoreEvent>()).Select(x => (x.Type, x.Created));
            // Ordered by creation time, not insertion order, so a first half start backdated
            // through MatchStartDateTimeAdjusted still comes before later milestones.
            return all.Where(x => IsLiveScoreMilestone(x.Item1)).OrderBy(x => x.Item2).ToList();
        }

        /// <summary>
        /// With skipInterruptions true, callers see the phase the match was in before an
        /// interruption; with it false, an open interruption is itself the latest milestone.
        /// </summary>
        private MatchEventType LastMilestone(bool skipInterruptions)
        {
            var history = MilestoneHistory();
            if (skipInterruptions)
                history = history.Where(x => x.Type != MatchEventType.LiveScore_MatchInterruptionStart && x.Type != MatchEventType.LiveScore_MatchInterruptionFinish).ToList();
            // Undefined means no milestone has been registered yet.
            return history.Count == 0 ? MatchEventType.Undefined : history.Last().Type;
        }

        public bool IsMatchEmpty => LastMilestone(false) == MatchEventType.Undefined;

        /// <summary>
        /// The match counts as interrupted only while the interruption start is the very latest
        /// milestone; a following interruption finish ends it.
        /// </summary>
        public bool IsMatchInterrupted => LastMilestone(false) == MatchEventType.LiveScore_MatchInterruptionStart;

        public bool IsMatchTied
        {
            get
            {
                // Counts from the local store whatever the access level is.
                ReadLocalScores(out int home, out int away);
                return home == away;
            }
        }

        public bool IsExtraTime
        {
            get
            {
                var history = MilestoneHistory();
                // Any extra time milestone counts, found as the enum range from
                // ExtraTime_FirstHalfStart to ExtraTime_SecondHalfFinish. Failing that, an
                // ordinary finish with extra time enabled means extra time is about to start.
                if (history.Any(x => x.Type >= MatchEventType.LiveScore_ExtraTime_FirstHalfStart && x.Type <= MatchEventType.LiveScore_ExtraTime_SecondHalfFinish))
                    return true;
                return LastMilestone(true) == MatchEventType.LiveScore_OrdinaryMatchFinish && ShowExtraTime;
            }
        }

        public bool IsPenaltyShootout
        {
            get
            {
                // After extra time, a shootout follows only on a tie; after ordinary time, only
                // when the shootout comes without extra time. Example: an ordinary finish with
                // both extra time and shootout enabled gives false, because extra time comes
                // first.
                switch (LastMilestone(true))
                {
                    case MatchEventType.LiveScore_PenaltyShootoutStart:
                        return true;
                    case MatchEventType.LiveScore_ExtraTime_SecondHalfFinish:
                        return ShowPenaltyShootout && IsMatchTied;
                    case MatchEventType.LiveScore_OrdinaryMatchFinish:
                        return IsDirectPenaltyShootout;
                    default:
                        return false;
                }
            }
        }

        public bool IsPenaltyShootoutFinished => LastMilestone(true) == MatchEventType.LiveScore_PenaltyShootoutFinish;

        public bool IsMatchFinished
        {
            get
            {
                // A second half finish ends the match outright. An ordinary finish, used when a
                // tie leads on, does not. The end of extra time ends the match unless a shootout
                // follows.
                switch (LastMilestone(true))
                {
                    case MatchEventType.LiveScore_SecondHalfFinish:
                    case MatchEventType.LiveScore_PenaltyShootoutFinish:
                    case MatchEventType.LiveScore_MatchAutoStopped:
                        return true;
                    case MatchEventType.LiveScore_ExtraTime_SecondHalfFinish:
                        return !IsPenaltyShootout;
                    default:
                        return false;
                }
            }
        }

        public bool IsMatchPaused
        {
            get
            {
                // An ordinary finish is a break before extra time, unless a direct shootout
                // follows; in that case IsPenaltyShootout holds instead.
                switch (LastMilestone(true))
                {
                    case MatchEventType.LiveScore_FirstHalfFinish:
                    case MatchEventType.LiveScore_ExtraTime_FirstHalfFinish:
                        return true;
                    case MatchEventType.LiveScore_OrdinaryMatchFinish:
                        return !IsPenaltyShootout;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Empty wins over everything, finished over interrupted, interrupted over paused.
        /// </summary>
        public LivescoreStates LivescoreState
        {
            get
            {
                if (IsMatchEmpty) return LivescoreStates.Empty;
                if (IsMatchFinished || IsPenaltyShootoutFinished) return LivescoreStates.Finished;
                if (IsMatchInterrupted) return LivescoreStates.Interrupted;
                if (IsMatchPaused) return LivescoreStates.Paused;
                return LivescoreStates.Running;
            }
        }

        public bool IsLiveScoreMilestone(MatchEventType type) => Milestones.Contains(type);

        /// <summary>
        /// The milestone the reporter adds next; Undefined when the match is over.
        /// </summary>
        public MatchEventType GetNextLiveScoreMilestone()
        {
            // An open interruption must be resumed before any other milestone, whatever phase it
            // interrupted.
            if (IsMatchInterrupted) return MatchEventType.LiveScore_MatchInterruptionFinish;
            switch (LastMilestone(true))
            {
                case MatchEventType.Undefined:
                    return MatchEventType.LiveScore_FirstHalfStart;
                case MatchEventType.LiveScore_FirstHalfStart:
                    return MatchEventType.LiveScore_FirstHalfFinish;
                case MatchEventType.LiveScore_FirstHalfFinish:
                    return MatchEventType.LiveScore_SecondHalfStart;
                case MatchEventType.LiveScore_SecondHalfStart:
                    // A tie with extra time or shootout enabled leads to an ordinary finish, which
                    // continues the match; otherwise the second half finish ends it. Example: 1-1
                    // with only the shootout enabled gives OrdinaryMatchFinish.
                    return (ShowExtraTime || ShowPenaltyShootout) && IsMatchTied
                        ? MatchEventType.LiveScore_OrdinaryMatchFinish
                        : MatchEventType.LiveScore_SecondHalfFinish;
                case MatchEventType.LiveScore_OrdinaryMatchFinish:
                    // Without extra time, the next step goes straight to the shootout finish; on
                    // this path no shootout start milestone is offered.
                    return ShowExtraTime ? MatchEventType.LiveScore_ExtraTime_FirstHalfStart : MatchEventType.LiveScore_PenaltyShootoutFinish;
                case MatchEventType.LiveScore_ExtraTime_FirstHalfStart:
                    return MatchEventType.LiveScore_ExtraTime_FirstHalfFinish;
                case MatchEventType.LiveScore_ExtraTime_FirstHalfFinish:
                    return MatchEventType.LiveScore_ExtraTime_SecondHalfStart;
                case MatchEventType.LiveScore_ExtraTime_SecondHalfStart:
                    return MatchEventType.LiveScore_ExtraTime_SecondHalfFinish;
                case MatchEventType.LiveScore_ExtraTime_SecondHalfFinish:
                case MatchEventType.LiveScore_PenaltyShootoutStart:
                    // After extra time, IsPenaltyShootout requires a tie, so a decided match gets
                    // Undefined and no further milestone.
                    return IsPenaltyShootout ? MatchEventType.LiveScore_PenaltyShootoutFinish : MatchEventType.Undefined;
                default:
                    return MatchEventType.Undefined;
            }
        }

        /// <summary>
        /// True while the scheduled start has not been passed by more than the threshold.
        /// </summary>
        public bool CheckMatchStartThreshold()
        {
            // Example: a start at 18:30 gives true until 18:40, that minute included.
            return DateTime.Now <= MatchStartDateTime.AddMinutes(MatchStartThresholdMinutes);
        }

        /// <summary>
        /// The six milestone picker rows, in the order the report screen's row indexes use.
        /// </summary>
        public List<string> GetMilestoneSelectionTitles(bool shortTitles)
        {
            // Row 0 becomes finishing the shootout while one is due; rows 0 to 3 get the extra
            // time suffix once IsExtraTime holds.
            var extra = IsExtraTime ? (shortTitles ? " (forl.)" : " (forlænget spilletid)") : "";
            return new List<string>
            {
                IsPenaltyShootout ? "Afslut straffesparkskonkurrence" : "Start 1. halvleg" + extra,
                "Slut 1. halvleg" + extra,
                "Start 2. halvleg" + extra,
                "Slut kamp" + extra,
                "Kampafbrydelse",
                "Genoptag kamp"
            };
        }

        /// <summary>
        /// Titles of the two penalty shootout events: a goal and a miss.
        /// </summary>
        public List<string> GetGoalSelectionTitles()
        {
            return new List<string>
            {
                EventName(MatchEventType.LiveScore_PenaltyShootoutGoal, "Straffespark scoret"),
                EventName(MatchEventType.LiveScore_PenaltyShootoutMiss, "Straffespark brændt")
            };
        }

        private string EventName(MatchEventType type, string fallback = null)
        {
            // Names come from the server's event list, matched on the enum's integer value; a
            // blank name falls back to the given text, then to the enum name.
            var name = Info?.Events?.FirstOrDefault(x => x.ID == (int)type)?.Name;
            return string.IsNullOrWhiteSpace(name) ? fallback ?? type.ToString() : name;
        }

        #endregion

        #region Scores

        /// <summary>
        /// Team ids on the match are converted from text for the comparison; with no match loaded,
        /// neither side matches.
        /// </summary>
        private bool IsHome(int teamId) => Info?.Match != null && teamId == Info.Match.HomeTeamId.ToInt();
        private bool IsAway(int teamId) => Info?.Match != null && teamId == Info.Match.AwayTeamId.ToInt();

        /// <summary>
        /// Goals, penalty goals and own goals of the local store, counted for the team id on the
        /// event (an own goal is filed under the side that benefits).
        /// </summary>
        public void ReadLocalScores(out int home, out int away)
        {
            ReadLocalScores(out home, out away, out _, out _);
        }

        public void ReadLocalScores(out int home, out int away, out int homePenalty, out int awayPenalty)
        {
            // Events whose team id matches neither side are skipped, and shootout misses are
            // ignored, so the penalty counts are shootout goals only.
            home = away = homePenalty = awayPenalty = 0;
            foreach (var l in LiveScoreLocalStore.GetAll(matchId))
            {
                var type = (MatchEventType)l.EventType;
                if (type == MatchEventType.LiveScore_Goal || type == MatchEventType.LiveScore_Penalty || type == MatchEventType.LiveScore_OwnGoal)
                {
                    if (IsHome(l.TeamId)) home++;
                    else if (IsAway(l.TeamId)) away++;
                }
                else if (type == MatchEventType.LiveScore_PenaltyShootoutGoal)
                {
                    if (IsHome(l.TeamId)) homePenalty++;
                    else if (IsAway(l.TeamId)) awayPenalty++;
                }
            }
        }

        #endregion

        #region Local store

        public LiveScoreLocalStore GetLocalWithGuid(string guid) => LiveScoreLocalStore.GetWithGuid(guid, matchId);

        public List<LiveScoreEvent> GetAllLocalConvertedToLiveScoreEvents()
        {
            // Lets local records be shown as the same type as server events.
            return LiveScoreLocalStore.GetAll(matchId).Select(x => x.ToLiveScoreEvent()).ToList();
        }

        public void SetTargetTeam(int teamId)
        {
            // Any id that is not the home team's, including an unknown one, selects Away.
            TargetTeam = IsHome(teamId) ? TeamSide.Home : TeamSide.Away;
        }

        /// <summary>
        /// Reads Info.Match without a null check, so match info must already be loaded.
        /// </summary>
        private int TargetTeamId => (TargetTeam == TeamSide.Home ? Info.Match.HomeTeamId : Info.Match.AwayTeamId).ToInt();

        /// <summary>
        /// The players offered for the new event: the target team's, or the other team's for an
        /// own goal (it is filed under the side that benefits).
        /// </summary>
        public List<MatchTeamCardDTO.Player> GetPlayerSelectionObjects()
        {
            if (Info?.Match == null) return null;
            var home = TargetTeam == TeamSide.Home;
            if (NewEventType == MatchEventType.LiveScore_OwnGoal) home = !home;
            return home ? Info.Match.HomeTeamPlayers : Info.Match.AwayTeamPlayers;
        }

        /// <summary>
        /// Takes the clock's minute for the event about to be added; false while it is 0.
        /// </summary>
        public bool RegisterNewEventMinute()
        {
            newEventMinute = LiveClock?.MatchMinute ?? 0;
            newEventExtraMinute = LiveClock?.MatchExtraMinute ?? 0;
            // A missing clock counts as minute 0, so the method returns false.
            return newEventMinute > 0;
        }

        /// <summary>
        /// Writes the chosen players into the event being edited, or into a new event of
        /// NewEventType for the target team at the registered minute.
        /// </summary>
        public void HandlePlayerSelection(MatchTeamCardDTO.Player player1, MatchTeamCardDTO.Player player2, bool unknownPerson2)
        {
            // The name is looked up for NewEventType, so an edit can also change the event's type.
            var name = EventName(NewEventType);
            if (EditingLiveScoreEvent != null)
            {
                var e = EditingLiveScoreEvent;
                // The edited event is sent again (the server takes it by its GUID): it is marked not
                // synced first, since Update saves the record as it reads it, without waiting.
                LiveScoreLocalStore.UpdateSynced(new List<int> { e.Id }, DateTime.MinValue);
                // An edit keeps the original minute, extra minute and team; only the type, name
                // and players change.
                LiveScoreLocalStore.Update(e.GUID, NewEventType, name, e.Minute, e.ExtraMinute,
                    player1?.PersonID ?? 0, player1?.PersonFirstName, player1?.PersonLastName, player1?.Number ?? 0,
                    player2?.PersonID ?? 0, player2?.PersonFirstName, player2?.PersonLastName, player2?.Number ?? 0,
                    unknownPerson2, e.TeamId, matchId);
            }
            else
            {
                // A new event takes the minute captured by RegisterNewEventMinute, which must run
                // first, and the team chosen through TargetTeam.
                LiveScoreLocalStore.Insert(NewEventType, name, newEventMinute, newEventExtraMinute, DateTime.Now,
                    player1?.PersonID ?? 0, player1?.PersonFirstName, player1?.PersonLastName, player1?.Number ?? 0,
                    player2?.PersonID ?? 0, player2?.PersonFirstName, player2?.PersonLastName, player2?.Number ?? 0,
                    unknownPerson2, TargetTeamId, matchId, poolId, out _);
            }
        }

        /// <summary>
        /// Stores a milestone locally. A first half start uses the adjusted start time when one
        /// was chosen. The clock is restarted from the new milestone.
        /// </summary>
        public async Task<bool> InsertLiveScoreMilestoneLocally(MatchEventType type)
        {
            var created = DateTime.Now;
            if (type == MatchEventType.LiveScore_FirstHalfStart && MatchStartDateTimeAdjusted.HasValue)
                created = MatchStartDateTimeAdjusted.Value;

            var (first, _) = PeriodMinutes(type);
            // A start milestone is stamped with the first minute of its period: in a 90-minute
            // match, a second half start gets 45 + 1 = 46. Any other milestone takes the clock's
            // current minute and extra minute.
            var minute = first >= 0 ? first + 1 : LiveClock?.MatchMinute ?? 0;
            var extraMinute = first >= 0 ? 0 : LiveClock?.MatchExtraMinute ?? 0;

            // Awaits the local insert; the second value of the result is not used.
            var (success, _) = await LiveScoreLocalStore.Insert(type, EventName(type), minute, extraMinute, created, matchId, poolId);
            if (success)
            {
                // Clearing the adjustment here stops it from applying to a later first half start.
                MatchStartDateTimeAdjusted = null;
                UpdateClock();
            }
            return success;
        }

        #endregion

        #region Clock

        /// <summary>
        /// First and last match minute of the period a start milestone opens; (-1, -1) for other
        /// types.
        /// </summary>
        private (int First, int Last) PeriodMinutes(MatchEventType startType)
        {
            // A missing match or a length of 0 or less falls back to the defaults: 90 ordinary
            // minutes, half of that as half time, and 30 minutes of extra time.
            var ordinary = Info?.Match?.MatchLengthOrdinary > 0 ? Info.Match.MatchLengthOrdinary : 90;
            var half = Info?.Match?.MatchHalfTime > 0 ? Info.Match.MatchHalfTime : ordinary / 2;
            var extra = Info?.Match?.MatchExtraTime > 0 ? Info.Match.MatchExtraTime : 30;
            switch (startType)
            {
                case MatchEventType.LiveScore_FirstHalfStart: return (0, half);
                case MatchEventType.LiveScore_SecondHalfStart: return (half, ordinary);
                // Example with the defaults: the first extra half runs from 90 to 105 and the
                // second from 105 to 120; an odd extra time is halved with integer division.
                case MatchEventType.LiveScore_ExtraTime_FirstHalfStart: return (ordinary, ordinary + extra / 2);
                case MatchEventType.LiveScore_ExtraTime_SecondHalfStart: return (ordinary + extra / 2, ordinary + extra);
                default: return (-1, -1);
            }
        }

        /// <summary>
        /// Sets the clock from the latest period start; no clock outside a running period.
        /// </summary>
        private void UpdateClock()
        {
            // Interruptions are left out, so the clock keeps counting from the period start across
            // an interruption.
            var history = MilestoneHistory().Where(x => x.Type != MatchEventType.LiveScore_MatchInterruptionStart && x.Type != MatchEventType.LiveScore_MatchInterruptionFinish).ToList();
            var last = history.LastOrDefault();
            var (first, lastMinute) = PeriodMinutes(last.Type);
            // No clock exists before the first milestone or when the latest milestone ends a
            // period.
            if (history.Count == 0 || first < 0)
            {
                LiveClock = null;
                return;
            }

            // The clock is built from the start event's creation time and the period's minute
            // range, then updated at once, so the elapsed minute shows immediately.
            LiveClock = new LivescoreReportClock(last.Created, first, lastMinute, true);
            LiveClock.Update(DateTime.Now);
        }

        private void StartLiveScoreClock()
        {
            // Disposing the old timer first means only one timer is ever ticking.
            StopLiveScoreClock();
            UpdateClock();
            // The first tick comes after one second, then one every second.
            clockTimer = new Timer(_ =>
            {
                if (Idle) return;
                LiveClock?.Update(DateTime.Now);
                LiveScoreClockUpdated?.Invoke(this, EventArgs.Empty);
            }, null, 1000, 1000);
        }

        public void StopLiveScoreClock()
        {
            clockTimer?.Dispose();
            clockTimer = null;
        }

        public void CleanUp()
        {
            StopLiveScoreClock();
            ClearSyncLiveScoreTimer();
            // Setting the event to null drops every subscriber, so none is called after cleanup.
            LiveScoreClockUpdated = null;
        }

        #endregion

        #region Server

        private void SetAccess()
        {
            Access.Reporter = Info.Person;
            // Full access goes only to the case where the assigned reporter is this device's
            // person; a reporter ID of 0 means nobody is assigned.
            Access.ReporterIsMe = Info.Person != null && Info.Person.ID != 0 && Info.Person.ID == personId;
            // Other users get Limited only when this is allowed and someone is reporting; everyone
            // else gets Undefined.
            Access.Level = Access.ReporterIsMe
                ? LivescoreAccess.AccessLevel.Full
                : allowReporterAccess && Info.Person != null && Info.Person.ID != 0
                    ? LivescoreAccess.AccessLevel.Limited
                    : LivescoreAccess.AccessLevel.Undefined;
        }

        /// <summary>
        /// Loads the match's live score info; a reporter with full access gets the clock running
        /// and unsent events sent.
        /// </summary>
        public async void GetInfo(Action onComplete, Action<Exception, string> onFailure)
        {
            // Declared async void, so results reach the caller only through the callbacks; a null
            // result calls onFailure with no exception and no text.
            var res = await ServiceAPI.LiveScore.GetLiveScoreInfo(matchId, poolId, userId, personId);
            if (res == null)
            {
                onFailure?.Invoke(null, null);
                return;
            }

            Info = res;
            HasInfo = true;
            // Access must be set before the branch below, because the clock source and syncing
            // depend on the level.
            SetAccess();

            if (Access.Level == LivescoreAccess.AccessLevel.Full)
            {
                StartLiveScoreClock();
                SyncLiveScoreEvents();
            }
            else
            {
                // Other users get the clock worked out once from the server events just loaded.
                UpdateClock();
            }

            onComplete?.Invoke();
            LiveScoreClockUpdated?.Invoke(this, EventArgs.Empty);
        }

        public void GetLiveScoreEvents(Action onComplete, Action<Exception, string> onFailure)
        {
            GetEvents(MatchEventCategory.LiveScore, onComplete, onFailure);
        }

        public void GetAllEvents(Action onComplete, Action<Exception, string> onFailure)
        {
            GetEvents(MatchEventCategory.Undefined, onComplete, onFailure);
        }

        private async void GetEvents(MatchEventCategory category, Action onComplete, Action<Exception, string> onFailure)
        {
            var res = await ServiceAPI.LiveScore.GetLiveScoreAndComment(matchId, poolId, userId, category, 0, 0, personId);
            if (res == null)
            {
                onFailure?.Invoke(null, "Error calling GetLiveScoreAndComment");
                return;
            }

            // Missing lists become empty, so MilestoneHistory and the views can enumerate them.
            Info.LiveScoreEvents = res.LiveScoreEvents ?? new List<LiveScoreEvent>();
            Info.SocialEvents = res.SocialEvents ?? new List<SocialEvent>();
            Info.HomeResult = res.HomeResult;
            Info.AwayResult = res.AwayResult;
            Info.MatchMinutes = res.MatchMinutes;
            Info.MatchExtraMinutes = res.MatchExtraMinutes;
            // The match is replaced only when the response carries one with a visible Id;
            // otherwise the loaded match is kept.
            if (res.Match != null && res.Match.Id.HasVisibleCharacters()) Info.Match = res.Match;
            // The full-access reporter's clock comes from the local store and is left alone; for
            // other users it is worked out again from the new server events.
            if (Access.Level != LivescoreAccess.AccessLevel.Full) UpdateClock();

            onComplete?.Invoke();
        }

        /// <summary>
        /// Runs a LiveMatchDTO call and reports its result once.
        /// </summary>
        private static void Run<T>(LiveMatchDTO<T> dto, Action<LiveMatchDTO<T>> call, Action<T> onComplete, Action<Exception, string> onFailure)
        {
            // Handlers are attached before the call so that a result raised during it is not
            // missed; a missing Output gives default(T).
            dto.OnComplete += (s, e) => onComplete?.Invoke(dto.Output != null ? dto.Output.Value : default);
            // The error text falls back from the description to the database return's message.
            dto.OnFailure += (s, e) => onFailure?.Invoke(e.Exception, e.ErrorDescription ?? e.DBReturn?.Message);
            call(dto);
        }

        /// <summary>
        /// Sends the events of the local store not yet synced; on failure a retry is scheduled.
        /// </summary>
        public void SyncLiveScoreEvents()
        {
            if (isSyncing || Access.Level != LivescoreAccess.AccessLevel.Full) return;

            var records = LiveScoreLocalStore.GetNotSynced(matchId, false);
            // With nothing to send, the method returns without setting isSyncing.
            if (!records.NotNullAndAny()) return;

            // Before sending, each record is stamped with the match, pool, device and user.
            var events = records.Select(r =>
            {
                var e = r.ToLiveScoreEvent();
                e.MatchID = matchId;
                e.PoolID = poolId;
                e.DeviceID = deviceId;
                e.User = new UserViewDTO { ID = userId };
                return e;
            }).ToList();

            isSyncing = true;
            Run(new LiveMatchDTO<DBReturnDTO<XDocument>>(), d => d.Insert(events), _ =>
            {
                isSyncing = false;
                // Only the records read before sending are marked synced, by GUID; events added
                // during the send stay unsynced for a later call.
                LiveScoreLocalStore.UpdateSynced(records.Select(r => r.GUID).ToList());
            }, (ex, err) =>
            {
                isSyncing = false;
                ClearSyncLiveScoreTimer();
                // Timeout.Infinite as the period makes the retry run once; if it fails again, it
                // schedules another.
                syncLiveScoreTimer = new Timer(_ => SyncLiveScoreEvents(), null, SyncRetryMs, Timeout.Infinite);
            });
        }

        public void ClearSyncLiveScoreTimer()
        {
            syncLiveScoreTimer?.Dispose();
            syncLiveScoreTimer = null;
        }

        /// <summary>
        /// Makes the current user the match's reporter.
        /// </summary>
        public void InsertLiveScorePerson(Action<DBReturnDTO> onComplete, Action<Exception, string> onFailure)
        {
            Run(new LiveMatchDTO<DBReturnDTO>(), d => d.InsertLiveScorePerson(matchId, poolId, personId), dbr =>
            {
                // A negative Value is a refusal, and its message goes to onFailure; a null result
                // passes as success.
                if (dbr != null && dbr.Value < 0)
                {
                    onFailure?.Invoke(null, dbr.Message);
                    return;
                }
                // The reporter is set to this person locally, without reloading the info.
                Info.Person = new PersonDTO { ID = personId };
                Access.Reporter = Info.Person;
                Access.ReporterIsMe = true;
                StartLiveScoreClock();
                onComplete?.Invoke(dbr);
            }, onFailure);
        }

        /// <summary>
        /// Releases the match: the current user stops being its reporter.
        /// </summary>
        public void DeleteLiveScorePerson(Action<DBReturnDTO> onComplete, Action<Exception, string> onFailure)
        {
            Run(new LiveMatchDTO<DBReturnDTO>(), d => d.DeleteLiveScorePerson(matchId, poolId), dbr =>
            {
                // After release, the clock and any pending sync retry are stopped.
                StopLiveScoreClock();
                ClearSyncLiveScoreTimer();
                onComplete?.Invoke(dbr);
            }, onFailure);
        }

        /// <summary>
        /// Deletes one event; one never sent is only deleted locally.
        /// </summary>
        public void DeleteSingleLiveScoreReport(string guid, Action<int> onComplete, Action<Exception, string> onFailure)
        {
            var record = GetLocalWithGuid(guid);
            // The server has no copy of an event never sent and not being sent, so it is deleted
            // only locally and reported as a count of 1.
            if (record != null && record.Synced == 0 && record.Syncing == 0)
            {
                LiveScoreLocalStore.Delete(guid);
                onComplete?.Invoke(1);
                return;
            }

            Run(new LiveMatchDTO<int>(), d => d.DeleteSingleLiveScoreReport(guid), n =>
            {
                // The local copy is removed only after the server confirms, and onComplete gets
                // the server's count.
                LiveScoreLocalStore.Delete(guid);
                onComplete?.Invoke(n);
            }, onFailure);
        }

        /// <summary>
        /// Deletes a milestone together with every event registered after it.
        /// </summary>
        public void DeleteMatchLiveScoreWithFollowing(LiveScoreLocalStore record, Action<DBReturnDTO> onComplete, Action<Exception, string> onFailure)
        {
            // Compares the stored creation values, so every event created at or after the
            // milestone is deleted, whatever its type.
            var guids = LiveScoreLocalStore.GetAll(matchId).Where(x => x.Created >= record.Created).Select(x => x.GUID).ToList();
            // Makes sure the milestone itself is in the list.
            if (!guids.Contains(record.GUID)) guids.Add(record.GUID);

            Run(new LiveMatchDTO<DBReturnDTO>(), d => d.DeleteMatchLiveScore(guids), dbr =>
            {
                // The local delete and the clock refresh happen only on server success; on failure
                // nothing local changes.
                LiveScoreLocalStore.Delete(guids);
                UpdateClock();
                onComplete?.Invoke(dbr);
            }, onFailure);
        }

        /// <summary>
        /// Deletes every live score event of the match, on the server and locally, and releases
        /// the match.
        /// </summary>
        public void ResetReport(Action onComplete, Action onFailure)
        {
            // The ids are sent as strings. The steps are chained: server delete, then local delete
            // and clock reset, then release through DeleteLiveScorePerson. Any failure calls
            // onFailure without error details.
            Run(new LiveMatchDTO<int>(), d => d.DeleteAllLiveScoreReports(matchId.ToString(), poolId.ToString()), _ =>
            {
                LiveScoreLocalStore.Delete(matchId);
                LiveClock = null;
                DeleteLiveScorePerson(dbr =>
                {
                    // Clears the reporter locally, so MatchHasReporterPersonAssigned turns false.
                    Info.Person = new PersonDTO { ID = 0 };
                    Access.Level = LivescoreAccess.AccessLevel.Undefined;
                    onComplete?.Invoke();
                }, (ex, err) => onFailure?.Invoke());
            }, (ex, err) => onFailure?.Invoke());
        }

        #endregion
    }
}
