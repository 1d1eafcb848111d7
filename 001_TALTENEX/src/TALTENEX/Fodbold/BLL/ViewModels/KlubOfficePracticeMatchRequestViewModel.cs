/*
 * Drives a KlubOffice screen where a club reviews an incoming practice-match request and either
 * creates the match from it or rejects it. The constructor keeps the request summary and club
 * access, and InitForms then loads the full request, builds the form tiles and hands the details
 * to FillForms. FillForms replays each stored id through the same Handle* methods the picker
 * sheets use, so the same cascade of resets runs whether a value comes from the server or from the
 * user. All choices live in the private selection fields; the form configurations only show them,
 * and each Handle* method clears the choices that depend on it (union, then club, then team,
 * stadium and referee). The Create button checks the required fields in form order before
 * CreatePracticeMatch sends one DTO built from those fields. The Reject button opens a mail dialog
 * whose submit path sends the rejection with an optional mail.
 */
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;
using AlreTor.BLL.Utilities;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels;

/// <summary>
/// The selection fields below are the only values CreatePracticeMatch reads. The form tiles display
/// them but are never read back, so a control that shows a value whose field was not set through
/// its Handle* method or input callback is not submitted.
/// </summary>
public class KlubOfficePracticeMatchRequestViewModel : ViewModelBase
{
    /// <summary>
    /// Supplies the request Id used to load details, reject and create, plus the team logo and name
    /// shown in the page header.
    /// </summary>
    private readonly PracticeMatchRequestModel            _sourceRequestModel;
    /// <summary>
    /// Null until InitForms has loaded the request; the requester contact handlers check for null
    /// before reading CreatedBy.
    /// </summary>
    private          PracticeMatchRequestDetailModel      _requestDetails;
    /// <summary>
    /// Each API call takes one of its ids: ClubId for mail template texts, FodaClubId for the
    /// practice-match calls and SystemAccountId for the rejection model.
    /// </summary>
    private          ClubAccessModel                      _clubAccess;
    private readonly int                                  _userId;
    /// <summary>
    /// The form configurations are assigned only by the Init* builders. Handle* methods write
    /// labels and values into them, so the builders must run before any selection is applied, which
    /// InitForms ensures by creating the tiles before it calls FillForms.
    /// </summary>
    private          FormListItemTileConfiguration        _generalInfoFormConfig;
    private          FormListItemTileConfiguration        _myInfoFormConfig;
    private          FormListItemTileConfiguration        _opponentInfoFormConfig;
    private          FormListItemTileConfiguration        _levelFormConfig;
    private          FormListItemTileConfiguration        _matchTimeFormConfig;
    private          FormListItemTileConfiguration        _contactEmailsFormConfig;
    /// <summary>
    /// Kept so CreatePracticeMatch can switch the activity indicator of the right (Create) button
    /// on and off while the request runs.
    /// </summary>
    private          ListItemModel                        _submitButtonsTileModel;
    /// <summary>
    /// Cached union list shared by FillForms and both union pickers; the pickers load it lazily
    /// when it is still null or empty.
    /// </summary>
    private          UnionBaseModel[]                     _availableUnions;
    /// <summary>
    /// Null until GetRefereeTypes completes a lookup. An entry with Id -1, when present, is the
    /// fallback HandleRefereeTypePicked selects for a null pick.
    /// </summary>
    private          List<RefereeType>                    _availableRefereeTypes;
    /// <summary>
    /// Loaded at most once through ??= and then reused by GetRefereeTypes and
    /// PickRefereeSettlement.
    /// </summary>
    private          List<RefereeSettlementType>          _availableRefereeSettlementTypes;
    private          UnionBaseModel                       _selectedMyUnion;
    private          ClubModel                            _selectedMyClub;
    private          string                               _textInputMyTeamName;
    private          KOTeam                               _selectedMyPrimaryTeam;
    private          PersonGender                         _selectedMyTeamGender;
    private          DivisionModel                        _selectedMyTeamDivision;
    private          UnionBaseModel                       _selectedOpponentUnion;
    private          string                               _textInputOpponentTeamName;
    private          ClubModel                            _selectedOpponentClub;
    private          PersonGender                         _selectedOpponentTeamGender;
    private          DivisionModel                        _selectedOpponentTeamDivision;
    private          string                               _textInputOpponentTaltenexId;
    /// <summary>
    /// Serves as the initial text of the validation info box and as the warning status when the ID
    /// lookup finds no person in the opponent club.
    /// </summary>
    private          string                               _invalidTaltenexUserMessage                = "Der findes ingen personer i modstanderklubben med dette TALTENEXId";
    private          IDisposable                          _taltenexIdObserver;
    /// <summary>
    /// The last ID sent to the lookup, so the same ID is not checked twice in a row;
    /// HandleOpponentClubPicked resets it because the lookup depends on the club.
    /// </summary>
    private          string                               _lastCheckedTaltenexId;
    private          Level                                _selectedLevel;
    private          FieldType                            _selectedFieldType;
    private          RefereeType                          _selectedRefereeType;
    private          RefereeSettlementType                _selectedRefereeSettlement;
    /// <summary>
    /// DateTime.MinValue marks "no date chosen"; HandleCreateButtonClicked and the date picker's
    /// initial value both test for it.
    /// </summary>
    private          DateTime                             _selectedDate         = DateTime.MinValue;
    /// <summary>
    /// Time of day as the string produced by FormatTimeHHMM; CreatePracticeMatch combines it with
    /// _selectedDate through DateUtils.FromDateAndTime.
    /// </summary>
    private          string                               _selectedTime;
    private          StadiumBaseModel                     _selectedStadium;
    private          KOField                              _selectedField;
    private          string                               _textComment;
    private          string                               _contactEmails;
    /// <summary>
    /// The last validation result, kept so the ViewDidInitialize hook in InitOpponentTeamForm can
    /// apply it again when the input view is created anew.
    /// </summary>
    private          (string message, StatusStyle style)? _lastTaltenexIdStatus;
    /// <summary>
    /// Must be set through this property, not the field: RaiseAndSetIfChanged raises the change
    /// that WhenAnyValue in ObserveTaltenexIdInput listens to.
    /// </summary>
    public string TextInputOpponentTaltenexId
    {
        get => _textInputOpponentTaltenexId;
        set => this.RaiseAndSetIfChanged(ref _textInputOpponentTaltenexId, value);
    }
    /// <summary>
    /// True only when a referee type is selected and its InfoText has visible characters; it
    /// decides which of the two referee footnotes is shown.
    /// </summary>
    private bool HasRefereeTypeInfoText { get { return _selectedRefereeType != null && _selectedRefereeType.InfoText.HasVisibleCharacters(); } }
    private string RefereeTypeInfoText { get { return _selectedRefereeType?.InfoText; } }
    
    /// <summary>
    /// Only copies inputs and the local user id; no data is loaded here, since loading starts when
    /// InitForms is called.
    /// </summary>
    public KlubOfficePracticeMatchRequestViewModel(KlubOfficePracticeMatchRequestPageRequest pageRequest)
    {
        _sourceRequestModel         = pageRequest.RequestModel;
        _clubAccess                 = pageRequest.ClubAccess;
        _userId                     = AuthorizationUtils.LocalUser.UserID;
        AnalyticsTrackingSegment    = TrackingAppSegment.KO;
    }

    /// <summary>
    /// Runs on every view start, so the header builder it calls guards against building twice.
    /// </summary>
    public override void OnAssociatedViewStart()
    {
        base.OnAssociatedViewStart();
        InitPageHeaderItems();
    }

