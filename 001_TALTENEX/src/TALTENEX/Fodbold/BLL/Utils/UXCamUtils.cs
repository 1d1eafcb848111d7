/*
 * Wraps the UXCam session-recording SDK behind static methods that share one running flag, user
 * id, tracking record and event queue. Start fetches the user's tracking record asynchronously
 * and, only if one arrives, configures the SDK and sets the running flag; until then every method
 * that checks the flag returns early. Page-session events are queued with timeline properties,
 * given an exit target, and sent by DispatchPageSessionEventQueue, which keeps other queued events
 * for DispatchEventQueue. UXCamEvent builds named events whose event_type property decides which
 * dispatch sends them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using Com.Uxcam;

namespace TALTENEX.Fodbold.BLL.Utils
{
    public class UXCamUtils
    {
        private const string s_key = "YOUR_UXCAM_APP_KEY";

        private static int s_userId;
        private static UserTrackingDTO s_tracking;
        private static bool s_running;
        /// <summary>
        /// Reassigned rather than cleared by DispatchPageSessionEventQueue, so no reference to this
        /// list should be held elsewhere.
        /// </summary>
        private static List<UXCamEvent> s_eventQueue = new();

        public static string GetRoles()
        {
            // Returns an empty string while no tracking record has been loaded. After Stop, the
            // last loaded record is still used.
            if (s_tracking == null) { return ""; }
            return s_tracking.Roles;
        }

        /// <summary>
        /// Does nothing in dev-debug builds or while already running. A user id of 0 or less is
        /// stored but starts nothing. Starting completes later, after the record loads, so calls
        /// made right after Start still see the tracker stopped.
        /// </summary>
        public static void Start(int userId)
        {
            if (Global.IsDevDebug) { return; }
            if (s_running) { return; }
            s_userId = userId;
            if (s_userId > 0) { LoadAndStart(); }
        }

        /// <summary>
        /// Uploads the session and resets the user id and running flag. The tracking record and the
        /// queued events are kept.
        /// </summary>
        public static void Stop()
        {
            if (!s_running) { return; }
            UXCam.StopSessionAndUploadData();
            s_userId = 0;
            s_running = false;
        }

        public static void TrackScreen(string tagName)
        {
            if (!s_running) { return; }
            UXCam.TagScreenName(tagName);
        }

        /// <summary>
        /// Has the same effect as Stop: it ends and uploads the session and clears the running
        /// state.
        /// </summary>
        public static void TrackScreen()
        {
            if (!s_running) { return; }
            UXCam.StopSessionAndUploadData();
            s_userId = 0;
            s_running = false;
        }

        /// <summary>
        /// Adds an event to the queue, which is pushed to along on next screen.
        /// This gives us info about exit targets etc.
        /// </summary>
        public static void QueuePageSessionEvent(UXCamEvent uxEvent)
        {
            if (!s_running) { return; }
            // An event already queued is skipped; Contains compares by reference because
            // UXCamEvent does not override Equals.
            if (s_eventQueue.Contains(uxEvent)) { return; }
            // Timeline properties are stamped now and again when the event is logged, so the
            // logged end time and duration reflect dispatch time.
            enrichEvent(uxEvent);
            s_eventQueue.Add(uxEvent);

            SSLogger.Log($"UXCam ## Event queued: {uxEvent.PublishName}");
        }

        /// <summary>
        /// Registers the exit target of last page to page session event queue
        /// </summary>
        public static void RegisterPageSessionEventExitTarget(string target)
        {
            // Sets exit_target on every queued event, page-session or not, overwriting any earlier
            // target. It runs even while the tracker is stopped.
            s_eventQueue.ForEach(x => x.SetProperty("exit_target", target));
        }

        /// <summary>
        /// Pushes page session events in the queue to UXCam
        /// </summary>
        public static void DispatchPageSessionEventQueue()
        {
            // Sends page-session events first, then rebuilds the queue with only the other events.
            // While stopped, LogEvent drops the page-session events, yet they are still removed
            // here.
            s_eventQueue
                .Where(x => x.IsPageSessionEvent())
                .ForEach(x => LogEvent(x));

            s_eventQueue = s_eventQueue
                .Where(x => !x.IsPageSessionEvent())
                .ToList();
        }

        /// <summary>
        /// Pushes regular events in the queue to UXCam
        /// </summary>
        public static void DispatchEventQueue()
        {
            // Sends every remaining event, including page-session ones. The queue is emptied even
            // when LogEvent skipped events because the tracker was stopped.
            s_eventQueue.ForEach(LogEvent);
            s_eventQueue.Clear();
        }

        /// <summary>
        /// Logs event instantly to UXCam
        /// </summary>
        public static void LogEvent(UXCamEvent uxEvent)
        {
            if (!s_running) { return; }
            enrichEvent(uxEvent);
            // Overwrites any earlier roles value with the current one on each log.
            uxEvent.SetProperty("roles", GetRoles());

            if (uxEvent.Properties != null)
            {
                UXCam.LogEvent(uxEvent.PublishName, uxEvent.Properties.ToOrgJsonObject());

                SSLogger.Log($"UXCam ## Event logged: {uxEvent.PublishName}");

                // Builds a tab-indented key/value listing for the debug log, one line per
                // property, then trims the trailing newline.
                var props = "";

                uxEvent.Properties.ForEach(p =>
                {
                    props = $"{props}\t-> {p.Key}: {p.Value}\n";
                });

                SSLogger.Log($"UXCam ## Properties:\r\n{props.TrimEnd('\n')}");
            }
            else
            {
                UXCam.LogEvent(uxEvent.PublishName);
                SSLogger.Log($"UXCam ## Event logged: {uxEvent.PublishName}");
            }
        }

        /// <summary>
        /// Being async void, Start cannot await this method, and a failure in GetUserTracking is
        /// not returned to it. A null record leaves the tracker stopped unless dev-debug builds a
        /// fixed local record.
        /// </summary>
        private static async void LoadAndStart()
        {
            s_tracking = await ServiceAPI.User.GetUserTracking(s_userId);
            if (Global.IsDevDebug && s_tracking == null)
            {
                s_tracking = new UserTrackingDTO
                {
                    Code = "BelriRio",
                    Roles = "App Udvikler",
                };
            }
            if (s_tracking != null) { StartTracker(); }
        }

        private static void StartTracker()
        {
            // Automatic screen naming is off, so only names passed to TrackScreen(string) are
            // tagged. The running flag is set last, so tracking calls wait until identity and the
            // Roles property (or "none") are in place.
            UXCam.SetAutomaticScreenNameTagging(false);
            UXCam.AddScreenNamesToIgnore(new List<string> { "FragmentHostActivity", "MainFeedFragmentHostActivity" });
            UXCam.DisableCrashHandling(true);
            UXCam.StartWithKey(s_key);
            UXCam.SetUserIdentity(s_tracking.Code);
            UXCam.SetUserProperty("Roles", s_tracking.Roles.NotNullAndAny() ? s_tracking.Roles : "none");
            s_running = true;
        }

        private static void enrichEvent(UXCamEvent uxEvent)
        {
            // Only events with LogEventTimeline set get timing. The duration runs from creation to
            // now; for example, created at 10:00:00 and enriched at 10:00:42 gives 42 seconds
            // before rounding.
            if (uxEvent.LogEventTimeline)
            {
                var end = DateTime.Now;
                var started = $"{uxEvent.Created.FormatDateDDMMYYYY("-")} {uxEvent.Created.FormatTimeHHMMSS()}";
                var ended = $"{end.FormatDateDDMMYYYY("-")} {end.FormatTimeHHMMSS()}";
                var durationSeconds = (end - uxEvent.Created).TotalSeconds;
                // Page sessions use "page", giving page_started, page_ended and
                // page_duration_seconds. Other timeline events fall back to "event".
                var prefix = uxEvent.EventTimelinePropertyPrefix.HasVisibleCharacters()
                    ? uxEvent.EventTimelinePropertyPrefix
                    : "event";

                uxEvent.SetProperty($"{prefix}_started", started);
                uxEvent.SetProperty($"{prefix}_ended", ended);
                uxEvent.SetProperty($"{prefix}_duration_seconds", durationSeconds.Rounded());
            }
        }
    }

    /// <summary>
    /// A named event with a creation time and a mutable property bag. The private constructor
    /// forces creation through Create or CreatePageSession, which both set event_type.
    /// </summary>
    public class UXCamEvent
    {
        private readonly Dictionary<string, object> _properties = new();

        public string Name { get; set; }
        public DateTime Created { get; set; }
        public bool LogEventTimeline { get; set; } = false;
        public string EventTimelinePropertyPrefix { get; set; } = null;
        /// <summary>
        /// Name with the configured two-segment tracking path prefix ensured in front, recomputed
        /// on every read.
        /// </summary>
        public string PublishName => $"{AlreTor.BLL.StringExtensions.EnsurePrefix(
            Name, $"{TrackingConfig.PathPrefix1}{TrackingConfig.PathSeparator}{TrackingConfig.PathPrefix2}{TrackingConfig.PathSeparator}")}";
        public Dictionary<string, object> Properties => _properties;
        public object Attachment { get; set; }
        private UXCamEvent()
        {
            Created = DateTime.Now;
        }

        public static UXCamEvent Create(string name)
        {
            var e = new UXCamEvent
            {
                Name = name
            };
            e.SetProperty("event_type", "basic");
            return e;
        }

        public static UXCamEvent CreatePageSession(string name)
        {
            var e = new UXCamEvent
            {
                Name = name,
                Attachment = new List<string>(),
                LogEventTimeline = true,
                EventTimelinePropertyPrefix = "page"
            };
            e.SetProperty("event_type", "page_session");
            return e;
        }

        public void SetProperty(string name, object value)
        {
            _properties[name] = value;
        }

        /// <summary>
        /// A page session is recognised only by event_type being "page_session". Overwriting
        /// event_type through SetProperty changes which dispatch method sends the event.
        /// </summary>
        public bool IsPageSessionEvent()
        {
            return _properties.ContainsKey("event_type")
                && _properties["event_type"].ToString() == "page_session";
        }

        /// <summary>
        /// Adds to an existing int value; a missing or non-int value is replaced by incrementBy.
        /// For example, 3 incremented by 2 becomes 5, and a missing key becomes 1 with the default.
        /// </summary>
        public void IncrementIntProperty(string name, int incrementBy = 1)
        {
            if (_properties.ContainsKey(name) && _properties[name] is int)
            {
                var currentValue = (int)_properties[name];
                currentValue = currentValue + incrementBy;
                _properties[name] = currentValue;
            }
            else
            {
                _properties[name] = incrementBy;
            }
        }
    }
}
