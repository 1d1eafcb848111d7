/*
 * Drives a four-card form for requesting a practice match: own team, opponent, level and referee,
 * then time and place. InitView loads the initial server data once, builds each card's form
 * configuration, and Publish lays the cards out. Each dropdown has a Pick method that checks
 * prerequisites through the AllowInput_ helpers and opens a picker sheet, and a Handle…Picked
 * method that stores the choice, relabels the button and clears the choices that depend on it.
 * Some of these handlers also start server lookups for referee types and club match times. The
 * opponent id text is debounced and checked against the chosen opponent club. The create button
 * checks the required fields in form order, then SubmitWish maps the selections into one request.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;
using AlreTor.BLL.Timing;
using static System.AppPageManager;
using System.Reactive.Linq;
using PersonModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person.PersonModel;
using Assignment = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Assignment;
using CurrentPlatform = AlreTor.BLL.CurrentPlatform;
using Utilities = AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;

/// <summary>
/// Form state is held as the selected model objects in private fields, where null means "not chosen
/// yet"; SubmitWish later maps each missing value to 0 or null, and the Handle…Picked methods are
/// the only place these fields change apart from GetRefereeTypes.
/// </summary>
public class PracticeMatchWishEditorViewModel : ViewModelBase
{
    #region Member variables

    /// <summary>
    /// Read once at construction and sent as UserId with the submitted wish.
    /// </summary>
    private readonly int _userId;
    /// <summary>
    /// Passed to PracticeMatchAPI.GetInitial, both on first load and again after a successful club
    /// access request.
    /// </summary>
    private readonly decimal _personId;
    /// <summary>
    /// One text used in two places: the initial text of the "dbuid_validation_message" info box and
    /// the warning status shown when the opponent id lookup finds nobody.
    /// </summary>
    private readonly string _invalidTaltenexUserMessage = "Der findes ingen personer i modstanderklubben med dette TALTENEXId";
    /// <summary>
    /// DateTime.MinValue marks "no date picked"; HandleCreateButtonClicked rejects it, and the date
    /// picker opens on today instead of it.
    /// </summary>
    private DateTime _selectedDate = DateTime.MinValue;

    // Configs
    private ListItemModel _generalInfoTileModel;
    /// <summary>
    /// Built by the Init…Form methods, read by Publish, and afterwards searched by control key
    /// ("club", "dbuid", "referee_usage" and so on) to change labels, status and visibility, so
    /// those keys must match the keys passed at creation.
    /// </summary>
    private FormListItemTileConfiguration _myInfoFormConfig;
    private FormListItemTileConfiguration _opponentInfoFormConfig;
    private FormListItemTileConfiguration _levelFormConfig;
    private FormListItemTileConfiguration _matchTimeFormConfig;
    private SimpleButtonTileConfiguration _submitButtonTileConfig;
    
    // Models
    private ListItemModel _submitButtonTileModel;

    /// <summary>
    /// Null until GetInitial returns data; supplies the club, team, union, tournament row and
    /// settlement lists, and AllowInput_ValidateInit blocks the pickers that read it while it is
    /// null.
    /// </summary>
    private PracticeMatchInit _init;
    /// <summary>
    /// Null until GetRefereeTypes first completes, then never null again because a null server
    /// reply is replaced by an empty list; UpdateRefereeTypeControlVisibility treats null as "show
    /// the referee dropdown".
    /// </summary>
    private List<RefereeType> _availableRefereeTypes;

    // Data object - my info
    private ClubModel _selectedMyClub;
    private string _textInputMyTeamName;
    /// <summary>
    /// Optional choice, but GetMatchTimeIfPossible needs it and it is sent as KOTeamId.
    /// </summary>
    private KOTeam _selectedMyPrimaryTeam;
    private PersonGender _selectedMyTeamGender;
    private DivisionModel _selectedMyTeamDivision;

    // Data object - opponent info
    private UnionModel _selectedOpponentUnion;
    private string _textInputOpponentTeamName;
    private ClubModel _selectedOpponentClub;
    private PersonGender _selectedOpponentTeamGender;
    private DivisionModel _selectedOpponentTeamDivision;

    // TALTENEXId input observer
    public string TextInputOpponentTaltenexId
    {
        get => _textInputOpponentTaltenexId;
        // Raising the change notification is what feeds the WhenAnyValue pipeline in
        // ObserveTaltenexIdInput, so the text input callback assigns through this property rather
        // than the field.
        set => this.RaiseAndSetIfChanged(ref _textInputOpponentTaltenexId, value);
    }
    private string _textInputOpponentTaltenexId;
    private string _textInputOpponentEmail;
    /// <summary>
    /// Holds the subscription returned by Subscribe in ObserveTaltenexIdInput.
    /// </summary>
    private IDisposable _taltenexIdObserver;
    /// <summary>
    /// The last id actually sent to the server lookup; an identical id is skipped until
    /// HandleOpponentClubPicked clears this.
    /// </summary>
    private string _lastCheckedTaltenexId;

    // Data object - level and fieldtype
    private Level _selectedLevel;
    private FieldType _selectedFieldType;

    // Data object - referee type & settlement
    private RefereeType _selectedRefereeType;
    /// <summary>
    /// Cleared every time HandleRefereeTypePicked runs, so a settlement never outlives a change of
    /// referee type.
    /// </summary>
    private RefereeSettlementType _selectedRefereeSettlement;

    // Computed properties - referee type information text
    private bool HasRefereeTypeInfoText => _selectedRefereeType != null && _selectedRefereeType.InfoText.HasVisibleCharacters();
    private string RefereeTypeInfoText => _selectedRefereeType?.InfoText;

    // Data object - MatchTime
    private string _selectedTime;

    // Data objec - Stadium, Field, and Comment
    private StadiumBaseModel _selectedStadium;
    /// <summary>
    /// Optional field request, cleared whenever the stadium changes.
    /// </summary>
    private KOField _selectedField;
    private string _textComment;

    #endregion

    /// <summary>
    /// Captures the logged-in user and person ids once; later calls reuse these values rather than
    /// reading AuthorizationUtils again.
    /// </summary>
    public PracticeMatchWishEditorViewModel()
    {
        AnalyticsTrackingSegment = TrackingAppSegment.TK;
        _userId = AuthorizationUtils.LocalUser.UserID;
        _personId = AuthorizationUtils.LocalPerson.ID;
    }

    #region ViewModelBase Overrides
    
    /// <summary>
    /// Page header tiles are built on the first resume only, before the base class handles the
    /// resume.
    /// </summary>
    public override void OnAssociatedViewResume(bool firstResume)
    {
        if (firstResume) { InitPageHeaderItems(); }
        base.OnAssociatedViewResume(firstResume);
    }

    protected override void InitPageHeaderItems()
    {
        // Returning when the list already exists keeps repeated calls from replacing the header
        // tiles.
        if (PageHeaderItems is not null) { return; }
        PageHeaderItems = new List<TileModel>
        {
            new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = new PageHeaderConfiguration { Title = TXT.Get("matchpractice_create_match") }
            },
            new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            }
        };
    }

    public override void InitContextMenu()
    {
        // A single help entry; selecting it asks for the help content under the
        // "PracticeMatchHelp" key.
        ContextMenuViewModel.ItemViewModel[] items = new[]
        {
            new ContextMenuViewModel.ItemViewModel
            {
                Title = TXT.Get("help"),
                Icon = IconType.Help_Outline,
                SelectAction = () => { RequestHelpContent("PracticeMatchHelp"); }
            }
        };
        ContextMenuItems = items.ToList();
    }

    #endregion

    /// <summary>
    /// Entry point for building the page; it is async void, so callers cannot await it. The server
    /// data is fetched only while _init is null, so a second call rebuilds the forms from the
    /// cached data.
    /// </summary>
    public async void InitView()
    {
        // Get initial data for dropdown input
        if (_init == null)
        {
            // The spinner brackets only the server call; it is dismissed before the result is
            // inspected.
            ShowHudSpinner();
            _init = await PracticeMatchAPI.GetInitial(_personId);
            DismissHud();

            // With no initial data none of the forms can offer options, so the page shows a single
            // no-data message and returns before any form or the submit button is created.
            if (_init == null)
            {
                FlatListItems = ListItemModelFactory.NoDataDescription.List("Det er ikke muligt at oprette træningskampe i øjeblikket");
                return;
            }
        }

        // My team input form
        InitMyTeamForm();

        // Opponent team input form, and observe/subscribe to dbuid input
        InitOpponentTeamForm();

        // Match level and referee settlement
        InitLevelForm();

        // Match time and location input form
        InitMatchTimeForm();

        // Submit create wish button
        _submitButtonTileConfig = new(TileIdentifier.SimpleButton)
        {
            ShowVisualClickEffect = false,
            TileBackgroundColor = ColorInfo.Transparent,
            UnderlyingViewModelProviderId = RuntimeID,
            ButtonConfiguration = new ButtonConfiguration()
                .SetText(TXT.Create)
                .SetStyle(ButtonConfiguration.ColorStyle.Success)
                .SetSize(SizeCategory.Large)
                .SetAlignment(Alignment.Center)
                .SetTopMargin(40)
                .SetRightMargin(0)
                .SetBottomMargin(20)
                .SetLeftMargin(0)
                .SetAction(HandleCreateButtonClicked)
                .SetWidthMeasuring(SizeMeasuring.Fixed)
                .SetWidthValue(CurrentPlatform.Screen.Width.Percent(60))
        };

        // Must run after the four Init…Form calls and the button setup, because Publish reads
        // every config field.
        Publish();
    }

    /// <summary>
    /// Builds the tiles shown in the scroll view, in page order: info box, the four form cards,
    /// then the submit button.
    /// </summary>
    private void Publish()
    {
        // Init tiles
        _submitButtonTileModel = ListItemModelFactory.SimpleButton(_submitButtonTileConfig, true);

        _generalInfoTileModel = new()
        {
            CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
            Payload =
                "Her kan du oprette træningskampe, som du har aftalt med andre klubber. Kampen skal godkendes af klubben i KlubOffice, før den bliver oprettet i systemet og der kan anmodes om en dommer. Hvis du er træner/holdleder For et hold i KampKlar, kan du få kampen i holdets kalender, når klubben har godkendt.",
            TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
        };

        // The order of this list is the on-screen order of the cards.
        ScrollViewListItems = new List<ListItemModel>
        {
            _generalInfoTileModel,
            ListItemModelFactory.Create(TileIdentifier.FormListItem, _myInfoFormConfig),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, _opponentInfoFormConfig),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, _levelFormConfig),
            ListItemModelFactory.Create(TileIdentifier.FormListItem, _matchTimeFormConfig),
            _submitButtonTileModel,
        };
    }

    /// <summary>
    /// Checks the required selections in the same order as the form, from the own club down to the
    /// stadium; the first missing one gives error haptics plus an alert and stops. Primary team,
    /// referee, settlement, field, opponent id, email and comment are optional and not checked
    /// here.
    /// </summary>
    private void HandleCreateButtonClicked()
    {
        // Validate input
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

        // Date and time are picked separately, so either one missing fails the check; for example,
        // a picked date with no time still shows the date/time alert.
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

        // Reached only when every required check above has passed.
        SubmitWish();
    }
    
    /// <summary>
    /// Shown when the user picks an own club marked DisallowPracticeMatch; it opens a request for
    /// the assignment defined here for that club instead of selecting it.
    /// </summary>
    private void StartClubAssignmentRequest(ClubModel club)
    {
        ClubAssignmentRequestViewInteraction viewRequest = new()
        {
            SelectedAssignment = new Assignment { Name = "Træningskampindberetter", Id = 140 },
            Club = club,
            DialogTitle = "Anmod om hverv",
            InfoTextParagraphs = new[]
            {
                new TextParagraph(
                    "Du mangler adgang",
                    "Når du har ramt denne side, så er det fordi din klub endnu ikke har tildelt dig de nødvendige rettigheder til at oprette træningskampe."),
                new TextParagraph(
                    "Hvad kan man herinde?",
                    "Opret træningskamp er en løsning, der giver trænere og holdledere mulighed for at udfylde de grundlæggende oplysninger om de enkeltkampe, de planlægger. Og så kan klubbens kampfordeler nøjes med at godkende og fordele kampene ud på klubbens baner." + TXT.NL + TXT.NL + "Efter klubben har godkendt træningskampen, kan den tilføjes til KampKlar-holdet."),
                new TextParagraph(
                    "Anmod din klub om adgang",
                    "For at få adgang til værktøjet kræver det, at din klub tildeler dig ‘Træningskamp-opretter’-rollen." + TXT.NL + TXT.NL + "Efter du har indsendt anmodningen skal klubben blot acceptere den, og herefter er du klar til at oprette din første træningskamp."),
            },
            SubmissionDidEnd = async success =>
            {
                // After a successful request the initial data is reloaded, so the club list and
                // its DisallowPracticeMatch flags come from a fresh server reply the next time the
                // club picker opens.
                if (success)
                {
                    _init = await PracticeMatchAPI.GetInitial(_personId);
                }
            }
        };

        StartViewInteraction(viewRequest);
    }

    #region Textfield input observer

    /// <summary>
    /// Must run after _opponentInfoFormConfig exists, since the subscriber reads that config to set
    /// status and visibility.
    /// </summary>
    private void ObserveTaltenexIdInput()
    {
        // When view model changes, it notifies via 'this.WhenAnyValue()', and through the throttle method
        // we are not causing 'TextInputOpponentTaltenexId' to be set multiple times per second. Combining this with
        // the skipwhile, we only attempt to fetch a person, if input is above 650ms without a change, to allow doing partial id requests.
        _taltenexIdObserver = this
            .WhenAnyValue(vm => vm.TextInputOpponentTaltenexId)
            .SkipWhile(x => x.IsNullEmptyOrWhiteSpace())
            .Throttle(TimeSpan.FromMilliseconds(650))
            .ObserveOnCurrentThread()
            .Subscribe(x =>
            {
                // SkipWhile only drops blank values before the first non-blank one; a value that
                // is later cleared to blank still arrives here and takes the reset branch.
                if (x.HasVisibleCharacters())
                {
                    ValidateTaltenexIdAndDisplay(x);
                }
                else
                {
                    // Clearing the text resets the stored status to neutral with no text, resets
                    // the input's status and hides the validation message.
                    _lastTaltenexIdStatus = (null, StatusStyle.Neutral);
                    _opponentInfoFormConfig.GetControlConfiguration<TextInputConfiguration>("dbuid")?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
                    UpdateFormControlVisibility(_opponentInfoFormConfig, "dbuid_validation_message", false);
                }
            });
    }

    /// <summary>
    /// The latest status applied to the id input, kept so the ViewDidInitialize hook can restore it
    /// when the input view is created again; null until the first check or reset.
    /// </summary>
    private (string text, StatusStyle style)? _lastTaltenexIdStatus;

    /// <summary>
    /// Looks up the person for the typed id within the selected opponent club and shows the result
    /// on the id input and the validation info box. It is async void and is called both from the
    /// debounced observer and from HandleOpponentClubPicked.
    /// </summary>
    private async void ValidateTaltenexIdAndDisplay(string taltenexId)
    {
        // The same id is not checked twice in a row; HandleOpponentClubPicked clears
        // _lastCheckedTaltenexId so a new club forces a fresh check of the same id.
        if (taltenexId.IsNullEmptyOrWhiteSpace() || taltenexId == _lastCheckedTaltenexId)
        {
            return;
        }

        // Without an opponent club there is nothing to look the id up in, so the user is told to
        // pick one first and _lastCheckedTaltenexId stays unchanged, which allows a retry with the
        // same id.
        if (_selectedOpponentClub == null)
        {
            ShowToast("Der kræves at modstanderklubben er valgt for at validere det indtastede ID");
            return;
        }

        // Set before the await, so the same id arriving again while the lookup is still running
        // returns at the duplicate check.
        _lastCheckedTaltenexId = taltenexId;
        
        TextInputConfiguration textInputConfig = _opponentInfoFormConfig.GetControlConfiguration<TextInputConfiguration>("dbuid");
        InfoBoxTileConfiguration infoTileConfig = _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message");
        // The club id is sent in its string form.
        PersonModel person = await PersonAPI.GetClubPersonByTALTENEXId(taltenexId, _selectedOpponentClub.Id.ToString());

        // A null reply or a person with Id 0 both count as "not found": the warning status uses
        // the fixed invalid-user message.
        if (person == null || person.Id == 0)
        {
            _lastTaltenexIdStatus = (_invalidTaltenexUserMessage, StatusStyle.Warning);
            textInputConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
            UpdateFormControlVisibility(_opponentInfoFormConfig, "dbuid_validation_message", true);
            infoTileConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
        }
        else
        {
            // On a match the success status carries the person's full name, so the info box shows
            // who the id belongs to.
            _lastTaltenexIdStatus = (person.FullName(), StatusStyle.Success);
            textInputConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
            UpdateFormControlVisibility(_opponentInfoFormConfig, "dbuid_validation_message", true);
            infoTileConfig?.SetStatus?.Invoke(_lastTaltenexIdStatus.Value);
        }
    }

    #endregion

    #region Form 1 - My team info

    /// <summary>
    /// Inits the controls that make up the card '0. Mit hold'
    /// </summary>
    private void InitMyTeamForm()
    {
        // The "Mit hold" card: club, team name, optional primary team, gender and division; each
        // dropdown opens its picker with the current selection as the initial value.
        IControlConfiguration[] configs = new IControlConfiguration[]
        {
            // Club
            CreateDropdownButtonConfiguration("club", TXT.Club, "Vælg din klub", () =>
            {
                PickMyClub(initialValue: _selectedMyClub);
            }),

            // Team name
            CreateTextInputConfiguration("teamname", TXT.TeamName, "", "Angiv dit holdnavn", true, false, (input) =>
            {
                // The stored team name is the value returned by UpdateFormTextInputValue for this
                // control, not the raw input.
                _textInputMyTeamName = UpdateFormTextInputValue(_myInfoFormConfig, "teamname", input);
            }),

            // Primary team
            CreateDropdownButtonConfiguration("team", TXT.PrimaryTeam, "Vælg evt. dit stamhold", () =>
            {
                PickMyPrimaryTeam(initialValue: _selectedMyPrimaryTeam);
            }),
            
            // Gender
            CreateDropdownButtonConfiguration("gender", TXT.Gender, "Vælg dit holds køn", () =>
            {
                PickMyGender(initialValue: _selectedMyTeamGender);
            }),

            // Division
            CreateDropdownButtonConfiguration("division", TXT.Age, "Vælg dit holds alder", () =>
            {
                PickMyDivision(initialValue: _selectedMyTeamDivision);
            }),
        };

        // The card is not collapsible.
        _myInfoFormConfig = CreateFormConfiguration("Info om mit hold", collapsible: false, configs);
    }

    #endregion

    #region Form 2 - Opponent Team Info

    /// <summary>
    /// Inits the controls that make up the card '1. Modstanderen'
    /// </summary>
    private void InitOpponentTeamForm()
    {
        // The opponent card; besides the dropdowns it holds the id input with its validation info
        // box and footnote, and the contact email input.
        IControlConfiguration[] configs = new IControlConfiguration[]
        {
            CreateInfoBoxTileConfiguration("infobox",
                "Vælg modstanderholdets lokalunion, og derefter klubben fra listen. Hvis du indtaster din trænerkollegas TALTENEXId eller e-mail, bliver vedkommende automatisk informeret, når træningskampen er godkendt af din klub.", false),
            
            // Union
            CreateDropdownButtonConfiguration("union", TXT.Union, "Vælg modstanderholdets lokalunion", () =>
            {
                PickOpponentUnion(initialValue: _selectedOpponentUnion);
            }),

            // Club
            CreateDropdownButtonConfiguration("club", TXT.Club, "Vælg modstanderholdets klub", () =>
            {
                PickOpponentClub(initialValue: _selectedOpponentClub);
            }),

            // Team name
            CreateTextInputConfiguration("teamname", TXT.TeamName, "", "Angiv modstanderholdets holdnavn", true, false, (input) =>
            {
                _textInputOpponentTeamName = UpdateFormTextInputValue(_opponentInfoFormConfig, "teamname", input);
            }),
            
            // Gender
            CreateDropdownButtonConfiguration("gender", TXT.Gender, "Vælg modstanderholdets køn", () =>
            {
                PickOpponentGender(initialValue: _selectedOpponentTeamGender);
            }),

            // Division
            CreateDropdownButtonConfiguration("division", TXT.Age, "Vælg modstanderholdets alder", () =>
            {
                PickOpponentDivision(initialValue: _selectedOpponentTeamDivision);
            }),
            
            // User ID
            CreateTextInputConfiguration("dbuid", "TALTENEXId", "DBUid'et fremfindes på profilsiden i Fodbold app'en eller under 'Mine oplysninger' på mit.profil.example", "", "TALTENEXId på modstander", true, true, (input) =>
            {
                // Assigning through the property, not the field, is what feeds the id observer.
                TextInputOpponentTaltenexId = UpdateFormTextInputValue(_opponentInfoFormConfig, "dbuid", input);
            }),
            
            CreateInfoBoxTileConfiguration("dbuid_validation_message", _invalidTaltenexUserMessage, false),

            CreateFieldFootnoteTileConfiguration("dbuid_footnote", "DBUid'et fremfindes på profilsiden i Fodbold app'en eller under 'Mine oplysninger' på mit.profil.example"),
            
            // Email contact
            CreateTextInputConfiguration("email", TXT.Email, "Info sendes til denne mail ved kampgodkendelse", "", "Kontakt-email på modstander", true, false, (input) =>
            {
                _textInputOpponentEmail = UpdateFormTextInputValue(_opponentInfoFormConfig, "email", input);
            }),

            CreateFieldFootnoteTileConfiguration("email_footnote", "Info sendes til denne mail ved kampgodkendelse"),
        };

        _opponentInfoFormConfig = CreateFormConfiguration("Info om modstander", collapsible: false, configs);

        // The validation message starts hidden and is shown only after a lookup produces a status.
        _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message").InitiallyHidden = true;
        _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message").LeftSideImageSize = 20.UIDimension();
        _opponentInfoFormConfig.GetControlConfiguration<InfoBoxTileConfiguration>("dbuid_validation_message").IconImageVerticalAlignment = Alignment.Center;

        // When the id input view is created, it reapplies the last known status, so a redrawn
        // input keeps its warning or success state.
        _opponentInfoFormConfig
            .GetControlConfiguration<TextInputConfiguration>("dbuid")
            .With(x => x.ViewDidInitialize = () =>
            {
                if (_lastTaltenexIdStatus.HasValue)
                {
                    x.SetStatus.Invoke(_lastTaltenexIdStatus.Value);
                }
            });

        // Subscribes only after the configs above exist, since the subscriber uses them.
        ObserveTaltenexIdInput();
    }

    #endregion

    #region Form 3 - Level

    /// <summary>
    /// Inits the controls that make up the card '2. Niveau'
    /// </summary>
    private void InitLevelForm()
    {
        // The level card: level, field type, referee type with two footnotes, and settlement; both
        // footnotes and the settlement dropdown start hidden.
        IControlConfiguration[] configs = new IControlConfiguration[]
        {
            CreateInfoBoxTileConfiguration("infobox",
                "For at vi kan oprette træningskampen det rigtige sted, skal vi bruge nogle oplysninger om holdene. Her skal du også vælge, hvis du ønsker at bestille en dommer til kampen.", false),
            
            CreateDropdownButtonConfiguration("level", TXT.Level, "Angiv kampens niveau", () =>
            {
                PickLevel(initialValue: _selectedLevel);
            }),

            CreateDropdownButtonConfiguration("fieldtype", TXT.FieldType, "Vælg banetypen", () =>
            {
                PickFieldType(initialValue: _selectedFieldType);
            }),

            CreateDropdownButtonConfiguration("referee_usage", TXT.Referee, TXT.RefereeSettlement_None, () =>
            {
                PickRefereeType(initialValue: _selectedRefereeType);
            }),

            CreateFieldFootnoteTileConfiguration("referee_usage_footnote", null, true),
            
            CreateFieldFootnoteTileConfiguration("referee_usage_footnote_only_local_ref", "OBS: Det er ikke muligt at vælge dommer, da klubben har valgt, at de styrer dommere til træningskampe.", true),
            
            CreateDropdownButtonConfiguration("referee_settlement", TXT.Settlement, "Vælg evt. dommertype", () =>
            {
                PickRefereeSettlement(initialValue: _selectedRefereeSettlement);
            }),
        };

        _levelFormConfig = CreateFormConfiguration("Niveau", collapsible: false, configs);
        // The settlement dropdown becomes visible only through HandleRefereeTypePicked, for a
        // referee type with a positive id.
        _levelFormConfig.GetControlConfiguration<IControlConfiguration>("referee_settlement").InitiallyHidden = true;
    }

    #endregion

    #region Form 4 - Match Time

    /// <summary>
    /// Inits the controls that make up the card '3. Spilletidspunkt og sted'
    /// </summary>
    private void InitMatchTimeForm()
    {
        // The time and place card; the second info box and the match times table start hidden and
        // are filled by GetMatchTimeIfPossible.
        IControlConfiguration[] configs = new IControlConfiguration[]
        {
            // Match date time input
            CreateInfoBoxTileConfiguration("infobox0",
                "Vælg hvornår og hvor I vil spille. Når du trykker ’Opret’, bliver kampen sendt til godkendelse i din klub.", false),
            
            CreateInfoBoxTileConfiguration("infobox", null, true, true),
            
            CreateTwoColumnTextConfiguration("matchtimes", true),
            
            CreateDropdownRangeButtonsConfiguration("datetime", "matchtime_date", "matchtime_time", TXT.Get("date"), TXT.Get("time"), rangeStartAction: () =>
            {
                // The date picker opens on the chosen date or, while none is chosen (MinValue), on
                // today.
                PickDate(initialValue:  _selectedDate != DateTime.MinValue ? _selectedDate : DateTime.Today, HandleDatePicked);
            }, rangeEndAction: () =>
            {
                // The time picker opens on the stored HH:MM text converted back to a DateTime, or
                // on the current time when none is stored.
                PickTime(initialValue:  _selectedTime != null ? Utilities.DateUtils.FromTime(_selectedTime) : DateTime.Now, HandleTimePicked);
            }),
            
            // Stadium
            CreateDropdownButtonConfiguration("stadium", TXT.Place, "Angiv spillested", () =>
            {
                PickStadium(initialValue: _selectedStadium);
            }),
            
            // Field Request
            CreateDropdownButtonConfiguration("field", "Baneønske", "Vælg evt. et baneønske", () =>
            {
                PickField(initialValue: _selectedField);
            }),

            // Comment/Remark
            CreateTextInputConfiguration("comment", TXT.Comment, "Besked til klubben", "", "Tilføj evt. en besked til klubben", true, false, (input) =>
            {
                _textComment = UpdateFormTextInputValue(_matchTimeFormConfig, "comment", input);
            })
        };
        
        _matchTimeFormConfig = CreateFormConfiguration("Spilletidspunkt og sted", collapsible: false, configs);
        // The comment field accepts several lines.
        _matchTimeFormConfig.GetControlConfiguration<TextInputConfiguration>("comment").IsMultiline = true;
        // Hidden until GetMatchTimeIfPossible finds match times for the primary team.
        _matchTimeFormConfig.GetControlConfiguration<TwoColumnTextConfiguration>("matchtimes").InitiallyHidden = true;
    }

    /// <summary>
    /// Fetches the club's practice match times for the selected primary team and shows them as a
    /// two-column table (day or date, time span); it is async void and needs both club and primary
    /// team.
    /// </summary>
    private async void GetMatchTimeIfPossible()
    {
        // Returns without changing the display when either selection is missing.
        if (_selectedMyClub == null || _selectedMyPrimaryTeam == null) return;

        // Get available match times
        var matchTimes = await PracticeMatchAPI.GetClubMatchTime(_selectedMyPrimaryTeam.Id, _selectedMyClub.Id);

        // In dev debug mode an empty reply is replaced by two sample rows, so the table can be
        // seen without server data.
        if (Global.IsDevDebug && matchTimes.NullOrEmpty())
        {
            matchTimes = new()
            {
                new() { DayOrDate = "18-02-2023", Time = "12:00 - 16:00" },
                new() { DayOrDate = "Mandage", Time = "18:00 - 22:00" },
            };
        }
        
        // With at least one entry the info text and the table are shown; otherwise both are
        // hidden.
        if (matchTimes.NotNullAndAny())
        {
            // Update info text
            UpdateFormControlVisibility(_matchTimeFormConfig, "infobox", true);
            UpdateFormControlVisibility(_matchTimeFormConfig, "matchtimes", true);
            (_matchTimeFormConfig.GetControlConfiguration<IControlConfiguration>("infobox") as InfoBoxTileConfiguration)?.UpdateInfoText?.Invoke(("Din klub har oprettet følgende træningskampstidpunkter for dit stamhold, som du kan oprette træningskampsønsker indenfor.", false));
            
            // Display available match times
            List<AttributedTextItem> leftTextElements = new();
            List<AttributedTextItem> rightTextElements = new();

            // Each entry adds one item per column, and a newline is added after every entry but
            // the last; for two entries each column becomes [entry1, newline, entry2].
            matchTimes.ForEach(x =>
            {
                leftTextElements.Add(new AttributedTextItem { Text = x.DayOrDate, FontWeight = SystemFontWeight.Medium });
                rightTextElements.Add(new AttributedTextItem { Text = x.Time, FontWeight = SystemFontWeight.Medium });

                if (x != matchTimes[^1])
                {
                    leftTextElements.Add(AttributedTextItem.Newline);
                    rightTextElements.Add(AttributedTextItem.Newline);
                }
            });

            // Both columns are passed together, so rows stay aligned by index.
            _matchTimeFormConfig
                .GetControlConfiguration<TwoColumnTextConfiguration>("matchtimes")
                .UpdateText?.Invoke((leftTextElements.ToArray(), rightTextElements.ToArray()));
        }
        else
        {
            UpdateFormControlVisibility(_matchTimeFormConfig, "infobox", false);
            UpdateFormControlVisibility(_matchTimeFormConfig, "matchtimes", false);
        }
    }

    #endregion

    #region 0 - 'Mit hold':

    /// <summary>
    /// Lists every club in _init.ClubList; clubs marked DisallowPracticeMatch are still listed,
    /// with a subtitle saying that selecting them sends an access request.
    /// </summary>
    private void PickMyClub(ClubModel initialValue)
    {
        if (!AllowInput_ValidateInit()) return;

        ClubModel[] value = _init.ClubList;

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            // Each picker item carries its model as Payload and casts it back when selected.
            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Subtitle = x.DisallowPracticeMatch ? "(Du mangler adgang. Vælg for at anmode klubben)" : null,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleMyClubPicked((ClubModel)model.Payload);
                }
            }));

            // Array.FindIndex gives -1 when nothing is selected yet or the earlier choice is no
            // longer in the list.
            RequestPickerSheet(TXT.PickClub, items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// A club marked DisallowPracticeMatch is not stored; the access request starts instead and the
    /// current selection stays as it was.
    /// </summary>
    private void HandleMyClubPicked(ClubModel club)
    {
        if (club.DisallowPracticeMatch == true)
        {
            StartClubAssignmentRequest(club);
            return;
        }
        
        // The team name is pre-filled with the club name, replacing any typed name.
        _selectedMyClub = club;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "club", club?.Name ?? "Vælg din klub");
        _textInputMyTeamName = UpdateFormTextInputValue(_myInfoFormConfig, "teamname", club?.Name);
        
        // Reset all dependent fields
        HandleMyPrimaryTeamPicked(null);
        // Primary team, stadium and referee type depend on the club, so they are reset before the
        // lookups below run.
        HandleStadiumPicked(null);
        HandleRefereeTypePicked(null);
        
        // Update fields
        GetMatchTimeIfPossible();
        // Both lookups return early until their own prerequisites are set.
        GetRefereeTypes();
    }

    private void PickMyPrimaryTeam(KOTeam initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;

        // Only teams of the selected club are offered: a team matches when the string form of its
        // KOClubId, with curly brackets removed, equals the club's KOId.
        KOTeam[] value = _init.TeamList
            .Where(x => x.KOClubId.ToString().RemoveCurlyBrackets() == _selectedMyClub.KOId).ToArray();

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleMyPrimaryTeamPicked((KOTeam)model.Payload);
                }
            }));

            RequestPickerSheet(TXT.PickTeam, items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Runs both for a picked team and for a reset to null.
    /// </summary>
    private void HandleMyPrimaryTeamPicked(KOTeam team)
    {
        _selectedMyPrimaryTeam = team;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "team", team?.Name ?? "Vælg evt. dit stamhold");
        // The primary team's local-referee flag decides whether the referee dropdown is shown.
        UpdateRefereeTypeControlVisibility();
        GetMatchTimeIfPossible();
    }

    private void PickMyGender(PersonGender initialValue)
    {
        if (!AllowInput_ValidateInit()) return;

        // Shares the gender picker with the opponent card; only the handler differs.
        PickRowGender(initialValue, HandleMyGenderPicked);
    }

    private void HandleMyGenderPicked(PersonGender gender)
    {
        _selectedMyTeamGender = gender;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "gender", gender?.Name ?? "Vælg dit holds køn");
        // Gender changes the set of referee types, so the current choice is cleared and the types
        // are fetched again.
        HandleRefereeTypePicked(null);
        GetRefereeTypes();
    }

    private void PickMyDivision(DivisionModel initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyGender()) return;

        // Divisions come from the tournament rows for the own club's union and the chosen gender,
        // so club and gender must be set first.
        DivisionModel[] value = PracticeMatchUtils.GetClubDivisions(_init.RowTournamentList, _selectedMyClub.UnionId, _selectedMyTeamGender);

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleMyDivisionPicked((DivisionModel)model.Payload);
                }
            }));

            RequestPickerSheet(TXT.PickAge, items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Division feeds the referee type lookup, so the current type is cleared and the list fetched
    /// again.
    /// </summary>
    private void HandleMyDivisionPicked(DivisionModel division)
    {
        _selectedMyTeamDivision = division;
        UpdateFormDropdownButtonLabelText(_myInfoFormConfig, "division", division?.Name ?? "Vælg dit holds alder");
        HandleRefereeTypePicked(null);
        GetRefereeTypes();
    }

    #endregion

    #region 1 - 'Modstanderen'

    /// <summary>
    /// Offers the unions from _init.UnionList.
    /// </summary>
    private void PickOpponentUnion(UnionModel initialValue)
    {
        if (!AllowInput_ValidateInit()) return;

        UnionModel[] value = _init.UnionList;

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleOpponentUnionPicked((UnionModel)model.Payload);
                }
            }));

            RequestPickerSheet(TXT.PickUnion, items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Changing the union clears the opponent club, which in turn clears the opponent team name and
    /// rechecks the typed id.
    /// </summary>
    private void HandleOpponentUnionPicked(UnionModel union)
    {
        _selectedOpponentUnion = union;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "union", union?.Name
                                                                           ?? "Vælg modstanderholdets lokalunion");
        HandleOpponentClubPicked(null);
    }

    /// <summary>
    /// Unlike the own club, opponent clubs are fetched from the server per union each time the
    /// picker opens.
    /// </summary>
    private async void PickOpponentClub(ClubModel initialValue)
    {
        if (!AllowInput_ValidateOpponentUnion()) return;

        // Get clubs
        Throttle throttle = Throttle.Initialize(650);
        // The Throttle created just above is finalized before the spinner is dismissed, so the
        // spinner stays up until both the request and throttle.Finalize have finished.
        ShowHudSpinner();
        var clubs = await ClubAPI.GetListByUnion(_selectedOpponentUnion.Id);
        await throttle.Finalize();
        DismissHud();

        if (clubs.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            clubs.ForEach(x => { items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleOpponentClubPicked((ClubModel)model.Payload);
                }
            });});

            // The index is looked up in an array copy of the fetched list, using the same order as
            // the items.
            RequestPickerSheet(TXT.PickClub, items.ToArray(), null,
                Array.FindIndex(clubs.ToArray(), x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Runs for a picked club and for the reset from HandleOpponentUnionPicked.
    /// </summary>
    private void HandleOpponentClubPicked(ClubModel club)
    {
        _selectedOpponentClub = club;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "club", club?.Name ?? "Vælg modstanderholdets klub");
        // The opponent team name is pre-filled with the club name, or cleared when the club is
        // null.
        _textInputOpponentTeamName = UpdateFormTextInputValue(_opponentInfoFormConfig, "teamname", club?.Name);

        // Clearing the last checked id lets the same TALTENEXId be checked again against the new
        // club.
        _lastCheckedTaltenexId = null;
        // With a null club and a non-blank id this ends in the "choose the club" toast; with a
        // blank id it returns at once.
        ValidateTaltenexIdAndDisplay(_textInputOpponentTaltenexId);
    }

    private void PickOpponentGender(PersonGender initialValue)
    {
        if (!AllowInput_ValidateInit()) return;

        PickRowGender(initialValue, HandleOpponentGenderPicked);
    }

    private void HandleOpponentGenderPicked(PersonGender gender)
    {
        _selectedOpponentTeamGender = gender;
        UpdateFormDropdownButtonLabelText(_opponentInfoFormConfig, "gender", gender?.Name ?? "Vælg modstanderholdets køn");
    }

    /// <summary>
    /// Opponent divisions use the opponent union id and opponent gender against the same tournament
    /// rows as the own team.
    /// </summary>
    private void PickOpponentDivision(DivisionModel initialValue)
    {
        if (!AllowInput_ValidateOpponentUnion()) return;
        if (!AllowInput_ValidateOpponentGender()) return;

        DivisionModel[] value = PracticeMatchUtils.GetClubDivisions(_init.RowTournamentList, _selectedOpponentUnion.Id, _selectedOpponentTeamGender);

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleOpponentDivisionPicked((DivisionModel)model.Payload);
                }
            }));

            RequestPickerSheet(TXT.PickAge, items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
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

    #endregion

    #region 2 - 'Niveau'

    /// <summary>
    /// Checks run in this order and stop at the first one that fails, so only one blocking message
    /// is shown.
    /// </summary>
    private void PickLevel(Level initialValue)
    {
        if (!AllowInput_ValidateInit()) return;
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyDivision()) return;
        if (!AllowInput_ValidateMyGender()) return;

        // Levels are narrowed by the own club's union, division and gender.
        Level[] value = PracticeMatchUtils.GetLevels(_init.RowTournamentList, _selectedMyClub.UnionId, _selectedMyTeamDivision, _selectedMyTeamGender);

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleLevelPicked((Level)model.Payload);
                }
            }));

            RequestPickerSheet(TXT.PickLevel, items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Field types depend on the level, so the field type is cleared; the referee types are then
    /// fetched again for the new level.
    /// </summary>
    private void HandleLevelPicked(Level level)
    {
        _selectedLevel = level;
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "level", level?.Name ?? "Angiv kampens niveau");
        HandleFieldTypePicked(null);
        HandleRefereeTypePicked(null);
        GetRefereeTypes();
    }

    /// <summary>
    /// Needs all of the level prerequisites plus the level itself.
    /// </summary>
    private void PickFieldType(FieldType initialValue)
    {
        if (!AllowInput_ValidateInit()) return;
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyDivision()) return;
        if (!AllowInput_ValidateMyGender()) return;
        if (!AllowInput_ValidateLevel()) return;

        // Field types are narrowed by union, division, gender and level.
        FieldType[] value = PracticeMatchUtils.GetFieldTypes(_init.RowTournamentList, _selectedMyClub.UnionId, _selectedMyTeamDivision, _selectedMyTeamGender, _selectedLevel);

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleFieldTypePicked((FieldType)model.Payload);
                }
            }));

            // The title is built from two text keys.
            RequestPickerSheet(TXT.Get(new []{"pick", "field_type"}), items.ToArray(), null,
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Runs both for a pick and for the reset from HandleLevelPicked.
    /// </summary>
    private void HandleFieldTypePicked(FieldType fieldType)
    {
        _selectedFieldType = fieldType;
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "fieldtype", fieldType?.Name ?? "Vælg banetypen");
    }

    /// <summary>
    /// Fetches the referee types for the current club, division, gender and level (plus the
    /// optional primary team), selects the first one, and updates the footnotes. It is async void
    /// and is called from several handlers; any exception is caught and reported.
    /// </summary>
    private async void GetRefereeTypes()
    {
        try
        {
            // Computed before the guards; a missing primary team is sent as null rather than
            // stopping the lookup.
            int? teamId = _selectedMyPrimaryTeam != null ? _selectedMyPrimaryTeam.Id : null;

            // Missing selections end the lookup silently; the handlers that fill them call this
            // method again.
            if (_selectedMyClub == null) return;
            if (_selectedMyTeamDivision == null) return;
            if (_selectedMyTeamGender == null) return;
            if (_selectedLevel == null) return;

            // A null reply becomes an empty list, so _availableRefereeTypes is not null after the
            // first successful call.
            _availableRefereeTypes = await PracticeMatchAPI.GetListRefereeType(teamId, _selectedMyClub.Id, 
                _selectedMyClub.UnionId, _selectedMyTeamDivision.Id, _selectedMyTeamGender.Id, _selectedLevel.Id) ?? new();

            // The first type in the reply becomes the default selection, or null for an empty
            // reply.
            _selectedRefereeType = _availableRefereeTypes.FirstOrDefault();

            // Passing the type through the handler updates the label and settlement visibility;
            // that handler also clears the settlement, so the settlement default below must come
            // after it.
            if (_selectedRefereeType != null)
            {
                HandleRefereeTypePicked(_selectedRefereeType);
            }

            // For any type other than id -1, when the settlement list passes NotNullAndCount1 its
            // first entry is picked automatically.
            if (_selectedRefereeType is { Id: not -1 })
            {
                var value = _init.RefereeSettlementTypeList;
                if (value.NotNullAndCount1())
                {
                    HandleRefereeSettlementPicked(value[0]);
                }
            }


            // The footnote text comes from the selected type's InfoText, set in small light gray
            // body text.
            if (HasRefereeTypeInfoText)
            {
                List<TextRow> footnote = new()
                {
                    new(RefereeTypeInfoText, (float)StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Light, StyleManager.AppColor.DarkGray.ColorInfo)
                };

                _levelFormConfig.GetControlConfiguration<FormTextConfiguration>("referee_usage_footnote").UpdateTextRows(footnote);
                UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote", true);
            }
            else
            {
                UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote", false);
            }

            // The local-only footnote shows only for a primary team flagged
            // OnlyCreatePracticeMatchWithLocalRef, and only when no info text footnote is shown.
            UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote_only_local_ref", 
                _selectedMyPrimaryTeam is { OnlyCreatePracticeMatchWithLocalRef: true } && !HasRefereeTypeInfoText);

        }
        catch (Exception err)
        {
            // Any failure during the lookup shows a "referee cannot be chosen" message with error
            // haptics, and the exception is written to the console.
            NotifyInputBlocked("Dommer kan ikke vælges i øjeblikket");
            err.WriteToConsole();
        }
    }

    /// <summary>
    /// Decides whether the referee dropdown is shown. It is hidden only when all of these hold: a
    /// primary team is chosen, that team is flagged OnlyCreatePracticeMatchWithLocalRef, the types
    /// have been loaded, and none of them has a positive id. For example, a flagged team whose list
    /// is only [id -1] hides the dropdown.
    /// </summary>
    private void UpdateRefereeTypeControlVisibility()
    {
        bool show = _selectedMyPrimaryTeam == null 
                    || !_selectedMyPrimaryTeam.OnlyCreatePracticeMatchWithLocalRef
                    || _availableRefereeTypes == null 
                    || _availableRefereeTypes.NotNullAndAny(x => x.Id > 0);
        
        UpdateFormControlVisibility(_levelFormConfig, "referee_usage", show);
        UpdateFormControlVisibility(_levelFormConfig, "referee_usage_footnote_only_local_ref",
            _selectedMyPrimaryTeam is { OnlyCreatePracticeMatchWithLocalRef: true } && !HasRefereeTypeInfoText);

        // A hidden dropdown must not keep a choice, so the referee type is reset.
        if (!show) { HandleRefereeTypePicked(null); }
    }

    private void PickRefereeType(RefereeType initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateMyDivision()) return;
        if (!AllowInput_ValidateMyGender()) return;
        if (!AllowInput_ValidateLevel()) return;

        // The current selection is passed as the initial value; null means no type was set by
        // GetRefereeTypes or by the id -1 fallback, so the picker is refused.
        if (initialValue == null)
        {
            NotifyInputBlocked("Dommer kan ikke vælges i øjeblikket");
            return;
        }

        if (_availableRefereeTypes.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            _availableRefereeTypes.ToArray().ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    RefereeType model = (RefereeType) ((PickerSheetListItemModel)arg).Payload;
                    // An entry with id -1 is the "no referee" choice and is stored through the
                    // null path, which stores that entry again.
                    HandleRefereeTypePicked(model.Id == -1 ? null : model);
                }
            }));

            // The initial index is looked up in the same order as the items.
            RequestPickerSheet(TXT.Get(new []{"pick", "referee"}), items.ToArray(),
                Array.FindIndex(_availableRefereeTypes.ToArray(), x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    private void HandleRefereeTypePicked(RefereeType refereeType)
    {
        // The stored type falls back to the available "no referee" entry (id -1) when null is
        // passed, so a reset that shows "none" also stores none.
        _selectedRefereeType = refereeType ?? _availableRefereeTypes?.FirstOrDefault(x => x.Id == -1);
        // The label follows the argument rather than the stored fallback, so a null reset shows
        // the "none" text.
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "referee_usage", refereeType?.Name ?? TXT.RefereeSettlement_None);
        HandleRefereeSettlementPicked(null);
        // The settlement dropdown is shown only for a passed type with a positive id; null and id
        // -1 both hide it.
        UpdateFormControlVisibility(_levelFormConfig, "referee_settlement", refereeType != null && refereeType.Id > 0);
    }

    /// <summary>
    /// The settlement list comes from the initial data and needs both a level and a referee type.
    /// </summary>
    private void PickRefereeSettlement(RefereeSettlementType initialValue)
    {
        // The silent returns come before the AllowInput_ checks, so a missing init, level or
        // referee type ends here without a toast.
        if (_init == null) return;

        if (_selectedLevel == null) return;
        if (_selectedRefereeType == null) return;
        if (!AllowInput_ValidateInit()) return;
        if (!AllowInput_ValidateLevel()) return;
        if (!AllowInput_ValidateRefereeType()) return;

        RefereeSettlementType[] value = _init.RefereeSettlementTypeList;

        if (value.NotNullAndAny())
        {
            List<PickerSheetListItemModel> items = new();

            value.ForEach(x => items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (arg) =>
                {
                    var model = (PickerSheetListItemModel)arg;
                    HandleRefereeSettlementPicked((RefereeSettlementType)model.Payload);
                }
            }));

            RequestPickerSheet(TXT.Get(new []{"pick", "settlement"}), items.ToArray(),
                Array.FindIndex(value, x => x.Id == initialValue?.Id));
        }
        else
        {
            NotifyInputBlocked(TXT.NoOptionsAvailable);
        }
    }

    /// <summary>
    /// Runs for picks, for the reset in HandleRefereeTypePicked, and for the automatic default in
    /// GetRefereeTypes.
    /// </summary>
    private void HandleRefereeSettlementPicked(RefereeSettlementType settlement)
    {
        _selectedRefereeSettlement = settlement;
        UpdateFormDropdownButtonLabelText(_levelFormConfig, "referee_settlement", settlement?.Name ?? "Vælg evt. dommertype");
    }

    #endregion

    #region 3 - 'Spilletidspunkt og sted'

    /// <summary>
    /// Both labels of the range control are refreshed together, using the current values of date
    /// and time.
    /// </summary>
    private void HandleDatePicked(DateTime dt)
    {
        _selectedDate = dt;
        UpdateFormDropdownRangeButtonLabels(_matchTimeFormConfig, "datetime", _selectedDate.FormatDayMonthYearVerboseShort(), _selectedTime);
    }

    private void HandleTimePicked(DateTime dt)
    {
        // Only the HH:MM text is kept; the date part of the picked value is dropped.
        _selectedTime = dt.FormatTimeHHMM();
        UpdateFormDropdownRangeButtonLabels(_matchTimeFormConfig, "datetime", _selectedDate.FormatDayMonthYearVerboseShort(), _selectedTime);
    }

    private void PickStadium(StadiumBaseModel initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;

        // Stadiums are listed for the own club.
        PickStadiumByClub(initialValue, _selectedMyClub.Id, HandleStadiumPicked);
    }

    /// <summary>
    /// Also called with null when the own club changes.
    /// </summary>
    private void HandleStadiumPicked(StadiumBaseModel stadium)
    {
        _selectedStadium = stadium;
        UpdateFormDropdownButtonLabelText(_matchTimeFormConfig, "stadium", stadium?.Name ?? "Angiv spillested");
        
        // Reset next input
        HandleFieldPicked(null);
    }

    private void PickField(KOField initialValue)
    {
        if (!AllowInput_ValidateMyClub()) return;
        if (!AllowInput_ValidateStadium()) return;

        // Fields are listed for the chosen stadium within the own club.
        PickFieldByStadiumClub(initialValue, _selectedStadium.Id, _selectedMyClub.Id, HandleFieldPicked);
    }

    private void HandleFieldPicked(KOField field)
    {
        _selectedField = field;
        UpdateFormDropdownButtonLabelText(_matchTimeFormConfig, "field", field?.Name ?? "Vælg evt. et baneønske");
    }

    #endregion

    #region Input validation

    /// <summary>
    /// Each AllowInput_ helper returns true when its selection is present; otherwise it shows a
    /// toast naming what is missing, gives error haptics and returns false, so callers can chain
    /// them with early returns.
    /// </summary>
    private bool AllowInput_ValidateInit()
    {
        if (_init != null) return true;

        NotifyInputBlocked("Data fra serveren mangler! Prøv at genåbne siden.");
        return false;
    }

    private bool AllowInput_ValidateMyClub()
    {
        if (_selectedMyClub is not null) return true;

        NotifyInputBlocked("Du mangler at vælge klub");
        return false;
    }

    private bool AllowInput_ValidateMyPrimaryTeam()
    {
        if (_selectedMyPrimaryTeam is not null) return true;

        NotifyInputBlocked("Du mangler at vælge stamhold");
        return false;
    }

    private bool AllowInput_ValidateMyDivision()
    {
        if (_selectedMyTeamDivision is not null) return true;

        NotifyInputBlocked("Du mangler at vælge alder");
        return false;
    }

    private bool AllowInput_ValidateMyGender()
    {
        if (_selectedMyTeamGender is not null) return true;

        NotifyInputBlocked("Du mangler at vælge køn");
        return false;
    }

    private bool AllowInput_ValidateOpponentUnion()
    {
        if (_selectedOpponentUnion is not null) return true;

        NotifyInputBlocked("Du mangler at vælge union");
        return false;
    }

    private bool AllowInput_ValidateOpponentGender()
    {
        if (_selectedOpponentTeamGender is not null) return true;

        NotifyInputBlocked("Du mangler at vælge køn");
        return false;
    }

    private bool AllowInput_ValidateLevel()
    {
        if (_selectedLevel is not null) return true;

        NotifyInputBlocked("Du mangler at vælge niveau");
        return false;
    }

    private bool AllowInput_ValidateRefereeType()
    {
        if (_selectedRefereeType is not null) return true;

        NotifyInputBlocked("Du mangler at vælge dommer");
        return false;
    }

    private bool AllowInput_ValidateStadium()
    {
        if (_selectedStadium is not null) return true;

        NotifyInputBlocked("Du mangler at vælge spillested");
        return false;
    }

    /// <summary>
    /// The toast is shown only for text with visible characters, while the error haptic fires every
    /// time.
    /// </summary>
    private void NotifyInputBlocked(string userMessage)
    {
        if (userMessage.HasVisibleCharacters())
        {
            ShowToast(userMessage);
        }
        RequestHapticFeedback(HapticFeedbackTypes.Error);
    }

    #endregion

    #region Validation Messages

    /// <summary>
    /// Each alert lowercases the matching dropdown placeholder and puts it after TXT.Please, so the
    /// alert text follows the placeholder wording.
    /// </summary>
    private void DataValidationAlert_MyClub()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg din klub".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_MyTeamName()
    {
        ShowAlertDialog(TXT.Please + " " + "Angiv dit holdnavn".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_MyTeamGender()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg dit holds køn".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_MyTeamDivision()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg dit holds alder".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_OpponentClub()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg modstanderholdets klub".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_OpponentUnion()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg modstanderholdets lokalunion".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_OpponentTeamName()
    {
        ShowAlertDialog(TXT.Please + " " + "Angiv modstanderholdets holdnavn".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_OpponentTeamGender()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg modstanderholdets køn".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_OpponentTeamDivision()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg modstanderholdets alder".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_Level()
    {
        ShowAlertDialog(TXT.Please + " " + "Angiv kampens niveau".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_FieldType()
    {
        ShowAlertDialog(TXT.Please + " " + "Vælg banetypen".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_DateTime()
    {
        // The date/time alert uses its own wording, because two controls share this check.
        ShowAlertDialog(TXT.Please + " angiv dato og tid",
            TXT.LackingInformationPlural, true);
    }

    private void DataValidationAlert_Stadium()
    {
        ShowAlertDialog(TXT.Please + " " + "Angiv spillested".ToLower(),
            TXT.LackingInformationPlural, true);
    }

    #endregion

    #region Submit

    /// <summary>
    /// Maps the selections into the insert request, sends it with the submit button's indicator on,
    /// and handles success, failure and no reply; it is async void and runs only after
    /// HandleCreateButtonClicked has passed all checks.
    /// </summary>
    private async void SubmitWish()
    {
        int? refereeTypeId = _selectedRefereeType?.Id;
        int? refereeSettlementTypeId = _selectedRefereeSettlement?.Id;
        
        // A referee type id of -100 sends both the referee type and the settlement as null.
        if (refereeTypeId.HasValueOf(-100))
        {
            refereeTypeId = null;
            refereeSettlementTypeId = null;
        }
        
        // Required selections default to 0 when null and optional ones to null; empty texts become
        // null, the opponent id text is converted with ToInt when it has visible characters, and
        // date plus HH:MM time are combined into one value sent as Ticks.
        DAL.AppService.DTO.FDK.PracticeMatch input = new()
        {
            ClubId = _selectedMyClub == null ? 0 : _selectedMyClub.Id,
            TeamName = _textInputMyTeamName.NullIfEmpty(),
            KOTeamId = _selectedMyPrimaryTeam?.Id,
            GenderId = _selectedMyTeamGender == null ? 0 : _selectedMyTeamGender.Id,
            DivisionId = _selectedMyTeamDivision == null ? 0 : _selectedMyTeamDivision.Id,
            OpponentClubId = _selectedOpponentClub == null ? 0 : _selectedOpponentClub.Id,
            OpponentTeamName = _textInputOpponentTeamName.NullIfEmpty(),
            OpponentGenderId = _selectedOpponentTeamGender == null ? 0 : _selectedOpponentTeamGender.Id,
            OpponentDivisionId =  _selectedOpponentTeamDivision == null ? 0 : _selectedOpponentTeamDivision.Id,
            OpponentEmail = _textInputOpponentEmail != null ? _textInputOpponentEmail.NullIfEmpty() : null,
            OpponentPersonId = !_textInputOpponentTaltenexId.HasVisibleCharacters() ? null : _textInputOpponentTaltenexId.ToInt(),
            LevelId = _selectedLevel == null ? 0 : _selectedLevel.Id,
            FieldTypeId = _selectedFieldType == null ? 0 : _selectedFieldType.Id,
            MatchRefereeTypeId = refereeTypeId,
            SettlementTypeId = refereeSettlementTypeId,
            MatchDateTime = Utilities.DateUtils.FromDateAndTime(_selectedDate, _selectedTime).Ticks,
            StadiumId = _selectedStadium == null ? 0 : _selectedStadium.Id,
            FieldId = _selectedField?.Id,
            Remark = _textComment != null ? _textComment.NullIfEmpty() : null,
            UserId = _userId
        };

        // The indicator stays on for the whole insert call and is switched off before the reply is
        // checked.
        _submitButtonTileModel.ActivityIndicator.On();
        DBReturnStatus dbStatus = await PracticeMatchAPI.InsertWish(input);
        _submitButtonTileModel.ActivityIndicator.Off();

        // A null status means no usable reply and gives the generic retry-later error; a non-null
        // status shows its own MessageText in both the success and failure cases.
        if (dbStatus != null)
        {
            if (dbStatus.IsSuccess)
            {
                // The success message is awaited, so the view closes only after the user dismisses
                // it, followed by a 350 ms pause.
                await AwaitAlertDialog(dbStatus.MessageText);
                await Task.Delay(350);
                
                // When the page was opened for editing, the caller is told to refresh and its
                // EditFinished callback runs before the view closes.
                if (PageRequestOrigin is EditPageRequest { } editPageRequest)
                {
                    editPageRequest.RefreshPageOnEditFinished = true;
                    editPageRequest.EditFinished?.Invoke();
                }

                RequestCloseView();
            }
            else
            {
                // On failure the view stays open with all selections kept, so the user can correct
                // them and submit again.
                ShowAlertDialog(dbStatus.MessageText, TXT.Info, TXT.Ok);
            }
        }
        else
        {
            ShowAlertDialog(TXT.ErrorRetryLaterMessage, TXT.Error, TXT.Ok);
        }
    }

    #endregion
}
