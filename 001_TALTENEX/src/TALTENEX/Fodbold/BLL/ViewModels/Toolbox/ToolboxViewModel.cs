/*
 * Backs a page where the local user reviews and reorders the menu shortcuts they have selected.
 * The GetUserMenu command loads the user's favorite menu list into MenuItems; it runs again each
 * time the view resumes while IsDirty is set. The page header carries a button that calls
 * OpenEditMenuLayout. That method fetches the list again, turns the selected entries into sortable
 * items and opens a sortable list page. When that page closes, its callback publishes the
 * reordered items through SortedMenuItems.
 */
using static System.AppPageManager;

using Newtonsoft.Json;

using ReactiveUI;

using Splat;

using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels.Sortable;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;

using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;

using AlreTor.BLL;
using AlreTor;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using Orientation = AlreTor.BLL.Orientation;


using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.Toolbox
{
    public class ToolboxViewModel : ViewModelBase
    {
        public class ToolboxPageRequest : PageRequest
        {
            public ToolboxPageRequest() : base("ToolboxPage")
            {
            }
        }
        #region fields

        private List<MenuUser> menuItems;
        private List<SortableItem> sortedMenuItems;


        #endregion
        /// <summary>
        /// Counts the selected menu items and adds one. For example, three items with two selected
        /// give 3. A null or empty list gives 0, but a non-empty list with nothing selected gives
        /// 1.
        /// </summary>
        int SelectedMenuItemsCount
        {
            get
            {
                if (menuItems.NullOrEmpty())
                {
                    return 0;
                }
                else
                {
                    return menuItems.Where(x => x.Selected).ToList().Count() + 1;
                }
            }
        }
        #region properties

        public List<MenuUser> MenuItems

        {
            get
            {
                return menuItems;
            }
            set
            {
                // RaiseAndSetIfChanged raises a change notification only when the new reference
                // differs from the stored one.
                this.RaiseAndSetIfChanged(ref menuItems, value);
            }
        }
        public List<SortableItem> SortedMenuItems
        {
            get
            {
                return sortedMenuItems;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref sortedMenuItems, value);
            }
        }


        #endregion

        #region commands

        public ReactiveCommand<Unit, object> GetUserMenu
        {
            get
            {
                // Each read of this property builds a new command, so separate reads share no
                // execution state.
                return ReactiveCommand.CreateFromTask(_ => GetUserMenuImpl());
            }
        }


        #endregion
        public enum TabFlag
        {
            Layout = 0,
            AddRemove = 1
        }

        /// <summary>
        /// Holds both tab flags, Layout first and AddRemove second.
        /// </summary>
        public List<TabFlag> _tabFlags = new List<TabFlag>() { TabFlag.Layout, TabFlag.AddRemove };

        #region constructors and destructors

        public ToolboxViewModel()
        {
            // The sortable list page request later reuses this segment for its analytics.
            AnalyticsTrackingSegment =TrackingAppSegment.VK;

        }

        #endregion

        #region methods
        protected override void InitPageHeaderItems()
        {
            // Returning early keeps the header from being rebuilt once it has been set, so it is
            // built at most once per instance.
            if (PageHeaderItems != null)
            {
                return;
            }
            List<TileModel> pageHeaderModels = new List<TileModel>();

            PageHeaderConfiguration pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = TXT.Get("edit_toolbox"),
                SummaryTextAlignment = TextAlignment.Center,

            };

            // The single icon button in this group opens the reorder flow through
            // OpenEditMenuLayout.
            var btnGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.All, new ButtonConfiguration()
                .SetText("Ret rækkefølge").SetIconBundleResource("MO_ListLayout").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                .SetAction(OpenEditMenuLayout));

            pageHeaderConfiguration.ChildControlConfigurations.Add(btnGroup);

            // The floating header tile carries the title and the button group in Extras. It is
            // followed by a gray content header tile.
            pageHeaderModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = pageHeaderConfiguration
            });

            pageHeaderModels.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });



            PageHeaderItems = pageHeaderModels;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (IsDirty)
            {
                // A ReactiveCommand's Execute observable does nothing until it is subscribed, so
                // this Subscribe call is what actually starts the reload.
                GetUserMenu.Execute().Subscribe();
            }
        }
        private async void OpenEditMenuLayout()
        {
            var response = await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, true);

            // If the response did not parse or holds no data, the method ends without any message.
            // The alert below appears only when data exists but no item is selected.
            if (response.Parsed)
            {
                if (response.Data.NotNullAndAny())
                {
                    // Only entries explicitly marked as selected become sortable rows.
                    var items = response.Data.Where(x => x.Selected == true)?.ToList();
                    if (items.NotNullAndAny())
                    {
                        List<SortableItem> sortableItems = new List<SortableItem>();

                        items.ForEach((MenuUser item) =>

                        {
                            // A missing UserPriority becomes 0. The original MenuUser travels
                            // along as Payload, so the sorted result can be mapped back to it.
                            sortableItems.Add(new SortableItem
                            {
                                Id = item.Id,
                                Title = item.Name,
                                LeftImage = new ImageReference(item.IconName, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
                                LeftImageSize = 25,
                                Priority = item.UserPriority.GetValueOrDefault(),
                                Payload = item
                            });
                        }
                        );

                        SortableListPageRequest pageRequest = new SortableListPageRequest(sortableItems)
                        {
                            PageTitle = "Ret rækkefølge",
                            PageSubtitle = "Her kan du tilrette rækkefølgen på de funktioner, du har valgt som Genveje. Tryk på de tre streger og hold inde - flyt til ny ønsket placering - og slip.",
                            OnClose = new Action<List<SortableItem>>(sortedItems =>
                           {
                               // Setting the sorted list raises a notification for subscribers.
                               // Clearing it right after lets a later close raise again, even when
                               // it returns the same list reference.
                               SortedMenuItems = sortedItems;
                               SortedMenuItems = null;
                           }),
                            AnalyticsTrackingAppSegment = AnalyticsTrackingSegment,
                            AnalyticsTrackingScreenName = "ToolboxItems",
                            AnalyticsTrackingSubPath = "Sorting"
                        };

                        this.RequestPage(pageRequest);

                    }
                    else
                    {
                        ShowAlertDialog("Du har endnu ikke tilføjet nogle genveje", TXT.Info, TXT.Ok);

                    }
                }
            }
        }

        /// <summary>
        /// The result is null on every path. An exception or an unparsed response leaves MenuItems
        /// at its previous value.
        /// </summary>
        private async Task<object> GetUserMenuImpl()
        {
            try
            {
                // This call passes false here, while OpenEditMenuLayout passes true to the same
                // API.
                var dataResponse = await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, false);
                if (dataResponse.Parsed)
                {
                    MenuItems = dataResponse.Data;
                }
            }
            catch (Exception)
            {
                return null;
            }

            return null;
        }

        #endregion
    }
}
