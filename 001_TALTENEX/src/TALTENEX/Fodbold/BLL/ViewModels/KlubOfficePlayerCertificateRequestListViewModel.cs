/*
 * Shows a club's player certificate requests as a list filtered by date range and request status,
 * and sends a selected request either straight to a detail page or first into a questionnaire.
 * LoadList fetches the statuses once, selecting the first by default, then fetches the requests
 * from ServiceAPI.KlubOffice, and BuildList turns them into list items that carry each request as
 * Payload. Selecting an item stores _selectedRequest; the questionnaire path also fills
 * _selectedRequestDetails, which the nested PlayerCertQuestionnaireSource reads to decide what
 * page 0 shows and hides. Picking a member refetches the details with that member's id, and
 * finishing the questionnaire opens the detail page with the member, the details and the answers.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using System.Collections.Generic;
using static System.AppPageManager;
using ReactiveUI;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.PageRequests;
using AlreTor.BLL.Timing;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;
using PlayerCertificateRequestModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PlayerCertificateRequestModel;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class KlubOfficePlayerCertificateRequestListViewModel : KlubOfficeDetailsViewModelBase
	{
		/// <summary>
		/// BuildList reads this backing field directly, so it is still null if no fetch has
		/// completed.
		/// </summary>
		List<PlayerCertificateRequestModel> _requests;
		public List<PlayerCertificateRequestModel> Requests {
			get => _requests;
			set => this.RaiseAndSetIfChanged(ref _requests, value);
		}

		private const string NoRequestsMessage = "Ingen anmodninger at vise";
		private const string DtmsBlockedMessage = "Denne anmodning omhandler en kontrakt og kan derfor kun godkendes i KlubOffice (web)";

		/// <summary>
		/// Cached status list: GetRequestStatuses fetches only while this is null.
		/// </summary>
		private List<RequestStatusModel> _availableRequestStatuses;
		/// <summary>
		/// A default DateTime (zero ticks) means "not chosen"; the pickers and the label handlers
		/// test Ticks for this.
		/// </summary>
		private DateTime _dateFrom;
		private DateTime _dateTo;
		private RequestStatusModel _selectedRequestStatus;
		/// <summary>
		/// Selection state shared by item selection, member picking, the questionnaire source and
		/// ActiveQuestionnaireFinish.
		/// </summary>
		private PlayerCertificateRequestModel _selectedRequest;
		private PlayerCertificateRequestDetailModel _selectedRequestDetails;
		private MemberModel _selectedMember;

		public KlubOfficePlayerCertificateRequestListViewModel (ClubAccessModel clubAccess) : base (clubAccess)
		{
			AnalyticsTrackingSegment = TrackingAppSegment.KO;
		}

		public override void OnAssociatedViewStart ()
		{
			base.OnAssociatedViewStart ();
			InitPageHeaderItems();
		}

		public override void OnAssociatedViewResume (bool firstResume)
		{
			base.OnAssociatedViewResume (firstResume);

			// The first resume does not load here; each later resume refetches and rebuilds the
			// list.
			if (!firstResume) {
				LoadList ();
			}
		}

		public override async void OnAssociatedListItemSelected (ListItemModel listItem)
		{
			base.OnAssociatedListItemSelected (listItem);

			// Only items built by BuildList carry a request payload, so other items, such as the
			// no-data notice, do nothing here.
			if (listItem.Payload is PlayerCertificateRequestModel requestModel) {
				_selectedRequest = requestModel;

				// Checks run in order: a request with a player contract gets the contract message
				// even if it is also processed or has a questionnaire.
				if (requestModel.HasPlayerContract) {
					ShowAlertDialog(DtmsBlockedMessage, TXT.Info, TXT.Ok);
				} 
				else if (requestModel.IsProcessed) {
					ShowAlertDialog(TXT.RequestIsProcessed, TXT.Info, TXT.Ok);
				}
				else if (requestModel.HasQuestionnaire) {
					ShowHudSpinner();

					// Fetched without a member id; HandleMemberPicked calls the same endpoint
					// again with the chosen member.
					_selectedRequestDetails = await ServiceAPI.KlubOffice.GetPlayerCertificateRequest(requestModel.Id, ClubAccess.ClubId, null);

					DismissHud();

					// If the details are null or have no positive questionnaire id, the detail
					// page opens without a questionnaire.
					if (_selectedRequestDetails != null && _selectedRequestDetails.QuestionnaireId.HasPositiveValue()) {
						BeignOpenPlayerCertAutoQuestionnarie(_selectedRequestDetails.QuestionnaireId.Value);
					}
					else {
						ActuallySelectedRequest(requestModel, ClubAccess);
					}
				}
				else {
					ActuallySelectedRequest(requestModel, ClubAccess);
				}
			}
		}

		protected override void InitPageHeaderItems ()
		{
			// Header tiles are built once; later calls keep the existing list.
			if (PageHeaderItems != null) {
				return;
			}

			var headerTiles = new List<TileModel>();

			var headerConfig = new PersonPageHeaderConfiguration {
				ImageUrl = ClubAccess.ClubLogoUrl,
				Title = ClubAccess.ClubName,
				Summary = ViewSubtitle
			};

			headerTiles.Add(new TileModel {
				CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
				Extras = headerConfig
			});

			headerTiles.Add(new TileModel {
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			});

			PageHeaderItems = headerTiles;
		}

		public async void LoadList ()
		{
			// Do NOT proceed if we do not have a valid user
			if (AuthorizationUtils.LocalUser.UserID > 0) {
				await GetListPlayerCertificateRequestImpl ();
			}

			BuildList ();
		}

		private void BuildList ()
		{
			void ShowNoData ()
			{
				FlatListItems = ListItemModelFactory.NoDataDescription.List(NoRequestsMessage);
			}

			// Requests that are null or empty fall through to the failure or no-data notice.
			if (_requests.NotNullAndAny()) {
				var listItems = new List<ListItemModel> ();

				_requests.ForEach (item => {
					var listItemTileConfig = new ListItemTileConfiguration(TileIdentifier.ListItem) {
						TitleFontSize = StyleManager.AppFont.Body.Size
					};

					var title = item.PlayerName;

					// KO 8.3 PlayerInformation is only avaialble when request has not status "Oprettet"
					var subtitle = "";
					// Example: with a zero-tick birthdate the subtitle has three lines (Sport,
					// Klub, Anmodet); with a birthdate it has four, starting with "Fødselsdato".
					if (item.PlayerBirthdate.Ticks > 0L) {
						subtitle = $"Fødselsdato: {item.PlayerBirthdate.FormatDateDDMMYYYY ()}";
						subtitle += $"\r\nSport: {item.SportName}";
					}
					else {
						subtitle = $"Sport: {item.SportName}";
					}
					
					subtitle += $"\r\nKlub: {item.ClubName}";
					subtitle += $"\r\nAnmodet: {item.Created.FormatDayMonthYearVerbose ()}";

					var listItemModel = new ListItemModel {
						CellIdentifier = TileIdentifier.ListItem.ToString (),
						TileConfiguration = listItemTileConfig,
						Title = title,
						Subtitle = subtitle,
						ShowChevron = true,
						Payload = item
					};

					listItems.Add (listItemModel);
				});

				FlatListItems = listItems;
			}
			else {
				// The failure flag set by GetListPlayerCertificateRequestImpl takes priority over
				// the plain no-data notice.
				if (DidFailLoadingList) {
					FlatListItems = ListItemModelFactory.NoDataDescription.List (FailedLoadingListMessage);
					return;
				}

				ShowNoData ();
			}
		}

		public FormListItemTileConfiguration GetListFilterControlConfiguration ()
		{
			// The keys "date_from", "date_to" and "request_status" must match those the handlers
			// pass to UpdateFormDropdownButtonLabelText. Filters take effect only through the
			// apply button, which calls LoadList; reset just changes the fields and labels.
			return CreateListFilterControlConfiguration (
				CreateDropdownButtonConfiguration ("date_from", "Dato fra", TXT.NotChosen, () => PickDateFrom()),
				CreateDropdownButtonConfiguration ("date_to", "Dato til", TXT.NotChosen, () => PickDateTo()),
				CreateDropdownButtonConfiguration ("request_status", "Status", TXT.NotChosen, () => PickRequestStatus(_selectedRequestStatus)),
				CreateButtonGroup (() => ResetFilters (), () => LoadList (), "Nulstil", "Anvend"));
		}

		private void PickRequestStatus (RequestStatusModel initialValue)
		{
			if (_availableRequestStatuses.NotNullAndAny ()) {
				var items = new List<PickerSheetListItemModel> ();

				// One array supplies both the picker items and FindIndex, so the preselected index
				// matches item order; with no initial value or no match, the index is -1.
				var reqStatuses = _availableRequestStatuses.ToArray();
				
				reqStatuses.ForEach (x => items.Add (new PickerSheetListItemModel {
					Title = x.Name,
					Payload = x,
					ItemSelected = (x) => HandleRequestStatusPicked ((RequestStatusModel)((PickerSheetListItemModel)x).Payload)
				}));

				RequestPickerSheet (TXT.Pick, items.ToArray (), null, initialValue != null ? Array.FindIndex (reqStatuses, x => x.Id == initialValue.Id) : -1);
			}
		}

		private void HandleRequestStatusPicked (RequestStatusModel requestStatus)
		{
			_selectedRequestStatus = requestStatus;

			// A null status clears the label to an empty string.
			UpdateFormDropdownButtonLabelText (ListFilterConfiguration, "request_status", requestStatus?.Name ?? "");
		}

		private void PickDateFrom ()
		{
			// An unset from-date starts the picker at DateTime.Now.Midnight().
			var initialValue = _dateFrom.Ticks > 0 ? _dateFrom : DateTime.Now.Midnight ();

			PickDate (initialValue, (dt) => {
				HandleDateFromPicked (dt);
			});

			// When no date was chosen yet, the default is stored at once, so the filter holds it
			// even if the picker callback never fires.
			if (_dateFrom.Ticks == 0) {
				HandleDateFromPicked (initialValue);
			}
		}

		private void PickDateTo ()
		{
			// Example: an unset to-date starts at Midnight() of now plus one month, so the default
			// range spans one month.
			var initialValue = _dateTo.Ticks > 0 ? _dateTo : DateTime.Now.Midnight ().AddMonths (1);

			PickDate (initialValue, (dt) => {
				HandleDateToPicked (dt);
			});

			if (_dateTo.Ticks == 0) {
				HandleDateToPicked (initialValue);
			}
		}

		private void HandleDateFromPicked (DateTime date)
		{
			_dateFrom = date;

			// ResetFilters passes default(DateTime), which this turns back into the TXT.NotChosen
			// label.
			UpdateFormDropdownButtonLabelText (ListFilterConfiguration, "date_from", date.Ticks > 0 ? date.FormatDateDDMMYYYY () : TXT.NotChosen);
		}

		private void HandleDateToPicked (DateTime date)
		{
			_dateTo = date;

			UpdateFormDropdownButtonLabelText (ListFilterConfiguration, "date_to", date.Ticks > 0 ? date.FormatDateDDMMYYYY () : TXT.NotChosen);
		}

		private void ResetFilters () {
			// Resets date filters
			HandleDateFromPicked (default (DateTime));
			HandleDateToPicked (default (DateTime));

			// Take first item in wait-list of selectable requeststatuses
			if (_availableRequestStatuses.NotNullAndAny ()) {
				_selectedRequestStatus = _availableRequestStatuses[0];
				HandleRequestStatusPicked (_selectedRequestStatus);
			}
			else {
				HandleRequestStatusPicked (null);
			}
		}

		private async Task<List<RequestStatusModel>> GetRequestStatuses ()
		{
			if (_availableRequestStatuses == null) {
				// If the service returns null, the field stays null and the next load tries again.
				_availableRequestStatuses = await ServiceAPI.KlubOffice.GetListClubAssignmentRequestStatus ();

				// Select first result by default
				if (_availableRequestStatuses.NotNullAndAny ()) {
					_selectedRequestStatus = _availableRequestStatuses[0];

					// Update list-filter UI
					HandleRequestStatusPicked (_selectedRequestStatus);
				}
			}

			return _availableRequestStatuses;
		}

		private async Task<List<PlayerCertificateRequestModel>> GetListPlayerCertificateRequestImpl ()
		{
			// DataVersion counts loads; only the first load (DataVersion 1) creates a throttle,
			// which is awaited after the response arrives.
			DataVersion++;
			IsBusy = true;

			Throttle throttle = null;
			if (DataVersion == 1) {
				throttle = Throttle.Initialize();
			}

			// Do not ask server for a new start point of requests for each change in filter-input
			if (_availableRequestStatuses.NullOrEmpty ()) {
				await GetRequestStatuses ();
			}

			// Do not pursue server-call if we havent found available request-statuses
			if (_selectedRequestStatus == null) {
				// BuildList then runs with Requests unchanged (null on a first load), so the "no
				// requests" notice is shown.
				IsBusy = false;
				return null;
			}
			
			// Unset dates are sent as default DateTime values.
			var responseRequests = await ServiceAPI.KlubOffice.GetListPlayerCertificateRequest (ClubAccess.FodaClubId, _selectedRequestStatus?.Id ?? 0, _dateFrom, _dateTo);

			if (throttle != null) {
				await throttle.Finalize ();
			}

			IsBusy = false;

			// A null response counts as failure: Requests becomes an empty list and the flag makes
			// BuildList show the failure message.
			if (responseRequests != null) {
				Requests = responseRequests;
			} else {
				Requests = new List<PlayerCertificateRequestModel>();
				DidFailLoadingList = true;
			}

			// Collapses the filter panel after each completed fetch.
			ListFilterConfiguration?.SetExpandebleState?.Invoke (ExpandableState.Collapsed);

			return responseRequests;
		}

		protected override async void HandleMemberPicked (MemberModel member)
		{
			// If the first-name confirmation against the request's player name fails, the
			// selection and the details stay unchanged.
			if (await GetMemberConfirmationByFirstName (member, _selectedRequest.PlayerName)) {
				
				_selectedMember = member;

				PlayerCertificateRequestDetailModel requestDetailAfterMemberPicked = null;
				// A member with Guid.Empty gets no refetch, so the question controls stay hidden.
				if (_selectedMember != null && _selectedMember.MemberId != Guid.Empty) {
					requestDetailAfterMemberPicked = await ServiceAPI.KlubOffice.GetPlayerCertificateRequest (_selectedRequest.Id, ClubAccess.ClubId, _selectedMember.MemberId);
				}

				// Replaces the details and shows the controls that ShouldHide… hid on load when
				// MemberId was null.
				if (requestDetailAfterMemberPicked != null) {
					_selectedRequestDetails = requestDetailAfterMemberPicked;

					ActiveQuestionnaireViewInteraction.ShowQuestionControls?.Invoke ();
					ActiveQuestionnaireViewInteraction.ShowNextPageButton?.Invoke ();
				}
			}
		}

		protected override List<FormListItemTileConfiguration> GetQuestionnairePrependableControlConfigurations (int pageIndex)
		{
			// Only the first questionnaire page gets the player header; other pages return null.
			if (pageIndex == 0) {
				var controlConfigs = new List<IControlConfiguration>();

				var textItems = new List<AttributedTextItem> {
					new AttributedTextItem().Bold (_selectedRequest.PlayerName, StyleManager.AppFont.BodyLarge.Size)
				};

				// The birthdate line appears only when Person is a PersonModel with a DOB.
				if (_selectedRequestDetails.Person is PersonModel player) {
					if (player.DOB != null) {
						textItems.Add (AttributedTextItem.Newline);
						textItems.Add (new AttributedTextItem ().SetText (_selectedRequestDetails.Person.DOB.Value.FormatDateDDMMYYYY ()));
					}
				}

				if (_selectedRequestDetails.ClubName.HasVisibleCharacters()) {
					textItems.Add (AttributedTextItem.Newline);
					textItems.Add (new AttributedTextItem ().SetText (_selectedRequestDetails.ClubName));
				}

				textItems.Add (AttributedTextItem.Newline);
				textItems.Add (new AttributedTextItem ().Regular ("Status: "));
				textItems.Add (new AttributedTextItem ().Semibold (_selectedRequest.StatusName));

				controlConfigs.Add (CreateNamedEntityViewConfiguration ("player_info", 
					new ImageReference (reference: Lib.AppResources.GetProfileDummyImageResName ()),
					null,
					textItems.ToArray ()
				));
				
				// The member picker appears under the same condition, MemberId null, that hides
				// the questions and next button on page 0.
				if (_selectedRequestDetails.MemberId == null) {
					controlConfigs.Add (CreateDropdownButtonConfiguration ("member_picker", "Find medlem", () => PickMember (_selectedMember, _selectedRequestDetails.SportId, _selectedRequestDetails.PlayerBirthdate)));
				}
				
				return new List<FormListItemTileConfiguration> { CreateFormConfiguration ("Anmodet spiller", false, controlConfigs.ToArray ()) };
			}

			return null;
		}

		/// <summary>
		/// Adapter that routes questionnaire callbacks to this view model's selection state.
		/// </summary>
		private class PlayerCertQuestionnaireSource : QuestionnaireSource
		{
			private KlubOfficePlayerCertificateRequestListViewModel _viewModel;

			public PlayerCertQuestionnaireSource(KlubOfficePlayerCertificateRequestListViewModel viewModel) {
				_viewModel = viewModel;
			}

			public override List<FormListItemTileConfiguration> GetPrependableControlConfigurations(int pageIndex) {
				return _viewModel.GetQuestionnairePrependableControlConfigurations(pageIndex);
			}

			public override bool ShouldHideQuestionControlsOnLoad(int pageIndex) {
				if (pageIndex == 0) {
					// With no details loaded, nothing is hidden.
					if (_viewModel._selectedRequestDetails != null) {
						return _viewModel._selectedRequestDetails.MemberId == null;
					}
				}
				return false;
			}

			public override bool ShouldHideNextPageButtonOnLoad(int pageIndex) {
				if (pageIndex == 0) {
					if (_viewModel._selectedRequestDetails != null) {
						return _viewModel._selectedRequestDetails.MemberId == null;
					}
				}
				return false;
			}

			/// <summary>
			/// The end of the questionnaire leads into ActiveQuestionnaireFinish, which opens the
			/// detail page.
			/// </summary>
			public override void EndPageWillDismiss() {
				_viewModel.ActiveQuestionnaireFinish();
			}
		}

		protected override async void ActiveQuestionnaireFinish ()
		{
			// Wait for dismiss animation of questionnaire for finish before we go us perform the next part of flow.
			await Task.Delay (450);

			// _selectedMember may still be null if no member was picked; the answers are read
			// before the questionnaire references are cleared below.
			RequestPage (new KlubOfficePlayerCertificateRequestPageRequest (_selectedRequest, ClubAccess, _selectedMember, _selectedRequestDetails, GetActiveQuestionnaireAnswers ()));

			// Counter memory-leak
			ActiveQuestionnaireViewInteraction = null;
			ActiveQuestionnaire = null;
		}

		/// <summary>
		/// Used on paths without a questionnaire, so the page request carries only the request and
		/// club access.
		/// </summary>
		private void ActuallySelectedRequest (PlayerCertificateRequestModel requestModel, ClubAccessModel clubAccess)
		{
			RequestPage (new KlubOfficePlayerCertificateRequestPageRequest (requestModel, clubAccess));
		}

		private void BeignOpenPlayerCertAutoQuestionnarie (int id) {
			// Passes this view model into the source so the questionnaire can read the current
			// selection.
			BeginOpenQuestionnarie (id, "Anmodning om spillercertifikat", new PlayerCertQuestionnaireSource(this));
		}
	}
}
