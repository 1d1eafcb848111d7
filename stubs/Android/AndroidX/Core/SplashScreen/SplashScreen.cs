// Plain stand-in (stubs/) for AndroidX's splash screen: installing it on an activity keeps no screen, as nothing draws.
namespace AndroidX.Core.SplashScreen
{
    public partial class SplashScreen : Java.Lang.Object
    {
        SplashScreen(global::Android.App.Activity activity) { Activity = activity; }

        public global::Android.App.Activity Activity { get; }

        public static SplashScreen InstallSplashScreen(global::Android.App.Activity activity) => new SplashScreen(activity);
    }
}
