/*
 * Builds the header for the activities page once, from the constructor. The header has a slim
 * header carrying a single Filter button, a filter view with two tag clouds of six tags each, and
 * a red content header below. The filter view's callback writes the payloads of the tags it is
 * given to the log, and the Filter button's action is empty.
 */
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class FootballActivitiesViewModel : ViewModelBase
    {
        #region Construtor
        public FootballActivitiesViewModel()
        {
            // Runs the header build at construction; the null guard keeps later calls from
            // rebuilding it.
            InitPageHeaderItems();
        }
        #endregion

        #region Flexible page content initializer - fixed content - tabbar
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null) return;

            var pageHeaderItems = new List<TileModel>();

            var pageHeaderConfiguration = new SlimPageHeaderConfiguration
            {
                Title = "Aktiviteter",
            };

            var buttonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.FDK,
                AlreTor.BLL.Orientation.Horizontal,
                new ButtonConfiguration[]
                {
                    new ButtonConfiguration().SetText("Filter").SetIconBundleResource("MO_Calendar_Add_80").SetIconSize(ButtonGroupConfiguration.PreferredIconSize).SetAction(() => { })
                }
            );

            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.SlimPageHeader.ToString(), Extras = pageHeaderConfiguration });
            pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfiguration);
            
            // Each TagModel takes a label, a true flag and an integer payload. The payloads run
            // from 1 to 12 across the two clouds and are what the filter callback logs.
            var tagCloudConfiguration1 = new TagCloudConfiguration("Cloud 1", new[]
            {
                new TagModel("Tag 1", true, 1),
                new TagModel("Tag 2", true, 2),
                new TagModel("Tag 3", true, 3),
                new TagModel("Tag fire", true, 4),
                new TagModel("Tag 5", true, 5),
                new TagModel("Tag seks", true, 6),
            });
            var tagCloudConfiguration2 = new TagCloudConfiguration("Cloud 2", new[]
            {
                new TagModel("Tag 7", true, 7),
                new TagModel("Tag 8", true, 8),
                new TagModel("Tag niner", true, 9),
                new TagModel("Tag ten", true, 10),
                new TagModel("Tag 11", true, 11),
                new TagModel("Tag 12", true, 12),
            });

            // Both cloud titles and the filter title are set to white after construction.
            tagCloudConfiguration1.TitleTextColor = tagCloudConfiguration2.TitleTextColor = StyleManager.AppColor.White.ColorInfo;

            var filterConfiguration = new FilterViewConfiguration("Filter", tags =>
                {
                    // Logs the payloads joined by commas; for example, tags with payloads 1 and 4
                    // log 1,4.
                    SSLogger.Log(string.Join(',', tags.Select(x => x.Payload.ToString())));
                }, 
                tagCloudConfiguration1,
                tagCloudConfiguration2
            );

            filterConfiguration.TitleTextColor = StyleManager.AppColor.White.ColorInfo;

            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.Filter.ToString(), Extras = filterConfiguration});

            // Tile order sets header order: slim header, then filter, then the red content header.
            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo });

            PageHeaderItems = pageHeaderItems;
        }
        #endregion
    }
}
