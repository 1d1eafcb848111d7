/*
 * Builds the shortcut menu screen: a slim page header with the local user's profile image, then a
 * list with a main shortcut tile and a grid of favorite shortcuts. What the list holds depends on
 * login state. Logged-in users get their main item and the favorites fetched through MenuAPI,
 * while logged-out users get a fixed default set. The constructor registers the instance in
 * ViewModelProvider under RuntimeID so that tiles and buttons carrying that id can reach it.
 * Editing the main item opens a selectable list interaction whose selection callback updates the
 * server and refills the content; editing favorites opens the toolbox page, going through login
 * first if needed.
 */
using AlreTor.BLL;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewModels.Selectable;
using TALTENEX.Fodbold.BLL.ViewModels.Toolbox;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Timing;
using TileIdentifier = TALTENEX.Fodbold.BLL.TileIdentifier;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class MyFootballMenuViewModel : ViewModelBase
{
    /// <summary>
    /// Public constants; of these, only the all-items title is used in this class, as the title of
    /// the favorites tile.
    /// </summary>
    public const string UserMenuMainItemTileViewInfoText = "Din Supergenvej i den flydende menu er";
    public const string UserMenuMainItemTileTitle = "Min Supergenvej";
    public const string UserMenuAllItemsTileTitle = "Mine genveje";

    /// <summary>
    /// Runs when the header's profile image is tapped; it may be null, which the tap handler
    /// tolerates.
    /// </summary>
    private System.Action _profileImageAction;
    /// <summary>
    /// Kept in a field so the selection callback can call UpdateList on the interaction it belongs
    /// to; each BeginSelectUserMenuMainItem call replaces it.
    /// </summary>
    private SelectableListViewModel.ViewInteraction _selectUserMenuMainItemVI;
    /// <summary>
    /// Full menu list, fetched on first need in GetMenuSelectableItems and reused on later calls;
    /// nothing in this class refreshes it.
    /// </summary>
    private List<Menu> _menuItems;
    private bool _loggedIn;
    private bool _didInteractWithUserMenuMainItemSelectionView;

    /// <summary>
    /// The setter writes the value to CoreSettings before caching it, while the getter only reads
    /// the cached field loaded in the constructor.
    /// </summary>
    public bool DidInteractWithUserMenuMainItemSelectionView
    {
        get => _didInteractWithUserMenuMainItemSelectionView;
        set
        {
            CoreSettings.SetDidInteractWithUserMenuMainItemSelectionView(value);
            _didInteractWithUserMenuMainItemSelectionView = value;
        }
    }

    public MyFootballMenuViewModel(System.Action profileImageAction)
    {
        _profileImageAction = profileImageAction;
        // Login state is taken once at construction, afterwards set to true by a successful
        // login callback and cleared when the content is refilled after the user logged out.
        _loggedIn = AuthorizationUtils.IsUserLoggedIn();
        Subscribe_LocalUserLoggedIn();
        Subscribe_LocalUserLoggedOut();
        // Registration lets tile and button configurations that carry
        // UnderlyingViewModelProviderId = RuntimeID resolve this instance.
        ViewModelProvider.Instance.Set(RuntimeID, this);

        // Writes the field directly rather than through the property, so loading the persisted
        // flag does not write it back to CoreSettings.
        _didInteractWithUserMenuMainItemSelectionView = CoreSettings.GetDidInteractWithUserMenuMainItemSelectionView();
    }

    public override void OnAssociatedViewResume(bool firstResume)
    {
         base.OnAssociatedViewResume(firstResume);
        // The header is built only on the first resume, so the profile image URL is read once from
        // LocalUser at that point and later resumes keep the same header.
        if (firstResume)
        {
            InitPageHeaderItems();
        }
    }

    /// <summary>
    /// Builds two header tiles in order: the slim header with title and circular profile image,
    /// then a white content view header below it.
    /// </summary>
    protected override void InitPageHeaderItems()
    {
        List<TileModel> pageHeaderItems = [];
        SlimPageHeaderConfiguration spHeaderConfiguration = new SlimPageHeaderConfiguration
        {
            Title = TXT.MyFootballShortcuts,
            TitleTextColor = StyleManager.AppColor.White.ColorInfo,
            TitleFontSize = StyleManager.AppFont.H3.Size,
            SpaceBelow = 0,
            Accessories = [
                ListItemAccessoryConfiguration.CircularImageAccessory(
                    imageReference: new AlreTor.BLL.Media.ImageReference(AuthorizationUtils.LocalUser.ProfileImage, 
                        AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, 
                        "ProfileImageDummy"),
                    radius: 2,
                    borderColor: StyleManager.AppColor.White.ColorInfo,
                    onClickAction: _ =>
                    {
                        _profileImageAction?.Invoke();
                    })
            ],
            IsMyFootBallMenu = true
        };
        pageHeaderItems.Add(
            new TileModel
            {
                CellIdentifier = TileIdentifier.SlimPageHeader.ToString(),
                Extras = spHeaderConfiguration
            }
        );
        pageHeaderItems.Add(
            new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo
            }
        );
        PageHeaderItems = pageHeaderItems;
    }

    public override void OnLocalUserLoggedIn(bool success)
    {
        base.OnLocalUserLoggedIn(success);
        // A failed login leaves both the flag and the current content unchanged.
        if (success)
        {
            _loggedIn = true;
            FillContent();
        }
    }

    public void FillContent()
    {
        // The AND can only clear the flag, never set it. For example, if the flag is true and the
        // user has since logged out, it becomes false and the list switches to the default items.
        _loggedIn = _loggedIn && AuthorizationUtils.IsUserLoggedIn();
        FillContent(_loggedIn);
    }

    /// <summary>
    /// Because this is async void, callers return before the list is replaced; FlatListItems is
    /// assigned only after the favorites request has finished.
    /// </summary>
    private async void FillContent(bool loggedIn)
    {
        List<ListItemModel> listItems = new();
        List<SSMenuControlItemModel> favItems = null;

        if (loggedIn)
        {
            List<SSMenuControlItemModel> mainSelectionItems = GetMainSelectionItems();
            // Keeps the expanded or collapsed state of the previous main tile across refills,
            // defaulting to Expanded on the first fill or when no earlier tile has a
            // configuration.
            ListItemModel prevMainItem = ScrollViewListItems?.FirstOrDefault(x => x.CellIdentifier == TileIdentifier.UserMenuMainItemTileView.ToString());
            ExpandableState currentExpandableState = prevMainItem?.TileConfiguration != null
                ? prevMainItem.TileConfiguration.CurrentExpandableState
                : ExpandableState.Expanded;

            listItems.Add(new ListItemModel
            {
                CellIdentifier = TileIdentifier.UserMenuMainItemTileView.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.UserMenuMainItemTileView)
                {
                    ShowVisualClickEffect = false,
                    IgnoreSideMargins = false,
                    TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    CellViewBorder = (
                        color: StyleManager.AppColor.CtaRed.ColorInfo,
                        width: (float)1.UIDimension()
                    ),
                    CurrentExpandableState = currentExpandableState,
                    AutoInitTileModules = false,
                    BottomAnchoredButtonGroupConfiguration = GetEditButtonConfiguration(() =>
                        BeginSelectUserMenuMainItem(), TXT.Edit),
                    UnderlyingViewModelProviderId = RuntimeID
                },
                Payload = mainSelectionItems
            });
            Response<List<MenuUser>> respFavorites = await MenuAPI.GetFavoriteMenuList(AuthorizationUtils.LocalUser.UserID, false);
            // favItems stays null when parsing fails or the list is empty, so a logged-in user
            // then sees the main tile followed by the no-data tile.
            if (respFavorites.Parsed && respFavorites.Data.NotNullAndAny())
            {
                favItems = MenuUtils.GetGridMenuCtaRedOnWhiteItemModels(respFavorites.Data);
            }
        }
        else
        {
            // The default set always has eight items, so logged-out users always get the grid tile
            // rather than the no-data tile.
            favItems = GetDefaultItems();
        }

        if (favItems.NotNullAndAny())
        {
            // Every grid item gets a transparent border and a long-press handler; a long press
            // does nothing unless the item's Data is a Menu.
            favItems?.ForEach(x =>
            {
                x.BorderColor = ColorInfo.Transparent;
                x.ItemLongPressed = (a) =>
                {
                    if (a.Data is Menu menuItem)
                    {
                        // The navigation identifier is derived from 0 and the item's page name,
                        // and the Menu itself is passed along to the assignment.
                        BeginAssignUserShortcut(MenuUtils.GetNavigationIdentifier(0, menuItem.PageName), menuItem);
                    }
                };
            });
            listItems.Add(new ListItemModel
            {
                CellIdentifier = TileIdentifier.UserMenuAllItemsTileView.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.UserMenuAllItemsTileView)
                {
                    ShowVisualClickEffect = false,
                    IgnoreSideMargins = false,
                    TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    AutoInitTileModules = false,
                    BottomAnchoredButtonGroupConfiguration = GetEditButtonConfiguration(() =>
                        BeginEditFavoriteItems(), TXT.Get("add_edit")),
                    UnderlyingViewModelProviderId = RuntimeID
                },
                Payload = favItems,
                Title = UserMenuAllItemsTileTitle
            });
        }
        else
        {
            // Used when favItems is null or empty; its button runs the same BeginEditFavoriteItems
            // path as the grid tile's edit button.
            ListItemModel noDataItem = ListItemModelFactory.NoDataDescription.Item(NoDataIllustration.EmptyTransparent,
                "Ingen genveje er valgt",
                StyleManager.AppColor.White.ColorInfo, new ButtonConfiguration(TXT.Edit, ButtonConfiguration.ColorStyle.BlackGhost,
                    AlreTor.BLL.SizeCategory.Large,
                    BeginEditFavoriteItems));
            listItems.Add(noDataItem);
        }

        // The whole list is built first and assigned once, so a refill replaces all tiles in a
        // single step.
        FlatListItems = listItems;
    }

    /// <summary>
    /// Builds one pencil icon button with the given text inside a transparent horizontal group with
    /// separators on the top edge and middle; a null action is ignored on tap.
    /// </summary>
    ButtonGroupConfiguration GetEditButtonConfiguration(System.Action action, string buttonText)
    {
        var buttonConfiguration = new ButtonConfiguration()
            .SetText(buttonText)
            .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
            .SetIconBundleResource("Pencil_80")
            .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
            .SetUnderlyingViewModelProviderId(RuntimeID)
            .SetButtonAction(_ => action?.Invoke());

        return new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                AlreTor.BLL.Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                buttonConfiguration)
        {
            BackgroundColor = ColorInfo.Transparent,
            SeparatorColor = StyleManager.AppColor.White.ColorInfo,
        };
    }

    /// <summary>
    /// Always returns a one-element list holding the user's main shortcut.
    /// </summary>
    List<SSMenuControlItemModel> GetMainSelectionItems()
    {
        SSMenuControlItemModel GetUserMenuMainItem()
        {
            // Falls back to UserMenuMainFallbackItem when no main item has been chosen.
            Menu mainItem = UserMenuMainItem ?? UserMenuMainFallbackItem;
            // The variable is declared as the base type, so setting AssociatedTitle below requires
            // a cast back to UserMenuMainItemSelectionItemModel.
            SSMenuControlItemModel selectionItem = new UserMenuMainItemSelectionItemModel()
                .SetIcon(new AlreTor.BLL.Media.ImageReference(mainItem.IconName, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo))
                .SetBorderWidth(2)
                .SetIconAlternativeBackgroundColor(StyleManager.AppColor.FloatingMenuMainItemBackground.ColorInfo)
                .SetIconTintColor(StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo)
                .SetBorderColor(StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo)
                .SetItemAlpha(1);

            ((UserMenuMainItemSelectionItemModel)selectionItem).AssociatedTitle = mainItem.Name;

            return selectionItem;
        }

        return
        [
            GetUserMenuMainItem()
        ];
    }

    /// <summary>
    /// Static and not used in this class. It returns four disabled items; three are dimmed to 0.35
    /// alpha, while the ShortcutBox item stays at full alpha.
    /// </summary>
    public static List<SSMenuControlItemModel> GetRootToolboxRetiredMenuItems()
    {
        float disabledAlpha = 0.35f;
        return
        [
            new SSMenuControlItemModel()
                .SetIcon(new AlreTor.BLL.Media.ImageReference("MO_Home_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                .SetBorderWidth(2)
                .SetEnabled(false)
                .SetItemAlpha(disabledAlpha),
            new SSMenuControlItemModel()
                .SetIcon(new AlreTor.BLL.Media.ImageReference("KK_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                .SetBorderWidth(2)
                .SetEnabled(false)
                .SetItemAlpha(disabledAlpha)
                .SetIconAlternativeBackgroundColor(StyleManager.AppColor.FloatingMenuMainItemBackground.ColorInfo)
                .SetIconTintColor(StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo)
                .SetBorderColor(StyleManager.AppColor.FloatingMenuMainItemForeground.ColorInfo),
            new SSMenuControlItemModel()
                .SetIcon(new AlreTor.BLL.Media.ImageReference("ShortcutBox_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                .SetBorderWidth(2)
                .SetEnabled(false)
                .SetItemAlpha(1),
            new SSMenuControlItemModel()
                .SetIcon(new AlreTor.BLL.Media.ImageReference("ic_menu_white_36pt", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                .SetBorderWidth(2)
                .SetEnabled(false)
                .SetItemAlpha(disabledAlpha)
        ];
    }

    /// <summary>
    /// Logged-out defaults: each item wraps a MenuUser with title, icon and page name, and
    /// navigates to its own identifier when tapped.
    /// </summary>
    List<SSMenuControlItemModel> GetDefaultItems()
    {
        SSMenuControlItemModel NewItem(string title, NavigationIdentifier navigation, string iconName,
            string pageName)
        {
            // Each NewItem call captures its own navigation argument, so every click handler keeps
            // its own target.
            var item = MenuUtils.GetGridMenuCtaRedOnWhiteItemModel(new MenuUser
                {
                    Name = title,
                    IconName = iconName,
                    PageName = pageName
                })
                .SetItemClicked(_ => { RequestNavigationIdentifier(navigation); });

            return item;
        }
        return
        [
            NewItem("KampKlar", NavigationIdentifier.HO, "KK_80", "HOPage"),
            NewItem("Favoritter", NavigationIdentifier.FavoritsPage, "MO_Favorite_80", "UserTeamPage"),
            NewItem("Stats", NavigationIdentifier.MyStatistik, "Stats_80", "TeamStatisticsPage"),
            NewItem("Wallet", NavigationIdentifier.Wallet, "Wallet_80", "WalletPage"),
            NewItem("Profil", NavigationIdentifier.ProfilePage, "MO_Person_80", "UserAccountPage"),
            NewItem(TXT.PassportTitle, NavigationIdentifier.PassportPage, "Passport_80", "PassportPage"),
            NewItem("Notifikationer", NavigationIdentifier.Notifications, "Notification_80", "NotificationsPage"),
            NewItem("Beskedindstillinger", NavigationIdentifier.MessageCenterSettings, "MessageSettings_80", "MessageCenterSettings")
        ];
    }

    public async void BeginSelectUserMenuMainItem()
    {
        // If the menu list fetch fails, this is null and the interaction starts with null
        // InitialItems.
        List<SelectableItem> initialItems = await GetMenuSelectableItems();    
    
        _selectUserMenuMainItemVI = new SelectableListViewModel.ViewInteraction
        {
            ViewTitle = "Supergenvej",
            ViewSubtitle = "Vælg din hvide Supergenvej i den flydende menu",
            ViewSubtitleFontSize = 13,
            InitialItems = initialItems,
            OnSelectionChanged = async (isChecked, listItem) =>
            {
                // Two-level unwrap: the list item's payload is the SelectableItem, and that item's
                // payload is the Menu set in GetMenuSelectableItems.
                SelectableItem item = (SelectableItem)listItem.Payload;
                Menu selectedMenuItem = (Menu)item.Payload;
                // The update request runs between Throttle.Initialize(250d) and the awaited
                // Finalize, so the list is updated only after Finalize completes.
                Throttle throttle = Throttle.Initialize(250d);
                DBReturnStatus updateResult = await MenuAPI.UpdateUserMenuMainItem(AuthorizationUtils.LocalUser.UserID, selectedMenuItem.Id);
                await throttle.Finalize();

                // The property pattern also treats a null result as failure.
                if (updateResult is { IsSuccess: true })
                {
                    // Set before the selectables are rebuilt so that IsChecked marks the new
                    // choice, and before FillContent so that the main tile shows it.
                    UserMenuMainItem = selectedMenuItem;
                    _selectUserMenuMainItemVI.UpdateList?.Invoke(DBReturnStatus.FakeSuccess(), await GetMenuSelectableItems(), listItem);
                        FillContent();
                }
                else
                {
                    // On failure the list is rebuilt from the unchanged main item, so the check
                    // mark goes back to the previous choice.
                    _selectUserMenuMainItemVI.UpdateList?.Invoke(DBReturnStatus.FakeFailure(), await GetMenuSelectableItems(), listItem);
                }
            },
            AnalyticsTrackingAppSegment = TrackingAppSegment.None,
            AnalyticsTrackingScreenName = "MyFootballMenu",
            AnalyticsTrackingSubPath = "SuperShortcut"
        };
        StartViewInteraction(_selectUserMenuMainItemVI);
    }

    /// <summary>
    /// Opens the toolbox on its "Items" segment; logged-out users are sent to login first, with the
    /// same request as the continuation.
    /// </summary>
    void BeginEditFavoriteItems()
    {
        void Run()
        {
            RequestPage(new ToolboxViewModel.ToolboxPageRequest()
            {
                SegmentIdentifier = "Items"
            });
        }

        // Relies on the cached _loggedIn flag rather than a fresh AuthorizationUtils check.
        if (!_loggedIn)
        {
            RequestLoginPage(Run);
            return;
        }

        Run();
    }

    async Task<List<SelectableItem>> GetMenuSelectableItems()
    {
        // The cache is filled only on a successful response with data, so a failed fetch returns
        // null and the next call tries again.
        if (_menuItems == null)
        {
            Response<List<Menu>> respMenuItems = await MenuAPI.GetMenuList(AuthorizationUtils.LocalUser.UserID);       
            if (respMenuItems == null)
                return null;
            if (respMenuItems.Data == null)
               return null;       
            _menuItems = respMenuItems.Data;
        }

        List<SelectableItem> selectables = new List<SelectableItem>();

        _menuItems.ForEach(x =>
        {
            selectables.Add(new SelectableItem
            {
                Title = x.Name,
                LeftImage = new AlreTor.BLL.Media.ImageReference(x.IconName, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo),
                LeftImageSize = 28.UIDimension(),
                LeftSideImageShape = AlreTor.BLL.Shape2D.Square,
                IsChecked = x.Id == (UserMenuMainItem ?? UserMenuMainFallbackItem).Id,
                Payload = x
            });
        });

        return selectables;
    }
}
