/*
 * Configures the Gemius audience SDK and reports screen views to it. InitializeSdk sets the
 * context, app name and version, logging, collector host and script identifier, then marks the SDK
 * ready. LogScreen is reached from the analytics screen callback and does nothing until that flag
 * is set. Only production builds send page views; other builds just log the screen name that would
 * have been sent.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.Analytics.Core;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class GemiusUtils
{
    private static bool s_sdkInitialized;
    
    public static (string, string) GetVersions()
    {
        var sdkVersion = DK.Taltenex.Fodbold.Gemius.GemiusSdk.SdkVersion();
        var bindingVersion = DK.Taltenex.Fodbold.Gemius.GemiusSdk.BindingVersion();
        
        return (sdkVersion, bindingVersion);
    }

    public static void InitializeSdk(Context context)
    {
        DK.Taltenex.Fodbold.Gemius.GemiusSdk.InitializeContext(context);
        
        DK.Taltenex.Fodbold.Gemius.GemiusSdk.SetAppInfo(GemiusSettings.AppName, Global.AppVersion.ToString());

        // SDK logging follows the dev-debug flag, converted to a Java Boolean for the binding.
        DK.Taltenex.Fodbold.Gemius.GemiusSdk.SetLoggingEnabled(Global.IsDevDebug ? Java.Lang.Boolean.True : Java.Lang.Boolean.False);

        DK.Taltenex.Fodbold.Gemius.GemiusSdk.SetAudienceHitCollectorHost(GemiusSettings.StepAudienceHitCollectorHost);
        DK.Taltenex.Fodbold.Gemius.GemiusSdk.SetAudienceScriptIdentifier(GemiusSettings.TaltenexAudienceScriptIdentifier);
        
        // Set only after every setting above has been applied, so LogScreen never sends to a
        // half-configured SDK.
        s_sdkInitialized = true;
        
        SSLogger.Log("Gemius ## SDK initialized");
    }

    public static void LogScreen(Context context, TrackingInfo trackingInfo)
    {
        if (s_sdkInitialized is false)
        {
            return;
        }
        
        // The splash screen is never reported, in any build.
        if (trackingInfo.PrefixedScreenName == "fod_and_Splash")
        {
            return;
        }
        
        if (Global.IsProduction)
        {
            // Each screen is sent as a full page view, with its prefixed name under the
            // "screen_name" parameter.
            DK.Taltenex.Fodbold.Gemius.GemiusSdk.SendAudienceFullPageViewEvent(
                context,
                "screen_name",
                trackingInfo.PrefixedScreenName);
            
            SSLogger.Log("Gemius ## Logged screen: " + trackingInfo.PrefixedScreenName);
        }
        else
        {
            SSLogger.Log("Gemius ## LogScreen called with screen: " + trackingInfo.PrefixedScreenName);
            SSLogger.Log("Gemius ## NOTE: In development versions screen tracking is not passed to the SDK");
        }
    }
}
