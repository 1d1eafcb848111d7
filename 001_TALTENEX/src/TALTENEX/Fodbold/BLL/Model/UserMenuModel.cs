/*
 * Supplies the default set of navigation menu entries and holds the current menu list in a form
 * that notifies bound views when it changes. GetBaseItems builds a new list of fixed entries, each
 * with a page name and an icon key. The small classes at the end carry extra data for menu items
 * and for grouped tiles.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.BLL.Model
{
    public class UserMenuModel : ReactiveObject
    {
        private List<UserMenuDTO> items;

        public List<UserMenuDTO> Items
        {
            get { return items; }
            // RaiseAndSetIfChanged notifies only when a different list instance is assigned.
            // Adding to or removing from the existing list raises no notification.
            set { this.RaiseAndSetIfChanged(ref items, value); }
        }

        /// <summary>
        /// Builds a fresh list on every call, so callers may change it freely. Entry order in the
        /// list does not follow Id (1, 4, 3, 2, 5, 6, 7), so neither the position nor Id - 1 can
        /// stand in for the other.
        /// </summary>
        public static List<UserMenuDTO> GetBaseItems()
        {
            return new List<UserMenuDTO>
            {
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 1,
                        Name = "Turneringer",
                        PageName = "SearchPage",
                        IconUrl = "SearchIcon"
                    }
                },
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 4,
                        Name = "KampKlar",
                        PageName = "HOPage",
                        IconUrl = "HOIcon"
                    }
                },
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 3,
                        Name = "Genveje",
                        PageName = "ToolBoxPage",
                        IconUrl = "ToolBoxIcon"
                    }
                },
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 2,
                        Name = "Nyheder",
                        PageName = "NewsPage",
                        IconUrl = "NewsIcon"
                    }
                },
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 5,
                        Name = "Landshold",
                        PageName = "NTeamSearchPage",
                        IconUrl = "NTeamSearchIcon"
                    }
                },
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 6,
                        Name = "Mine hold",
                        PageName = "UserTeamPage",
                        IconUrl = "UserTeamIcon"
                    }
                },
                new UserMenuDTO()
                {
                    Menu = new MenuDTO()
                    {
                        Id = 7,
                        Name = "Indstillinger",
                        PageName = "SettingsPage",
                        IconUrl = "SettingsIcon"
                    }
                }
            };
        }
    }

    /// <summary>
    /// Adds a title to the base menu item so that a selected item can carry its associated heading.
    /// </summary>
    public class UserMenuMainItemSelectionItemModel : SSMenuControlItemModel
    {
        public string AssociatedTitle { get; set; }
    }

    /// <summary>
    /// Pairs a heading with its tiles. ChildTiles stays null until it is set.
    /// </summary>
    public class TileGroupModel
    {
        public string GroupTitle {get;set;}
        public TileModel[] ChildTiles {get;set;}
    }
}
