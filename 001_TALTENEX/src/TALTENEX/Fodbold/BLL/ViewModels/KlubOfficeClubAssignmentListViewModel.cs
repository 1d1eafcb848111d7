/*
 * Lists one club's assignment requests, filtered by request status. InitForm first runs the status
 * command, which stores the statuses and selects the first one. It then runs the request command
 * with that status id, and ShowResult turns the returned requests into FlatListItems. The filter
 * panel has a status dropdown and reset/apply buttons: apply reloads the list, while reset only
 * reselects the first status. Picking a request opens a detail page with the club access and
 * request id, and every resume after the first reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Timing;
using IControlConfiguration = AlreTor.BLL.ControlConfiguration.IControlConfiguration;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
  public class KlubOfficeClubAssignmentListViewModel : KlubOfficeListViewModelBase
  {
    ClubAccessModel _clubAccess;
    RequestStatusModel _selectedRequestStatus;
    List<RequestStatusModel> _requestStatusList;
    List<ClubAssignmentRequestModel> _clubAssignmentRequestList;

    public ClubAccessModel ClubAccess
    {
      get => _clubAccess;
      set => this.RaiseAndSetIfChanged(ref _clubAccess, value);
    }
    public RequestStatusModel SelectedRequestStatus
    {
      get => _selectedRequestStatus;
      set => this.RaiseAndSetIfChanged(ref _selectedRequestStatus, value);
    }
    public List<RequestStatusModel> RequestStatusList
    {
      get => _requestStatusList;
      set => this.RaiseAndSetIfChanged(ref _requestStatusList, value);
    }
    public List<ClubAssignmentRequestModel> ClubAssignmentRequestList
    {
      get => _clubAssignmentRequestList;
      set => this.RaiseAndSetIfChanged(ref _clubAssignmentRequestList, value);
    }

    /// <summary>
    /// Both command properties are expression-bodied, so every access builds a new ReactiveCommand
    /// and each Execute runs on a fresh instance.
    /// </summary>
    public ReactiveCommand<Unit, List<RequestStatusModel>> GetClubAssignmentRequestStatusList => 
      ReactiveCommand.CreateFromTask(async _ => await GetClubAssignmentRequestStatusListImpl());
    public ReactiveCommand<int, List<ClubAssignmentRequestModel>> GetListClubAssignmentRequestList => 
      ReactiveCommand.CreateFromTask<int, List<ClubAssignmentRequestModel>>(GetListClubAssignmentRequestImpl);
    
    public KlubOfficeClubAssignmentListViewModel(ClubAccessModel clubAccess) : base()
    {
      ClubAccess = clubAccess;
      // Registers this instance with ViewModelProvider under its RuntimeID.
      ViewModelProvider.Instance.Set(RuntimeID, this);

      AnalyticsTrackingSegment = TrackingAppSegment.KO;
    }

    /// <summary>
    /// IsBusy covers only the service call. A null response leaves the previous list and selection
    /// unchanged and returns null. Otherwise the first status is picked, which also updates the
    /// dropdown label.
    /// </summary>
    async Task<List<RequestStatusModel>> GetClubAssignmentRequestStatusListImpl()
    {
      IsBusy = true;
      var response = await ServiceAPI.KlubOffice.GetListClubAssignmentRequestStatus();
      IsBusy = false;

      if(response != null)
      {
        RequestStatusList = response;
        HandleRequestStatusPicked(RequestStatusList.FirstOrDefault());
      }

      return response;
    }

    /// <summary>
    /// DataVersion rises on every call, so only the first load (DataVersion == 1) is wrapped in a
    /// throttle. Its Finalize is awaited before IsBusy is cleared.
    /// </summary>
    async Task<List<ClubAssignmentRequestModel>> GetListClubAssignmentRequestImpl(int requestStatusId)
    {      
      DataVersion++;

      IsBusy = true;

      Throttle throttle = null;
      if (DataVersion == 1)
        throttle = Throttle.Initialize();

      var response = await ServiceAPI.KlubOffice.GetListClubAssignmentRequest(ClubAccess.ClubId, requestStatusId);
      
      if (throttle != null)
        await throttle.Finalize();

      IsBusy = false;

      if(response != null)
        ClubAssignmentRequestList = response;
      else
      {
        // A null response becomes an empty list with DidFailLoadingList set, so ShowResult shows
        // the failure message instead of the empty-list text.
        ClubAssignmentRequestList = new();
        DidFailLoadingList = true;
      }

      // Collapses the filter panel after each load, when both the configuration and its callback
      // exist.
      ListFilterConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);

      return response;      
    }

    /// <summary>
    /// Builds the header once: a floating tile with the club logo, name and subtitle, followed by a
    /// gray content header tile.
    /// </summary>
    protected override void InitPageHeaderItems()
    {
      if (PageHeaderItems != null)
        return;

      var cells = new List<TileModel>();

      var clubInfo = new PersonPageHeaderConfiguration()
      {
        ImageUrl = ClubAccess.ClubLogoUrl,
        Title = ClubAccess.ClubName,
        Summary = ViewSubtitle,
        PlaceholderImageResource = "ClubLogoDummy"
      };
      cells.Add(new TileModel()
      {
        CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
        Extras = clubInfo
      });

      // Create header section in Table View
      cells.Add(new TileModel()
      {
        CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
        CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
      });

      PageHeaderItems = cells;
    }

    public override void OnAssociatedViewStart()
    {
      base.OnAssociatedViewStart();

      // The header reads ClubAccess fields, so without club access the view is closed before the
      // header is built.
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

      // Only rows carrying a ClubAssignmentRequestModel payload navigate, so the no-data message
      // row does nothing beyond the base handling.
      if (listItem.Payload is ClubAssignmentRequestModel clubAssignmentRequest)
      {
        RequestPage(new AppPageManager.PageRequest<(ClubAccessModel, int)>("KlubOfficeClubAssignmentPage", (ClubAccess, clubAssignmentRequest.Id)));
      }
    }

    public override void OnAssociatedViewResume(bool firstResume)
    {
      base.OnAssociatedViewResume(firstResume);

      // The first resume is skipped because InitForm does the initial load. Later resumes reload
      // with the current status.
      if (!firstResume)
        LoadList();
    }

    public async void InitForm()
    {
      // because we react on RequestStatus changes, we want for it be initialized before setting other controls
      await GetClubAssignmentRequestStatusList.Execute(); 
      // LoadList reads SelectedRequestStatus, which the awaited status command has just set.
      LoadList();
    }

    /// <summary>
    /// The row content depends on the result. Two requests give two person rows. No requests after
    /// a failed load give the failure message. No requests otherwise give the "Ingen anmodninger
    /// fundet." message.
    /// </summary>
    void ShowResult()
    {            
      var listItems = new List<ListItemModel>();
      if(ClubAssignmentRequestList.NotNullAndAny())
      {
        ClubAssignmentRequestList.ForEach(item =>
        {
          // Person
          var personListItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
          {
            ShowVisualClickEffect = true,
            TitleFontSize = StyleManager.AppFont.Body.Size,
            LeftSideImageShape = Shape2D.Circle,
            LeftSideImageLeftMargin = 15,
            LabelLeftSideMargin = 0,
            LeftSideImage = new AlreTor.BLL.Media.ImageReference(item.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
            LeftSideImageInspectionEnabled = true,
            LeftSideImageInspectionTitle = item.Person.FullName(),
            LeftSideImageSize = StyleManager.Dimension.Images.PersonList
          };
          // The subtitle has two lines: the assignment name and the request date without the day
          // name.
          string description = $"Hverv: {item.ClubAssignmentName}";
          description += $"\nAnmodet: {item.Created.FormatDayMonthYearVerbose(includeDayName: false)}";

          var person = new ListItemModel
          {
            CellIdentifier = TileIdentifier.ListItem.ToString(),
            TileConfiguration = personListItemTileConfiguration,
            Title = item.Person.FullName(),
            Subtitle = description,
            ShowChevron = true,
            Payload = item
          };
          listItems.Add(person);
        });
      }
      else if (DidFailLoadingList)
      {
        listItems.Add(ListItemModelFactory.NoDataDescription.Item(FailedLoadingListMessage));
      }
      else
        listItems.Add(ListItemModelFactory.NoDataDescription.Item("Ingen anmodninger fundet."));

      FlatListItems = listItems;
    }

    public FormListItemTileConfiguration GetListFilterControlConfiguration()
    {
      // The "requestStatus" key must match the key that HandleRequestStatusPicked uses to update
      // the dropdown label.
      var controls = new IControlConfiguration[]
      {
        CreateDropdownButtonConfiguration("requestStatus", TXT.Get("status"), TXT.NotChosen, PickRequestStatus),
        CreateButtonGroup(ResetForm, () => LoadList(), "Nulstil", "Anvend")
      };      

      return CreateListFilterControlConfiguration(controls);
    }

    async void LoadList()
    {
      // With no status selected, id 0 is sent. ShowResult runs only after the command has finished
      // and stored the list.
      await GetListClubAssignmentRequestList.Execute(SelectedRequestStatus?.Id ?? 0);
      ShowResult();
    }

    void ResetForm()
    {
      // Reset only reselects the first status and updates the label. The list is not reloaded
      // until "Anvend" is pressed.
      HandleRequestStatusPicked(RequestStatusList?.FirstOrDefault());
    }

    void PickRequestStatus()
    {
      var listItemModels = new List<PickerSheetListItemModel>();
      RequestStatusList?.ForEach(x => listItemModels.Add(new()
      {
        Title = x.Name,
        Payload = x,
        ItemSelected = (item) =>
        {
          // Each picker item built here carries a RequestStatusModel payload, which these casts
          // rely on.
          var selectedItem = (PickerSheetListItemModel)item;
          HandleRequestStatusPicked((RequestStatusModel)selectedItem.Payload);
        }
      }));

      // FindIndex gives -1 when there is no status list or no status matches the selection, for
      // example before any status has been picked. The clamp keeps -1 as the lowest index passed
      // on.
      var selectRowIndex = Array.FindIndex(RequestStatusList?.ToArray() ?? Array.Empty<RequestStatusModel>(), x => x.Id == SelectedRequestStatus?.Id);
      RequestPickerSheet(TXT.Get("pick", "status"), listItemModels.ToArray(), selectRowIndex.Clamp(-1, int.MaxValue));
    }

    /// <summary>
    /// Keeps the selection and the dropdown label in step, with TXT.NotChosen shown for a null
    /// status.
    /// </summary>
    void HandleRequestStatusPicked(RequestStatusModel status)
    {
      SelectedRequestStatus = status;
      UpdateFormDropdownButtonLabelText(ListFilterConfiguration, "requestStatus", SelectedRequestStatus?.Name ?? TXT.NotChosen);
    }
  }
}
