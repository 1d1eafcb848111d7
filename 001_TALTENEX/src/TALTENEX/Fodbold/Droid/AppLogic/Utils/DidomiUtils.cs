/*
 * Wraps the Didomi consent SDK behind two static flags. InitializeSdk must run first; until then
 * InitializeUI, Reset and ShowPreferences return without doing anything. InitializeUI reaches the
 * SDK at most once, until Reset clears the UI flag.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using Java.Lang;
using DidomiBinding;
using AlreTor.BLL.CurrentPlatform;
using Object = Java.Lang.Object;
using Android.App;
using AndroidX.Fragment.App;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class DidomiUtils
{
    private static bool s_sdkInitialized;
    private static bool s_uiInitialized;

    public static bool IsEnabled => s_sdkInitialized;

    public static (string, string) GetVersions()
    {
        var sdkVersion = DidomiSdk.SdkVersion();
        var bindingVersion = DidomiSdk.BindingVersion();
        
        return (sdkVersion, bindingVersion);
    }

    public static void InitializeSdk(Application app)
    {
        var initResult = DidomiSdk.Initialize(app, ApiKeys.DidomiCmpApiKey);
        SSLogger.Log("DidomiSdk :: " + initResult);
        // The flag is set whatever initResult reports, so IsEnabled means Initialize was called,
        // not that it succeeded.
        s_sdkInitialized = true;
    }

    public static void InitializeUI(FragmentActivity activity)
    {
        if (s_sdkInitialized is false)
        {
            return;
        }
        
        if (s_uiInitialized)
        {
            return;
        }

        var uiResult = DidomiSdk.InitializeUI(activity);
        SSLogger.Log("DidomiSdk :: " + uiResult);
        s_uiInitialized = true;
    }

    public static void Reset()
    {
        if (s_sdkInitialized is false)
        {
            return;
        }
        
        DidomiSdk.Reset();
        // Only the UI flag is cleared, so the next InitializeUI call reaches the SDK again; the
        // SDK flag stays set.
        s_uiInitialized = false;
    }

    public static void ShowPreferences()
    {
        if (s_sdkInitialized is false)
        {
            return;
        }
        
        // Uses whichever activity SSApplication reports as current, not one passed in by the
        // caller.
        DidomiSdk.ShowPreferences(SSApplication.CurrentActivity);
    }
}
