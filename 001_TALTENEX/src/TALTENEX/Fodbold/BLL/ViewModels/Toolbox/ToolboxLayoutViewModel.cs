/*
 * Loads the user's favourite menu entries and lists them under a centred ghost button labelled for
 * changing the order. UpdateUserMenuChoose pushes the order in MenuItems to MenuAPI, with one call
 * per entry and its index as the position. Nothing in this class reorders MenuItems, so that
 * command resends the order as loaded.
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
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ViewModels.Toolbox
{
    public class ToolboxLayoutViewModel : ViewModelBase
    {

        private List<MenuUser> menuItems;

        public List<MenuUser> MenuItems
        {
            get => menuItems;
            set => this.RaiseAndSetIfChanged(ref menuItems, value);
        }

        /// <summary>
        /// Each read of these expression-bodied properties creates a new command.
        /// </summary>
        public ReactiveCommand<Unit, object> GetUserMenuLayout => ReactiveCommand.CreateFromTask(_ => GetUserMenuLayoutImpl());

        public ReactiveCommand<Unit, object> UpdateUserMenuChoose  => ReactiveCommand.CreateFromTask(_ => UpdateUserMenuChooseImpl());
        
        public ToolboxLayoutViewModel()
        {
        }

        /// <summary>
        /// Nothing changes when the response is not parsed, and an exception shows an alert. The
        /// result is null on every path.
        /// </summary>
        private async Task<object> GetUserMenuLayoutImpl()
        {
            try
            {
                var dataResponse =  await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, false);

                if (dataResponse.Parsed)
                {
                    MenuItems = dataResponse.Data;
                    
                    if (MenuItems.NullOrEmpty())
                    {
                        FlatListItems = ListItemModelFactory.NoDataDescription.List("Du har endnu ikke tilføjet nogle menu punkter");
                        return null;
                    }

                    // This local shadows the menuItems field for the rest of the method, so here
                    // it holds the wrapped list models, while the entries are reached through
                    // MenuItems.
                    var menuItems = ListItemModelFactory.Wrap(MenuItems, TileIdentifier.ListItem);
                    menuItems.ForEach(x =>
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

                    // The edit button takes row 0, which puts each entry one row below its
                    // MenuItems index.
                    var finalList = new List<ListItemModel>() { GetEditButton( ) };
                    finalList.AddRange(menuItems);
                    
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
        /// Entry i is sent at position i, one call at a time, so three entries go out as 0, 1, 2.
        /// The first exception ends the loop, and earlier positions have already been sent by then.
        /// A null MenuItems fails on Count and lands in the catch.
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

                // IsBusy is cleared on success here and on failure in the catch below.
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


        /// <summary>
        /// Builds the top tile: a large, centred BlackGhost button on a transparent background with
        /// only a 20-unit bottom margin and no click effect. It is grouped as the top cell and
        /// carries this view model's RuntimeID.
        /// </summary>
        private ListItemModel GetEditButton()
        {
            return new ListItemModel
            {
                CellIdentifier = TileIdentifier.SimpleButton.ToString(),
                TileConfiguration = new SimpleButtonTileConfiguration(TileIdentifier.SimpleButton)
                {
                    ShowVisualClickEffect = false,
                    CellGroupStyle = CellGroupStyle.Top,
                    TileBackgroundColor = ColorInfo.Transparent,
                    UnderlyingViewModelProviderId = RuntimeID,
                    ButtonConfiguration = new ButtonConfiguration()
                                               .SetText("Ret rækkefølge")
                                               .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                                               .SetSize(SizeCategory.Large)
                                               .SetAlignment(Alignment.Center)
                                               .SetTopMargin(0)
                                               .SetRightMargin(0)
                                               .SetBottomMargin(20)
                                               .SetLeftMargin(0)
                }
            };
        }

    }
}
