/*
 * Drives a club-office page that shows one request for an additional player permission and lets
 * the user approve or reject it. The constructor keeps the list row from the page request.
 * InitForms fetches the detail model, builds three hidden tiles (player info, request info,
 * reject/accept buttons), and then FillForms writes the real text rows into them and reveals them.
 * Accept opens a form dialog, which may hold department and team dropdowns whose option lists are
 * loaded on first use. Reject opens a text prompt. Both paths end in the same approval service
 * call with approve set to true or false, and close the view on success.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class KlubOfficePlayerCertificateAdditionalPermissionViewModel : KlubOfficeDetailsViewModelBase
	{
		/// <summary>
		/// Read once at construction from the local user and sent as userId in both the approval
		/// and the rejection call.
		/// </summary>
		readonly		int										_userId;
						
		/// <summary>
		/// Comes from the page request; supplies the Id used to fetch the detail model and the
		/// person shown in the header title.
		/// </summary>
		PlayerCertificateAdditionalPermissionModel?				_listModel;
		/// <summary>
		/// Stays null until the fetch in InitForms succeeds; FillForms, the pickers and both post
		/// methods read it.
		/// </summary>
		PlayerCertificateAdditionalPermissionModel?				_detailModel;
		/// <summary>
		/// Kept as fields so FillForms can push text through UpdateText and reveal the tiles
		/// through SetTileVisible after InitForms has created them.
		/// </summary>
		TwoColumnTextListItemTileConfiguration?					_playerInfoTileConfig;
		TwoColumnTextListItemTileConfiguration?					_requestInfoTileConfig;
		DualButtonTileConfiguration?							_submitButtonsTileConfig;
		/// <summary>
		/// Holds the dual-button list item so the post methods can switch its activity indicators
		/// on and off.
		/// </summary>
		ListItemModel?											_submitButtonsTileModel;
		/// <summary>
		/// Cached option list, fetched on the first pick and reused afterwards; a fetch is
		/// attempted again only while the cache is null or empty.
		/// </summary>
		List<KOClubDepartment>?									_availableDepartments;
		/// <summary>
		/// Selected values are sent as ids on approval, falling back to 0 when nothing was picked.
		/// </summary>
		KOClubDepartment?										_selectedDepartment;
		List<KOClubTeam>?										_availableTeams;
		KOClubTeam?												_selectedTeam;

		/// <summary>
		/// Recreated each time the accept dialog opens; the picked handlers write the chosen name
		/// into whichever instance is current.
		/// </summary>
		DropdownButtonConfiguration?							_acceptDialogDepartmentDropdown;
		DropdownButtonConfiguration?							_acceptDialogTeamDropdown;
		
		/// <summary>
		/// Updated on every text change in the accept dialog and never cleared, so a remark typed
		/// earlier is still sent if the dialog is reopened and left untouched.
		/// </summary>
		string?													_acceptRemark;

		/// <summary>
		/// Falls back to an empty title when the list model or its person is null.
		/// </summary>
		string 													PageHeaderTitle			=> _listModel?.Person != null ? _listModel.Person.FullName() : "";			
						
		public KlubOfficePlayerCertificateAdditionalPermissionViewModel(KlubOfficePlayerCertificateAdditionalPermissionPageRequest pageRequest) 
			: base(pageRequest.ClubAccess)
		{
			_listModel						= pageRequest.ListModel;
			_userId							= AuthorizationUtils.LocalUser.UserID;
			AnalyticsTrackingSegment		= TrackingAppSegment.KO;
		}
		
		public override void OnAssociatedViewStart()
		{
			// The base start logic runs before the header is built.
			base.OnAssociatedViewStart();
			
			InitPageHeaderItems();
		}

		protected override void InitPageHeaderItems()
		{
			// The header is built only once, so later view starts reuse the existing items.
			if(PageHeaderItems != null)
				return;

			List<TileModel> pageHeaderItems =  new();

			PageHeaderConfiguration = new PageHeaderConfiguration
			{
				Title = PageHeaderTitle,
				Summary = "Anmodning om supplerende spillertilladelse",
				SummaryTextAlignment = TextAlignment.Center,
			};
			// The floating header tile carries PageHeaderConfiguration in Extras, and a gray
			// content header tile follows it.
			pageHeaderItems.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
				Extras = PageHeaderConfiguration
			});

			pageHeaderItems.Add(new TileModel
			{
				CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
				CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
			});

			PageHeaderItems = pageHeaderItems;
		}

		public async void InitForms() 
		{
			// Waits 350 ms before showing the spinner and starting the fetch.
			await Task.Delay(350);

			ShowHudSpinner("Indlæser anmodning...");
			
			// Requires the page request to have supplied a list model; its Id and the club's
			// FodaClubId select the request.
			_detailModel = await ServiceAPI.KlubOffice.GetPlayerCertificateAdditionalPermission(_listModel!.Id, ClubAccess.FodaClubId);

			// On a failed fetch the spinner is dismissed and the list becomes a single error
			// description, so no tiles or buttons are ever built.
			if (_detailModel == null)
			{
				DismissHud();
				
				ScrollViewListItems = ListItemModelFactory.NoDataDescription.List(TXT.DefaultErrorMessage);
				return;
			}

			// The assignment inside the initializer stores the button model for later indicator
			// toggling. All three tiles start hidden, so their placeholder rows never show before
			// FillForms replaces them.
			ScrollViewListItems = new List<ListItemModel>(3)
			{
				InitPlayerInfoTile(),
				InitRequestInfoTile(),
				
				(_submitButtonsTileModel = ListItemModelFactory.DualButton(InitSubmitButtons(), true)),
			};

			await Task.Delay(200);
			// FillForms runs 200 ms after the list is set. Its UpdateText and SetTileVisible calls
			// use ?.Invoke, so they are skipped silently while those delegates are still null.
			FillForms();
			
			DismissHud();
		}
		
		ListItemModel InitPlayerInfoTile() 
		{
			List<TextRow> textRowsLeft = new();
			List<TextRow> textRowsRight = new();

			// Placeholder row only; the tile is hidden until FillForms replaces the rows.
			textRowsLeft.Add(new TextRow("Lorem") { TextColor = StyleManager.AppColor.FootballBlack.ColorInfo });
			textRowsRight.Add(new TextRow("Ipsum"));

			// Columns split 37% label and 63% value.
			_playerInfoTileConfig = new TwoColumnTextListItemTileConfiguration
			{
				ShowVisualClickEffect = false,
				ColumnWeights = new(0.37f, 0.63f),
				LeftTextRows = textRowsLeft.ToArray(),
				RightTextRows = textRowsRight.ToArray(),
				AddExtraTopAndBottomPadding = true,
				InitiallyHidden = true,
				LeftTextRowsInteractive	= false,
				RightTextRowsInteractive= false
			};
			_playerInfoTileConfig.TextConfiguration.RightTextAligment = HorizontalAlignment.Left;
			
			// Both flags are fixed to true, so all three contact buttons are enabled; the mobile
			// button also reads addSMS.
			bool addSMS					= true;
			bool addMail				= true;
			
			List<ButtonConfiguration> buttons = new()
			{
				new ButtonConfiguration()
					.SetIdentifier("email")
					.SetText("Email")
					.SetIconBundleResource("Email_80")
					.SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetEnabled(addMail)
					.SetButtonAction((_) => HandleEmailButtonClicked(_detailModel?.Person)),
				new ButtonConfiguration()
					.SetIdentifier("sms")
					.SetText("SMS")
					.SetIconBundleResource("Feedback_80")
					.SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetEnabled(addSMS)
					.SetButtonAction((_) => HandleSMSButtonClicked(_detailModel?.Person)),
				new ButtonConfiguration()
					.SetIdentifier("mobile")
					.SetText("Mobil")
					.SetIconBundleResource("Phone_80")
					.SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
					.SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
					.SetEnabled(addSMS)
					.SetButtonAction((_) => HandleMobileButtonClicked(_detailModel?.Person))
			};
			
			// The buttons sit in a horizontal row at the tile bottom, with separators along the
			// top edge and between buttons.
			_playerInfoTileConfig.BottomAnchoredButtonGroupConfiguration	= new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
				buttons.ToArray());

			return new(){
				Title = TXT.Player,
				CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
				TileConfiguration = _playerInfoTileConfig
			};
		}

		ListItemModel InitRequestInfoTile() 
		{
			List<TextRow> textRowsLeft = new();
			List<TextRow> textRowsRight = new();

			textRowsLeft.Add(new TextRow("Lorem") { TextColor = StyleManager.AppColor.FootballBlack.ColorInfo });
			textRowsRight.Add(new TextRow("Ipsum"));

			_requestInfoTileConfig = new TwoColumnTextListItemTileConfiguration
			{
				ShowVisualClickEffect = false,
				ColumnWeights = new(0.37f, 0.63f),
				LeftTextRows = textRowsLeft.ToArray(),
				RightTextRows = textRowsRight.ToArray(),
				AddExtraTopAndBottomPadding = true,
				InitiallyHidden = true,
				LeftTextRowsInteractive	= false,
				RightTextRowsInteractive= false
			};
			_requestInfoTileConfig.TextConfiguration.RightTextAligment = HorizontalAlignment.Left;
			
			return new(){
				Title = "Anmodning",
				CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
				TileConfiguration = _requestInfoTileConfig
			};
		}

		/// <summary>
		/// The tuple puts Reject first and Accept second; PostRejection toggles "left_button" and
		/// PostAcceptance toggles "right_button".
		/// </summary>
		DualButtonTileConfiguration InitSubmitButtons() 
		{
			_submitButtonsTileConfig = new DualButtonTileConfiguration()
			{
				ButtonConfigurations = (
					new ButtonConfiguration()
						.SetText(TXT.Reject)
						.SetStyle(ButtonConfiguration.ColorStyle.Primary)
						.SetSize(SizeCategory.Large)
						.SetAlignment(Alignment.Center)
						.SetAction(HandleRejectButtonClicked),
					
					new ButtonConfiguration()
						.SetText(TXT.Accept)
						.SetStyle(ButtonConfiguration.ColorStyle.Success)
						.SetSize(SizeCategory.Large)
						.SetAlignment(Alignment.Center)
						.SetAction(HandleAcceptButtonClicked)),

				InitiallyHidden = true
			};
			
			return _submitButtonsTileConfig;
		}

		void FillForms() 
		{
			if(_detailModel == null) 
				return;

			List<AttributedTextItem> leftRows	= new();
			List<AttributedTextItem> rightRows	= new();
			
			//Info om spillere
			if(_detailModel.Person != null)
			{
				// The row is added only when the first name has visible characters, but it shows
				// the full name.
				if(_detailModel.Person.FirstName.HasVisibleCharacters()) 
				{
					var (leftItem, rightItem) = GetTwoColumnInformationRow("Spiller", _detailModel.Person.FullName());

					leftRows.Add(leftItem!);
					rightRows.Add(rightItem!);
				}			
				
				// DOB is nullable; the pattern accepts only a non-null value with positive ticks,
				// so a default DateTime is skipped. It is formatted with "-" as separator.
				if(_detailModel.Person.DOB is { Ticks: > 0 }) 
				{
					var (leftItem, rightItem) = GetTwoColumnInformationRow("Fødselsdato", _detailModel.Person.DOB?.FormatDateDDMMYYYY("-"));

					leftRows.Add(leftItem!);
					rightRows.Add(rightItem!);
				}
									
				if(_detailModel.Person.Address.HasVisibleCharacters()) 
				{
					var (leftItem, rightItem) = GetTwoColumnInformationRow("Adresse", _detailModel.Person.Address);

					leftRows.Add(leftItem!);
					rightRows.Add(rightItem!);
				}
				
				if(_detailModel.Person.ZipCity.HasVisibleCharacters()) 
				{
					var (leftItem, rightItem) = GetTwoColumnInformationRow("Postnr. By", _detailModel.Person.ZipCity);

					leftRows.Add(leftItem!);
					rightRows.Add(rightItem!);
				}
				
				// The player tile gets new rows only when a person exists; otherwise it keeps its
				// placeholder rows but is still revealed below.
				_playerInfoTileConfig!.TextConfiguration.UpdateText?.Invoke((leftRows.ToArray(), rightRows.ToArray()));
			}
			
			// Fresh lists so the request tile does not repeat the player rows.
			leftRows	= new();
			rightRows	= new();
			
			if(_detailModel.MotherClubName.HasVisibleCharacters()) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Nuv. klub", _detailModel.MotherClubName);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
			
			if(_detailModel.CurrentRowAndPoolName.HasVisibleCharacters()) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Nuv. hold", _detailModel.CurrentRowAndPoolName);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
			
			if(_detailModel.ClubName.HasVisibleCharacters()) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Sup. klub", _detailModel.ClubName);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
			
			if(_detailModel.CategoryName.HasVisibleCharacters()) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Type", _detailModel.CategoryName);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
			
			if(_detailModel.RowName.HasVisibleCharacters()) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Række", _detailModel.RowName);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
		
			// Created is not nullable, so a default value (0 ticks) is treated as missing.
			if(_detailModel.Created.Ticks > 0) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Oprettet", _detailModel.Created.FormatDateDDMMYYYY("-"));
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}

			if(_detailModel.CreatedByPersonName.HasVisibleCharacters()) 
			{
				var (leftItem, rightItem) = GetTwoColumnInformationRow("Oprettet af", _detailModel.CreatedByPersonName);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
			
			if(_detailModel.Remark.HasVisibleCharacters())
			{
				// Both cells start with a newline so the remark label and text stay aligned, with
				// a blank line before them.
				var (leftItem, rightItem) = GetTwoColumnInformationRow("\nKommentar", "\n" + _detailModel.Remark);
				
				leftRows.Add(leftItem!);
				rightRows.Add(rightItem!);
			}
			
			_requestInfoTileConfig!.TextConfiguration.UpdateText?.Invoke((leftRows.ToArray(), rightRows.ToArray()));
			
			// All three tiles are revealed together once their text is set.
			_playerInfoTileConfig!.SetTileVisible?.Invoke(true);
			_requestInfoTileConfig.SetTileVisible?.Invoke(true);
			_submitButtonsTileConfig!.SetTileVisible?.Invoke(true);
		}

		async void PickDepartment(KOClubDepartment? initialValue)
		{
			if(_detailModel == null)
			{
				NotifyInputBlocked("Data ikke tilgængelig");
				return;
			}
			
			// The department list is fetched for the club and the request's SportId; a null
			// response leaves the cached value unchanged.
			if(_availableDepartments.NullOrEmpty()) 
			{
				List<KOClubDepartment>? updatedList = await ClubAPI.GetKOClubDepartmentList(ClubAccess.ClubId, _detailModel.SportId);

				if(updatedList != null) 
					_availableDepartments = updatedList;
			}
			
			if(_availableDepartments.NullOrEmpty()) 
			{
				NotifyInputBlocked(TXT.NoOptionsAvailable);
				return;
			}
			
			List<PickerSheetListItemModel>? items = new();

			var array = _availableDepartments!.ToArray();
			
			// Each picker item carries its department as Payload, and the selection callback casts
			// it back.
			array.ForEach(x => items.Add(new PickerSheetListItemModel()
			{
				Title = x.Name,
				Payload = x,
				ItemSelected = (a) => {
					
					var item = (PickerSheetListItemModel)a;					
					HandleDepartmentPicked((KOClubDepartment)item.Payload);
				}
			}));
					
			// FindIndex returns -1 when initialValue is null or not in the list; that index is
			// passed as the picker's initial position.
			RequestPickerSheet("Vælg afdeling", items.ToArray(), null,
				Array.FindIndex(array, x => x.Id == initialValue?.Id));
		}

		/// <summary>
		/// Needs the accept dialog's dropdown to exist; OnUpdated is invoked so the dropdown shows
		/// the new name.
		/// </summary>
		void HandleDepartmentPicked(KOClubDepartment department) 
		{
			_selectedDepartment							 = department;
			
			_acceptDialogDepartmentDropdown!.Info.Text = _selectedDepartment?.Name ?? "";
			_acceptDialogDepartmentDropdown.Info.OnUpdated?.Invoke(_acceptDialogDepartmentDropdown.Info);
		}

		async void PickTeam(KOClubTeam? initialValue)
		{
			if(_detailModel == null)
			{
				NotifyInputBlocked("Data ikke tilgængelig");
				return;
			}
			
			// Same lazy loading as departments, using the team list for the club and sport.
			if(_availableTeams.NullOrEmpty()) 
			{
				List<KOClubTeam>? updatedList = await ClubAPI.GetKOClubTeamList(ClubAccess.ClubId, _detailModel.SportId);

				if(updatedList != null) 
					_availableTeams = updatedList;
			}
			
			if(_availableTeams.NullOrEmpty()) 
			{
				NotifyInputBlocked(TXT.NoOptionsAvailable);
				return;
			}

			List<PickerSheetListItemModel>? items = new();

			var array = _availableTeams!.ToArray();
			
			array.ForEach(x => items.Add(new PickerSheetListItemModel()
			{
				Title = x.Name,
				Payload = x,
				ItemSelected = (a) => {
					
					var item = (PickerSheetListItemModel)a;					
					HandleTeamPicked((KOClubTeam)item.Payload);
				}
			}));

			RequestPickerSheet(TXT.PickTeam, items.ToArray(), null,
				Array.FindIndex(array, x => x.Id == initialValue?.Id));
		}

		/// <summary>
		/// Mirrors HandleDepartmentPicked for the team dropdown.
		/// </summary>
		void HandleTeamPicked(KOClubTeam team) 
		{
			_selectedTeam							 = team;
			
			_acceptDialogTeamDropdown!.Info.Text = _selectedTeam?.Name ?? "";
			_acceptDialogTeamDropdown.Info.OnUpdated?.Invoke(_acceptDialogTeamDropdown.Info);
		}
		
		void HandleAcceptButtonClicked()
		{
			List<IControlConfiguration> controls = new();

			// When Global.IsDevDebug is set, the loaded model is changed so CreateMember is true
			// with placeholder text, making the dropdowns appear; the change lasts as long as the
			// model.
			if(Global.IsDevDebug) 
			{
				if(_detailModel!.CreateMember == false) 
				{
					_detailModel.CreateMember		= true;
					_detailModel.CreateMemberText	= TXT.LoremIpsumShort;
				}
			}
			
			// Department and team are offered only when CreateMember is set; otherwise any earlier
			// selections, or null and thus id 0, are sent.
			if(_detailModel!.CreateMember) 
			{
				controls.Add(_acceptDialogDepartmentDropdown = CreateDropdownButtonConfiguration("department", "Afdeling", null, () => PickDepartment(_selectedDepartment)));		       
				controls.Add(_acceptDialogTeamDropdown		 = CreateDropdownButtonConfiguration("team", TXT.Team, null, () => PickTeam(_selectedTeam)));
			}
			
			controls.Add(CreateMultilineTextInputConfiguration(identifier: "remark", initialText: "", placeholder: "Evt. bemærkning", placeholderIsFloating: false, isNumeric: false, textChanged: input => _acceptRemark = input));
			
			// NullIfEmpty makes an empty CreateMemberText give no message; Approve calls
			// PostAcceptance.
			RequestFormControlsFootballDialog(
				title: TXT.ApproveRequest,
				message: _detailModel.CreateMemberText.NullIfEmpty(),
				leadingAction: null,
				trailingAction: SSAction.Submit(TXT.Approve, (x) => PostAcceptance()),
				formControlConfigurations: controls.ToArray());
		}
		
		void HandleRejectButtonClicked() 
		{
			// The alert is shown only when both models are null.
			if(_detailModel == null && _listModel == null)
			{
				ShowAlertDialog("Der mangler data for at udføre handlingen", TXT.Info);
				return;
			}
			
			RequestTextPromptFootballDialog(
				title: TXT.RejectRequest,
				textPromptLabelText: "Evt. bemærkning",
				enableEmailAuthCompat: false,
				outputRequirements: TextPromptOutputRequirements.None(),
				leadingAction: null, 
				trailingAction: SSAction.Submit(TXT.Reject, true, (x) => PostRejection((string)x.Payload!)));
		}
		
		async void PostAcceptance()
		{
			// Waits 250 ms, then shows the indicator on the accept side while the request runs.
			await Task.Delay(250);
			
			_submitButtonsTileModel!.ActivityIndicator.On("right_button");
						
			// A Throttle is started before the service call and awaited through Finalize after it,
			// before the indicator is turned off.
			Throttle t = Throttle.Initialize();

			var result = await ServiceAPI.KlubOffice.ApprovePlayerCertificateAdditionalPermission(
				id 					: _detailModel!.Id,
				clubId				: ClubAccess.FodaClubId,
				userId				: _userId,
				approve				: true,
				departmentId		: _selectedDepartment?.Id ?? 0,
				teamId				: _selectedTeam?.Id ?? 0,
				remark				: _acceptRemark);
		
			await t.Finalize();
						
			_submitButtonsTileModel!.ActivityIndicator.Off("right_button");
			
			// A non-null result shows its own message: on success the alert is awaited and the
			// view closes 250 ms later, on failure the view stays open. A null result shows the
			// generic update error.
			if(result != null)
			{
				if(result.IsSuccess) 
				{
					await AwaitAlertDialog(result.MessageText, TXT.Info);
					
					await Task.Delay(250);
					RequestCloseView();
				}
				else
					ShowAlertDialog(result.MessageText, TXT.Info);
			}
			else
				ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error);
		}
		
		/// <summary>
		/// Follows PostAcceptance step for step but sends approve false, department and team ids of
		/// 0, and the remark from the prompt.
		/// </summary>
		async void PostRejection(string remark) 
		{
			await Task.Delay(250);
			
			_submitButtonsTileModel!.ActivityIndicator.On("left_button");
						
			Throttle t = Throttle.Initialize();

			var result = await ServiceAPI.KlubOffice.ApprovePlayerCertificateAdditionalPermission(
				id 					: _detailModel!.Id,
				clubId				: ClubAccess.FodaClubId,
				userId				: _userId,
				approve				: false,
				departmentId		: 0,
				teamId				: 0,
				remark				: remark);
		
			await t.Finalize();
						
			_submitButtonsTileModel!.ActivityIndicator.Off("left_button");
			
			if(result != null)
			{
				if(result.IsSuccess) 
				{
					await AwaitAlertDialog(result.MessageText, TXT.Info);
					
					await Task.Delay(250);
					RequestCloseView();
				}
				else
					ShowAlertDialog(result.MessageText, TXT.Info);
			}
			else
				ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error);
		}
	}
}
