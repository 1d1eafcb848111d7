using AlreTor.BLL.Notification;
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>A member's own things: push messages, app links, runtime log, page notifications, quarantines, persons, questionnaires.</summary>
    public class MemberJobsTests
    {
        [Fact]
        public void A_push_message_shows_a_notification_whose_tap_asks_to_open_the_news()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();

            var screen = host.Do("push:Title=Pokalfinale&Message=Se holdet til finalen&News=101");
            Assert.Contains("(notification) \"Pokalfinale\" \"Se holdet til finalen\"", screen);

            screen = host.Do("notification:Pokalfinale");
            Assert.DoesNotContain("(notification) \"Pokalfinale\"", screen);
            Assert.Contains("[AlertDialog]", screen);
            Assert.Contains("Button \"Vis nyhed\"", screen);
            host.Do("tap:OK");
        }

        [Fact]
        public void A_notification_action_button_reaches_its_receiver_which_starts_the_app_with_the_action()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            // The buttons of a category the app's notification center knows.
            host.Run(_ =>
            {
                SSNotificationCenter.Current.Categories.RemoveAll(c => c.Identifier == "ho_activity");
                SSNotificationCenter.Current.Categories.Add(new SSNotificationCategory { Identifier = "ho_activity", Actions = new[] { new SSNotificationAction { Identifier = "show_item", Title = "Vis aktivitet" } } });
                return 0;
            });

            var screen = host.Do("push:Title=Træning&Message=Træning flyttet&HO_Activity=55&Category=ho_activity");
            Assert.Contains("(notification) \"Træning\" \"Træning flyttet\" [Vis aktivitet]", screen);

            Assert.NotNull(host.Do("notification:Vis aktivitet"));
            var started = host.Run(_ => Android.App.ActivityStack.Activities.OfType<TALTENEX.Fodbold.Droid.AppUI.Root.RootActivity>().Last().Intent);
            Assert.Equal("show_item", started.GetStringExtra("action_identifier"));
            Assert.Equal(1, started.GetIntExtra("NotificationAction", 0));
        }
    }
}
