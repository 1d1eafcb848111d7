/*
 * A view model for a club office menu screen. On view start it loads the clubs the local user can
 * access and picks the active one, then builds a page header with that club's logo and name. On
 * later resumes it fetches that club's menu entries and turns each into a tile that opens a page
 * chosen by its PageName. When the user has more than one club, a header button opens a picker;
 * choosing another club stores the choice on the server and rebuilds the menu. Most steps read
 * SelectedClubAccess, so the club list must load before the header or menu is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using static System.AppPageManager;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Timing;
using System.Reactive.Linq;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeMenuViewModel : ViewModelBase
    {
        #region Private backing fields

        private ClubAccessModel _selectedClubAccess;
        private List<ClubAccessModel> _clubAccessList;
        private List<Menu> _menuList;

        #endregion Private backing fields

        #region Fields

        /// <summary>
        /// When true, GetListMenuImpl shows the busy indicator and passes 0 to Throttle.Initialize;
        /// after the first menu load it is false, and later loads pass 1000 instead.
        /// </summary>
        private bool _isFirstLoad = true;

        #endregion Fields

        #region Constructor

        public KlubOfficeMenuViewModel()
        {
            // Marks this screen's analytics events with the KO segment.
            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        #endregion Constructor

        #region Properties

        public ClubAccessModel SelectedClubAccess
        {
            get => _selectedClubAccess;
            set => this.RaiseAndSetIfChanged(ref _selectedClubAccess, value);
        }

        public List<ClubAccessModel> ClubAccessList
        {
            get => _clubAccessList;
            set => this.RaiseAndSetIfChanged(ref _clubAccessList, value);
        }

        public List<Menu> MenuList
        {
            get => _menuList;
            set => this.RaiseAndSetIfChanged(ref _menuList, value);
        }

        #endregion Properties

        #region Actions

        /// <summary>
        /// Because these are expression-bodied properties, each read creates a new ReactiveCommand;
        /// callers read one and await its Execute() result straight away.
        /// </summary>
        public ReactiveCommand<Unit, List<ClubAccessModel>> GetListClubAccess => ReactiveCommand.CreateFromTask(
            execute: _ => GetListClubAccessImpl()
        );

        public ReactiveCommand<Unit, DBReturnStatus> UpdateClubAccessSelected => ReactiveCommand.CreateFromTask(
            execute: _ => UpdateClubAccessSelectedImpl()
        );

        public ReactiveCommand<Unit, List<Menu>> GetListMenu => ReactiveCommand.CreateFromTask(
            execute: _ => GetListMenuImpl()
        );
        #endregion Actions
        
        #region Methods

        private async Task<List<ClubAccessModel>> GetListClubAccessImpl()
        {
            IsBusy = true;
            try
            {
                // Club accesses are requested for the logged-in user's ID.
                List<ClubAccessModel> response = await ServiceAPI.KlubOffice.GetListClubAccess(AuthorizationUtils.LocalUser.UserID);
                IsBusy = false;

                if (response != null)
                {
                    ClubAccessList = response;

                    if (ClubAccessList.NotNullAndAny())
                    {
                        var firstSelected = ClubAccessList.FirstOrDefault(x => x.IsSelected);
                        // Prefers the first entry flagged IsSelected, else the first entry: [A,
                        // B(selected)] gives B, and [A, B] with none flagged gives A. Assigning
                        // the backing field raises no change notification for SelectedClubAccess.
                        _selectedClubAccess = firstSelected ?? ClubAccessList[0];
                    }
                }

                IsBusy = false;
                return response;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                SSLogger.Log(ex.Message);
                // On any exception the error message is logged and null is returned, and
                // ClubAccessList keeps its earlier value.
                return null;
            }
        }

        /// <summary>
        /// Saves the current SelectedClubAccess as the user's selected club on the server. If
        /// SelectedClubAccess is null, the exception thrown is caught below, an alert is shown and
        /// null is returned.
        /// </summary>
        private async Task<DBReturnStatus> UpdateClubAccessSelectedImpl()
        {
            try
            {
                var response = await ServiceAPI.KlubOffice.UpdateClubAccessSelected(
                                       AuthorizationUtils.LocalUser.UserID,
                                       SelectedClubAccess.SystemAccountId);

                if (response == null)
                {
                    ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                    // A null reply is turned into a DBReturnStatus, so callers get a status object
                    // rather than null on this path.
                    return DBReturnStatus.FromNullResponse();
                }

                if (!response.IsSuccess)
                {
                    // A failed status shows the server's own message but is still returned to the
                    // caller.
                    ShowAlertDialog(response.MessageText, TXT.Error, TXT.Close);
                }

                return response;
            }
            catch
            {
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return null;
            }
        }

        /// <summary>
        /// There is no try/catch here, and SelectedClubAccess must be non-null; InitForm checks
        /// that before running this command.
        /// </summary>
        private async Task<List<Menu>> GetListMenuImpl()
        {
            if (_isFirstLoad)
            {
                IsBusy = true;
            }

            Throttle throttle = Throttle.Initialize(_isFirstLoad ? 0 : 1000);
            List<Menu> response = await ServiceAPI.KlubOffice.GetListMenu(
                AuthorizationUtils.LocalUser.UserID,
                SelectedClubAccess.ClubId);
            await throttle.Finalize();

            IsBusy = false;

            // A null reply leaves the earlier MenuList in place, so InitForm would then render the
            // menus it already had.
            if (response != null)
            {
                MenuList = response;
            }

            _isFirstLoad = false;
            return response;
        }

        /// <summary>
        /// Builds the header tiles from the club that is selected at the time of the call. Because
        /// it returns early once PageHeaderItems is set, this method does not rebuild the header
        /// after a later club change.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
            {
                return;
            }

            var items = new List<TileModel>();

            // With no club selected, the logo URL and title fall back to empty strings, and the
            // "ClubLogoDummy" placeholder is named for the image.
            var pageHeaderConfig = new PersonPageHeaderConfiguration
            {
                ImageUrl = SelectedClubAccess?.ClubLogoUrl ?? "",
                Title = SelectedClubAccess?.ClubName ?? "",
                Summary = TXT.KlubOfficeTitle + "\n" + TXT.KlubOfficeSubtitle,
                PlaceholderImageResource = "ClubLogoDummy"
            };

            var pageHeader = new TileModel
            {
                CellIdentifier = TileIdentifier.PersonPageHeader.ToString(),
                Extras = pageHeaderConfig
            };

            items.Add(pageHeader);

            var pageTop = new TileModel
            {
                CellIdentifier =TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.White.ColorInfo
            };
            items.Add(pageTop);

            // The switch-club button is added only when there are at least two clubs: one club
            // gives no button, two or more give it. NotNullAndAny also covers a null list.
            if (ClubAccessList.NotNullAndAny() && ClubAccessList.Count > 1)
            {
                pageHeaderConfig.ChildControlConfigurations.Add(new ButtonGroupConfiguration(
                    buttonType: ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    orientation: Orientation.Horizontal,
                    separators: ButtonGroupConfiguration.Separator.All,
                    buttonConfigurations: new ButtonConfiguration[]
                    {
                        new ButtonConfiguration()
                            .SetText("Skift klub")
                            .SetIdentifier("btn_1")
                            .SetIconBundleResource("Club_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetAction(PickClub)
                    }));
            }

            this.PageHeaderItems = items;
        }

        /// <summary>
        /// The club list is awaited first so that InitPageHeaderItems sees the selected club and
        /// the club count. Being async void, any exception here is not returned to a caller.
        /// </summary>
        public override async void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            await GetListClubAccess.Execute();
            InitPageHeaderItems();
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            // The form is built only on resumes after the first one; the first resume leaves
            // FlatListItems untouched here.
            if (!firstResume)
            {
                InitForm();
            }
        }

        /// <summary>
        /// Produces one of three lists: a no-access notice when no club is selected, a no-rights
        /// notice when the menu is null or empty, or one tile group holding every menu entry.
        /// </summary>
        public async void InitForm()
        {
            if (SelectedClubAccess == null)
            {
                FlatListItems = ListItemModelFactory.NoDataDescription.List(
                    description: "Det ser ikke ud til at du har rettighed til KlubOffice fra nogen klubber.",
                    backgroundColor: StyleManager.AppColor.White.ColorInfo);
                return;
            }

            await GetListMenu.Execute();
            // This also catches a failed first fetch, where MenuList is still null.
            if (MenuList.NullOrEmpty())
            {
                FlatListItems = ListItemModelFactory.NoDataDescription.List(
                    description: "Du har ikke rettighed til nogen områder i klubben.",
                    backgroundColor: StyleManager.AppColor.White.ColorInfo);
                return;
            }

            var items = new List<SSMenuControlItemModel>();
            MenuList?.ForEach(x =>
            {
                // Each menu entry becomes a rounded tile that carries the Menu object as its data.
                // The badge is shown only for a positive count: 3 shows "3", while 0 or null shows
                // no badge.
                var menuItem = MenuUtils.ItemTemplate.RoundedSquare.CtaRedOnWhiteItem()
                    .SetIcon(new ImageReference(x.IconName, ImageReference.ReferenceType.EmbeddedResource, "MO_DummyIcon_80"))
                    .SetBorderWidth(0)
                    .SetData(x)
                    .SetTitle(x.Name)
                    .SetBadgeValue(x.BadgeCount.HasPositiveValue() ? x.BadgeCount.Value.ToString() : null)
                    .SetBadgeHorizontalAdjustment(15.UIDimension())
                    .SetItemClicked(menu =>
                    {
                        // Maps the server's PageName to a local page and passes the current club
                        // along with the entry's DisplayName as the subtitle. Using the field or
                        // the property gives the same club, since the getter returns the field. An
                        // unknown PageName makes the tap do nothing.
                        switch (x.PageName)
                        {
                            case "PersonClubAssignmentRequestPage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficeClubAssignmentListPage", SelectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "RequestsFromOpponentPage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficeMatchMovementRequestListPage", SelectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "NewMembersPage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficeNewMemberRequestListPage", _selectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "PlayerCertificatePage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficePlayerCertificateRequestListPage", _selectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "AdditionalPermissionPage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficePlayerCertificateAdditionalPermissionListPage", _selectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "PracticeMatchRequestPage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficePracticeMatchRequestListPage", SelectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "MemberResignPage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficeResignMemberRequestListPage", _selectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            case "TeamPersonInvitePage":
                                RequestPage(new PageRequest<ClubAccessModel>("KlubOfficeTeamAssignmentListPage", SelectedClubAccess){
                                    PageSubtitle = x.DisplayName}); break;
                            default:
                                break;
                        };
                    });
                items.Add(menuItem);
            });

            // All menu tiles go into the Payload of a single list item. RuntimeID ties that tile
            // to this view model instance.
            var collection = new List<ListItemModel>()
            {
                new ListItemModel
                {
                    CellIdentifier = TileIdentifier.IconMenuListItem.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.IconMenuListItem)
                    {
                        ShowVisualClickEffect = false,
                        IgnoreSideMargins = false,
                        TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                        TitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                        AutoInitTileModules = false,
                        UnderlyingViewModelProviderId = RuntimeID
                    },
                    Payload = items,
                    Title = "Anmodninger",
                },
            };

            FlatListItems = collection;
        }

        /// <summary>
        /// Builds a picker sheet with one row per accessible club, showing its remote logo and
        /// keeping the ClubAccessModel as the row's payload.
        /// </summary>
        private void PickClub()
        {
            var items = new List<PickerSheetListItemModel>();
            ClubAccessList?.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.ClubName,
                    LeftSideImage = new ImageReference(x.ClubLogoUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                    LeftIconAlpha = 1.0f,
                    Payload = x,
                    ItemSelected = new Action<object>(a =>
                    {
                        try
                        {
                            // A payload of the wrong type makes the cast throw, which the catch
                            // turns into an alert.
                            PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                            HandleClubPicked((ClubAccessModel)item.Payload);
                        }
                        catch
                        {
                            ShowAlertDialog("Der skete desværre en fejl ved skiftet.");
                        }
                    }),
                });
            });

            RequestPickerSheet(
                title: TXT.Get("pick", "club"),
                items: items.ToArray(),
                initiallySelectedIndex: Array.FindIndex(ClubAccessList.ToArray(), x => x.ClubId == SelectedClubAccess?.ClubId).Clamp(-1, int.MaxValue));
        }

        /// <summary>
        /// Equality here is by reference, so picking the already-selected object does nothing.
        /// Otherwise the club is set, saved on the server, and the menu is rebuilt and reloaded.
        /// </summary>
        private async void HandleClubPicked(ClubAccessModel clubAccess)
        {
            if (clubAccess == SelectedClubAccess)
            {
                return;
            }

            SelectedClubAccess = clubAccess;
            await UpdateClubAccessSelected.Execute();
            // InitForm runs whatever status the update returns, including null.
            InitForm();
            RequestListReload();
        }

        #endregion Methods
    }
}
