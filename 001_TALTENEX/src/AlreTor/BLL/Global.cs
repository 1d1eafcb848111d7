using System;
using System.Net;
using Newtonsoft.Json;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DAL.Remote.Service;
using Version = AlreTor.BLL.Sys.Version;

namespace AlreTor.BLL
{
    /// <summary>
    /// What the library knows about the running app: its name, platform, version and run mode, the
    /// OS version, and a few process-wide flags. Filled once by Init at start-up; a restored
    /// process gets it back through RestoreState.
    /// </summary>
    public static class Global
    {
        public static string AppName { get; set; }

        public static Platform AppPlatform { get; set; }

        public static Version AppVersion { get; set; }

        public static Version OSVersion { get; set; }

        public static DateTime AppStartTime { get; set; }

        /// <summary>True until the first screen has been shown.</summary>
        public static bool IsAppStart { get; set; } = true;

        public static bool IsAppRestarting { get; set; }

        /// <summary>The identifier of the form control that keeps the keyboard focus across reloads.</summary>
        public static string StickyFocusControlID { get; set; }

        /// <summary>A build in any run mode but Production.</summary>
        public static bool IsDev => AppVersion?.IsDevelopment ?? false;

        public static bool IsProduction => !IsDev;

        /// <summary>A development build that is also a debug build of the library.</summary>
        public static bool IsDevDebug
        {
            get
            {
#if DEBUG
                return IsDev;
#else
                return false;
#endif
            }
        }

        public static void Init(string appName, string appVersion, int appVersionBuild, string appBundleIdentifier, string osVersion, Platform platform, Version.ApplicationRunmode runmode)
        {
            AppName = appName;
            AppPlatform = platform;
            AppVersion = new Version(appVersion, appVersionBuild, appBundleIdentifier, runmode);
            OSVersion = new Version(osVersion, 0, "", false);
        }

        /// <summary>
        /// For a process the system recreated: Init from the app's package (when not done yet) with
        /// the given run mode, and the production and test services from the saved settings
        /// (those not set yet; a service without a URL stays unset).
        /// </summary>
        public static void InitIfNeeded(Android.Content.Context context, Version.ApplicationRunmode runmode,
                                        string prodUrl, string prodUserName, string prodPassword, bool prodIsWebApi,
                                        string testUrl, string testUserName, string testPassword, bool testIsWebApi)
        {
            if (AppVersion == null)
            {
                var packageInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
                Init(packageInfo.PackageName, packageInfo.GetAndroidVersionName(), packageInfo.GetAndroidVersionCode(), context.PackageName, Android.OS.Build.VERSION.Release, Platform.Android, runmode);
            }

            ServiceInfo.DefaultService ??= NewService(prodUrl, prodUserName, prodPassword, prodIsWebApi);
            ServiceInfo.DefaultTestService ??= NewService(testUrl, testUserName, testPassword, testIsWebApi);
        }

        static ServiceInfo NewService(string url, string userName, string password, bool isWebApi)
        {
            if (string.IsNullOrEmpty(url))
                return null;
            var credentials = userName != null ? new NetworkCredential(userName, password) : null;
            return new ServiceInfo(url, credentials) { IsWebApi = isWebApi };
        }

        class State
        {
            public string AppName { get; set; }
            public Platform AppPlatform { get; set; }
            public Version AppVersion { get; set; }
            public Version OSVersion { get; set; }
            public DateTime AppStartTime { get; set; }
        }

        /// <summary>The values Init set, as JSON for a saved-instance bundle.</summary>
        public static string GetStateRestorableData()
        {
            return JsonConvert.SerializeObject(new State
            {
                AppName = AppName,
                AppPlatform = AppPlatform,
                AppVersion = AppVersion,
                OSVersion = OSVersion,
                AppStartTime = AppStartTime
            });
        }

        /// <summary>Sets back what GetStateRestorableData gave; null or blank data changes nothing.</summary>
        public static void RestoreState(string data)
        {
            if (string.IsNullOrWhiteSpace(data))
                return;
            var state = JsonConvert.DeserializeObject<State>(data);
            AppName = state.AppName;
            AppPlatform = state.AppPlatform;
            AppVersion = state.AppVersion;
            OSVersion = state.OSVersion;
            AppStartTime = state.AppStartTime;
        }
    }
}
