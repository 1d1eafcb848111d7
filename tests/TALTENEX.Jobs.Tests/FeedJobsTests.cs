/*
 * Tests drive the shared app host through the main feed, a news item, the news list and news
 * settings, a live match and the favorites after log-in, then check the rendered screen text and
 * the request bodies the app posted. Before acting, each test serves canned backend answers keyed
 * by route, mostly through WithFeedData. MainMenu records every menu route it answers, and Done
 * later returns to the main feed and deletes the file for each recorded route, so a later test
 * gets the menu route without a query again. AtMainFeed, OpenPageFromMainFeed and MainFeedReloaded
 * bring the screen to a known state first. Tests that use WithFeedData call Done in a finally
 * block.
 */
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    /// <summary>Jobs 2–4: the main feed, news, the match; each reached from the main feed.</summary>
    public class FeedJobsTests
    {
        /// <summary>
        /// Route keys are one of these prefixes plus the endpoint path, with any query after '@'
        /// and a format suffix, for example the match route below.
        /// </summary>
        const string Api = "webapi.club.example/api/";
        const string Service = "appservice.football-app.example/";

        /// <summary>The answers of the feed's, the news' and the match's routes.</summary>
        static AppOnHost WithFeedData()
        {
            // The host is shared across tests, so every answer registered here stays for later
            // tests; Done removes only the menu answers.
            var host = AppOnHost.Shared;
            // The start's headlines, now with the id a news item is fetched by.
            host.Answer(Api + "News/GetFeedList.json", "[" + string.Join(",", AppOnHost.FeedHeadlines.Select((h, i) =>
                $"{{\"Id\":{101 + i},\"DBUID\":\"n{101 + i}\",\"Headline\":\"{h}\",\"PublishDate\":\"2026-12-1{2 - i}T18:00:00\",\"UnionId\":1,\"UnionName\":\"Fodboldforbundet\"}}")) + "]");
            // Id 101 is the first headline's id (101 + index 0), so tapping that headline in the
            // feed opens this item.
            host.Answer(Api + "News/Get.json",
                "{\"Id\":101,\"DBUID\":\"n101\",\"Headline\":\"Finalen spilles i Parken\",\"PublishDate\":\"2026-12-12T18:00:00\",\"UnionId\":1,\"UnionName\":\"Fodboldforbundet\",\"Content\":\"<p>Billetter fra mandag.</p>\"}");
            // The news list test checks a label for the first union, and the settings test checks
            // the second union's name.
            host.Answer(Service + "GetNewsUnionList.xml",
                "<NewsUnions><NewsUnion><ID>1</ID><Name>Fodboldforbundet</Name><UrlCode>dbu</UrlCode><ShortName>DBU</ShortName></NewsUnion><NewsUnion><ID>2</ID><Name>Jyllands Fodbold</Name><UrlCode>jfu</UrlCode><ShortName>JFU</ShortName></NewsUnion></NewsUnions>");
            host.Answer(Api + "News/GetList.json",
                "[{\"Id\":201,\"DBUID\":\"n201\",\"Headline\":\"Landsholdet samles i Helsingør\",\"PublishDate\":\"2026-12-13T08:00:00\",\"UnionId\":1,\"UnionName\":\"dbu\"}]");
            // Both items sit under the Fodbold category, which the news test taps open before each
            // item.
            MainMenu(host,
                "[{\"Id\":1,\"Name\":\"Nyheder\",\"CategoryId\":1,\"CategoryName\":\"Fodbold\",\"CategoryPriority\":1,\"PageName\":\"NewsPage\"}," +
                "{\"Id\":2,\"Name\":\"Nyhedsindstillinger\",\"CategoryId\":1,\"CategoryName\":\"Fodbold\",\"CategoryPriority\":1,\"PageName\":\"NewsSettingPage\"}]");
            // A single live match, 9001 in pool 300; the match test opens it by tapping the home
            // team's name.
            host.Answer(Api + "Match/GetMatchProgramLiveScoreUser.json",
                "[{\"MatchId\":9001,\"PoolId\":300,\"MatchDate\":\"2026-12-13T19:00:00\",\"MatchTime\":\"19:00\",\"HomeTeamId\":11,\"HomeTeamName\":\"Brøndby IF\",\"HomeScore\":2,\"AwayTeamId\":12,\"AwayTeamName\":\"FC Midtjylland\",\"AwayScore\":1,\"RowId\":1,\"RowName\":\"Superliga\",\"PoolName\":\"Superligaen\",\"Minute\":67}]");
            // The query carries the same match and pool ids as the live match above, plus device
            // 7, so tapping that match is served this answer.
            host.Answer(Api + "Match/GetMatchExtended@deviceId=7&matchId=9001&poolId=300.json",
                "{\"Id\":9001,\"MatchDate\":\"2026-12-13T19:00:00\",\"MatchTime\":\"19:00\",\"PoolId\":300,\"PoolName\":\"Superligaen\",\"RowId\":1,\"RowName\":\"Superliga\",\"HomeTeamId\":11,\"HomeTeamName\":\"Brøndby IF\",\"HomeScore\":2,\"AwayTeamId\":12,\"AwayTeamName\":\"FC Midtjylland\",\"AwayScore\":1,\"MatchStateName\":\"I gang\",\"LiveScoreStatusId\":2,\"LiveScoreHomeScore\":2,\"LiveScoreAwayScore\":1," +
                "\"Stadium\":{\"Id\":12,\"Name\":\"Brøndby Stadion\",\"Address\":\"Brøndby Stadion 30\",\"Zip\":\"2605\",\"City\":\"Brøndby\"},\"ShowResult\":true,\"HasResult\":true,\"OrganizerName\":\"Brøndby IF\",\"HasMatchVideo\":true}");
            // The match test checks that the request body posted to this endpoint names match
            // 9001.
            host.Answer(Service + "GetMatchVideoList.xml",
                "<MatchVideos><MatchVideo><Id>77</Id><ImageUrl></ImageUrl><Url>https://video.example/9001.mp4</Url><TypeId>1</TypeId><TypeName>Højdepunkter</TypeName></MatchVideo></MatchVideos>");
            return host;
        }

        /// <summary>The drawer's main menu as the backend gives it to the user of the app (none: 0).</summary>
        static void MainMenu(AppOnHost host, string items)
        {
            // Reads the app's local user inside the app and uses 0 when nobody is logged in, so
            // the route matches the current log-in state. After a log-in the route carries that
            // user's id.
            var userId = host.Run(_ => global::TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalUser?.UserID ?? 0);
            var route = Api + $"Menu/GetMenuList@UserId={userId}&DeviceId=7.json";
            host.Answer(route, items);
            // The route is recorded so that Done can delete its answer.
            menuRoutes.Add(route);
        }

        /// <summary>
        /// Static and shared by every test in the class; it is only emptied by Done.
        /// </summary>
        static readonly List<string> menuRoutes = new();

        /// <summary>Back at the main feed; the menu answers written are taken away (the menu route without a query answers again).</summary>
        static void Done(AppOnHost host)
        {
            host.ToMainFeed();
            // File.Delete does not throw when the file is already gone, so a route recorded twice
            // is harmless.
            menuRoutes.ForEach(route => File.Delete(Path.Combine(host.DataFolder, route)));
            menuRoutes.Clear();
        }

        /// <summary>
        /// The main feed as a user finds it: a dialog left open is closed (back), the drawer's club
        /// search is closed (its "Luk"), so the drawer's contact card shows.
        /// </summary>
        static string AtMainFeed(AppOnHost host)
        {
            var screen = host.ToMainFeed();
            // A bracketed name after a newline means another window sits over the feed; back is
            // pressed at most three times to close such windows.
            for (var i = 0; i < 3 && System.Text.RegularExpressions.Regex.IsMatch(screen, "\n\\[[A-Za-z]+\\]"); i++)
                screen = host.Do("back");
            // If there is no "Luk" to tap, Do returns null and the previous screen is kept.
            if (!screen.Contains("FDKLabel \"Contact\""))
                screen = host.Do("tap:Luk") ?? screen;
            return screen;
        }

        /// <summary>
        /// From the main feed a page is opened (the drawer's contact page, with a drawer whose main
        /// menu is loaded afresh); the screen of that page.
        /// </summary>
        static string OpenPageFromMainFeed(AppOnHost host)
        {
            var feed = AtMainFeed(host);
            var page = host.Do("tap:Contact");
            // Passing the feed screen as the message shows what was on screen when Contact could
            // not be tapped.
            Assert.True(page != null, feed);
            return page;
        }

        /// <summary>A page opened and closed again: the main feed loads anew as it comes back.</summary>
        static string MainFeedReloaded(AppOnHost host)
        {
            // Opening a page and then returning makes the feed fetch its answers again, picking up
            // any registered since the start.
            OpenPageFromMainFeed(host);
            return host.ToMainFeed();
        }

        [Fact]
        public void A_related_content_tile_updated_with_an_icon_after_none_drops_the_descriptions_bottom_pin()
        {
            // Reflection reads the private description view so the test can inspect its layout
            // constraint directly.
            var bottoms = AppOnHost.Shared.Run(a =>
            {
                var tile = new TALTENEX.Fodbold.Droid.AppUI.Root.Tiles.FeedFavoriteRelatedContentListItemTileView(a, new TALTENEX.Fodbold.BLL.ControlConfiguration.ListItemTileConfiguration(TALTENEX.Fodbold.BLL.TileIdentifier.FeedFavoriteRelatedContentListItemTileView));
                var description = (Android.Views.View)tile.GetType().GetField("_contentDescription", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(tile);
                int Bottom(string icon)
                {
                    // An empty description with only the icon changing isolates the icon's effect
                    // on the bottom pin.
                    tile.UpdateTile(new TALTENEX.Fodbold.BLL.Model.ListItemModel { Payload = new TALTENEX.Fodbold.BLL.Model.RelatedContentListItemModel { IconBundleRef = icon, ContentDescription = [] } });
                    return ((AndroidX.ConstraintLayout.Widget.ConstraintLayout.LayoutParams)description.LayoutParameters).BottomToBottom;
                }
                // The order matters: the no-icon update runs first, so the second value shows an
                // icon arriving after none.
                return (Bottom(null), Bottom("ic_magnifier"));
            });

            // Expected: pinned to the parent's bottom without an icon, and unset once an icon is
            // given.
            Assert.Equal((AndroidX.ConstraintLayout.Widget.ConstraintSet.ParentId, AndroidX.ConstraintLayout.Widget.ConstraintSet.Unset), bottoms);
        }

        [Fact]
        public void Main_feed_shows_the_live_matches_with_the_see_more_tile_and_a_tapped_news_tile_opens_the_news_item()
        {
            var host = WithFeedData();
            try
            {
                // The reload is needed for the feed to show the live match answered by
                // WithFeedData.
                var feed = MainFeedReloaded(host);
                Assert.Contains("FDKLabel \"LIVESCORE\"", feed);
                Assert.Contains("FDKLabel \"Brøndby IF\"", feed);
                Assert.Contains("FDKLabel \"FC Midtjylland\"", feed);
                // Only the feed's sponsor banner request is checked here, by its type in the
                // posted body.
                Assert.Contains(host.Posted("/GetSponsorBanners"), body => body.Contains("<Type>App2FeedSponsor</Type>"));

                // Tapping the first headline fetches news item 101; its page shows the headline in
                // capitals.
                var item = host.Do($"tap:{AppOnHost.FeedHeadlines[0]}");
                Assert.StartsWith("[FragmentHostActivity]", item);
                Assert.Contains("FDKLabel \"FINALEN SPILLES I PARKEN\"", item);

                // The tile after the live matches: its button opens the search on its Live form.
                host.Answer(Api + "Row/GetListRowGender@deviceId=7.json", "[{\"Id\":1,\"Name\":\"Herrer\"}]");
                // The gender route has to be answered before returning to the feed, because the
                // live search form reads it.
                host.ToMainFeed();
                Assert.Contains("FDKLabel \"SØG\"", host.Do("tap:Find flere livekampe"));
            }
            finally { Done(host); }
        }

        /// <summary>
        /// The feed builds its banner once, at the app's start: its answers (`GetSponsorBanners.xml`, the picture
        /// `sponsor.football-app.example/banners/feed.png`) are in AppOnHost's start data.
        /// </summary>
        [Fact]
        public void Main_feed_shows_the_sponsor_banner_from_the_backend_and_its_tap_opens_the_sponsors_link()
        {
            // No answers are written here, so there is nothing for Done to clean up.
            var host = AppOnHost.Shared;
            var feed = AtMainFeed(host);
            Assert.Contains("BannerView`1", feed);
            var (picture, link) = host.Run(_ =>
            {
                // Single throws unless exactly one banner is on the top activity.
                var banner = AndroidHost.Host.Views(Android.App.ActivityStack.Top.ContentParent).OfType<TALTENEX.Fodbold.Droid.AppUI.Sponsor.BannerView<Android.Widget.RelativeLayout>>().Single();
                var image = AndroidHost.Host.Views(banner).OfType<Android.Widget.ImageView>().Single();
                var bitmap = ((Android.Graphics.Drawables.BitmapDrawable)image.Drawable).Bitmap;
                // Settle runs after the click so the link intent has been issued before it is
                // read.
                image.PerformClick();
                AndroidHost.Host.Settle();
                return (bitmap.Bytes, Android.App.ActivityStack.OtherApps.Last());
            });
            // The shown picture must match the start data's file byte for byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(host.DataFolder, "sponsor.football-app.example/banners/feed.png")), picture);
            Assert.Equal(Android.Content.Intent.ActionView, link.Action);
            Assert.Equal("https://sponsor.example/kampagne", link.Data.ToString());
        }

        [Fact]
        public void News_list_from_the_drawer_menu_and_the_news_settings_show_what_the_backend_gave()
        {
            var host = WithFeedData();
            try
            {
                // The contact page's drawer holds the menu freshly loaded from WithFeedData's
                // answer.
                var contact = OpenPageFromMainFeed(host);
                // Tapping Fodbold opens its category so the news items can be tapped.
                Assert.True(host.Do("tap:Fodbold") != null, contact);

                var list = host.Do("tap:Nyheder");
                Assert.Contains("FDKLabel \"NEWS\"", list);
                Assert.Contains("FDKLabel \"Landsholdet samles i Helsingør \"", list);
                Assert.Contains("FDKLabel \"DBU\"", list);

                // The category is tapped again before the second item, which the second item needs
                // in order to be tapped.
                Assert.NotNull(host.Do("tap:Fodbold"));
                var settings = host.Do("tap:Nyhedsindstillinger");
                Assert.Contains("FDKLabel \"MIN NYHEDSSTRØM\"", settings);
                Assert.Contains("FDKLabel \"Jyllands Fodbold\"", settings);
            }
            finally { Done(host); }
        }

        [Fact]
        public void A_live_match_tapped_on_the_main_feed_opens_the_match_with_its_info_and_video()
        {
            var host = WithFeedData();
            try
            {
                // Reload so the feed shows the live match answered by WithFeedData.
                MainFeedReloaded(host);
                // The live match's Live tab shows the events of its live score info (logged out: user and person 0).
                host.Answer(Service + "GetLiveScoreInfo/9001/300/0/0.xml",
                    "<LiveScoreInfo><Match><ID>9001</ID><PoolId>300</PoolId><LiveScoreStatus>2</LiveScoreStatus></Match><AwayTeamMOM/><HomeTeamMOM/><HomeResult>2</HomeResult><AwayResult>1</AwayResult><Person><ID>0</ID></Person><EventList/>" +
                    "<MatchLiveScores><MatchLiveScore><ID>91</ID><EventName>Mål</EventName><Minute>23</Minute><TeamID>11</TeamID><Person><ID>9101</ID><FirstName>Mikkel</FirstName><LastName>Uhre</LastName></Person><EventID>1</EventID></MatchLiveScore></MatchLiveScores></LiveScoreInfo>");

                // Tapping the home team's name opens match 9001 through its extended-match answer.
                var match = host.Do("tap:Brøndby IF");
                Assert.StartsWith("[FragmentHostActivity]", match);
                Assert.Contains("FDKLabel \"2 - 1\"", match);
                Assert.Contains("Brøndby Stadion 30", match);
                Assert.Contains("FDKLabel \"Kampinformation\"", match);
                Assert.Contains("FDKLabel \"ARRANGØR\"", match);
                Assert.Contains(host.Posted("/GetMatchVideoList"), body => body.Contains("<Match>9001</Match>"));
                // The Live tab fetches the live score info answered above and lists its goal
                // scorer.
                Assert.Contains("FDKLabel \"Mikkel Uhre\"", host.Do("tap:Live"));
            }
            finally { Done(host); }
        }

        [Fact]
        public void Favorites_after_logging_in_show_the_followed_teams_and_their_matches()
        {
            // Each route answered below serves log-in, log-out, the followed teams and their
            // program.
            var host = WithFeedData();
            host.Answer(Api + "User/GetUserByCredentials@deviceId=7.json",
                "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\",\"ExtraReturnObj\":{\"UserId\":501,\"UserName\":\"anna\",\"PersonId\":9001,\"FirstName\":\"Anna\",\"LastName\":\"Holm\",\"Gender\":2,\"Email\":\"anna@example.org\",\"Mobile\":\"12345678\",\"CountryId\":45,\"ShowValidationPrompt\":false}}");
            host.Answer(Api + "User/LogoutUser@deviceId=7.json", "{\"IsSuccess\":true,\"ReturnValue\":1,\"MessageText\":\"OK\"}");
            host.Answer(Api + "User/GetListUserTeam.json",
                "[{\"Id\":1,\"Priority\":1,\"TeamId\":11,\"TeamName\":\"Brøndby IF\",\"PoolId\":300,\"ClubId\":501,\"ClubName\":\"Brøndby IF\",\"RowId\":1,\"RowName\":\"Superliga\",\"PoolName\":\"Superligaen\",\"TournamentSeason\":\"2026/27\"}]");
            // The date is three days after today, so the match always counts as upcoming whenever
            // the test runs.
            host.Answer(Api + "Match/GetMatchProgramUser.json",
                $"[{{\"MatchId\":9002,\"PoolId\":300,\"MatchDate\":\"{DateTime.Today.AddDays(3):yyyy-MM-dd}T19:00:00\",\"MatchTime\":\"19:45\",\"HomeTeamName\":\"FC København\",\"AwayTeamName\":\"Brøndby IF\",\"StadiumName\":\"Parken\",\"RowName\":\"Superliga\",\"PoolName\":\"Superligaen\"}}]");
            // Logged in by the drawer's log-in unless a user is logged in already (then left so).
            var loggedInBefore = !AtMainFeed(host).Contains("FDKLabel \"LOG IND\"");
            try
            {
                // Logs in only when the feed showed the log-in button, so an existing session is
                // left alone.
                if (!loggedInBefore)
                {
                    Assert.NotNull(host.Do("tap:LOG IND"));
                    Assert.NotNull(host.Do("type:Username=anna"));
                    Assert.NotNull(host.Do("type:Password=hemmelig"));
                    Assert.Contains("FDKLabel \"Velkommen Anna\"", host.Do("tap:Log in"));
                }
                // Runs after the log-in so the menu route carries the logged-in user's id.
                MainMenu(host, "[{\"Id\":3,\"Name\":\"Favoritter\",\"CategoryId\":1,\"CategoryName\":\"Fodbold\",\"CategoryPriority\":1,\"PageName\":\"UserTeamPage\"}]");

                var page = OpenPageFromMainFeed(host);
                // The page text is the message if the category cannot be tapped.
                Assert.True(host.Do("tap:Fodbold") != null, page);
                var favorites = host.Do("tap:Favoritter");
                Assert.Contains("FDKLabel \"MY FAVOURITES\"", favorites);
                Assert.Contains("FDKLabel \"Brøndby IF Superliga Superligaen Sæson 2026/27\"", favorites);
                Assert.Contains("FDKLabel \"19:45\"", favorites);
            }
            finally
            {
                // Return to the main feed first; the app's log-out runs only when this test did
                // the log-in.
                host.ToMainFeed();
                // Logged out again through the app's own log-out, as the tests before found it.
                if (!loggedInBefore)
                    host.Run(_ => global::TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LogOutUser()).GetAwaiter().GetResult();
                // Removes the menu answers from both MainMenu calls, the logged-out one and the
                // logged-in one.
                Done(host);
            }
        }
    }
}
