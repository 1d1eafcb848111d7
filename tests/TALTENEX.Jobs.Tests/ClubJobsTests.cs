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
            AnswerMenu(host);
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
        // The main menu as the backend gives it: the categories the club jobs are reached from.
        static void AnswerMenu(AppOnHost host) => host.Answer($"{Api}Menu/GetMenuList.json",
            "[{\"Id\":11,\"Name\":\"Søg klubber\",\"CategoryId\":2,\"CategoryName\":\"Søg\",\"CategoryPriority\":2,\"PageName\":\"ClubSearchPage\"}," +
            "{\"Id\":21,\"Name\":\"Herrelandshold\",\"CategoryId\":3,\"CategoryName\":\"Landshold\",\"CategoryPriority\":3,\"PageName\":\"NTeamMalePage\"}]");

        [Fact]
        public void The_pool_teams_info_shows_the_team_statistics_and_kit()
        {
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            host.Answer($"{App}GetPoolInfo/301.xml", "<PoolInfo><Id>301</Id><Name>1. division</Name><RowName>Herre 1. division</RowName><HasPosition>true</HasPosition><ShowProgram>true</ShowProgram><ShowTeams>true</ShowTeams></PoolInfo>");
            host.Answer($"{App}GetTeamInfo/51/301.xml", "<TeamInfo><ClubID>5</ClubID><Name>Hvidovre IF</Name><PoolID>301</PoolID><TeamID>51</TeamID><RowID>11</RowID>" +
                "<TeamStatistics><Matches>17</Matches><Goals>33</Goals><YellowCards>12</YellowCards><RedCards>1</RedCards><lForm><int>1</int></lForm></TeamStatistics>" +
                "<TeamClothes><HomeShirt><Id>1</Id><Name>Rød</Name><HexValue>#D00000</HexValue></HomeShirt></TeamClothes></TeamInfo>");

            var screen = host.Do("tap:Herre 1. division 1. division");

            Assert.Contains("TextView #upperText \"KAMPE\"", screen);
            Assert.Contains("TextView #midText \"17\"", screen);
            Assert.Contains("TextView #midText \"33\"", screen);
            Assert.Contains("TextView #clothesName \"RØD\"", screen);
        }

        [Fact]
        public void The_national_team_from_the_main_menu_shows_its_matches()
        {
            // The drawer's menu of a page opened now is the one loaded with the menu answer.
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            host.Answer($"{App}GetNationalTeamTeamTypes.xml", "<TeamTypes><TeamType><Id>330</Id><Name>A-landsholdet</Name></TeamType></TeamTypes>");
            host.Answer($"{App}GetNationalTeamMatches.xml",
                "<Result><m_Item1><Match><Id>9001</Id><MatchDate>2027-03-25T00:00:00</MatchDate><MatchTime>20:45</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Skotland</AwayTeam>" +
                "<StadiumName>Parken</StadiumName><StadiumCity>København</StadiumCity><MatchName>VM-kvalifikation</MatchName><PlacementId>1</PlacementId><lReferees/><lPlayers/><lEvents/></Match></m_Item1>" +
                "<m_Item2>landshold.ics</m_Item2><m_Item3>https://calendar.example/landshold.ics</m_Item3></Result>");

            Assert.NotNull(host.Do("tap:Landshold"));
            var screen = host.Do("tap:Herrelandshold");

            Assert.Contains("FDKLabel \"A-LANDSHOLDET\"", screen);
            Assert.Contains("FDKLabel \"Parken, København VM-kvalifikation\"", screen);
            Assert.Contains("FDKLabel \"Marts 2027\"", screen);
        }

        [Fact]
        public void The_search_page_from_the_main_menu_finds_a_club_and_opens_it()
        {
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            host.Answer($"{Api}Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"}]");
            host.Answer($"{App}GetDivisions.xml", "<Divisions><Division><ID>2</ID><Name>Herre senior</Name></Division></Divisions>");
            host.Answer($"{App}GetClubSearch/Brøndby.xml", "<Clubs><Club><ID>8</ID><Name>Brøndby IF</Name></Club></Clubs>");
            host.Answer($"{App}GetClubInfo/8.xml", "<ClubInfo><Name>Brøndby IF</Name><Adress1>Stadionvej 1</Adress1></ClubInfo>");
            host.Answer($"{App}GetClubTeam/8.xml", "<ClubTeams/>");

            Assert.NotNull(host.Do("tap:Søg"));
            Assert.NotNull(host.Do("tap:Søg klubber"));
            Assert.NotNull(host.Do("type:=Brøndby"));
            var found = host.Do("tap:Søg");
            Assert.Contains("FDKLabel \"Brøndby IF\"", found);

            var club = host.Do("tap:Brøndby IF");
            Assert.Contains("FDKLabel \"BRØNDBY IF\"", club);
            Assert.Contains("Stadionvej 1", club);
        }
    }
}
