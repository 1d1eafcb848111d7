/*
 * Checks that the app starts on the shared host into the main feed with the backend's headlines
 * and posts its device data, and that a list item tile builds without a configuration.
 */
using Xunit;

namespace TALTENEX.Jobs.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_app_starts_from_its_launcher_to_the_main_feed_with_the_news_the_backend_gave_and_registers_the_device()
        {
            var host = AppOnHost.Shared;

            var screen = host.ToMainFeed();

            Assert.StartsWith("[MainFeedFragmentHostActivity]", screen);
            foreach (var headline in AppOnHost.FeedHeadlines)
                Assert.Contains($"FDKLabel \"{headline}\"", screen);
            // At least one body posted to /UpdateDeviceData must carry that Platform element.
            Assert.Contains(host.Posted("/UpdateDeviceData"), body => body.Contains("<Platform>2</Platform>"));
        }

        [Fact]
        public void A_list_item_tile_is_built_without_a_configuration()
        {
            var host = AppOnHost.Shared;
            host.ToMainFeed();

            // Run builds the tile on the app's side, with the top activity as its context and null
            // for the configuration.
            var tile = host.Run(_ => new TALTENEX.Fodbold.Droid.AppUI.CommonTiles.ListItemTileView(Android.App.ActivityStack.Top, null));

            Assert.NotNull(tile.ContentView);
        }
    }
}
