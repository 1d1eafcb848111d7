// The social network's login and link sharing; this build holds none of the network's SDK, so both end unsuccessful.
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace AlreTor.BLL.CurrentPlatform.Social
{
    public class FacebookManager
    {
        public static FacebookManager Instance { get; } = new FacebookManager();

        /// <summary>Told whether the last login or share went through; callers set it after starting one.</summary>
        public Action<bool> ProcessFinished { get; set; }

        Activity _activity;

        public void Initialize(Activity activity, Bundle savedInstanceState, bool enableLogin = false, bool enableSharing = false)
        {
            _activity = activity;
        }

        public void LogIn() => FinishLater(false);

        public void LogOut() { }

        public void ShareLink(string link) => FinishLater(false);

        public void HandleOnActivityResult(int requestCode, Result resultCode, Intent data) { }

        public string GetSdkVersion() => string.Empty;

        public string GetGraphApiVersion() => string.Empty;

        public string GetDefaultGraphApiVersion() => string.Empty;

        // Posted, so a ProcessFinished set right after the call is the one told.
        void FinishLater(bool success)
        {
            new Handler(Looper.MainLooper).Post(() => ProcessFinished?.Invoke(success));
        }
    }
}
