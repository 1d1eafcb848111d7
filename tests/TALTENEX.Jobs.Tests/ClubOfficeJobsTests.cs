/*
 * Drives the app through its coach, club office and club screens, one xUnit test per flow, on the
 * shared AppOnHost. Most tests start with LoggedIn, which makes sure the coach is signed in and
 * reloads the drawer's main menu with Træner, Klub, Mig and Kamp items. Each test then sets the
 * backend answers its flow needs, taps and types through the screens, and asserts on the screen
 * text each step returns and on what the app posted. AppOnHost.Shared keeps its state from one
 * test to the next, so LoggedIn closes leftover dialogs and logs out another test's user, and
 * Dispose logs the coach out after each test. JSON routes are built from Api and XML routes from
 * AppService.
 */
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>Jobs 18–23: a coach's and a club office person's screens, reached from the drawer's main menu after logging in.</summary>
    public class ClubOfficeJobsTests : IDisposable
    {
        /// <summary>The coach logs out again after each test, so that the next test of any class starts from LOG IND.</summary>
        public void Dispose()
        {
            // xUnit disposes each test class instance after its test, so this check runs after
            // every test, including the sandbox test that never logs in.
            var host = AppOnHost.Shared;
            // The header reads the coach's name only while the coach is logged in. LOG IND or
            // another user's name leaves the session as it is.
            if (AppOnHost.HeaderName(host.ToMainFeed()) == "METTE HOLM")
            {
                // The log-out taps the header name and then Log out, the same order LoggedIn uses
                // for another user.
                host.Do("tap:METTE HOLM");
                host.Do("tap:Log out");
                // Going back to the main feed after the log-out leaves the next LoggedIn to find
                // LOG IND in the header.
                host.ToMainFeed();
            }
        }

        /// <summary>
        /// Prefix of the JSON routes. A route is this prefix, the API path and .json, and any query
        /// values the test pins come after '@', as in User/GetUserByCredentials@deviceId=7.json.
        /// </summary>
        const string Api = "webapi.club.example/api/";
        /// <summary>
        /// Prefix of the XML service routes, which are answered with XML bodies under names ending
        /// in .xml.
        /// </summary>
        const string AppService = "appservice.football-app.example/";

        /// <summary>
        /// A successful sign-in answer. Its UserId 501 and PersonId 9001 come back in later routes
        /// and posted paths, such as the menu route's UserId=501, GetHOTeams/9001 and userId=501 in
        /// several posts.
        /// </summary>
        const string SignIn = "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":501,\"UserName\":\"traener\",\"PersonId\":9001,\"FirstName\":\"Mette\",\"LastName\":\"Holm\",\"Gender\":2,\"DOB\":\"1985-04-02T00:00:00\",\"Email\":\"mette@club.example\",\"CountryId\":1}}";

        /// <summary>The coach logged in through the drawer's LOG IND (another test's user logs out first), with the coach's and club items in the main menu.</summary>
        static AppOnHost LoggedIn()
        {
            var host = AppOnHost.Shared;
            // The sign-in answer is set for the credentials route both without and with the device
            // query, so both forms of the call get it.
            host.Answer(Api + "User/GetUserByCredentials.json", SignIn);
            host.Answer(Api + "User/GetUserByCredentials@deviceId=7.json", SignIn);
            // LogoutUser is answered as a success so that logging out another test's user can
            // finish.
            host.Answer(Api + "User/LogoutUser.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");
            // A dialog another test left open takes the taps: back closes it, as on a device.
            var screen = host.ToMainFeed();
            // A line after the first that starts with '[' counts as an open dialog. Back is
            // pressed at most five times, so a screen that keeps such lines cannot stall the
            // method, and it goes on with whatever screen is left.
            for (var i = 0; i < 5 && screen.Split('\n').Skip(1).Any(l => l.StartsWith('[')); i++)
                screen = host.Do("back");
            // The header holds LOG IND when nobody is signed in, the coach's name when the coach
            // is, or another test user's name.
            var user = AppOnHost.HeaderName(screen);
            // Another user is logged out first so the credentials below can sign the coach in. The
            // header is read again so the LOG IND branch runs next.
            if (user != "LOG IND" && user != "METTE HOLM")
            {
                Assert.NotNull(host.Do("tap:" + user));
                Assert.NotNull(host.Do("tap:Log out"));
                user = AppOnHost.HeaderName(host.ToMainFeed());
            }
            // If the coach is already signed in, the log-in taps are skipped and only the menu
            // below is set and reloaded.
            if (user == "LOG IND")
            {
                Assert.NotNull(host.Do("tap:LOG IND"));
                host.Do("type:Username=traener");
                host.Do("type:Password=hemmelig");
                // The coach's name in the header after Log in shows that the SignIn answer was
                // used.
                Assert.Equal("METTE HOLM", AppOnHost.HeaderName(host.Do("tap:Log in")));
            }
            // The drawer's menu with the coach's and club items, as the backend gives them; it loads again
            // (the app's reload message, as after a log-in).
            host.Answer(Api + "Menu/GetMenuList@UserId=501&DeviceId=7.json", "[" + string.Join(",",
                "{\"Id\":1801,\"Name\":\"Holdaktiviteter\",\"CategoryId\":18,\"CategoryName\":\"Træner\",\"CategoryPriority\":6,\"PageName\":\"HOPage\",\"Priority\":1}",
                "{\"Id\":1802,\"Name\":\"Klubaktiviteter\",\"CategoryId\":18,\"CategoryName\":\"Træner\",\"CategoryPriority\":6,\"PageName\":\"ClubActivityPage\",\"Priority\":2}",
                "{\"Id\":1803,\"Name\":\"Øvelser\",\"CategoryId\":18,\"CategoryName\":\"Træner\",\"CategoryPriority\":6,\"PageName\":\"ExercisesPage\",\"Priority\":3}",
                "{\"Id\":2001,\"Name\":\"Klubkontor\",\"CategoryId\":20,\"CategoryName\":\"Klub\",\"CategoryPriority\":7,\"PageName\":\"KlubOfficeMenuPage\",\"Priority\":1}",
                "{\"Id\":2002,\"Name\":\"Klubnyheder\",\"CategoryId\":20,\"CategoryName\":\"Klub\",\"CategoryPriority\":7,\"PageName\":\"ClubCMSNewsComposePage\",\"Priority\":2}",
                "{\"Id\":2003,\"Name\":\"Kurser\",\"CategoryId\":20,\"CategoryName\":\"Klub\",\"CategoryPriority\":7,\"PageName\":\"FokusScannerPage\",\"Priority\":3}",
                "{\"Id\":62,\"Name\":\"Mit pas\",\"CategoryId\":6,\"CategoryName\":\"Mig\",\"CategoryPriority\":5,\"IconName\":\"MO_Person_80\",\"PageName\":\"PassportPage\",\"Priority\":2}",
                "{\"Id\":104,\"Name\":\"Træningskampe\",\"CategoryId\":10,\"CategoryName\":\"Kamp\",\"CategoryPriority\":10,\"PageName\":\"PracticeMatchPage\",\"Priority\":6}") + "]");
            // The reload is sent from the main feed, so the later FromMenu calls start from a
            // known screen.
            host.ToMainFeed();
            // The ReloadMainMenu message makes the menu load again with the answer above. Settle
            // inside Run lets that work finish before LoggedIn returns. The delegate returns 0
            // only because Run expects a value.
            host.Run(_ =>
            {
                ReactiveUI.MessageBus.Current.SendMessage(true, "ReloadMainMenu");
                AndroidHost.Host.Settle();
                return 0;
            });
            return host;
        }

        [Fact]
        public void Club_activities_from_the_drawer_list_the_activities_the_backend_gave()
        {
            var host = LoggedIn();
            // One activity from the XML service is enough to check the page title, the activity
            // name and the organiser line built from ClubName.
            host.Answer(AppService + "GetClubActivityPersonList.xml",
                "<ClubActivities><ClubActivity><Id>701</Id><Name>Sommerfodboldskole 2027</Name><ClubName>Boldklubben Nord</ClubName><Location>Nordparken 4</Location><StartDate>2027-07-05T09:00:00</StartDate><EndDate>2027-07-09T15:00:00</EndDate><SubscriptionDate>2027-06-15T00:00:00</SubscriptionDate><OpenForSignup>true</OpenForSignup></ClubActivity></ClubActivities>");

            // Klubaktiviteter sits under the Træner heading of LoggedIn's menu.
            var screen = host.FromMenu("Træner", "Klubaktiviteter");

            // The page title shows upper-cased in an FDKLabel, while the activity name keeps its
            // own case.
            Assert.Contains("FDKLabel \"KLUBAKTIVITETER\"", screen);
            Assert.Contains("FDKLabel \"Sommerfodboldskole 2027\"", screen);
            Assert.Contains("Arrangør: Boldklubben Nord", screen);
        }

        [Fact]
        public void Club_office_approves_a_club_assignment_request_and_the_approval_is_posted()
        {
            var host = LoggedIn();
            // GetListClubAccess gives the one club the office works for, marked IsSelected.
            // GetListMenu gives the office's areas, here only Klubskifte, which is the text tapped
            // below.
            host.Answer(Api + "KlubOffice/GetListClubAccess.json", "[{\"SystemAccountId\":61,\"ClubId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"FodaClubId\":1201,\"ClubName\":\"Boldklubben Nord\",\"IsSelected\":true}]");
            host.Answer(Api + "KlubOffice/GetListMenu.json", "[{\"Id\":1,\"Name\":\"Klubskifte\",\"DisplayName\":\"Klubskifteanmodninger\",\"PageName\":\"PersonClubAssignmentRequestPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":1}]");
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequestStatus.json", "[{\"Id\":0,\"Name\":\"Afventer\"}]");
            // One JSON object answers both the list route and the detail route, so the row and the
            // detail page describe the same person and assignment.
            var request = "{\"Id\":801,\"Person\":{\"Id\":9100,\"FirstName\":\"Jonas\",\"LastName\":\"Berg\",\"Email\":\"jonas@club.example\"},\"ClubAssignmentId\":3,\"ClubAssignmentName\":\"Holdleder\",\"Remark\":\"Vil gerne hjælpe U12\",\"Created\":\"2026-12-10T12:00:00\"}";
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequest.json", "[" + request + "]");
            host.Answer(Api + "KlubOffice/GetClubAssignmentRequest.json", request);
            // The union-related assignment list has the single Id 4, and the approval posts it as
            // the array [4].
            host.Answer(Api + "Club/GetListUnionRelatedClubAssignment.json", "[{\"Id\":4,\"Name\":\"Træner\"}]");
            host.Answer(Api + "KlubOffice/ApproveClubAssignmentRequest.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            host.FromMenu("Klub", "Klubkontor");
            // The area is tapped by its Name, Klubskifte, not by its DisplayName.
            var list = host.Do("tap:Klubskifte");
            Assert.Contains("Jonas Berg Hverv: Holdleder", list);
            // The row text joins the person's name, the assignment after "Hverv:" and Created as a
            // Danish long date after "Anmodet:". Changing Created changes the text this tap looks
            // for.
            var request801 = host.Do("tap:Jonas Berg Hverv: Holdleder Anmodet: 10. december 2026");
            // The requester's Remark shows on the detail page under its heading.
            Assert.Contains("Bemærkning fra anmoder Vil gerne hjælpe U12", request801);
            Assert.NotNull(host.Do("tap:Approve"));

            // Posted yields the bodies sent to a path, and the approval's body must be exactly the
            // JSON array [4] from GetListUnionRelatedClubAssignment.
            Assert.Contains(host.Posted("/KlubOffice/ApproveClubAssignmentRequest"), body => body == "[4]");
        }
        [Fact]
        public void Club_office_keeps_the_clubs_header_when_the_user_removes_their_profile_image()
        {
            var host = LoggedIn();
            // Only the club access and one area are needed to open Klubkontor with the club's name
            // in its header.
            ClubOfficeAreas(host, "{\"Id\":1,\"Name\":\"Klubskifte\",\"DisplayName\":\"Klubskifteanmodninger\",\"PageName\":\"PersonClubAssignmentRequestPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":1}");
            // The image deletion is answered as a success so the profile change finishes before
            // the test goes back.
            host.Answer(Api + "Person/DeletePersonProfileImage.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            // The header is the club's name upper-cased. It is checked here and again after the
            // profile change.
            Assert.Contains("FDKLabel \"BOLDKLUBBEN NORD\"", host.FromMenu("Klub", "Klubkontor"));
            // These three taps lead to the deletion that DeletePersonProfileImage answers.
            host.Do("tap:Go to the profile page");
            host.Do("tap:Fjern");
            host.Do("tap:Delete");

            // Back returns to the office page, and its header must still read the club's name
            // after the profile image is gone.
            Assert.Contains("FDKLabel \"BOLDKLUBBEN NORD\"", host.Do("back"));
        }
        /// <summary>The club office's club and its areas, as the backend gives them.</summary>
        static void ClubOfficeAreas(AppOnHost host, string areas)
        {
            host.Answer(Api + "KlubOffice/GetListClubAccess.json", "[{\"SystemAccountId\":61,\"ClubId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"FodaClubId\":1201,\"ClubName\":\"Boldklubben Nord\",\"IsSelected\":true}]");
            // areas goes between brackets, so callers pass one JSON object or several comma-joined
            // objects without the outer array.
            host.Answer(Api + "KlubOffice/GetListMenu.json", "[" + areas + "]");
        }

        [Fact]
        public void Club_office_shows_a_match_movement_request_and_posts_its_rejection()
        {
            var host = LoggedIn();
            ClubOfficeAreas(host, "{\"Id\":2,\"Name\":\"Kampflytning\",\"DisplayName\":\"Kampflytninger fra modstander\",\"PageName\":\"RequestsFromOpponentPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":2}");
            // The new and original match times differ, and so do StadiumName and OrgStadiumName,
            // so the detail shows the new values next to what they changed from.
            var request = "{\"Id\":901,\"MatchId\":7301,\"PoolId\":301,\"HomeTeamName\":\"Boldklubben Nord\",\"AwayTeamName\":\"Vestby IF\",\"RowName\":\"U14 Drenge\",\"PoolName\":\"Pulje 2\",\"MatchDateTime\":\"2027-03-14T13:00:00\",\"OrgMatchDateTime\":\"2027-03-13T11:00:00\",\"StadiumName\":\"Nordparken 2\",\"OrgStadiumName\":\"Nordparken 1\",\"MatchChangeAmountName\":\"Gebyr 150 kr.\",\"CreatedBy\":{\"Id\":9300,\"FirstName\":\"Lars\",\"LastName\":\"Vest\"},\"Created\":\"2027-02-20T10:00:00\"}";
            host.Answer(Api + "KlubOffice/GetListMatchMovementRequest.json", "[" + request + "]");
            // The detail and reply routes carry the request's Id 901 in the path rather than in a
            // query.
            host.Answer(Api + "KlubOffice/GetMatchMovementRequest/901.json", request);
            host.Answer(Api + "KlubOffice/ApproveRejectMatchMovementRequest/901.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Anmodningen er afvist\"}");

            host.FromMenu("Klub", "Klubkontor");
            // The row shows the new match time with a Danish weekday and month abbreviation. The
            // same text is tapped next to open the detail.
            Assert.Contains("Nyt spilletidspunkt: Søn d. 14. mar kl. 13:00", host.Do("tap:Kampflytning"));
            var detail = host.Do("tap:Nyt spilletidspunkt: Søn d. 14. mar kl. 13:00");
            Assert.Contains("FDKLabel \"Vestby IF\"", detail);
            // The venue line puts StadiumName first and OrgStadiumName after "Ændret fra:".
            Assert.Contains("Spillested  Nordparken 2  Ændret fra: Nordparken 1", detail);
            // The first Reject only opens the rejection form titled AFVIS ANMODNING.
            Assert.Contains("AFVIS ANMODNING", host.Do("tap:Reject"));
            // With nothing before '=', the reason is typed into the form's text field. The same
            // text is expected as the posted body.
            host.Do("type:=Banen er optaget");
            // The second Reject sends the reason and shows the MessageText from
            // ApproveRejectMatchMovementRequest.
            Assert.Contains("Anmodningen er afvist", host.Do("tap:Reject"));
            host.Do("back");

            // The reason is posted as a JSON string, quotes included, not as an object.
            Assert.Contains(host.Posted("/KlubOffice/ApproveRejectMatchMovementRequest/901"), body => body == "\"Banen er optaget\"");
        }

        [Fact]
        public void Club_office_rejects_a_new_member_and_posts_the_mail_to_the_member()
        {
            var host = LoggedIn();
            ClubOfficeAreas(host, "{\"Id\":3,\"Name\":\"Indmeldelser\",\"DisplayName\":\"Nye medlemmer\",\"PageName\":\"NewMembersPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":3}");
            // The status list has one entry, Afventer, for the new member list.
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequestStatus.json", "[{\"Id\":0,\"Name\":\"Afventer\"}]");
            // The sport list for the club uses the key ID, not Id.
            host.Answer(Api + "Club/GetListSportByKOClub.json", "[{\"ID\":1,\"Name\":\"Fodbold\"}]");
            // The member's Remark is shown in an editable text input on the detail page, and
            // KOClubTeamList gives the one team asked for.
            var member = "{\"MemberNewId\":611,\"FirstName\":\"Emil\",\"LastName\":\"Krogh\",\"BirthDate\":\"2014-05-03T00:00:00\",\"GenderId\":1,\"Address\":\"Skolevej 3\",\"Zip\":\"9000\",\"City\":\"Nordby\",\"Email\":\"emil@club.example\",\"Remark\":\"Vil gerne spille på U12\",\"SportName\":\"Fodbold\",\"DepartmentName\":\"Ungdom\",\"KOClubTeamList\":[{\"Id\":5501,\"Name\":\"U12 Drenge\"}],\"Created\":\"2026-12-11T09:00:00\"}";
            host.Answer(Api + "KlubOffice/GetListNewMemberRequest.json", "[" + member + "]");
            host.Answer(Api + "KlubOffice/GetNewMemberRequest/611.json", member);
            host.Answer(Api + "KlubOffice/RejectNewMemberRequest/611.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Medlemmet er afvist\"}");
            // Empty receiver and template lists are enough for the mail form to open with only the
            // subject and message typed below.
            host.Answer(Api + "KlubOffice/GetNewMemberMailRecievers.json", "{\"PersonList\":[],\"ClubAssignmentList\":[]}");
            host.Answer(Api + "KlubOffice/GetListTemplateText.json", "[]");
            host.Answer(Api + "KlubOffice/SendMailNewMemberRequest/611.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Mailen er sendt\"}");

            host.FromMenu("Klub", "Klubkontor");
            host.Do("tap:Indmeldelser");
            // The row joins the name, the birth date as day-month-year with dashes, sport,
            // department and Created as a long Danish weekday date. Changing BirthDate or Created
            // changes this text.
            var request = host.Do("tap:Emil Krogh Fødselsdato: 03-05-2014 Sport: Fodbold Afdeling: Ungdom Anmodet: Fredag d. 11. december 2026");
            Assert.Contains("TextInputEditText #textinput \"Vil gerne spille på U12\"", request);
            // Reject offers a choice, and Afvis medlem leads to the mail form titled INDMELDELSE.
            Assert.NotNull(host.Do("tap:Reject"));
            Assert.Contains("FDKLabel \"INDMELDELSE\"", host.Do("tap:Afvis medlem"));
            host.Do("type:Subject=Din indmeldelse");
            host.Do("type:Message=Holdet er fuldt");
            // Send email posts to SendMailNewMemberRequest/611 and shows its MessageText.
            Assert.Contains("Mailen er sendt", host.Do("tap:Send email"));
            host.Do("back");

            // The check is on the fragment with Subject and BodyText next to each other in that
            // order, so other fields may come before or after it.
            Assert.Contains(host.Posted("/KlubOffice/SendMailNewMemberRequest/611"), body => body.Contains("\"Subject\":\"Din indmeldelse\",\"BodyText\":\"Holdet er fuldt\""));
        }

        [Fact]
        public void Club_office_shows_the_player_of_a_player_certificate_request_and_of_an_additional_permission_request()
        {
            var host = LoggedIn();
            // Two areas are joined into one string, so both tiles are on the office page and each
            // half of the test taps its own.
            ClubOfficeAreas(host, "{\"Id\":5,\"Name\":\"Spillercertifikater\",\"DisplayName\":\"Anmodninger om spillercertifikat\",\"PageName\":\"PlayerCertificatePage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":5}," +
                "{\"Id\":6,\"Name\":\"Ekstra spilletilladelser\",\"DisplayName\":\"Anmodninger om ekstra spilletilladelse\",\"PageName\":\"AdditionalPermissionPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":6}");
            // The certificate list needs this status list. The test with an empty status list
            // shows that it then lists no requests.
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequestStatus.json", "[{\"Id\":0,\"Name\":\"Afventer\"}]");
            host.Answer(Api + "KlubOffice/GetListPlayerCertificateRequest.json", "[{\"Id\":701,\"PlayerName\":\"Oliver Dahl\",\"SportName\":\"Fodbold\",\"ClubName\":\"Vestby IF\",\"Created\":\"2026-12-09T10:00:00\"}]");
            // The detail route gives the address and PrimaryTeamName that the page shows. The list
            // row comes only from the list route's fields.
            host.Answer(Api + "KlubOffice/GetPlayerCertificateRequest/701.json", "{\"Id\":701,\"MemberId\":\"5d1e7c2a-0000-4000-8000-000000000701\",\"Person\":{\"Id\":9100,\"FirstName\":\"Oliver\",\"LastName\":\"Dahl\",\"Address\":\"Nordvej 4\"},\"PrimaryTeamName\":\"U14 Drenge\"}");
            host.Answer(Api + "KlubOffice/GetListPlayerCertificateAdditionalPermissionStatus.json", "[{\"Id\":0,\"Name\":\"Afventer\"}]");
            // One object answers both the additional permission list and its detail.
            var permission = "{\"Id\":801,\"Person\":{\"Id\":9110,\"FirstName\":\"Sofie\",\"LastName\":\"Lund\",\"Address\":\"Skovvej 12\"},\"MotherClubName\":\"Vestby IF\",\"CategoryName\":\"Dobbelt spilletilladelse\"}";
            host.Answer(Api + "KlubOffice/GetListPlayerCertificateAdditionalPermission.json", "[" + permission + "]");
            host.Answer(Api + "KlubOffice/GetPlayerCertificateAdditionalPermission/801.json", permission);

            host.FromMenu("Klub", "Klubkontor");
            Assert.NotNull(host.Do("tap:Spillercertifikater"));
            // The row joins PlayerName, sport, club and Created as a long Danish weekday date.
            var request = host.Do("tap:Oliver Dahl Sport: Fodbold Klub: Vestby IF Anmodet: Onsdag d. 9. december 2026");
            Assert.Contains("FDKLabel \"Nordvej 4\"", request);
            Assert.Contains("FDKLabel \"U14 Drenge\"", request);

            // The second area is opened from the main feed and the menu again rather than by going
            // back.
            host.ToMainFeed();
            host.FromMenu("Klub", "Klubkontor");
            Assert.NotNull(host.Do("tap:Ekstra spilletilladelser"));
            // The row joins the person's name, MotherClubName and CategoryName.
            var additional = host.Do("tap:Sofie Lund Moderklub: Vestby IF Type: Dobbelt spilletilladelse");
            Assert.Contains("FDKLabel \"Skovvej 12\"", additional);
            Assert.Contains("FDKLabel \"Dobbelt spilletilladelse\"", additional);
        }

        [Fact]
        public void Club_office_player_certificates_without_statuses_show_no_requests_and_are_not_left_busy()
        {
            var host = LoggedIn();
            ClubOfficeAreas(host, "{\"Id\":5,\"Name\":\"Spillercertifikater\",\"DisplayName\":\"Anmodninger om spillercertifikat\",\"PageName\":\"PlayerCertificatePage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":5}");
            // An empty status list is the case under test.
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequestStatus.json", "[]");

            host.FromMenu("Klub", "Klubkontor");
            var list = host.Do("tap:Spillercertifikater");

            // With no statuses, the certificate list shows its no-requests label instead of rows.
            Assert.Contains("FDKLabel \"Ingen anmodninger at vise\"", list);
            // SSHud must be absent from the screen once the empty list is shown, which is what
            // "not left busy" checks.
            Assert.DoesNotContain("SSHud", list);
        }

        [Fact]
        public void Team_activity_deposits_list_what_was_paid_out_and_post_a_new_request()
        {
            var host = LoggedIn();
            // The teams route carries PersonId 9001 from SignIn. The coach's one team opens
            // directly in the activity page.
            host.Answer(AppService + "GetHOTeams/9001.xml",
                "<Teams><Team><Id>5501</Id><Name>U12 Drenge</Name><ClubGUID>3f2a6c1e-0b4d-4e8a-9f00-0000000000b1</ClubGUID><ClubId>1201</ClubId><ClubName>Boldklubben Nord</ClubName><ContactPerson><ID>9001</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></ContactPerson><Role>Coach</Role><TeamPerson><ID>7701</ID><TeamAssignmentName>Træner</TeamAssignmentName></TeamPerson><FodaGenderId>Male</FodaGenderId><SportId>1</SportId></Team></Teams>");
            // The activity's Id 9901 is the activityId of the posted deposit request.
            host.Answer(Api + "TeamActivity/GetTeamActivityList.json",
                "[{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"StartTime\":\"2027-01-12T17:00:00\",\"TypeId\":1,\"TeamId\":5501,\"ClubId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"RoleId\":1,\"SignUpStatus\":{\"Id\":2,\"Name\":\"Tilmeldt\"},\"SignUpCountList\":[]}]");
            // PaymentActivated with a Price makes the activity offer the payment requests that the
            // test taps next.
            host.Answer(Api + "TeamActivity/GetTeamActivityPerson.json",
                "{\"Id\":null,\"SignUpStatusName\":\"Ikke svaret\",\"Created\":\"2026-12-01T10:00:00\",\"TeamActivity\":{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"TypeId\":1,\"TypeName\":\"Træning\",\"StartTime\":\"2027-01-12T17:00:00\",\"EndTime\":\"2027-01-12T18:30:00\",\"TeamAlias\":\"U12 Drenge\",\"PaymentActivated\":true,\"Price\":150,\"SignUpCountList\":[],\"FileList\":[]},\"Buttons\":[]}");
            // One deposit of Amount 1200 with status Udbetalt. AllowDelete false keeps it
            // read-only.
            host.Answer(Api + "TeamActivity/GetListTeamActivityDeposit.json",
                "[{\"Id\":8801,\"Person\":{\"Id\":9001,\"FirstName\":\"Mette\",\"LastName\":\"Holm\"},\"StatusText\":\"Udbetalt\",\"Amount\":1200,\"AllowDelete\":false,\"Created\":\"2027-01-05T12:00:00\"}]");
            // IsRequestAvailable true lets the page offer the new payment request. Text is shown
            // with the request form.
            host.Answer(Api + "TeamActivity/GetInitialTeamActivityDeposit.json", "{\"Text\":\"Beløbet udbetales til holdets konto\",\"IsRequestAvailable\":true}");
            host.Answer(Api + "TeamActivity/InsertTeamActivityDeposit.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Anmodningen er sendt\"}");

            host.FromMenu("Træner", "Holdaktiviteter");
            host.Do("tap:Træning tirsdag");
            var deposits = host.Do("tap:Gå til betalingsanmodninger");
            // The row joins the person's name, Created as day-month-year with dashes and
            // StatusText.
            Assert.Contains("Mette Holm Anmodet: 05-01-2027 Status: Udbetalt", deposits);
            // With the one deposit of 1200, the total reads "1.200 kr.", in Danish number format
            // with a dot between thousands.
            Assert.Contains("Udbetalt i alt: 1.200 kr.", deposits);
            Assert.Contains("ANMOD OM UDBETALING", host.Do("tap:Anmod om udbetaling"));
            // Each field is found by its label, and the typed value follows '='.
            host.Do("type:Besked til klubben=Til stævnet");
            host.Do("type:Reg. nr=4321");
            host.Do("type:Kontonr.=1234567");
            // Send shows the MessageText from InsertTeamActivityDeposit.
            Assert.Contains("Anmodningen er sendt", host.Do("tap:Send"));
            host.Do("back");

            // The activity id, user id and bank numbers are sent in the query, and the message is
            // the JSON string body. Backend.Requests is searched directly because the check covers
            // both path and body.
            Assert.Contains(host.Backend.Requests, r => r.Path.Contains("/TeamActivity/InsertTeamActivityDeposit?activityId=9901&userId=501&bankRegNo=4321&bankAccountNo=1234567") && r.Body == "\"Til stævnet\"");
        }

            [Fact]
        public void Team_activities_open_the_coachs_team_with_its_activities()
        {
            var host = LoggedIn();
            host.Answer(AppService + "GetHOTeams/9001.xml",
                "<Teams><Team><Id>5501</Id><Name>U12 Drenge</Name><ClubGUID>3f2a6c1e-0b4d-4e8a-9f00-0000000000b1</ClubGUID><ClubId>1201</ClubId><ClubName>Boldklubben Nord</ClubName><ContactPerson><ID>9001</ID><FirstName>Mette</FirstName><LastName>Holm</LastName></ContactPerson><Role>Coach</Role><TeamPerson><ID>7701</ID><TeamAssignmentName>Træner</TeamAssignmentName></TeamPerson><FodaGenderId>Male</FodaGenderId><SportId>1</SportId></Team></Teams>");
            // SignUpCountList holds one count of 8 for Tilmeldt, which gives the list row its
            // status label.
            host.Answer(Api + "TeamActivity/GetTeamActivityList.json",
                "[{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"StartTime\":\"2027-01-12T17:00:00\",\"TypeId\":1,\"TeamId\":5501,\"ClubId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"RoleId\":1,\"SignUpStatus\":{\"Id\":2,\"Name\":\"Tilmeldt\"},\"SignUpCountList\":[{\"SignUpStatus\":{\"Id\":2,\"Name\":\"Tilmeldt\"},\"Count\":8,\"Priority\":1}]}]");

            var screen = host.FromMenu("Træner", "Holdaktiviteter");

            // The team name heads the page upper-cased.
            Assert.Contains("FDKLabel \"U12 DRENGE\"", screen);
            Assert.Contains("FDKLabel \"Træning tirsdag\"", screen);
            Assert.Contains("FDKLabel \"Tilmeldt\"", screen);

            // The detail answer is set after the list is shown, because it is needed only when the
            // activity is tapped.
            host.Answer(Api + "TeamActivity/GetTeamActivityPerson.json",
                "{\"Id\":null,\"SignUpStatusId\":null,\"SignUpStatusName\":\"Ikke svaret\",\"Created\":\"2026-12-01T10:00:00\",\"TeamActivity\":{\"Id\":9901,\"Name\":\"Træning tirsdag\",\"TypeId\":1,\"TypeName\":\"Træning\",\"Description\":\"Husk drikkedunk\",\"StartTime\":\"2027-01-12T17:00:00\",\"EndTime\":\"2027-01-12T18:30:00\",\"MeetingPlace\":\"Bane 2\",\"TeamAlias\":\"U12 Drenge\",\"IsOpenForSignup\":true,\"IsOpenForSignoff\":true,\"SignUpCountList\":[],\"FileList\":[]},\"Buttons\":[{\"SignupStatusButtonId\":2,\"ButtonText\":\"Tilmeld\"},{\"SignupStatusButtonId\":1,\"ButtonText\":\"Afmeld\"}]}");
            var activity = host.Do("tap:Træning tirsdag");
            // The activity page's title is TypeName upper-cased, not the activity's Name.
            Assert.Contains("FDKLabel \"TRÆNING\"", activity);
            Assert.Contains("FDKLabel \"Aktivitetsinfo\"", activity);
        }

        [Fact]
        public void Club_news_editor_picks_a_club_and_composes_a_news_item_in_its_folder()
        {
            var host = LoggedIn();
            // The club list row joins ClubName and ClubCMSUrl, and the test taps that text to pick
            // the club.
            host.Answer(AppService + "GetClubCMSClubList.xml",
                "<PersonClubAssignments><PersonClubAssignment><ClubId>1201</ClubId><ClubName>Boldklubben Nord</ClubName><ClubCMSUrl>https://bknord.club.example</ClubCMSUrl></PersonClubAssignment></PersonClubAssignments>");
            // The news info gives the folder with Id 5 that is picked below and later posted as
            // FolderId.
            host.Answer(AppService + "GetClubCMSNewsInfo.xml",
                "<CMSNewsInfo><CMSUserId>77</CMSUserId><Folders><CMSNewsFolder><Id>5</Id><Name>Seniornyheder</Name></CMSNewsFolder></Folders><Categories><CMSNewsCategory><Id>9</Id><Name>Senior</Name></CMSNewsCategory></Categories></CMSNewsInfo>");

            host.FromMenu("Klub", "Klubnyheder");
            var news = host.Do("tap:Boldklubben Nord https://bknord.club.example");
            // The news page states which club's news it shows.
            Assert.Contains("Du ser nu nyheder for Boldklubben Nord", news);
            var composer = host.Do("tap:Create news item");
            Assert.Contains("FDKLabel \"OPRET NYHED\"", composer);
            // The headline field is found by its label Overskrift.
            Assert.NotNull(host.Do("type:Overskrift=Sejr i derbyet"));
            // Tapping Placering lists the folders from GetClubCMSNewsInfo.
            Assert.Contains("SSTextView \"Seniornyheder\"", host.Do("tap:Placering Vælg placering"));
            // The picked folder's name replaces "Vælg placering" in the Placering row.
            Assert.Contains("Placering Seniornyheder", host.Do("tap:Seniornyheder"));

            // Udgiv reads the body from the editor page by script; the page answers it as it would.
            host.Answer(AppService + "InsertClubCMSNews.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>Nyheden er udgivet</Message></DBReturn>");
            // The first Udgiv asks the editor page for its body. The editor step below gives that
            // body, and the confirmation follows.
            Assert.NotNull(host.Do("tap:Udgiv"));
            host.Do("editor:<p>Nord vandt 3-1.</p>");
            Assert.Contains("Udgiv nyheden?", host.Screen());
            // The second Udgiv confirms the dialog and posts the news item.
            host.Do("tap:Udgiv");

            // The headline is sent base64-url encoded by the app's own StringExtensions. The body
            // is sent raw inside a CDATA Content element, and FolderId is the picked folder's Id
            // 5.
            Assert.Contains(host.Posted("/InsertClubCMSNews"), body => body.Contains(AlreTor.BLL.StringExtensions.ToBase64UrlEncoded("Sejr i derbyet")) && body.Contains("<Content><![CDATA[<p>Nord vandt 3-1.</p>]]></Content>") && body.Contains("<FolderId>5</FolderId>"));
        }

        [Fact]
        public void Courses_list_the_managers_course_with_its_members_info_and_scanner()
        {
            var host = LoggedIn();
            // SettlementId 4401 is the course's settlement, posted later as Settlement when an
            // arrival is registered.
            host.Answer(AppService + "GetManagerCourseList.xml",
                "<Courses><Course><Id>301</Id><Name>DBU C-træner modul 1</Name><Number>C1-2027</Number><CourseDates>09.01.2027 09:00 - 17:00\\n</CourseDates><DateFrom>2027-01-09T00:00:00</DateFrom><DateTo>2027-01-10T00:00:00</DateTo><Days>2</Days><Hours>16</Hours><LocationName>Idrætshuset</LocationName><LocationAddress>Stadionvej 1</LocationAddress><LocationCity>Nordby</LocationCity><LocationZipCode>9000</LocationZipCode><Settelment>Kursus</Settelment><SettlementId>4401</SettlementId><Status>Aktiv</Status><TimeFrom>09:00</TimeFrom><TimeTo>17:00</TimeTo><EvaluationDate>2027-01-20T00:00:00</EvaluationDate></Course></Courses>");
            // The member's PersonId 9200 is the value the scan below carries.
            host.Answer(AppService + "GetCourseMemberList.xml",
                "<CourseMembers><CourseMember><HasArrived>false</HasArrived><PersonId>9200</PersonId><PersonName>Sara Lund</PersonName><SettlementId>4401</SettlementId><PersonImage></PersonImage><Registered>2026-12-01T10:00:00</Registered><RegisteredBy></RegisteredBy></CourseMember></CourseMembers>");
            // The arrival route is answered as a success so that closing the dialog completes.
            host.Answer(AppService + "SetCourseMemberArrival.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message>Ankomst registreret</Message></DBReturn>");

            // The device's user has granted the camera, so the Scan tile builds its scanner.
            host.Do("grant:" + Android.Manifest.Permission.Camera);
            // try/finally removes the grant even when an assertion fails, because
            // ContextCompat.Granted is static and would otherwise carry the camera grant into
            // later tests.
            try
            {
                var list = host.FromMenu("Klub", "Kurser");
                Assert.Contains("DBU C-træner modul 1 C1-2027", list);
                // The row joins the course Name and Number.
                var course = host.Do("tap:DBU C-træner modul 1 C1-2027");

                Assert.Contains("FDKLabel \"Sara Lund\"", course);
                // The location line joins LocationName, LocationAddress, LocationZipCode and
                // LocationCity in that order.
                Assert.Contains("Idrætshuset Stadionvej 1 9000 Nordby", course);
                // The trailing break in CourseDates leaves one settlement line.
                Assert.Contains("FDKLabel \"09:00 - 17:00\"", course);
                // The scan tile is in the course page only because the camera is granted.
                Assert.Contains("CourseScanTileView", course);
                // Scan opens the ZXing camera view.
                Assert.Contains("ZXingSurfaceView", host.Do("tap:Scan"));

                // The camera shows Sara Lund's ticket: a QR code of her PersonId.
                var dialog = host.Do("scan:9200");
                // The member's dialog: her name, and Close confirms her arrival.
                Assert.Contains("TextView \"SARA LUND\"", dialog);
                // Closing the member's dialog is what sends the arrival.
                Assert.NotNull(host.Do("tap:Close"));
                // The arrival body pairs the course's SettlementId 4401 with the scanned PersonId
                // 9200, Arrived true and the coach's UserId 501.
                Assert.Contains(host.Posted("/SetCourseMemberArrival"), b => b.Contains("<Settlement>4401</Settlement><Person>9200</Person><Arrived>true</Arrived><User>501</User>"));
            }
            finally
            {
                // The grant is removed here so later tests start without camera access.
                AndroidX.Core.Content.ContextCompat.Granted.Remove(Android.Manifest.Permission.Camera);
            }
        }

        [Fact]
        public void Exercises_view_one_found_then_create_a_training_and_edit_it()
        {
            var host = LoggedIn();
            host.Answer(Api + "Exercise/GetListExerciseDivision.json", "[{\"ID\":11,\"Name\":\"U12\"}]");
            host.Answer(Api + "Exercise/GetListTheme.json", "[{\"ID\":21,\"Name\":\"Afslutninger\"}]");
            host.Answer(Api + "Exercise/GetListUnderTheme.json", "[{\"ID\":31,\"Name\":\"Hovedstød\",\"ThemeId\":21}]");
            // An empty list of the coach's own trainings.
            host.Answer(Api + "Exercise/GetListOfUsersExerciseTraining.json", "[]");
            host.Answer(Api + "Exercise/GetListExercise.json",
                "[{\"Id\":4101,\"Name\":\"Afslutning efter vendingsspil\",\"ThemeId\":21,\"ThemeName\":\"Afslutninger\",\"UnderThemeId\":31,\"UnderThemeName\":\"Hovedstød\",\"MinuteMin\":10,\"MinuteMax\":15,\"PlayerMin\":6,\"PlayerMax\":12}]");
            host.Answer(Api + "Exercise/GetExercise.json",
                "{\"Id\":4101,\"Name\":\"Afslutning efter vendingsspil\",\"ThemeId\":21,\"ThemeName\":\"Afslutninger\",\"UnderThemeId\":31,\"UnderThemeName\":\"Hovedstød\",\"MinuteMin\":10,\"MinuteMax\":15,\"PlayerMin\":6,\"PlayerMax\":12,\"FieldWidth\":20,\"FieldLength\":30,\"Description\":\"Spillerne vender og afslutter.\",\"lAddedTrainingIds\":[]}");
            // InsertTraining's ReturnValue 5101 is the new training's id. UpdateTraining and
            // GetTraining use the same id.
            host.Answer(Api + "Exercise/InsertTraining.json", "{\"IsSuccess\":true,\"ReturnValue\":5101,\"MessageText\":\"OK\"}");
            host.Answer(Api + "Exercise/UpdateTraining.json", "{\"IsSuccess\":true,\"ReturnValue\":5101,\"MessageText\":\"OK\"}");
            host.Answer(Api + "Exercise/GetTraining.json",
                "{\"ID\":5101,\"Name\":\"Tirsdagstræning\",\"ThemeId\":21,\"ThemeName\":\"Afslutninger\",\"UnderThemeId\":31,\"UnderThemeName\":\"Hovedstød\",\"IsUserTraining\":true,\"lExerciseDivision\":[{\"ID\":11,\"Name\":\"U12\"}],\"lExercise\":[]}");

            host.FromMenu("Træner", "Øvelser");
            // The age group picker is found by its label and its "Not chosen" value, then U12 is
            // picked and the search runs.
            host.Do("tap:Årgang Not chosen");
            host.Do("tap:U12");
            host.Do("tap:Søg");
            var exercise = host.Do("tap:Afslutning efter vendingsspil");
            // The detail joins MinuteMin to MinuteMax, PlayerMin to PlayerMax, and FieldWidth X
            // FieldLength in meters: 10 - 15, 6 - 12 and 20 X 30.
            Assert.Contains("10 - 15 minutter 6 - 12 20 X 30 meter", exercise);
            Assert.Contains("TextView \"Add exercise\"", exercise);
            host.Do("back");

            // The page's context menu (the navigation bar's "more" button) offers the new training.
            Assert.Contains("FDKLabel \"Create training\"", host.Do("press:NavigationButtonView:2"));
            // Create training opens the new-training form titled NYT TRÆNINGSPAS.
            Assert.Contains("FDKLabel \"NYT TRÆNINGSPAS\"", host.Do("tap:Create training"));
            // The name goes into the form's unlabelled field.
            host.Do("type:=Tirsdagstræning");
            // Theme is picked before Sub-theme because the sub-theme Hovedstød belongs to ThemeId
            // 21.
            host.Do("tap:Theme Not chosen");
            host.Do("tap:Afslutninger");
            host.Do("tap:Sub-theme Not chosen");
            host.Do("tap:Hovedstød");
            // The new training (id 5101 from InsertTraining) opens in the editor as the backend gives it.
            Assert.Contains("FDKLabel \"TIRSDAGSTRÆNING\"", host.Do("tap:Opret"));
            // The field is found by the text it holds, and that text becomes the new name.
            host.Do("type:Tirsdagstræning=Torsdagstræning");
            // After UpdateTraining succeeds the editor loads the training again.
            host.Answer(Api + "Exercise/GetTraining.json",
                "{\"ID\":5101,\"Name\":\"Torsdagstræning\",\"ThemeId\":21,\"ThemeName\":\"Afslutninger\",\"UnderThemeId\":31,\"UnderThemeName\":\"Hovedstød\",\"IsUserTraining\":true,\"lExerciseDivision\":[{\"ID\":11,\"Name\":\"U12\"}],\"lExercise\":[]}");
            Assert.Contains("FDKLabel \"TORSDAGSTRÆNING\"", host.Do("tap:Gem"));

            // POST paths are unescaped so that names with æ can be compared as plain text.
            var posted = host.Backend.Requests.Where(r => r.Method == "POST").Select(r => Uri.UnescapeDataString(r.Path)).ToList();
            // The insert carries the name, ThemeId 21, UnderThemeId 31 and the coach's UserId 501.
            Assert.Contains(posted, p => p.Contains("/Exercise/InsertTraining?name=Tirsdagstræning&themeId=21&underThemeId=31&userId=501"));
            // The update carries the id 5101 from InsertTraining and the new name.
            Assert.Contains(posted, p => p.Contains("/Exercise/UpdateTraining?id=5101&name=Torsdagstræning&themeId=21&underThemeId=31"));
        }

        [Fact]
        public void Club_membership_resignation_from_the_passport_posts_the_request()
        {
            var host = LoggedIn();
            // The passport route carries UserID 501 and device 7. The person's ID 9001 keys the
            // routes below.
            host.Answer(Api + "Person/GetPassport@UserID=501&DeviceID=7.json", "{\"UserID\":501,\"Person\":{\"ID\":9001,\"FirstName\":\"Mette\",\"LastName\":\"Holm\"}}");
            // These five lists are answered empty, so the passport loads with only the club
            // membership below.
            foreach (var route in new[] { "Player/GetPlayerCertificateList", "Person/GetPersonClubRelationsDistinctClubs", "Player/GetPlayerCertificateAdditional", "Person/GetPersonClubAssignments", "Person/GetPersonTeamAssignments" })
                host.Answer(Api + route + "@PersonID=9001&DeviceID=7.json", "[]");
            host.Answer(Api + "Player/GetPlayerCertificateRequestList@personId=9001&deviceId=7.json", "[]");
            host.Answer(Api + "ImageAccept/GetPersonClubImages@DeviceID=7&PersonID=9001.json", "[]");
            host.Answer(Api + "ImageAccept/GetDisplayPersonClubImageAcceptClubType@DeviceID=7&PersonID=9001.json", "false");
            // AllowMemberResign true makes the membership offer termination. KOId, the sport's ID
            // and MemberId are all sent in the resignation.
            host.Answer(Api + "Player/GetPlayerClubs@PersonID=9001&DeviceID=7.json",
                "[{\"Id\":1201,\"Name\":\"Boldklubben Nord\",\"KOId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"UnionId\":1,\"SportsType\":{\"ID\":1,\"Name\":\"Fodbold\"},\"MemberId\":\"8c1d2e3f-0000-4a5b-9c6d-000000000901\",\"StartDateTime\":\"2019-08-01T00:00:00\",\"AllowMemberResign\":true}]");
            host.Answer(Api + "Player/GetPlayerClubSportsType.json", "[{\"ID\":1,\"Name\":\"Fodbold\"}]");
            host.Answer(Api + "Player/ResignPlayerClub.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            host.FromMenu("Mig", "Mit pas");
            var membership = host.Do("tap:Medlem");
            // The membership row joins the club's Name and SportsType's Name.
            Assert.Contains("FDKLabel \"Boldklubben Nord Fodbold\"", membership);
            var dialog = host.Do("tap:Membership termination");
            Assert.Contains("FDKLabel \"ANMOD OM UDMELDELSE\"", dialog);
            Assert.Contains("FormCheckboxView", dialog);
            // The sport's checkbox (no text of its own), then the comment.
            Assert.NotNull(host.Do("press:Checkbox:1"));
            // With nothing before '=', the comment goes into the dialog's text field.
            host.Do("type:=Flytter til Aarhus");
            host.Do("tap:Send request");

            // The query holds the club's KOId, SportId 1, the MemberId, PersonID 9001 and the
            // comment. The path is unescaped because the comment has spaces.
            Assert.Contains(host.Backend.Requests, r => r.Method == "POST" && Uri.UnescapeDataString(r.Path).Contains(
                "/Player/ResignPlayerClub?KOID=3f2a6c1e-0b4d-4e8a-9f00-0000000000b1&SportId=1&MemberId=8c1d2e3f-0000-4a5b-9c6d-000000000901&PersonID=9001&Comment=Flytter til Aarhus"));
        }

        [Fact]
        public void Club_assignment_request_from_the_friendly_match_editor_posts_the_request()
        {
            var host = LoggedIn();
            host.Answer(Api + "PracticeMatch/GetList@userId=501&deviceId=7.json", "[]");
            host.Answer(Api + "PracticeMatch/GetInitial.json",
                "{\"ClubList\":[{\"Id\":1201,\"Name\":\"Boldklubben Nord\",\"KOId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"UnionId\":1,\"SportsType\":{\"ID\":1,\"Name\":\"Fodbold\"},\"DisallowPracticeMatch\":true}],\"TeamList\":[],\"UnionList\":[],\"RefereeSettlementTypeList\":[],\"RowTournamentList\":[]}");
            host.Answer(Api + "Person/InsertPersonClubAssignmentRequest.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"Din anmodning er sendt til klubben\"}");

            host.FromMenu("Kamp", "Træningskampe");
            Assert.NotNull(host.Do("tap:Create friendly match"));
            Assert.Contains("(Du mangler adgang. Vælg for at anmode klubben)", host.Do("tap:Club Vælg din klub"));
            // Picking that club opens the request form titled ANMOD OM HVERV.
            Assert.Contains("FDKLabel \"ANMOD OM HVERV\"", host.Do("tap:Boldklubben Nord (Du mangler adgang. Vælg for at anmode klubben)"));
            Assert.Contains("Din anmodning er sendt til klubben", host.Do("tap:Send request"));
            // OK closes the confirmation dialog.
            host.Do("tap:OK");

            // The request carries the coach's PersonId 9001 and ClubList's Id 1201.
            // clubAssignmentId=140 comes from the app, because no answer here contains it.
            Assert.Contains(host.Backend.Requests, r => r.Method == "POST" && r.Path.Contains("/Person/InsertPersonClubAssignmentRequest?personId=9001&clubId=1201&clubAssignmentId=140"));
        }

        [Fact]
        public void Selectable_list_picks_the_floating_menus_shortcut_and_posts_it()
        {
            var host = LoggedIn();
            // The shortcut update is answered as a success so that picking an item completes.
            host.Answer(Api + "Menu/UpdateUserMenuMainItem.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            // The floating menu's third item (an icon: MY FOOTBALL), then its shortcut's Edit.
            Assert.Contains("FDKLabel \"MIN SUPERGENVEJ\"", host.Do("press:SSMenuControlItemView:3"));
            var list = host.Do("tap:Edit");
            // The list shows the page's heading text and the menu's items, such as Klubkontor from
            // LoggedIn's menu.
            Assert.Contains("SUPERGENVEJ Vælg din hvide Supergenvej i den flydende menu", list);
            Assert.Contains("FDKLabel \"Klubkontor\"", list);
            // Mit pas is menu item Id 62, which is the menuId posted next.
            host.Do("tap:Mit pas");

            // The update posts the coach's UserId 501 and the picked item's Id.
            Assert.Contains(host.Backend.Requests, r => r.Method == "POST" && r.Path.Contains("/Menu/UpdateUserMenuMainItem?userId=501&menuId=62"));
        }

        [Fact]
        public void Sandbox_wizard_test_page_opens_from_an_app_link()
        {
            // No log-in: the page is reached from an app link on the main feed alone.
            var host = AppOnHost.Shared;
            host.ToMainFeed();

            // The one sandbox page with a registered page name (iOS/Sandbox/Wizardtest); the Droid/Sandbox and TileDev pages have none.
            var page = host.Do("link:https://web.club.example/fodboldapp?page=WizardTestPage");
            // The wizard's first form and its type picker prove the page opened.
            Assert.Contains("FDKLabel \"Formular 1\"", page);
            Assert.Contains("FDKLabel \"Type Pick type\"", page);
            // Back leaves the wizard so the next test starts from the main feed.
            host.Do("back");
        }

        [Fact]
        public void Exercises_search_by_age_group_and_show_what_the_backend_found()
        {
            var host = LoggedIn();
            // Two age groups are listed, so the picker offers a real choice and U12 is picked by
            // name.
            host.Answer(Api + "Exercise/GetListExerciseDivision.json", "[{\"ID\":11,\"Name\":\"U12\"},{\"ID\":12,\"Name\":\"U14\"}]");
            host.Answer(Api + "Exercise/GetListTheme.json", "[{\"ID\":21,\"Name\":\"Afslutninger\"}]");
            host.Answer(Api + "Exercise/GetListUnderTheme.json", "[{\"ID\":31,\"Name\":\"Hovedstød\",\"ThemeId\":21}]");
            host.Answer(Api + "Exercise/GetListOfUsersExerciseTraining.json", "[]");
            host.Answer(Api + "Exercise/GetListExercise.json",
                "[{\"Id\":4101,\"Name\":\"Afslutning efter vendingsspil\",\"ThemeId\":21,\"ThemeName\":\"Afslutninger\",\"UnderThemeId\":31,\"UnderThemeName\":\"Hovedstød\",\"MinuteMin\":10,\"MinuteMax\":15,\"PlayerMin\":6,\"PlayerMax\":12}]");

            host.FromMenu("Træner", "Øvelser");
            Assert.NotNull(host.Do("tap:Årgang Not chosen"));
            // After the pick, the row shows the chosen group in place of "Not chosen".
            Assert.Contains("Årgang U12", host.Do("tap:U12"));
            // A first search that the network fails (nothing listens on port 1) leaves the next one free to run.
            host.Run(a => { Environment.SetEnvironmentVariable(global::AlreTor.BLL.DAL.Remote.Service.ServiceProxy.BackendSettingName, "http://127.0.0.1:1"); return AndroidHost.Host.Do(a, "tap:Søg"); });
            // The second Søg must reach the answered GetListExercise and show its row.
            var found = host.Do("tap:Søg");

            Assert.Contains("FDKLabel \"Afslutning efter vendingsspil\"", found);
            // The list row shows MinuteMin to MinuteMax as "10 - 15 min", shorter than the detail
            // page's "minutter".
            Assert.Contains("FDKLabel \"10 - 15 min\"", found);
        }
    }
}
