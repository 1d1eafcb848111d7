/*
 * Exercises the app's club, pool, team, national-team, player-statistics and search pages end to
 * end through the shared AppOnHost. Each test registers backend bodies with Answer under the App
 * (XML) or Api (JSON) prefix, then steps through the UI with "tap:", "type:", "press:" and
 * "grant:" commands and checks the text dump of the screen that comes back. Helpers build the
 * common routes: ToClub through the drawer's club search, MenuWithClubJobs reloading the main
 * menu, LogIn, ToMyMatches, ToTeamStatisticsOfTwoTeams and ToMatchFromThePoolsProgram. Ids must
 * agree across answers, so team 51, pool 301 and row 11 recur throughout. Every test uses the
 * shared host, so the helpers return to the main feed first and cope with state left behind by
 * earlier tests.
 */
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>
    /// Jobs 6-11 (club, pool, team, national teams, player, search), reached the way the app does:
    /// the drawer's club search ("Søg klub"), a club from its results, a team of the club, its pool.
    /// </summary>
    public class ClubJobsTests
    {
        /// <summary>
        /// Prefix for the XML service paths. A method name and its path segments are appended to
        /// it, then ".xml", as in App + "GetClubInfo/5.xml".
        /// </summary>
        const string App = "appservice.football-app.example/";
        /// <summary>
        /// Prefix for the JSON API paths. Query arguments are written after "@" and joined with
        /// "&amp;" before ".json", e.g.
        /// "Player/GetIsNationalPlayer@personId=90210&amp;deviceId=7.json".
        /// </summary>
        const string Api = "webapi.club.example/api/";

        /// <summary>
        /// Opens a club's page the way a user does. It answers the club search, info, teams and
        /// contacts requests, types the term into the drawer's search field and taps the club in
        /// the results. The team answer has team 51 in pool 301, row 11, which the pool tests below
        /// rely on.
        /// </summary>
        static AppOnHost ToClub(string search, int clubId, string clubName)
        {
            var host = AppOnHost.Shared;
            // The feed's screen dump is kept so SearchBarText can read the field's current
            // contents, and so a failing type step can print the screen.
            var feed = host.ToMainFeed();
            // The search term is lowercased in the path, so "Hvidovre" is answered at
            // GetClubSearch/hvidovre.xml. The GUID's last digit is clubId % 10: club 5 gives
            // ...0005, and club 15 would give the same digit.
            host.Answer($"{App}GetClubSearch/{search.ToLowerInvariant()}.xml",
                $"<Clubs><Club><ID>{clubId}</ID><Name>{clubName}</Name><ClubGUID>6f1c2a3b-0000-4000-8000-00000000000{clubId % 10}</ClubGUID><IsPrimary>false</IsPrimary></Club></Clubs>");
            host.Answer($"{App}GetClubInfo/{clubId}.xml",
                $"<ClubInfo><Name>{clubName}</Name><Adress1>Idrætsvej 1</Adress1><Zip>2650</Zip><City>Hvidovre</City><Telephone1>36 49 00 00</Telephone1><MemberOf>Fodboldforbundet</MemberOf></ClubInfo>");
            host.Answer($"{App}GetClubTeam/{clubId}.xml",
                "<ClubTeams><ClubTeam><ID>51</ID><Name>Hvidovre IF</Name><DivisionName>Herre senior</DivisionName><PoolId>301</PoolId><PoolName>1. division</PoolName><RowId>11</RowId><RowName>Herre 1. division</RowName></ClubTeam></ClubTeams>");
            host.Answer($"{App}GetClubContacts/{clubId}.xml",
                "<ClubContacts><ClubContact><PersonName>Mette</PersonName><PersonLastname>Holm</PersonLastname><PersonMobile>20304050</PersonMobile><AssignmentName>Formand</AssignmentName></ClubContact></ClubContacts>");
            // A "type:" command names the field by the text it holds now, then gives the new text
            // after "=". If a previous test left "Hvidovre" in the field, the command becomes
            // type:Hvidovre=Hvidovre.
            Assert.True(host.Do($"type:{SearchBarText(feed)}=" + search) != null, feed);
            // The club is opened by tapping its name as the results list shows it. That name must
            // match the Name in the search answer above.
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
            // The club page's title is expected in upper case. The teams label is the team's
            // RowName followed by its PoolName. The address label joins Adress1, Zip and City. The
            // contact label joins first name, last name and assignment.
            var screen = ToClub("Hvidovre", 5, "Hvidovre IF").Screen();

            Assert.Contains("FDKLabel \"HVIDOVRE IF\"", screen);
            Assert.Contains("FDKLabel \"Herre 1. division 1. division\"", screen);
            Assert.Contains("Idrætsvej 1 2650 Hvidovre", screen);
            Assert.Contains("FDKLabel \"Mette Holm Formand\"", screen);
        }

        [Fact]
        public void A_team_of_the_club_opens_its_pool_with_the_standings_and_the_pool_teams()
        {
            // The label tapped below is the team row from ToClub. The pool and team answers must
            // use the same ids, 301 and 51, that the club-team answer gave, or the pool page's
            // requests find no body.
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            host.Answer($"{App}GetPoolInfo/301.xml", "<PoolInfo><Id>301</Id><Name>1. division</Name><RowName>Herre 1. division</RowName><HasPosition>true</HasPosition><ShowProgram>true</ShowProgram><ShowTeams>true</ShowTeams></PoolInfo>");
            host.Answer($"{App}GetTeamInfo/51/301.xml", "<TeamInfo><ClubID>5</ClubID><ClubName>Hvidovre IF</ClubName><Name>Hvidovre IF</Name><PoolID>301</PoolID><TeamID>51</TeamID><RowID>11</RowID></TeamInfo>");
            // Standings come from the JSON API with deviceId 7 and the pool id. The first row's
            // Score 21 and ScoreAgainst 9 are expected to show as the single label "21:9".
            host.Answer($"{Api}PoolScore/GetPoolScore@DeviceId=7&PoolId=301.json",
                "[{\"Position\":1,\"TeamId\":51,\"TeamName\":\"Hvidovre IF\",\"Matches\":10,\"Score\":21,\"ScoreAgainst\":9,\"Point\":24},{\"Position\":2,\"TeamId\":61,\"TeamName\":\"Kolding IF\",\"Matches\":10,\"Score\":15,\"ScoreAgainst\":12,\"Point\":17}]");
            // The pool's team list answer adds a team that is absent from the standings. Seeing it
            // on screen proves the teams section is filled from this request.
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
            // The answer has to be registered before the reload message is sent, because the
            // reload is what fetches the menu.
            host.Answer(Api + route, "[" +
                "{\"Id\":611,\"Name\":\"Søg klubber\",\"CategoryId\":61,\"CategoryName\":\"Søg\",\"CategoryPriority\":61,\"PageName\":\"ClubSearchPage\"}," +
                "{\"Id\":612,\"Name\":\"Søg spillested\",\"CategoryId\":61,\"CategoryName\":\"Søg\",\"CategoryPriority\":61,\"PageName\":\"StadiumSearchPage\"}," +
                "{\"Id\":621,\"Name\":\"Herrelandshold\",\"CategoryId\":62,\"CategoryName\":\"Landshold\",\"CategoryPriority\":62,\"PageName\":\"NTeamMalePage\"}," +
                "{\"Id\":641,\"Name\":\"Mine kampe\",\"CategoryId\":64,\"CategoryName\":\"Min statistik\",\"CategoryPriority\":64,\"PageName\":\"PlayerMatchPage\"}]");
            host.ToMainFeed();
            // Run executes the lambda inside the app. Sending true on the "ReloadMainMenu"
            // contract makes the drawer rebuild its menu. Settle waits for that work before the
            // screen is read, so the returned dump already shows the new items.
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
            // TeamStatistics feeds the statistics tiles: Matches 17 and Goals 33 each appear as a
            // midText label. The home shirt's Name "Rød" is shown upper-cased as "RØD" in
            // clothesName.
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
        public void The_front_pages_team_delighter_opens_the_team_statistics_and_its_player_tile_the_players_stats()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            // The delighter's TeamId 51 and its ButtonText are what the front page shows. Tapping
            // "Se holdets stats" then opens statistics for the person's team with that id.
            host.Answer($"{Api}Feed/GetListDelighters.json", "[{\"Text\":\"Hvidovre IF har scoret flest mål\",\"ButtonText\":\"Se holdets stats\",\"Emojicode\":\"U+26BD\",\"TeamId\":51,\"eTypeId\":3}]");
            host.Answer($"{App}GetPersonTeamsStatistics.xml", "<ArrayOfPersonTeamsStatistics><PersonTeamsStatistics><TeamId>51</TeamId><TeamName>Hvidovre IF</TeamName><PoolId>301</PoolId><PoolName>1. division</PoolName></PersonTeamsStatistics></ArrayOfPersonTeamsStatistics>");
            host.Answer($"{App}GetTeamStatistics.xml", "<TeamStatistics><Matches>10</Matches><Wons>7</Wons><lTopPlayers><TeamProfilesStatistics><Person><FirstName>Jonas</FirstName><LastName>Bech</LastName></Person><HeaderText>Topscorer</HeaderText><StatsCount>9</StatsCount></TeamProfilesStatistics></lTopPlayers></TeamStatistics>");
            // Player statistics are fetched by team and pool (51/301), the pair given by the
            // person-teams answer. This is the request behind the Spillerstats tile.
            host.Answer($"{App}GetPlayerStatistics/51/301.xml", "<ArrayOfPlayerStatistics><PlayerStatistics><Person><FirstName>Jonas</FirstName><LastName>Bech</LastName><User/></Person><Matches>10</Matches></PlayerStatistics></ArrayOfPlayerStatistics>");
            // The front page loads again when the user comes back to it (here from the unions page).
            host.Do("tap:Contact");
            // Returning to the feed after the unions page is what reloads it, so the delighter
            // answer above is picked up.
            host.ToMainFeed();

            var stats = host.Do("tap:Se holdets stats");
            Assert.Contains("FDKLabel \"Vundne: 7\"", stats);
            Assert.Contains("FDKLabel \"Topscorer: Jonas Bech 9\"", stats);
            // Exactly one GetTeamStatistics request must be posted while the statistics page
            // opens. Two would mean the page loaded its data twice.
            Assert.Single(host.Posted("/GetTeamStatistics"));
            Assert.Contains("FDKLabel \"Jonas Bech\"", host.Do("tap:Spillerstats"));
        }

        // The team statistics from the front page's delighter, for a person on two teams, the first with a contact person.
        static AppOnHost ToTeamStatisticsOfTwoTeams()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            host.Answer($"{Api}Feed/GetListDelighters.json", "[{\"Text\":\"Hvidovre IF har scoret flest mål\",\"ButtonText\":\"Se holdets stats\",\"Emojicode\":\"U+26BD\",\"TeamId\":51,\"eTypeId\":3}]");
            host.Answer($"{App}GetPersonTeamsStatistics.xml", "<ArrayOfPersonTeamsStatistics><PersonTeamsStatistics><TeamId>51</TeamId><TeamName>Hvidovre IF</TeamName><PoolId>301</PoolId><PoolName>1. division</PoolName><HOContactPersons><Person><ID>9100</ID><FirstName>Sofie</FirstName><LastName>Holm</LastName></Person></HOContactPersons></PersonTeamsStatistics>" +
                "<PersonTeamsStatistics><TeamId>52</TeamId><TeamName>Avedøre IF</TeamName><RowName>U19</RowName><PoolId>302</PoolId><PoolName>Pulje 2</PoolName></PersonTeamsStatistics></ArrayOfPersonTeamsStatistics>");
            // Both teams share this one statistics answer. The "Vundne: 7" check only proves the
            // page loaded, not which team it shows.
            host.Answer($"{App}GetTeamStatistics.xml", "<TeamStatistics><Matches>10</Matches><Wons>7</Wons></TeamStatistics>");
            host.Do("tap:Contact");
            host.ToMainFeed();
            Assert.Contains("FDKLabel \"Vundne: 7\"", host.Do("tap:Se holdets stats"));
            return host;
        }

        [Fact]
        public void A_contact_persons_statistics_switched_to_a_team_without_that_person_are_the_teams_own()
        {
            var host = ToTeamStatisticsOfTwoTeams();
            // Choosing the contact-person role re-requests statistics for team 51. The posted
            // payload then carries Type 3 and the contact's Person id 9100.
            Assert.NotNull(host.Do("tap:Vælg rolle"));
            Assert.NotNull(host.Do("tap:Kontaktperson Kampe med Sofie på holdkortet"));
            Assert.EndsWith("<Team>51</Team><Pool>301</Pool><Type>3</Type><Person>9100</Person></Payload>", host.Posted("/GetTeamStatistics").Last());
            Assert.NotNull(host.Do("tap:Vælg hold"));

            // The team picker's entry is TeamName, RowName and the pool name in parentheses.
            var stats = host.Do("tap:Avedøre IF U19 (Pulje 2)");

            // After switching to team 52, which has no contact person, the payload must end with
            // Type 0 and no Person element. The role does not carry over to a team without that
            // person.
            Assert.EndsWith("<Team>52</Team><Pool>302</Pool><Type>0</Type></Payload>", host.Posted("/GetTeamStatistics").Last());
            // The expected banner text includes two spaces before "The team", and it must match
            // exactly.
            Assert.Contains("Du ser nu statistik for Avedøre IF som  The team", stats);
        }

        [Fact]
        public void Team_statistics_that_the_network_fails_replace_the_previous_teams_tiles_with_a_retry_message()
        {
            var host = ToTeamStatisticsOfTwoTeams();
            Assert.NotNull(host.Do("tap:Vælg hold"));

            // Nothing listens on port 1: the new team's statistics request fails.
            host.Run(a => { Environment.SetEnvironmentVariable(global::AlreTor.BLL.DAL.Remote.Service.ServiceProxy.BackendSettingName, "http://127.0.0.1:1"); return AndroidHost.Host.Do(a, "tap:Avedøre IF U19 (Pulje 2)"); });
            var stats = host.Screen();

            // The earlier team's "Vundne: 7" tile must be gone, not left beside the error message.
            Assert.DoesNotContain("FDKLabel \"Vundne: 7\"", stats);
            Assert.Contains("FDKLabel \"Unfortunately an error occurred. Please try again later\"", stats);
        }

        [Fact]
        public void MY_FOOTBALLs_stats_shortcut_opens_the_team_statistics()
        {
            var host = AppOnHost.Shared;
            // The favourites route carries userId 4711, the id that LogIn's answer returns. The
            // favourites are therefore only fetched for the logged-in user, which is why LogIn
            // runs after this answer is registered.
            host.Answer($"{Api}Menu/GetFavoriteList@userId=4711&deviceId=7&showAll=False.json", "[{\"Id\":70,\"Name\":\"Holdstatistik\",\"CategoryId\":4,\"CategoryName\":\"Statistik\",\"PageName\":\"TeamStatisticsPage\",\"IconName\":\"Stats_80\",\"Selected\":true}]");
            host.Answer($"{App}GetPersonTeamsStatistics.xml", "<ArrayOfPersonTeamsStatistics><PersonTeamsStatistics><TeamId>51</TeamId><TeamName>Hvidovre IF</TeamName><PoolId>301</PoolId><PoolName>1. division</PoolName></PersonTeamsStatistics></ArrayOfPersonTeamsStatistics>");
            host.Answer($"{App}GetTeamStatistics.xml", "<TeamStatistics><Matches>10</Matches><Wons>7</Wons></TeamStatistics>");
            LogIn(host);
            host.ToMainFeed();

            // "press:" picks a view by its type and index, here a menu control item in MY
            // FOOTBALL's bar. The check passes the moment the press returns a screen.
            Assert.True(host.Do("press:SSMenuControlItemView:3") != null);
            Assert.Contains("FDKLabel \"Vundne: 7\"", host.Do("tap:Holdstatistik"));
        }

        [Fact]
        public void The_national_team_from_the_main_menu_shows_its_matches()
        {
            var host = AppOnHost.Shared;
            host.Answer($"{App}GetNationalTeamTeamTypes.xml", "<TeamTypes><TeamType><Id>330</Id><Name>A-landsholdet</Name></TeamType></TeamTypes>");
            // m_Item1 holds the matches. m_Item2 and m_Item3 are the calendar file name and
            // address that come with the list.
            host.Answer($"{App}GetNationalTeamMatches.xml",
                "<Result><m_Item1><Match><Id>9001</Id><MatchDate>2027-03-25T00:00:00</MatchDate><MatchTime>20:45</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Skotland</AwayTeam>" +
                "<StadiumName>Parken</StadiumName><StadiumCity>København</StadiumCity><MatchName>VM-kvalifikation</MatchName><PlacementId>1</PlacementId><lReferees/><lPlayers/><lEvents/></Match></m_Item1>" +
                "<m_Item2>landshold.ics</m_Item2><m_Item3>https://calendar.example/landshold.ics</m_Item3></Result>");

            // The menu dump is passed as the failure message so a missing "Landshold" category
            // shows what the menu held.
            var menu = MenuWithClubJobs(host);
            Assert.True(host.Do("tap:Landshold") != null, menu);
            var screen = host.Do("tap:Herrelandshold");

            // The team type's Name appears upper-cased as the page heading. Stadium name, city and
            // match name make one label, and the matches are grouped under a month heading built
            // from MatchDate.
            Assert.Contains("FDKLabel \"A-LANDSHOLDET\"", screen);
            Assert.Contains("FDKLabel \"Parken, København VM-kvalifikation\"", screen);
            Assert.Contains("FDKLabel \"Marts 2027\"", screen);
        }

        [Fact]
        public void The_search_page_from_the_main_menu_finds_a_club_and_opens_it()
        {
            var host = AppOnHost.Shared;
            // The genders and divisions answers fill the search page's filters. The club search
            // here is answered at the unlowercased "Brøndby" path, unlike ToClub's drawer search.
            host.Answer($"{Api}Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"}]");
            host.Answer($"{App}GetDivisions.xml", "<Divisions><Division><ID>2</ID><Name>Herre senior</Name></Division></Divisions>");
            host.Answer($"{App}GetClubSearch/Brøndby.xml", "<Clubs><Club><ID>8</ID><Name>Brøndby IF</Name></Club></Clubs>");
            host.Answer($"{App}GetClubInfo/8.xml", "<ClubInfo><Name>Brøndby IF</Name><Adress1>Stadionvej 1</Adress1></ClubInfo>");
            // An empty ClubTeams answer lets the club page open with no team rows. Only its title
            // and address are checked.
            host.Answer($"{App}GetClubTeam/8.xml", "<ClubTeams/>");
            var menu = MenuWithClubJobs(host);

            Assert.True(host.Do("tap:Søg") != null, menu);
            Assert.NotNull(host.Do("tap:Søg klubber"));
            // The search field is empty, so no current text appears before "=".
            Assert.NotNull(host.Do("type:=Brøndby"));
            // "Søg" is tapped twice: first the menu category, then the search form's button, which
            // sends the club search.
            var found = host.Do("tap:Søg");
            Assert.Contains("FDKLabel \"Brøndby IF\"", found);

            var club = host.Do("tap:Brøndby IF");
            Assert.Contains("FDKLabel \"BRØNDBY IF\"", club);
            Assert.Contains("Stadionvej 1", club);
        }
        [Fact]
        public void The_stadium_search_from_the_main_menu_lists_the_stadiums_found()
        {
            var host = AppOnHost.Shared;
            host.Answer($"{Api}Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"}]");
            host.Answer($"{App}GetDivisions.xml", "<Divisions><Division><ID>2</ID><Name>Herre senior</Name></Division></Divisions>");
            // Only Name, Adress, Zip and City are checked: they are expected in one label, in that
            // order.
            host.Answer($"{App}GetStadiumSearch/Parken.xml", "<Stadiums><Stadium><Adress>Per Henrik Lings Allé 2</Adress><City>København Ø</City><ID>12</ID><LocalCity></LocalCity><Mobile></Mobile><Name>Parken</Name><Number>1</Number><Phone1></Phone1><Phone2></Phone2><Zip>2100</Zip><Latitude>55.70</Latitude><Longitude>12.57</Longitude><IsArtificialTurf>false</IsArtificialTurf></Stadium></Stadiums>");
            MenuWithClubJobs(host);
            host.Do("tap:Søg");
            host.Do("tap:Søg spillested");

            // The stand-in's pager holds every form of the search page: the venue form is the last, its Søg the last one.
            var found = host.Run(_ =>
            {
                // There must be exactly one ViewPager2 in the top activity's content. The EditText
                // and the "Søg" text are then looked up only inside it.
                var pager = AndroidHost.Host.Views(Android.App.ActivityStack.Top.ContentParent).OfType<AndroidX.ViewPager2.Widget.ViewPager2>().Single();
                AndroidHost.Host.Views(pager).OfType<Android.Widget.EditText>().Last().Text = "Parken";
                Android.Views.View search = AndroidHost.Host.Views(pager).OfType<Android.Widget.TextView>().Last(t => t.Text == "Søg");
                // PerformClick returns false when the view has no click listener, so the loop
                // climbs to the parent views until one handles the click.
                while (!search.PerformClick())
                    search = (Android.Views.View)search.Parent;
                AndroidHost.Host.Settle();
                return AndroidHost.Host.Screen();
            });
            Assert.Contains("FDKLabel \"Parken Per Henrik Lings Allé 2 2100 København Ø\"", found);
        }

        [Fact]
        public void The_row_search_lists_the_rows_found_and_a_row_opens_its_pool()
        {
            var host = AppOnHost.Shared;
            host.Answer($"{Api}Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"}]");
            host.Answer($"{App}GetDivisions.xml", "<Divisions><Division><ID>2</ID><Name>Herre senior</Name></Division></Divisions>");
            // The season list gives id 2027. The rows path includes gender id 1, division id 2 and
            // season id 2027 from these three answers, so changing any of them means changing the
            // GetRows path too.
            host.Answer($"{Api}Row/GetListSeason@deviceId=7.json", "[{\"Id\":2027,\"Name\":\"2026/2027\"}]");
            host.Answer($"{App}GetRows/1/0/2/-1/2027.xml", "<Rows><Row><ID>30</ID><Name>Herre 2. division</Name></Row></Rows>");
            host.Answer($"{App}GetPools/30.xml", "<Pools><Pool><ID>302</ID><Name>Pulje 2</Name></Pool></Pools>");
            host.Answer($"{App}GetPoolInfo/302.xml", "<PoolInfo><Id>302</Id><Name>Pulje 2</Name><RowName>Herre 2. division</RowName></PoolInfo>");
            MenuWithClubJobs(host);
            host.Do("tap:Søg");
            host.Do("tap:Søg klubber");
            // Opening the row form shows the default season as "Sæson " followed by the season's
            // Name.
            Assert.Contains("FDKLabel \"Sæson 2026/2027\"", host.Do("tap:Række"));

            // The pager holds every form: the row form's Søg is the fourth button (after the club form's two).
            Assert.Contains("FDKLabel \"Herre 2. division\"", host.Do("press:FDKButton:4"));
            // The row's Name is tapped in the result list. The pool page it opens shows the
            // RowName in upper case, taken from pool 302's info.
            Assert.Contains("FDKLabel \"HERRE 2. DIVISION\"", host.Do("tap:Herre 2. division"));
        }

        [Fact]
        public void A_logged_in_players_matches_and_totals_show_from_the_main_menu()
        {
            var screen = ToMyMatches(AppOnHost.Shared);

            Assert.Contains("FDKLabel \"MINE KAMPE\"", screen);
            // The expected "3" is the single match's Goals value, shown on the match list or the
            // totals tile.
            Assert.Contains("PlayerMatchTotalTileView", screen);
            Assert.Contains("FDKLabel \"Kolding IF\"", screen);
            Assert.Contains("FDKLabel \"3\"", screen);
        }

        [Fact]
        public void A_players_matches_are_shared_as_a_picture()
        {
            var host = AppOnHost.Shared;
            ToMyMatches(host);
            // The media permission is granted first so sharing does not stop at a permission
            // prompt.
            host.Do("grant:android.permission.READ_MEDIA_IMAGES");
            // The number of activities started in other apps is read before sharing.
            // Skip(before).Single() then demands exactly one new one.
            var before = host.Run(_ => Android.App.ActivityStack.OtherApps.Count);

            Assert.NotNull(host.Do("tap:Del søgeresultat"));

            var chooser = host.Run(_ => Android.App.ActivityStack.OtherApps.Skip(before).Single());
            Assert.Equal(Android.Content.Intent.ActionChooser, chooser.Action);
            Assert.Equal("image/png", chooser.Target.Type);
            // The shared stream's URI must end in the page's title with its space encoded as %20
            // and a .png extension.
            Assert.EndsWith("/Mine%20kampe.png", chooser.Target.Extras.Get(Android.Content.Intent.ExtraStream).ToString());
        }

        // Logged in from the drawer, the player's MINE KAMPE page from the user's menu.
        static string ToMyMatches(AppOnHost host)
        {
            host.Answer($"{Api}Player/GetIsNationalPlayer@personId=90210&deviceId=7.json", "false");
            host.Answer($"{Api}Player/GetPlayerMatchSearchFilter@personId=90210&deviceId=7.json", "{\"SeasonList\":[2026],\"RowList\":[{\"Id\":11,\"Name\":\"Herre 1. division\",\"Season\":2026}]}");
            host.Answer($"{Api}Player/GetListPlayerMatch@personId=90210&deviceId=7.json",
                "[{\"MatchId\":7001,\"RowId\":11,\"MatchDate\":\"2026-11-29T14:00:00\",\"RowName\":\"Herre 1. division\",\"HomeTeamName\":\"Hvidovre IF\",\"AwayTeamName\":\"Kolding IF\",\"HomeResult\":2,\"AwayResult\":1,\"Goals\":3,\"Assists\":1,\"MOMs\":1}]");
            LogIn(host);
            // Passing the user's menu route makes the reload fetch the logged-in menu, which holds
            // the Min statistik category.
            var menu = MenuWithClubJobs(host, "Menu/GetMenuList@UserId=4711&DeviceId=7.json");

            Assert.True(host.Do("tap:Min statistik") != null, menu);
            return host.Do("tap:Mine kampe");
        }
        // The app's own log-in from the drawer (its menu then is the user's).
        static void LogIn(AppOnHost host)
        {
            host.Answer($"{Api}User/GetUserByCredentials.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":4711,\"UserName\":\"anna.jensen\",\"PersonId\":90210,\"FirstName\":\"Anna\",\"LastName\":\"Jensen\",\"Gender\":2,\"CountryId\":45,\"ShowValidationPrompt\":false}}");
            host.Answer($"{Api}Person/GetListGender.json", "[{\"Id\":1,\"Name\":\"Mand\"},{\"Id\":2,\"Name\":\"Kvinde\"}]");
            host.Answer($"{App}GetCountries.xml", "<Countries><Country><ID>45</ID><Name>Danmark</Name><Shorten>DK</Shorten></Country></Countries>");
            // Logging in only happens when the feed still offers LOG IND. On the shared host an
            // earlier test may already have logged in, and then only the answers are registered.
            if (host.ToMainFeed().Contains("FDKLabel \"LOG IND\""))
            {
                host.Do("tap:LOG IND");
                host.Do("type:Username=anna.jensen");
                host.Do("type:Password=hemmelig");
                host.Do("tap:Log in");
            }
        }
        // The club's team's pool page (Kampprogram first) with one played match of the team, then
        // that match opened from its tile: the match page's screen.
        static AppOnHost ToMatchFromThePoolsProgram(out string pool, out string match, string matchFields = "")
        {
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            host.Answer($"{App}GetPoolInfo/301.xml", "<PoolInfo><Id>301</Id><Name>1. division</Name><RowName>Herre 1. division</RowName><HasPosition>true</HasPosition><ShowProgram>true</ShowProgram><ShowTeams>true</ShowTeams></PoolInfo>");
            host.Answer($"{App}GetTeamInfo/51/301.xml", "<TeamInfo><ClubID>5</ClubID><Name>Hvidovre IF</Name><PoolID>301</PoolID><TeamID>51</TeamID><RowID>11</RowID></TeamInfo>");
            host.Answer($"{App}GetPoolTeamList.xml", "<TeamInfos><TeamInfo><ClubID>6</ClubID><Name>Vejle BK</Name><TeamID>71</TeamID></TeamInfo></TeamInfos>");
            // The team's match program is fetched by device, pool and team. The single played
            // match 7101 against the opponent is what the pool page lists first.
            host.Answer($"{Api}Match/GetMatchProgramTeam@deviceId=7&poolId=301&teamId=51.json",
                "[{\"MatchId\":7101,\"PoolId\":301,\"MatchDate\":\"2026-11-22T13:00:00\",\"MatchTime\":\"13:00\",\"HomeTeamName\":\"Hvidovre IF\",\"AwayTeamName\":\"Skovshoved IF\",\"StadiumName\":\"Hvidovre Stadion\",\"ShowResult\":true,\"MatchResult\":\"3-0\",\"IsMatchPlayed\":true,\"RowName\":\"Herre 1. division\",\"PoolName\":\"1. division\"}]");
            host.Answer($"{Api}Match/GetMatchExtended@deviceId=7&matchId=7101&poolId=301.json",
                "{\"Id\":7101,\"MatchDate\":\"2026-11-22T00:00:00\",\"MatchTime\":\"13:00\",\"PoolId\":301,\"PoolName\":\"1. division\",\"RowId\":11,\"RowName\":\"Herre 1. division\",\"HomeTeamId\":51,\"HomeTeamName\":\"Hvidovre IF\",\"HomeScore\":3,\"AwayTeamId\":61,\"AwayTeamName\":\"Skovshoved IF\",\"AwayScore\":0,\"MatchStateId\":3,\"ShowResult\":true,\"HasResult\":true" + matchFields + "}");
            // The match facts, asked for with the app's user and person (0 when logged out).
            var (user, person) = host.Run(_ => { TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserAccount.ReadUserAndPerson(out int u, out long p); return (u, p); });
            host.Answer($"{App}GetLiveScoreAndComment/7101/301/{user}/3/0/0/{person}.xml",
                "<LiveScoreInfo><Match><ID>7101</ID><HomeTeam>Hvidovre IF</HomeTeam><HomeTeamId>51</HomeTeamId><AwayTeam>Skovshoved IF</AwayTeam><AwayTeamId>61</AwayTeamId><PoolId>301</PoolId><RowId>11</RowId><StadiumLatitude>55.6</StadiumLatitude><StadiumLongitude>12.4</StadiumLongitude><AwayTeamPlayers/><HomeTeamPlayers/></Match>" +
                "<AwayTeamMOM/><HomeTeamMOM/><HomeResult>3</HomeResult><AwayResult>0</AwayResult><MatchMinutes>90</MatchMinutes><ExtraMinutes>0</ExtraMinutes><ServerTime>2026-11-22T15:00:00</ServerTime><Person><ID>0</ID></Person><EventList/>" +
                "<MatchLiveScores><MatchLiveScore><ID>71</ID><Created>2026-11-22T13:40:00</Created><EventName>Mål</EventName><GUID>4f1c2b7e-0000-4000-8000-000000007101</GUID><Minute>34</Minute><TeamID>51</TeamID><TeamName>Hvidovre IF</TeamName>" +
                "<Person><ID>9201</ID><FirstName>Andreas</FirstName><LastName>Lund</LastName></Person><EventID>1</EventID></MatchLiveScore></MatchLiveScores></LiveScoreInfo>");

            pool = host.Do("tap:Herre 1. division 1. division");
            // The match is opened by tapping the opponent's name on its program tile.
            match = host.Do("tap:Skovshoved IF");
            return host;
        }

        [Fact]
        public void The_pools_match_program_opens_a_match_with_its_facts_and_the_match_opens_its_pool()
        {
            var host = ToMatchFromThePoolsProgram(out var pool, out var match);

            Assert.Contains("MatchProgramTileView", pool);
            Assert.Contains("FDKLabel \"Skovshoved IF\"", pool);
            Assert.Contains("MatchPageHeaderView", match);
            Assert.True(match.Contains("MatchEventListItemTileView"), match);
            Assert.Contains("FDKLabel \"Andreas Lund\"", match);
            // The goal's Minute 34 is expected as the label "34. min". The scorer's first and last
            // names are expected as one label.
            Assert.Contains("FDKLabel \"34. min\"", match);

            // The match's "Vis pulje": the pool's own page (no team), its match program and teams.
            host.Answer($"{Api}Match/GetMatchProgramPool@deviceId=7&poolId=301.json",
                "[{\"MatchId\":7102,\"PoolId\":301,\"MatchDate\":\"2026-12-06T13:00:00\",\"MatchTime\":\"13:00\",\"HomeTeamName\":\"Fremad Amager\",\"AwayTeamName\":\"Vejle BK\",\"StadiumName\":\"Sundby Idrætspark\",\"ShowResult\":false,\"IsMatchPlayed\":false}]");
            var poolOfMatch = host.Do("tap:Vis pulje");
            Assert.Contains("PoolPageHeaderView", poolOfMatch);
            Assert.Contains("FDKLabel \"Fremad Amager\"", poolOfMatch);
            Assert.Contains("FDKLabel \"Vejle BK\"", poolOfMatch);
        }

        [Fact]
        public void A_matchs_rules_button_opens_the_match_rules_of_its_row()
        {
            var host = ToMatchFromThePoolsProgram(out _, out var match);
            // The rules path carries row id 11, the RowId of the match. Each rule shows its Name
            // and Value in one label.
            host.Answer($"{App}GetMatchRules/11/True.xml",
                "<RowExtraInfos><RowExtraInfo><ID>1</ID><Name>Spilletid</Name><Value>2 x 45 minutter</Value></RowExtraInfo><RowExtraInfo><ID>2</ID><Name>Udskiftninger</Name><Value>Rullende</Value></RowExtraInfo></RowExtraInfos>");
            Assert.True(match.Contains("TextView \"Regler\""), match);

            var rules = host.Do("tap:Regler");

            Assert.Contains("FDKLabel \"MATCH RULES\"", rules);
            Assert.Contains("FDKLabel \"Spilletid 2 x 45 minutter\"", rules);
            Assert.Contains("FDKLabel \"Udskiftninger Rullende\"", rules);
        }

        [Fact]
        public void A_row_without_rules_opens_the_match_rules_link_in_one_web_view()
        {
            // The empty rules answer and the rule link in the match JSON together make "Regler"
            // open the link page instead of a rules list.
            var host = ToMatchFromThePoolsProgram(out _, out _, ",\"MatchRuleLink\":\"https://rules.example/11\"");
            host.Answer($"{App}GetMatchRules/11/True.xml", "<RowExtraInfos/>");

            var details = host.Do("tap:Regler");

            // The page's header and web view are built once, not again when its header items come.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(details, "SSWebView"));
        }

        [Fact]
        public void A_matchs_line_ups_show_the_formation_and_a_team_opens_its_team_page()
        {
            var host = AppOnHost.Shared;
            // These answers are registered before the match is opened, so they are already in
            // place when the match page requests its line-ups and the away team's info.
            host.Answer($"{App}GetMatchTeamCardPlayerPerson.xml",
                "<Result><IsSuccess>true</IsSuccess><Message></Message><m_Item1><MatchTeamCardPlayer><ID>1</ID><PersonId>9201</PersonId><PersonFirstName>Andreas</PersonFirstName><PersonLastName>Lund</PersonLastName><Number>9</Number></MatchTeamCardPlayer>" +
                "<MatchTeamCardPlayer><ID>2</ID><PersonId>9202</PersonId><PersonFirstName>Jonas</PersonFirstName><PersonLastName>Krag</PersonLastName><Number>14</Number><IsSubstitute>true</IsSubstitute></MatchTeamCardPlayer></m_Item1><m_Item3></m_Item3></Result>");
            // The formation 4-4-2 is shown in the line-up heading. Player 1 is placed at formation
            // number 11, which lPlayerFormation ties to position 11.
            host.Answer($"{App}GetMatchTeamCardFormation.xml",
                "<MatchTeamCardFormation><Id>1</Id><Formation><Id>3</Id><Name>4-4-2</Name><Line1>1</Line1><Line2>4</Line2><Line3>4</Line3><Line4>2</Line4></Formation><lFormation/>" +
                "<lFormationPosition><FormationPosition><Id>11</Id><Number>11</Number><posX>45</posX><posY>10</posY></FormationPosition></lFormationPosition>" +
                "<lPlayerFormation><MatchTeamCardPlayerFormation><Id>1</Id><MatchTeamCardPlayer><ID>1</ID></MatchTeamCardPlayer><FormationNumber>11</FormationNumber></MatchTeamCardPlayerFormation></lPlayerFormation><TeamClothes/><FormationVisible>true</FormationVisible></MatchTeamCardFormation>");
            host.Answer($"{App}GetTeamInfo/61/301.xml", "<TeamInfo><ClubID>7</ClubID><Name>Skovshoved IF</Name><PoolID>301</PoolID><TeamID>61</TeamID><RowID>11</RowID>" +
                "<TeamStatistics><Matches>15</Matches><Goals>27</Goals><YellowCards>9</YellowCards><RedCards>0</RedCards><lForm><int>2</int></lForm></TeamStatistics>" +
                "<TeamClothes><HomeShirt><Id>5</Id><Name>Gul</Name><HexValue>#FFD000</HexValue></HomeShirt></TeamClothes></TeamInfo>");

            ToMatchFromThePoolsProgram(out _, out var match);

            // The dump is cut from the first line-up tile onwards, so names found earlier, such as
            // a scorer in the events, do not satisfy the line-up checks.
            var lineups = match[match.IndexOf("TeamFormationListItemTileView")..];
            Assert.Contains("FDKLabel \"Startopstilling (4-4-2)\"", lineups);
            Assert.Contains("TeamFormationPlayerView", lineups);
            Assert.Contains("FDKLabel \"Andreas Lund\"", lineups);
            Assert.Contains("FDKLabel \"Jonas Krag\"", lineups);

            // The header's away team opens the team's page in the pool, its info with statistics and kit.
            var team = host.Do("tap:Skovshoved IF");
            Assert.Contains("PoolPageHeaderView", team);
            Assert.Contains("TextView #midText \"27\"", team);
            Assert.Contains("TextView #clothesName \"GUL\"", team);
        }
        [Fact]
        public void A_national_team_matchs_facts_open_a_players_page_with_his_statistics()
        {
            var host = AppOnHost.Shared;
            host.Answer($"{App}GetNationalTeamTeamTypes.xml", "<TeamTypes><TeamType><Id>330</Id><Name>A-landsholdet</Name></TeamType></TeamTypes>");
            host.Answer($"{App}GetNationalTeamMatches.xml",
                "<Result><m_Item1><Match><Id>9001</Id><MatchDate>2027-03-25T00:00:00</MatchDate><MatchTime>20:45</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Skotland</AwayTeam>" +
                "<StadiumName>Parken</StadiumName><StadiumCity>København</StadiumCity><MatchName>VM-kvalifikation</MatchName><PlacementId>1</PlacementId><lReferees/><lPlayers/><lEvents/></Match></m_Item1>" +
                "<m_Item2>landshold.ics</m_Item2><m_Item3>https://calendar.example/landshold.ics</m_Item3></Result>");
            // The match info holds one goal event in minute 61. Its Player id 577 is the player
            // that the player-info answer describes.
            host.Answer($"{App}GetNationalTeamMatchInfo.xml",
                "<NationalTeamMatch><Id>9001</Id><MatchName>VM-kvalifikation</MatchName><MatchDate>2027-03-25T00:00:00</MatchDate><MatchTime>20:45</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Skotland</AwayTeam><HomeScore>1</HomeScore><AwayScore>0</AwayScore><PlacementId>1</PlacementId>" +
                "<StadiumName>Parken</StadiumName><lReferees/><lPlayers/><lEvents><MatchEvent><MatchTime>61</MatchTime><EventTypeId>974</EventTypeId><EventTypeName>Mål</EventTypeName><HomeScore>1</HomeScore><AwayScore>0</AwayScore>" +
                "<Player><Id>577</Id><FirstName>Oskar</FirstName><LastName>Vinther</LastName></Player></MatchEvent></lEvents></NationalTeamMatch>");
            host.Answer($"{App}GetNationalTeamPlayerInfo.xml",
                "<Player><Id>577</Id><FirstName>Oskar</FirstName><LastName>Vinther</LastName><DateOfBirth>2000-08-14T00:00:00</DateOfBirth><Height>183</Height><ClubName>Silkeborg IF</ClubName><PositionName>Midtbane</PositionName>" +
                "<lStatistics><PlayerStatistics><TeamTypeName>A-landsholdet</TeamTypeName><MatchCount>23</MatchCount><Goals>4</Goals><YellowCard>2</YellowCard><RedCard>0</RedCard></PlayerStatistics></lStatistics></Player>");

            var menu = MenuWithClubJobs(host);
            Assert.True(host.Do("tap:Landshold") != null, menu);
            Assert.NotNull(host.Do("tap:Herrelandshold"));
            // The match is opened by tapping its home team's name in the national team's match
            // list.
            var match = host.Do("tap:Danmark");
            Assert.True(match.Contains("MatchEventListItemTileView"), match);
            Assert.Contains("FDKLabel \"61. min\"", match);

            var player = host.Do("tap:Oskar Vinther");

            Assert.Contains("FDKLabel \"OSKAR VINTHER\"", player);
            Assert.Contains("FDKLabel \"Information\"", player);
            Assert.Contains("FDKLabel \"Silkeborg IF\"", player);
            // The dump is cut from the statistics tile onwards, so "23" and the team type name are
            // checked within the statistics and not elsewhere on the page.
            var statistics = player[player.IndexOf("NTeamPlayerStatisticsTileView")..];
            Assert.Contains("FDKLabel \"A-landsholdet\"", statistics);
            Assert.Contains("FDKLabel \"23\"", statistics);
        }

        [Fact]
        public void The_pools_standings_are_shared_through_the_share_chooser()
        {
            var host = ToClub("Hvidovre", 5, "Hvidovre IF");
            // This pool answer differs from the others by its Union element. The team list holds
            // only the club's own team.
            host.Answer($"{App}GetPoolInfo/301.xml", "<PoolInfo><Id>301</Id><Name>1. division</Name><RowName>Herre 1. division</RowName><Union>Fodboldforbundet</Union><HasPosition>true</HasPosition><ShowProgram>true</ShowProgram><ShowTeams>true</ShowTeams></PoolInfo>");
            host.Answer($"{App}GetTeamInfo/51/301.xml", "<TeamInfo><ClubID>5</ClubID><Name>Hvidovre IF</Name><PoolID>301</PoolID><TeamID>51</TeamID><RowID>11</RowID></TeamInfo>");
            host.Answer($"{App}GetPoolTeamList.xml", "<TeamInfos><TeamInfo><ClubID>5</ClubID><Name>Hvidovre IF</Name><TeamID>51</TeamID></TeamInfo></TeamInfos>");
            // The URL composer answer's Data is the link that the share chooser must carry as its
            // text.
            host.Answer($"{App}GetUrlComposer.xml", "<DBReturn><Value>1</Value><IsSuccess>true</IsSuccess><Message></Message><Data>https://share.example/stilling/301</Data></DBReturn>");
            Assert.NotNull(host.Do("tap:Herre 1. division 1. division"));
            Assert.NotNull(host.Do("tap:Stilling"));

            var sharePage = host.Do("tap:Del stilling");
            Assert.Contains("FDKLabel \"SHARE POSITION\"", sharePage);
            // The page's done button (its header's right-hand icon, no text to tap by).
            var sheet = host.Run(_ =>
            {
                // The share page's done button has no text, so it is found as the first icon
                // button inside the single SlimPageHeaderView on the top activity.
                var header = AndroidHost.Host.Views(Android.App.ActivityStack.Top.ContentParent).OfType<TALTENEX.Fodbold.Droid.AppUI.PageHeaders.SlimPageHeaderView>().Single();
                AndroidHost.Host.Views(header).OfType<AlreTor.BLL.CurrentPlatform.Views.SSIconButtonView>().First().PerformClick();
                AndroidHost.Host.Settle();
                return AndroidHost.Host.Screen();
            });
            // The composer request must name the SharePoolPosition type and pool 301. On failure,
            // every posted body and the sheet's screen are printed.
            Assert.True(host.Posted("/GetUrlComposer").Any(body => body.Contains("<Type>SharePoolPosition</Type>") && body.Contains("<Pool>301</Pool>")), string.Join("\n", host.Posted("/GetUrlComposer")) + sheet);

            Assert.True(host.Do("tap:Vis alle delingsmuligheder") != null, sheet);
            // The last activity started in another app must be the system share chooser, whose
            // target carries the composed link as its text extra.
            var chooser = host.Run(_ => Android.App.ActivityStack.OtherApps.Last());
            Assert.Equal(Android.Content.Intent.ActionChooser, chooser.Action);
            Assert.Contains("https://share.example/stilling/301", chooser.Target.GetStringExtra(Android.Content.Intent.ExtraText));
        }
    }
}
