/*
 * Builds the header for a club card's advantages page, with a floating title, a two-tab bar and a
 * gray content header. The constructor stores the card and builds the header at once. The one-time
 * guard then keeps that header on later calls. HideTALTENEX only changes the summary text, while
 * both tabs are always added. TabBarItemModels holds the tab models, and each tab's click is
 * forwarded to the tab bar configuration.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Linq;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class ClubCardSponsorViewModel : ViewModelBase
    {
        #region VARIABLES, PROPERTIES

        /// <summary>
        /// True only when the card explicitly has HideTALTENEXSponsor set to true; this changes the
        /// summary text, and the TALTENEX tab is still always added.
        /// </summary>
        public bool HideTALTENEX
        {
            get { return ClubCard.HideTALTENEXSponsor.HasTrue(); ; }
        }

        public ClubCardDTO ClubCard { get; set; }

        #endregion


        /// <summary>
        /// ClubCard must be assigned before the header is built, because the header reads it. A
        /// null card throws inside the header's try block, so the header ends up empty.
        /// </summary>
        public ClubCardSponsorViewModel(ClubCardDTO clubCard)
        {
            ClubCard = clubCard;

            InitPageHeaderItems();
        }


        #region MenuControl

        /// <summary>
        /// Stays null until the header is built. It also stays null when an exception occurs before
        /// the tabs are created.
        /// </summary>
        public List<AlreTor.BLL.MenuControl.SSMenuControlItemModel> TabBarItemModels { get; set; } = null;

        #endregion


      
        #region PAGE HEADER ITEMS

        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
                return;

            var headerTileModels = new List<TileModel>();

            try
            {
                //------------------------ Header configuration -----------------------//
                var pageHeaderConfiguration = new PageHeaderConfiguration
                {
                    Title = "Fordele",
                    Summary = HideTALTENEX ? "Her finder du de fordele, som din klub tilbyder dig." : "Her finder du overblik over dine fordele fra TALTENEX og din klub",
                    SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
                };
                headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });


                //----------------------------- TabBar -------------------------------//
                var tabBarConfiguration = new TabBarConfiguration();
                // The club tab uses the card's logo, or "Club_80" when the logo is null. Both tabs
                // pass their clicks to the same tab bar configuration.
                TabBarItemModels = new List<AlreTor.BLL.MenuControl.SSMenuControlItemModel>
                {
                    new AlreTor.BLL.MenuControl.SSMenuControlItemModel().ConfigureTabBarItem(ClubCard.ClubLogo ?? "Club_80", "Klub", (item) => tabBarConfiguration.ItemClicked(item)),
                    new AlreTor.BLL.MenuControl.SSMenuControlItemModel().ConfigureTabBarItem("taltenex_logo_red_80", "TALTENEX", (item) => tabBarConfiguration.ItemClicked(item))
                };

                // The indexes follow list order, so the club tab comes first and the TALTENEX tab
                // second.
                tabBarConfiguration.ItemModels = this.TabBarItemModels.SetIndexes().ToArray();

                headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });


                headerTileModels.Add(new TileModel() { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
            }
            catch (Exception exc)
            {
                // The exception is logged, and PageHeaderItems still gets the tiles added before
                // the failure.
                exc.WriteToConsole();
            }

            PageHeaderItems = headerTileModels;
        }

        #endregion
    }
}
