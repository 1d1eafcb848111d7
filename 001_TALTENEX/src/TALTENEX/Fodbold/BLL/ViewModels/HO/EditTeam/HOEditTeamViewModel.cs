/*
 * Hosts the edit-team page, whose header shows the club logo, the page title and the team name,
 * followed by a two-tab bar for players and player groups and a gray content header. The header
 * tiles are built on the first resume and stored in PageHeaderItems, and a guard at the top of
 * InitPageHeaderItems stops later calls from rebuilding them. Two dynamic button groups supply the
 * page actions. One opens the member search page for this team, and the other opens the group
 * editor with no group, which serves as the create-group path.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using Tile = TALTENEX.Fodbold.BLL.Model.TileModel;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam
{
    public class HOEditTeamViewModel : HOViewModelBase
    {
        public HOTeamDTO HOTeam { get; private set; }

        /// <summary>
        /// A new array is built on each access; the tab bar uses each entry's position as its index
        /// path, so the order here is the tab order.
        /// </summary>
        public (string title, string icon)[] Tabs => new (string title, string icon)[]
        {
            (title: "Spillere", icon: "Player_80"),
            (title: "Spillergrupper", icon: "MO_Team_80")
        };



        public HOEditTeamViewModel(HOTeamDTO hoTeam)
        {
            ViewTitle = "Rediger holdet";
            HOTeam = hoTeam;

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // Header tiles are built before the base resume runs, and only on the first resume.
            if (firstResume)
            {
                InitPageHeaderItems();
            }

            base.OnAssociatedViewResume(firstResume);
        }

        protected override void InitPageHeaderItems()
        {
            // Returns early once headers exist, so repeated calls keep the first set of tiles.
            if (PageHeaderItems != null)
                return;

            var tiles = new List<Tile>();
            tiles.Add(new Tile
            {
                CellIdentifier = TileIdentifier.DynamicHeader.ToString(),
                Extras = new DynamicHeaderConfiguration()
                {
                    TopImage = new ImageReference(HOTeam.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                    Title = this.ViewTitle,
                    TextRows = new List<TextRow>
                    {
                        new TextRow(HOTeam.Name ?? "", (float)AppFont.Body.Size, AlreTor.BLL.SystemFontWeight.Regular, AppColor.FootballBlack.ColorInfo)
                    },

                }
            });
          
            var configTabbar = new TabBarConfiguration();

            var tabBarItems = new List<SSMenuControlItemModel>();
            for (int i = 0; i < Tabs.Length; i++)
            {
                var (title, icon) = Tabs[i];
                
                tabBarItems.Add(new SSMenuControlItemModel()
                    .SetIndexPath(i)
                    .SetIcon(new ImageReference(icon, ImageReference.ReferenceType.EmbeddedResource))
                    .SetTitle(title)
                    .SetTitleFont(AppResources.GetTabBarFont())
                    .SetVerticalSpacing(5)
                    .SetItemClicked(item =>
                    {
                        // Clicks are routed back into the same TabBarConfiguration; the lambda
                        // captures configTabbar, whose ItemModels are assigned only after this
                        // loop.
                        configTabbar.ItemClicked(item);
                    }));
            }
            


            
            configTabbar.ItemModels = tabBarItems.ToArray();
            // Tile order in PageHeaderItems is the dynamic header, then this tab bar, then the
            // content header.
            tiles.Add(new Tile()
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = configTabbar
            });

            tiles.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = AppColor.BackgroundGray.ColorInfo
            });
            
            
            PageHeaderItems = tiles;
        } 

        protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
        {
            return new List<DynamicButtonGroupModel>
            {
                new DynamicButtonGroupModel
                {
                    // The identifier names this group of buttons; the player-group actions use a
                    // separate identifier below.
                    Identifier = "EditTeamMembers",
                    Buttons = new List<DynamicButtonModel>
                    {
                        new DynamicButtonModel
                        {
                            Title = "Tilføj spiller",
                            Icon = "Player_80",
                            Action = AddNewMember
                        }
                    }
                },
                new DynamicButtonGroupModel
                {
                    Identifier = "EditTeamMemberGroups",
                    Buttons = new List<DynamicButtonModel>
                    {
                        new DynamicButtonModel
                        {
                            Title = "Opret spillergruppe",
                            Icon = "MO_Team_80",
                            Action = AddNewGroup
                        }
                    }
                }
            };
        }

        private void AddNewMember()
        {
            // Passes the current team as the payload, so the search page adds members to this
            // team.
            RequestPage(new AppPageManager.PageRequest<HOTeamDTO>("HOEditTeamMemberSearch", HOTeam));
        }

        private void AddNewGroup()
        {
            // The payload tuple pairs a null group with the team; this button uses it to create a
            // new player group.
            RequestPage(new AppPageManager.PageRequest<(DAL.AppService.DTO.TeamMember.TeamMemberGroupModel, HOTeamDTO)>("HOEditTeamGroup", (null, HOTeam)));
        }
    }
}
