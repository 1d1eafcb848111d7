/*
 * An empty activity that takes all its behavior from FragmentHostActivity. It runs in portrait,
 * single-task mode and handles keyboard, orientation and screen-size changes itself instead of
 * being recreated.
 */
using Android.App;
using Android.Content.PM;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppUI.Base;

namespace TALTENEX.Fodbold.Droid.AppUI.Root
{
    [Activity(
        Label = "MainFeedFragmentHostActivity",
        ScreenOrientation = ScreenOrientation.Portrait,
        LaunchMode = LaunchMode.SingleTask,
        ConfigurationChanges = ConfigChanges.Keyboard |
            ConfigChanges.KeyboardHidden |
            ConfigChanges.Orientation |
            ConfigChanges.ScreenLayout |
            ConfigChanges.ScreenSize |
            ConfigChanges.SmallestScreenSize)]
    public class MainFeedFragmentHostActivity : FragmentHostActivity
    {

    }
}
