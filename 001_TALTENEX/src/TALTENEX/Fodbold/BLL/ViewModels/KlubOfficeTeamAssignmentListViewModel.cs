/*
 * Loads a club's team-assignment requests filtered by request status and shows them as list rows.
 * InitForm runs the status command, which stores the statuses and preselects the first one; then
 * LoadList fetches the requests for the selected status id and ShowResult turns them into
 * FlatListItems. The filter panel lets the user pick a status, reset it to the first one, or apply
 * it by reloading. Tapping a row opens a detail page with the club access and the request id. The
 * list reloads on every resume after the first, and the fetch reads ClubAccess.ClubId, which
 * OnAssociatedViewStart requires to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using ReactiveUI.Fody.Helpers;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Model;
using StyleManager = TALTENEX.Fodbold.BLL.Styling.StyleManager;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeTeamAssignmentListViewModel : KlubOfficeListViewModelBase
    {
        private DAL.AppService.DTO.KlubOffice.ClubAccessModel _clubAccess;
        private DAL.AppService.DTO.KlubOffice.RequestStatusModel _selectedRequestStatus;
        private List<DAL.AppService.DTO.KlubOffice.RequestStatusModel> _requestStatusList;
        private List<DAL.AppService.DTO.KlubOffice.TeamAssignmentRequestModel> _teamAssignmentRequestList;
        public DAL.AppService.DTO.KlubOffice.ClubAccessModel ClubAccess { get { return _clubAccess; } set { this.RaiseAndSetIfChanged(ref _clubAccess, value); } }
        public DAL.AppService.DTO.KlubOffice.RequestStatusModel SelectedRequestStatus { get { return _selectedRequestStatus; } set { this.RaiseAndSetIfChanged(ref _selectedRequestStatus, value); } }
        public List<DAL.AppService.DTO.KlubOffice.RequestStatusModel> RequestStatusList { get { return _requestStatusList; } set { this.RaiseAndSetIfChanged(ref _requestStatusList, value); } }
        public List<DAL.AppService.DTO.KlubOffice.TeamAssignmentRequestModel> TeamAssignmentRequestList { get { return _teamAssignmentRequestList; } set { this.RaiseAndSetIfChanged(ref _teamAssignmentRequestList, value); } }
        /// <summary>
        /// The getter builds a new ReactiveCommand on every access, so each Execute call in
        /// InitForm and LoadList runs on its own instance.
        /// </summary>
        public ReactiveCommand<Unit, List<DAL.AppService.DTO.KlubOffice.RequestStatusModel>> GetTeamAssignmentRequestStatusList {
            get {
                return ReactiveCommand.CreateFromTask(async _ => await GetTeamAssignmentRequestStatusListImpl()); }
        }
        public ReactiveCommand<int, List<DAL.AppService.DTO.KlubOffice.TeamAssignmentRequestModel>> GetListTeamAssignmentRequestList {
            get {
                return ReactiveCommand.CreateFromTask( async (int requestStatusId) => await GetListTeamAssignmentRequestImpl(requestStatusId)); }
        }
        public KlubOfficeTeamAssignmentListViewModel(DAL.AppService.DTO.KlubOffice.ClubAccessModel clubAccess)
        {
            this.ClubAccess = clubAccess;
            // Registers this instance in ViewModelProvider under its RuntimeID as soon as it is
            // constructed.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);
            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }
        private async Task<List<DAL.AppService.DTO.KlubOffice.RequestStatusModel>> GetTeamAssignmentRequestStatusListImpl()
        {
            IsBusy = true;
            var response = await ServiceAPI.KlubOffice.GetListTeamAssignmentRequestStatus();
            IsBusy = false;

            // A null response leaves the previous statuses and selection in place. A non-null one
            // resets the selection to the first status, or to null for an empty list, and updates
            // the dropdown label.
            if(response != null)
            {
                RequestStatusList = response;
                HandleRequestStatusPicked(RequestStatusList.FirstOrDefault());
            }
            return response;
        }

        private async Task<List<DAL.AppService.DTO.KlubOffice.TeamAssignmentRequestModel>> GetListTeamAssignmentRequestImpl(int requestStatusId)
        {
            // DataVersion is incremented before the comparison, so the flag is true only on the
            // call where the increment yields 1. Only that load is wrapped in Throttle.Initialize
            // and Finalize around the fetch.
            var increaseDataVersion = ++DataVersion == 1;
            IsBusy = true;

            AlreTor.BLL.Timing.Throttle throttle = null;
            if (increaseDataVersion) throttle = AlreTor.BLL.Timing.Throttle.Initialize();

            var response = await ServiceAPI.KlubOffice.GetListTeamAssignmentRequest(ClubAccess.ClubId, requestStatusId);

            if (throttle != null) await throttle.Finalize();
            IsBusy = false;

            // On a null response the failure flag is set and the list is replaced with an empty
            // one, so ShowResult shows the failure message instead of rows.
            if (response != null) TeamAssignmentRequestList = response;
            else
            {
                DidFailLoadingList = true;
                TeamAssignmentRequestList = new List<DAL.AppService.DTO.KlubOffice.TeamAssignmentRequestModel>();
            }

            // Collapses the filter panel after every load. The null-conditionals skip this when no
            // filter configuration or callback is set.
            ListFilterConfiguration?.SetExpandebleState?.Invoke(AlreTor.BLL.ExpandableState.Collapsed);
            return response;
        }

        protected override void InitPageHeaderItems()
        {
            // Builds the header only once; later view starts keep the existing items.
            if (PageHeaderItems != null)
                return;

            var pageHeaderItems = new List<TileModel>();

            // The header shows the club logo, name and ViewSubtitle, and uses the "ClubLogoDummy"
            // resource as the image placeholder.
            var tileConfiguration = new BLL.ControlConfiguration.PersonPageHeaderConfiguration
            {
                ImageUrl = ClubAccess.ClubLogoUrl,
                Title = ClubAccess.ClubName,
                Summary = ViewSubtitle,
                PlaceholderImageResource = "ClubLogoDummy"
            };
            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = tileConfiguration,
            });

            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            });

            PageHeaderItems = pageHeaderItems;
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            // Closes the view before the header is built, because the header and every fetch read
            // fields of ClubAccess.
            if (ClubAccess == null)
            {
                RequestCloseView();
                return;
            }
            InitPageHeaderItems();
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            // Only rows whose Payload is a request model navigate; any other row selection is
            // ignored.
            if (listItem.Payload is DAL.AppService.DTO.KlubOffice.TeamAssignmentRequestModel item)
            {
                // The detail page receives a tuple of the club access and the selected request's
                // Id.
                RequestPage(new AppPageManager.PageRequest<(DAL.AppService.DTO.KlubOffice.ClubAccessModel, int)>("KlubOfficeTeamAssignmentPage", (ClubAccess, item.Id)));
            }
        }
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            // The first resume is skipped and later resumes reload with the current status, so the
            // initial load comes only from the InitForm chain.
            if (!firstResume)
            {
                LoadList();
            }
        }

        public async void InitForm()
        {
            // LoadList runs only after the status command has produced its result, so the first
            // fetch uses the preselected status. For example, statuses [id 3, id 5] select id 3
            // and the requests are fetched with 3. The reload also runs when the status response
            // was null.
            GetTeamAssignmentRequestStatusList.Execute().Subscribe(_ => LoadList());
        }

        private void ShowResult()
        {
            var listItems = new List<ListItemModel>();

            // Rows are built when the list has entries. Otherwise one message row is added: the
            // failure text if the last load failed, or the "no requests found" text.
            if(TeamAssignmentRequestList.NotNullAndAny())
            {
                TeamAssignmentRequestList.ForEach(item =>
                {
                    var tileConfiguration = new BLL.ControlConfiguration.ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = true,
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        LeftSideImageShape = AlreTor.BLL.Shape2D.Circle,
                        LeftSideImageLeftMargin = 15,
                        LabelLeftSideMargin = 0,
                        LeftSideImage = new AlreTor.BLL.Media.ImageReference(item.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                        LeftSideImageInspectionEnabled = true,
                        LeftSideImageInspectionTitle = item.Person.FullName(),
                        LeftSideImageSize = StyleManager.Dimension.Images.PersonList
                    };

                    // The subtitle has three lines, for example "Stamhold: U12", "Hverv: Træner"
                    // and "Anmodet: " followed by the formatted creation date.
                    var subtitle = "Stamhold: " + item.TeamName;
                    subtitle += "\nHverv: " + item.TeamAssignmentName;
                    subtitle += "\nAnmodet: " + item.Created.FormatDayMonthYearVerbose(false);

                    var listItem = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = tileConfiguration,
                        Title = item.Person.FullName(),
                        Subtitle = subtitle,
                        ShowChevron = true,
                        Payload = item
                    };
                    listItems.Add(listItem);

                });
            }
            else if (DidFailLoadingList) listItems.Add(ListItemModelFactory.NoDataDescription.Item(FailedLoadingListMessage));
            else listItems.Add(ListItemModelFactory.NoDataDescription.Item("Ingen anmodninger fundet."));

            // The whole row list is replaced in one assignment rather than edited in place.
            this.FlatListItems = listItems;
        }

        public BLL.ControlConfiguration.FormListItemTileConfiguration GetListFilterControlConfiguration()
        {
            // The dropdown key "requestStatus" must match the key HandleRequestStatusPicked uses
            // to update the label. "Nulstil" only resets the selection, and "Anvend" reloads the
            // list.
            return CreateListFilterControlConfiguration(
                CreateDropdownButtonConfiguration("requestStatus", TXT.Get("status"), TXT.NotChosen, PickRequestStatus),
                CreateButtonGroup(ResetForm, () => LoadList(), "Nulstil", "Anvend"));
        }

        private void LoadList()
        {
            // Sends status id 0 when no status is selected.
            GetListTeamAssignmentRequestList.Execute(this.SelectedRequestStatus?.Id ?? 0).Subscribe(_ => ShowResult());
        }

        private void ResetForm()
        {
            // Reselects the first status without reloading, so the shown list changes only after
            // Anvend.
            HandleRequestStatusPicked(RequestStatusList?.FirstOrDefault());
        }

        private void PickRequestStatus()
        {
            var items = new List<PickerSheetListItemModel>();
            RequestStatusList?.ForEach(x => {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object a) =>
                    {
                        // The sheet hands back the picked item, and its Payload is cast back to
                        // the status it was built from.
                        var b = (PickerSheetListItemModel)a;
                        HandleRequestStatusPicked((DAL.AppService.DTO.KlubOffice.RequestStatusModel)b.Payload);
                    }
                });
            });

            // The preselected index is the selected status's position in the list. For example, id
            // 5 at index 1 gives 1. A missing match or a null list gives -1, and Clamp keeps the
            // value at -1 or above.
            RequestPickerSheet(
                TXT.Get(new[] { "pick", "status" }),
                items.ToArray(),
                (RequestStatusList?.FindIndex(x => x.Id == SelectedRequestStatus?.Id) ?? -1).Clamp(-1, int.MaxValue)
            );
        }

        private void HandleRequestStatusPicked(DAL.AppService.DTO.KlubOffice.RequestStatusModel status)
        {
            SelectedRequestStatus = status;
            // The label falls back to TXT.NotChosen when the status is null.
            UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "requestStatus", SelectedRequestStatus?.Name ?? TXT.NotChosen);
        }
    }
}
