/*
 * Lets the signed-in user pick which menu functions appear as shortcuts. GetUserMenuChoose fetches
 * the user's menu list, keeps it in MenuItems and rebuilds FlatListItems as an info tile followed
 * by one row per item. Each row has an eye button that reflects the item's Selected flag. Tapping
 * that button, selecting a row or swiping a row away calls the insert or delete API for that item,
 * and a successful call re-runs the fetch so the rows redraw from server state. A fetch whose
 * response is not parsed leaves the current rows as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels.Toolbox
{
    public class ToolboxChooseItemsViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for MenuItems, replaced as a whole on each parsed fetch.
        /// </summary>
        private List<MenuUser> menuItems;

        /// <summary>
        /// Number of selected items plus one, sent with every insert: three selected items give 4.
        /// With no list loaded, or an empty one, it is 0, not 1.
        /// </summary>
        private int SelectedMenuItemsCount
        {
            get
            {
                if (menuItems.NullOrEmpty())
                {
                    return 0;
                }

                return menuItems.Where(x => x.Selected).ToList().Count() + 1;
            }
        }

        public List<MenuUser> MenuItems
        {
            get => menuItems;
            set => this.RaiseAndSetIfChanged(ref menuItems, value);
        }

        #region API COMMANDS

        /// <summary>
        /// Each read builds a new command instance, and the cancellation token is ignored.
        /// </summary>
        public ReactiveCommand<Unit, object> GetUserMenuChoose
        {
            get
            {
                return ReactiveCommand.CreateFromTask((CancellationToken _) => GetUserMenuChooseImpl());
            }
        }

        /// <summary>
        /// Takes the id of the menu item to add; the implementation returns null on every path.
        /// </summary>
        public ReactiveCommand<int, object> InsertUserMenuChoose
        {
            get
            {
                return ReactiveCommand.CreateFromTask<int, object>(x => InsertUserMenuChooseImpl(x));
            }
        }

        /// <summary>
        /// Takes the id of the menu item to remove; the implementation returns null on every path,
        /// so the DBReturnStatus output is null.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> DeleteUserMenuChoose
        {
            get
            {
                return ReactiveCommand.CreateFromTask<int, DBReturnStatus>(x => DeleteUserMenuChooseImpl(x));
            }
        }

        #endregion

        public ToolboxChooseItemsViewModel()
        {
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }

        #region API IMPLEMENTATIONS

        private async Task<object> GetUserMenuChooseImpl()
        {
            try
            {
                // The response's Parsed flag decides whether anything on screen changes.
                var res = await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, true);
                if (res.Parsed)
                {
                    MenuItems = res.Data;
                    // An empty list shows a no-data row with a fixed message instead of the info
                    // tile and menu rows.
                    if (MenuItems.NullOrEmpty())
                    {
                        FlatListItems = ListItemModelFactory.NoDataDescription.List("Der skete en fejl");
                        return null;
                    }
                    var list = ListItemModelFactory.Wrap(MenuItems, TileIdentifier.ListItem);
                    list.ForEach(x =>
                    {
                        // Each row's Data holds its MenuUser; capturing it here ties the button
                        // below to that item's id and Selected state as they were at this fetch.
                        var item = (MenuUser) x.Data;
                        x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            UnderlyingViewModelProviderId = RuntimeID
                        };
                        x.Title = item.Name;
                        // One image button: an eye icon tinted black when the item is selected, a
                        // blocked-eye icon in light gray when not. Tapping it toggles, inserting
                        // an unselected item and deleting a selected one.
                        x.RightAccessories =
                        [
                            ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference(
                                    item.Selected ? "ic_eye_white_24pt" : "ic_blocked_eye_mof_36pt",
                                    ImageReference.ReferenceType.EmbeddedResource,
                                    item.Selected
                                        ? StyleManager.AppColor.FootballBlack.ColorInfo
                                        : StyleManager.AppColor.LightGray.ColorInfo),
                                IndexPath =>
                                {
                                    if (!item.Selected)
                                    {
                                        InsertUserMenuChoose.Execute(item.Id).Subscribe();
                                    }
                                    else
                                    {
                                        DeleteUserMenuChoose.Execute(item.Id).Subscribe();
                                    }
                                }
                            )
                        ];
                    });
                    // The info tile goes first, so menu rows start at index 1 of FlatListItems.
                    var result = new List<ListItemModel>()
                    {
                        GetInfoTile("Her kan du vælge de funktioner, du ønsker som Genveje.")
                    };
                    result.AddRange(list);
                    FlatListItems = result;
                }
                    
                return null;
            }
            catch (Exception e)
            {
            }

            return null;
        }

        private async Task<object> InsertUserMenuChooseImpl(int menuId)
        {
            try
            {
                // The position argument is SelectedMenuItemsCount, computed from MenuItems before
                // this insert; with two items selected it is 3.
                var res = await MenuAPI.InsertUserMenu(AuthorizationUtils.LocalUser.UserID,menuId,SelectedMenuItemsCount);
                if (res.Parsed)
                {
                    // Refetch so the Selected flags and eye icons match the server after the
                    // change.
                    GetUserMenuChoose.Execute().Subscribe();
                }
                else
                {
                    ShowToast("Der skete en fejl");
                }
            }
            catch (Exception e)
            {
            }

            return null;
        }

        private async Task<DBReturnStatus> DeleteUserMenuChooseImpl(int menuId)
        {
            try
            {
                // Unlike insert, failures here, including thrown exceptions, show an alert dialog
                // rather than a toast.
                var res = await MenuAPI.DeleteUserMenu(AuthorizationUtils.LocalUser.UserID, menuId);
                if (res.Parsed)
                {
                    GetUserMenuChoose.Execute().Subscribe();
                }
                else
                {
                    ShowAlertDialog("Der skete en fejl");
                }
            }
            catch (Exception e)
            {
                ShowAlertDialog("Der skete en fejl");
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Builds the explanatory row shown above the menu rows; its text travels as the Payload.
        /// </summary>
        private ListItemModel GetInfoTile(string s)
        {
            var listItem = new ListItemModel
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Payload = s,
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            };
            return listItem;
        }
        /// <summary>
        /// Swipe deletion awaits the delete implementation directly; the list refreshes only when
        /// the API response parses.
        /// </summary>
        public override async void OnAssociatedListRowDelete(ListItemModel Item, IndexPath indexPath, Action<IndexPath> OnSuccess, Action OnFailure)
        {
            var menuUser = Item.Data as MenuUser;
            if (menuUser != null)
            {
                await DeleteUserMenuChooseImpl(menuUser.Id);
            }
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            // Rows whose Payload is not a MenuUser, such as the info tile whose Payload is a
            // string, get only the base handling.
            var item = listItem.Payload as MenuUser;
            if (item == null)
            {
                base.OnAssociatedListItemSelected(listItem);
                return;
            }

            // Same toggle as the eye button: insert when unselected, delete when selected. The
            // base handler runs afterwards in both cases.
            if (!item.Selected)
            {
                InsertUserMenuChoose.Execute(item.Id).Subscribe();
            }
            else
            {
                DeleteUserMenuChoose.Execute(item.Id).Subscribe();
            }

            base.OnAssociatedListItemSelected(listItem);
        }
    }
}
