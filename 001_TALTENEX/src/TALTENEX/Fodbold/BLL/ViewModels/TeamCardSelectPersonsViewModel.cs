/*
 * Drives the team card screen for choosing players or officials: it loads candidates from the
 * match team card services, turns them into list rows, and adds or removes a person when a row is
 * tapped. The constructor resolves the parent TeamCardViewModel through ViewModelProvider by id.
 * That parent must stay registered, because every TeamCardVM access looks it up again and most
 * steps read its team card, match, team and elite or AB-list flags. Player flows go through
 * GetPersonTeamCard and BeginSaveTeamCardPlayer. Official flows go through PrepareOfficialData,
 * which fills the list and then refreshes TeamCardOfficials, and UpdateOfficialImpl, which needs
 * those officials for removals. Changes are announced on the message bus tagged with RuntimeID,
 * and removal messages from other instances mark the screen dirty so the next resume reloads.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamCard;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using static TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils;
using TileIdentifier = TALTENEX.Fodbold.BLL.TileIdentifier;

#endregion

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class TeamCardSelectPersonsViewModel : ViewModelBase
{
    public const string TeamCardHasNoneRegisteredPersonDescription = "Er din official ikke registreret i klubben, vælg denne";
    public const string TeamCardHasNoneRegisteredPersonTitle = "Ikke registreret official";
    public const string TeamCardHasNoneRegisteredPersonMessage = "Der kan ikke vælges navngiven official, så længe der er markering i \"Ikke registreret official\"";
    public const string TeamCardNoSearchResultMessage = "Søgningen gav intet resultat";

    /// <summary>
    /// Text for the placeholder row shown when a search returns nothing. Each form's apply button
    /// sets it before searching, so loads started elsewhere use whatever value it last held.
    /// </summary>
    private string _noDataDescriptionText;

    /// <summary>
    /// Coop clubs, teams and departments start from the parent team card. Picking a coop club
    /// replaces _teams and _departments with that club's lists, but only when the club info reply
    /// parses.
    /// </summary>
    private List<ClubDTO> _coopClubs;
    private List<MatchTeamCardDTO.KOClub> _teams;
    private List<MatchTeamCardDTO.KOClub> _departments;
    /// <summary>
    /// Free-text name filter. The inline text input writes it on every edit, both the player and
    /// the official search read it, and the reset methods set it back to null.
    /// </summary>
    private string _nameSearchText;
    private string _teamCardViewModelId;

    /// <summary>
    /// Set by every player search. Together with IsDirty it makes a later resume repeat the load.
    /// </summary>
    private bool _didSearch;

    private ClubDTO _selectedCoopClub;
    private MatchTeamCardDTO.KOClub _selectedDepartment;
    private MatchTeamCardDTO.KOClub _selectedTeam;
    /// <summary>
    /// Year bounds of the player search, where 0 means unset. PickYearRange clamps picker values,
    /// so they are never negative.
    /// </summary>
    private int _selectedYearFrom;
    private int _selectedYearTo;

    /// <summary>
    /// Editor opened for elite player adds. It is kept in a field so the completion handler can
    /// close it after a successful add.
    /// </summary>
    private TeamCardEditPlayerAttributesViewInteraction _editPlayerAttributesInteraction;

    private List<PersonTeamAssignmentDTO> _availableOfficials;
    private List<MatchTeamCardPersonDTO> _teamCardOfficials;
    /// <summary>
    /// Mirrors the team card's unregistered-official flag. While it is set, non-elite official
    /// lists show only the marker rows instead of running a search.
    /// </summary>
    private bool _teamCardHasNoneRegisteredOfficial;
    /// <summary>
    /// Filled from FlatListItems[0] the first time a non-elite official result is shown.
    /// </summary>
    private ListItemModel _searchFormListItemModel;
    private FormListItemTileConfiguration _searchFormConfiguration;

    /// <summary>
    /// Duty type sent to the official search: 1 by default and after reset, 2 after the form's
    /// apply button. With 2 and a non-empty result, the list also gets an info box row.
    /// </summary>
    private int _searchOfficialDutyType = 1;
    /// <summary>
    /// In-flight official updates stored as (person ID, assignment ID) pairs. UpdateOfficialImpl
    /// adds a pair before posting and removes it once a reply arrives.
    /// </summary>
    private List<Tuple<long, int>> _modifyingItems = new List<Tuple<long, int>>();

    /// <summary>
    /// Each dropdown-backed setter relabels its button in the search form before raising the
    /// change, showing the name or TXT.NotChosen for null. Before the form is built, only the value
    /// is stored.
    /// </summary>
    public ClubDTO SelectedCoopClub
    {
        get => _selectedCoopClub;
        set
        {
            _searchFormConfiguration?.GetDropdownButtonConfiguration("coopClubs")?.With(x =>
            {
                x.Info.Text = value?.Name ?? TXT.NotChosen;
                x.Info.OnUpdated?.Invoke(x.Info);
            });
            this.RaiseAndSetIfChanged(ref _selectedCoopClub, value);
        }
    }

    public MatchTeamCardDTO.KOClub SelectedDepartment
    {
        get => _selectedDepartment;
        set
        {
            _searchFormConfiguration?.GetDropdownButtonConfiguration("department")?.With(x =>
            {
                x.Info.Text = value?.Name ?? TXT.NotChosen;
                x.Info.OnUpdated?.Invoke(x.Info);
            });
            this.RaiseAndSetIfChanged(ref _selectedDepartment, value);
        }
    }

    public MatchTeamCardDTO.KOClub SelectedTeam
    {
        get => _selectedTeam;
        set
        {
            _searchFormConfiguration?.GetDropdownButtonConfiguration("team")?.With(x =>
            {
                x.Info.Text = value?.Name ?? TXT.NotChosen;
                x.Info.OnUpdated?.Invoke(x.Info);
            });
            this.RaiseAndSetIfChanged(ref _selectedTeam, value);
        }
    }

    public int SelectedYearFrom
    {
        get => _selectedYearFrom;
        set => this.RaiseAndSetIfChanged(ref _selectedYearFrom, value);
    }

    public int SelectedYearTo
    {
        get => _selectedYearTo;
        set => this.RaiseAndSetIfChanged(ref _selectedYearTo, value);
    }

    public List<PersonTeamAssignmentDTO> AvailableOfficials
    {
        get => _availableOfficials;
        set => this.RaiseAndSetIfChanged(ref _availableOfficials, value);
    }

    public List<MatchTeamCardPersonDTO> TeamCardOfficials
    {
        get => _teamCardOfficials;
        set => this.RaiseAndSetIfChanged(ref _teamCardOfficials, value);
    }

    public bool TeamCardHasNoneRegisteredOfficial
    {
        get => _teamCardHasNoneRegisteredOfficial;
        set => this.RaiseAndSetIfChanged(ref _teamCardHasNoneRegisteredOfficial, value);
    }

    public int SearchOfficialDutyType
    {
        get => _searchOfficialDutyType;
        set => this.RaiseAndSetIfChanged(ref _searchOfficialDutyType, value);
    }

    public List<Tuple<long, int>> ModifyingItems
    {
        get => _modifyingItems;
        set => this.RaiseAndSetIfChanged(ref _modifyingItems, value);
    }

    public TeamCardRole PersonRole { get; set; }
    public TeamCardTypes TeamCardType { get; set; }
    /// <summary>
    /// Resolved from ViewModelProvider on every access, so the parent must stay registered under
    /// the id passed to the constructor for as long as this screen lives.
    /// </summary>
    public TeamCardViewModel TeamCardVM => (TeamCardViewModel) ViewModelProvider.Instance.Get(_teamCardViewModelId);

    // Searches
    public ReactiveCommand<bool, List<PersonTeamCardDTO>> GetPersonTeamCard { get; private set; }
    /// <summary>
    /// Commands that take a bool treat it as displayModalSpinner. Calling Execute() without an
    /// argument passes false, which is how refreshes after a save run without the modal spinner.
    /// </summary>
    public ReactiveCommand<bool, Unit> PrepareOfficialData { get; private set; }
    public ReactiveCommand<Unit, List<PersonTeamAssignmentDTO>> GetAvailableOfficials { get; private set; }
    /// <summary>
    /// Runs without a list item, so no row spinner is switched on or off.
    /// </summary>
    public ReactiveCommand<PersonTeamAssignmentDTO, DBReturnDTO> UpdateOfficial { get; private set; }
    public ReactiveCommand<Unit, List<MatchTeamCardPersonDTO>> GetTeamCardOfficials { get; private set; }
    public ReactiveCommand<bool, List<PersonTeamAssignmentDTO>> GetSearchPersonTeamAssignment { get; private set; }

    /// <summary>
    /// Creates the commands first, then reads the parent team card to set the card type, the coop
    /// clubs, the teams and the departments. The parent must already hold its club info, because
    /// the coop club list is used without a null check.
    /// </summary>
    public TeamCardSelectPersonsViewModel(TeamCardRole teamCardRole, string teamCardViewModelId)
    {
        // Searches
        GetPersonTeamCard = ReactiveCommand.CreateFromTask((bool displayModalSpinner) => GetPersonTeamCardImpl(displayModalSpinner));
        PrepareOfficialData = ReactiveCommand.CreateFromTask((bool displayModalSpinner) =>  PrepareOfficialDataImpl(displayModalSpinner));
        GetAvailableOfficials = ReactiveCommand.CreateFromTask(_ => GetAvailableOfficialsImpl());
        UpdateOfficial = ReactiveCommand.CreateFromTask((PersonTeamAssignmentDTO x) => UpdateOfficialImpl(x, null));
        GetTeamCardOfficials = ReactiveCommand.CreateFromTask(_ => GetTeamCardOfficialsImpl());
        GetSearchPersonTeamAssignment = ReactiveCommand.CreateFromTask((bool displayModalSpinner) =>  GetSearchPersonTeamAssignmentImpl(displayModalSpinner));

        // TeamCardVM depends on this id, so it must be stored before any of the lines below read
        // the parent.
        _teamCardViewModelId = teamCardViewModelId;
        PersonRole = teamCardRole;
        TeamCardType = TeamCardVM.IsElite ? TeamCardTypes.Elite : TeamCardTypes.Common;
        _coopClubs = TeamCardVM.CoopClubs;
        // The first coop club is preselected whenever any exist, so player searches send that
        // club's ID instead of the team's own club.
        if (_coopClubs.NotNullAndAny())
        {
            SelectedCoopClub = _coopClubs[0];
        }

        _teams = TeamCardVM.KOClubInfo?.Team;
        _departments = TeamCardVM.KOClubInfo?.Department;

        // Registering under RuntimeID lets list tiles find this view model through
        // UnderlyingViewModelProviderId.
        ViewModelProvider.Instance.Set(RuntimeID, this);
        
        AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
    }

    /// <summary>
    /// Removal messages from other screens mark the list as stale. A message tagged with this
    /// instance's RuntimeID came from here and is ignored. The subscriptions are kept in
    /// valueObservables.
    /// </summary>
    public override void OnAssociatedViewStart()
    {
        base.OnAssociatedViewStart();

        valueObservables.Add(MessageBus.Current
                .Listen<ValueTuple<string, long>>("TeamCardPlayerPersonRemoved")
                .Subscribe(x =>
                {
                    if (x.Item1 == RuntimeID) return;
                    IsDirty = true;
                }));

        valueObservables.Add(MessageBus.Current
                .Listen<ValueTuple<string, long>>("TeamCardOfficialPersonRemoved")
                .Subscribe(x =>
                {
                    if (x.Item1 == RuntimeID) return;
                    IsDirty = true;
                }));
    }

    /// <summary>
    /// Registers this instance again on every resume. On the first resume it starts the initial
    /// load for the role; on later resumes it reloads only when IsDirty is set or a player search
    /// has already run.
    /// </summary>
    public override async void OnAssociatedViewResume(bool firstResume)
    {
        ViewModelProvider.Instance.Set(RuntimeID, this);

        if (firstResume)
        {
            switch (PersonRole)
            {
                case TeamCardRole.Player:
                    // For an AB list, players load at once. Otherwise a placeholder list is shown
                    // and players load only when the search form is applied.
                    if (TeamCardVM.IsABList) GetPersonTeamCard.Execute().Subscribe(); else FlatListItems = ListItemModelFactory.Dummy.List();
                    break;

                case TeamCardRole.Official:
                    // Seeds the unregistered-official flag from the loaded team card before
                    // PrepareOfficialData branches on it.
                    TeamCardHasNoneRegisteredOfficial = TeamCardVM.TeamCard.HasNoneRegisteredPerson;
                    if (!TeamCardVM.IsElite)
                    {
                        // Non-elite screens start with a placeholder list, whose first row
                        // ShowOfficialSearchResult keeps before replacing the list.
                        FlatListItems = ListItemModelFactory.Dummy.List();
                    }

                    PrepareOfficialData.Execute(true).Subscribe();
                    break;
                
                default:
                    break;
            }
        }
        else if (IsDirty || _didSearch)
        {
            // Later resumes reload when another screen reported a removal or when this screen has
            // searched before. Officials are reloaded with the modal spinner.
            switch (PersonRole)
            {
                case TeamCardRole.Player:
                    GetPersonTeamCard.Execute().Subscribe();
                    break;

                case TeamCardRole.Official:
                    PrepareOfficialData.Execute(true).Subscribe();
                    break;
            }
        }

        // The loads above are subscribed, not awaited, so they can still be running when the base
        // resume runs.
        base.OnAssociatedViewResume(firstResume);
    }

    /// <summary>
    /// Taps on rows whose activity indicator is on are ignored. The sectioned list is checked by
    /// full index path and the flat list by row, and whichever check runs last supplies
    /// listItemModel for the official branch.
    /// </summary>
    public override async void OnAssociatedListIndexPathSelected(IndexPath indexPath)
    {
        ListItemModel listItemModel = null;
        if (SectionedListItems.NotNullAndAny() && IsActivityIndicatorOnAt(indexPath, out listItemModel))
            return;
        if (FlatListItems.NotNullAndAny() && IsActivityIndicatorOnAt(indexPath.Row, out listItemModel))
            return;
        
        switch (PersonRole)
        {
            case TeamCardRole.Player:
                // The payload lookup follows the list shape: sections for an AB list, flat rows
                // otherwise.
                if ((TeamCardVM.IsABList ? ListItemPayloadAt<PersonTeamCardDTO>(indexPath) 
                                           : ListItemPayloadAt<PersonTeamCardDTO>(indexPath.Row)) != null)
                {
                    TogglePlayerIsOnTeamCard(indexPath);
                }

                break;

            case TeamCardRole.Official:
                // Official lists are flat, so only the row index is used.
                var x = ListItemPayloadAt<PersonTeamAssignmentDTO>(indexPath.Row);
                if (x != null)
                {
                    // -100 is the assignment ID that GetNoneRegisteredOfficialListItems gives its
                    // marker row. Tapping that row flips the team card's unregistered-official
                    // flag instead of adding a person.
                    if (x.AssignmentId == -100)
                    {
                        await UpdateMatchTeamCardOfficialImpl(!_teamCardHasNoneRegisteredOfficial, listItemModel);
                    }
                    else
                    {
                        await UpdateOfficialImpl(x, listItemModel);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Elite cards load the team's assigned officials, staying silent when no modal spinner is
    /// wanted. Non-elite cards search unless the unregistered flag is set, in which case only the
    /// marker rows are shown. TeamCardOfficials is fetched afterwards because removals in
    /// UpdateOfficialImpl look people up there. That fetch ends by clearing IsBusy.
    /// </summary>
    async Task<Unit> PrepareOfficialDataImpl(bool displayModalSpinner)
    {
        if (TeamCardVM.IsElite) await GetAvailableOfficialsImpl(!displayModalSpinner);
        else if (!TeamCardHasNoneRegisteredOfficial) await GetSearchPersonTeamAssignmentImpl(displayModalSpinner);
        else ShowOfficialSearchResult(GetNoneRegisteredOfficialListItems());
            
        await GetTeamCardOfficialsImpl();
        return Unit.Default;
    }

    /// <summary>
    /// Finds the tapped row's PersonTeamCardDTO and hands it to BeginSaveTeamCardPlayer with the
    /// row's spinner on. A missing row gives only error feedback.
    /// </summary>
    void TogglePlayerIsOnTeamCard(IndexPath indexPath)
    {
        var listItemModel = TeamCardVM.IsABList ? SectionedListItems.FromIndexPath(indexPath)
                                              : FlatListItems.FromIndexPath(indexPath);
        if (listItemModel != null)
        {
            var dto = (PersonTeamCardDTO) listItemModel.Payload;
            // A blocked player who is already on the card can still be removed, but adding one
            // gives only error feedback.
            if (dto.IsBlocked && ! dto.IsOnTeamCard)
            {
                RequestHapticFeedback(HapticFeedbackTypes.Error);
                return;
            }

            // Disable ListItem
            listItemModel.ActivityIndicator.On("checkbox");

            // BeginSaveTeamCardPlayer chooses between add and delete from dto.Person, so the row's
            // current flags are copied onto it first.
            dto.Person.IsOnTeamCard = dto.IsOnTeamCard;
            dto.Person.IsBlocked = dto.IsBlocked;
            dto.Person.BlockedReason = dto.BlockedReason;
            // The checkbox shows the state from before the save. The completion handlers and the
            // list reload update it afterwards.
            var checkbox = listItemModel.GetRightAccessory("checkbox");
            if (checkbox != null)
            {
                checkbox.Image.Reference = dto.IsOnTeamCard ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
            }

            BeginSaveTeamCardPlayer(dto.Person, dto, listItemModel);
        }
        else
        {
            RequestHapticFeedback(HapticFeedbackTypes.Error);
        }
    }

    /// <summary>
    /// Deletes the player when person.IsOnTeamCard is set, otherwise adds them. Elite adds go
    /// through the attribute editor first, while non-elite adds post at once with default
    /// attributes. Every path that reaches a reply switches the row's spinner off and re-enables
    /// the list.
    /// </summary>
    private async void BeginSaveTeamCardPlayer(PersonDTO person, PersonTeamCardDTO personTeamCard,
        ListItemModel listItemModel)
    {
        // On success (Item2 above 0) this closes the editor, then reloads the players, the team
        // card and its status in that order. A failure clears IsOnTeamCard. A null result skips
        // both and only releases the row.
        async void OnEliteAddTeamCardPlayerCompleted(Tuple<string, int, Exception> result)
        {
            if (result != null)
            {
                if (result.Item2 > 0)
                {
                    RequestHapticFeedback(HapticFeedbackTypes.Success);
                    _editPlayerAttributesInteraction?.Exit?.Invoke();
                    await GetPersonTeamCard.Execute();
                    await TeamCardVM.GetMatchTeamCard.Execute();
                    await TeamCardVM.UpdateTeamCardStatus.Execute();
                    if (result.Item1.HasVisibleCharacters()) RxInteraction.Command.ShowToast(result.Item1);
                    SendTeamCardPersonChangedMessage(person.ID);
                }
                else
                {
                    personTeamCard.IsOnTeamCard = false;
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                }
                this.RequestListReload();
            }
            listItemModel.ActivityIndicator.Off("checkbox");
            this.RequestListEnable();
        }

        // Non-elite completion. On success it marks the DTO as on the card and reloads the team
        // card and status, but not the player list, so it redraws the checkbox itself.
        async void OnAddTeamCardPlayerCompleted(Tuple<string, int, Exception> result)
        {
            if (result != null)
            {
                if (result.Item2 > 0)
                {
                    RequestHapticFeedback(HapticFeedbackTypes.Success);
                    personTeamCard.IsOnTeamCard = true;
                    await TeamCardVM.GetMatchTeamCard.Execute();
                    await TeamCardVM.UpdateTeamCardStatus.Execute();
                    if (result.Item1.HasVisibleCharacters()) RxInteraction.Command.ShowToast(result.Item1);
                    SendTeamCardPersonChangedMessage(person.ID);
                }
                else
                {
                    personTeamCard.IsOnTeamCard = false;
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                }

                // Update ListItem (checkbox for player is on Team Card)
                var checkbox = listItemModel.GetRightAccessory("checkbox");
                if (checkbox != null)
                {
                    checkbox.Image.Reference = personTeamCard.IsOnTeamCard ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
                }

                this.RequestListReload();
            }
            listItemModel.ActivityIndicator.Off("checkbox");
            this.RequestListEnable();
        }

        // Delete path. The player's team card record is found by person ID and deleted with the
        // user and the same-day copy flag.
        if (person.IsOnTeamCard)
        {
            // DeletePlayer
            var player = TeamCardVM.TeamCard.Players.SingleOrDefault(p => p.PersonID == person.ID);
            // SingleOrDefault throws if the person appears twice in Players. With no match,
            // nothing is deleted, but the card is still reloaded below.
            if (player != null)
            {
                var result =
                    await ServiceAPI.MatchTeamCard.DeleteMatchTeamCardPlayer2(player.ID,
                        LocalUser.UserID, TeamCardVM.TeamCard.IsMatchTeamCardCanCopy);
                if (result.IsSuccess)
                {
                    RequestHapticFeedback(HapticFeedbackTypes.Warning);
                    await GetPersonTeamCard.Execute();
                    await TeamCardVM.UpdateTeamCardStatus.Execute();
                    SendTeamCardPersonChangedMessage(person.ID);
                }
                else
                {
                    // A failed delete keeps the player marked as on the card.
                    personTeamCard.IsOnTeamCard = true;
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                }
                if (result.Message.HasVisibleCharacters()) RxInteraction.Command.ShowToast(result.Message);
            }

            // The card is reloaded and the row is released whether or not the delete ran.
            await TeamCardVM.GetMatchTeamCard.Execute();
            listItemModel.ActivityIndicator.Off("checkbox");
            this.RequestListEnable();
        }
        else
        {
            // These defaults are sent unchanged for non-elite adds: shirt number 0 and every
            // substitute and dispensation flag false.
            int playerNumber = 0;
            bool isSubstitute = false, isSubstituteKeeper = false, hasDispensation = false, hasDispensationToPlaySameDay = false;
            Tuple<string, int, Exception> addResult = null;
            // The elite editor starts with the current shirt number, or 0 when there is none. Its
            // remove action only logs.
            if (TeamCardVM.IsElite)
            {
                _editPlayerAttributesInteraction = new TeamCardEditPlayerAttributesViewInteraction
                {
                    ViewTitle = "Rediger spiller",
                    ItemModel = new TeamCardItemModel { Person = person, Number = personTeamCard?.ShirtNumber ?? 0 },
                    TeamCard = TeamCardVM.TeamCard,
                    TeamCardType = TeamCardVM.Match.MatchTeamCardType,
                    IsElite = true,
                    IsEdit = false,
                    RemovePerson = x =>
                    {
                        System.SSLogger.Log("Remove");
                    },
                    Save = async (x) => {
                        // The editor's selections are copied into the captured locals only when
                        // Save runs, and the add uses them. The row spinner stays on until the
                        // completion handler runs.
                        playerNumber = _editPlayerAttributesInteraction.EditorPlayerNumberSelected;
                        isSubstitute = _editPlayerAttributesInteraction.EditorIsSubstituteSelected;
                        isSubstituteKeeper = _editPlayerAttributesInteraction.EditorIsSubstituteKeeperSelected;
                        hasDispensation = _editPlayerAttributesInteraction.EditorHasDispensationSelected;
                        hasDispensationToPlaySameDay = _editPlayerAttributesInteraction.EditorHasDispensationToPlaySameDaySelected;

                        addResult = await TeamCardVM.AddTeamCardPlayerAsync(person.ID, playerNumber, isSubstitute, hasDispensation, isSubstituteKeeper, hasDispensationToPlaySameDay);
                        OnEliteAddTeamCardPlayerCompleted(addResult);
                    },
                };
                
                // Start only shows the editor. The add happens later, inside Save.
                RxViewInteraction.Start(_editPlayerAttributesInteraction);
            }
            else
            {
                addResult = await TeamCardVM.AddTeamCardPlayerAsync(person.ID, playerNumber, isSubstitute, hasDispensation, isSubstituteKeeper, hasDispensationToPlaySameDay);
                OnAddTeamCardPlayerCompleted(addResult);
            }
        }
    }

    /// <summary>
    /// Sends (RuntimeID, person ID) on "TeamCardPersonChanged". This is the same tuple shape that
    /// the removal listeners here compare against RuntimeID.
    /// </summary>
    private void SendTeamCardPersonChangedMessage(long personId)
    {
        ValueTuple<string, long> msg = (RuntimeID, personId);
        MessageBus.Current.SendMessage(msg, "TeamCardPersonChanged");
    }

    /// <summary>
    /// Builds the form and caches it in _searchFormConfiguration, where the setters and reset
    /// methods find their controls. Elite official screens get no new form, so the field's previous
    /// value is returned, which is null on a first call.
    /// </summary>
    public FormListItemTileConfiguration GetSearchFormConfiguration()
    {
        switch (PersonRole)
        {
            case TeamCardRole.Player:
                _searchFormConfiguration = GetPlayerSearchFormConfiguration();
                break;

            case TeamCardRole.Official:
                if (!TeamCardVM.IsElite)
                {
                    _searchFormConfiguration = GetOfficialSearchFormConfiguration();
                }
                break;
        }
        return _searchFormConfiguration;
    }
        
    /// <summary>
    /// Builds the player filter: an optional coop club picker, a name input, the year range, team
    /// and department pickers, and reset and apply buttons.
    /// </summary>
    public FormListItemTileConfiguration GetPlayerSearchFormConfiguration()
    {
        var configs = new List<IControlConfiguration>();
        // The coop club dropdown is added only for coop teams that have coop clubs.
        if (TeamCardVM.Team.IsCoop && _coopClubs.NotNullAndAny())
        {
            configs.Add(CreateDropdownButtonConfiguration("coopClubs", TXT.Get("coop_clubs"), TXT.NotChosen, () =>
            {
                PickCoopClub();
            }));
        }
        configs.AddMany(
            new TextInputConfiguration("name", "Navn", (text) => 
            {
                _nameSearchText = text;
            })
                { EditMode = TextInputConfiguration.EditModes.Inline, TextCapitalization = TALTENEX.Fodbold.BLL.TextCapitalization.Words },
            CreateDropdownButtonConfiguration("yearRange", "Årgang fra og til", TXT.NotChosen, () =>
            {
                PickYearRange();
            }),
            CreateDropdownButtonConfiguration("team", "Hold", TXT.NotChosen, () =>
            {
                PickTeam();
            }),
            CreateDropdownButtonConfiguration("department", "Afdeling", TXT.NotChosen, () =>
            {
                PickDepartment();
            }),
            CreateButtonGroup(() =>
                {
                    ResetPlayerSearchForm();
                }, () =>
                {
                    // Apply sets the empty-result text and runs the player search with the modal
                    // spinner.
                    _noDataDescriptionText = "Ingen spillere at vise med de valgte søgekriterier";
                    GetPersonTeamCard.Execute(true).Subscribe();
                }, "Nulstil", "Anvend")
        );
        return CreateListFilterControlConfiguration(configs.ToArray());
    }

    /// <summary>
    /// Builds the non-elite official filter, which has only a name input plus reset and apply
    /// buttons.
    /// </summary>
    public FormListItemTileConfiguration GetOfficialSearchFormConfiguration()
    {
        var configs = new List<IControlConfiguration>();
        configs.AddMany(
            new TextInputConfiguration("name", "Navn", (text) => 
            {
                _nameSearchText = text;
            })
                { EditMode = TextInputConfiguration.EditModes.Inline, TextCapitalization = TALTENEX.Fodbold.BLL.TextCapitalization.Words },
            CreateButtonGroup(() =>
                {
                    ResetOfficialSearchForm();
                }, async () =>
                {
                    _noDataDescriptionText = "Ingen spillere at vise med de valgte søgekriterier";
                    // Apply switches to duty type 2 by writing the field directly, so no change
                    // notification is raised. The 250 ms pause comes before the reload.
                    _searchOfficialDutyType = 2;
                    await Task.Delay(250);
                    await PrepareOfficialData.Execute(true);
                }, "Nulstil", "Anvend")
        );
        return CreateListFilterControlConfiguration(configs.ToArray());
    }

    /// <summary>
    /// Clears the name text in the control and in the field, the club, team and department choices,
    /// and the year bounds, then shows an empty result without collapsing the form.
    /// </summary>
    void ResetPlayerSearchForm()
    {
        _searchFormConfiguration.GetControlConfiguration<TextInputConfiguration>("name").SetTextAction?.Invoke("");
        _nameSearchText = null;
        // When _coopClubs passes NotNullAndCount1, its first club is selected again; otherwise the
        // coop club is cleared.
        if (_coopClubs.NotNullAndCount1())
        {
            SelectedCoopClub = _coopClubs[0];
        }
        else
        {
            SelectedCoopClub = null;
        }

        SelectedTeam = null;
        SelectedDepartment = null;
        SelectedYearFrom = 0;
        SelectedYearTo = 0;
        UpdateYearFromToControl();
        
        // An empty list with collapseForm false shows the no-data row and leaves the form open.
        ShowPlayerSearchResult(new List<ListItemModel>(), false);
    }
    
    /// <summary>
    /// Returns to duty type 1 with no name filter, waits 250 ms, then reloads officials with the
    /// modal spinner.
    /// </summary>
    async void ResetOfficialSearchForm()
    {
        _searchFormConfiguration.GetControlConfiguration<TextInputConfiguration>("name").SetTextAction?.Invoke("");
        _nameSearchText = null;
        _searchOfficialDutyType = 1;
        await Task.Delay(250);
        await PrepareOfficialData.Execute(true);
    }
    
    /// <summary>
    /// Flat player results. An empty or null list becomes a single no-data row. The form collapses
    /// unless told not to, and the keyboard is dismissed either way.
    /// </summary>
    void ShowPlayerSearchResult(List<ListItemModel> resultItems, bool collapseForm = true)
    {
        var hasResult = resultItems.NotNullAndAny();
        var items = new List<ListItemModel>();
        if (hasResult)
        {
            items.AddRange(resultItems);
        }
        else
        {
            items.Add(ListItemModelFactory.NoDataDescription.Item(_noDataDescriptionText));
        }
        FlatListItems = items;

        if (collapseForm)
        {
            _searchFormConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);
        }
        RequestKeyboardDismissal();
    }

    /// <summary>
    /// Sectioned variant for AB lists. An empty result becomes one no-data section, and the form
    /// always collapses.
    /// </summary>
    void ShowPlayerSearchResult(List<List<ListItemModel>> resultItems)
    {
        var items = new List<List<ListItemModel>>();
        if (resultItems.NotNullAndAny())
        {
            items.AddRange(resultItems);
        }
        else
        {
            items.Add(ListItemModelFactory.NoDataDescription.List(_noDataDescriptionText));
        }
        SectionedListItems = items;

        _searchFormConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);
        RequestKeyboardDismissal();
    }

    /// <summary>
    /// Elite cards show the results directly, with a no-data row when they are empty. Non-elite
    /// cards keep the first current flat row in _searchFormListItemModel on first use and may put
    /// an info box above the results.
    /// </summary>
    void ShowOfficialSearchResult(List<ListItemModel> resultItems)
    {
        if (TeamCardVM.IsElite)
        {
            var items = new List<ListItemModel>();
            if (resultItems.NotNullAndAny())
            {
                items.AddRange(resultItems);
            }
            else
            {
                items.Add(ListItemModelFactory.NoDataDescription.Item(_noDataDescriptionText));
            }
            FlatListItems = items;
        }
        else
        {
            if (_searchFormListItemModel == null)
            {
                _searchFormListItemModel = FlatListItems[0];
            }

            var items = new List<ListItemModel>();
            bool hasResult = resultItems.NotNullAndAny();
            // The info box appears only for duty type 2 searches that return rows while the
            // unregistered flag is off.
            if (!_teamCardHasNoneRegisteredOfficial
                && hasResult
                && _searchOfficialDutyType == 2)
            {
                items.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = "Der vises ikke en rolle for den person, du tilføjer fra søgningen her. Hvis du vil have at personen skal have en rolle på holdkortet, skal klubben tilføje vedkommende som holdkontakt på turneringsholdet.",
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                });
            }
            if (hasResult)
            {
                items.AddRange(resultItems);
            }
            else
            {
                items.Add(ListItemModelFactory.NoDataDescription.Item(_noDataDescriptionText));
            }
            FlatListItems = items;
        }

        _searchFormConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);

        RequestKeyboardDismissal();
    }
        
    /// <summary>
    /// Builds the marker row with assignment ID -100, which OnAssociatedListIndexPathSelected
    /// recognises. Its checkbox follows _teamCardHasNoneRegisteredOfficial. When the flag is set,
    /// an info row with TeamCardHasNoneRegisteredPersonMessage follows it, so the result has one or
    /// two items.
    /// </summary>
    List<ListItemModel> GetNoneRegisteredOfficialListItems()
    {
        var items = new List<ListItemModel>();

        var type = TileIdentifier.ListItem;
        var noneRegisteredListItem = new ListItemModel()
        {
            CellIdentifier = type.ToString(),
            Title = TeamCardHasNoneRegisteredPersonTitle,
            Subtitle = TeamCardHasNoneRegisteredPersonDescription,
            Payload = new PersonTeamAssignmentDTO() { AssignmentId = -100 }
        };
        string imageName = _teamCardHasNoneRegisteredOfficial ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
        noneRegisteredListItem.RightAccessories = new ListItemAccessoryConfiguration[]
        {
            ListItemAccessoryConfiguration
                .ImageAccessory("checkbox", new ImageReference(imageName, ImageReference.ReferenceType.EmbeddedResource))
                .SetPayload(noneRegisteredListItem)
        };
        noneRegisteredListItem.TileConfiguration = new ListItemTileConfiguration(type)
        {
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            UnderlyingViewModelProviderId = RuntimeID
            ,TitleFontSize = 14
            ,TitleFontWeight = MontserratFontWeight.SemiBold
            ,LeftSideImage = new ImageReference("Coach_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo)
        };
        noneRegisteredListItem.ShowChevron = false;
        items.Add(noneRegisteredListItem);
        if (_teamCardHasNoneRegisteredOfficial)
        {
            items.Add(new ListItemModel()
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = TeamCardHasNoneRegisteredPersonMessage,
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                {
                    AlignBaseStackViewUnderLabel = false,
                    AlignLabelAccordingToLeftSideAccessories = false,
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = RuntimeID
                    ,LeftSideImage = null
                }
            });
        }
            
        return items;
    }

    /// <summary>
    /// Loads the player candidates with the current filters and shows them in flat or sectioned
    /// form. It returns the DTO list, which is empty after a failed parse or an exception.
    /// </summary>
    async Task<List<PersonTeamCardDTO>> GetPersonTeamCardImpl(bool displayModalSpinner)
    {
        _didSearch = true;
        
        try
        {
            if (displayModalSpinner)
            {
                IsBusy = true;
            }

            // With no coop club chosen, the club ID falls back to the team's ClubID, or 0 when
            // that is missing. Team and department send 0 when unset, and the year bounds are sent
            // as stored, 0 when unset.
            var result = await ServiceAPI.MatchTeamCard.GetPersonTeamCard(
                TeamCardVM.TeamCard.ID,
                SelectedCoopClub != null ? SelectedCoopClub.ID : TeamCardVM.Team.ClubID.GetValueOrZero(),
                SelectedTeam != null ? SelectedTeam.ID : 0,
                SelectedDepartment != null ? SelectedDepartment.ID : 0,
                TeamCardVM.IsABList,
                _nameSearchText,
                _selectedYearFrom,
                _selectedYearTo,
                LocalPerson.ID);

            IsBusy = false;
            List<PersonTeamCardDTO> list = null;
            // An unparsed reply becomes an empty list, which shows the no-data row.
            if (result.Parsed)
            {
                list = result.List;
            }
            else
            {
                list = new List<PersonTeamCardDTO>();
            }

            var type = TileIdentifier.ListItem;
            // AB lists are grouped into sections through ABListWrappingDataSource and flattened
            // only to style each row. Each row's activity indicator is enabled so taps can switch
            // it on.
            if (TeamCardVM.IsABList)
            {
                var wrapped = list.Wrap("ABList", type, new ABListWrappingDataSource());
                wrapped.Flatten().ForEach(x =>
                {
                    x.ActivityIndicator.IsEnabled = true;
                    var dto = (PersonTeamCardDTO) x.Data;
                    PopulatePersonTeamCardListItem(x, dto, type);
                });
                ShowPlayerSearchResult(wrapped);
            }
            else
            {
                var wrapped = list.Wrap(type);
                wrapped.ForEach(x =>
                {
                    x.ActivityIndicator.IsEnabled = true;
                    var dto = (PersonTeamCardDTO) x.Data;
                    PopulatePersonTeamCardListItem(x, dto, type);
                });
                ShowPlayerSearchResult(wrapped);
            }

            return list;
        }
        catch
        {
            // Any exception clears the spinner and returns an empty list without changing the
            // displayed items.
            IsBusy = false;
            return new List<PersonTeamCardDTO>();
        }
    }

    /// <summary>
    /// Searches officials by name and duty type for the team card's club, team, row and card. A
    /// reply replaces AvailableOfficials and rebuilds the list.
    /// </summary>
    async Task<List<PersonTeamAssignmentDTO>> GetSearchPersonTeamAssignmentImpl(bool displayModalSpinner)
    {
        if (displayModalSpinner)
        {
            IsBusy = true;
        }

        var result = await ServiceAPI.MatchTeamCard.GetSearchPersonTeamAssignment(_nameSearchText,
            TeamCardVM.TeamCard.ClubId, TeamCardVM.Team.TeamID.GetValueOrDefault(),
            TeamCardVM.Match.RowId, TeamCardVM.TeamCard.ID, _searchOfficialDutyType);
        IsBusy = false;

        // A null reply leaves AvailableOfficials and the list unchanged.
        if (result != null)
        {
            AvailableOfficials = result;
            WrapAvailableOfficials();
            return AvailableOfficials;
        }
        return new List<PersonTeamAssignmentDTO>();
    }

    /// <summary>
    /// When silent is true, IsBusy is left as it was. When silent is false, IsBusy is set before
    /// the post and cleared after it.
    /// </summary>
    async Task<List<PersonTeamAssignmentDTO>> GetAvailableOfficialsImpl(bool silent = false)
    {
        IsBusy |= !silent;
        // Posts the team, row and team card IDs to the "GetPersonTeamAssignment" service.
        var svcProxy = new ServiceProxy<string>("GetPersonTeamAssignment");
        var payload = new PostPayload();
        payload.AddItem("Team", TeamCardVM.Team.TeamID);
        payload.AddItem("Row", TeamCardVM.Match.RowId);
        payload.AddItem("MatchTeamCard", TeamCardVM.TeamCard.ID);
        var result = await svcProxy.Post(payload);
            
        Console.WriteLine(result);
            
        // When the reply does not parse, AvailableOfficials keeps its previous list, and that list
        // is wrapped again.
        var postedResult = PersonTeamAssignmentDTO.ParseList(result);
        if (postedResult.Parsed)
        {
            AvailableOfficials = postedResult.List;
            IsBusy &= silent;
        }
        
        WrapAvailableOfficials();
        IsBusy &= silent;
        
        return null;
    }

    /// <summary>
    /// Turns AvailableOfficials into rows with name, assignment, blocked reason, a checkbox and a
    /// round profile image, then shows them through ShowOfficialSearchResult.
    /// </summary>
    void WrapAvailableOfficials()
    {
        var type = TileIdentifier.ListItem;
        var wrappedList = _availableOfficials.Wrap(type);
        wrappedList.ForEach(x =>
        {
            var dto = (PersonTeamAssignmentDTO) x.Data;

            // Title
            x.Title = dto.Person.FullName;

            // Details
            var details = new List<TextRow>();
            if (dto.AssignmentName.HasVisibleCharacters())
            {
                details.Add(new TextRow
                {
                    Text = dto.AssignmentName,
                    TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    TextSize = 14,
                    TextFontWeight = SystemFontWeight.Light
                });
            }

            // The blocked reason is added as a red second line only when the official is blocked
            // and the reason has visible text.
            if (dto.IsBlocked && dto.BlockedReason.HasVisibleCharacters())
            {
                details.Add(new TextRow
                {
                    Text = dto.BlockedReason,
                    TextColor = StyleManager.AppColor.CtaRed.ColorInfo,
                    TextSize = 13,
                    TextFontWeight = SystemFontWeight.Medium
                });
            }
            
            x.TextDetails = details.ToArray();

            // RightSideImage
            string imageName = dto.IsOnTeamCard ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
            // The checkbox accessory carries the row itself as its payload.
            x.RightAccessories = new ListItemAccessoryConfiguration[]
            {
                ListItemAccessoryConfiguration
                    .ImageAccessory("checkbox", new ImageReference(imageName, ImageReference.ReferenceType.EmbeddedResource))
                    .SetPayload(x)
            };

            // Layout
            x.TileConfiguration = new ListItemTileConfiguration(type)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = RuntimeID
                ,TitleFontSize = 14
                ,TitleFontWeight = MontserratFontWeight.SemiBold
                ,LeftSideImage = new ImageReference(dto.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy")
                ,LeftSideImageInspectionEnabled = true
                ,LeftSideImageInspectionTitle = dto.Person.FullName
                ,LeftSideImageShape = Shape2D.Circle
            };
            x.ShowChevron = false;
            x.ActivityIndicator.IsEnabled = true;
        });

        // Non-elite lists end with the unregistered-official marker rows, so the list passed on is
        // never empty there.
        if (!TeamCardVM.IsElite)
        {
            wrappedList.AddRange(GetNoneRegisteredOfficialListItems());
        }

        ShowOfficialSearchResult(wrappedList);
    }

    /// <summary>
    /// The Player role queries by match, pool and team, and the Official role by team card ID. Both
    /// pass the match's team card type.
    /// </summary>
    async Task<List<MatchTeamCardPersonDTO>> GetTeamCardOfficialsImpl(bool silent = false)
    {
        ServiceResult<(MatchTeamCardDTO, List<MatchTeamCardPlayerDTO>, List<MatchTeamCardPersonDTO>, List<MatchTeamCardWarningDTO>)?> result = null;
        switch (PersonRole)
        {
            case TeamCardRole.Player:
                result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(TeamCardVM.Match.MatchId, TeamCardVM.Match.PoolId, TeamCardVM.Team.TeamID.GetValueOrDefault(), true, TeamCardVM.Match?.MatchTeamCardType?.Id);
                break;
                
            case TeamCardRole.Official:
                result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(TeamCardVM.TeamCard.ID, true, TeamCardVM.Match?.MatchTeamCardType?.Id);
                break;
        }

        // A reply without a value gives a default tuple whose lists are null.
        var tuple = result.Single.GetValueOrDefault(); 
        // Warnings are copied to the team card and broadcast only when the card shows warnings,
        // even if the new list is null.
        if (TeamCardVM.TeamCard.ShowWarnings)
        {
            TeamCardVM.TeamCard.Warnings = tuple.Item4;
            RxMessageBus.SendMessage(TeamCardVM.TeamCard.Warnings, "TeamCardWarningsUpdated");
        }
        // A missing officials list leaves TeamCardOfficials at its previous value and sends no
        // change message.
        if (tuple.Item3 != null)
        {
            TeamCardOfficials = tuple.Item3;
                    
            RxMessageBus.SendMessage(TeamCardOfficials.Count, "TeamCardOfficialsChanged");

            IsBusy &= silent;
            return TeamCardOfficials;
        }

        IsBusy &= silent;
        return null;
    }

    /// <summary>
    /// Adds the official with their assignment when they are not on the card, otherwise deletes
    /// their team card record. A successful reply rebuilds the list. A rejected or unparsed reply
    /// restores IsOnTeamCard and gives error feedback.
    /// </summary>
    private async Task<DBReturnDTO> UpdateOfficialImpl(PersonTeamAssignmentDTO official, ListItemModel listItem)
    {
        var postData = new PostPayload();
        // Feedback is chosen up front: a warning for a removal, success for an add.
        var type = official.IsOnTeamCard ? HapticFeedbackTypes.Warning : HapticFeedbackTypes.Success;
        ServiceProxy<string> svcProxy;

        if (!official.IsOnTeamCard)
        {
            listItem?.ActivityIndicator.On("checkbox");
            svcProxy = new ServiceProxy<string>("InsertMatchTeamCardPerson");
            postData.AddItem("MatchTeamCard", TeamCardVM.TeamCard.ID);
            postData.AddItem("Person", official.Person.ID);
            postData.AddItem("Assignment", official.AssignmentId);
            postData.AddItem("User", LocalUser.UserID);
            postData.AddItem("HasMatchesSameDay", TeamCardVM.TeamCard.IsMatchTeamCardCanCopy);
        }
        else
        {
            // Removal needs the person's record in TeamCardOfficials, matched by person ID.
            // Without one, the method returns null before any spinner or post.
            var personTeamCardOfficial = TeamCardOfficials.SingleOrDefault(x => x.Person.ID == official.Person.ID);
            if (personTeamCardOfficial != null)
            {
                listItem?.ActivityIndicator.On("checkbox");
                svcProxy = new ServiceProxy<string>("DeleteMatchTeamCardPerson");
                postData.AddItem("Id", personTeamCardOfficial.Id);
                postData.AddItem("User", LocalUser.UserID);
                postData.AddItem("HasMatchesSameDay", TeamCardVM.TeamCard.IsMatchTeamCardCanCopy);
            }
            else
            {
                return null;
            }
        }

        // IsOnTeamCard is cleared before the post whether the call inserts or deletes; the list is
        // rebuilt from the service by PrepareOfficialData only on success, so on failure the row
        // gets its earlier value back.
        var wasOnTeamCard = official.IsOnTeamCard;
        official.IsOnTeamCard = false;
        ModifyingItems.Add(new Tuple<long, int>(official.Person.ID, official.AssignmentId));
        // The 500 ms pause comes after the pair is recorded in ModifyingItems and before the post.
        await Task.Delay(500);
        var r = await svcProxy.Post(postData);
        Console.WriteLine(r);
        var result = new DBReturnDTO(r);

        // An unparsed reply falls through to the error handling below.
        if (result.Parsed)
        {
            if (result.IsSuccess)
            {
                RequestHapticFeedback(type);
                // On success the whole officials list is reloaded without the modal spinner, then
                // the change is broadcast and the card status refreshed.
                await PrepareOfficialData.Execute(false);
                SendTeamCardPersonChangedMessage(official.Person.ID);
                await TeamCardVM.UpdateTeamCardStatus.Execute();
            }
            else
            {
                RequestHapticFeedback(HapticFeedbackTypes.Error);
                official.IsOnTeamCard = wasOnTeamCard;
                listItem?.ActivityIndicator.Off("checkbox");
                if (result.Message.HasVisibleCharacters())
                    RxInteraction.Command.ShowAlertDialog(result.Message, TXT.Get("info"), TXT.Get("ok"));
            }

            // The in-flight pair is dropped on both success and rejection.
            var modifyingItem = ModifyingItems.FirstOrDefault(x => (x.Item1 == official.Person.ID && x.Item2 == official.AssignmentId));
            if (modifyingItem != null) ModifyingItems.Remove(modifyingItem);

            return result;
        }

        RequestHapticFeedback(HapticFeedbackTypes.Error);
        official.IsOnTeamCard = wasOnTeamCard;
        var item = ModifyingItems.FirstOrDefault(x => (x.Item1 == official.Person.ID && x.Item2 == official.AssignmentId));
        if (item != null) ModifyingItems.Remove(item);
        // Failed responses turn the spinner off here; on a successful response the list is
        // rebuilt.
        listItem?.ActivityIndicator.Off("checkbox");
        return null;
    }
    
    /// <summary>
    /// Writes the unregistered-official flag to the team card. On success it updates the local flag
    /// and reloads officials; a rejection shows the service message.
    /// </summary>
    private async Task<DBReturnDTO> UpdateMatchTeamCardOfficialImpl(bool hasNoneRegisteredPerson, ListItemModel listItem)
    {
        DBReturnDTO result = null;
        await Task.Delay(500);
        
        result = await ServiceAPI.MatchTeamCard.UpdateMatchTeamCard(TeamCardVM.TeamCard.ID, hasNoneRegisteredPerson, LocalUser.UserID);
        if (result != null)
        {
            if (result.IsSuccess)
            {
                RequestHapticFeedback(hasNoneRegisteredPerson ? HapticFeedbackTypes.Success : HapticFeedbackTypes.Warning);
                TeamCardHasNoneRegisteredOfficial = hasNoneRegisteredPerson;
                // Execute() passes false, so the reload runs without the modal spinner. The flag
                // is set first because PrepareOfficialDataImpl branches on it.
                await PrepareOfficialData.Execute();
            }
            else
            {
                RequestHapticFeedback(HapticFeedbackTypes.Error);
                RxInteraction.Command.ShowAlertDialog(result.Message, TXT.Info, TXT.Ok);
            }
        }
        else
        {
            // A null reply is returned as a new empty DBReturnDTO and gives no feedback.
            result = new DBReturnDTO();
        }
        return result;
    }

    /// <summary>
    /// Maps the section keys "A" and "B" to their headings. Any other key gets an empty title.
    /// </summary>
    private class ABListWrappingDataSource : ListItemModelFactory.WrappingDataSource<string>
    {
        public override string GetSectionTitle(object obj)
        {
            return ((string)obj) switch
            {
                "A" => "A-liste",
                "B" => "B-liste",
                _ => "",
            };
        }
    }

    /// <summary>
    /// Shows the coop clubs in a picker. Choosing one selects it, clears the team and department,
    /// refreshes the parent's coop clubs, and then loads that club's teams and departments for the
    /// match row.
    /// </summary>
    private void PickCoopClub()
    {
        var items = new List<PickerSheetListItemModel>();
        var ccs = _coopClubs;
        ccs.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = async (selected) =>
                {
                    var item = (PickerSheetListItemModel)selected;
                    var dto = (ClubDTO)item.Payload;
                   
                    SelectedCoopClub = dto;
                    SelectedTeam  = null;
                    SelectedDepartment = null;

                    // The club info is requested after the parent refresh has finished, using the
                    // newly selected club's GUID.
                    await TeamCardVM.GetCoopClubs.Execute();
                    var clubInfo = await ServiceAPI.MatchTeamCard.GetMatchTeamCardClubInfo(SelectedCoopClub.ClubGUID, TeamCardVM.Match.RowId);
                    if (clubInfo.Parsed)
                    {
                        var info = clubInfo.Single;
                        _teams = info.Team;
                        _departments = info.Department;
                    }
                }
            });
        });
        // The preselected index is the current club's position, or -1 when none matches.
        RequestPickerSheet(TXT.Get("pick", "coop_club"), items.ToArray(), 
            Array.FindIndex(ccs.ToArray(), x => x.ID == _selectedCoopClub?.ID));
    }
    
    /// <summary>
    /// Both wheels offer the years from the current year down to 1900, which is the current year
    /// minus 1899 entries.
    /// </summary>
    private void PickYearRange()
    {
        var list = new List<int>();
        for (int i = DateTime.Now.Year; i >= 1900; i--)
        {
            list.Add(i);
        }
        // A stored 0 is passed to the picker as Int32.MinValue.
        RequestNumericRangePickerSheet("Årgang fra", "Årgang til", list.ToArray(), list.ToArray(), _selectedYearFrom.ValueIfZero(Int32.MinValue), _selectedYearTo.ValueIfZero(Int32.MinValue), TXT.Ok, true);
        OnNumericRangePickerSheetValueChanged = (values) => 
        {
            System.SSLogger.Log($"Start: {values.Item1}  End: {values.Item2}");
            // Clamp turns negative picker values into 0, the unset value that
            // UpdateYearFromToControl checks for.
            SelectedYearFrom = values.Item1.Clamp(0, Int32.MaxValue);
            SelectedYearTo = values.Item2.Clamp(0, Int32.MaxValue);
            UpdateYearFromToControl();
        };
    }

    /// <summary>
    /// Sets the year dropdown text from the bounds: both set gives "Fra X til Y", only one gives
    /// "Fra X" or "Til Y", and neither gives TXT.NotChosen.
    /// </summary>
    private void UpdateYearFromToControl()
    {
        var control = _searchFormConfiguration.GetDropdownButtonConfiguration("yearRange");
        if (control != null)
        {
            string text = TXT.NotChosen;
            if (_selectedYearFrom > 0 && _selectedYearTo > 0)
            {
                text = $"Fra {_selectedYearFrom} til {_selectedYearTo}";
            }
            else if (_selectedYearFrom > 0)
            {
                text = $"Fra {_selectedYearFrom}";
            }
            else if (_selectedYearTo > 0)
            {
                text = $"Til {_selectedYearTo}";
            }

            control.Info.Text = text;
            control.Info.OnUpdated?.Invoke(control.Info);
        }
    }
    
    /// <summary>
    /// Shows the current _teams in a picker. Choosing one only sets SelectedTeam, and the search
    /// runs later on apply.
    /// </summary>
    private void PickTeam()
    {
        var items = new List<PickerSheetListItemModel>();
        var teams = _teams;
        teams.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (selected) =>
                {
                    var item = (PickerSheetListItemModel)selected;
                    SelectedTeam = (MatchTeamCardDTO.KOClub)item.Payload;
                }
            });
        });
        // FindIndex gives -1 when no team is chosen, and clamping makes the picker start at the
        // first team.
        RequestPickerSheet(TXT.Get("pick", "team"), items.ToArray(), 
            Array.FindIndex(teams.ToArray(), x => x.ID == _selectedTeam?.ID).Clamp(0, int.MaxValue));
    }
    
    /// <summary>
    /// Same as PickTeam for departments, including the clamp to index 0 when nothing is chosen.
    /// </summary>
    private void PickDepartment()
    {
        var items = new List<PickerSheetListItemModel>();
        var players = _departments;
        players.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (selected) =>
                {
                    var item = (PickerSheetListItemModel)selected;
                    SelectedDepartment = (MatchTeamCardDTO.KOClub)item.Payload;
                }
            });
        });
        RequestPickerSheet(TXT.Get("pick", "department"), items.ToArray(), 
            Array.FindIndex(players.ToArray(), x => x.ID == _selectedDepartment?.ID).Clamp(0, int.MaxValue));
    }

    /// <summary>
    /// Fills a player row with the name, the birth date, an optional red note, a 30-point checkbox
    /// or lock accessory, and the profile image.
    /// </summary>
    void PopulatePersonTeamCardListItem(ListItemModel listItem, PersonTeamCardDTO dto, TileIdentifier tileIdentifier)
    {
        listItem.Title = dto.Person.FullName;

        var details = new List<TextRow>()
        {
            new()
            {
                // The birth date is shown as a two-digit month, a dash and a four-digit year.
                Text = dto.Person.BirthDate.ToString(@"MM-yyyy"),
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                TextSize = 14,
                TextFontWeight = SystemFontWeight.Light
            }
        };
        var hasDetail = false;
        string text = null;
        // A blocked reason takes precedence over quarantine text, so at most one red note is
        // shown.
        if (dto.IsBlocked && dto.BlockedReason.HasVisibleCharacters())
        {
            hasDetail = true;
            text = dto.BlockedReason;
        }
        else if (dto.HasQuarantine && !dto.QuarantineText.IsNullEmptyOrWhiteSpace())
        {
            hasDetail = true;
            text = dto.QuarantineText;
        }

        if (hasDetail)
        {
            details.Add(new TextRow
            {
                Text = text,
                TextColor = StyleManager.AppColor.CtaRed.ColorInfo,
                TextSize = 13,
                TextFontWeight = SystemFontWeight.Medium
            });
        }

        listItem.TextDetails = details.ToArray();
        ImageReference img = new ImageReference();
        // Being on the card wins over being blocked, so a blocked player already on the card shows
        // a checked box rather than the lock.
        if (dto.IsOnTeamCard)
        {
            img = new ImageReference(StyleManager.ImageResource.CheckboxChecked, ImageReference.ReferenceType.EmbeddedResource);
        }
        else if (dto.IsBlocked) // unavailable/blocked
        {
            img = new ImageReference("Lock_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo);
        }
        else
        {
            img = new ImageReference(StyleManager.ImageResource.CheckboxUnchecked, ImageReference.ReferenceType.EmbeddedResource);
        }

        listItem.RightAccessories = new ListItemAccessoryConfiguration[]
        {
            ListItemAccessoryConfiguration
                .ImageAccessory("checkbox", img, 30)
                .SetPayload(listItem)
        };

        listItem.TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
        {
            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            UnderlyingViewModelProviderId = RuntimeID
            ,TitleFontSize = 14
            ,TitleFontWeight = MontserratFontWeight.SemiBold
            ,LeftSideImage = new ImageReference(dto.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy")
            ,LeftSideImageInspectionEnabled = true
            ,LeftSideImageInspectionTitle = dto.Person.FullName
        };
        listItem.ShowChevron = false;
    }
}