    protected override void InitPageHeaderItems()
    {
        // Once the header is set it is kept, so later view starts do not replace it.
        if (PageHeaderItems != null) return;
        var elements = new List<TileModel>
        {
            new TileModel
            {
                // The floating header takes its logo and title from the request summary passed in,
                // so it can be shown before the detailed request has loaded.
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = new PersonPageHeaderConfiguration
                {
                    ImageUrl = _sourceRequestModel.TeamLogoUrl,
                    Title    = _sourceRequestModel.TeamName,
                    Summary  = "Anmodning om træningskamp"
                }
            },
            new TileModel
            {
                CellIdentifier      = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            },
        };
        PageHeaderItems = elements;
    }
    /// <summary>
    /// SkipWhile drops the leading blank values (the empty initial state), and Throttle waits for a
    /// 650 ms pause, so typing "1", "12", "123" with short gaps sends only "123".
    /// ObserveOnCurrentThread delivers the value back on the current thread, where the form
    /// controls are updated. After the first non-blank value, later blank values still pass through
    /// the filter and reach the reset branch.
    /// </summary>
    private void ObserveTaltenexIdInput()
    {
        _taltenexIdObserver = this.WhenAnyValue(vm => vm.TextInputOpponentTaltenexId)
            .SkipWhile(x => x.IsNullEmptyOrWhiteSpace())
            .Throttle(TimeSpan.FromMilliseconds(650))
            .ObserveOnCurrentThread()
            .Subscribe(x =>
            {
                if (x.HasVisibleCharacters())
                {
                    ValidateTaltenexIdAndDisplay(x);
                }
                else
                {
                    // Clearing the input resets the input to a neutral status and hides the
                    // validation box, and keeps the neutral status for a recreated view.
                    _lastTaltenexIdStatus = (null, StatusStyle.Neutral);
                    _opponentInfoFormConfig.GetControlConfiguration<TextInputConfiguration>("dbuid")?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
                    UpdateFormControlVisibility(_opponentInfoFormConfig, "dbuid_validation_message", false);
                }
            });
    }
    /// <summary>
    /// Runs as fire-and-forget from both the observer and HandleOpponentClubPicked. Blank IDs and a
    /// repeat of the last checked ID return at once. Without a chosen opponent club only a toast is
    /// shown, because the lookup is scoped to that club.
    /// </summary>
    private async void ValidateTaltenexIdAndDisplay(string taltenexId)
    {
        if (taltenexId.IsNullEmptyOrWhiteSpace()) return;
        if (taltenexId == _lastCheckedTaltenexId) return;
        if (_selectedOpponentClub == null)
        {
            ShowToast("Der kræves at modstanderklubben er valgt for at validere det indtastede ID");
            return;
        }
        // Recorded before the await, so the same ID arriving again while the lookup is still
        // running is skipped by the check above.
        _lastCheckedTaltenexId = taltenexId;
        var textInputConfig = _opponentInfoFormConfig.GetControlConfiguration<TextInputConfiguration>("dbuid");
        var infoTileConfig = _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message");
        var person = await PersonAPI.GetClubPersonByTALTENEXId(taltenexId, _selectedOpponentClub.Id.ToString());
        
        // A missing person and a person with Id 0 both count as not found and give the warning
        // status. In both outcomes the same status goes to the text input and to the info box,
        // which is made visible.
        if (person == null || person.Id == 0)
        {
            _lastTaltenexIdStatus = (_invalidTaltenexUserMessage, StatusStyle.Warning);
            textInputConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
            UpdateFormControlVisibility(_opponentInfoFormConfig, "dbuid_validation_message", true);
            infoTileConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
        }
        else
        {
            // On a match, the person's full name becomes the status message, so the user sees who
            // the ID belongs to.
            _lastTaltenexIdStatus = (person.FullName(), StatusStyle.Success);
            textInputConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
            UpdateFormControlVisibility(_opponentInfoFormConfig, "dbuid_validation_message", true);
            infoTileConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
        }
    }
    /// <summary>
    /// Checks the required choices in form order and stops at the first missing one with an error
    /// haptic and a single alert. If the club is set but the team name is empty, only the team-name
    /// alert appears. Primary team, referee, settlement, field, comment, contact emails and the
    /// opponent ID are optional here.
    /// </summary>
    private void HandleCreateButtonClicked()
    {
        if (_selectedMyClub == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_MyClub();
            return;
        }
        if (_textInputMyTeamName.NullOrEmpty())
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_MyTeamName();
            return;
        }
        if (_selectedMyTeamGender == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_MyTeamGender();
            return;
        }

        if (_selectedMyTeamDivision == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_MyTeamDivision();
            return;
        }

        if (_selectedOpponentUnion == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_OpponentUnion();
            return;
        }
        
        if (_selectedOpponentClub == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_OpponentClub();
            return;
        }

