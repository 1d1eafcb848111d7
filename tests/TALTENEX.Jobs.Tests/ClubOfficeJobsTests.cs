using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>Jobs 18–23: a coach's and a club office person's screens, reached from the drawer's main menu after logging in.</summary>
    public class ClubOfficeJobsTests
    {
        const string Api = "webapi.club.example/api/";
        const string AppService = "appservice.football-app.example/";

        static AppOnHost LoggedIn()
        {
            var host = AppOnHost.Shared;
            host.Answer(Api + "Menu/GetMenuList.json", "[" +
                "{\"Id\":31,\"Name\":\"Holdaktiviteter\",\"CategoryId\":3,\"CategoryName\":\"Træner\",\"CategoryPriority\":1,\"PageName\":\"HOPage\",\"Priority\":1}," +
                "{\"Id\":32,\"Name\":\"Klubaktiviteter\",\"CategoryId\":3,\"CategoryName\":\"Træner\",\"CategoryPriority\":1,\"PageName\":\"ClubActivityPage\",\"Priority\":2}," +
                "{\"Id\":33,\"Name\":\"Øvelser\",\"CategoryId\":3,\"CategoryName\":\"Træner\",\"CategoryPriority\":1,\"PageName\":\"ExercisesPage\",\"Priority\":3}," +
                "{\"Id\":41,\"Name\":\"Klubkontor\",\"CategoryId\":4,\"CategoryName\":\"Klub\",\"CategoryPriority\":2,\"PageName\":\"KlubOfficeMenuPage\",\"Priority\":1}," +
                "{\"Id\":42,\"Name\":\"Klubnyheder\",\"CategoryId\":4,\"CategoryName\":\"Klub\",\"CategoryPriority\":2,\"PageName\":\"ClubCMSNewsComposePage\",\"Priority\":2}," +
                "{\"Id\":43,\"Name\":\"Kurser\",\"CategoryId\":4,\"CategoryName\":\"Klub\",\"CategoryPriority\":2,\"PageName\":\"FokusScannerPage\",\"Priority\":3}]");
            host.Answer(Api + "User/GetUserByCredentials.json",
                "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":501,\"UserName\":\"traener\",\"PersonId\":9001,\"FirstName\":\"Mette\",\"LastName\":\"Holm\",\"Gender\":2,\"DOB\":\"1985-04-02T00:00:00\",\"Email\":\"mette@club.example\",\"CountryId\":1}}");
            var screen = host.ToMainFeed();
            if (screen.Contains("FDKLabel \"LOG IND\""))
            {
                Assert.NotNull(host.Do("tap:LOG IND"));
                host.Do("type:Username=traener");
                host.Do("type:Password=hemmelig");
                screen = host.Do("tap:Log in");
                Assert.DoesNotContain("FDKLabel \"LOG IND\"", screen);
            }
            return host;
        }

        /// <summary>Opens a main-menu item from the drawer: its category first, when the item is not shown yet.</summary>
        static string FromMenu(AppOnHost host, string category, string item)
        {
            if (!host.Screen().Contains($"TextView \"{item}\""))
                Assert.NotNull(host.Do("tap:" + category));
            var screen = host.Do("tap:" + item);
            Assert.NotNull(screen);
            return screen;
        }

        [Fact]
        public void Club_activities_from_the_drawer_list_the_activities_the_backend_gave()
        {
            var host = LoggedIn();
            host.Answer(AppService + "GetClubActivityPersonList.xml",
                "<ClubActivities><ClubActivity><Id>701</Id><Name>Sommerfodboldskole 2027</Name><ClubName>Boldklubben Nord</ClubName><Location>Nordparken 4</Location><StartDate>2027-07-05T09:00:00</StartDate><EndDate>2027-07-09T15:00:00</EndDate><SubscriptionDate>2027-06-15T00:00:00</SubscriptionDate><OpenForSignup>true</OpenForSignup></ClubActivity></ClubActivities>");

            var screen = FromMenu(host, "Træner", "Klubaktiviteter");

            Assert.Contains("FDKLabel \"KLUBAKTIVITETER\"", screen);
            Assert.Contains("FDKLabel \"Sommerfodboldskole 2027\"", screen);
            Assert.Contains("Arrangør: Boldklubben Nord", screen);
        }

        [Fact]
        public void Club_office_approves_a_club_assignment_request_and_the_approval_is_posted()
        {
            var host = LoggedIn();
            host.Answer(Api + "KlubOffice/GetListClubAccess.json", "[{\"SystemAccountId\":61,\"ClubId\":\"3f2a6c1e-0b4d-4e8a-9f00-0000000000b1\",\"FodaClubId\":1201,\"ClubName\":\"Boldklubben Nord\",\"IsSelected\":true}]");
            host.Answer(Api + "KlubOffice/GetListMenu.json", "[{\"Id\":1,\"Name\":\"Klubskifte\",\"DisplayName\":\"Klubskifteanmodninger\",\"PageName\":\"PersonClubAssignmentRequestPage\",\"IconName\":\"MO_DummyIcon_80\",\"Priority\":1}]");
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequestStatus.json", "[{\"Id\":0,\"Name\":\"Afventer\"}]");
            var request = "{\"Id\":801,\"Person\":{\"Id\":9100,\"FirstName\":\"Jonas\",\"LastName\":\"Berg\",\"Email\":\"jonas@club.example\"},\"ClubAssignmentId\":3,\"ClubAssignmentName\":\"Holdleder\",\"Remark\":\"Vil gerne hjælpe U12\",\"Created\":\"2026-12-10T12:00:00\"}";
            host.Answer(Api + "KlubOffice/GetListClubAssignmentRequest.json", "[" + request + "]");
            host.Answer(Api + "KlubOffice/GetClubAssignmentRequest.json", request);
            host.Answer(Api + "Club/GetListUnionRelatedClubAssignment.json", "[{\"Id\":4,\"Name\":\"Træner\"}]");
            host.Answer(Api + "KlubOffice/ApproveClubAssignmentRequest.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");

            FromMenu(host, "Klub", "Klubkontor");
            var list = host.Do("tap:Klubskifte");
            Assert.Contains("Jonas Berg Hverv: Holdleder", list);
            var request801 = host.Do("tap:Jonas Berg\nHverv: Holdleder\nAnmodet: 10. december 2026");
            Assert.Contains("Bemærkning fra anmoder Vil gerne hjælpe U12", request801);
            Assert.NotNull(host.Do("tap:Approve"));

            Assert.Contains(host.Posted("/KlubOffice/ApproveClubAssignmentRequest"), body => body == "[4]");
        }
    }
}
