/*
 * Sets up app-wide analytics at startup. It logs a library info line, configures screen naming,
 * path prefixes and tracing, and initializes Firebase with the given context. It then installs
 * callbacks that the tracker invokes after each screen or event is logged. The screen callback
 * forwards every screen to GemiusUtils.LogScreen, so Gemius screen tracking depends on this method
 * having run.
 */
using Android.Content;
using Android.OS;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.Analytics;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.LocalDB.SQLite.Droid;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public static class AnalyticsUtils
{
	public static void InitAnalytics(Context context)
	{
		SSLogger.Log("Lib info ## AlreTor.Analytics\r\n > Version: 24\r\n > Framework: .NET 9.0");
		
		TrackingConfig.ScreenEventName = "taltenex_screen";
		
		TrackingConfig.PathPrefix1 = "fod";
		TrackingConfig.PathPrefix2 = "and";
		TrackingConfig.Trace = true;
		
		Firebase.FirebaseApp.InitializeApp(context);
		
		AnalyticsTracker.DidLogScreen = (tracking) =>
		{
			// Trace lines are written only in dev-debug builds; the Gemius forward below runs in
			// every build.
			if (Global.IsDevDebug && TrackingConfig.Trace &&  tracking.TraceString != null)
			{
				SSLogger.Log($"AlreTor.Analytics - LogScreen: {TrackingConfig.TraceParameterSeparator} {tracking.TraceString}");
			}

			GemiusUtils.LogScreen(context, tracking);
		};

		AnalyticsTracker.DidLogEvent = (tracking) =>
		{
			if (Global.IsDevDebug && TrackingConfig.Trace &&  tracking.TraceString != null)
			{
				SSLogger.Log($"AlreTor.Analytics - LogEvent: {TrackingConfig.TraceParameterSeparator} {tracking.TraceString}");
			}
		};
	}
}
