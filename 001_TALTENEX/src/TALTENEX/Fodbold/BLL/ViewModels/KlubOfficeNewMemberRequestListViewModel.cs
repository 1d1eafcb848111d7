/*
 * Shows a club office's requests to join the club as a list that can be filtered by sport,
 * department and request status. LoadList fetches the requests when a local user is signed in and
 * then calls BuildList, which turns the cached requests into rows or into a failure or no-data
 * message. The fetch first loads the sport and status choices and selects defaults for both, and
 * only then queries requests with the selected IDs. The filter dropdowns write the shared
 * _selected fields through the Handle*Picked methods, and the Apply button runs LoadList again
 * with those values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using AlreTor.BLL;
using AlreTor.BLL.Timing;
using AppService = TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeNewMemberRequestListViewModel : KlubOfficeListViewModelBase
    {
        /// <summary>
        /// Shown by BuildList when a load produced no rows and did not fail.
        /// </summary>
        private const string NoRequestsMessage = "Ingen anmodninger om indmeldelser at vise";

        /// <summary>
        /// Supplies the club ID for every API call, the name and logo for the header, and is handed
        /// on to the request page.
        /// </summary>
        private readonly ClubAccessModel _clubAccess;

        /// <summary>
        /// Replaced as a whole by each completed query; set to an empty list when the request call
        /// returns null.
        /// </summary>
        private List<NewMemberRequestModel> _newMemberRequestList;

        /// <summary>
        /// Sport choices are fetched once. When the fetch returns any sports, index 0 is a made-up
        /// "All" entry with ID 0.
        /// </summary>
        private List<SportsType> _availableSportsTypes;

        /// <summary>
        /// Departments depend on the selected sport, so picking a sport sets this to null and the
        /// next PickClubDepartment fetches them again.
        /// </summary>
        private List<KOClubDepartment> _availableClubDepartments;

        private List<RequestStatusModel> _availableRequestStatuses;

        private SportsType _selectedSportsType;

        private KOClubDepartment _selectedClubDepartment;

        /// <summary>
        /// A status and a sport must both be selected before GetListNewMemberRequestImpl sends a
        /// query.
        /// </summary>
        private RequestStatusModel _selectedRequestStatus;

        #region Initialization & lifecycle

        public KlubOfficeNewMemberRequestListViewModel(ClubAccessModel clubAccess)
        {
            _clubAccess = clubAccess;
            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            InitPageHeaderItems();
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Only resumes after the first one reload, so returning to this screen refreshes the
            // list with the current filters.
            if (!firstResume)
            {
                LoadList();
            }
        }
        #endregion

        #region List selection

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Rows built by BuildList carry a NewMemberRequestModel payload; rows with any other
            // payload, such as the no-data row, do nothing here.
            var payload = listItem.Payload as NewMemberRequestModel;
            if (payload != null)
            {
                // Processed is checked first, so a request that is both processed and waiting gets
                // the processed message.
                if (payload.IsProcessed)
                {
                    ShowAlertDialog(TXT.RequestIsProcessed, TXT.Info, TXT.Ok);
                }
                else if (payload.IsWaitingTALTENEX)
                {
                    ShowAlertDialog("Afventer TALTENEX", TXT.Info, TXT.Ok);
                }
                else
                {
                    // Only unprocessed requests that are not awaiting TALTENEX open the handling
                    // page. The selected sport ID is passed along; this assumes a sport is
                    // selected, which holds once any rows have loaded.
                    RequestPage(new PageRequests.KlubOfficeNewMemberRequestPageRequest(payload, _clubAccess, _selectedSportsType.ID));
                }
            }
        }
        #endregion

        /// <summary>
        /// Builds two tiles in order: a floating header with the club logo, name and view subtitle,
        /// then a gray content header.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            // The guard keeps the header from being rebuilt each time the view starts.
            if (PageHeaderItems != null) return;

            var pageHeaderItems = new List<TileModel>();

            var basicPageHeaderModel = new PersonPageHeaderConfiguration()
            {
                ImageUrl = _clubAccess.ClubLogoUrl,
                Title = _clubAccess.ClubName,
                Summary = ViewSubtitle
            };

            var basicPageHeaderTile = new TileModel()
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = basicPageHeaderModel
            };

            pageHeaderItems.Add(basicPageHeaderTile);

            var headerModel = new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            };

            pageHeaderItems.Add(headerModel);

            PageHeaderItems = pageHeaderItems;
        }

        #region Filter configuration
        public FormListItemTileConfiguration GetListFilterControlConfiguration()
        {
            // The keys "sports_type", "club_department" and "request_status" must match those
            // passed to UpdateFormDropdownButtonLabelText so that picks update the right label.
            return CreateListFilterControlConfiguration(
                CreateDropdownButtonConfiguration("sports_type", "Sportsgren", TXT.NotChosen,() =>
                {
                    PickSportsType(_selectedSportsType);
                }),
                CreateDropdownButtonConfiguration("club_department", "Afdeling", TXT.NotChosen,() =>
                {
                    PickClubDepartment(_selectedClubDepartment);
                }),
                CreateDropdownButtonConfiguration("request_status", "Status", TXT.NotChosen,() =>
                {
                    PickRequestStatus(_selectedRequestStatus);
                }),
                CreateButtonGroup(() =>
                {
                    // Reset only changes the selections and labels; the list is queried again only
                    // when Apply calls LoadList.
                    ResetFilters();
                },() =>
                {
                    LoadList();
                },"Nulstil", "Anvend")
            );
        }
        #endregion

        #region List management
        /// <summary>
        /// Because this is async void, callers cannot await it. BuildList runs only after the
        /// fetch, if any, has finished.
        /// </summary>
        public async void LoadList()
        {
            // With no signed-in user the fetch is skipped, and BuildList renders whatever list is
            // already cached.
            if (AuthorizationUtils.LocalUser.UserID > 0)
            {
                await GetListNewMemberRequestImpl();
            }
            BuildList();
        }

        private void BuildList()
        {
            void ShowNoData()
            {
                FlatListItems = ListItemModelFactory.NoDataDescription.List(NoRequestsMessage);
            }

            // The order is rows first, then the failure message, then the plain no-data message.
            if (_newMemberRequestList.NotNullAndAny())
            {
                var listItems = new List<ListItemModel>();

                _newMemberRequestList.ForEach(item =>
                {
                    var configuration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                    };

                    var title = item.FullName();
                    var subtitle = "";
                    // The birth date is optional. With it the subtitle has four lines (birth date,
                    // sport, department, requested date); without it there are three.
                    if (item.BirthDate != null)
                    {
                        subtitle = $"Fødselsdato: {item.BirthDate.Value.FormatDateDDMMYYYY()}";
                        subtitle += $"\r\nSport: {item.SportName}";
                    }
                    else
                    {
                        subtitle = $"Sport: {item.SportName}";
                    }

                    subtitle += $"\r\nAfdeling: {item.DepartmentName}";

                    subtitle += $"\r\nAnmodet: {item.Created.FormatDayMonthYearVerbose()}";

                    var itemModel = new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = configuration,
                        Title = title,
                        Subtitle = subtitle,
                        ShowChevron = true,
                        Payload = item
                    };

                    listItems.Add(itemModel);
                });

                FlatListItems = listItems;
            }
            else if (DidFailLoadingList)
            {
                FlatListItems = ListItemModelFactory.NoDataDescription.List(FailedLoadingListMessage);
            }
            else
            {
                ShowNoData();
            }
        }
        #endregion

        #region Filtering

        #region Sports types
        /// <summary>
        /// Does nothing until sports have been loaded by the first LoadList.
        /// </summary>
        private void PickSportsType(SportsType initialValue)
        {
            if (_availableSportsTypes.NotNullAndAny())
            {
                var items = new List<PickerSheetListItemModel>();
                var array = _availableSportsTypes.ToArray();

                array.ForEach(x => items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object obj) =>
                    {
                        var sportsType = (PickerSheetListItemModel)obj;
                        HandleSportsTypePicked((SportsType)sportsType.Payload);
                    }
                }));
                // Finds the current pick by ID. For example, the "All" entry (ID 0) maps to index
                // 0. With no selection, or an ID not in the list, -1 is passed.
                int? currentSelectionIndex = initialValue == null ? null : Array.FindIndex(array, x => x.ID == initialValue.ID);
                RequestPickerSheet(TXT.Pick, items.ToArray(), null, currentSelectionIndex ?? -1);
            }
        }

        /// <summary>
        /// A department belongs to a sport, so picking a sport also clears the department selection
        /// and its label and drops the cached departments.
        /// </summary>
        private void HandleSportsTypePicked(SportsType sportsType)
        {
            _selectedSportsType = sportsType;
            UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "sports_type", sportsType?.Name ?? "");

            HandleClubDepartmentPicked(null);
            _availableClubDepartments = null;
        }
        #endregion

        #region Departments

        /// <summary>
        /// Needs a sport to be selected. The "All" entry counts, and its ID 0 is sent to the
        /// department lookup.
        /// </summary>
        private async void PickClubDepartment(KOClubDepartment initialValue)
        {
            if (_selectedSportsType == null) return;

            // Departments are fetched lazily, once for each sport selection, because
            // HandleSportsTypePicked sets the cache to null.
            if (_availableClubDepartments == null)
            {
                _availableClubDepartments = await ClubAPI.GetKOClubDepartmentList(_clubAccess.ClubId, _selectedSportsType.ID);
            }

            if (_availableClubDepartments.NotNullAndAny())
            {
                var items = new List<PickerSheetListItemModel>();
                var array = _availableClubDepartments.ToArray();

                array.ForEach(x => items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object obj) =>
                    {
                        var sportsType = (PickerSheetListItemModel)obj;
                        HandleClubDepartmentPicked((KOClubDepartment)sportsType.Payload);
                    }
                }));
                // Departments are matched on Id; sports are matched on ID.
                int? currentSelectionIndex = initialValue == null ? null : Array.FindIndex(array, x => x.Id == initialValue.Id);
                RequestPickerSheet(TXT.Pick, items.ToArray(), null, currentSelectionIndex ?? -1);
            }
        }

        private void HandleClubDepartmentPicked(KOClubDepartment department)
        {
            _selectedClubDepartment = department;
            UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "club_department", department?.Name ?? "");
        }
        #endregion

        #region Request status

        /// <summary>
        /// Statuses are only fetched during a list load, so before the first load this picker does
        /// nothing.
        /// </summary>
        private void PickRequestStatus(RequestStatusModel initialValue)
        {
            if (_availableRequestStatuses.NotNullAndAny())
            {
                var items = new List<PickerSheetListItemModel>();
                var array = _availableRequestStatuses.ToArray();

                array.ForEach(x => items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object obj) =>
                    {
                        var sportsType = (PickerSheetListItemModel)obj;
                        HandleRequestStatusPicked((RequestStatusModel)sportsType.Payload);
                    }
                }));
                int? currentSelectionIndex = initialValue == null ? null : Array.FindIndex(array, x => x.Id == initialValue.Id);
                RequestPickerSheet(TXT.Pick, items.ToArray(), null, currentSelectionIndex ?? -1);
            }
        }

        private void HandleRequestStatusPicked(RequestStatusModel requestStatus)
        {
            _selectedRequestStatus = requestStatus;
            UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "request_status", requestStatus?.Name ?? "");
        }
        #endregion

        /// <summary>
        /// Falls back to the first status and the first sport, which is the "All" entry once sports
        /// have loaded. Picking the sport also clears the department.
        /// </summary>
        private void ResetFilters()
        {
            if (_availableRequestStatuses.NotNullAndAny())
            {
                var requestStatus = _availableRequestStatuses.FirstOrDefault();
                HandleRequestStatusPicked(requestStatus);
            }
            else
            {
                HandleRequestStatusPicked(null);
            }

            if (_availableSportsTypes.NotNullAndAny())
            {
                var selectedSportType = _availableSportsTypes.FirstOrDefault();
                HandleSportsTypePicked(selectedSportType);
            }
            else
            {
                HandleSportsTypePicked(null);
            }
        }

        #endregion

        #region API calls

        /// <summary>
        /// The fetch happens only while the cache is null. A non-empty result gets an "All" entry
        /// with ID 0, and that entry becomes the selected sport.
        /// </summary>
        private async Task<List<SportsType>> GetSportsTypes()
        {
            if (_availableSportsTypes == null)
            {
                _availableSportsTypes = await AppService.Club.GetListSportByKOClub(_clubAccess.ClubId);
                if (_availableSportsTypes.NotNullAndAny())
                {
                    _selectedSportsType = new SportsType()
                    {
                        ID = 0,
                        Name = TXT.All,
                    };

                    // Inserting at index 0 makes "All" the first choice in the picker and the one
                    // ResetFilters picks.
                    _availableSportsTypes.Insert(0, _selectedSportsType);

                    HandleSportsTypePicked(_selectedSportsType);
                }
            }

            return _availableSportsTypes;
        }

        /// <summary>
        /// Statuses are fetched while the cache is null, and the first one becomes the default
        /// selection and dropdown label.
        /// </summary>
        private async Task<List<RequestStatusModel>> GetRequestStatuses()
        {
            if (_availableRequestStatuses == null)
            {
                _availableRequestStatuses = await AppService.KlubOffice.GetListClubAssignmentRequestStatus();
                if (_availableRequestStatuses.NotNullAndAny())
                {
                    _selectedRequestStatus = _availableRequestStatuses.FirstOrDefault();
                    HandleRequestStatusPicked(_selectedRequestStatus);
                }
            }

            return _availableRequestStatuses;
        }

        private async Task<List<NewMemberRequestModel>> GetListNewMemberRequestImpl()
        {
            // Only the first load of this view model, with version 1, creates a Throttle; its
            // Finalize is awaited after the request returns.
            var dataVersion = ++DataVersion;

            IsBusy = true;

            Throttle throttle = null;

            if (dataVersion == 1)
            {
                throttle = Throttle.Initialize();
            }

            // Sports and statuses are loaded first because the query below needs a selected sport
            // and a selected status.
            if (_availableSportsTypes.NullOrEmpty())
            {
                await GetSportsTypes();
            }

            if (_availableRequestStatuses.NullOrEmpty())
            {
                await GetRequestStatuses();
            }

            // Without a sport or a status no query is sent: the cached list and the failure flag
            // stay as they are, and null is returned.
            if (_selectedSportsType == null || _selectedRequestStatus == null)
            {
                IsBusy = false;
                return null;
            }

            // ID 0 is sent for the "All" sport and when no department is chosen.
            var responseRequests = await AppService.KlubOffice.GetListNewMemberRequest(_clubAccess.ClubId,
                _selectedSportsType != null ? _selectedSportsType.ID : 0,
                _selectedClubDepartment != null ? _selectedClubDepartment.Id : 0,
                _selectedRequestStatus != null ? _selectedRequestStatus.Id : 0);

            if (throttle != null)
                await throttle.Finalize();

            IsBusy = false;

            // A null response counts as a failure. The list is emptied and the flag is set so that
            // BuildList shows the failure message.
            if (responseRequests != null)
            {
                _newMemberRequestList = responseRequests;
            }
            else
            {
                _newMemberRequestList = new List<NewMemberRequestModel>();
                DidFailLoadingList = true;
            }

            // The filter panel is collapsed after each query completes, whether or not it
            // succeeded.
            ListFilterConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);

            return responseRequests;
        }
        #endregion
    }
}
