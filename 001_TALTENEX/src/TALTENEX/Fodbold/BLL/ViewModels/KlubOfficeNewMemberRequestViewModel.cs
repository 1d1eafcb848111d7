/*
 * Drives a club-office screen for reviewing one pending new-member request. It loads the full
 * request by id, copies it into an editable member model, builds forms whose inputs and pickers
 * write back into that model, and then approves or rejects the request through the service API.
 * The page header is built on view start, but InitForms must complete before any picker or submit
 * button can work, because it sets _request, the form configurations and the button tile. A
 * successful approval can open a player-certificate questionnaire, whose nested source routes its
 * callbacks back here. Approval, rejection and questionnaire completion or abort each end in a
 * mail dialog that can notify the new member and then pops two levels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Questionnaire;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using static AlreTor.BLL.StringExtensions;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;
using static System.Threading.Tasks.Task;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Auth;
using static TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using Country = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Country;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	/// <summary>
	/// Reviews a single request identified by the page request's MemberNewId; all editing happens
	/// on _newMember until Accept sends it.
	/// </summary>
	public class KlubOfficeNewMemberRequestViewModel : ViewModelBase
	{
		/// <summary>
		/// _userId is captured once from the signed-in local user and is sent as the acting user on
		/// reject and mail calls, and through _newMember.UserId on approve.
		/// </summary>
		private readonly int _userId,_sportId;

		// MemberNew
		private NewMemberRequestModel _sourceRequest,_request;

		/// <summary>
		/// Payload for approval: every text input callback and pick handler writes into this
		/// instance, and FillNewMember seeds it from the loaded request.
		/// </summary>
		private KONewMemberModel _newMember = new KONewMemberModel();

		/// <summary>
		/// Supplies FodaClubId for mail recipients and ClubId for mail template texts, and is
		/// handed on to the mail dialog.
		/// </summary>
		private ClubAccessModel _clubAccess;

		// editable
		private FormListItemTileConfiguration _teamForm,
											_memberForm,
											_contactInfoForm,
											_contactEmailsFormConfig;

		/// <summary>
		/// Kept so the accept and reject handlers can toggle the activity indicators keyed
		/// "right_button" and "left_button" on the dual-button tile.
		/// </summary>
		private ListItemModel _submitButtonsTileModel;

		// payload
		private DBReturnStatus _approvalResult;
		// editable fields
		private ClubModel _selectedPreviousClub;
		/// <summary>
		/// The _selected* fields mirror the dropdown labels and are the initial values passed to
		/// the pickers when they are reopened.
		/// </summary>
		private KOClubTeam _selectedTeam;
		/// <summary>
		/// Default value has zero ticks, which the birthdate picker treats as unset and replaces
		/// with today's date.
		/// </summary>
		private DateTime _selectedMemberBirthDate;
		private PersonGender _selectedMemberGender;
		private Country _selectedMemberCountry;

		/// <summary>
		/// Falls back to a fixed title when the page was opened without a source request.
		/// </summary>
		private string PageHeaderTitle => _sourceRequest == null ? "Indmeldelse" : NewMemberRequestModelExtensions.FullName(_sourceRequest);
		/// <summary>
		/// Null only when there is no source request; otherwise department "A" with sport "B" gives
		/// "A (B)", either one alone gives just that one, and neither gives an empty string.
		/// </summary>
		private string PageHeaderSummary
		{
			get
			{
				if(_sourceRequest is null) return null;

				var summary = "";
				var hasDepartment = _sourceRequest.DepartmentName.HasVisibleCharacters();
				var hasSport = _sourceRequest.SportName.HasVisibleCharacters();

				if(hasDepartment && hasSport)
					summary = $"{_sourceRequest.DepartmentName} ({_sourceRequest.SportName})";
				else if(hasDepartment)
					summary = _sourceRequest.DepartmentName;
				else if(hasSport)
					summary = _sourceRequest.SportName;

				return summary;
			}
		}

		public KlubOfficeNewMemberRequestViewModel(KlubOfficeNewMemberRequestPageRequest pageRequest)
		{
			_sourceRequest = pageRequest.RequestModel;
			_clubAccess = pageRequest.ClubAccess;
			_userId = AuthorizationUtils.LocalUser.UserID;
			_sportId = pageRequest.SportId;
			AnalyticsTrackingSegment = TrackingAppSegment.KO;
		}

		/// <summary>
		/// The header is built here rather than in the constructor, after the base view start has
		/// run.
		/// </summary>
		public override void OnAssociatedViewStart()
		{
			base.OnAssociatedViewStart();
			InitPageHeaderItems();
		}
		protected override void InitPageHeaderItems()
		{
			// Guard keeps repeated view starts from rebuilding the header items.
			if(PageHeaderItems != null) return;

			var pageHeaderItems = new List<TileModel>();
			PageHeaderConfiguration = new PageHeaderConfiguration
			{
				Title = PageHeaderTitle,
				Summary = PageHeaderSummary,
				SummaryTextAlignment = TextAlignment.Center
			};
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

		/// <summary>
		/// Requires _request to be loaded; InitForms calls it before building any form because the
		/// forms read their initial values from _newMember.
		/// </summary>
		private void FillNewMember()
		{
			_request.CopyPropertiesTo(_newMember);
			// Id is taken from the source request, overriding whatever the property copy brought
			// across.
			_newMember.Id = _sourceRequest.MemberNewId;

			// A null request birth date leaves _newMember.BirthDate as copied; FillForms later
			// overwrites it anyway.
			if(_request.BirthDate.HasValue)
				_newMember.BirthDate = _request.BirthDate.Value.Ticks;

			_newMember.UserId = _userId;

			_newMember.ContactPersonEmails = _request.ContactPersonEmails;
			_newMember.GetPlayerCertificate = _request.SetGetPlayerCertificate;
		}

		/// <summary>
		/// Async void, so callers cannot await it; failures surface only through the HUD and list
		/// content set here.
		/// </summary>
		public async void InitForms()
		{
			// Waits 500 ms before showing the spinner and fetching.
			await Delay(500);

			ShowHudSpinner("Indlæser anmodning...");

			_request = await ServiceAPI.KlubOffice.GetNewMemberRequest(_sourceRequest.MemberNewId);
			// A null response replaces the list with an error description and stops, leaving the
			// forms and button tile unbuilt.
			if(_request is null)
			{
				DismissHud();

				ScrollViewListItems = ListItemModelFactory.NoDataDescription.List(TXT.DefaultErrorMessage);
				return;
			}

			FillNewMember();

			// Forms
			var forms = new List<ListItemModel>(5)
			{
				ListItemModelFactory.Create(TileIdentifier.FormListItem, InitTeamForm()),
				ListItemModelFactory.Create(TileIdentifier.FormListItem, InitMemberForm()),
				ListItemModelFactory.Create(TileIdentifier.FormListItem, InitContactInfoForm()),
				ListItemModelFactory.Create(TileIdentifier.FormListItem, InitContactEmailsFormConfig()),
				(_submitButtonsTileModel = ListItemModelFactory.DualButton(InitSubmitButtons(), true))
			};

			// Inserted at index 0, so the foreign-player notice appears above the team form, but
			// only when the request carries visible message text.
			if(_request.ForeingPlayerMessage.HasVisibleCharacters())
				forms.Insert(0, ListItemModelFactory.Create(TileIdentifier.FormListItem, InitForeignPlayerInfoForm()));

			// The list is assigned before FillForms, so the label updates that FillForms makes go
			// to form configurations already placed in the list.
			ScrollViewListItems = forms;

			await Delay(200);
			await FillForms();

			DismissHud();
		}

		/// <summary>
		/// Team and remark are always present; previous club and the certificate checkbox are added
		/// only when the request's Show* flags allow them.
		/// </summary>
		private FormListItemTileConfiguration InitTeamForm()
		{
			var genericFormControls = new List<IControlConfiguration>(2)
			{
				CreateDropdownButtonConfiguration("team",TXT.Team,null,
					() => PickTeam(_selectedTeam)),
				CreateMultilineTextInputConfiguration("remark",_newMember.Remark,TXT.Remark,true,false,
					(input) => _newMember.Remark = input)
			};

			if(_request.ShowPreviousClub)
			{
				var previousClubConfig = CreateDropdownButtonConfiguration("previous_club", "Forrige klub", null,
					() => PickPreviousClub(_selectedPreviousClub));
					genericFormControls.Add(previousClubConfig);
			}

			if(_request.ShowGetPlayerCertificate)
			{
				var getPlayerCertificateConfig = CreateCheckboxConfiguration("get_player_certificate", "Anmod om spillercertifikat", _newMember.GetPlayerCertificate, 
					(x) => 
					{
						_newMember.GetPlayerCertificate = x.isChecked;
					});
				getPlayerCertificateConfig.StackSpacerBefore = 10;
				getPlayerCertificateConfig.StackSpacerAfter = 5;
				genericFormControls.Add(getPlayerCertificateConfig);
			}

			// Stored in _teamForm because HandleTeamPicked and HandlePreviousClubPicked update
			// dropdown labels on it by control id.
			_teamForm = CreateFormConfiguration(TXT.Team, false, genericFormControls.ToArray());
			return _teamForm;
		}

		private FormListItemTileConfiguration InitMemberForm()
		{
			// Stored in _memberForm so the birthdate, gender and country handlers can relabel
			// their dropdowns by id.
			_memberForm = CreateFormConfiguration(TXT.Member, false, new IControlConfiguration[]
				{
					CreateTextInputConfiguration("first_name",_newMember.FirstName,"Fornavn",true,false,
						(input) => _newMember.FirstName = input),
					CreateTextInputConfiguration("last_name",_newMember.LastName,"Efternavn",true,false,
						(input) => _newMember.LastName = input),
					CreateDropdownButtonConfiguration("birthdate",TXT.Birthdate,TXT.NotChosen,
						() => PickDate(_selectedMemberBirthDate.Ticks > 0 ? _selectedMemberBirthDate : DateTime.Today.Date, HandleMemberBirthDatePicked)),
					CreateDropdownButtonConfiguration("gender",TXT.Gender,TXT.NotChosen,
						() => PickMemberGender(_selectedMemberGender)),
					CreateTextInputConfiguration("address",_newMember.Address,TXT.Get("address"),true,false,
						(input) => _newMember.Address = input),
					CreateTextInputConfiguration("postal_no",_newMember.Zip,"Postnr",true,true,
						(input) => _newMember.Zip = input),
					CreateTextInputConfiguration("city",_newMember.City,TXT.Get("city"),true,false,
						(input) => _newMember.City = input),
					CreateDropdownButtonConfiguration("country",TXT.Get("country"), _selectedMemberCountry is null ? TXT.NotChosen: _selectedMemberCountry.Name,
						() => PickMemberCountry(_selectedMemberCountry)),
				});
			return _memberForm;
		}

		private FormListItemTileConfiguration InitContactInfoForm()
		{
			_contactInfoForm = CreateFormConfiguration("Kontaktoplysninger", false, new IControlConfiguration[]
				{
					CreateTextInputConfiguration("tel_mobile",_newMember.Mobile, "Mobil tlf",true,false,
						(input) => _newMember.Mobile = input),
					CreateTextInputConfiguration("tel_private",_newMember.Telephone,"Tlf privat",true,false,
						(input) => _newMember.Telephone = input),
					CreateTextInputConfiguration("email",_newMember.Email,TXT.Email,true,false,
						(input) => _newMember.Email = input),
					CreateCheckboxConfiguration("email_sms_from_club","SMS’er og E-mails fra klubben",_newMember.ReceiveEmailAndSMSFromClub,
						(x) => _newMember.ReceiveEmailAndSMSFromClub = x.isChecked)
				});
			// Spacing is applied after creation by looking the checkbox up by id; the
			// null-conditional skips it if the lookup finds nothing.
			_contactInfoForm.GetControlConfiguration<FormCheckboxConfiguration>("email_sms_from_club")?.With(x =>
			{
				x.StackSpacerBefore = 10;
				x.StackSpacerAfter = 5;
			});
			return _contactInfoForm;
		}

		private FormListItemTileConfiguration InitContactEmailsFormConfig()
		{
			// The emails input stores the value returned by UpdateFormTextInputValue for the
			// "emails" control in this form, not the raw input.
			_contactEmailsFormConfig = CreateFormConfiguration("Kontaktpersoner", false, new IControlConfiguration[]
				{
					CreateInfoBoxTileConfiguration("infobox","Der sendes en email til spillerens kontaktpersoner/forældre, så de kan blive koblet sammen med spilleren." +
						"\r\nDu kan indtaste flere emails ved at adskille med semikolon.",false),
					CreateTextInputConfiguration("emails", _newMember.ContactPersonEmails,"Email(s) på kontaktpersoner",true,false,
						input => _newMember.ContactPersonEmails = UpdateFormTextInputValue(_contactEmailsFormConfig,"emails",input))
				});
			return _contactEmailsFormConfig;
		}

		private FormListItemTileConfiguration InitForeignPlayerInfoForm()
		{
			// Shown only when ForeingPlayerMessage has visible text, per the check in InitForms;
			// the icon is top-aligned to suit long text.
			var infoBoxTileConfiguration = CreateInfoBoxTileConfiguration("foreign_player_info", _request.ForeingPlayerMessage, false);
			infoBoxTileConfiguration.IconImageVerticalAlignment = Alignment.Top;

			return CreateFormConfiguration(new IControlConfiguration[]
				{
					infoBoxTileConfiguration
				});
		}

		/// <summary>
		/// Left button rejects and right button accepts, matching the "left_button" and
		/// "right_button" indicator keys used by the handlers.
		/// </summary>
		private DualButtonTileConfiguration InitSubmitButtons()
		{
			return new DualButtonTileConfiguration()
			{
				ButtonConfigurations = 
				(
					new ButtonConfiguration().SetText(TXT.Reject).SetStyle(ButtonConfiguration.ColorStyle.Primary).SetSize(SizeCategory.Large).SetAlignment(Alignment.Center).SetAction(HandleRejectButtonClicked),
					new ButtonConfiguration().SetText(TXT.Accept).SetStyle(ButtonConfiguration.ColorStyle.Success).SetSize(SizeCategory.Large).SetAlignment(Alignment.Center).SetAction(HandleAcceptButtonClicked)
				)
			};
		}

		/// <summary>
		/// Pushes the loaded values into the dropdowns through the same handlers the pickers use,
		/// so labels, _selected* fields and _newMember stay in step.
		/// </summary>
		private async Task FillForms()
		{
			// The previous club is looked up only for a positive id; if no cached club matches,
			// FirstOrDefault passes null and the label is cleared.
			if(_request.PreviousClubId.HasPositiveValue())
			{
				var allClubs = await GetCachedActiveClubs();
				if(allClubs.NotNullAndAny())
				{
					var prevClub = allClubs.FirstOrDefault(x => x.Id == _request.PreviousClubId.Value);
					HandlePreviousClubPicked(prevClub);
				}
			}

			// A null request birth date becomes DateTime's default, so _newMember.BirthDate is
			// written as 0 ticks.
			HandleMemberBirthDatePicked(_request.BirthDate.GetValueOrDefault());

			if(_newMember.CountryId.HasPositiveValue())
			{
				var allCountries = await GetCachedCountries();
				if(allCountries.NotNullAndAny())
				{
					_selectedMemberCountry = allCountries.FirstOrDefault(x => x.ID == _newMember.CountryId.Value);
				}
			}
			// Called even when no lookup happened. On first load _selectedMemberCountry is still
			// null, so a CountryId of 0 or an unmatched id ends up as a null CountryId.
			HandleMemberCountryPicked(_selectedMemberCountry);

			var genders = await GetCachedPersonGenders();
			if(genders.NotNullAndAny())
			{
				// When no gender matches, the handler receives null and leaves _newMember.GenderId
				// unchanged.
				_selectedMemberGender = genders.FirstOrDefault(x => x.Id == _newMember.GenderId);
			}
			HandleMemberGenderPicked(_selectedMemberGender);
		}

		/// <summary>
		/// The right-button indicator stays on until one of the branches below hides it.
		/// </summary>
		private async void HandleAcceptButtonClicked()
		{
			_submitButtonsTileModel.ActivityIndicator.On("right_button");
			var throttle = Throttle.Initialize();
			_approvalResult = await ServiceAPI.KlubOffice.ApproveNewMemberRequest(_newMember);
			await throttle.Finalize();

			if(_approvalResult is not null)
			{
				if(_approvalResult.IsSuccess)
				{
					// A certificate questionnaire is requested only when the checkbox is set,
					// keyed by the selected birth date's ticks.
					DBReturnStatus questionnaire = _newMember.GetPlayerCertificate 
						? await ServiceAPI.KlubOffice.GetQuestionnaireClubPlayerCertificateRequest(_selectedMemberBirthDate.Ticks) 
						: null;
					// if there is a questionnaire we wait for that to complete, otherwise we show mail dialog right away

					HideAcceptButtonActivityIndicator();
					// A positive ReturnValue is used as the questionnaire to open. The mail dialog
					// is then deferred until ActiveQuestionnaireFinish or
					// HandleQuestionnaireAborted runs.
					if(questionnaire is not null && questionnaire.ReturnValue > 0)
					{
						BeginOpenQuestionnarie(questionnaire.ReturnValue, null, new KlubOfficeNewMemberRequestQuestionnaireSource(this));
						// The cancel hook is attached to the interaction created by
						// BeginOpenQuestionnarie, so it must follow that call.
						ActiveQuestionnaireViewInteraction.OnQuestionnaireCancelled = HandleQuestionnaireAborted;
					}
					else
					{
						ShowMailDialog(true, _approvalResult.MessageText);
					}
				}
				else
				{
					// A returned but unsuccessful status shows the server's message; a null result
					// falls through to the generic update error below.
					HideAcceptButtonActivityIndicator();
					ShowAlertDialog(_approvalResult.MessageText, TXT.Info, TXT.Ok);
				}
				return;
			}
			HideAcceptButtonActivityIndicator();
			ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
		}
		private async void HandleRejectButtonClicked()
		{
			if(_request is null && _sourceRequest == null)
			{
				ShowAlertDialog("Der mangler data for at udføre handlingen", TXT.Info, TXT.Ok);
				return;
			}
			// Builds the confirmation text from the source request's name; when the loaded request
			// has an order, a paragraph about the linked payment being refunded is appended.
			var message = $"Er du sikker på at du vil afvise medlemmet {NewMemberRequestModelExtensions.FullName(_sourceRequest)}?";
			if(_request.HasOrder)
			{
				message += ControlChars.NewLines(2) + "Vær opmærksom på, der er tilknyttet en betaling til medlemmet. Denne vil dog automatisk blive refunderet, hvis du afviser medlemmet.";
			}
			var confirmReject = await AwaitConfirmationDialog(message, "Afvis medlem", RxInteraction.Command.CancelOption(), RxInteraction.Command.ConfirmOption("Afvis medlem"));
			// A negative answer to the dialog ends the handler before any indicator or service
			// call.
			if(confirmReject.IsNegative()) return;

			_submitButtonsTileModel.ActivityIndicator.On("left_button");
			var throttle = Throttle.Initialize();
			var result = await ServiceAPI.KlubOffice.RejectNewMemberRequest(_sourceRequest.MemberNewId, _userId);
			await throttle.Finalize();
			_submitButtonsTileModel.ActivityIndicator.Off("left_button");

			// Mirrors the accept flow: success opens the mail dialog in rejected mode, a failed
			// status shows its message, and null shows the generic error.
			if(result is not null)
			{
				if(result.IsSuccess)
				{
					ShowMailDialog(false, result.MessageText);
					return;
				}
				ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
				return;
			}
			ShowAlertDialog(TXT.UpdateErrorMessage,TXT.Error,TXT.Ok);
		}

		/// <summary>
		/// Async void. Recipients depend on the selected team, whose id is null when none was
		/// picked; templates are those of the NewMember type for the club.
		/// </summary>
		private async void ShowMailDialog(bool requestApproved, string dialogInfoText)
		{
			var mailRecievers = await ServiceAPI.KlubOffice.GetNewMemberMailRecievers(_clubAccess.FodaClubId, _selectedTeam?.Id);
			var templateTexts = await ServiceAPI.KlubOffice.GetListTemplateText(_clubAccess.ClubId, TemplateTextType.NewMember);

			var mailDiaInteraction = new KlubOfficeMailDialogViewInteraction(mailRecievers, templateTexts.ToArray())
			{
				ViewTitle = "Indmeldelse",
				InfoText = dialogInfoText,
				UnderlyingViewModelProviderId = RuntimeID,
				ClubAccess = _clubAccess,
				RightSubmitButtonAction = (x) =>
				{
					// For HTML bodies the text is read back asynchronously. EndReadHtml is
					// assigned before BeginReadHtml is invoked so the result always has a handler,
					// and ProcessMail runs from that callback.
					if(x.mailDialog.MailBodyIsHtml)
					{
						x.mailDialog.EndReadHtml = (result) => ProcessMail(x.mailDialog.MailSubjectInputText, result, x.mailDialog);
						x.mailDialog.BeginReadHtml?.Invoke();
						return;
					}
					ProcessMail(x.mailDialog.MailSubjectInputText, x.mailDialog.MailBodyInputText, x.mailDialog);
				},
				LeftSubmitButtonAction = (x) =>
				{
					DismissMailDialog();
				},
				CloseRequest = () => 
				{
					DismissMailDialog();
				},
				OnWebViewJavaScriptError = (error) => 
				{
					SSLogger.Log($"JS Error :: {error}");
					// Dev-debug builds show the script error text to the user; other builds show
					// only a generic message.
					if(Global.IsDevDebug)
					{
						ShowAlertDialogWithDevInfo("Der opstod en fejl ved behandling af mail skabelonen",error,TXT.Error);
						return;
					}
					ShowAlertDialog("Der opstod en fejl ved behandling af mail skabelonen",TXT.Error,TXT.Ok);
				},
			};

			mailDiaInteraction.MailDialogConfiguration.RecipientControlsHeadline = "Send evt. email til medlem";

			StartViewInteraction(mailDiaInteraction);
		}

		/// <summary>
		/// Pops two levels with the flag set to true.
		/// </summary>
		private void DismissMailDialog()
		{
			RequestPopLevels(2, true);
		}

		/// <summary>
		/// Both subject and body must contain visible text; otherwise the user is alerted and
		/// nothing is sent.
		/// </summary>
		private async void ProcessMail(string mailSubject, string mailBody, KlubOfficeMailDialogViewInteraction interaction)
		{
			if(mailSubject.IsNullEmptyOrWhiteSpace() || mailBody.IsNullEmptyOrWhiteSpace())
			{
				ShowAlertDialog("Udfyld emne og besked for at sende en mail", TXT.Info, TXT.Ok);
				return;
			}

			var mail = new KOMailModel
			{
				Subject = interaction.MailSubjectInputText,
				BodyText = mailBody,
				ClubAssignmentList = interaction.AssignmentRecipients?.Select(y => y.Id).ToArray(),
				PersonList = interaction.CcRecipients?.Select(y => y.Person.Id).ToArray(),
			};

			// SubmissionWillBegin and SubmissionDidEnd bracket the send so the dialog can reflect
			// the submission in progress.
			interaction.SubmissionWillBegin?.Invoke();
			Throttle throttle = Throttle.Initialize(600);
			// Uses the member id on _newMember, falling back to the source request's MemberNewId
			// when that id is null.
			var result = await ServiceAPI.KlubOffice.SendMailNewMemberRequest(mail, _newMember?.Id ?? _sourceRequest.MemberNewId, _userId);
			await throttle.Finalize();
			interaction.SubmissionDidEnd?.Invoke();

			if(result is null)
			{
				ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
				return;
			}

			// On success the alert must be acknowledged before the dialog is dismissed; on failure
			// the dialog stays open so the user can edit and resend.
			if(result.IsSuccess)
			{
				await AwaitAlertDialog(result.MessageText, TXT.Info, true);
				DismissMailDialog();
			}
			else
			{
				ShowAlertDialog(result.MessageText, TXT.Error, TXT.Ok);
			}
		}

		/// <summary>
		/// Blocks input when the request has not loaded or offers no teams; otherwise lists every
		/// team with the team itself as payload.
		/// </summary>
		private void PickTeam(KOClubTeam initialValue)
		{
			if(_request is null)
			{
				NotifyInputBlocked("Data ikke tilgængelig");
				return;
			}

			if(_request.KOClubTeamList.NullOrEmpty())
			{
				NotifyInputBlocked(TXT.NoOptionsAvailable);
				return;
			}

			var items = new List<PickerSheetListItemModel>();

			foreach(var t in _request.KOClubTeamList)
			{
				items.Add(new PickerSheetListItemModel()
				{
					Title = t.Name,
					Payload = t,
					ItemSelected = (obj) =>
					{
						var item = (PickerSheetListItemModel)obj;
						HandleTeamPicked((KOClubTeam)item.Payload);
					}
				});
			}

			// FindIndex returns -1 when no team's id matches the current selection, for example
			// before any team has been picked.
			RequestPickerSheet(TXT.PickTeam, items.ToArray(), initiallySelectedIndex: Array.FindIndex(_request.KOClubTeamList, (x) => x.Id == initialValue?.Id));
		}
		/// <summary>
		/// Sets the selection, relabels the "team" dropdown and copies the team id into
		/// _newMember.TeamId.
		/// </summary>
		private void HandleTeamPicked(KOClubTeam team)
		{
			_selectedTeam = team;
			UpdateFormDropdownButtonLabelText(_teamForm, "team", team?.Name ?? "");

			_newMember.TeamId = _selectedTeam.Id;
		}

		private void PickPreviousClub(ClubModel initialValue)
		{
			PickActiveClub(initialValue, HandlePreviousClubPicked);
		}
		/// <summary>
		/// Only the label and selection change here; no previous-club field on _newMember is
		/// written.
		/// </summary>
		private void HandlePreviousClubPicked(ClubModel picked)
		{
			_selectedPreviousClub = picked;
			UpdateFormDropdownButtonLabelText(_teamForm, "previous_club", picked?.Name ?? "");
		}

		/// <summary>
		/// Used both by the picker callback and by FillForms; always writes the ticks, so a default
		/// date stores 0.
		/// </summary>
		private void HandleMemberBirthDatePicked(DateTime dt)
		{
			_selectedMemberBirthDate = dt;
			UpdateFormDropdownButtonLabelText(_memberForm, "birthdate", _selectedMemberBirthDate.FormatDateDDMMYYYY("-"));

			_newMember.BirthDate = _selectedMemberBirthDate.Ticks;
		}

		private void PickMemberGender(PersonGender initialValue)
		{
			PickPersonGender(initialValue, HandleMemberGenderPicked);
		}
		/// <summary>
		/// A null pick clears the label but keeps the earlier GenderId on _newMember.
		/// </summary>
		private void HandleMemberGenderPicked(PersonGender picked)
		{
			_selectedMemberGender = picked;
			UpdateFormDropdownButtonLabelText(_memberForm, "gender", picked?.Name ?? "");
			if(_selectedMemberGender != null)
				_newMember.GenderId = _selectedMemberGender.Id;
		}

		private void PickMemberCountry(Country initialValue)
		{
			PickCountry(initialValue, HandleMemberCountryPicked);
		}
		/// <summary>
		/// Unlike gender, a null pick also clears _newMember.CountryId.
		/// </summary>
		private void HandleMemberCountryPicked(Country picked)
		{
			_selectedMemberCountry = picked;
			UpdateFormDropdownButtonLabelText(_memberForm, "country", picked?.Name ?? "");
			_newMember.CountryId = _selectedMemberCountry?.ID;
		}

		/// <summary>
		/// Adds an info box with the approval message before the questionnaire's first page only.
		/// It relies on _approvalResult, which the accept handler sets before opening the
		/// questionnaire.
		/// </summary>
		protected override List<FormListItemTileConfiguration> GetQuestionnairePrependableControlConfigurations(int pageIndex)
		{
			if(pageIndex == 0)
			{
				return new List<FormListItemTileConfiguration>(1)
				{
					CreateFormConfiguration(TXT.Info, false, new IControlConfiguration[]
						{
							CreateInfoBoxTileConfiguration("info",_approvalResult.MessageText,false)
						})
				};
			}
			return null;
		}
		/// <summary>
		/// Runs when the questionnaire's end page is about to dismiss. It waits 550 ms, then
		/// submits the answers for the new member's id.
		/// </summary>
		protected override async void ActiveQuestionnaireFinish()
		{
			await Task.Delay(550);
			ShowHudSpinner("Indsender spørgeskema...");
			var throttle = Throttle.Initialize(1000);

			var insert = await ServiceAPI.KlubOffice.InsertNewMemberRequestQuestionnaire(AuthorizationUtils.LocalUser.UserID,_newMember.Id,GetActiveQuestionnaireAnswers().ToArray());

			await throttle.Finalize();
			DismissHud();
			// The mail dialog opens only when the insert call returns a status; the active
			// questionnaire is cleared either way.
			if(insert != null)
			{
				ShowMailDialog(true, insert.MessageText);
			}

			ActiveQuestionnaireViewInteraction = null;
			ActiveQuestionnaire = null;
		}
		/// <summary>
		/// Approval has already succeeded at this point, so the mail dialog still opens, with text
		/// explaining that no certificate request was sent.
		/// </summary>
		private void HandleQuestionnaireAborted()
		{
			ShowMailDialog(true, "Personen blev godkendt, men fordi spørgeskemaet blev afbrudt, blev der IKKE sendt anmodning om spillercertifikat. Anmodning om spillercertifikat skal foretages i KlubOffice.");
		}

		/// <summary>
		/// Adapter passed to BeginOpenQuestionnarie: it forwards page prepends and
		/// end-of-questionnaire to the view model and supplies the cancel confirmation text.
		/// </summary>
		private class KlubOfficeNewMemberRequestQuestionnaireSource : QuestionnaireSource
		{
			private KlubOfficeNewMemberRequestViewModel _viewModel;
			public KlubOfficeNewMemberRequestQuestionnaireSource(KlubOfficeNewMemberRequestViewModel viewModel) => _viewModel = viewModel;

			public override List<FormListItemTileConfiguration> GetPrependableControlConfigurations(int pageIndex)
			{
				return _viewModel.GetQuestionnairePrependableControlConfigurations(pageIndex);
			}

			public override void EndPageWillDismiss()
			{
				_viewModel.ActiveQuestionnaireFinish();
			}
			public override string GetCancelQuestionnaireConfirmationMessage()
			{
				return $"Du er ved at lukke siden, og derved afbryde spørgeskemaet.{ControlChars.NewLines(2)}Dette vil medføre at anmodning om spillercertifikat ikke indsendes. Anmodning skal derfor senere ske via KlubOffice.{ControlChars.NewLines(2)}Er du sikker på at du vil lukke?";
			}
		}

		/// <summary>
		/// Shared by each accept path so the right-button indicator is switched off before any
		/// dialog or questionnaire appears.
		/// </summary>
		private void HideAcceptButtonActivityIndicator()
		{
			_submitButtonsTileModel.ActivityIndicator.Off("right_button");
		}
	}
}
