/*
 * Sends screen and event records to Firebase Analytics on Android, then invokes optional callbacks
 * with a TrackingInfo describing what was sent. LogScreen first records a screen_view through
 * SetScreen, then logs the configured screen event with the info's parameters through DoLogEvent,
 * which LogEvent also uses to turn parameters into a Bundle. The obsolete TrackPageView builds a
 * query-style path from the static label fields instead.
 */
using System;
using System.Linq;
using Firebase.Analytics;
using AlreTor.Analytics.Core;
using TrackingConfig = AlreTor.Analytics.Core.TrackingConfig;

namespace AlreTor.Analytics;

public static class AnalyticsTracker
{
    /// <summary>
    /// These static fields are read only by TrackPageView; LogScreen takes its event name from
    /// TrackingConfig instead.
    /// </summary>
    [Obsolete("This is now a property of Core.TrackingConfig")]
    public static string ScreenEventName = "ss_screen";
    [Obsolete]
    public static string AbsolutePathPropertyName = "absolute_path";
    [Obsolete]
    public static string TrackingLabel = "Android";

    [Obsolete]
    public static Action<TrackingInfo> DidTrackPageView { get; set; }

    /// <summary>
    /// Each callback runs after the Firebase call has been made; leaving it null simply skips the
    /// notification.
    /// </summary>
    public static Action<TrackingInfo> DidLogScreen { get; set; }
    
    public static Action<TrackingInfo> DidLogEvent { get; set; }

    public static Action<TrackingInfo> DidSetScreen { get; set; }

    /// <summary>
    /// Passing true to Obsolete makes any call to these overloads a compile error rather than a
    /// warning.
    /// </summary>
    [Obsolete("Future implementations should use LogScreen", true)]
    public static void TrackPageView(string mainPath, AnalyticsTrackingParameter[] parameters = null)
    {
        TrackPageView(mainPath, null, parameters);
    }

    [Obsolete("Future implementations should use LogScreen", true)]
    public static void TrackPageView(string mainPath, string subPath, AnalyticsTrackingParameter[] parameters = null)
    {
        void Track(string eventName, Android.OS.Bundle param) 
        {
            var firebaseAnalytics = FirebaseAnalytics.GetInstance(Android.App.Application.Context);
            firebaseAnalytics.LogEvent(eventName, param);
        }

        // Example: mainPath "home", subPath "detail", parameters a=1 and b=2 give
        // "Android/home/detail?a=1&b=2".
        var absolutePath = $"{TrackingLabel}/{mainPath}";
        if (!string.IsNullOrEmpty(subPath))
        {
            absolutePath = $"{absolutePath}/{subPath}";
        }

        var paramsBundle = new Android.OS.Bundle();

        if (parameters != null && parameters.Any())
        {
            absolutePath += "?";
            parameters.ToList().ForEach(p =>
            {
                paramsBundle.PutString(p.Name, p.Value);
                absolutePath += $"{p.Name}={p.Value}&";
            });
            // Removes the separator appended after the last parameter.
            absolutePath = absolutePath.TrimEnd('&');
        }

        paramsBundle.PutString(AbsolutePathPropertyName, absolutePath);
        Track(ScreenEventName, paramsBundle);
        
        DidTrackPageView?.Invoke((new TrackingInfo
        {
                MainPath = mainPath,
                SubPath = subPath,
                AbsolutePath = absolutePath,
                Parameters = parameters,
        }));
    }

    /// <summary>
    /// Two Firebase events are logged here, a screen_view and the configured screen event, and the
    /// callback receives the same info object.
    /// </summary>
    public static void LogScreen(Android.Content.Context context, TrackingInfo info)
    {
        SetScreen(context, info.PrefixedScreenName);
        DoLogEvent(context, TrackingConfig.ScreenEventName, info.Parameters);
        DidLogScreen?.Invoke(info);
    }

    public static void SetScreen(Android.Content.Context context, string name)
    {
        // The one name serves as both the screen name and the screen class.
        SetScreen(context, name, name);
    }

    public static void SetScreen(Android.Content.Context context, string screenName, string className)
    {
        void Track(string eventName, Android.OS.Bundle param) 
        {
            var firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
            firebaseAnalytics.LogEvent(eventName, param);
        }

        var param = new Android.OS.Bundle();
        param.PutString("screen_name", screenName);
        param.PutString("screen_class", className);
        Track("screen_view", param);
        
        DidSetScreen?.Invoke((new TrackingInfo
        {
                ScreenName = screenName,
                ClassName = className,
        }));
    }

    public static void LogEvent(Android.Content.Context context, string eventName, AnalyticsTrackingParameter[] eventParameters)
    {
        DoLogEvent(context, eventName, eventParameters);
        DidLogEvent?.Invoke(new TrackingInfo
        {
                EventName = eventName,
                Parameters = eventParameters,
        });
    }

    static void DoLogEvent(Android.Content.Context context, string eventName, AnalyticsTrackingParameter[] eventParameters)
    {
        // Null parameters leave the bundle null, so the event is logged with no parameters, while
        // an empty array sends an empty bundle.
        Android.OS.Bundle paramsBundle = null;
        if (eventParameters != null)
        {
            paramsBundle = new Android.OS.Bundle();
            eventParameters.ToList().ForEach(p =>
            {
                // Null values are replaced by the "ss_empty" marker, and a repeated name
                // overwrites the earlier value for that key.
                paramsBundle.PutString(p.Name, p.Value ?? "ss_empty");
            });
        }

        var firebaseAnalytics = FirebaseAnalytics.GetInstance(context);
        firebaseAnalytics.LogEvent(eventName, paramsBundle);
    }
}
