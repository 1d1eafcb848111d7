/*
 * Receives web and custom-scheme links, passes the link text to the notification center, then
 * routes into the app and closes itself straight away. OnCreate checks whether the app's current
 * activity is a fragment host and stores the answer in _resume. OnResume acts on that answer: when
 * it is set, the main feed is brought back to the front; otherwise the root activity is started as
 * a new task.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.AppCompat.App;
using AndroidX.Core.SplashScreen;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Notification;
using System;
using System.Reactive;
using Action = System.Action;
using Debug = System.Diagnostics.Debug;

namespace TALTENEX.Fodbold.Droid.AppUI.Root
{
    [Activity(Theme = "@style/SplashTheme.Start", MainLauncher = false, NoHistory = true, Exported = true, ScreenOrientation = ScreenOrientation.Portrait)]
    [IntentFilter([Android.Content.Intent.ActionView], Categories = [Android.Content.Intent.CategoryDefault, Android.Content.Intent.CategoryBrowsable], DataSchemes = ["http", "https", "fodboldapp"], DataPathPrefixes = ["/fodboldapp", "fodboldapp", "/fodboldapp/*", "/uni", "uni", "/uni/*"], DataHosts = ["web.club.example", "webtest.club.example"], AutoVerify = true)]
    public class AppLinkInterceptionActivity : AppCompatActivity
    {
        /// <summary>
        /// Set in OnCreate when a fragment host activity is already current, so OnResume returns to
        /// it instead of starting from the root.
        /// </summary>
        bool _resume = false;

        protected override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            if ((int)Android.OS.Build.VERSION.SdkInt >= 31)
            {
                AndroidX.Core.SplashScreen.SplashScreen.InstallSplashScreen(this);
            }

            _resume = false;

            if (SSApplication.CurrentActivity is AppUI.Base.FragmentHostActivity)
            {
                // The transparent theme is set before base.OnCreate so that it takes effect, which
                // keeps this pass-through activity from drawing over the running screen.
                this.SetTheme(this.Resources.GetIdentifier("Theme.Transparent", "style", this.PackageName));
                _resume = true;
            }

            base.OnCreate(savedInstanceState);
        }

        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            base.OnNewIntent(intent);
        }

        protected override void OnResume()
        {
            base.OnResume();

            if (this.Intent.Data != null)
            {
                SSNotificationCenter.Current.AddDeepLink(this.Intent.Data.ToString());
            }

            if (_resume)
            {
                var nextIntent = new Intent(SSApplication.CurrentActivity, typeof(MainFeedFragmentHostActivity));
                nextIntent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(nextIntent);
                App.ClearActivityTransitions(SSApplication.CurrentActivity);
            }
            else
            {
                var nextIntent = new Intent(SSApplication.CurrentActivity, typeof(RootActivity));
                nextIntent.AddFlags(ActivityFlags.NewTask);
                StartActivity(nextIntent);
            }
            // Finishing here, together with NoHistory, keeps this activity out of the back stack.
            this.Finish();
        }
    }
}
