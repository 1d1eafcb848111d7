/*
 * Checks the analytics tracker against a Firebase Analytics instance whose LoggedEvents list
 * records each logged event. Each test clears that list first, since the instance for the
 * application context is reused between tests.
 */
using AlreTor.Analytics;
using AlreTor.Analytics.Core;
using Firebase.Analytics;
using Xunit;

namespace TALTENEX.Tests.Analytics
{
    public class AnalyticsTrackerTests
    {
        [Fact]
        public void A_logged_screen_sends_the_screen_view_then_the_screen_event_with_its_paths()
        {
            var info = new TrackingInfo("Club", "Home", new[] { new AnalyticsTrackingParameter("a", 1), new AnalyticsTrackingParameter("b", "x") });
            TrackingInfo logged = null;
            // DidLogScreen is a static hook; here it captures the TrackingInfo that LogScreen
            // passes on.
            AnalyticsTracker.DidLogScreen = i => logged = i;
            var events = FirebaseAnalytics.GetInstance(Application.Context).LoggedEvents;
            events.Clear();

            AnalyticsTracker.LogScreen(Application.Context, info);

            Assert.Same(info, logged);
            // LogScreen logs two events in this order. The screen name joins the two parts with an
            // underscore, and AbsolutePath adds the parameters as a query string in the order
            // given.
            Assert.Equal(new[] { "screen_view", TrackingConfig.ScreenEventName }, events.Select(e => e.Name));
            Assert.Equal("Club_Home", events[0].Parameters.GetString("screen_name"));
            Assert.Equal("Club_Home", events[1].Parameters.GetString("Path"));
            Assert.Equal("Club_Home?a=1&b=x", events[1].Parameters.GetString("AbsolutePath"));
        }

        [Fact]
        public void A_null_event_value_is_sent_as_the_empty_marker()
        {
            var events = FirebaseAnalytics.GetInstance(Application.Context).LoggedEvents;
            events.Clear();

            AnalyticsTracker.LogEvent(Application.Context, "tap", new[] { new AnalyticsTrackingParameter("name", (string)null) });

            // A null string value is sent as "ss_empty" rather than dropped or sent as null.
            Assert.Equal("ss_empty", events.Single().Parameters.GetString("name"));
        }
    }
}