        if (_textInputOpponentTeamName.NullOrEmpty())
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_OpponentTeamName();
            return;
        }
        
        if (_selectedOpponentTeamGender == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_OpponentTeamGender();
            return;
        }

        if (_selectedOpponentTeamDivision == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_OpponentTeamDivision();
            return;
        }
        
        if (_selectedLevel == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_Level();
            return;
        }
        
        if (_selectedFieldType == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_FieldType();
            return;
        }

        // Date and time are required together; either one missing gives the same combined
        // date-and-time alert.
        if (_selectedDate == DateTime.MinValue || _selectedTime.NullOrEmpty())
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_DateTime();
            return;
        }
        
        if (_selectedStadium == null)
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            DataValidationAlert_Stadium();
            return;
        }
        
        CreatePracticeMatch();
    }
    /// <summary>
    /// Shows a spinner, waits 500 ms, then loads the club's practice-match template texts before
    /// opening the mail dialog. Cancelling or closing the dialog calls DismissMailDialog with null,
    /// which closes this whole view.
    /// </summary>
    private async void HandleRejectButtonClicked()
    {
        ShowHudSpinner();
        await Task.Delay(500);
        MailRecieversModel mailRecievers = null;
        var templateTexts = await ServiceAPI.KlubOffice.GetListTemplateText(_clubAccess.ClubId, TemplateTextType.PracticeMatch);
        DismissHud();
        
        var mailInteraction = new KlubOfficeMailDialogViewInteraction(mailRecievers, templateTexts.ToArray())
        {
            ViewTitle = "Afvis anmodning",
            InfoText = "Du er i færd med at afvise anmodningen!\r\n" +
                       "Hvis du ønsker at sende en mail til opretteren af anmodningen, udfyld da Emne og Besked herunder og fuldfør ved at trykke Afvis.",
            UnderlyingViewModelProviderId = RuntimeID,
            ClubAccess = _clubAccess,
            RightSubmitButtonAction = args =>
            {
                var dialog = args.Item1;
                // For an HTML body the text is read back through a callback, so EndReadHtml is
                // assigned before BeginReadHtml is invoked; in the other order the result could
                // arrive with no handler set.
                if (dialog.MailBodyIsHtml)
                {
                    dialog.EndReadHtml = result =>
                    {
                        ProcessMailAndFinalizeRejection(dialog.MailSubjectInputText, result, dialog);
                    };
                    dialog.BeginReadHtml?.Invoke();
                }
                else
                {
                    // A plain-text body is read directly from the dialog input, with no callback
                    // round trip.
                    ProcessMailAndFinalizeRejection(dialog.MailSubjectInputText, dialog.MailBodyInputText, dialog);
                }
            },
            LeftSubmitButtonAction = args =>
            {
                DismissMailDialog(null);
            },
            CloseRequest = () =>
            {
                DismissMailDialog(null);
            },
        };
        // Both footer buttons use the Primary style; the right one carries the reject text and
        // runs the rejection path above.
        mailInteraction.MailDialogConfiguration.LeftSubmitButtonSettings  = (TXT.Cancel,       ButtonConfiguration.ColorStyle.Primary);
        mailInteraction.MailDialogConfiguration.RightSubmitButtonSettings = (TXT.RejectRequest, ButtonConfiguration.ColorStyle.Primary);
        mailInteraction.MailDialogConfiguration.RecipientControlsHeadline = "Send evt. email til opretter";
        StartViewInteraction(mailInteraction);
    }
    /// <summary>
    /// A mail is attached only when both subject and body have visible characters. If only one of
    /// them is filled, an alert asks for the other and nothing is sent. If both are blank, the
    /// request is rejected with Mail left null.
    /// </summary>
    private async void ProcessMailAndFinalizeRejection(string mailSubject, string mailBody, KlubOfficeMailDialogViewInteraction interaction)
    {
        KOMailModel mailModel = null;
        if (mailSubject.HasVisibleCharacters() && mailBody.HasVisibleCharacters())
        {
            mailModel = new KOMailModel()
            {
                Subject = mailSubject,
                BodyText = mailBody,
                ClubAssignmentList = interaction.AssignmentRecipients?.Select(y => y.Id).ToArray(),
                PersonList = interaction.CcRecipients?.Select(y => y.Person.Id).ToArray(),
            };
        }
        else
        {
            if (mailSubject.HasVisibleCharacters() && mailBody.IsNullEmptyOrWhiteSpace())
            {
                ShowAlertDialog("Udfyld besked for at sende en mail", TXT.Info, TXT.Ok);
                return;
            }

            if (mailSubject.IsNullEmptyOrWhiteSpace() && mailBody.HasVisibleCharacters())
            {
                ShowAlertDialog("Udfyld emne for at sende en mail", TXT.Info, TXT.Ok);
                return;
            }
        }
        
        // The dialog is told the submission starts before the request and ends after the throttle
        // finishes, so its busy state covers both.
        interaction.SubmissionWillBegin?.Invoke();
        var throttle = Throttle.Initialize(600);
        
        var rejectModel = new RejectPracticeMatchModel()
        {
            Id              = _sourceRequestModel.Id,
            UserId          = _userId,
            SystemAccountId = _clubAccess.SystemAccountId,
            Mail            = mailModel
        };
        // The reject model carries the request id, the current user and the club's system account
        // id; the call is scoped by FodaClubId.
        var result = await ServiceAPI.KlubOffice.RejectPracticeMatch(rejectModel, _clubAccess.FodaClubId);
        
        await throttle.Finalize();
        interaction.SubmissionDidEnd?.Invoke();
        
        // A null result gives a generic update error. On success the confirmation is awaited
        // before the dialog is dismissed. On failure the server message is shown and the dialog
        // stays open.
        if (result is null)
        {
            ShowAlertDialog(TXT.UpdateErrorMessage, TXT.Error, TXT.Ok);
        }
        else if (result.IsSuccess)
        {
            await AwaitAlertDialog(result.MessageText, TXT.Info);
            DismissMailDialog(interaction);
        }
        else
        {
            ShowAlertDialog(result.MessageText, TXT.Error, TXT.Ok);
        }
    }
    /// <summary>
    /// Null (cancel or close) closes this view; a real interaction after a successful rejection
    /// pops two navigation levels instead.
    /// </summary>
    private void DismissMailDialog(KlubOfficeMailDialogViewInteraction interaction)
    {
        if (interaction == null)
        {
            RequestCloseView();
            return;
        }        
        RequestPopLevels(2);
    }
    
    /// <summary>
    /// Public entry point that loads the request and builds the page. It waits 500 ms before
    /// showing the spinner, and a failed load shows an error alert and builds no tiles. Building
    /// the tiles runs the Init* builders, which assign the form configurations and start the ID
    /// observer, and this must happen before FillForms applies any selection. FillForms is not
    /// awaited, and it dismisses the spinner itself.
    /// </summary>
    public async void InitForms()
    {
        await Task.Delay(500);
        ShowHudSpinner("Klargør anmodning...");
        _requestDetails = await ServiceAPI.KlubOffice.GetPracticeMatchRequest(_sourceRequestModel.Id, _clubAccess.FodaClubId);
        if (_requestDetails == null)
        {
            DismissHud();
            ShowAlertDialog(TXT.DataTransferErrorMessage, TXT.Error, TXT.Ok);
            return;
        }

        var tileModels = new List<ListItemModel>(6)
        {
            ListItemModelFactory.Create(TileIdentifier.FormListItem, InitMyTeamForm()),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, InitOpponentTeamForm()),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, InitLevelForm()),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, InitMatchTimeForm()),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, InitContactEmailsFormConfig()),
            (_submitButtonsTileModel = ListItemModelFactory.DualButton(InitSubmitButtons(), true)),
        };
        // The requester tile is inserted at index 1, directly after the my-team form and ahead of
        // the opponent form.
        var personalInformationTile = GetPersonalInformationTile(_requestDetails);
        if (personalInformationTile != null) 
            tileModels.Insert(1, personalInformationTile);
        
        ScrollViewListItems = tileModels;
        FillForms(_requestDetails);   
    }

    /// <summary>
    /// Replays the stored request into the forms in dependency order, looking up each list with the
    /// parent just selected. Every Handle* call clears its dependents, so a child has to be applied
    /// after its parent or it would be wiped. Filling stops, with the spinner dismissed, at the
    /// first required link that cannot be matched: unions, my union, club, gender, opponent union,
    /// club, gender, my division or level.
    /// </summary>
    private async void FillForms(PracticeMatchRequestDetailModel requestDetails)
    {
        _availableUnions = await GetUnions();
        if (_availableUnions.NullOrEmpty())
        {
            DismissHud();
            return;
        }

        var genders = await GetCachedPersonGenders();
        // The stored union id is matched against the cached union list; no match leaves
        // _selectedMyUnion null and ends filling.
        HandleMyUnionPicked(_availableUnions.SingleOrDefault(x => x.Id == requestDetails.ClubUnionId));
        if (_selectedMyUnion == null)
        {
            DismissHud();
            return;
        }

        var clubs = await ClubAPI.GetListByUnion(_selectedMyUnion.Id);
        // The club list is the one for the union just chosen. HandleMyClubPicked also sets the
        // team name to the club name and clears team, stadium and referee.
        HandleMyClubPicked(clubs?.SingleOrDefault(x => x.Id == requestDetails.ClubId));
        if (_selectedMyClub == null)
        {
            DismissHud();
            return;
        }

        // The club's KOId is parsed as a Guid to list its teams; a stored team id with no match
        // leaves the primary team empty without stopping.
        var teams = await ServiceAPI.Team.GetListTeamsByClub(new Guid(_selectedMyClub.KOId));
        HandleMyPrimaryTeamPicked(teams?.SingleOrDefault(x => x.Id == requestDetails.KOTeamId));
        // Runs after HandleMyClubPicked, which set the team name to the club name, so the stored
        // name replaces that default.
        if (_requestDetails.TeamName != null)
        {
            _textInputMyTeamName = UpdateFormTextInputValue(_myInfoFormConfig, "teamname", _requestDetails.TeamName);
        }

        // Gender is applied after the team because HandleMyGenderPicked clears the referee type,
        // and it is needed for the division lookup.
        HandleMyGenderPicked(genders?.SingleOrDefault(x => x.Id == requestDetails.GenderId));
        if (_selectedMyTeamGender == null)
        {
            DismissHud();
            return;
        }

        // Divisions come from the union of the chosen club together with the gender; an unmatched
        // division is caught by the check before the level lookup.
        var divisions = await PracticeMatchAPI.GetListPracticeMatchDivision(_selectedMyClub.UnionId, _selectedMyTeamGender);
        HandleMyDivisionPicked(divisions?.SingleOrDefault(x => x.Id == requestDetails.DivisionId));

        // The opponent union is matched in the same cached list; HandleOpponentUnionPicked clears
        // the opponent club and re-runs the ID check.
        HandleOpponentUnionPicked(_availableUnions.SingleOrDefault(x => x.Id == requestDetails.OpponentClubUnionId));
        if (_selectedOpponentUnion == null)
        {
            DismissHud();
            return;
        }

        var opponentClubs = await ClubAPI.GetListByUnion(_selectedOpponentUnion.Id);
        HandleOpponentClubPicked(opponentClubs?.SingleOrDefault(x => x.Id == requestDetails.OpponentClubId));
        if (_selectedOpponentClub == null)
        {
            DismissHud();
            return;
        }
        // The stored opponent team name replaces the club-name default that
        // HandleOpponentClubPicked just wrote.
        if (_requestDetails.OpponentTeamName != null)
        {
            _textInputOpponentTeamName = UpdateFormTextInputValue(_opponentInfoFormConfig, "teamname", _requestDetails.OpponentTeamName);
        }

        HandleOpponentGenderPicked(genders?.SingleOrDefault(x => x.Id == requestDetails.OpponentGenderId));
        if (_selectedOpponentTeamGender == null)
        {
            DismissHud();
            return;
        }

        var opponentDivisions = await PracticeMatchAPI.GetListPracticeMatchDivision(_selectedOpponentClub.UnionId, _selectedOpponentTeamGender);
        HandleOpponentDivisionPicked(opponentDivisions?.SingleOrDefault(x => x.Id == requestDetails.OpponentDivisionId));
        // The my-team values are checked again here because the level lookup needs all three and
        // the division match above did not stop on failure.
        if (_selectedMyClub == null || _selectedMyTeamDivision == null || _selectedMyTeamGender == null)
        {
            DismissHud();
            return;
        }

        var levels = await PracticeMatchAPI.GetListPracticeMatchLevel(_selectedMyClub.UnionId, _selectedMyTeamDivision.Id, _selectedMyTeamGender);
        // The stored level is applied as the home side. HandleLevelPicked clears the field type
        // and referee, so both are restored after it.
        HandleLevelPicked(levels?.SingleOrDefault(x => x.Id == requestDetails.LevelId), TeamSide.Home);
        if (_selectedLevel == null)
        {
            DismissHud();
            return;
        }
        
        var fieldTypes = await PracticeMatchAPI.GetListPracticeMatchFieldType(_selectedMyClub.UnionId, _selectedMyTeamDivision.Id, _selectedLevel.Id, _selectedMyTeamGender);
        HandleFieldTypePicked(fieldTypes?.SingleOrDefault(x => x.Id == requestDetails.FieldTypeId));
        // A null stored referee or settlement id becomes -1, which tells GetRefereeTypes to take
        // the first referee type and to skip the settlement-by-id match.
        await GetRefereeTypes(requestDetails.MatchRefereeTypeId ?? -1, requestDetails.SettlementTypeId ?? -1);
        
        // Default DateTime has 0 ticks, so a positive value means the request carries a match
        // date.
        if (requestDetails.MatchDateTime.Ticks > 0)
        {
            _selectedDate = requestDetails.MatchDateTime.Date;
            UpdateFormDropdownRangeButtonLabels(_matchTimeFormConfig, "datetime", _selectedDate.FormatDayMonthYearVerboseShort(), _selectedTime);
            // The time string is taken from the stored value and the range-button labels are
            // refreshed so both date and time are shown.
            _selectedTime = requestDetails.MatchDateTime.FormatTimeHHMM();
            UpdateFormDropdownRangeButtonLabels(_matchTimeFormConfig, "datetime", _selectedDate.FormatDayMonthYearVerboseShort(), _selectedTime);
        }
        
        // The stadium is rebuilt from the stored id and name only; it is applied when the id is
        // positive and the name has visible characters.
        if (requestDetails.StadiumId > 0 && requestDetails.StadiumName.HasVisibleCharacters())
        {
            HandleStadiumPicked(new StadiumBaseModel
            {
                Id = requestDetails.StadiumId,
                Name = requestDetails.StadiumName
            });
        }
        // The field is restored only with positive stadium and field ids, after the stadium
        // because HandleStadiumPicked clears the field.
        if (requestDetails.StadiumId > 0 && requestDetails.FieldId > 0)
        {
            var fields = await GetCachedFieldsByStadiumClub(requestDetails.StadiumId, _selectedMyClub.Id);
            HandleFieldPicked(fields.SingleOrDefault(x => x.Id == requestDetails.FieldId));
        }
        // The stored remark is copied into the comment input and into _textComment, so it is sent
        // again on create unless edited.
        if (requestDetails.Remark.HasVisibleCharacters())
        {
            _textComment = UpdateFormTextInputValue(_matchTimeFormConfig, "comment", requestDetails.Remark);
        }
        
        DismissHud();
    }
    /// <summary>
    /// Builds the requester tile as two parallel text columns weighted 0.37 to 0.63: created date
    /// always, creator when present, remark when visible. Each left label row has a matching right
    /// value row, so both arrays stay the same length. Its button group offers email, SMS and phone
    /// contact with the creator.
    /// </summary>
    private ListItemModel GetPersonalInformationTile(PracticeMatchRequestDetailModel requestDetails)
    {
        var leftTextRows = new List<TextRow>();
        var rightTextRows = new List<TextRow>();
        leftTextRows.Add(new TextRow("Oprettet")
        {
            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
        });
        rightTextRows.Add(new TextRow($"{requestDetails.Created.FormatDayMonthYearVerboseShort()}"));

        if (requestDetails.CreatedBy != null)
        {
            leftTextRows.Add(new TextRow("Oprettet af")
            {
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            });
            rightTextRows.Add(new TextRow($"{requestDetails.CreatedBy.FullName()}"));
        }

        if (requestDetails.Remark.HasVisibleCharacters())
        {
            leftTextRows.Add(new TextRow("Kommentar")
            {
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            });
            rightTextRows.Add(new TextRow($"{requestDetails.Remark}"));
        }
        
        var headerConfig = new TwoColumnTextListItemTileConfiguration
        {
            ShowVisualClickEffect = false,
            ColumnWeights = (0.37f, 0.63f),
            LeftTextRows = leftTextRows.ToArray(),
            RightTextRows = rightTextRows.ToArray(),
            AddExtraTopAndBottomPadding = true
        };
        // Each button is enabled only when the creator exists and the matching field has visible
        // characters, so SMS and phone share the mobile flag.
        var createdByMobileNotNullOrEmpty  = requestDetails is {CreatedBy: not null} && requestDetails.CreatedBy.Mobile != null && requestDetails.CreatedBy.Mobile.HasVisibleCharacters();
        var createdByEmailNotNullOrEmpty  = requestDetails is {CreatedBy: not null} && requestDetails.CreatedBy.Email != null && requestDetails.CreatedBy.Email.HasVisibleCharacters();
        headerConfig.BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
            ButtonGroupConfiguration.ButtonTypes.SSIconButton, 
            Orientation.Horizontal, 
            ButtonGroupConfiguration.Separator.TopEdge | 
            ButtonGroupConfiguration.Separator.Middle,
            new List<ButtonConfiguration>
            {
                new ButtonConfiguration().SetIdentifier("email")
                    .SetText("Email")
                    .SetIconBundleResource("Email_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(createdByEmailNotNullOrEmpty)
                    .SetButtonAction(ip => HandlePersonalInformationEmailButtonClicked()),
                new ButtonConfiguration().SetIdentifier("sms")
                    .SetText("SMS")
                    .SetIconBundleResource("Feedback_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(createdByMobileNotNullOrEmpty)
                    .SetButtonAction(ip => HandlePersonalInformationSMSButtonClicked()),
                new ButtonConfiguration().SetIdentifier("mobile")
                    .SetText("Mobil")
                    .SetIconBundleResource("Phone_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetEnabled(createdByMobileNotNullOrEmpty)
                    .SetButtonAction(ip => HandlePersonalInformationMobileButtonClicked()),
            }.ToArray());

        return new ListItemModel
        {
            Title = "Anmoder",
            CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString(),
            TileConfiguration = headerConfig
        };
    }
    /// <summary>
    /// The button handlers check the stored details again before use and show an info alert when
    /// the address or number is empty.
    /// </summary>
    private void HandlePersonalInformationEmailButtonClicked()
    {
        if (_requestDetails == null) return;
        if (_requestDetails.CreatedBy == null) return;
        if (_requestDetails.CreatedBy.Email.NullOrEmpty())
        {
            ShowAlertDialog("Der er ingen e-meil adresse associeret med personen", TXT.Info, TXT.Ok);
            return;
        }
        RequestEmailSender(email: _requestDetails.CreatedBy.Email);
    }
    private void HandlePersonalInformationSMSButtonClicked()
    {
        if (_requestDetails == null) return;
        if (_requestDetails.CreatedBy == null) return;
        if (_requestDetails.CreatedBy.Mobile.NullOrEmpty())
        {
            ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
            return;
        }
        // SMS and phone both use the creator's mobile number, passed through ToNewArray.
        RequestSMSComposer(_requestDetails.CreatedBy.Mobile.ToNewArray());
    }
    private void HandlePersonalInformationMobileButtonClicked()
    {
        if (_requestDetails == null) return;
        if (_requestDetails.CreatedBy == null) return;
        if (_requestDetails.CreatedBy.Mobile.NullOrEmpty())
        {
            ShowAlertDialog("Der er ingen mobilnummer associeret med personen", TXT.Info, TXT.Ok);
            return;
        }
        RequestPhoneDialer(_requestDetails.CreatedBy.Mobile.ToNewArray());
    }

    /// <summary>
    /// Builds a form holding a single info box that explains how practice matches are created and
    /// approved.
    /// </summary>
    private FormListItemTileConfiguration InitGeneralInfoForm()
    {
        _generalInfoFormConfig = CreateFormConfiguration(
            CreateInfoBoxTileConfiguration(
                "infobox",
                "Her kan du oprette træningskampe, som du har aftalt med andre klubber. " +
                "Kampen skal godkendes af klubben i KlubOffice, før den bliver oprettet i systemet og der kan anmodes om en dommer. " +
                "Hvis du er træner/holdleder For et hold i KampKlar, kan du få kampen i holdets kalender, når klubben har godkendt.",
                false));
        return _generalInfoFormConfig;
    }
    /// <summary>
    /// Control ids such as "union", "club" and "teamname" are the keys the Handle* methods use to
    /// update labels in this configuration. Each dropdown closure passes the current selection so
    /// the picker opens on it. The team-name callback stores the value returned by
    /// UpdateFormTextInputValue.
    /// </summary>
    private FormListItemTileConfiguration InitMyTeamForm()
    {
        _myInfoFormConfig = CreateFormConfiguration(
            "Info om mit hold",
            false,
            
            CreateDropdownButtonConfiguration(
                "union",
                TXT.Union,
                "Vælg din lokalunion",
                () => PickMyUnion(_selectedMyUnion)),
            
            CreateDropdownButtonConfiguration(
                "club",
                TXT.Club,
                "Vælg din klub",
                () => PickMyClub(_selectedMyClub)),
            
            CreateTextInputConfiguration(
                "teamname",
                "",
                "Angiv dit holdnavn",
                true,
                false,
                input => _textInputMyTeamName = UpdateFormTextInputValue(_myInfoFormConfig, "teamname", input)),
            
             CreateDropdownButtonConfiguration(
                 "team",
                 TXT.PrimaryTeam,
                 "Vælg evt. dit stamhold",
                () => PickMyPrimaryTeam(_selectedMyPrimaryTeam)),
             
            CreateDropdownButtonConfiguration(
                "gender",
                TXT.Gender,
                "Vælg dit holds køn",
                () => PickMyGender(_selectedMyTeamGender)),
            
            CreateDropdownButtonConfiguration(
                "division",
                TXT.Age,
                "Vælg dit holds alder",
                () => PickMyDivision(_selectedMyTeamDivision))
        );
        return _myInfoFormConfig;
    }
    /// <summary>
    /// Reuses ids such as "union" and "teamname" from the my-team form, which works because every
    /// lookup is made on this separate configuration. The ID input writes through
    /// TextInputOpponentTaltenexId so the observer sees each edit.
    /// </summary>
    private FormListItemTileConfiguration InitOpponentTeamForm()
    {
        _opponentInfoFormConfig = CreateFormConfiguration(
            "Info om modstander",
            false,
            
            CreateDropdownButtonConfiguration(
                "union",
                TXT.Union,
                "Vælg modstanderholdets lokalunion",
                () => PickOpponentUnion(_selectedOpponentUnion)),
            
            CreateDropdownButtonConfiguration(
                "club",
                TXT.Club,
                "Vælg modstanderholdets klub",
                () => PickOpponentClub(_selectedOpponentClub)),
            
            CreateTextInputConfiguration(
                "teamname",
                "",
                "Angiv modstanderholdets holdnavn",
                true,
                false,
                input => _textInputOpponentTeamName = UpdateFormTextInputValue(_opponentInfoFormConfig, "teamname", input)),
            
            CreateDropdownButtonConfiguration(
                "gender",
                TXT.Gender,
                "Vælg modstanderholdets køn",
                () => PickOpponentGender(_selectedOpponentTeamGender)),
            
            CreateDropdownButtonConfiguration(
                "division",
                TXT.Age,
                "Vælg modstanderholdets alder",
                () => PickOpponentDivision(_selectedOpponentTeamDivision)),
            
            CreateTextInputConfiguration(
                "dbuid",
                "",
                "TALTENEXId på modstander",
                true,
                true,
                input => TextInputOpponentTaltenexId = UpdateFormTextInputValue(_opponentInfoFormConfig, "dbuid", input)),
            
            CreateInfoBoxTileConfiguration("dbuid_validation_message", _invalidTaltenexUserMessage, false),
            
            CreateFieldFootnoteTileConfiguration("dbuid_footnote", "DBUid'et fremfindes på profilsiden i Fodbold app'en eller under 'Mine oplysninger' på min-side.example")
        );
        // The validation box starts hidden and is shown only once a lookup has produced a result.
        _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message").InitiallyHidden = true;
        _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message").LeftSideImageSize = 20.UIDimension();
        _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message").IconImageVerticalAlignment = Alignment.Center;
        // When the input view is created, the last validation status is applied again so a rebuilt
        // view keeps its success or warning state.
        _opponentInfoFormConfig.GetControlConfiguration<TextInputConfiguration>("dbuid").With(x => x.ViewDidInitialize = () =>
        {
            if (_lastTaltenexIdStatus.HasValue)
            {
                x.SetStatus(_lastTaltenexIdStatus.Value);
            }
        });
        
        // Started after _opponentInfoFormConfig is assigned, because the subscription updates
        // controls in that configuration.
        ObserveTaltenexIdInput();
        return _opponentInfoFormConfig;
    }

    /// <summary>
    /// Both level dropdowns write to the one _selectedLevel. The settlement dropdown starts hidden
    /// and is shown by HandleRefereeTypePicked only for a referee type with a positive Id. The two
    /// footnotes are toggled by the referee visibility methods.
    /// </summary>
    private FormListItemTileConfiguration InitLevelForm()
    {
        _levelFormConfig = CreateFormConfiguration(
            "Niveau",
            false,

            CreateDropdownButtonConfiguration(
                "levelHomeTeam",
                TXT.Level,
                "Hold 1 - Angiv niveau",
                () => PickLevel(_selectedLevel, TeamSide.Home)),
            
            CreateDropdownButtonConfiguration(
                "levelAwayTeam",
                TXT.Level,
                "Hold 2 - Angiv niveau",
                () => PickLevel(_selectedLevel, TeamSide.Away)),
            
            CreateDropdownButtonConfiguration(
                "fieldtype",
                TXT.FieldType,
                "Vælg banetypen",
                () => PickFieldType(_selectedFieldType)),
            
            CreateDropdownButtonConfiguration(
                "referee_usage",
                TXT.Referee,
                TXT.RefereeSettlement_None,
                () => PickRefereeType(_selectedRefereeType)),
           
            CreateFieldFootnoteTileConfiguration("referee_usage_footnote", "OBS: Det er ikke muligt at vælge dommer, da klubben har valgt, at de styrer dommere til træningskampe."),
            
            CreateFieldFootnoteTileConfiguration("referee_usage_footnote_only_local_ref", "OBS: Lokaluinonen påsætter dommer på dette niveau. Ønsker klubben selv at påsætte en dommer skal 'Lokaldommer' blot vælges."),
            
            CreateDropdownButtonConfiguration(
                "referee_settlement",
                TXT.Settlement,
                "Vælg evt. dommertype",
                () => PickRefereeSettlement(_selectedRefereeSettlement))
        );
        // Hidden at start because no referee type with a positive Id is selected yet.
        _levelFormConfig.GetControlConfiguration<IControlConfiguration>("referee_settlement").InitiallyHidden = true;
        return _levelFormConfig;
    }
    /// <summary>
    /// The info box and the match-times text start empty or hidden and are filled by
    /// GetMatchTimeIfPossible. The date and time pickers open on today and the current time when
    /// nothing is chosen yet.
    /// </summary>
    private FormListItemTileConfiguration InitMatchTimeForm()
    {
        _matchTimeFormConfig = CreateFormConfiguration(
            "Spilletidspunkt og sted",
            false,
            
            CreateInfoBoxTileConfiguration("infobox", null, true, true),
            CreateTwoColumnTextConfiguration("matchtimes", true),
            CreateDropdownRangeButtonsConfiguration(
                "datetime",
                "matchtime_date",
                "matchtime_time",
                TXT.Get("date"),
                TXT.Get("time"),
                null,
                null,
                () => PickDate((_selectedDate != DateTime.MinValue ? _selectedDate : DateTime.Today), HandleDatePicked),
                () => PickTime(_selectedTime != null ? _selectedTime.FromTime() : DateTime.Now, HandleTimePicked)),
            
            CreateDropdownButtonConfiguration(
                "stadium",
                TXT.Place,
                "Angiv spillested",
                () => PickStadium(_selectedStadium)),
            
            CreateDropdownButtonConfiguration(
                "field",
                "Baneønske",
                "Vælg evt. et baneønske",
                () => PickField(_selectedField)),
            
            CreateTextInputConfiguration(
                "comment",
                TXT.Comment,
                "Besked til klubben",
                "",

                "Tilføj evt. en besked til klubben",
                true,
                false,
                (input) => _textComment = UpdateFormTextInputValue(_matchTimeFormConfig, "comment", input))
            );
        // The comment input is multiline, and the match-times text stays hidden until times are
        // found.
        _matchTimeFormConfig.GetControlConfiguration<TextInputConfiguration>("comment").IsMultiline = true;
        _matchTimeFormConfig.GetControlConfiguration<TwoColumnTextConfiguration>("matchtimes").InitiallyHidden = true;
        return _matchTimeFormConfig;
    }
    /// <summary>
    /// The email input is pre-filled with the local user's email, but _contactEmails is assigned
    /// only from the edit callback.
    /// </summary>
    private FormListItemTileConfiguration InitContactEmailsFormConfig()
    {
        _contactEmailsFormConfig = CreateFormConfiguration(
            "Kontakt",
            false,

            CreateInfoBoxTileConfiguration(
                "infobox",
                "Der sendes bekræftelse til nedenstående E-mail. Du kan skrive flere E-mail adresser ved at adskille med semikolon.",
                false),
            CreateTextInputConfiguration(
                "emails",
                AuthorizationUtils.LocalUser.Email,
                "Email(s) på kontaktpersoner",
                true,
                false,
                input => _contactEmails = UpdateFormTextInputValue(_contactEmailsFormConfig, "emails", input))
            );
        return _contactEmailsFormConfig;
    }
    /// <summary>
    /// Reject is the left button and Create the right one; CreatePracticeMatch refers to the right
    /// one as "right_button" for its indicator.
    /// </summary>
    private DualButtonTileConfiguration InitSubmitButtons()
    {
        return new DualButtonTileConfiguration
        {
            ButtonConfigurations = (
                new ButtonConfiguration().SetText(TXT.Reject)
                    .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                    .SetSize(SizeCategory.Large)
                    .SetAlignment(Alignment.Center)
                    .SetAction(HandleRejectButtonClicked),
                
                new ButtonConfiguration().SetText(TXT.Create)
                    .SetStyle(ButtonConfiguration.ColorStyle.Success)
                    .SetSize(SizeCategory.Large)
                    .SetAlignment(Alignment.Center)
                    .SetAction(HandleCreateButtonClicked)),
        };
    }
    /// <summary>
    /// Needs both a club and a primary team, and returns at once without them. In a dev debug build
    /// with no results, two sample entries are used. The entries fill two parallel columns with a
    /// newline between entries, so two times give "date1, newline, date2" on the left and the
    /// matching times on the right. Without times, the info box and text are hidden.
    /// </summary>
    private async void GetMatchTimeIfPossible()
    {
        if (_selectedMyClub == null || _selectedMyPrimaryTeam == null) return;
        var matchTimes = await PracticeMatchAPI.GetClubMatchTime(_selectedMyPrimaryTeam.Id, _selectedMyClub.Id);

        if (Global.IsDevDebug && matchTimes.NullOrEmpty())
        {
            matchTimes =
            [
                new MatchTime { DayOrDate = "18-02-2023", Time = "12:00 - 16:00" },
                new MatchTime { DayOrDate = "Mandage", Time = "18:00 - 22:00" }
            ];
        }
        if (matchTimes.NotNullAndAny())
        {
            UpdateFormControlVisibility(_matchTimeFormConfig, "infobox", true);
            UpdateFormControlVisibility(_matchTimeFormConfig, "matchtimes", true);
            
            if (_matchTimeFormConfig.GetControlConfiguration<IControlConfiguration>("infobox") is InfoBoxTileConfiguration infoConfig)
            {
                infoConfig.UpdateInfoText?.Invoke((
                    "Din klub har oprettet følgende træningskampstidpunkter for dit stamhold, som du kan oprette træningskampsønsker indenfor.",
                    false));
            }
            
            var leftTextElements  = new List<AttributedTextItem>();
            var rightTextElements = new List<AttributedTextItem>();
            matchTimes.ForEach(x =>
            {
                leftTextElements.Add(new AttributedTextItem
                {
                    Text = x.DayOrDate,
                    FontWeight = SystemFontWeight.Medium,
                });
                rightTextElements.Add(new AttributedTextItem
                {
                    Text = x.Time,
                    FontWeight = SystemFontWeight.Medium,
                });

                // Compares by reference with the last list element, so the trailing newline is
                // left out only after the final entry.
                if (x != matchTimes[^1])
                {
                    leftTextElements.Add(AttributedTextItem.Newline);
                    rightTextElements.Add(AttributedTextItem.Newline);
                }
            });
            _matchTimeFormConfig.GetControlConfiguration<TwoColumnTextConfiguration>("matchtimes").UpdateText?.Invoke((leftTextElements.ToArray(), rightTextElements.ToArray()));
        }
        else
        {
            UpdateFormControlVisibility(_matchTimeFormConfig, "infobox", false);
            UpdateFormControlVisibility(_matchTimeFormConfig, "matchtimes", false);
        }
    }
    
    /// <summary>
    /// Loads unions on first use when the cache is still empty. FindIndex gives -1 when no initial
    /// value or no matching id exists, so the sheet then opens with nothing preselected.
    /// </summary>
    private async void PickMyUnion(UnionBaseModel initialValue)
    {
        if (_availableUnions.NullOrEmpty())
        {
            _availableUnions = await GetUnions();
        }
        // Stops after the notice, so no empty picker is requested.
        if (_availableUnions.NullOrEmpty())
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
            return;
        }
        var items = new List<PickerSheetListItemModel>();
        var unions = _availableUnions;
        unions.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel
            {
                Title        = x.Name,
                Payload      = x,
                ItemSelected = a =>
                {
                    var item = (PickerSheetListItemModel) a;
                    HandleMyUnionPicked((UnionBaseModel) item.Payload);
                }
            });
        });
        RequestPickerSheet(TXT.PickUnion, items.ToArray(), initiallySelectedIndex: Array.FindIndex(unions, x => x.Id == initialValue?.Id));
    }
    /// <summary>
    /// Choosing a union, or clearing it with null, clears the club, and that in turn clears team
    /// name, primary team, stadium and referee.
    /// </summary>
    private void HandleMyUnionPicked(UnionBaseModel union)
    {
        _selectedMyUnion = union;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "union", union?.Name ?? "Vælg din lokalunion");
        HandleMyClubPicked(null);
    }
    /// <summary>
    /// Requires a union. Clubs the user cannot use for practice matches stay in the list with a
    /// subtitle, and choosing one is still allowed.
    /// </summary>
    private async void PickMyClub(ClubModel initialValue)
    {
        if (!AllowInput_ValidateMyUnion()) return;
        var clubs = await ClubAPI.GetListByUnion(_selectedMyUnion.Id);
        if (clubs.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var clubArray = clubs.ToArray();
            clubArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Subtitle = x.DisallowPracticeMatch ? "(Du mangler adgang. Vælg for at anmode klubben)" : null,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleMyClubPicked((ClubModel) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.PickClub, items.ToArray(), initiallySelectedIndex: Array.FindIndex(clubArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    /// <summary>
    /// Defaults the team name to the club name, or clears it for null, and clears primary team,
    /// stadium and referee. Match times and referee types are reloaded without awaiting, and the
    /// discarded task keeps GetRefereeTypes from blocking the handler.
    /// </summary>
    private void HandleMyClubPicked(ClubModel club)
    {
        _selectedMyClub                = club;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "club", club?.Name ?? "Vælg din klub");
        _textInputMyTeamName           = UpdateFormTextInputValue(_myInfoFormConfig, "teamname", club?.Name);
        HandleMyPrimaryTeamPicked(null);
        HandleStadiumPicked(null);
        HandleRefereeTypePicked(null);
        GetMatchTimeIfPossible();
        _ = GetRefereeTypes();
    }

    /// <summary>
    /// Requires a club; its KOId is parsed as a Guid to list the club's teams.
    /// </summary>
    private async void PickMyPrimaryTeam(KOTeam initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        var teams = await ServiceAPI.Team.GetListTeamsByClub(new Guid(_selectedMyClub.KOId));
        if (teams.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var teamArray = teams.ToArray();
            teamArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleMyPrimaryTeamPicked((KOTeam) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.PickTeam, items.ToArray(), initiallySelectedIndex: Array.FindIndex(teamArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    /// <summary>
    /// A team flagged to create practice matches only with a local referee can hide the referee
    /// dropdown, so visibility is re-evaluated before the referee is cleared and the lists are
    /// reloaded.
    /// </summary>
    private void HandleMyPrimaryTeamPicked(KOTeam team)
    {
        _selectedMyPrimaryTeam = team;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "team", team?.Name ?? "Vælg evt. dit stamhold");
        UpdateRefereeTypeControlVisibility();
        HandleRefereeTypePicked(null);
        GetMatchTimeIfPossible();
        _ = GetRefereeTypes();
    }
    
    /// <summary>
    /// Delegates to the shared gender picker, passing this form's handler as the selection
    /// callback.
    /// </summary>
    private void PickMyGender(PersonGender initialValue) => PickPersonGender(initialValue, HandleMyGenderPicked);
    /// <summary>
    /// A new gender changes the referee lookup inputs, so the selected referee type is cleared.
    /// </summary>
    private void HandleMyGenderPicked(PersonGender gender)
    {
        _selectedMyTeamGender = gender;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "gender", gender?.Name ?? "Vælg dit holds køn");
        HandleRefereeTypePicked(null);
    }

    /// <summary>
    /// Needs club and gender; divisions are looked up by the union of the chosen club.
    /// </summary>
    private async void PickMyDivision(DivisionModel initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyGender()) return;
        var divisions = await PracticeMatchAPI.GetListPracticeMatchDivision(_selectedMyClub.UnionId, _selectedMyTeamGender);
        if (divisions.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var divisionArray = divisions.ToArray();
            divisionArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleMyDivisionPicked((DivisionModel) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.PickAge, items.ToArray(), initiallySelectedIndex: Array.FindIndex(divisionArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    /// <summary>
    /// A new division also changes the referee lookup inputs, so the referee type is cleared.
    /// </summary>
    private void HandleMyDivisionPicked(DivisionModel division)
    {
        _selectedMyTeamDivision = division;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "division", division?.Name ?? "Vælg dit holds alder");
        HandleRefereeTypePicked(null);
    }

    /// <summary>
    /// Same flow as PickMyUnion, sharing the cached union list but applying the pick to the
    /// opponent side.
    /// </summary>
    private async void PickOpponentUnion(UnionBaseModel initialValue)
    {
        if (_availableUnions.NullOrEmpty())
        {
            _availableUnions = await GetUnions();
        }
        if (_availableUnions.NullOrEmpty())
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
            return;
        }
        var items = new List<PickerSheetListItemModel>();
        var unions = _availableUnions;
        unions.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel
            {
                Title        = x.Name,
                Payload      = x,
                ItemSelected = a =>
                {
                    var item = (PickerSheetListItemModel) a;
                    HandleOpponentUnionPicked((UnionBaseModel) item.Payload);
                }
            });
        });
        RequestPickerSheet(TXT.PickUnion, items.ToArray(), initiallySelectedIndex: Array.FindIndex(unions, x => x.Id == initialValue?.Id));
    }
    /// <summary>
    /// Clearing the opponent club here also starts a new ID check, which shows a toast when an ID
    /// is already entered.
    /// </summary>
    private void HandleOpponentUnionPicked(UnionBaseModel union)
    {
        _selectedOpponentUnion = union;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "union", union?.Name ?? "Vælg modstanderholdets lokalunion");
        HandleOpponentClubPicked(null);
    }
    /// <summary>
    /// The club request runs under a spinner and a 650 ms throttle before the sheet is shown.
    /// </summary>
    private async void PickOpponentClub(ClubModel initialValue)
    {
        if (!AllowInput_ValidateOpponentUnion()) return;
        var throttle = Throttle.Initialize(650);
        ShowHudSpinner();
        var clubs = await ClubAPI.GetListByUnion(_selectedOpponentUnion.Id);
        await throttle.Finalize();
        DismissHud();
        if (clubs.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            clubs.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleOpponentClubPicked((ClubModel) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.PickClub, items.ToArray(), initiallySelectedIndex: Array.FindIndex(clubs.ToArray(), x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    private void HandleOpponentClubPicked(ClubModel club)
    {
        // The opponent team name is reset to the chosen club's name, as for the own team.
        _selectedOpponentClub = club;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "club", club?.Name ?? "Vælg modstanderholdets klub");
        _textInputOpponentTeamName = UpdateFormTextInputValue(_opponentInfoFormConfig, "teamname", club?.Name);
        // Changing the opponent club requests a new check of the entered ID, because the lookup
        // depends on the club, so the last checked ID is forgotten first.
        _lastCheckedTaltenexId = null;
        // With a blank ID this returns at once. With an ID entered and the club cleared, the user
        // gets the toast asking for an opponent club.
        ValidateTaltenexIdAndDisplay(TextInputOpponentTaltenexId);
    }
    
    /// <summary>
    /// Shares the gender picker with the own team and routes the pick to the opponent handler.
    /// </summary>
    private void PickOpponentGender(PersonGender initialValue) => PickPersonGender(initialValue, HandleOpponentGenderPicked); 
    private void HandleOpponentGenderPicked(PersonGender gender)
    {
        _selectedOpponentTeamGender = gender;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "gender", gender?.Name ?? "Vælg modstanderholdets køn");
    }
    
    /// <summary>
    /// Needs the opponent union and gender; divisions are looked up by the chosen opponent union's
    /// Id.
    /// </summary>
    private async void PickOpponentDivision(DivisionModel initialValue)
    {
        if (!AllowInput_ValidateOpponentUnion()) return;
        if (!AllowInput_ValidateOpponentGender()) return;
        var divisions = await PracticeMatchAPI.GetListPracticeMatchDivision(_selectedOpponentUnion.Id, _selectedOpponentTeamGender);
        if (divisions.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var divisionArray = divisions.ToArray();
            divisionArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleOpponentDivisionPicked((DivisionModel) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.PickAge, items.ToArray(), initiallySelectedIndex: Array.FindIndex(divisionArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    private void HandleOpponentDivisionPicked(DivisionModel division)
    {
        _selectedOpponentTeamDivision = division;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "division", division?.Name ?? "Vælg modstanderholdets alder");
    }

    /// <summary>
    /// The side decides which team's club, division and gender must be set and which union the
    /// levels come from. Both sides then store into the same _selectedLevel.
    /// </summary>
    private async void PickLevel(Level initialValue, TeamSide teamSide)
    {
        var levels = new List<Level>();
        switch (teamSide)
        {
            case TeamSide.Home:
                if (!AllowInput_ValidateMyClub()) return;
                if (!AllowInput_ValidateMyDivision()) return;
                if (!AllowInput_ValidateMyGender()) return;
                levels = await PracticeMatchAPI.GetListPracticeMatchLevel(_selectedMyClub.UnionId, _selectedMyTeamDivision.Id, _selectedMyTeamGender);
                break;
            case TeamSide.Away:
                if (!AllowInput_ValidateOpponentClub()) return;
                if (!AllowInput_ValidateOpponentDivision()) return;
                if (!AllowInput_ValidateOpponentGender()) return;
                levels = await PracticeMatchAPI.GetListPracticeMatchLevel(_selectedOpponentClub.UnionId, _selectedOpponentTeamDivision.Id, _selectedOpponentTeamGender);
                break;
        }
        if (levels.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var levelsArray = levels.ToArray();
            levelsArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleLevelPicked((Level) item.Payload, teamSide);
                    }
                });
            });
            RequestPickerSheet(TXT.PickLevel, items.ToArray(), initiallySelectedIndex: Array.FindIndex(levelsArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    /// <summary>
    /// One level is kept for the match. Picking for one side resets the other side's label to its
    /// placeholder, so picking home "A" and then away "B" leaves only "B" shown and stored. Field
    /// type and referee are cleared and referee types reloaded, always from my team's data.
    /// </summary>
    private void HandleLevelPicked(Level level, TeamSide teamSide)
    {
        _selectedLevel = level;
        switch (teamSide)
        {
            case TeamSide.Home:
                UpdateFormDropdownButtonLabelText(_levelFormConfig, "levelHomeTeam", level?.Name ?? "Hold 1 - Angiv niveau");
                UpdateFormDropdownButtonLabelText(_levelFormConfig, "levelAwayTeam", "Hold 2 - Angiv niveau");
                break;
            case TeamSide.Away:
                UpdateFormDropdownButtonLabelText(_levelFormConfig, "levelAwayTeam", level?.Name ?? "Hold 2 - Angiv niveau");
                UpdateFormDropdownButtonLabelText(_levelFormConfig, "levelHomeTeam", "Hold 1 - Angiv niveau");
                break;
        }
        
        HandleFieldTypePicked(null);
        HandleRefereeTypePicked(null);
        _ = GetRefereeTypes();
    }

    /// <summary>
    /// Field types depend on my club's union, division, gender and the level, so each is checked in
    /// turn with a notice.
    /// </summary>
    private async void PickFieldType(FieldType initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyDivision()) return;
        if (!AllowInput_ValidateMyGender()) return;
        if (!AllowInput_ValidateLevel()) return;
        var fieldTypes = await PracticeMatchAPI.GetListPracticeMatchFieldType(_selectedMyClub.UnionId, _selectedMyTeamDivision.Id, _selectedLevel.Id, _selectedMyTeamGender);
        if (fieldTypes.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var fieldTypeArray = fieldTypes.ToArray();
            fieldTypeArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleFieldTypePicked((FieldType) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.Get("pick", "field_type"), items.ToArray(), initiallySelectedIndex: Array.FindIndex(fieldTypeArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    
    private void HandleFieldTypePicked(FieldType fieldType)
    {
        _selectedFieldType = fieldType;
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "fieldtype", fieldType?.Name ?? "Vælg banetypen");
    }

    /// <summary>
    /// Returns null early, leaving the cache as it was, unless club, division, gender and level are
    /// set; the primary team is optional. A setRefereeId of 0 or more selects that exact id, and -1
    /// takes the first entry. For a chosen type other than -1, the settlement is auto-picked when
    /// NotNullAndCount1 holds on the list, otherwise matched by setSettlementId. Any exception
    /// shows a notice, is logged, and the cached list is returned.
    /// </summary>
    private async Task<List<RefereeType>> GetRefereeTypes(int setRefereeId = -1, int setSettlementId = -1)
    {
        try
        {
            int? teamIdOrNull = _selectedMyPrimaryTeam?.Id;
            if (_selectedMyClub == null) return null;
            if (_selectedMyTeamDivision == null) return null;
            if (_selectedMyTeamGender == null) return null;
            if (_selectedLevel == null) return null;

            var refereeTypes = await PracticeMatchAPI.GetListRefereeType(teamIdOrNull, _selectedMyClub.Id, _selectedMyClub.UnionId, _selectedMyTeamDivision.Id, _selectedMyTeamGender.Id,
                                                                         _selectedLevel.Id);
            // A null lookup result is cached as an empty list, so PickRefereeType will try the
            // lookup again.
            _availableRefereeTypes = refereeTypes ?? [];
            _selectedRefereeType   = setRefereeId > -1 ? refereeTypes?.SingleOrDefault(x => x.Id == setRefereeId) : refereeTypes?.FirstOrDefault();
            
            // Applied through the handler so the label, settlement reset and settlement visibility
            // follow the new type.
            if (_selectedRefereeType != null) HandleRefereeTypePicked(_selectedRefereeType);
            if (_selectedRefereeType != null && _selectedRefereeType.Id != -1)
            {
                _availableRefereeSettlementTypes ??= await PracticeMatchAPI.GetListRefereeSettlementType();
                if (_availableRefereeSettlementTypes.NotNullAndCount1())
                {
                    HandleRefereeSettlementPicked(_availableRefereeSettlementTypes[0]);
                }
                else if (setSettlementId > -1 && _availableRefereeSettlementTypes.NotNullAndAny())
                {
                    HandleRefereeSettlementPicked(_availableRefereeSettlementTypes.SingleOrDefault(x => x.Id == setSettlementId));
                }
            }
            
            // Footnotes are refreshed after the selection so they match the chosen type's info
            // text.
            UpdateRefereeUsageFootnotesVisibility();
        }
        catch (Exception ex)
        {
            NotifyInputBlocked("Dommer kan ikke vælges i øjeblikket");
            ex.WriteToConsole();
        }
        return _availableRefereeTypes;
    }

    private void UpdateRefereeTypeControlVisibility()
    {
        // The dropdown stays visible unless the team is local-referee-only and a loaded list has
        // no entry with a positive Id. A null team, a false flag or an unloaded list keeps it
        // shown. With the flag set and the list holding only -1, it is hidden and the selection is
        // cleared.
        var hadRefereeTypes = _selectedMyPrimaryTeam is not {OnlyCreatePracticeMatchWithLocalRef: true} || _availableRefereeTypes == null || _availableRefereeTypes.NotNullAndAny(x => x.Id > 0);
        UpdateFormControlVisibility(_levelFormConfig, "referee_usage", hadRefereeTypes);
        // The local-referee footnote is shown only for such a team when the selected type has no
        // info text of its own.
        UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote_only_local_ref", _selectedMyPrimaryTeam is {OnlyCreatePracticeMatchWithLocalRef: true} && !HasRefereeTypeInfoText);
        if (!hadRefereeTypes) HandleRefereeTypePicked(null);
    }
    
    /// <summary>
    /// When the selected type has info text, it replaces the general footnote's rows with one
    /// small, light, dark-gray row; otherwise that footnote is hidden.
    /// </summary>
    private void UpdateRefereeUsageFootnotesVisibility()
    {
        if (HasRefereeTypeInfoText)
        {
            var refereeInfoTextRows = new List<TextRow>()
            {
                new(RefereeTypeInfoText, (float) StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Light, StyleManager.AppColor.DarkGray.ColorInfo),
            };
            _levelFormConfig.GetControlConfiguration<FormTextConfiguration>("referee_usage_footnote").UpdateTextRows(refereeInfoTextRows);
            UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote", true);
        }
        else
        {
            UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote", false);
        }
        UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote_only_local_ref", _selectedMyPrimaryTeam is {OnlyCreatePracticeMatchWithLocalRef: true} && !HasRefereeTypeInfoText);
    }
    
    /// <summary>
    /// Loads referee types on demand when none are cached after the prerequisite checks; an empty
    /// result gives the no-options notice.
    /// </summary>
    private async void PickRefereeType(RefereeType initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyDivision()) return;
        if (!AllowInput_ValidateMyGender()) return;
        if (!AllowInput_ValidateLevel()) return;

        if (_availableRefereeTypes.NullOrEmpty()) await GetRefereeTypes();
        if (_availableRefereeTypes.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var refereeTypeArray = _availableRefereeTypes.ToArray();
            refereeTypeArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var refereeType = (RefereeType) ((PickerSheetListItemModel) a).Payload;
                        // The entry with Id -1 stands for "no referee" and is stored through
                        // the null path.
                        HandleRefereeTypePicked(refereeType.Id == -1 ? null : refereeType);
                    }
                });
            });
            
            RequestPickerSheet(TXT.Get("pick", "referee"), items.ToArray(), initiallySelectedIndex: Array.FindIndex(refereeTypeArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    /// <summary>
    /// The label is taken from the argument, not the fallback, so a null pick shows the "none"
    /// text. The settlement is always cleared and is visible only for Id &gt; 0, so type 3 shows it
    /// while null or -1 hides it.
    /// </summary>
    private void HandleRefereeTypePicked(RefereeType refereeType)
    {
        // A null pick falls back to the available "no referee" entry (id -1), as the label shows
        // the "none" text.
        _selectedRefereeType = refereeType ?? _availableRefereeTypes?.FirstOrDefault(x => x.Id == -1);
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "referee_usage", refereeType?.Name ?? TXT.RefereeSettlement_None);
        HandleRefereeSettlementPicked(null);
        UpdateFormControlVisibility(_levelFormConfig, "referee_settlement", refereeType is {Id: > 0});
    }

    /// <summary>
    /// A settlement can only be chosen after a level and a referee type; with either missing it
    /// returns without a notice.
    /// </summary>
    private async void PickRefereeSettlement(RefereeSettlementType initialValue)
    {
        if (_selectedLevel == null || _selectedRefereeType == null)
        {
            return;
        }
        if (!AllowInput_ValidateLevel()) return;
        if (!AllowInput_ValidateRefereeType()) return;
        _availableRefereeSettlementTypes ??= await PracticeMatchAPI.GetListRefereeSettlementType();
        var settlementTypes = _availableRefereeSettlementTypes;
        if (settlementTypes.NotNullAndAny())
        {
            var items = new List<PickerSheetListItemModel>();
            var settlementTypeArray = settlementTypes.ToArray();
            settlementTypeArray.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = a =>
                    {
                        var item = (PickerSheetListItemModel) a;
                        HandleRefereeSettlementPicked((RefereeSettlementType) item.Payload);
                    }
                });
            });
            RequestPickerSheet(TXT.Get("pick", "settlement"), items.ToArray(), initiallySelectedIndex: Array.FindIndex(settlementTypeArray, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }
    private void HandleRefereeSettlementPicked(RefereeSettlementType settlement)
    {
        _selectedRefereeSettlement = settlement;
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "referee_settlement", settlement?.Name ?? "Vælg evt. dommertype");
    }

    /// <summary>
    /// Keeps the chosen time, so the range label shows the new date next to the existing time
    /// string.
    /// </summary>
    private void HandleDatePicked(DateTime dt)
    {
        _selectedDate = dt;
        UpdateFormDropdownRangeButtonLabels(_matchTimeFormConfig, "datetime", _selectedDate.FormatDayMonthYearVerboseShort(), _selectedTime);
    }
    /// <summary>
    /// Stores the time as an HH:MM string and leaves the date as it was, so either part can be
    /// picked first.
    /// </summary>
    private void HandleTimePicked(DateTime dt)
    {
        _selectedTime = dt.FormatTimeHHMM();
        UpdateFormDropdownRangeButtonLabels(_matchTimeFormConfig, "datetime", _selectedDate.FormatDayMonthYearVerboseShort(), _selectedTime);
    }
    
    /// <summary>
    /// Stadiums are listed per club through the shared helper; picking one clears the chosen field.
    /// </summary>
    private void PickStadium(StadiumBaseModel initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        PickStadiumByClub(initialValue, _selectedMyClub.Id, HandleStadiumPicked);
    }
    private void HandleStadiumPicked(StadiumBaseModel stadium)
    {
        _selectedStadium = stadium;
        UpdateFormDropdownButtonLabelText(_matchTimeFormConfig, "stadium", stadium?.Name ?? "Angiv spillested");
        HandleFieldPicked(null);
    }
    
    /// <summary>
    /// A field wish needs both a club and a stadium, since fields are listed for that stadium and
    /// club.
    /// </summary>
    private void PickField(KOField initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateStadium()) return;
        PickFieldByStadiumClub(initialValue, _selectedStadium.Id, _selectedMyClub.Id, HandleFieldPicked);
    }
    private void HandleFieldPicked(KOField field)
    {
        _selectedField = field;
        UpdateFormDropdownButtonLabelText(_matchTimeFormConfig, "field", field?.Name ?? "Vælg evt. et baneønske");
    }
    
    /// <summary>
    /// Each AllowInput check shows a notice and returns false when its selection is missing, so the
    /// caller stops before an API call that reads that selection.
    /// </summary>
    private bool AllowInput_ValidateMyUnion()
    {
        if (_selectedMyUnion == null)
        {
            NotifyInputBlocked("Du mangler at vælge din union");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateMyClub()
    {
        if (_selectedMyClub == null)
        {
            NotifyInputBlocked("Du mangler at vælge klub");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateMyPrimaryTeam()
    {
        if (_selectedMyPrimaryTeam == null)
        {
            NotifyInputBlocked("Du mangler at vælge stamhold");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateMyDivision()
    {
        if (_selectedMyTeamDivision == null)
        {
            NotifyInputBlocked("Du mangler at vælge alder");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateMyGender()
    {
        if (_selectedMyTeamGender == null)
        {
            NotifyInputBlocked("Du mangler at vælge køn");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateOpponentUnion()
    {
        if (_selectedOpponentUnion == null)
        {
            NotifyInputBlocked("Du mangler at vælge union");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateOpponentClub()
    {
        if (_selectedOpponentClub == null)
        {
            NotifyInputBlocked("Du mangler at vælge klub");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateOpponentDivision()
    {
        if (_selectedOpponentTeamDivision == null)
        {
            NotifyInputBlocked("Du mangler at vælge alder");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateOpponentGender()
    {
        if (_selectedOpponentTeamGender == null)
        {
            NotifyInputBlocked("Du mangler at vælge køn");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateLevel()
    {
        if (_selectedLevel == null)
        {
            NotifyInputBlocked("Du mangler at vælge niveau");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateRefereeType()
    {
        if (_selectedRefereeType == null)
        {
            NotifyInputBlocked("Du mangler at vælge dommer");
            return false;
        }
        return true;
    }
    private bool AllowInput_ValidateStadium()
    {
        if (_selectedStadium == null)
        {
            NotifyInputBlocked("Du mangler at vælge spillested");
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// Each alert prefixes TXT.Please to the lowercased prompt used as the field's placeholder, so
    /// the alert names the field the user sees.
    /// </summary>
    private void DataValidationAlert_MyClub() => ShowAlertDialog($"{TXT.Please} {"Vælg din klub".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_MyTeamName() => ShowAlertDialog($"{TXT.Please} {"Angiv dit holdnavn".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_MyTeamGender() => ShowAlertDialog($"{TXT.Please} {"Vælg dit holds køn".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_MyTeamDivision() => ShowAlertDialog($"{TXT.Please} {"Vælg dit holds alder".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_OpponentClub(){ ShowAlertDialog($"{TXT.Please} {"Vælg modstanderholdets klub".ToLower()}", TXT.LackingInformationPlural, true);}
    private void DataValidationAlert_OpponentUnion(){ ShowAlertDialog($"{TXT.Please} {"Vælg modstanderholdets lokalunion".ToLower()}", TXT.LackingInformationPlural, true);}
    private void DataValidationAlert_OpponentTeamName() => ShowAlertDialog($"{TXT.Please} {"Angiv modstanderholdets holdnavn".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_OpponentTeamGender() => ShowAlertDialog($"{TXT.Please} {"Vælg modstanderholdets køn".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_OpponentTeamDivision() => ShowAlertDialog($"{TXT.Please} {"Vælg modstanderholdets alder".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_Level() => ShowAlertDialog($"{TXT.Please} {"Angiv kampens niveau".ToLower()}", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_FieldType() => ShowAlertDialog($"{TXT.Please} {"Vælg banetypen".ToLower()}", TXT.LackingInformationPlural, true);
    /// <summary>
    /// The date-and-time text is written already lowercased, so it skips the ToLower call the
    /// others use.
    /// </summary>
    private void DataValidationAlert_DateTime() => ShowAlertDialog($"{TXT.Please} angiv dato og tid", TXT.LackingInformationPlural, true);
    private void DataValidationAlert_Stadium() => ShowAlertDialog($"{TXT.Please} {"Angiv spillested".ToLower()}", TXT.LackingInformationPlural, true);
    /// <summary>
    /// Returns null when the service returns null; callers test the result with NullOrEmpty.
    /// </summary>
    private static async Task<UnionBaseModel[]> GetUnions() => (await ServiceAPI.Union.GetListUnion())?.ToArray();
    
    /// <summary>
    /// Builds the request from the selection fields and sends it while the Create button shows its
    /// indicator. The required ids fall back to 0 through ??, though HandleCreateButtonClicked has
    /// already checked them. A referee type of -1 is sent as null, and the opponent person id is
    /// parsed from the entered ID only when it has visible characters. The match time is sent as
    /// ticks of the combined date and time.
    /// </summary>
    private async void CreatePracticeMatch()
    {
        var refereeTypeId = _selectedRefereeType?.Id;
        var refereeSettlementTypeId = _selectedRefereeSettlement?.Id;

        // Both ids are cleared together, so no settlement is sent without a referee type.
        if (refereeTypeId.HasValueOf(-100))
        {
            // Hardcoded -100 for Database request. This comes from the user (organizer), when selecting a referee - if the club does not want to set users and settlements. 
            refereeTypeId = null;
            refereeSettlementTypeId = null;
        }
        
        var requestModel = new DAL.AppService.DTO.FDK.PracticeMatch
        {
            Id                     = _sourceRequestModel.Id,

            ClubId                 = _selectedMyClub?.Id ?? 0,
            TeamName               = _textInputMyTeamName.NullIfEmpty(),
            KOTeamId               = _selectedMyPrimaryTeam?.Id,
            GenderId               = _selectedMyTeamGender?.Id ?? 0,
            DivisionId             = _selectedMyTeamDivision?.Id ?? 0,

            OpponentClubId         = _selectedOpponentClub?.Id ?? 0,
            OpponentTeamName       = _textInputOpponentTeamName.NullIfEmpty(),
            OpponentGenderId       = _selectedOpponentTeamGender?.Id ?? 0,
            OpponentDivisionId     = _selectedOpponentTeamDivision?.Id ?? 0,
            OpponentPersonId       = TextInputOpponentTaltenexId.HasVisibleCharacters() ? TextInputOpponentTaltenexId.ToInt() : null,

            LevelId                = _selectedLevel?.Id ?? 0,
            FieldTypeId            = _selectedFieldType?.Id ?? 0,
            MatchRefereeTypeId     = refereeTypeId == -1 ? null : refereeTypeId,
            SettlementTypeId       = refereeSettlementTypeId,

            MatchDateTime          = DateUtils.FromDateAndTime(_selectedDate, _selectedTime).Ticks,
            StadiumId              = _selectedStadium?.Id ?? 0,
            FieldId                = _selectedField?.Id,
            Remark                 = _textComment.NullIfEmpty(),
            UserId                 = _userId,

            ContactEmail           = _contactEmails
        };
        // The indicator spans the request and the throttle, and is switched off before any result
        // alert appears.
        _submitButtonsTileModel.ActivityIndicator.On("right_button");
        var throttle = Throttle.Initialize();
        var result = await ServiceAPI.KlubOffice.CreatePracticeMatch(requestModel, _clubAccess.FodaClubId);
        await throttle.Finalize();
        _submitButtonsTileModel.ActivityIndicator.Off("right_button");
        
        // On success the confirmation is awaited and the view closes after a 350 ms pause. A
        // failure shows the server message and keeps the form for correction, and a null result
        // shows a generic retry message.
        if (result != null)
        {
            if (result.IsSuccess)
            {
                await AwaitAlertDialog(result.MessageText);
                await Task.Delay(350);
                RequestCloseView();
            }
            else
            {
                ShowAlertDialog(result.MessageText, TXT.Info, TXT.Ok);
            }
        }
        else
        {
            ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
        }
    }
}
