/*
 * Tests the match, venue, weather, stadium image, map, union contact and about and feedback
 * screens on the shared host. Each test registers the answers it needs, reaches a screen by
 * tapping from the main feed or following a link, and checks the screen text, the posted request
 * bodies or the recorded browser and email actions. NationalMatch and ClubMatch answer a
 * front-page tile, open the contact page and return so the feed reloads, then tap that tile.
 * MainMenu here answers only the menu route for user 0 and asks the app to reload its menu through
 * the message bus. Nothing in these tests deletes the answers it writes.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>Places and info: stadiums and map, weather, unions and contact, about, web page, media.</summary>
    public class InfoJobsTests
    {
        /// <summary>
        /// Two unions: the contact test expects both addresses and opens the map for the first.
        /// </summary>
        const string Unions =
            "[{\"Id\":1,\"Name\":\"Fodboldforbundet\",\"Address\":\"Stadionvej 10\",\"Zip\":\"2605\",\"City\":\"Brøndby\",\"Phone\":\"+4543262222\",\"Email\":\"info@union.example\",\"Url\":\"https://union.example\",\"Latitude\":55.6485,\"Longitude\":12.4187}," +
            "{\"Id\":2,\"Name\":\"Lokalunion Fyn\",\"Address\":\"Boldvej 2\",\"Zip\":\"5000\",\"City\":\"Odense\",\"Phone\":\"+4566112233\",\"Email\":\"fyn@union.example\",\"Url\":\"https://fyn.union.example\",\"Latitude\":55.3959,\"Longitude\":10.3883}]";

        /// <summary>
        /// Two items in the same category; the about test opens both through MenuItem.
        /// </summary>
        const string AboutMenu =
            "[{\"Id\":51,\"Name\":\"Version\",\"CategoryId\":5,\"CategoryName\":\"Om appen\",\"CategoryPriority\":1,\"PageName\":\"VersionPage\",\"Priority\":1}," +
            "{\"Id\":52,\"Name\":\"Feedback\",\"CategoryId\":5,\"CategoryName\":\"Om appen\",\"CategoryPriority\":1,\"PageName\":\"FeedbackPage\",\"Priority\":2}]";

        // The drawer's main menu as the backend gives it, fetched again as after a log-in.
        static void MainMenu(AppOnHost host, string items)
        {
            // The fixed UserId 0 matches only a logged-out app.
            host.Answer("webapi.club.example/api/Menu/GetMenuList@UserId=0&DeviceId=7.json", items);
            // Run needs a result, so the lambda returns 0 after sending the reload request.
            host.Run(_ => { ReactiveUI.MessageBus.Current.SendMessage(true, "ReloadMainMenu"); return 0; });
            host.Do("back"); // lets the reload settle; the main feed stays
            // The back press can leave another screen showing, so this returns to the feed
            // explicitly.
            host.ToMainFeed();
        }

        // Opens a menu item: its category first, unless the category is open already.
        static string MenuItem(AppOnHost host, string category, string item)
        {
            // Tapping an open category closes it, so an item tap can then return null.
            host.Do("tap:" + category);
            // If the item is not found, the category is tapped again and the item retried. For
            // example, with the category already open, the first tap closes it, the item tap
            // returns null, the second category tap reopens it and the retry succeeds; null is
            // returned only if even that finds nothing.
            return host.Do("tap:" + item) ?? (host.Do("tap:" + category) != null ? host.Do("tap:" + item) : null);
        }

        const string App = "appservice.football-app.example/";
        const string Api = "webapi.club.example/api/";

        // The front page's national team match (the feed's tile opens the match page).
        static string NationalMatch(AppOnHost host)
        {
            // One national match at Parken; the helper opens it by tapping that stadium name.
            host.Answer(Api + "Feed/GetListNationalTeamMatches.json",
                "[{\"Id\":900,\"MatchDate\":\"2026-12-20T00:00:00\",\"MatchTime\":\"18:00\",\"MatchName\":\"Landskamp\",\"TeamName\":\"Herrelandsholdet\",\"TeamTypeId\":1,\"OpponentName\":\"Sverige\",\"StadiumName\":\"Parken\",\"PlacementId\":1,\"GenderId\":1}]");
            host.Answer(App + "GetNationalTeamMatchInfo.xml",
                "<NationalTeamMatch><Id>900</Id><MatchName>Landskamp</MatchName><MatchDate>2026-12-20T00:00:00</MatchDate><MatchTime>18:00</MatchTime><HomeTeam>Danmark</HomeTeam><AwayTeam>Sverige</AwayTeam><PlacementId>1</PlacementId>" +
                "<StadiumName>Parken</StadiumName><StadiumAddress>Per Henrik Lings Allé 2</StadiumAddress><StadiumZip>2100</StadiumZip><StadiumCity>København Ø</StadiumCity><StadiumCountry>Danmark</StadiumCountry>" +
                "<GenderName>Herrer</GenderName><TeamTypeName>A-landsholdet</TeamTypeName><lReferees/><lPlayers/><lEvents/></NationalTeamMatch>");
            // The front page loads again when the user comes back to it (here from the unions page).
            host.Do("tap:Contact");
            // Coming back from the contact page is what makes the feed fetch its new answers.
            host.ToMainFeed();
            return host.Do("tap:Parken");
        }

        // The front page's "player of the match" delighter opens its club match.
        static string ClubMatch(AppOnHost host)
        {
            // The delighter names match 800 in pool 301, which the answers below are keyed to; its
            // button text is the tap target.
            host.Answer(Api + "Feed/GetListDelighters.json",
                "[{\"Text\":\"Kampens spiller\",\"ButtonText\":\"Se kampen\",\"Emojicode\":\"U+26BD\",\"MatchId\":800,\"PoolId\":301,\"TeamId\":51,\"eTypeId\":2}]");
            // The stadium's two images let the slide show test expect "1 af 2" with the first
            // image's name.
            host.Answer(Api + "Match/GetMatchExtended@deviceId=7&matchId=800&poolId=301.json",
                "{\"Id\":800,\"MatchDate\":\"2026-12-19T00:00:00\",\"MatchTime\":\"14:00\",\"PoolId\":301,\"PoolName\":\"1. division\",\"RowId\":11,\"RowName\":\"Herre 1. division\",\"HomeTeamId\":51,\"HomeTeamName\":\"Hvidovre IF\",\"AwayTeamId\":61,\"AwayTeamName\":\"Kolding IF\",\"MatchStateId\":1," +
                "\"Stadium\":{\"Id\":12,\"Name\":\"Pro Ventilation Arena\",\"Address\":\"Sollentuna Allé 2\",\"Zip\":\"2650\",\"City\":\"Hvidovre\",\"Latitude\":55.6356,\"Longitude\":12.4779," +
                "\"ImageList\":[{\"Id\":1,\"Name\":\"Hovedtribune\",\"ImageUrl\":\"https://webapi.club.example/images/stadium-12-1.jpg\"},{\"Id\":2,\"Name\":\"Banen\",\"ImageUrl\":\"https://webapi.club.example/images/stadium-12-2.jpg\"}]}}");
            // The weather test expects its temperature, wind speed, sunset time and rain on the
            // match info.
            host.Answer(App + "GetWeather.xml",
                "<Weather><Pressure>1012</Pressure><Rain>0.4</Rain><SymbolCode>cloudy</SymbolCode><Temperature>7</Temperature><WindDirection>SV</WindDirection><WindDirectionDegree>225</WindDirectionDegree><WindSpeed>5.2</WindSpeed><SunRise>2026-12-19T08:35:00</SunRise><SunSet>2026-12-19T15:38:00</SunSet></Weather>");
            host.Do("tap:Contact");
            host.ToMainFeed();
            return host.Do("tap:Se kampen");
        }

        [Fact]
        public void A_club_matchs_info_shows_the_weather_forecast_for_the_match()
        {
            var host = AppOnHost.Shared;
            // Starting from the feed gives ClubMatch a known screen.
            host.ToMainFeed();

            var screen = ClubMatch(host);
            foreach (var shown in new[] { "Vejrudsigt", "7°", "5.2 m/s", "Kl. 15:38", "0.4 mm" })
                Assert.Contains($"FDKLabel \"{shown}\"", screen);
            // The weather request must name both the match and its pool.
            Assert.Contains(host.Posted("/GetWeather"), body => body.Contains("<Match>800</Match>") && body.Contains("<Pool>301</Pool>"));
        }

        [Fact]
        public void A_link_to_the_facts_of_a_club_match_with_no_result_shown_opens_the_match_on_its_info()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            ClubMatch(host);
            // Back to the feed so the link is followed from there rather than from the open match.
            host.ToMainFeed();

            // Match 800 shows no result, so it has no facts tab: the link's tab is not there.
            var screen = host.Do("link:https://web.club.example/fodboldapp?page=match&matchId=800&poolId=301&subpath=tab:MatchFact");
            // The label shows the match id and its row and pool names from the extended-match
            // answer.
            Assert.Contains("FDKLabel \"MATCH 800 Herre 1. division, 1. division\"", screen);
            Assert.Contains("TextView \"Line-ups\"", screen);
            Assert.Contains("FDKLabel \"Vejrudsigt\"", screen);
        }

        [Fact]
        public void A_stadiums_field_overview_opens_the_image_slide_show()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            Assert.Contains("FDKLabel \"Venue Pro Ventilation Arena Sollentuna Allé 2 2650 Hvidovre\"", ClubMatch(host));

            // Tapping the field overview opens the stadium's image list in its own activity.
            var screen = host.Do("tap:Baneoversigt");

            Assert.StartsWith("[ImageSlideShowActivity]", screen);
            Assert.Contains("TextView \"1 af 2\"", screen);
            Assert.Contains("TextView \"Hovedtribune\"", screen);
        }

        [Fact]
        public void A_matchs_venue_shows_the_stadium_and_finds_the_way_on_the_map()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();

            var screen = NationalMatch(host);
            // The venue label combines the stadium name, city, address, zip and country from the
            // match info answer.
            Assert.Contains("FDKLabel \"Venue Parken København Ø Per Henrik Lings Allé 2 2100 Danmark\"", screen);

            screen = host.Do("tap:Find vej");
            Assert.Contains("FDKLabel \"MAP Parken\"", screen);
            Assert.Contains("SSMapView", screen);
        }

        [Fact]
        public void The_drawer_contact_card_opens_the_unions_with_their_addresses_and_a_union_on_the_map()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            // Answered before the tap so the contact page loads both unions.
            host.Answer("webapi.club.example/api/Union/GetListUnionContact@deviceId=7.json", Unions);

            // The drawer's contact card must be visible on the current screen before it is tapped.
            Assert.Contains("FDKLabel \"Kontakt os", host.Screen());
            var screen = host.Do("tap:Contact");
            Assert.Contains("FDKLabel \"KONTAKT\"", screen);
            Assert.Contains("FDKLabel \"Fodboldforbundet Stadionvej 10 2605 Brøndby\"", screen);
            Assert.Contains("FDKLabel \"Lokalunion Fyn Boldvej 2 5000 Odense\"", screen);

            // The map opens for the first union listed.
            screen = host.Do("tap:Kort");
            Assert.Contains("FDKLabel \"MAP Fodboldforbundet\"", screen);
            Assert.Contains("SSMapView", screen);
        }

        [Fact]
        public void About_in_the_main_menu_shows_the_version_with_the_device_the_backend_gave_and_the_feedback_channels()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();
            MainMenu(host, AboutMenu);

            var screen = MenuItem(host, "Om appen", "Version");
            Assert.Contains("FDKLabel \"OM FODBOLD\"", screen);
            // Device 7 is the same device id the routes carry.
            Assert.Matches("FDKLabel \"Device\"\\s+FDKLabel \"7\"", screen);

            // Return to the feed before opening the second item from the menu.
            host.ToMainFeed();
            screen = MenuItem(host, "Om appen", "Feedback");
            Assert.Contains("FDKLabel \"FEEDBACK\"", screen);
            Assert.Contains("FDKLabel \"Driftstatus\"", screen);

            // The tap results are read from the Browser and Email records rather than from the
            // screen.
            host.Do("tap:Driftstatus");
            Assert.Contains(new Uri("https://status.football-app.example"), Browser.Opened);
            host.Do("tap:Mail");
            Assert.Contains(Email.Composed, m => m.To.Contains("support@football-app.example") && m.Subject.Contains("Device 7"));
        }
    }
}
