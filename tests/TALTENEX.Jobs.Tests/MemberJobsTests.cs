/*
 * Drives the shared app host through a member's features by sending it text commands such as push,
 * notification, link, tap, type and back, then checking the screen dump each command returns for
 * the expected labels. Backend routes get canned XML or JSON through Answer before the tap that
 * loads them, and posted bodies, started intents and opened links are read back afterwards. The
 * host is shared by every test, so each test first returns to the main feed through ToFeed. Tests
 * that log in wrap their steps in try/finally so that LogOut leaves the app logged out for the
 * next test.
 */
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
            ToFeed(host);

            // The push command packs its fields as name=value pairs joined by &; the returned
            // screen lists the new notification with its title and message in quotes.
            var screen = host.Do("push:Title=Pokalfinale&Message=Se holdet til finalen&News=101");
            Assert.Contains("(notification) \"Pokalfinale\" \"Se holdet til finalen\"", screen);

            // Tapping the notification by its title takes it off the screen's notification list
            // and raises an alert dialog whose button offers to open the news.
            screen = host.Do("notification:Pokalfinale");
            Assert.DoesNotContain("(notification) \"Pokalfinale\"", screen);
            Assert.Contains("[AlertDialog]", screen);
            Assert.Contains("Button \"Vis nyhed\"", screen);
            // Closes the dialog, so it doesn't take the taps of whichever test runs next on the
            // shared host.
            host.Do("tap:OK");
        }

        [Fact]
        public void A_commercial_push_dialog_shows_its_message_with_the_break_tags_as_line_breaks()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);

            // The dialog message holds a break tag between its two lines; the other
            // Commercial_Dialog fields give its title, image, button and text alignment.
            Assert.NotNull(host.Do("push:Title=Tilbud&Message=Se tilbuddet&Commercial_Dialog=1&Commercial_Dialog_Title=Sommertilbud&Commercial_Dialog_Message=Linje et<br/>Linje to&Commercial_Dialog_ImageUrl=https://sponsor.football-app.example/banners/feed.png&Commercial_Dialog_ButtonText=Se mere&Commercial_Dialog_ButtonUrl=https://sponsor.example/kampagne&Commercial_Dialog_MessageTekstAlignment=left"));
            var screen = host.Do("notification:Tilbud");

            // The dialog title was pushed in mixed case but shows in capitals.
            Assert.Contains("TextView \"SOMMERTILBUD\"", screen);
            // The expected label joins the two lines with a space, and the raw tag must appear
            // nowhere on the screen.
            Assert.Contains("FDKLabel \"Linje et Linje to\"", screen);
            Assert.DoesNotContain("<br/>", screen);
            host.Do("back");
        }

        [Fact]
        public void A_notification_action_button_reaches_its_receiver_which_starts_the_app_with_the_action()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);
            // The buttons of a category the app's notification center knows.
            host.Run(_ =>
            {
                // RemoveAll first, so the shared notification center never holds the category
                // twice when it already has one from an earlier run.
                SSNotificationCenter.Current.Categories.RemoveAll(c => c.Identifier == "ho_activity");
                SSNotificationCenter.Current.Categories.Add(new SSNotificationCategory { Identifier = "ho_activity", Actions = new[] { new SSNotificationAction { Identifier = "show_item", Title = "Vis aktivitet" } } });
                return 0;
            });

            // Category=ho_activity ties the push to the registered category, so the notification
            // line ends with the action's title in brackets.
            var screen = host.Do("push:Title=Træning&Message=Træning flyttet&HO_Activity=55&Category=ho_activity");
            Assert.Contains("(notification) \"Træning\" \"Træning flyttet\" [Vis aktivitet]", screen);

            Assert.NotNull(host.Do("notification:Vis aktivitet"));
            // The newest RootActivity on the activity stack is the one the action's receiver
            // started, so its Intent carries what the receiver passed on.
            var started = host.Run(_ => Android.App.ActivityStack.Activities.OfType<TALTENEX.Fodbold.Droid.AppUI.Root.RootActivity>().Last().Intent);
            Assert.Equal("show_item", started.GetStringExtra("action_identifier"));
            // GetIntExtra's default of 0 makes a missing NotificationAction extra fail this check
            // instead of passing by chance.
            Assert.Equal(1, started.GetIntExtra("NotificationAction", 0));
            ToFeed(host);
        }

        [Fact]
        public void A_push_message_with_an_external_link_opens_the_whole_link_query_included()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);

            // EscapeDataString keeps the link's own ? and & inside the ExternalLinkUrl value;
            // unescaped, b=2 would look like a separate field of the push.
            host.Do("push:Title=Tilbud&Message=Se tilbuddet&ExternalLinkUrl=" + Uri.EscapeDataString("https://sponsor.example/kampagne?a=1&b=2"));
            host.Do("notification:Tilbud");

            // The opened URI must hold both query parameters, which shows the link was not cut at
            // its first &.
            Assert.Contains(new Uri("https://sponsor.example/kampagne?a=1&b=2"), Microsoft.Maui.ApplicationModel.Browser.Opened);
            ToFeed(host);
        }

        [Fact]
        public void An_app_link_opens_the_page_it_names_here_the_runtime_log()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);

            var screen = host.Do("link:https://web.club.example/fodboldapp?page=RuntimeLog");

            // The dump's first line names the top activity in brackets, so the link opened a new
            // host activity for the runtime log page.
            Assert.StartsWith("[FragmentHostActivity]", screen);
            Assert.Contains("FDKLabel \"SERVICE LOG\"", screen);
            Assert.Contains("FDKLabel \"Filtre\"", screen);
        }

        [Fact]
        public void An_alert_still_open_when_an_app_link_opens_another_page_gives_its_caller_an_answer()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);

            // Starts an alert on the app's side and keeps its pending answer as a task; the alert
            // is not answered here.
            var answered = host.Run(_ => AlreTor.BLL.RxUI.RxInteraction.Command.AwaitAlertDialog("Kampen er flyttet", "Info", "OK", true));
            // Settle lets the app finish showing the alert before Screen takes the dump.
            Assert.Contains("TextView \"Kampen er flyttet\"", host.Run(_ => { AndroidHost.Host.Settle(); return AndroidHost.Host.Screen(); }));
            Assert.NotNull(host.Do("link:https://web.club.example/fodboldapp?page=RuntimeLog"));

            // Opening another page through the link must complete the alert's task within five
            // seconds; otherwise Wait returns false and the test fails.
            Assert.True(answered.Wait(5000));
            ToFeed(host);
            host.Do("tap:OK");
        }
    
        [Fact]
        public void A_clubs_quarantines_tab_shows_the_bookings_the_backend_gave()
        {
            var host = AppOnHost.Shared;
            var feed = ToFeed(host);
            // Route keys put the query after @ and the answer's format as the extension; the
            // search answers one club with ID 8, which the info and booking routes are keyed by.
            host.Answer("appservice.football-app.example/GetClubSearch/valby.xml",
                "<Clubs><Club><ID>8</ID><Name>Valby BK</Name><ClubGUID>6f1c2a3b-0000-4000-8000-000000000008</ClubGUID><IsPrimary>false</IsPrimary><Union><ID>1</ID><Name>Fodboldforbundet</Name></Union><RequestDenied>false</RequestDenied><RequestDeniedText></RequestDeniedText></Club></Clubs>");
            host.Answer("appservice.football-app.example/GetClubInfo/8.xml", "<ClubInfo><Name>Valby BK</Name><Number>8</Number><City>Valby</City><Zip>2500</Zip><MemberOf>Fodboldforbundet</MemberOf></ClubInfo>");
            // One quarantine row; its player, team and pool come back as labels on the tab.
            host.Answer("webapi.club.example/api/Booking/GetClubPlayerBooking@DeviceID=7&ClubId=8.json",
                "[{\"PlayerName\":\"Jonas Berg\",\"TeamName\":\"Valby BK 2\",\"RowName\":\"Serie 1\",\"PoolName\":\"Pulje 7\",\"MatchDate\":\"2026-11-28T14:00:00\",\"Points\":4,\"StartDate\":\"2026-12-01T00:00:00\",\"EndDate\":\"2026-12-20T00:00:00\"}]");

            // The type command names the field by the text it holds now, then gives the new text
            // after =; with an empty search field this becomes "type:=Valby".
            Assert.NotNull(host.Do($"type:{SearchBarText(feed)}=Valby"));
            Assert.NotNull(host.Do("tap:Valby BK"));
            var screen = host.Do("tap:Karantæner");

            Assert.Contains("FDKLabel \"Jonas Berg\"", screen);
            Assert.Contains("FDKLabel \"Valby BK 2\"", screen);
            Assert.Contains("FDKLabel \"Pulje 7\"", screen);
            Assert.Contains("FDKLabel \"Karantænepoint\"", screen);
        }

        [Fact]
        public void A_member_invites_a_contact_person_from_the_profiles_contact_persons()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);
            LogIn(host);
            try
            {
                // The invite route key carries the person and user ids the sign-in in LogIn
                // answered, along with the typed e-mail.
                host.Answer("webapi.club.example/api/Person/SendPersonPlayerContactInvite@personId=9001&emails=far@example.org&deviceId=7&userId=501.json",
                    "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

                Assert.NotNull(host.Do("tap:Go to the profile page"));
                Assert.NotNull(host.Do("tap:Contact persons"));
                var screen = host.Do("tap:Invite");
                Assert.Contains("FDKLabel \"SEND E-MAIL\"", screen);
                // The empty name before = picks the dialog's empty e-mail field.
                Assert.NotNull(host.Do("type:=far@example.org"));
                screen = host.Do("tap:Send");

                // The dialog closes only on the backend's success; a failure keeps it with an alert.
                Assert.DoesNotContain("SEND E-MAIL", screen);
                Assert.DoesNotContain("kunne ikke sendes", screen);
            }
            finally { LogOut(host); }
        }

        /// <summary>The passport's empty lists and a player certificate request with questionnaire 3.</summary>
        static void AnswerCertificateRequest(AppOnHost host)
        {
            // Six passport routes share this query and are all answered with empty lists.
            const string person = "PersonID=9001&DeviceID=7";
            foreach (var route in new[] { "Player/GetPlayerCertificateList", "Person/GetPersonClubRelationsDistinctClubs", "Player/GetPlayerClubs", "Player/GetPlayerCertificateAdditional", "Person/GetPersonClubAssignments", "Person/GetPersonTeamAssignments" })
                host.Answer($"webapi.club.example/api/{route}@{person}.json", "[]");
            host.Answer("webapi.club.example/api/ImageAccept/GetPersonClubImages@DeviceID=7&PersonID=9001.json", "[]");
            host.Answer("webapi.club.example/api/ImageAccept/GetDisplayPersonClubImageAcceptClubType@DeviceID=7&PersonID=9001.json", "false");
            host.Answer("webapi.club.example/api/Person/GetPassport@UserID=501&DeviceID=7.json", "{\"UserID\":501,\"Person\":{\"ID\":9001,\"FirstName\":\"Anna\",\"LastName\":\"Holm\"}}");
            // One pending request with HasQuestionnaire true and QuestionnaireId 3, which the
            // GetQuestionnaire key below matches by id=3.
            host.Answer("webapi.club.example/api/Player/GetPlayerCertificateRequestList@personId=9001&deviceId=7.json",
                "[{\"Id\":71,\"ClubName\":\"Valby BK\",\"PlayerName\":\"Lars Holm\",\"SportName\":\"Fodbold\",\"StatusName\":\"Afventer\",\"Created\":\"2026-12-10T10:00:00\",\"HasQuestionnaire\":true,\"QuestionnaireId\":3,\"Club\":{\"Id\":8,\"Name\":\"Valby BK\"}}]");
            host.Answer("webapi.club.example/api/Questionnaire/GetQuestionnaire@id=3&deviceId=7.json", "{\"Id\":3,\"IntroText\":\"Svar på spørgsmålene\",\"ButtonText\":\"Send svar\"}");
        }

        [Fact]
        public void A_player_certificate_request_opens_its_questionnaire_with_the_first_question()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);
            LogIn(host);
            try
            {
                // GetNextQuestion is answered by each test after this call, so each test gives its
                // own first question.
                AnswerCertificateRequest(host);
                host.Answer("webapi.club.example/api/Questionnaire/GetNextQuestion@questionnaireId=3&deviceId=7.json",
                    "{\"Id\":31,\"AnswerTypeId\":1,\"Text\":\"Har spilleren spillet i en anden klub i år?\",\"IsRequired\":true,\"AnswerOptionList\":[{\"Id\":311,\"Text\":\"Ja\"},{\"Id\":312,\"Text\":\"Nej\"}]}");

                // The app link with subpath=Player opens the passport's player part, where the
                // request shows by its club's name.
                Assert.Contains("FDKLabel \"Valby BK\"", host.Do("link:https://web.club.example/fodboldapp?page=Passport&subpath=Player"));
                var screen = host.Do("tap:Godkend / afvis anmodning");

                Assert.Contains("FDKLabel \"Anmodning om spillercertifikat\"", screen);
                Assert.Contains("FDKLabel \"Har spilleren spillet i en anden klub i år?\"", screen);
                Assert.Contains("FDKLabel \"Nej\"", screen);
            }
            finally { LogOut(host); }
        }

        [Fact]
        public void A_questionnaires_text_question_gives_a_field_to_write_the_answer_in()
        {
            var host = AppOnHost.Shared;
            ToFeed(host);
            LogIn(host);
            try
            {
                AnswerCertificateRequest(host);
                // A text question (AnswerTypeId 4) has no answer options: the answer is written.
                host.Answer("webapi.club.example/api/Questionnaire/GetNextQuestion@questionnaireId=3&deviceId=7.json",
                    "{\"Id\":32,\"AnswerTypeId\":4,\"Text\":\"Hvorfor skifter spilleren klub?\",\"IsRequired\":false,\"FreeTextOptionText\":\"Skriv begrundelsen\"}");

                Assert.Contains("FDKLabel \"Valby BK\"", host.Do("link:https://web.club.example/fodboldapp?page=Passport&subpath=Player"));
                var screen = host.Do("tap:Godkend / afvis anmodning");

                // The question's form, with the text field under its title.
                Assert.Contains("FDKLabel \"Hvorfor skifter spilleren klub?\"", screen);
                // Substring from the question's title checks that the text field comes after the
                // title in the dump; the Contains above makes sure the title is there.
                Assert.Contains("TextInputEditText #textinput", screen.Substring(screen.IndexOf("Hvorfor skifter spilleren klub?")));
            }
            finally { LogOut(host); }
        }

        // Back to the main feed; the splash the app shows on a return to it (after its own splash
        // screen, a pause of more than a second) is closed with back, as a user does.
        static string ToFeed(AppOnHost host)
        {
            var screen = host.ToMainFeed();
            // Backs out one overlay at a time; a screen without one is returned at once.
            while (screen.Contains("[FullScreenOverlayView]"))
                screen = host.Do("back");
            return screen;
        }

        // What the drawer's club search field holds now (an earlier test may have typed into it).
        static string SearchBarText(string screen)
        {
            var lines = screen.Split('\n');
            // The field's line follows the SearchBarView line; if none is found, FindIndex gives
            // -1 and the first line is read instead.
            var field = lines[Array.FindIndex(lines, l => l.Trim() == "SearchBarView") + 1].Trim();
            // For a line EditText "Valby", the range drops the prefix and the closing quote and
            // gives Valby; any other line gives an empty string.
            return field.StartsWith("EditText \"") ? field["EditText \"".Length..^1] : "";
        }

        // Logs out from the profile page, so that the tests after see the app logged out.
        static void LogOut(AppOnHost host)
        {
            // The logout route is answered before the tap that calls it.
            host.Answer("webapi.club.example/api/User/LogoutUser@deviceId=7.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");
            ToFeed(host);
            host.Do("tap:Go to the profile page");
            // After logging out, the drawer offers LOG IND again.
            Assert.Contains("LOG IND", host.Do("tap:Log out"));
        }

        // Logs in through the drawer's LOG IND with the sign-in route answered.
        static void LogIn(AppOnHost host)
        {
            // The sign-in answer gives user 501 and person 9001, the ids the profile and passport
            // route keys use.
            host.Answer("webapi.club.example/api/User/GetUserByCredentials@deviceId=7.json",
                "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":501,\"UserName\":\"anna\",\"PersonId\":9001,\"FirstName\":\"Anna\",\"LastName\":\"Holm\",\"Email\":\"anna@example.org\"}}");
            // When the tap gives null, LogIn returns without typing the credentials.
            if (host.Do("tap:LOG IND") == null)
                return;
            host.Do("type:Username=anna");
            host.Do("type:Password=hemmelig");
            // After signing in, the header shows the user's full name in capitals.
            Assert.Contains("ANNA HOLM", host.Do("tap:Log in"));
        }
}
}
