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
            Assert.True(host.Do($"type:{SearchBarText(feed)}=" + search) != null, feed);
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
        // The main menu's items the club jobs are reached from, as the backend gives them; the drawer's
        // menu loads again (the app's reload message, as after a log-in) and the main feed shows.
        static string MenuWithClubJobs(AppOnHost host, string route = "Menu/GetMenuList.json")
        {
            host.Answer(Api + route, "[" +
                "{\"Id\":611,\"Name\":\"Søg klubber\",\"CategoryId\":61,\"CategoryName\":\"Søg\",\"CategoryPriority\":61,\"PageName\":\"ClubSearchPage\"}," +
                "{\"Id\":621,\"Name\":\"Herrelandshold\",\"CategoryId\":62,\"CategoryName\":\"Landshold\",\"CategoryPriority\":62,\"PageName\":\"NTeamMalePage\"}," +
                "{\"Id\":641,\"Name\":\"Mine kampe\",\"CategoryId\":64,\"CategoryName\":\"Min statistik\",\"CategoryPriority\":64,\"PageName\":\"PlayerMatchPage\"}]");
            host.ToMainFeed();
            return host.Run(_ =>
            {
                ReactiveUI.MessageBus.Current.SendMessage(true, "ReloadMainMenu");
                AndroidHost.Host.Settle();
                return AndroidHost.Host.Screen();
            });
        }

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
            var host = AppOnHost.Shared;
            host.Answer($"{App}GetNationalTeamTeamTypes.xml", "<TeamTypes><TeamType><Id>330</Id><Name>A-landsholdet</Name></TeamType></TeamTypes>");
            host.Answer($"{App}GetNationalTeamMatches.xml",
                "<Result><m_Item1><Match><Id>9001</Id><MatchDate>2027-03-25T00:00:00</MatchDate><MatchTime>20:45</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Skotland</AwayTeam>" +
                "<StadiumName>Parken</StadiumName><StadiumCity>København</StadiumCity><MatchName>VM-kvalifikation</MatchName><PlacementId>1</PlacementId><lReferees/><lPlayers/><lEvents/></Match></m_Item1>" +
                "<m_Item2>landshold.ics</m_Item2><m_Item3>https://calendar.example/landshold.ics</m_Item3></Result>");

            var menu = MenuWithClubJobs(host);
            Assert.True(host.Do("tap:Landshold") != null, menu);
            var screen = host.Do("tap:Herrelandshold");

            Assert.Contains("FDKLabel \"A-LANDSHOLDET\"", screen);
            Assert.Contains("FDKLabel \"Parken, København VM-kvalifikation\"", screen);
            Assert.Contains("FDKLabel \"Marts 2027\"", screen);
        }

        [Fact]
        public void The_search_page_from_the_main_menu_finds_a_club_and_opens_it()
        {
            var host = AppOnHost.Shared;
            host.Answer($"{Api}Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"}]");
            host.Answer($"{App}GetDivisions.xml", "<Divisions><Division><ID>2</ID><Name>Herre senior</Name></Division></Divisions>");
            host.Answer($"{App}GetClubSearch/Brøndby.xml", "<Clubs><Club><ID>8</ID><Name>Brøndby IF</Name></Club></Clubs>");
            host.Answer($"{App}GetClubInfo/8.xml", "<ClubInfo><Name>Brøndby IF</Name><Adress1>Stadionvej 1</Adress1></ClubInfo>");
            host.Answer($"{App}GetClubTeam/8.xml", "<ClubTeams/>");
            var menu = MenuWithClubJobs(host);

            Assert.True(host.Do("tap:Søg") != null, menu);
            Assert.NotNull(host.Do("tap:Søg klubber"));
            Assert.NotNull(host.Do("type:=Brøndby"));
            var found = host.Do("tap:Søg");
            Assert.Contains("FDKLabel \"Brøndby IF\"", found);

            var club = host.Do("tap:Brøndby IF");
            Assert.Contains("FDKLabel \"BRØNDBY IF\"", club);
            Assert.Contains("Stadionvej 1", club);
        }
        [Fact]
        public void A_logged_in_players_matches_and_totals_show_from_the_main_menu()
        {
            var host = AppOnHost.Shared;
            host.Answer($"{Api}User/GetUserByCredentials.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":4711,\"UserName\":\"anna.jensen\",\"PersonId\":90210,\"FirstName\":\"Anna\",\"LastName\":\"Jensen\",\"Gender\":2,\"CountryId\":45,\"ShowValidationPrompt\":false}}");
            host.Answer($"{Api}Person/GetListGender.json", "[{\"Id\":1,\"Name\":\"Mand\"},{\"Id\":2,\"Name\":\"Kvinde\"}]");
            host.Answer($"{App}GetCountries.xml", "<Countries><Country><ID>45</ID><Name>Danmark</Name><Shorten>DK</Shorten></Country></Countries>");
            host.Answer($"{Api}Player/GetIsNationalPlayer@personId=90210&deviceId=7.json", "false");
            host.Answer($"{Api}Player/GetPlayerMatchSearchFilter@personId=90210&deviceId=7.json", "{\"SeasonList\":[2026],\"RowList\":[{\"Id\":11,\"Name\":\"Herre 1. division\",\"Season\":2026}]}");
            host.Answer($"{Api}Player/GetListPlayerMatch@personId=90210&deviceId=7.json",
                "[{\"MatchId\":7001,\"RowId\":11,\"MatchDate\":\"2026-11-29T14:00:00\",\"RowName\":\"Herre 1. division\",\"HomeTeamName\":\"Hvidovre IF\",\"AwayTeamName\":\"Kolding IF\",\"HomeResult\":2,\"AwayResult\":1,\"Goals\":3,\"Assists\":1,\"MOMs\":1}]");
            // The app's own log-in from the drawer (its menu then is the user's).
            if (host.ToMainFeed().Contains("FDKLabel \"LOG IND\""))
            {
                host.Do("tap:LOG IND");
                host.Do("type:Username=anna.jensen");
                host.Do("type:Password=hemmelig");
                host.Do("tap:Log in");
            }
            var menu = MenuWithClubJobs(host, "Menu/GetMenuList@UserId=4711&DeviceId=7.json");

            Assert.True(host.Do("tap:Min statistik") != null, menu);
            var screen = host.Do("tap:Mine kampe");

            Assert.Contains("FDKLabel \"MINE KAMPE\"", screen);
            Assert.Contains("PlayerMatchTotalTileView", screen);
            Assert.Contains("FDKLabel \"Kolding IF\"", screen);
            Assert.Contains("FDKLabel \"3\"", screen);
        }
    }
}
