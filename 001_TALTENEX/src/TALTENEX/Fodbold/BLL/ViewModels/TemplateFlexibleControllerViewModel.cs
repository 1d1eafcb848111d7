/*
 * Builds a match page header made of three stacked tiles when its view starts. The first is a
 * match header built from Match, the second a five-tab bar and the third a gray content header.
 * Match must be assigned before the view starts, because the header configuration reads it only at
 * that moment. Each tab selection only logs the tapped item's title. The finished list replaces
 * PageHeaderItems as a whole.
 */
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.MenuControl;
using static TALTENEX.Fodbold.BLL.Model.ListItemModelFactory;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TemplateFlexibleControllerViewModel : ViewModelBase
    {
        /// <summary>
        /// Match for header configuration (required)
        /// </summary>
        public UnifiedMatch Match { get; set; }

        public TemplateFlexibleControllerViewModel() // ctor
        {
            
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            // Runs after the base start logic, so these header tiles are the ones that remain.
            InitPageHeaderItems();
        }

        /// <summary>
        /// Every call creates a new list and new configurations. Calling it again rebuilds the
        /// header from the current Match instead of updating the old tiles.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            var items = new List<TileModel>
            {
                new()
                {
                    // The view uses the enum name as its cell identifier to pick a cell layout, so
                    // the string has to match the enum member exactly.
                    CellIdentifier = TileIdentifier.MatchPageHeader.ToString(),
                    Extras = new MatchPageHeaderConfiguration(Match)
                    {
                        ShowMatchTeamCardConditionRequiredTextIfAvailable = true
                    }
                },
                new()
                {
                    CellIdentifier = TileIdentifier.TabBar.ToString(),
                    Extras = new TabBarConfiguration()
                    {
                        ItemModels = new List<SSMenuControlItemModel>{
                            new SSMenuControlItemModel().ConfigureTabBarItem("MO_DummyIcon_80", "Tab 1",item =>
                            {
                                // The tab handlers have no effect apart from logging. The items
                                // share one icon, and SetIndexes numbers them in list order before
                                // they are turned into an array.
                                SSLogger.Log(item.Title);
                            }),
                            new SSMenuControlItemModel().ConfigureTabBarItem("MO_DummyIcon_80", "Tab 2",item =>
                            {
                                SSLogger.Log(item.Title);
                            }),
                            new SSMenuControlItemModel().ConfigureTabBarItem("MO_DummyIcon_80", "Tab 3",item =>
                            {
                                SSLogger.Log(item.Title);
                            }),
                            new SSMenuControlItemModel().ConfigureTabBarItem("MO_DummyIcon_80", "Tab 4",item =>
                            {
                                SSLogger.Log(item.Title);
                            }),
                            new SSMenuControlItemModel().ConfigureTabBarItem("MO_DummyIcon_80", "Tab 5",item =>
                            {
                                SSLogger.Log(item.Title);
                            }),
                        }.SetIndexes().ToArray()
                        
                    }
                },
                new()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            };
            // The header is published only after all three tiles are built, so observers never see
            // a half-built list.
            PageHeaderItems = items;
        }
    }
}
