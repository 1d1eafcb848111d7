using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>
    /// Jobs 6-11 (club, pool, team, national teams, player, search), reached the way the app does:
    /// the drawer's club search ("Søg klub"), a club from its results, a team of the club, its pool.
    /// </summary>
    public class ClubJobsTests
    {
        const string App = "appservice.football-app.example/";
        const string Api = "webapi.club.example/api/";

        static AppOnHost ToClub(string search, int clubId, string clubName)
        {
            var host = AppOnHost.Shared;
            var feed = host.ToMainFeed();
            host.Answer($"{App}GetClubSearch/{search.ToLowerInvariant()}.xml",
                $"<Clubs><Club><ID>{clubId}</ID><Name>{clubName}</Name><ClubGUID>6f1c2a3b-0000-4000-8000-00000000000{clubId % 10}</ClubGUID><IsPrimary>false</IsPrimary></Club></Clubs>");
            host.Answer($"{App}GetClubInfo/{clubId}.xml",
                $"<ClubInfo><Name>{clubName}</Name><Adress1>Idrætsvej 1</Adress1><Zip>2650</Zip><City>Hvidovre</City><Telephone1>36 49 00 00</Telephone1><MemberOf>Fodboldforbundet</MemberOf></ClubInfo>");
            host.Answer($"{App}GetClubTeam/{clubId}.xml",
                "<ClubTeams><ClubTeam><ID>51</ID><Name>Hvidovre IF</Name><DivisionName>Herre senior</DivisionName><PoolId>301</PoolId><PoolName>1. division</PoolName><RowId>11</RowId><RowName>Herre 1. division</RowName></ClubTeam></ClubTeams>");
            host.Answer($"{App}GetClubContacts/{clubId}.xml",
                "<ClubContacts><ClubContact><PersonName>Mette</PersonName><PersonLastname>Holm</PersonLastname><PersonMobile>20304050</PersonMobile><AssignmentName>Formand</AssignmentName></ClubContact></ClubContacts>");
            Assert.NotNull(host.Do($"type:{SearchBarText(feed)}=" + search));
            Assert.NotNull(host.Do("tap:" + clubName));
            return host;
        }

        // What the drawer's club search field holds now (an earlier test may have typed into it).
        static string SearchBarText(string screen)
        {
            var lines = screen.Split('\n');
            var field = lines[Array.FindIndex(lines, l => l.Trim() == "SearchBarView") + 1].Trim();
            return field.StartsWith("EditText \"") ? field["EditText \"".Length..^1] : "";
        }

        [Fact]
        public void Club_search_in_the_drawer_opens_the_club_page_with_its_info_teams_and_contacts()
        {
            var screen = ToClub("Hvidovre", 5, "Hvidovre IF").Screen();

            Assert.Contains("FDKLabel \"HVIDOVRE IF\"", screen);
            Assert.Contains("FDKLabel \"Herre 1. division 1. division\"", screen);
            Assert.Contains("Idrætsvej 1 2650 Hvidovre", screen);
            Assert.Contains("FDKLabel \"Mette Holm Formand\"", screen);
        }

        [Fact]
        public void A_team_of_the_club_opens_its_pool_with_the_standings_and_the_pool_teams()
        {
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            host.Answer($"{App}GetPoolInfo/301.xml", "<PoolInfo><Id>301</Id><Name>1. division</Name><RowName>Herre 1. division</RowName><HasPosition>true</HasPosition><ShowProgram>true</ShowProgram><ShowTeams>true</ShowTeams></PoolInfo>");
            host.Answer($"{App}GetTeamInfo/51/301.xml", "<TeamInfo><ClubID>5</ClubID><ClubName>Hvidovre IF</ClubName><Name>Hvidovre IF</Name><PoolID>301</PoolID><TeamID>51</TeamID><RowID>11</RowID></TeamInfo>");
            host.Answer($"{Api}PoolScore/GetPoolScore@DeviceId=7&PoolId=301.json",
                "[{\"Position\":1,\"TeamId\":51,\"TeamName\":\"Hvidovre IF\",\"Matches\":10,\"Score\":21,\"ScoreAgainst\":9,\"Point\":24},{\"Position\":2,\"TeamId\":61,\"TeamName\":\"Kolding IF\",\"Matches\":10,\"Score\":15,\"ScoreAgainst\":12,\"Point\":17}]");
            host.Answer($"{App}GetPoolTeamList.xml", "<TeamInfos><TeamInfo><ClubID>6</ClubID><Name>Vejle BK</Name><TeamID>71</TeamID></TeamInfo></TeamInfos>");

            var screen = host.Do("tap:Herre 1. division 1. division");

            Assert.Contains("PoolPageHeaderView", screen);
            Assert.Contains("FDKLabel \"21:9\"", screen);
            Assert.Contains("FDKLabel \"Kolding IF\"", screen);
            Assert.Contains("FDKLabel \"Vejle BK\"", screen);
        }
    }
}
