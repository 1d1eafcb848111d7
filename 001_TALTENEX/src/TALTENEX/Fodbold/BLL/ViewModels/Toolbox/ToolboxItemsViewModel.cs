/*
 * Shows every menu entry the service returns, each with its icon and an eye button that reflects
 * whether it is selected, below an info tile. Tapping the row or the eye button adds an unselected
 * entry to the user's shortcuts through MenuAPI, or removes a selected one. Each parsed reply
 * triggers a full reload through GetUserMenu, which rebuilds MenuItems and FlatListItems from the
 * server. A separate path writes the order held in ItemsToUpdate, one position per entry, and
 * reloads afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Sortable;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels.Toolbox
{
    public class ToolboxItemsViewModel : ViewModelBase
    {
        private List<MenuUser> menuItems;
        private List<SortableItem> itemsToUpdate;

        /// <summary>
        /// Needs a loaded list, because Where on a null menuItems throws.
        /// </summary>
        public List<MenuUser> SelectedMenuItems => menuItems.Where(x => x.Selected).ToList();

        /// <summary>
        /// This is the position passed for a newly inserted entry: the selected count plus one. For
        /// example, two selected entries give 3, and a null or empty list gives 0.
        /// </summary>
        private int SelectedMenuItemsCount
        {
            get
            {
                if (menuItems.NullOrEmpty())
                    return 0;

                return menuItems.Where(x => x.Selected).ToList().Count + 1;
            }
        }
        
        public List<MenuUser> MenuItems
        {
            get => menuItems;
            set => this.RaiseAndSetIfChanged(ref menuItems, value);
        }
        
        public List<SortableItem> ItemsToUpdate
        {
            get => itemsToUpdate;
            set => this.RaiseAndSetIfChanged(ref itemsToUpdate, value);
        }
        
        /// <summary>
        /// Each read builds a new command, so the tap handlers below execute a fresh instance every
        /// time.
        /// </summary>
        public ReactiveCommand<Unit, object> GetUserMenu => ReactiveCommand.CreateFromTask(_ => GetUserMenuImpl());
        
        public ReactiveCommand<int, object> InsertUserMenu => ReactiveCommand.CreateFromTask<int, object>(x => InsertUserMenuImpl(x));
        
        public ReactiveCommand<int, DBReturnStatus> DeleteUserMenu => ReactiveCommand.CreateFromTask<int, DBReturnStatus>(x => DeleteUserMenuImpl(x));
        
        public ReactiveCommand<Unit, object> UpdateUserMenu => ReactiveCommand.CreateFromTask(_ => UpdateUserMenuImpl());

        public ToolboxItemsViewModel()
        {
            AnalyticsTrackingSegment = TrackingAppSegment.VK;
        }
        
        /// <summary>
        /// Passes true as the second argument, while the layout view models pass false. Exceptions
        /// are swallowed, which leaves the previous list on screen with no message.
        /// </summary>
        private async Task<object> GetUserMenuImpl()
        {
            try
            {
                var dataResponse =  await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, true);

                if (dataResponse.Parsed)
                {
                    MenuItems = dataResponse.Data;
                    
                    if (MenuItems.NullOrEmpty())
                    {
                        FlatListItems = ListItemModelFactory.NoDataDescription.List("Der skete en fejl");
                        return null;
                    }

                    var favoriteListItems = ListItemModelFactory.Wrap(MenuItems, TileIdentifier.ListItem);
                    favoriteListItems.ForEach(x =>
                    {
                        var item = (MenuUser) x.Data;
                        x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                                { 
                                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                    UnderlyingViewModelProviderId = RuntimeID,
                                    LeftAccessoryWidth = 30
                                };

                        x.Title = item.Name;
                        
                        x.LeftAccessories = new ListItemAccessoryConfiguration[]
                                {
                                    ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference(item.IconName, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo), null)
                                };
                        
                        // The eye icon and its colour follow Selected. The tap handler reads the
                        // item.Selected value captured in this load, and it stays current because
                        // each parsed insert or delete reloads the list and rebuilds these
                        // closures.
                        x.RightAccessories =  new ListItemAccessoryConfiguration[]
                               {
                                   ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference(item.Selected ? "ic_eye_white_24pt" : "ic_blocked_eye_mof_36pt", ImageReference.ReferenceType.EmbeddedResource, item.Selected ? StyleManager.AppColor.FootballBlack.ColorInfo : StyleManager.AppColor.LightGray.ColorInfo), IndexPath =>
                                   {
                                       if (!item.Selected)
                                       {
                                           InsertUserMenu.Execute(item.Id).Subscribe();
                                       }
                                       else
                                       {
                                           DeleteUserMenu.Execute(item.Id).Subscribe();
                                       }
                                   })
                               };
                    });
                    
                    
                    // The info tile goes first, so list rows sit one ahead of MenuItems indexes.
                    var finalList = new List<ListItemModel>() { GetInfoTile("Her kan du vælge de funktioner, du ønsker som Genveje.") };
                     finalList.AddRange(favoriteListItems);
                     
                     FlatListItems = finalList;
                }
            }
            catch
            {
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Adds the entry at position SelectedMenuItemsCount, reloads on a parsed reply and shows a
        /// toast otherwise. Exceptions are swallowed with no message.
        /// </summary>
        private async Task<object> InsertUserMenuImpl(int menuId)
        {
            try
            {
                var dataResponse = await MenuAPI.InsertUserMenu(AuthorizationUtils.LocalUser.UserID, menuId, SelectedMenuItemsCount);
                if (dataResponse.Parsed)
                {
                    GetUserMenu.Execute().Subscribe();
                }
                else
                {
                    ShowToast("Der skete en fejl");
                }
            }
            catch {
                
            }
            
            return null;
        }
        
        
        /// <summary>
        /// Follows the same flow as insert, but an unparsed reply and an exception both raise an
        /// alert. The returned status is null on every path.
        /// </summary>
        private async Task<DBReturnStatus> DeleteUserMenuImpl(int menuId)
        {
            try
            {
                var dataResponse = await MenuAPI.DeleteUserMenu(AuthorizationUtils.LocalUser.UserID, menuId);
                if (dataResponse.Parsed)
                {
                    GetUserMenu.Execute().Subscribe();
                }
                else
                {
                    ShowAlertDialog("Der skete en fejl");
                }
            }
            catch {
                ShowAlertDialog("Der skete en fejl");
            }
            
            return null;
        }
        
        
        
        /// <summary>
        /// The order comes from ItemsToUpdate, which this class never fills itself; entry i is
        /// saved at position i. If nothing is assigned, reading Count throws and the catch shows an
        /// alert. After success the field is cleared directly, so no change notification is raised
        /// for ItemsToUpdate, and the list is reloaded. If an exception occurs, the remaining
        /// updates are skipped and itemsToUpdate keeps its value.
        /// </summary>
        private async Task<object> UpdateUserMenuImpl()
        {
            try
            {
                IsBusy = true;
                
                for (var i = 0; i < itemsToUpdate.Count; i++)
                {
                   await MenuAPI.UpdateUserMenu(AuthorizationUtils.LocalUser.UserID, itemsToUpdate[i].Id, i);
                }

                IsBusy = false;
                itemsToUpdate = null;
                
                GetUserMenu.Execute().Subscribe();
            }
            catch
            {
                IsBusy = false;
                ShowAlertDialog("Der skete en fejl");
                return null;
            }
            
            return null;
        }
        
        /// <summary>
        /// Rows whose Payload is not a MenuUser, such as the info tile with its string payload, go
        /// straight to the base handler. Entry rows toggle the same way as the eye button and then
        /// also reach the base handler.
        /// </summary>
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            var model = listItem.Payload as MenuUser;
            if (model == null)
            {
                base.OnAssociatedListItemSelected(listItem);
                return;
            }
            
            if (!model.Selected)
            {
                InsertUserMenu.Execute(model.Id).Subscribe();
            }
            else
            {
                DeleteUserMenu.Execute(model.Id).Subscribe();
            }
            
            base.OnAssociatedListItemSelected(listItem);
        }
        
        /// <summary>
        /// Builds the header tile with the given text as its Payload. That string Payload is what
        /// lets OnAssociatedListItemSelected tell it apart from entries.
        /// </summary>
        private ListItemModel GetInfoTile(string s)
        {
            return new ListItemModel
            {
                CellIdentifier =  TileIdentifier.InfoBoxTileView.ToString(),
                Payload = s,
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            };
        }
    }
}
