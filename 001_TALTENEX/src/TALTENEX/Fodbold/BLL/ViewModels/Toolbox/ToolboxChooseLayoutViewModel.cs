/*
 * Loads the user's favourite menu entries into MenuItems and shows them as a flat list headed by
 * an info tile, then lets rows be dragged to reorder them. A row move changes MenuItems in place
 * and then pushes the whole order to MenuAPI, with one UpdateUserMenu call per entry and its list
 * index as the position. When entries exist, row 0 holds the info tile, so list rows are one ahead
 * of MenuItems indexes and row 0 cannot be moved.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.BLL.ViewModels.Toolbox
{
    public class ToolboxChooseLayoutViewModel : ViewModelBase
    {
        private List<MenuUser> menuItems;

        public List<MenuUser> MenuItems
        {
            get => menuItems;
            set => this.RaiseAndSetIfChanged(ref menuItems, value);
        }

        /// <summary>
        /// The property is expression-bodied, so each read builds a new command; callers execute
        /// the instance they read.
        /// </summary>
        public ReactiveCommand<Unit, object> GetUserMenuLayout => ReactiveCommand.CreateFromTask(_ => GetUserMenuLayoutImpl());

        public ReactiveCommand<Unit, object> UpdateUserMenuChoose  => ReactiveCommand.CreateFromTask(_ => UpdateUserMenuChooseImpl());

        public ToolboxChooseLayoutViewModel()
        {
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }
        
        /// <summary>
        /// FlatListItems stays untouched when the response is not parsed, and any exception shows
        /// an alert. The result is null on every path.
        /// </summary>
        private async Task<object> GetUserMenuLayoutImpl()
        {
            try
            {
                var dataResponse =  await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, false);

                if (dataResponse.Parsed)
                {
                    MenuItems = dataResponse.Data;
                    
                    // A null or empty result replaces the list with a no-data row and returns
                    // before any tile is built.
                    if (MenuItems.NullOrEmpty())
                    {
                        FlatListItems = ListItemModelFactory.NoDataDescription.List("Du har endnu ikke tilføjet nogle menu punkter");
                        return null;
                    }

                    var favoriteListItems = ListItemModelFactory.Wrap(MenuItems, TileIdentifier.ListItem);
                    favoriteListItems.ForEach(x =>
                    {
                        var model = (MenuUser) x.Data;

                        x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                                { 
                                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                    UnderlyingViewModelProviderId = RuntimeID,
                                    ShowVisualClickEffect = false
                                };

                        x.Title = model.Name;
                    });
                    
                     // The info tile goes ahead of the wrapped entries, which puts each entry one
                     // row below its MenuItems index.
                     var finalList = new List<ListItemModel>() { GetInfoTile("Her kan du vælge rækkefølgen på de funktioner, du har i dine personlige genveje.") };
                     finalList.AddRange(favoriteListItems);
                     
                     FlatListItems = finalList;
                }
            }
            catch
            {
                ShowAlertDialog("Der skete en fejl");
                return null;
            }
            
            return null;
        }


        /// <summary>
        /// Positions are sent one at a time: entry i gets position i, so three entries go out as 0,
        /// 1, 2. An exception ends the loop, so earlier entries keep their new positions and later
        /// ones are not sent. The catch then clears IsBusy and shows an alert.
        /// </summary>
        private async Task<object> UpdateUserMenuChooseImpl()
        {
            try
            {
                IsBusy = true;
                
                for (var i = 0; i < menuItems.Count; i++)
                {
                   await MenuAPI.UpdateUserMenu(AuthorizationUtils.LocalUser.UserID, menuItems[i].Id, i);
                }

                IsBusy = false;
            }
            catch
            {
                IsBusy = false;
                ShowAlertDialog("Der skete en fejl");
                return null;
            }
            
            return null;
        }

        
        private ListItemModel GetInfoTile(string s)
        {
            return new ListItemModel
            {
                CellIdentifier =  TileIdentifier.InfoBoxTileView.ToString(),
                Payload = s,
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            };
        }

        /// <summary>
        /// Finds the entry that is the same object as the moved row's Payload, moves it, and then
        /// saves the full order. Drop row To.Row maps to index To.Row - 1 because of the info tile:
        /// dropping on row 3 inserts at index 2, and row 0 is clamped to index 0. If no entry
        /// matches, MenuItems is unchanged, but the order is still sent.
        /// </summary>
        public override async void OnAssociatedListRowMoved(ListItemModel Item, IndexPath From, IndexPath To, System.Action OnSuccess, System.Action OnFailure)
        {
            MenuUser team = null;
            
            MenuItems.ForEach(x =>
            {
                if ((object) x == Item.Payload)
                    team = x;
            });

            if (team != null)
            {
                MenuItems.Remove(team);
                MenuItems.Insert(System.Math.Max(To.Row - 1, 0), team);
            }
            
            await UpdateUserMenuChooseImpl();
        }

        /// <summary>
        /// Keeps the header tile at row 0 fixed; every later row can be dragged.
        /// </summary>
        public override bool? OnAssociatedListCanMoveRow(IndexPath indexPath)
        {
            return indexPath.Row > 0;
        }
    }
}
