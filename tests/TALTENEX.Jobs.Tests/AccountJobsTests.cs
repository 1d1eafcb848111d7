/*
 * Each test drives the one shared app through AppOnHost. It first writes the backend's answers as
 * route files, then performs host steps (tap, type, press, back, editor) and checks the printed
 * screen or the requests the backend received. The answers a route needs must be written before
 * the step that fetches it. Because the app and its login state carry over from test to test, each
 * test reaches a known state through LogInIfNeeded or LogOutIfLoggedIn. xUnit builds a new
 * instance for every test, so the constructor rewrites the common answers each time and Dispose
 * returns to the main feed.
 */
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    // Jobs 12–17: a member's own things, reached from the drawer's "LOG IND" and its "Mig" menu.
    public class AccountJobsTests : IDisposable
    {
        /// <summary>
        /// Folder prefix of the web API's routes under the data folder. Joined with a route name
        /// and ".json", it names the file the backend answers from.
        /// </summary>
        const string Api = "webapi.club.example/api/";
        /// <summary>
        /// A successful login answer: ExtraReturnObj carries the user. Its UserId 4711 and PersonId
        /// 90210 recur in later routes and posted queries, and its CountryId 45 matches the country
        /// list, so the account page can name the country.
        /// </summary>
        const string LoggedIn = "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":4711,\"UserName\":\"anna.jensen\",\"PersonId\":90210,\"FirstName\":\"Anna\",\"LastName\":\"Jensen\",\"Gender\":1,\"DOB\":\"1990-04-12T00:00:00\",\"Address\":\"Stadionvej 1\",\"Zip\":\"2605\",\"City\":\"Brøndby\",\"CountryId\":45,\"Email\":\"anna@example.dk\",\"Mobile\":\"20304050\",\"ShowValidationPrompt\":false}}";

        /// <summary>
        /// One app per process, so the open screens and the logged-in user outlast each test.
        /// </summary>
        readonly AppOnHost host = AppOnHost.Shared;

        /// <summary>
        /// Runs before every test. A test that overwrites one of these routes, such as the
        /// wrong-password login, gets the common answer back at the next test.
        /// </summary>
        public AccountJobsTests()
        {
            // The part after '@' is the request's query, so deviceId 7 matches the device ID that
            // the start data's UpdateDeviceData answer gives the app.
            host.Answer(Api + "User/GetUserByCredentials@deviceId=7.json", LoggedIn);
            host.Answer(Api + "User/LogoutUser.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");
            // Id 1 is the gender that the profile test's "Female" tap must post as GenderId 1.
            host.Answer(Api + "Person/GetListGender.json", "[{\"Id\":0,\"Name\":\"Mand\"},{\"Id\":1,\"Name\":\"Kvinde\"}]");
            // Country ID 45 is both the login answer's CountryId and the one the new profile posts
            // after its country is chosen.
            host.Answer("appservice.football-app.example/GetCountries.xml", "<Countries><Country><ID>45</ID><Name>Danmark</Name><Shorten>DK</Shorten></Country></Countries>");
            // The unread count is the inbox badge's text, which is why the inbox tests tap "3".
            host.Answer(Api + "Message/GetUnReadMessageCount.json", "3");
            // Five items in the "Mig" category, in Priority order 1 to 5, and one in "Træner".
            // Tests tap the category name and then the item's Name; PageName tells the app which
            // page that item opens.
            host.Answer(Api + "Menu/GetMenuList.json", "[" + string.Join(",",
                "{\"Id\":61,\"Name\":\"Min profil\",\"CategoryId\":6,\"CategoryName\":\"Mig\",\"CategoryPriority\":6,\"PageName\":\"UserAccountPage\",\"Priority\":1}",
                "{\"Id\":62,\"Name\":\"Mit pas\",\"CategoryId\":6,\"CategoryName\":\"Mig\",\"CategoryPriority\":6,\"PageName\":\"PassportPage\",\"Priority\":2}",
                "{\"Id\":63,\"Name\":\"Kortholder\",\"CategoryId\":6,\"CategoryName\":\"Mig\",\"CategoryPriority\":6,\"PageName\":\"WalletPage\",\"Priority\":3}",
                "{\"Id\":64,\"Name\":\"Notifikationer\",\"CategoryId\":6,\"CategoryName\":\"Mig\",\"CategoryPriority\":6,\"PageName\":\"NotificationsPage\",\"Priority\":4}",
                "{\"Id\":65,\"Name\":\"Beskedindstillinger\",\"CategoryId\":6,\"CategoryName\":\"Mig\",\"CategoryPriority\":6,\"PageName\":\"SettingsPage\",\"Priority\":5}",
                "{\"Id\":1802,\"Name\":\"Klubaktiviteter\",\"CategoryId\":18,\"CategoryName\":\"Træner\",\"CategoryPriority\":7,\"PageName\":\"ClubActivityPage\",\"Priority\":2}") + "]");
        }

        // The next test (of any class) starts from the main feed, as the app started.
        public void Dispose() => host.ToMainFeed();

        [Fact]
        public void Logging_in_from_the_drawer_shows_the_account_info_the_backend_gave_and_logging_out_returns_to_LOG_IND()
        {
            // Starts logged out so the drawer offers LOG IND.
            LogOutIfLoggedIn();

            // The drawer header then shows the first and last name from ExtraReturnObj in
            // capitals.
            var screen = LogIn("hemmelig");
            Assert.Contains("FDKLabel \"ANNA JENSEN\"", screen);
            // The posted login body carries the typed user name and password.
            Assert.Contains(host.Posted("/GetUserByCredentials"), body => body.Contains("\"UserName\":\"anna.jensen\"") && body.Contains("\"Password\":\"hemmelig\""));

            // Tapping the name opens the account page, filled from ExtraReturnObj; the country is
            // shown by the name the country list gives ID 45.
            screen = host.Do("tap:ANNA JENSEN");
            Assert.Contains("\"Fornavn Anna\"", screen);
            Assert.Contains("\"Stadionvej 1\"", screen);
            Assert.Contains("\"Land Danmark\"", screen);

            // Logging out from the account page brings the drawer back to LOG IND.
            screen = host.Do("tap:Log out");
            Assert.Contains("FDKLabel \"LOG IND\"", screen);
        }

        [Fact]
        public void A_wrong_password_is_refused_with_the_apps_own_message()
        {
            // Must start logged out, or there would be no LOG IND to tap.
            LogOutIfLoggedIn();
            // The web API's refusal: a status that is no success, with no user.
            host.Answer(Api + "User/GetUserByCredentials@deviceId=7.json", "{\"IsSuccess\":false,\"ReturnValue\":-1,\"MessageText\":\"Forkert brugernavn eller adgangskode\",\"ExtraReturnObj\":null}");

            // The login call gets the refusal written just above, not the constructor's success
            // answer.
            var screen = LogIn("forkert");

            // The dialog shows the app's own text, not the backend's MessageText, and the header
            // still reads LOG IND.
            Assert.Contains("\"Vi kunne ikke genkende dine detaljer\"", screen);
            Assert.Contains("FDKLabel \"LOG IND\"", screen);
            // Closes the dialog and leaves the login page.
            host.Do("tap:OK");
            host.Do("back");
        }

        [Fact]
        public void Message_settings_show_the_teams_and_divisions_the_backend_gave()
        {
            LogInIfNeeded();
            // Each HOTeamList entry becomes a row, and each ExerciseDivisionList entry becomes a
            // label.
            host.Answer(Api + "Message/GetMessageSetting.json", "{\"HeaderText\":\"Vælg hvem der må skrive til dig\",\"HOTeamInfoText\":\"Holdbeskeder\",\"HOTeamList\":[{\"TeamId\":77,\"TeamName\":\"U19 Drenge\",\"ClubId\":\"5b0c6f43-1b7e-4a51-9d3c-1f0a2b3c4d5e\",\"ClubName\":\"Brøndby IF\"}],\"ExerciseDivisionInfoText\":\"Øvelsesbeskeder\",\"ExerciseDivisionList\":[{\"Id\":3,\"Name\":\"U13\",\"IsChecked\":true}]}");

            // The page also asks the app service for person 90210's teams; an empty list keeps
            // only the web API's team on screen.
            host.Answer("appservice.football-app.example/GetHOTeams/90210.xml", "<HOTeams></HOTeams>");

            host.Do("tap:Mig");
            var screen = host.Do("tap:Beskedindstillinger");

            Assert.Contains("\"Vælg hvem der må skrive til dig\"", screen);
            // A team row's text is TeamName and ClubName joined by a space.
            Assert.Contains("\"U19 Drenge Brøndby IF\"", screen);
            Assert.Contains("FDKLabel \"U13\"", screen);
        }

        /// <summary>Logged in, opens "Fra beskedcenteret" with one message type that has the one communication type given.</summary>
        void OpenMessageTypeSetting(int communicationId, string communicationName, bool acceptNotification)
        {
            // Every caller needs a logged-in user, whose UserId goes into the posted query.
            LogInIfNeeded();
            host.Answer(Api + "Message/GetMessageSetting.json", "{\"HeaderText\":\"Vælg hvem der må skrive til dig\"}");
            host.Answer("appservice.football-app.example/GetHOTeams/90210.xml", "<HOTeams></HOTeams>");
            // The doubled braces are literal JSON braces. A call with (3, "App") gives setting 10
            // one type with CommunicationId 3 named App, and these later appear as
            // id=10&communicationTypeId=3.
            host.Answer(Api + "Message/GetNotificationSettingList.json", $"[{{\"Id\":10,\"Name\":\"Personlige beskeder\",\"CategoryName\":\"Beskeder\",\"TypeList\":[{{\"CommunicationId\":{communicationId},\"CommunicationName\":\"{communicationName}\",\"IsEditable\":true}}]}}]");
            // The device's AcceptNotification is written as a lowercase XML boolean, true or
            // false.
            host.Answer("appservice.football-app.example/GetDevice/7.xml", $"<Device><ID>7</ID><AcceptNotification>{(acceptNotification ? "true" : "false")}</AcceptNotification></Device>");
            // The answer to the post that ticking a checkbox sends.
            host.Answer(Api + "Message/InsertNotificationSettingCommunication.json", "{\"IsSuccess\":true,\"ReturnValue\":71,\"MessageText\":\"OK\"}");

            host.Do("tap:Mig");
            host.Do("tap:Beskedindstillinger");
            // Checking the communication type's label confirms the page opened before the caller
            // presses its checkbox.
            Assert.Contains($"FDKLabel \"{communicationName}\"", host.Do("tap:Fra beskedcenteret"));
        }

        [Fact]
        public void Ticking_App_for_a_message_type_posts_the_setting_when_the_device_accepts_notifications()
        {
            // The device as the app service knows it: it accepts notifications.
            OpenMessageTypeSetting(3, "App", acceptNotification: true);
            host.Do("press:Checkbox:1");

            // The setting goes as query parameters: setting 10, communication type 3, and user
            // 4711 from the login answer.
            Assert.Contains(host.Backend.Requests, r => r.Method == "POST" && r.Path.Contains("/Message/InsertNotificationSettingCommunication?id=10&communicationTypeId=3&userId=4711"));
        }

        [Fact]
        public void Ticking_E_mail_for_a_message_type_posts_the_setting_when_the_device_refuses_notifications()
        {
            // The app's notifications are off; an e-mail setting does not depend on them.
            OpenMessageTypeSetting(2, "E-mail", acceptNotification: false);
            host.Do("press:Checkbox:1");
            // Sets device 7 back to accepting notifications, so the refusal does not carry into
            // later requests.
            host.Answer("appservice.football-app.example/GetDevice/7.xml", "<Device><ID>7</ID><AcceptNotification>true</AcceptNotification></Device>");

            // Even with notifications refused, the e-mail type (2) is posted for setting 10 and
            // user 4711.
            Assert.Contains(host.Backend.Requests, r => r.Method == "POST" && r.Path.Contains("/Message/InsertNotificationSettingCommunication?id=10&communicationTypeId=2&userId=4711"));
        }

        [Fact]
        public void A_team_row_of_the_message_settings_opens_the_teams_settings_and_a_change_is_posted()
        {
            LogInIfNeeded();
            // One team only: its TeamId 77 and ClubId reappear in the update's query.
            host.Answer(Api + "Message/GetMessageSetting.json", "{\"HeaderText\":\"Vælg hvem der må skrive til dig\",\"HOTeamList\":[{\"TeamId\":77,\"TeamName\":\"U19 Drenge\",\"ClubId\":\"5b0c6f43-1b7e-4a51-9d3c-1f0a2b3c4d5e\",\"ClubName\":\"Brøndby IF\"}]}");
            host.Answer("appservice.football-app.example/GetHOTeams/90210.xml", "<HOTeams></HOTeams>");
            // OnlyMessageOnSignUp starts false, so pressing the checkbox turns it on; the info
            // text labels that checkbox.
            host.Answer(Api + "Message/GetMessageSettingHOTeamList.json", "{\"OnlyMessageOnSignUp\":false,\"OnlyMessageOnSignUpHeaderText\":\"Tilmelding\",\"OnlyMessageOnSignUpInfoText\":\"Kun beskeder om aktiviteter, jeg er tilmeldt\"}");
            host.Answer(Api + "Message/UpdateHOTeamOnlyMessageOnSignUp.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            host.Do("tap:Mig");
            host.Do("tap:Beskedindstillinger");
            var screen = host.Do("tap:U19 Drenge Brøndby IF");
            // The team page's title is TeamName in capitals.
            Assert.Contains("FDKLabel \"U19 DRENGE\"", screen);
            Assert.Contains("FDKLabel \"Kun beskeder om aktiviteter, jeg er tilmeldt\"", screen);

            host.Do("press:Checkbox:1");
            // isChecked=True is written with a capital letter, as .NET prints a bool, and it is
            // true because the setting started false.
            Assert.Contains(host.Backend.Requests, r => r.Method == "POST" && r.Path.Contains("/Message/UpdateHOTeamOnlyMessageOnSignUp?teamId=77&clubId=5b0c6f43-1b7e-4a51-9d3c-1f0a2b3c4d5e&isChecked=True"));
        }

        [Fact]
        public void The_notification_settings_show_the_followed_team_and_a_change_is_posted()
        {
            LogInIfNeeded();
            host.Answer("appservice.football-app.example/GetUserNotificationNews.xml", "<OrderNewsList></OrderNewsList>");
            // User 4711 follows team 11 in pool 301. The page shows it as "TeamName, RowName
            // (PoolName)".
            host.Answer("appservice.football-app.example/GetUserTeamList/4711.xml", "<UserTeams><UserTeam><Id>1</Id><TeamId>11</TeamId><TeamName>Hvidovre IF</TeamName><RowName>2. division</RowName><PoolId>301</PoolId><PoolName>Pulje 1</PoolName></UserTeam></UserTeams>");
            // The existing order for team 11 and pool 301 has Changes on; the other notification
            // kinds are off.
            host.Answer("appservice.football-app.example/GetUserNotificationTeams.xml", "<OrderTeams><OrderTeam><Team>11</Team><Pool>301</Pool><Changes>true</Changes></OrderTeam></OrderTeams>");
            host.Answer("appservice.football-app.example/UpdateUserNotificationTeam.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>OK</Message></DBReturn>");

            host.Do("tap:Mig");
            var screen = host.Do("tap:Notifikationer");
            Assert.Contains("FDKLabel \"NOTIFIKATIONER\"", screen);
            Assert.Contains("FDKLabel \"Hvidovre IF, 2. division (Pulje 1)\"", screen);

            // Tapping Kampstart turns on Start only, so the posted order keeps Changes true and
            // Result false next to Start true.
            host.Do("tap:Kampstart");
            Assert.Contains(host.Posted("/UpdateUserNotificationTeam"), body => body.Contains("<Team>11</Team><Pool>301</Pool><Changes>true</Changes><Result>false</Result><Start>true</Start>"));
        }

        [Fact]
        public void Creating_a_profile_from_the_login_dialog_posts_what_was_typed()
        {
            // The login dialog's "Create profile" entry is shown only when logged out.
            LogOutIfLoggedIn();
            // The role's help text is asked by platform (2, Android), app version and page.
            host.Answer($"appservice.football-app.example/GetHelpContent/2/{AlreTor.BLL.Global.AppVersion}/UserNewFan.xml", "<HelpContent><BaseUrl>https://www.football-union.example/</BaseUrl><Content>&lt;p&gt;Som fan får du nyheder fra dine hold.&lt;/p&gt;</Content><DBReturn><Value>1</Value><IsSuccess>true</IsSuccess></DBReturn></HelpContent>");
            // IsSuccess false here means no profile has the address, and the app answers with its
            // own text rather than MessageText.
            host.Answer(Api + "User/CheckEmailExists.json", "{\"IsSuccess\":false,\"ReturnValue\":0,\"MessageText\":\"Der er ingen profil med denne e-mailadresse.\"}");
            // Its MessageText is the confirmation the app shows after Create user.
            host.Answer(Api + "User/InsertUser.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Din profil er oprettet.\"}");

            host.Do("tap:LOG IND");
            host.Do("tap:Create profile");
            // Choosing the Fan role brings up the e-mail step with its Send label.
            Assert.Contains("FDKLabel \"Send\"", host.Do("tap:Fan"));
            // Send with no address typed tells of the error instead of doing nothing.
            Assert.Contains("TextView \"Unfortunately an error occurred\"", host.Do("tap:Send"));
            // Closes the error before typing the address.
            host.Do("tap:OK");
            host.Do("type:=sofie@example.dk");
            // The unknown address leads to the offer to create a profile.
            Assert.Contains("\"Vi fandt ikke din e-mailadresse i vores system.\"", host.Do("tap:Send"));
            host.Do("tap:Opret profil");
            // Each step is asserted non-null because Do returns null when a step finds no view, so
            // a missing field fails at its own step.
            foreach (var step in new[] { "type:Fornavn=Sofie", "type:Efternavn=Lund", "tap:Køn", "tap:Female", "tap:Date of birth Not chosen", "type:Date=2001-05-17", "tap:OK",
                "type:Adresse=Vestergade 3", "type:Postnr=8000", "type:By=Aarhus C", "tap:Land", "tap:Danmark", "type:Mobil=30405060", "type:Brugernavn=sofie.lund", "type:Password=hemmelig1", "press:Checkbox:1" })
                Assert.NotNull(host.Do(step));

            // The confirmation comes from InsertUser's MessageText.
            Assert.Contains("\"Din profil er oprettet.\"", host.Do("tap:Create user"));
            // GenderId 1 comes from the Female choice, CountryId 45 from the chosen country, and
            // Email from the address typed in the e-mail step.
            Assert.Contains(host.Posted("/InsertUser"), body => body.Contains("\"UserName\":\"sofie.lund\",\"Password\":\"hemmelig1\",\"FirstName\":\"Sofie\",\"LastName\":\"Lund\",\"GenderId\":1")
                && body.Contains("\"Address\":\"Vestergade 3\",\"Zip\":\"8000\",\"City\":\"Aarhus C\",\"CountryId\":45,\"Email\":\"sofie@example.dk\",\"Mobile\":\"30405060\""));
            // Closes the confirmation dialog.
            host.Do("tap:OK");
        }

        [Fact]
        public void The_passport_shows_the_members_details_the_backend_gave()
        {
            LogInIfNeeded();
            // The passport is read from Person, and DBUID is shown as its own label.
            host.Answer(Api + "Person/GetPassport.json", "{\"UserID\":4711,\"Person\":{\"DBUID\":\"P-90210\",\"FirstName\":\"Anna\",\"LastName\":\"Jensen\",\"GenderID\":2,\"DOB\":\"1990-04-12T00:00:00\",\"Email\":\"anna@example.dk\",\"CellPhone\":\"20304050\",\"IsPassPortActive\":true},\"Club\":{\"Id\":5,\"Name\":\"Brøndby IF\",\"UnionId\":1}}");
            // The same one-club list answers both routes.
            foreach (var route in new[] { "Person/GetPersonClubRelationsDistinctClubs.json", "Player/GetPlayerCertificateList.json" })
                host.Answer(Api + route, "[{\"Id\":5,\"Name\":\"Brøndby IF\",\"UnionId\":1,\"SportsType\":{\"ID\":1,\"Name\":\"Fodbold\"}}]");

            // No images, and a false display flag, keep the image part of the page empty.
            host.Answer(Api + "ImageAccept/GetPersonClubImages.json", "[]");
            host.Answer(Api + "ImageAccept/GetDisplayPersonClubImageAcceptClubType.json", "false");

            host.Do("tap:Mig");
            var screen = host.Do("tap:Mit pas");

            // The passport's text starts with "Passport" followed by the person's first and last
            // name.
            Assert.Contains("\"Passport Anna Jensen", screen);
            Assert.Contains("FDKLabel \"P-90210\"", screen);
            Assert.Contains("FDKLabel \"anna@example.dk\"", screen);
        }

        [Fact]
        public void The_inbox_badge_opens_the_message_center_with_the_messages_the_backend_gave()
        {
            LogInIfNeeded();
            host.Answer(Api + "Message/GetMessageInboxList.json", "[{\"Id\":301,\"Subject\":\"Træning flyttes til torsdag\",\"MessageText\":\"Hej Anna, træningen er flyttet til torsdag kl. 18.\",\"Created\":\"2026-12-12T09:00:00\",\"SentFrom\":{\"FirstName\":\"Lars\",\"LastName\":\"Holm\"}}]");

            // "3" is the unread count the constructor wrote, shown on the badge.
            var screen = host.Do("tap:3");

            Assert.Contains("FDKLabel \"MESSAGES\"", screen);
            // The inbox lists each message by its Subject.
            Assert.Contains("FDKLabel \"Træning flyttes til torsdag\"", screen);
        }

        [Fact]
        public void The_card_wallet_shows_the_cards_the_backend_gave()
        {
            LogInIfNeeded();
            // A club card (type 2) and a coach licence (type 3), in the app service's wallet list.
            var cards = "<WalletCards>"
                + "<WalletCard><Type>2</Type><Card><Id>11</Id><Number>55501</Number><Name>Medlemskort</Name><ClubName>Hvidovre IF</ClubName><PrimaryColor>#C8102E</PrimaryColor><SecondaryColor>#FFFFFF</SecondaryColor><NoSponsors>true</NoSponsors><Person><ID>90210</ID><FirstName>Anna</FirstName><LastName>Jensen</LastName><ClubMemberNumber>55501</ClubMemberNumber></Person></Card></WalletCard>"
                + "<WalletCard><Type>3</Type><Card><Number>4321</Number><TypeName>UEFA B-licens</TypeName><IsValid>true</IsValid><ValidTo>2027-12-31T00:00:00</ValidTo><Person><ID>90210</ID><FirstName>Anna</FirstName><LastName>Jensen</LastName></Person></Card></WalletCard>"
                + "</WalletCards>";
            // The wallet's list holds a club card (type 2) and a licence card (type 3).
            host.Answer("appservice.football-app.example/GetWalletCardList.xml", cards);

            host.Do("tap:Mig");
            var screen = host.Do("tap:Kortholder");

            Assert.Contains("\"Medlemskort Hvidovre IF\"", screen);
            // The club card's member line shows the name in capitals and ClubMemberNumber.
            Assert.Contains("\"ANNA JENSEN MEDLEMS NR. 55501\"", screen);
            // A licence card is titled by its TypeName and the holder's name.
            Assert.Contains("\"UEFA B-licens Anna Jensen\"", screen);

            // After a sharing result the wallet reloads its cards; more cards than shown still end in "WalletcardsUpdated".
            host.Answer("appservice.football-app.example/GetWalletCardList.xml", cards.Replace("</WalletCards>", cards[13..^14] + "</WalletCards>"));
            // Counts the WalletcardsUpdated messages; it is changed on the main thread and read
            // after Run returns.
            var updates = 0;
            // The subscription is made on the main thread and ends with the test through using.
            using var listening = host.Run(_ => ReactiveUI.MessageBus.Current.Listen<object>("WalletcardsUpdated").Subscribe(_ => updates++));
            // Sends the sharing result with an empty DBReturnDTO, then Settle lets the queued
            // reload run before Run returns. The 0 is only there because Run must return a value.
            host.Run(_ => { ReactiveUI.MessageBus.Current.SendMessage(new global::AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO(), "ACard_UpdateSharingResult"); AndroidHost.Host.Settle(); return 0; });
            // Exactly one message arrives, although the reloaded list holds four cards: the slice
            // of the list drops the 13-character opening tag and the 14-character closing tag, so
            // the two cards appear twice.
            Assert.Equal(1, updates);
        }

        [Fact]
        public void A_club_access_card_shown_full_size_draws_its_logos_and_QR_code_above_its_colour()
        {
            // The card view is built on the app's main thread, inside Run, with the top activity
            // as its context.
            var layers = host.Run(_ =>
            {
                var card = new TALTENEX.Fodbold.Droid.AppUI.CardWallet.ClubAccessCard.ClubAccessCardView(Android.App.ActivityStack.Top, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubAccessCardDTO.GetSingle(
                    System.Xml.Linq.XElement.Parse("<Card><PrimaryColor>#003F87</PrimaryColor><SecondaryColor>#FFD200</SecondaryColor><TertiaryColor>#FFFFFF</TertiaryColor><QRCode>BIF-12</QRCode><Person/></Card>")), 1000) { ViewMode = WalletLib.BLL.CardViewMode.Display };
                // BuildDisplayed fills the card for Display mode; its children's type names are
                // then listed in drawing order.
                card.BuildDisplayed();
                return Enumerable.Range(0, card.ChildCount).Select(i => card.GetChildAt(i).GetType().Name).ToList();
            });

            // The primary-colour layer is a plain SSConstraintLayout; later children are drawn above it.
            Assert.True(layers.IndexOf("RightSideView") > layers.LastIndexOf("SSConstraintLayout"));
        }

        [Fact]
        public void A_message_opens_from_the_inbox_and_the_reply_is_posted_to_its_sender()
        {
            LogInIfNeeded();
            host.Answer(Api + "Message/GetMessageInboxList.json", "[{\"Id\":302,\"Subject\":\"Kampen flyttes\",\"MessageText\":\"Kampen spilles lørdag.\",\"Created\":\"2026-12-12T09:00:00\",\"SentFrom\":{\"FirstName\":\"Lars\",\"LastName\":\"Holm\"}}]");
            // The message itself, fetched by its id when it opens; a user message (setting 10) can be answered.
            host.Answer(Api + "Message/GetMessage.json", "{\"Id\":302,\"Subject\":\"Kampen flyttes\",\"MessageText\":\"Kampen spilles lørdag kl. 10 på bane 3.\",\"Created\":\"2026-12-12T09:00:00\",\"IsRead\":true,\"SentFrom\":{\"ID\":9050,\"FirstName\":\"Lars\",\"LastName\":\"Holm\"},\"NotificationSetting\":{\"Id\":10,\"Name\":\"Personlige beskeder\",\"CategoryName\":\"Beskeder\"}}");
            // Its Message is the confirmation shown after sending.
            host.Answer("appservice.football-app.example/InsertMessage.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>Beskeden er sendt</Message></DBReturn>");

            host.Do("tap:3");
            // Opening the message fetches GetMessage, whose text is longer than the inbox preview.
            var screen = host.Do("tap:Kampen flyttes");

            Assert.Contains("FDKLabel \"KAMPEN FLYTTES\"", screen);
            Assert.Contains("Fra: Lars Holm", screen);
            // The body sits in a WebView's Data rather than in a label, so it is read from the top
            // activity's views.
            Assert.Contains(host.Run(_ => AndroidHost.Host.Views(Android.App.ActivityStack.Top?.ContentParent).OfType<Android.Webkit.WebView>().Select(w => w.Data).ToList()), html => html != null && html.Contains("Kampen spilles lørdag kl. 10 på bane 3."));

            // Reply fills in the sender as a recipient chip and the subject with "SV: " in front.
            screen = host.Do("tap:Reply");
            Assert.Contains("SSMaterialChip \"Lars Holm\"", screen);
            Assert.Contains("\"SV: Kampen flyttes\"", screen);

            // Send (the composer header's first icon; the other closes it); the editor page answers its body script as the page would.
            Assert.NotNull(host.Do("press:SSIconButtonView:1"));
            // Answers the editor page's body script with this HTML, as the page would.
            host.Do("editor:<p>Tak, jeg kommer.</p>");

            var posted = host.Posted("/InsertMessage");
            // ReplyMessage is the message's Id 302, Person is the sender's ID 9050, and the HTML
            // body is sent inside CDATA.
            Assert.Contains(posted, body => body.Contains("<ReplyMessage>302</ReplyMessage>") && body.Contains("<Person>9050</Person>") && body.Contains("<MessageText><![CDATA[<p>Tak, jeg kommer.</p>]]></MessageText>") && body.Contains("SV: Kampen flyttes"));
            // Read through Screen, since the confirmation appears after the editor step's answer.
            Assert.Contains("\"Beskeden er sendt\"", host.Screen());
            host.Do("tap:OK");
        }

        [Fact]
        public void The_profile_images_edit_button_asks_consent_and_opens_the_media_picker()
        {
            LogInIfNeeded();

            host.Do("tap:Go to the profile page");
            var screen = host.Do("tap:Redigér");
            // Consent is asked before the picker opens.
            Assert.Contains("\"I consent to the use of my profile image\"", screen);

            screen = host.Do("tap:Accept");
            // The media picker's sources (the device's photo library and camera).
            Assert.Contains("SSTextView \"Vælg i bibliotek\"", screen);
            Assert.Contains("SSTextView \"Tag billede\"", screen);
            // Closes the picker without choosing a source.
            host.Do("tap:Cancel");
        }

        [Fact]
        public void Signing_up_for_a_club_activity_opens_its_payment_web_page()
        {
            LogInIfNeeded();
            // The fields shared by the list answer and the detail answer.
            const string Activity = "<Id>702</Id><Name>Juleafslutning 2026</Name><ClubName>Hvidovre IF</ClubName><Location>Klubhuset</Location><StartDate>2026-12-20T15:00:00</StartDate><EndDate>2026-12-20T18:00:00</EndDate><SubscriptionDate>2026-12-18T00:00:00</SubscriptionDate><OpenForSignup>true</OpenForSignup><PriceText>Pris: 50 kr.</PriceText>";
            host.Answer("appservice.football-app.example/GetClubActivityPersonList.xml", "<ClubActivities><ClubActivity>" + Activity + "</ClubActivity></ClubActivities>");
            // The activity for this person, with the sign-up (payment) page's address.
            host.Answer("appservice.football-app.example/GetClubActivityPerson.xml", "<ClubActivity>" + Activity + "<SignupUrl>https://pay.club.example/signup?activity=702</SignupUrl></ClubActivity>");
            // No order lines, so the page shows only the activity.
            host.Answer("appservice.football-app.example/GetClubActivityOrderLinePersonList.xml", "<ClubActivityOrderLines></ClubActivityOrderLines>");

            // The "Træner" category holds the Klubaktiviteter item.
            host.Do("tap:Træner");
            host.Do("tap:Klubaktiviteter");
            var screen = host.Do("tap:Juleafslutning 2026");
            // PriceText is shown as a label.
            Assert.Contains("FDKLabel \"Pris: 50 kr.\"", screen);

            screen = host.Do("tap:Tilmeld");
            Assert.Contains("FDKLabel \"TILMELDING KLUBAKTIVITET\"", screen);
            // The WebView opens the SignupUrl, which only the detail answer carries.
            Assert.Contains("https://pay.club.example/signup?activity=702", host.Run(_ => AndroidHost.Host.Views(Android.App.ActivityStack.Top?.ContentParent).OfType<Android.Webkit.WebView>().Select(w => w.Url).ToList()));
        }

        [Fact]
        public void A_club_activitys_fee_order_line_shows_without_a_price_column()
        {
            LogInIfNeeded();
            const string Activity = "<Id>703</Id><Name>Vinterskole 2027</Name><ClubName>Hvidovre IF</ClubName><Location>Klubhuset</Location><StartDate>2027-02-15T09:00:00</StartDate><EndDate>2027-02-19T15:00:00</EndDate><SubscriptionDate>2027-02-01T00:00:00</SubscriptionDate><OpenForSignup>true</OpenForSignup><PriceText>Pris: 500 kr.</PriceText>";
            host.Answer("appservice.football-app.example/GetClubActivityPersonList.xml", "<ClubActivities><ClubActivity>" + Activity + "</ClubActivity></ClubActivities>");
            // The detail answer here has no SignupUrl.
            host.Answer("appservice.football-app.example/GetClubActivityPerson.xml", "<ClubActivity>" + Activity + "</ClubActivity>");
            // A fee line gets no price rows (RightTextRows null), only its left column.
            host.Answer("appservice.football-app.example/GetClubActivityOrderLinePersonList.xml", "<ClubActivityOrderLines>"
                + "<ClubActivityOrderLine><Text>Administrationsgebyr</Text><Quantity>1</Quantity><Price>25</Price><IsFee>true</IsFee><Created>2026-12-01T10:00:00</Created><TotalPrice>25</TotalPrice></ClubActivityOrderLine>"
                + "</ClubActivityOrderLines>");

            host.Do("tap:Træner");
            host.Do("tap:Klubaktiviteter");
            var screen = host.Do("tap:Vinterskole 2027");

            Assert.Contains("FDKLabel \"Administrationsgebyr\"", screen);
            // Quantity 1 is shown as "Number of : 1".
            Assert.Contains("FDKLabel \"Number of : 1\"", screen);
        }

        /// <summary>
        /// Returns the screen after tapping "Log in"; the caller decides what it should show.
        /// </summary>
        string LogIn(string password)
        {
            // Starts from the main feed, where the drawer's LOG IND can be tapped.
            host.ToMainFeed();
            host.Do("tap:LOG IND");
            host.Do("type:Username=anna.jensen");
            host.Do("type:Password=" + password);
            return host.Do("tap:Log in");
        }

        void LogInIfNeeded()
        {
            // ToMainFeed's screen already shows the name when the user is logged in, so nothing
            // more is done.
            if (host.ToMainFeed().Contains("FDKLabel \"ANNA JENSEN\""))
                return;
            // Otherwise LOG IND must be on screen before LogIn can tap it.
            LogOutIfLoggedIn();
            // The constructor has written the success answer, so this login should show the name.
            Assert.Contains("FDKLabel \"ANNA JENSEN\"", LogIn("hemmelig"));
        }

        void LogOutIfLoggedIn() => LogOut(host);

        // Whoever is logged in logs out through the account page.
        static void LogOut(AppOnHost host)
        {
            // The drawer shows LOG IND only when nobody is logged in; otherwise the user logs out
            // through the profile page.
            if (!host.ToMainFeed().Contains("FDKLabel \"LOG IND\""))
            {
                host.Do("tap:Go to the profile page");
                host.Do("tap:Log out");
                // Returns to the main feed, which is where the callers go next.
                host.ToMainFeed();
            }
        }
    }
}
