/*
 * Sets up the message center page. On first resume it builds one list of three header tiles: a
 * titled dynamic header, a tab bar with one item per entry in Tabs, and a content-view header
 * carrying the inbox sponsor banner. It also supplies a single button group with a settings action
 * and a help action. Tab clicks are handed to the tab bar configuration that holds the items.
 */
using AlreTor.BLL.MenuControl;
using System.Collections.Generic;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using System.Linq;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Sponsor;

namespace TALTENEX.Fodbold.BLL.ViewModels.MessageCenter
{
    public class MessageCenterViewModel : ViewModelBase
    {
        /// <summary>
        /// Each entry pairs a tab title with an embedded image resource name, and the array
        /// position becomes the tab's index path, so the first tab is 0, the second 1 and the third
        /// 2.
        /// </summary>
        public (string Title, string Icon)[] Tabs => new[]
        {
            ("Indbakke", "MO_Inbox_80"),
            ("Sendt", "Send_80"),
            ("Arkiv", "ic_archive_48pt")
        };

        #region Construction

        public MessageCenterViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.BC;
        }

        #endregion Construction

        /// <summary>
        /// Header items are built before the base resume runs, and only on the first resume.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            // An existing header list is kept as is, so a repeated call never adds duplicate
            // tiles.
            if (PageHeaderItems is not null)
                return;

            var items = new List<TileModel>();

            var hcfg = new DynamicHeaderConfiguration { Title = TXT.Get("message_center") };

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = hcfg
            });

            var tabBarConfig = new TabBarConfiguration();
            var itemModels   = new List<AlreTor.BLL.MenuControl.SSMenuControlItemModel>();

            for (var i = 0; i < Tabs.Length; i++)
            {
                var (title, icon) = Tabs[i];

                var idx = i;

                // Each item forwards its clicks to tabBarConfig.ItemClicked, so selection is
                // handled by the configuration that receives these items.
                itemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                    .SetIndexPath(idx)
                    .SetIcon(new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle(title)
                    .SetTitleFont(Lib.AppResources.GetTabBarFont())
                    .SetIconTintColor(StyleManager.AppColor.White.ColorInfo)
                    .SetVerticalSpacing(5)
                    .SetItemClicked(item => tabBarConfig.ItemClicked(item)));
            }

            tabBarConfig.ItemModels = itemModels.ToArray();
            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfig
            });

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.MessageCenter_Inbox)
            });

            // The list is assigned only once all three tiles are added, in header, tab bar,
            // content-header order.
            PageHeaderItems = items;
        }

        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            return new()
            {
                new DynamicButtonGroupModel
                {
                    // Settings asks for the "Settings" page, and help asks for the inbox guide
                    // content.
                    Buttons = new()
                    {
                        new DynamicButtonModel("Beskedindstillinger", "Settings_80", () => RequestPage("Settings")),
                        new DynamicButtonModel(TXT.Help, "Info_80", () => RequestHelpContent("AppMessageCenterInboxGuide"))
                    }
                }
            };
        }
    }
}
