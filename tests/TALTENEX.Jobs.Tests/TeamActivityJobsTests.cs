/*
 * Logs a coach in on the shared app host, answers the team, activity, comment and message routes
 * with canned JSON or XML, and drives the coach's team pages from the drawer's Træner menu. Each
 * test calls LoggedIn, which logs out any other user and signs the coach in, and then
 * TeamWithActivity, which answers the team and its one activity; some tests answer single routes
 * again after that. Tests check the screen dumps the host returns and the bodies the app posted.
 * xUnit calls Dispose after each test, which closes leftover dialogs and logs the coach out.
 */
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>Jobs 18, 17 and 34: the coach's team activities (sign-up, create), an activity's comments and its page notification, reached from the drawer's main menu after logging in.</summary>
    public class TeamActivityJobsTests : IDisposable
    {
        /// <summary>The coach logs out again after each test, so that the next test of any class starts from LOG IND.</summary>
        public void Dispose()
        {
            var host = AppOnHost.Shared;
            var screen = host.ToMainFeed();
            // The dump's first line is the activity in brackets; any later line starting with a
            // bracket, such as [AlertDialog], is an open window that back closes, at most five
            // times so a screen that never clears can't loop forever.
            for (var i = 0; i < 5 && screen.Split('\n').Skip(1).Any(l => l.StartsWith('[')); i++)
                screen = host.Do("back");
            // Only the coach is logged out here; a header with any other text is left as it is.
            if (AppOnHost.HeaderName(screen) == "METTE HOLM")
            {
                host.Do("tap:METTE HOLM");
                host.Do("tap:Log out");
                host.ToMainFeed();
            }
        }

        const string Api = "webapi.club.example/api/";
        const string AppService = "appservice.football-app.example/";

        /// <summary>
        /// The coach's sign-in answer: user 501 and person 9001 are the ids that later route keys
        /// such as GetMenuList and GetHOTeams carry.
        /// </summary>
        const string SignIn = "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":501,\"UserName\":\"traener\",\"PersonId\":9001,\"FirstName\":\"Mette\",\"LastName\":\"Holm\",\"Gender\":2,\"DOB\":\"1985-04-02T00:00:00\",\"Email\":\"mette@club.example\",\"CountryId\":1}}";

        /// <summary>
        /// Plain success answer shared by the insert, update and logout routes.
        /// </summary>
        const string Ok = "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}";

        /// <summary>The coach logged in through the drawer's LOG IND (another test's user logs out first), with the coach's items in the main menu.</summary>
        static AppOnHost LoggedIn()
        {
            var host = AppOnHost.Shared;
            // The sign-in route is answered under both keys, with and without the deviceId query.
            host.Answer(Api + "User/GetUserByCredentials.json", SignIn);
            host.Answer(Api + "User/GetUserByCredentials@deviceId=7.json", SignIn);
            host.Answer(Api + "User/LogoutUser.json", Ok);
            // A dialog another test left open takes the taps: back closes it, as on a device.
            var screen = host.ToMainFeed();
            for (var i = 0; i < 5 && screen.Split('\n').Skip(1).Any(l => l.StartsWith('[')); i++)
                screen = host.Do("back");
            var user = AppOnHost.HeaderName(screen);
            // Another test's user is logged out first, then the header is read again from the main
            // feed.
            if (user != "LOG IND" && user != "METTE HOLM")
            {
                Assert.NotNull(host.Do("tap:" + user));
                Assert.NotNull(host.Do("tap:Log out"));
                user = AppOnHost.HeaderName(host.ToMainFeed());
            }
            // Logs in only when the header offers LOG IND; a coach who is already logged in skips
            // this.
            if (user == "LOG IND")
            {
                Assert.NotNull(host.Do("tap:LOG IND"));
                host.Do("type:Username=traener");
                host.Do("type:Password=hemmelig");
                Assert.Equal("METTE HOLM", AppOnHost.HeaderName(host.Do("tap:Log in")));
            }
            // One menu item, Holdaktiviteter in category Træner, which FromMenu taps; its key
            // needs user 501, so it is answered after the login.
            host.Answer(Api + "Menu/GetMenuList@UserId=501&DeviceId=7.json",
                "[{\"Id\":1801,\"Name\":\"Holdaktiviteter\",\"CategoryId\":18,\"CategoryName\":\"Træner\",\"CategoryPriority\":6,\"PageName\":\"HOPage\",\"Priority\":1}]");
            host.ToMainFeed();
            host.Run(_ =>
            {
                // Sends true on the ReloadMainMenu contract, and Settle lets the app finish
                // handling it before the tests tap the menu.
                ReactiveUI.MessageBus.Current.SendMessage(true, "ReloadMainMenu");
                AndroidHost.Host.Settle();
                return 0;
            });
            return host;
        }

        /// <summary>The team U12 Drenge with its activity "Træning tirsdag", the person in the given role; the activity's page data.</summary>
        static void TeamWithActivity(AppOnHost host, string role = "Coach")
        {
            // The role is put into the team XML, so a test can make the person a player instead of
            // a coach; the ClubGUID matches the activity's ClubId below.
            host.Answer(AppService + "GetHOTeams/9001.xml",
                $"<Teams><Team><Id>5501</Id><Name>U12 Drenge</Name><ClubGUID>3f2a6c1e-0b4d-4e8a-9f00-0000000000b1</ClubGUID><ClubId>1201</ClubId><ClubName>Boldklubben Nord</ClubName><ContactPerson><ID>9001</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></ContactPerson><Role>{role}</Role><TeamPerson><ID>7701</ID><TeamAssignmentName>Træner</TeamAssignmentName></TeamPerson><FodaGenderId>Male</FodaGenderId><SportId>1</SportId></Team></Teams>");
            // One activity, id 9901, which the tests open by its name.
            host.Answer(Api + "TeamActivity/GetTeamActivityList.json",
                "[{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"StartTime\":\"2027-01-12T17:00:00\",\"TypeId\":1,\"TeamId\":5501,\"ClubId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"RoleId\":1,\"SignUpStatus\":{\"Id\":2,\"Name\":\"Tilmeldt\"},\"SignUpCountList\":[{\"SignUpStatus\":{\"Id\":2,\"Name\":\"Tilmeldt\"},\"Count\":8,\"Priority\":1}]}]");
            // The person has no sign-up yet, so the page shows "Ikke svaret"; the two buttons
            // carry sign-up status ids 2 and 1.
            host.Answer(Api + "TeamActivity/GetTeamActivityPerson.json",
                "{\"Id\":null,\"SignUpStatusId\":null,\"SignUpStatusName\":\"Ikke svaret\",\"Created\":\"2026-12-01T10:00:00\",\"TeamActivity\":{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"TypeId\":1,\"TypeName\":\"Træning\",\"Description\":\"Husk drikkedunk\",\"StartTime\":\"2027-01-12T17:00:00\",\"EndTime\":\"2027-01-12T18:30:00\",\"MeetingPlace\":\"Bane 2\",\"TeamAlias\":\"U12 Drenge\",\"IsOpenForSignup\":true,\"IsOpenForSignoff\":true,\"SignUpCountList\":[],\"FileList\":[]},\"lButtons\":[{\"SignupStatusButtonId\":2,\"ButtonText\":\"Tilmeld\"},{\"SignupStatusButtonId\":1,\"ButtonText\":\"Afmeld\"}]}");
        }

        [Fact]
        public void Team_activity_sign_up_posts_the_persons_answer()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            host.Answer(Api + "TeamActivity/InsertTeamActivityPerson.json", Ok);

            host.FromMenu("Træner", "Holdaktiviteter");
            var activity = host.Do("tap:Træning tirsdag");
            Assert.Contains("FDKLabel \"Husk drikkedunk\"", activity);
            Assert.Contains("FDKLabel \"Ikke svaret\"", activity);

            // The first Tilmeld opens the dialog; the second Tilmeld below is the dialog's own
            // confirm button.
            var dialog = host.Do("tap:Tilmeld");
            Assert.Contains("TextView \"TILMELD\"", dialog);
            Assert.NotNull(host.Do("type:Skriv evt. en kommentar...=Jeg kommer"));
            Assert.NotNull(host.Do("tap:Tilmeld"));

            // Status id 2 comes from the Tilmeld button's SignupStatusButtonId, and the comment is
            // the text typed in the dialog.
            Assert.Contains(host.Posted("/TeamActivity/InsertTeamActivityPerson"), body =>
                body.Contains("\"ActivityId\":9901") && body.Contains("\"SignUpStatusId\":2") && body.Contains("\"Comment\":\"Jeg kommer\""));
        }

        [Fact]
        public void Team_activity_with_a_price_and_no_fee_shows_the_price_as_its_total()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            // Answers the person route again, with payment on, a price of 150, no fee field and no
            // buttons.
            host.Answer(Api + "TeamActivity/GetTeamActivityPerson.json",
                "{\"Id\":null,\"SignUpStatusId\":null,\"SignUpStatusName\":\"Ikke svaret\",\"Created\":\"2026-12-01T10:00:00\",\"TeamActivity\":{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"TypeId\":1,\"TypeName\":\"Træning\",\"StartTime\":\"2027-01-12T17:00:00\",\"EndTime\":\"2027-01-12T18:30:00\",\"PaymentActivated\":true,\"Price\":150,\"SignUpCountList\":[],\"FileList\":[]},\"lButtons\":[]}");

            host.FromMenu("Træner", "Holdaktiviteter");
            var activity = host.Do("tap:Træning tirsdag");
            Assert.Contains("Pris i alt", activity);
            // Splitting on the amount gives one piece more than it occurs: two occurrences, the
            // price and the total, give three pieces.
            Assert.Equal(2, activity.Split("150 kr.").Length - 1);
        }

        [Fact]
        public void Team_activity_create_posts_the_new_activity()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            // The type's DefaultSignupTypeId 1 matches the one sign-up type, so picking Træning
            // fills the sign-up type field.
            host.Answer(Api + "TeamActivity/GetTeamActivityTypeList.json", "[{\"Id\":1,\"Name\":\"Træning\",\"DefaultSignupTypeId\":1,\"IsActive\":true}]");
            host.Answer(Api + "TeamActivity/GetTeamActivitySignUpTypeList.json", "[{\"Id\":1,\"Name\":\"Tilmelding\"}]");
            host.Answer(Api + "TeamActivity/InsertTeamActivity.json", "{\"IsSuccess\":true,\"ReturnValue\":9902,\"MessageText\":\"Aktiviteten er oprettet\"}");

            host.FromMenu("Træner", "Holdaktiviteter");
            var create = host.Do("tap:Opret aktivitet");
            Assert.Contains("FDKLabel \"OPRET AKTIVITET\"", create);
            // An unset field is tapped by its label joined with its "Not chosen" value.
            Assert.NotNull(host.Do("tap:Type Not chosen"));
            var picked = host.Do("tap:Træning");
            Assert.Contains("FDKLabel \"Sign-up type Tilmelding\"", picked);
            Assert.NotNull(host.Do("type:Headline=Ekstra træning"));
            // The start date: the date picker sheet's OK.
            Assert.NotNull(host.Do("tap:Date Not specified"));
            Assert.NotNull(host.Do("tap:OK"));
            // Two Continue taps come before the Create activity button.
            Assert.NotNull(host.Do("tap:Continue"));
            Assert.NotNull(host.Do("tap:Continue"));
            Assert.NotNull(host.Do("tap:Create activity"));

            // The posted activity carries the typed headline and the picked type's id.
            Assert.Contains(host.Posted("/TeamActivity/InsertTeamActivity"), body => body.Contains("\"Name\":\"Ekstra træning\"") && body.Contains("\"TypeId\":1"));
        }

        // Logs in as the coach and opens the team activity's editor; returns its screen.
        static (AppOnHost Host, string Edit) OpenActivityEditor()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            // The activity's edit data: the editor fills its fields from this, including the date
            // shown from StartTime.
            host.Answer(Api + "TeamActivity/GetTeamActivity.json",
                "{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"TypeId\":1,\"TypeName\":\"Træning\",\"SignUpTypeId\":1,\"Description\":\"Husk drikkedunk\",\"StartTime\":\"2027-01-12T17:00:00\",\"EndTime\":\"2027-01-12T18:30:00\",\"MeetingPlace\":\"Bane 2\",\"IsOpenForSignup\":true,\"IsOpenForSignoff\":true,\"IsPublic\":true}");
            host.Answer(Api + "TeamActivity/GetTeamActivityTypeList.json", "[{\"Id\":1,\"Name\":\"Træning\",\"DefaultSignupTypeId\":1,\"IsActive\":true}]");
            host.Answer(Api + "TeamActivity/GetTeamActivitySignUpTypeList.json", "[{\"Id\":1,\"Name\":\"Tilmelding\"}]");

            host.FromMenu("Træner", "Holdaktiviteter");
            Assert.NotNull(host.Do("tap:Træning tirsdag"));
            // The coach lands on the participants; the activity tab shows the coach's header buttons.
            Assert.NotNull(host.Do("tap:Activity"));
            // Returns the host together with the editor's first screen, for the tests to check and
            // change.
            return (host, host.Do("tap:Rediger aktivitet"));
        }

        [Fact]
        public void Team_activity_edit_posts_the_changed_activity()
        {
            var (host, edit) = OpenActivityEditor();
            host.Answer(Api + "TeamActivity/UpdateTeamActivity.json", Ok);
            Assert.Contains("FDKLabel \"REDIGER AKTIVITET\"", edit);
            // The Date field shows the day of StartTime as day-month-year.
            Assert.Contains("FDKLabel \"Date 12-01-2027\"", edit);
            // The name field is picked by its current text and given the new name.
            Assert.NotNull(host.Do("type:Træning tirsdag=Træning onsdag"));
            Assert.NotNull(host.Do("tap:Save activity"));

            // The update keeps the activity's id 9901 and carries the new name.
            Assert.Contains(host.Posted("/TeamActivity/UpdateTeamActivity"), body => body.Contains("\"Id\":9901") && body.Contains("\"Name\":\"Træning onsdag\""));
        }

        [Fact]
        public void Team_activity_edit_asks_before_closing_with_unsaved_changes()
        {
            var (host, _) = OpenActivityEditor();
            Assert.NotNull(host.Do("type:Træning tirsdag=Træning onsdag"));

            // Back on an editor with a changed field brings up the unsaved-changes prompt instead
            // of closing it.
            Assert.Contains("Der er ændringer på aktiviteten som ikke er gemt", host.Do("back"));
        }

        [Fact]
        public void Team_edit_creates_a_player_group_and_posts_it()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            host.Answer(Api + "TeamMember/GetTeamMemberList.json", "[]");
            host.Answer(Api + "TeamMember/GetTeamMemberGroupList.json", "[]");
            // Two colours; the group posts the hex value of the colour picked by name.
            host.Answer(Api + "Identity/GetColorList.json", "[{\"Id\":1,\"Name\":\"Rød\",\"HexValue\":\"#D0021B\"},{\"Id\":2,\"Name\":\"Blå\",\"HexValue\":\"#1F5FBF\"}]");
            host.Answer(Api + "TeamMember/InsertTeamMemberGroup.json", "{\"IsSuccess\":true,\"ReturnValue\":61,\"MessageText\":\"OK\"}");

            host.FromMenu("Træner", "Holdaktiviteter");
            // The Mere button opens a menu that holds "Rediger holdet".
            Assert.Contains("SSTextView \"Rediger holdet\"", host.Do("tap:Mere"));
            var team = host.Do("tap:Rediger holdet");
            Assert.Contains("FDKLabel \"REDIGER HOLDET\"", team);
            Assert.Contains("FDKLabel \"Spillergruppe\"", host.Do("tap:Opret spillergruppe"));
            Assert.NotNull(host.Do("type:=Forsvar"));
            Assert.NotNull(host.Do("tap:Colour Not chosen"));
            Assert.NotNull(host.Do("tap:Blå"));
            Assert.NotNull(host.Do("tap:Create"));

            // TeamId 5501 comes from the team XML that TeamWithActivity answered.
            Assert.Contains(host.Posted("/TeamMember/InsertTeamMemberGroup"), body => body.Contains("\"Name\":\"Forsvar\"") && body.Contains("\"Color\":\"#1F5FBF\"") && body.Contains("\"TeamId\":5501"));
        }

        [Fact]
        public void A_message_to_the_team_lists_each_receiver_with_how_that_receiver_gets_it()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            // Two receivers: one gets messages through the app, the other through e-mail and SMS.
            host.Answer(AppService + "GetMessageReceiverList.xml", "<ArrayOfMessageReceiver>" +
                "<MessageReceiver><Person><ID>9001</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></Person><ShowText>Træner</ShowText><RelationPersonId/><Role>Coach</Role><lNotificationSettingType><string>App</string></lNotificationSettingType></MessageReceiver>" +
                "<MessageReceiver><Person><ID>9101</ID><FirstName>Mikkel</FirstName><LastName>Uhre</LastName></Person><ShowText>Spiller</ShowText><RelationPersonId/><Role>Player</Role><lNotificationSettingType><string>E-mail</string><string>SMS</string></lNotificationSettingType></MessageReceiver></ArrayOfMessageReceiver>");

            host.FromMenu("Træner", "Holdaktiviteter");
            Assert.NotNull(host.Do("tap:Mere"));
            Assert.Contains("FDKLabel \"NEW MESSAGE\"", host.Do("tap:Send besked til holdet"));
            // The recipients button next to "Til:" (the header's two icon buttons come first).
            var receivers = host.Do("press:SSIconButtonView:3");

            // Each receiver's label joins the name, the ShowText and "Modtages som:" with the
            // receiving ways separated by commas.
            Assert.Contains("FDKLabel \"Mette Holm Træner Modtages som: App\"", receivers);
            Assert.Contains("FDKLabel \"Mikkel Uhre Spiller Modtages som: E-mail, SMS\"", receivers);
        }

        [Fact]
        public void Team_activity_comments_show_the_comments_the_backend_gave()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            // The same user fragment is used as both CreatedBy and UserPerson of the comment.
            var user = "<ID>501</ID><FirstName>Mette</FirstName><LastName>Holm</LastName><Person><ID>9001</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></Person><WebName>Mette Holm</WebName>";
            // The comment list key carries the activity id 9901 and the person id 9001.
            host.Answer(AppService + "GetHOCommentList/9901/9001/True.xml",
                $"<TeamComments><TeamComment><Id>301</Id><TeamActivity><Id>9901</Id></TeamActivity><Person><ID>9001</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></Person><Created>2026-12-10T18:00:00</Created><CreatedBy>{user}</CreatedBy><TeamPerson>7701</TeamPerson><Comment>Husk benskinner</Comment><IsPrivateComment>false</IsPrivateComment><CommentType>0</CommentType><SignUpStatusId>0</SignUpStatusId><UserPerson>{user}</UserPerson><ParentId>0</ParentId><IsDeletable>true</IsDeletable></TeamComment></TeamComments>");

            host.FromMenu("Træner", "Holdaktiviteter");
            Assert.NotNull(host.Do("tap:Træning tirsdag"));
            var comments = host.Do("tap:Comments");

            Assert.Contains("FDKLabel \"Husk benskinner\"", comments);
            Assert.Contains("FDKLabel \"Mette Holm\"", comments);

            // A new comment: the input row opens the comment field; its send button has no text (the test clicks it).
            host.Answer(AppService + "InsertHOComment.xml", "<DBReturn><Value>302</Value><IsSuccess>true</IsSuccess><Message>OK</Message><Data></Data></DBReturn>");
            Assert.Contains("CommentStreamFloatingInputView", host.Do("tap:Write a comment"));
            Assert.NotNull(host.Do("type:=Flot træning"));
            host.Run(_ =>
            {
                var activity = (AndroidX.Fragment.App.FragmentActivity)Android.App.ActivityStack.Top;
                // The comment input is a dialog fragment found by its tag on the top activity's
                // fragment manager.
                var input = (AndroidX.Fragment.App.DialogFragment)activity.SupportFragmentManager.FindFragmentByTag("CommentStreamFloatingInputView_Dialog");
                // Clicks the first SSIconButtonView in the dialog's content view, the send button
                // that has no text to tap it by.
                AndroidHost.Host.Views(input.Dialog.ContentView).OfType<AlreTor.BLL.CurrentPlatform.Views.SSIconButtonView>().First().PerformClick();
                AndroidHost.Host.Settle();
                return 0;
            });

            // The app posts the comment encoded by StringExtensions.ToBase64UrlEncoded, so the
            // expected body uses the same encoding of the typed text.
            Assert.Contains(host.Posted("/InsertHOComment"), body =>
                body.Contains("<Activity>9901</Activity>") && body.Contains("<Comment>" + global::AlreTor.BLL.StringExtensions.ToBase64UrlEncoded("Flot træning") + "</Comment>"));
        }

        [Fact]
        public void A_member_who_may_delete_only_own_comments_gets_the_delete_button_on_own_comments_only()
        {
            var host = LoggedIn();
            TeamWithActivity(host);
            // Builds one TeamComment with the given ids; every comment has IsDeletable true, so
            // only whose comment it is can hide the delete button.
            string Comment(int id, int user, int person, string name, string text)
            {
                var by = $"<ID>{user}</ID><Person><ID>{person}</ID><FirstName>{name}</FirstName><LastName>Holm</LastName></Person><WebName>{name} Holm</WebName>";
                return $"<TeamComment><Id>{id}</Id><TeamActivity><Id>9901</Id></TeamActivity><Person><ID>{person}</ID></Person><Created>2026-12-10T18:00:00</Created><CreatedBy>{by}</CreatedBy><TeamPerson>7701</TeamPerson><Comment>{text}</Comment><IsPrivateComment>false</IsPrivateComment><CommentType>0</CommentType><SignUpStatusId>0</SignUpStatusId><UserPerson>{by}</UserPerson><ParentId>0</ParentId><IsDeletable>true</IsDeletable></TeamComment>";
            }
            // One comment by the coach (user 501, person 9001) and one by another member (user
            // 502, person 9002).
            host.Answer(AppService + "GetHOCommentList/9901/9001/True.xml",
                "<TeamComments>" + Comment(301, 501, 9001, "Mette", "Husk benskinner") + Comment(302, 502, 9002, "Lars", "Jeg tager bolde med") + "</TeamComments>");

            host.FromMenu("Træner", "Holdaktiviteter");
            Assert.NotNull(host.Do("tap:Træning tirsdag"));
            var comments = host.Do("tap:Comments");

            // A tile's rows from its comment to its reply button: the time, then the delete button (an ImageView) when it shows.
            bool DeleteShown(string text)
            {
                var rows = comments[comments.IndexOf($"FDKLabel \"{text}\"")..];
                // Cuts the dump from the comment's label to the first SSIconButtonView after it; a
                // line ending in " ImageView" in that range means the delete button shows.
                return rows[..rows.IndexOf("SSIconButtonView")].Contains(" ImageView\n");
            }
            // Passing the dump as the message prints the screen when the check fails.
            Assert.True(DeleteShown("Husk benskinner"), comments);
            Assert.False(DeleteShown("Jeg tager bolde med"), comments);
        }

        [Fact]
        public void Team_activity_page_notification_shows_on_the_activity_page()
        {
            var host = LoggedIn();
            // A player's team: coaches get no page notification.
            TeamWithActivity(host, "Player");
            // The page notification's header and short text are shown joined in one label on the
            // activity page.
            host.Answer(Api + "TeamActivity/GetTeamActivityPersonPageNotification.json",
                "{\"NotificationLevel\":2,\"Header\":\"Husk betaling\",\"Short\":\"Kontingent for foråret mangler\",\"Text\":\"<p>Betal kontingentet inden 1. februar.</p>\",\"Buttons\":[]}");

            host.FromMenu("Træner", "Holdaktiviteter");
            var activity = host.Do("tap:Træning tirsdag");

            Assert.Contains("PageNotificationListItemTileView", activity);
            Assert.Contains("FDKLabel \"Husk betaling Kontingent for foråret mangler\"", activity);
        }
    }
}
