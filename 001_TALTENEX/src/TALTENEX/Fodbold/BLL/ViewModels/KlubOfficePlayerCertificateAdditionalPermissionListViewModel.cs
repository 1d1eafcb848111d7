/*
 * Shows a club's player-certificate additional permission requests, filtered by one request
 * status. On view start it closes the view if no club access was given; otherwise it builds the
 * page header from that access data. Pressing the filter's apply button calls LoadList, which
 * fetches and caches the statuses on first use, preselects the first one, fetches the club's
 * requests for the selected status and turns each into a list row. Two status fields are kept: the
 * one picked in the dropdown and the one the shown list was loaded with. Opening a row's detail
 * page depends on the loaded status, not on the dropdown.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficePlayerCertificateAdditionalPermissionListViewModel : KlubOfficeListViewModelBase
    {
        #region Fields
        /// <summary>
        /// Given by the constructor; its logo and name fill the header and its FodaClubId scopes
        /// the request fetch.
        /// </summary>
        private ClubAccessModel _clubAccess;

        /// <summary>
        /// Fetched once and cached by GetRequestStatuses, and also the source of the dropdown's
        /// picker items.
        /// </summary>
        private List<RequestStatusModel> _availableRequestStatuses = null;
        /// <summary>
        /// What the dropdown currently shows; it changes on pick or reset without reloading the
        /// list.
        /// </summary>
        private RequestStatusModel _selectedRequestStatus = null;
        /// <summary>
        /// Copied from the selected status at each load, so it differs from the selected status
        /// whenever the user picks but has not applied.
        /// </summary>
        private RequestStatusModel _appliedRequestStatus = null;

        /// <summary>
        /// Null until the first load; a failed load replaces it with an empty list.
        /// </summary>
        private List<PlayerCertificateAdditionalPermissionModel> _playerCertificateAdditionalPermissionList = null;
        #endregion Fields

        #region Constructor
        public KlubOfficePlayerCertificateAdditionalPermissionListViewModel(ClubAccessModel clubAccess)
        {
            _clubAccess = clubAccess;

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }
        #endregion Constructor

        #region Lifecycle
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // The header and the fetch both read the club access, so the view closes here before
            // either can run.
            if (_clubAccess == null)
            {
                RequestCloseView();

                return;
            }

            InitPageHeaderItems();
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // A row whose payload is not a permission model gets only the base handling.
            var payload = listItem.Payload as PlayerCertificateAdditionalPermissionModel;

            if (payload != null)
            {
                // The check uses the status the list was last loaded with rather than the item's own
                // status, because the list holds only requests fetched for that status. Ids 3 and
                // 4 match the "already rejected" and "already approved" alerts, and those requests
                // are not opened.
                if(_appliedRequestStatus?.Id == 3)
                {
                    ShowAlertDialog("Anmodningen er allerede afvist", TXT.Info, TXT.Ok);
                    return;
                }
                if (_appliedRequestStatus?.Id == 4)
                {
                    ShowAlertDialog("Anmodningen er allerede godkendt", TXT.Info, TXT.Ok);
                    return;
                }
                RequestPage(new KlubOfficePlayerCertificateAdditionalPermissionPageRequest(payload, _clubAccess));
            }
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Reloads when the view comes back, for example after the detail page, so the rows
            // show the latest statuses; the first resume does not load here.
            if (!firstResume)
            {
                LoadList();
            }
        }
        #endregion Lifecycle

        protected override void InitPageHeaderItems()
        {
            // The header is built once; later calls keep the existing items.
            if (PageHeaderItems != null)
                return;

            var items = new List<TileModel>()
            {
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = new PersonPageHeaderConfiguration()
                    {
                        ImageUrl = _clubAccess.ClubLogoUrl,
                        Title = _clubAccess.ClubName,
                        Summary = base.ViewSubtitle,
                        PlaceholderImageResource = "ClubLogoDummy",
                    }
                },

                // Content header spacer
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                },
            };

            this.PageHeaderItems = items;
        }
        public FormListItemTileConfiguration GetListFilterControlConfiguration()
        {
            // The "requestStatus" key must match the one HandleRequestStatusPicked uses, or the
            // dropdown label will not update.
            var statusDropdown = this.CreateDropdownButtonConfiguration("requestStatus",
                TXT.Get("status"),
                TXT.NotChosen,
                action: PickRequestStatus);

            // Reset only changes the selection and label; the list is reloaded only by the submit
            // button, which calls LoadList.
            var resetAndApplyBtnGroup = this.CreateButtonGroup(
                resetAction: ResetForm,
                submitAction: LoadList,
                resetButtonText: "Nulstil",
                submitButtonText: "Anvend");

            return this.CreateListFilterControlConfiguration(statusDropdown, resetAndApplyBtnGroup);
        }
        private void ResetForm()
        {
            // Falls back to the first status, the same default GetRequestStatuses picks; with no
            // statuses loaded it selects null and the label shows the not-chosen text.
            HandleRequestStatusPicked(_availableRequestStatuses?.FirstOrDefault());
        }

        /// <summary>
        /// Being async void, callers cannot await it. Without a logged-in user ID above zero
        /// nothing is fetched, and BuildList shows whatever list is held, which is null before the
        /// first load.
        /// </summary>
        public async void LoadList()
        {
            if (AuthorizationUtils.LocalUser.UserID > 0)
                await GetPlayerCertificateAdditionalPermissionListImpl();

            BuildList();
        }

        private void BuildList()
        {
            var listItems = new List<ListItemModel>();

            // Rows come first when the list has items; otherwise a failed load shows the failure
            // message and an empty result shows the no-requests text.
            if (_playerCertificateAdditionalPermissionList.NotNullAndAny())
            {
                _playerCertificateAdditionalPermissionList.ForEach(item =>
                {
                    var tileConfig = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = true,
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        LeftSideImageShape = Shape2D.Circle,
                        LeftSideImageLeftMargin = 15,
                        LabelLeftSideMargin = 0,
                        LeftSideImage = new AlreTor.BLL.Media.ImageReference(item.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                        LeftSideImageInspectionEnabled = true,
                        LeftSideImageInspectionTitle = item.Person.FullName(),
                        LeftSideImageSize = StyleManager.Dimension.Images.PersonList,
                    };
                    // The local function appends to details one "Name: value" line per field that
                    // has visible characters. With only MotherClubName "A" and StatusName "B" the
                    // subtitle becomes "Moderklub: A\nStatus: B" after the last newline is
                    // trimmed; with no fields it is null.
                    string details = "";
                    AddNonEmptyDescription("Moderklub",item.MotherClubName);
                    AddNonEmptyDescription("Supplerende klub", item.ClubName);
                    AddNonEmptyDescription("Type", item.CategoryName);
                    AddNonEmptyDescription("Række", item.RowName);
                    AddNonEmptyDescription("Status", item.StatusName);
                    var listItem = new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = tileConfig,
                        Title = item.Person.FullName(),
                        Subtitle = details.TrimEnd('\n').NullIfEmpty(),
                        ShowChevron = true,
                        Payload = item
                    };

                    listItems.Add(listItem);

                    void AddNonEmptyDescription(string name, string description)
                    {
                        if (description.HasVisibleCharacters())
                        {
                            details += name + ": " + description+"\n";
                        }
                    }
                });
            }
            else if (DidFailLoadingList)
            {
                listItems.Add(ListItemModelFactory.NoDataDescription.Item(FailedLoadingListMessage));
            }
            else
            {
                listItems.Add(ListItemModelFactory.NoDataDescription.Item("Ingen anmodninger fundet."));
            }

            FlatListItems = listItems;
        }
        private void PickRequestStatus()
        {
            var items = new List<PickerSheetListItemModel>();

            // One picker item per cached status; picking one only updates the selection and label.
            _availableRequestStatuses?.ForEach((x) =>
            {
                var item = new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (selected) =>
                    {
                        var pickerItem = (PickerSheetListItemModel)selected;

                        HandleRequestStatusPicked((RequestStatusModel)pickerItem.Payload);
                    },
                };

                items.Add(item);
            });

            RequestPickerSheet(TXT.Get("pick", "status"),
                               items.ToArray(),
                               Array.FindIndex(_availableRequestStatuses?.ToArray() ?? new RequestStatusModel[0], x => x.Id == _selectedRequestStatus?.Id).Clamp(-1, int.MaxValue));
        }
        private void HandleRequestStatusPicked(RequestStatusModel status)
        {
            _selectedRequestStatus = status;

            UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "requestStatus", _selectedRequestStatus?.Name ?? TXT.NotChosen);
        }

        private async Task<List<RequestStatusModel>> GetRequestStatuses()
        {
            if (_availableRequestStatuses == null)
            {
                // A null result leaves the cache null, so the next load tries again; an empty list
                // stays cached and no status gets selected.
                _availableRequestStatuses = await ServiceAPI.KlubOffice.GetListPlayerCertificateAdditionalPermissionStatus();

                if (_availableRequestStatuses.NotNullAndAny())
                {
                    _selectedRequestStatus = _availableRequestStatuses[0];

                    HandleRequestStatusPicked(_selectedRequestStatus);
                }
            }

            return _availableRequestStatuses;
        }
        private async Task<List<PlayerCertificateAdditionalPermissionModel>> GetPlayerCertificateAdditionalPermissionListImpl()
        {
            // Every load raises DataVersion, and only the first load, where it becomes 1, starts a
            // Throttle that is finalized once the fetch returns.
            DataVersion++;
            IsBusy = true;

            Throttle throttle = null;
            if (DataVersion == 1)
            {
                throttle = Throttle.Initialize();
            }

            // The statuses must be present before the selected status is read below, because
            // loading them is what sets the default selection.
            if (_availableRequestStatuses.NullOrEmpty())
            {
                await GetRequestStatuses();
            }

            // Set before the fetch, so even after a failed fetch the row-tap check uses the status
            // that was requested.
            _appliedRequestStatus = _selectedRequestStatus;

            // With no selected status nothing is fetched and the null response takes the failure
            // path.
            var response = _selectedRequestStatus == null
                ? null
                : await ServiceAPI.KlubOffice.GetListPlayerCertificateAdditionalPermission(_clubAccess.FodaClubId, _selectedRequestStatus.Id);

            if (throttle != null)
            {
                await throttle.Finalize();
            }

            IsBusy = false;

            if (response != null)
            {
                _playerCertificateAdditionalPermissionList = response;
            }
            else
            {
                _playerCertificateAdditionalPermissionList = new List<PlayerCertificateAdditionalPermissionModel>();

                // A failed load leaves an empty list, so BuildList skips the rows and uses this
                // flag to pick the failure message.
                DidFailLoadingList = true;
            }

            // The filter panel collapses after every load, whether it succeeded or failed.
            ListFilterConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);

            // LoadList ignores this value and reads the stored list through BuildList instead.
            return response;
        }
    }
}
