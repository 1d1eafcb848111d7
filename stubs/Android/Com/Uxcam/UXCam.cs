// Plain Android stand-in (stubs/): the UXCam analytics SDK's entry class. Nothing is sent; the
// calls keep what was set so the session state can be read back.
using System.Collections.Generic;

namespace Com.Uxcam
{
    public static partial class UXCam
    {
        public static string AppKey { get; private set; }
        public static bool IsSessionRunning { get; private set; }
        public static string UserIdentity { get; private set; }
        public static string CurrentScreenName { get; private set; }
        public static bool AutomaticScreenNameTagging { get; private set; } = true;
        public static bool CrashHandlingDisabled { get; private set; }
        public static List<string> ScreenNamesToIgnore { get; } = new List<string>();
        public static Dictionary<string, string> UserProperties { get; } = new Dictionary<string, string>();
        public static List<string> LoggedEvents { get; } = new List<string>();

        public static void StartWithKey(string key)
        {
            AppKey = key;
            IsSessionRunning = true;
        }

        public static void StopSessionAndUploadData()
        {
            IsSessionRunning = false;
        }

        public static void TagScreenName(string name) => CurrentScreenName = name;

        public static void LogEvent(string name) => LoggedEvents.Add(name);

        /// <summary>
        /// The properties are dropped and only the name is recorded, unlike UXCam, which sends them
        /// with the event.
        /// </summary>
        public static void LogEvent(string name, Org.Json.JSONObject properties) => LoggedEvents.Add(name);

        public static void SetAutomaticScreenNameTagging(bool enabled) => AutomaticScreenNameTagging = enabled;

        public static void AddScreenNamesToIgnore(List<string> names) => ScreenNamesToIgnore.AddRange(names);

        public static void DisableCrashHandling(bool disabled) => CrashHandlingDisabled = disabled;

        public static void SetUserIdentity(string identity) => UserIdentity = identity;

        public static void SetUserProperty(string name, string value) => UserProperties[name] = value;
    }
}
