/*
 * Lets the user choose players or officials for one match team card and saves each choice to the
 * remote service. The parent TeamCardViewModel is looked up through ViewModelProvider on every
 * access, and its flags (IsABList, IsElite) decide which search form, list layout and service
 * calls are used. A search or list load wraps DTOs into ListItemModel rows and shows them in
 * FlatListItems or SectionedListItems. A row tap adds or removes that person, then refreshes the
 * parent card and broadcasts a message. Filter fields, the search duty type and the
 * none-registered-official flag hold state between these steps. InitSearchForm has to run before
 * the flat-list result methods, because those read the form from FlatListItems[0].
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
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
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TeamCardSelectPersonsViewModel_Android : ViewModelBase
    {
        /// <summary>
        /// The title and description constants label the synthetic official row built in
        /// GetNoneRegisteredOfficialListItems, and the message constant is the info box shown under
        /// that row while the flag is set.
        /// </summary>
        public const string TeamCardHasNoneRegisteredPersonDescription = "Er din official ikke registreret i klubben, vælg denne";

        public const string TeamCardHasNoneRegisteredPersonTitle = "Ikke registreret official";

        public const string TeamCardHasNoneRegisteredPersonMessage =
            "Der kan ikke vælges navngiven official, så længe der er markering i \"Ikke registreret official\"";

        public const string TeamCardNoSearchResultMessage = "Søgningen gav intet resultat";

        /// <summary>
        /// Text for the no-data row. It is set only when a search button is pressed, so a reset
        /// before any search shows that row with a null text.
        /// </summary>
        private string _noDataDescriptionText;

        private List<ClubDTO> _coopClubs;

        private List<MatchTeamCardDTO.KOClub> _teams;

        private List<MatchTeamCardDTO.KOClub> _departments;

        /// <summary>
        /// Filled by the name text inputs on every edit and cleared to null on reset. It is passed
        /// unchanged to both the player search and the official search.
        /// </summary>
        private string _nameSearchText;

        /// <summary>
        /// Key used by TeamCardVM to fetch the parent view model. The parent must already be
        /// registered under this id, because the constructor reads TeamCardVM straight away.
        /// </summary>
        private string _teamCardViewModelId;

        /// <summary>
        /// Set at the start of every player load. Once true, each later resume reloads the player
        /// list even when IsDirty is false.
        /// </summary>
        private bool _didSearch;

        private ClubDTO _selectedCoopClub;

        private MatchTeamCardDTO.KOClub _selectedDepartment;

        private MatchTeamCardDTO.KOClub _selectedTeam;

        /// <summary>
        /// Birth-year filter bounds, where zero means not chosen. UpdateYearFromToControl and the
        /// picker treat only positive values as a selection.
        /// </summary>
        private int _selectedYearFrom;

        private int _selectedYearTo;

        private TeamCardEditPlayerAttributesViewInteraction _editPlayerAttributesInteraction;

        /// <summary>
        /// Last official list that parsed successfully. An unparsed reply in
        /// GetAvailableOfficialsImpl keeps the previous list and re-wraps it.
        /// </summary>
        private List<PersonTeamAssignmentDTO> _availableOfficials;

        /// <summary>
        /// People already on the card as officials. UpdateOfficialImpl looks up the card entry to
        /// delete here by person ID.
        /// </summary>
        private List<MatchTeamCardPersonDTO> _teamCardOfficials;

        private bool _teamCardHasNoneRegisteredOfficial;

        /// <summary>
        /// The official search-form row, captured from FlatListItems[0] the first time
        /// ShowOfficialSearchResult runs. Later rebuilds reuse it, so it must be the form row at
        /// that moment.
        /// </summary>
        private ListItemModel _searchFormListItemModel;

        /// <summary>
        /// Section data source for A/B list grouping. It turns the group key into a section header.
        /// </summary>
        class ABListWrappingDataSource : ListItemModelFactory.WrappingDataSource<string>
        {
            public override string GetSectionTitle(object obj)
            {
                // Keys "A" and "B" get their own header text. Any other key gets an empty title,
                // and a non-string key throws on the cast.
                return (string)obj switch
                {
                    "A" => "A-liste",
                    "B" => "B-liste",
                    _ => "",
                };
            }
        }

        public TeamCardRole PersonRole { get; set; }

        public TeamCardTypes TeamCardType { get; set; }

        /// <summary>
        /// Starts at 1. The official search button sets it to 2 and the reset sets it back to 1,
        /// both through the field, so no change notification is raised. The value goes to the
        /// official search service and decides the info box in ShowOfficialSearchResult.
        /// </summary>
        private int _searchOfficialDutyType = 1;

        public TeamCardViewModel TeamCardVM
        {
            get
            {
                // Resolved on every read, not cached. If the parent is no longer in the provider,
                // or is registered under another type, this cast throws or yields null.
                return (TeamCardViewModel)ViewModelProvider.Instance.Get(_teamCardViewModelId);
            }
        }

        public ClubDTO SelectedCoopClub
        {
            get
            {
                return _selectedCoopClub;
            }
            set
            {
                // The three dropdown-backed setters share one rule. When SearchFormConfiguration
                // or the named dropdown is missing, the setter returns before storing the value,
                // so the field keeps its old selection. Otherwise the dropdown label shows the
                // name, or TXT.NotChosen for null.
                var dropdown = SearchFormConfiguration?.GetDropdownButtonConfiguration("coopClubs");
                if (dropdown == null)
                {
                    return;
                }

                dropdown.With(x =>
                {
                    x.Info.Text = value?.Name ?? TXT.NotChosen;
                    x.Info.OnUpdated?.Invoke(x.Info);
                });

                // The label is updated before the backing field, so observers of the change
                // notification see a form that already shows the new selection.
                this.RaiseAndSetIfChanged(ref _selectedCoopClub, value);
            }
        }

        public MatchTeamCardDTO.KOClub SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                var dropdown = SearchFormConfiguration?.GetDropdownButtonConfiguration("department");
                if (dropdown == null)
                {
                    return;
                }

                dropdown.With(x =>
                    {
                        x.Info.Text = value?.Name ?? TXT.NotChosen;
                        x.Info.OnUpdated?.Invoke(x.Info);
                    });

                this.RaiseAndSetIfChanged(ref _selectedDepartment, value);
            }
        }

        public MatchTeamCardDTO.KOClub SelectedTeam
        {
            get
            {
                return _selectedTeam;
            }
            set
            {
                var dropdown = SearchFormConfiguration?.GetDropdownButtonConfiguration("team");
                if (dropdown == null)
                {
                    return;
                }

                dropdown.With(x =>
                    {
                        x.Info.Text = value?.Name ?? TXT.NotChosen;
                        x.Info.OnUpdated?.Invoke(x.Info);
                    });

                this.RaiseAndSetIfChanged(ref _selectedTeam, value);
            }
        }

        public int SelectedYearFrom
        {
            get
            {
                return _selectedYearFrom;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedYearFrom, value);
            }
        }

        public int SelectedYearTo
        {
            get
            {
                return _selectedYearTo;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _selectedYearTo, value);
            }
        }

        public List<PersonTeamAssignmentDTO> AvailableOfficials
        {
            get
            {
                return _availableOfficials;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _availableOfficials, value);
            }
        }

        public List<MatchTeamCardPersonDTO> TeamCardOfficials
        {
            get
            {
                return _teamCardOfficials;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _teamCardOfficials, value);
            }
        }

        public bool TeamCardHasNoneRegisteredOfficial
        {
            get
            {
                return _teamCardHasNoneRegisteredOfficial;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _teamCardHasNoneRegisteredOfficial, value);
            }
        }

        public int SearchOfficialDutyType
        {
            get
            {
                return _searchOfficialDutyType;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _searchOfficialDutyType, value);
            }
        }

        /// <summary>
        /// List of (person ID, assignment ID) pairs for official updates in progress.
        /// UpdateOfficialImpl adds a pair before posting and removes the matching pair once a reply
        /// arrives.
        /// </summary>
        public List<Tuple<long, int>> ModifyingItems
        {
            get
            {
                return _modifyingItems;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref _modifyingItems, value);
            }
        }

        public ReactiveCommand<bool, List<PersonTeamCardDTO>> GetPersonTeamCard { get; private set; }

        public ReactiveCommand<bool, Unit> PrepareOfficialData { get; private set; }

        public ReactiveCommand<Unit, List<PersonTeamAssignmentDTO>> GetAvailableOfficials { get; private set; }

        public ReactiveCommand<PersonTeamAssignmentDTO, AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO> UpdateOfficial { get; private set; }

        public ReactiveCommand<Unit, List<MatchTeamCardPersonDTO>> GetTeamCardOfficials { get; private set; }

        public ReactiveCommand<bool, List<PersonTeamAssignmentDTO>> GetSearchPersonTeamAssignment { get; private set; }

        /// <summary>
        /// Starts empty rather than null, because UpdateOfficialImpl calls Add on it without a null
        /// check.
        /// </summary>
        private List<Tuple<long, int>> _modifyingItems = new List<Tuple<long, int>>();

        public TeamCardSelectPersonsViewModel_Android(TeamCardRole teamCardRole, string teamCardViewModelId)
        {
            // Every command wraps one of the private Impl methods. The bool parameter is the
            // displayModalSpinner flag. An Execute() call with no argument passes the default,
            // false.
            GetPersonTeamCard = ReactiveCommand.CreateFromTask((bool x) =>
            {
                return GetPersonTeamCardImpl(x);
            });

            PrepareOfficialData = ReactiveCommand.CreateFromTask((bool x) =>
            {
                return PrepareOfficialDataImpl(x);
            });

            GetAvailableOfficials = ReactiveCommand.CreateFromTask((CancellationToken _) =>
            {
                return GetAvailableOfficialsImpl();
            });

            // Called as a command, UpdateOfficial has no tapped row, so it passes null as the list
            // item.
            UpdateOfficial = ReactiveCommand.CreateFromTask((PersonTeamAssignmentDTO x) =>
            {
                return UpdateOfficialImpl(x, null);
            });

            GetTeamCardOfficials = ReactiveCommand.CreateFromTask((CancellationToken _) =>
            {
                return GetTeamCardOfficialsImpl();
            });

            GetSearchPersonTeamAssignment = ReactiveCommand.CreateFromTask((bool x) =>
            {
                return GetSearchPersonTeamAssignmentImpl(x);
            });

            _teamCardViewModelId = teamCardViewModelId;

            PersonRole = teamCardRole;

            // Copied once here. Most later branches read TeamCardVM.IsElite directly instead.
            TeamCardType = TeamCardVM.IsElite ? TeamCardTypes.Elite : TeamCardTypes.Normal;

            // When cooperating clubs exist, the first one is preselected. The setter only keeps it
            // if the search form already has a "coopClubs" dropdown.
            _coopClubs = TeamCardVM.CoopClubs;
            if (_coopClubs.NotNullAndAny())
            {
                SelectedCoopClub = _coopClubs[0];
            }

            _teams = TeamCardVM.KOClubInfo?.Team;
            _departments = TeamCardVM.KOClubInfo?.Department;

            // Registers this instance under its RuntimeID. Tile configurations built below carry
            // the same id as UnderlyingViewModelProviderId. OnAssociatedViewResume registers it
            // again on every resume.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // Both listeners receive (sender RuntimeID, person ID) tuples. A removal sent by
            // another view model marks this one dirty, so the next resume reloads. A message whose
            // first item equals this RuntimeID is ignored.
            valueObservables.Add(MessageBus.Current.Listen<(string, long)>("TeamCardPlayerPersonRemoved")
            .Subscribe(x =>
            {
                if (x.Item1 != RuntimeID)
                {
                    IsDirty = true;
                }
            }));

            valueObservables.Add(MessageBus.Current.Listen<(string, long)>("TeamCardOfficialPersonRemoved")
            .Subscribe(x =>
            {
                if (x.Item1 != RuntimeID)
                {
                    IsDirty = true;
                }
            }));
        }

        public override async void OnAssociatedViewResume(bool firstResume)
        {
            // The instance is re-registered on every resume, in case another instance took its key
            // while this view was away.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            if (firstResume)
            {
                // First resume: a player A/B list loads straight away with no search form. A flat
                // player list builds its form after a 1000 ms delay and waits for the user to
                // search. Officials copy the card's none-registered flag, build the form only for
                // non-elite cards, then load with the modal spinner.
                switch (PersonRole)
                {
                    case TeamCardRole.Player:
                        if (TeamCardVM.IsABList)
                        {
                            GetPersonTeamCard.Execute().Subscribe();
                            break;
                        }
                        // The method is async void, so the delay also holds back
                        // base.OnAssociatedViewResume until the form has been built.
                        await Task.Delay(1000);

                        InitSearchForm();
                        break;
                    case TeamCardRole.Official:
                        // The flag has to be copied before PrepareOfficialData runs, because that
                        // method decides from it whether to search or to show only the
                        // none-registered row.
                        TeamCardHasNoneRegisteredOfficial = TeamCardVM.TeamCard.HasNoneRegisteredPerson;

                        if (!TeamCardVM.IsElite)
                        {
                            InitSearchForm();
                        }

                        PrepareOfficialData.Execute(true).Subscribe();
                        break;
                }
            }
            else
            {
                // Later resumes reload only when another view removed a person (IsDirty) or a
                // player load has already run. The Execute() calls here pass false, so no modal
                // spinner is shown.
                if (IsDirty || _didSearch)
                {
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
            }

            base.OnAssociatedViewResume(firstResume);
        }

        /// <summary>
        /// Taps on a row whose activity indicator is on are ignored, so a save in progress cannot
        /// be started twice. The sectioned check runs first and the flat check second. When both
        /// lists have items, listItemModel ends up as the flat row.
        /// </summary>
        public override async void OnAssociatedListIndexPathSelected(IndexPath indexPath)
        {
            ListItemModel listItemModel = null;

            if (SectionedListItems.NotNullAndAny())
            {
                if (IsActivityIndicatorOnAt(indexPath, out listItemModel))
                {
                    return;
                }
            }

            if (FlatListItems.NotNullAndAny())
            {
                if (IsActivityIndicatorOnAt(indexPath.Row, out listItemModel))
                {
                    return;
                }
            }

            switch (PersonRole)
            {
                case TeamCardRole.Player:
                    // A/B lists are sectioned, so the payload is read by full IndexPath. Flat
                    // lists are read by row. A row with no PersonTeamCardDTO payload, such as the
                    // search form, does nothing.
                    if ((TeamCardVM.IsABList ? ListItemPayloadAt<PersonTeamCardDTO>(indexPath) : ListItemPayloadAt<PersonTeamCardDTO>(indexPath.Row)) != null)
                    {
                        TogglePlayerIsOnTeamCard(indexPath);
                    }
                    break;
                case TeamCardRole.Official:
                    var o = ListItemPayloadAt<PersonTeamAssignmentDTO>(indexPath.Row);
                    if (o != null)
                    {
                        // AssignmentId -100 marks the synthetic row from
                        // GetNoneRegisteredOfficialListItems. A tap on it asks the server to flip
                        // the none-registered flag rather than to add a person.
                        if (o.AssignmentId == -100)
                        {
                            await UpdateMatchTeamCardOfficialImpl(!_teamCardHasNoneRegisteredOfficial, listItemModel);
                        }
                        else
                        {
                            await UpdateOfficialImpl(o, listItemModel);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Loads the official rows, then always reloads the officials already on the card. That
        /// second step keeps TeamCardOfficials current for delete lookups in UpdateOfficialImpl.
        /// </summary>
        private async Task<Unit> PrepareOfficialDataImpl(bool displayModalSpinner)
        {
            if (TeamCardVM.IsElite)
            {
                // Elite cards show the team's fixed assignment list. displayModalSpinner is
                // inverted here into the silent flag: true means not silent.
                await GetAvailableOfficialsImpl(!displayModalSpinner);
            }
            else
            {
                if (!TeamCardHasNoneRegisteredOfficial)
                {
                    await GetSearchPersonTeamAssignmentImpl(displayModalSpinner);
                }
                else
                {
                    // While the card is marked as having a non-registered official, no search runs
                    // and the list shows only that row and its info box.
                    ShowOfficialSearchResult(GetNoneRegisteredOfficialListItems());
                }
            }
            // GetTeamCardOfficialsImpl runs with silent false, so it ends any spinner turned on
            // earlier in this method.
            await GetTeamCardOfficialsImpl();
            return Unit.Default;
        }

        /// <summary>
        /// Rejects with error feedback when the tapped row is missing or the player is blocked and
        /// not yet on the card. Otherwise it starts the spinner and hands over to
        /// BeginSaveTeamCardPlayer.
        /// </summary>
        private void TogglePlayerIsOnTeamCard(IndexPath indexPath)
        {
            ListItemModel listItemModel =
                  TeamCardVM.IsABList ? SectionedListItems.FromIndexPath(indexPath) : FlatListItems.FromIndexPath(indexPath);

            if (listItemModel != null)
            {
                var personTeamCard = (PersonTeamCardDTO)listItemModel.Payload;
                // A blocked player who is already on the card passes this check, so that player
                // can still be removed.
                if (personTeamCard.IsBlocked == true && personTeamCard.IsOnTeamCard == false)
                {
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                    return;
                }

                listItemModel.ActivityIndicator.On("checkbox");

                // The row DTO's current state is copied onto the person. BeginSaveTeamCardPlayer
                // then reads person.IsOnTeamCard to choose between add (false) and remove (true).
                personTeamCard.Person.IsOnTeamCard = personTeamCard.IsOnTeamCard;
                personTeamCard.Person.IsBlocked = personTeamCard.IsBlocked;
                personTeamCard.Person.BlockedReason = personTeamCard.BlockedReason;

                // The checkbox is set from the state before the save. The add paths below update
                // it again once the server has answered.
                listItemModel.GetRightAccessory("checkbox")?.With(x => x.Image.Reference = personTeamCard.IsOnTeamCard ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked);

                BeginSaveTeamCardPlayer(personTeamCard.Person, personTeamCard, listItemModel);
            }
            else
            {
                RequestHapticFeedback(HapticFeedbackTypes.Error);
            }
        }

        /// <summary>
        /// The sender's RuntimeID goes with the person ID, so listeners can skip messages they sent
        /// themselves, as the removal listeners above do.
        /// </summary>
        private void SendTeamCardPersonChangedMessage(long personId)
        {
            (string, long) x = (RuntimeID, personId);
            MessageBus.Current.SendMessage(x, "TeamCardPersonChanged");
        }

        private void InitSearchForm()
        {
            // Official forms start expanded with a header, and player forms start collapsed
            // without one. The form row then becomes the first and only item, in a new sectioned
            // list for A/B players or in the flat list otherwise.
            SearchFormConfiguration = new SearchFormListItemTileConfiguration(TileIdentifier.SearchFormListItem)
            {
                UnderlyingViewModelProviderId = RuntimeID,
                Collapsible = true,
                ExpandableState = PersonRole == TeamCardRole.Official ? ExpandableState.Expanded : ExpandableState.Collapsed,
                ExtraPadding = true,
                HeaderText = PersonRole == TeamCardRole.Official ? "Søg" : ""
            };

            switch (PersonRole)
            {
                case TeamCardRole.Player:
                    InitPlayerSearchForm();
                    break;
                case TeamCardRole.Official:
                    // For elite official cards the form is created without controls and is not put
                    // into any list.
                    if (!TeamCardVM.IsElite)
                    {
                        InitOfficialSearchForm();
                    }
                    break;
            }

            var searchItemModel = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.SearchFormListItem.ToString(),
                TileConfiguration = SearchFormConfiguration,
                ShowVisualClickEffect = false
            };

            switch (PersonRole)
            {
                case TeamCardRole.Player:
                    if (TeamCardVM.IsABList)
                    {
                        SectionedListItems = searchItemModel.ToNewSectionedList();
                    }
                    else
                    {
                        FlatListItems = new() { searchItemModel };
                    }
                    break;
                case TeamCardRole.Official:
                    if (!TeamCardVM.IsElite)
                    {
                        FlatListItems = new() { searchItemModel };
                    }
                    break;
            }
        }

        private void InitPlayerSearchForm()
        {
            SSLogger.Log("SearchFormListItem ## InitPlayerSearchForm");

            var controlsList = new List<IControlConfiguration>();

            // The cooperating-club dropdown is added only for coop teams that have clubs. Without
            // it, the SelectedCoopClub setter drops every assignment and the player search falls
            // back to the team's own club.
            if (TeamCardVM.Team.IsCoop && _coopClubs.NotNullAndAny())
            {
                controlsList.Add(CreateDropdownButtonConfiguration("coopClubs", TXT.Get("coop_clubs"), TXT.NotChosen,
                                 () => { PickCoopClub(); }));
            }

            // The text input writes _nameSearchText on every change. Only the "Anvend" button
            // sends a search, and it uses the modal spinner.
            controlsList.AddMany(new TextInputConfiguration("name", "Navn", (text) =>
                                      {
                                          _nameSearchText = text;
                                      })
            {
                EditMode = TextInputConfiguration.EditModes.Inline,
                TextCapitalization = TextCapitalization.Words
            },
                CreateDropdownButtonConfiguration("yearRange", "Årgang fra og til", TXT.NotChosen, () => { PickYearRange(); }),
                CreateDropdownButtonConfiguration("team", "Hold", TXT.NotChosen, () => { PickTeam(); }),
                CreateDropdownButtonConfiguration("department", "Afdeling", TXT.NotChosen, () => { PickDepartment(); }),
                CreateButtonGroup(() =>
                {
                    // Reset
                    ResetPlayerSearchForm();
                }, () =>
                {
                    // Search
                    _noDataDescriptionText = "Ingen spillere at vise med de valgte søgekriterier";

                    GetPersonTeamCard.Execute(true).Subscribe();
                }, "Nulstil", "Anvend"));

            SearchFormConfiguration.Controls = controlsList.ToArray();
        }

        /// <summary>
        /// Clears the player filters and shows an empty result. That collapses the form and adds
        /// the no-data row.
        /// </summary>
        private void ResetPlayerSearchForm()
        {
            SearchFormConfiguration.GetControlConfiguration<TextInputConfiguration>("name").SetTextAction?.Invoke("");
            _nameSearchText = null;

            // The first cooperating club is restored only when _coopClubs passes NotNullAndCount1.
            // Otherwise the selection is cleared, which points the next search at the team's own
            // club.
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

            // Zero means no year bound. UpdateYearFromToControl must be called explicitly, because
            // these setters do not refresh the dropdown label.
            SelectedYearFrom = 0;
            SelectedYearTo = 0;
            UpdateYearFromToControl();

            ShowPlayerSearchResult(new List<ListItemModel>());
        }

        /// <summary>
        /// Official search form: one name field and a reset/search pair. Both buttons wait 250 ms
        /// and then reload through PrepareOfficialData with the spinner.
        /// </summary>
        private void InitOfficialSearchForm()
        {
            var controlsList = new List<IControlConfiguration>();

            controlsList.AddMany(new TextInputConfiguration("name", "Navn", (text) =>
                                      {
                                          _nameSearchText = text;
                                      })
            {
                EditMode = TextInputConfiguration.EditModes.Inline,
                TextCapitalization = TextCapitalization.Words
            },
                CreateButtonGroup(() =>
                {
                    // Reset
                    ResetOfficialSearchForm();
                }, async () =>
                {
                    // Search
                    _noDataDescriptionText = "Ingen officials at vise med de valgte søgekriterier";

                    // Duty type 2 goes to the service and also makes ShowOfficialSearchResult add
                    // the info box above the hits.
                    _searchOfficialDutyType = 2;

                    await Task.Delay(250);

                    await PrepareOfficialData.Execute(true);
                },
                "Nulstil", "Anvend"));

            SearchFormConfiguration.Controls = controlsList.ToArray();
        }

        /// <summary>
        /// The reset clears the name and sets duty type 1 before reloading, so the next list comes
        /// from the duty-1 query with no name filter.
        /// </summary>
        private async void ResetOfficialSearchForm()
        {
            SearchFormConfiguration.GetControlConfiguration<TextInputConfiguration>("name").SetTextAction?.Invoke("");
            _nameSearchText = null;
            _searchOfficialDutyType = 1;

            await Task.Delay(250);

            await PrepareOfficialData.Execute(true);
        }

        /// <summary>
        /// Flat player list: row 0 must be the search form from InitSearchForm. The form expands
        /// when there are results and collapses otherwise, and a no-data row replaces an empty
        /// result.
        /// </summary>
        private void ShowPlayerSearchResult(List<ListItemModel> resultItems)
        {
            var hasResult = resultItems.NotNullAndAny();

            ((SearchFormListItemTileConfiguration)FlatListItems[0].TileConfiguration).ExpandableState = hasResult ? ExpandableState.Expanded : ExpandableState.Collapsed;

            List<ListItemModel> list = new() { FlatListItems[0] };
            if (hasResult)
            {
                list.AddRange(resultItems);
            }
            else
            {
                list.Add(ListItemModelFactory.NoDataDescription.Item(_noDataDescriptionText));
            }

            FlatListItems = list;
        }

        /// <summary>
        /// Sectioned A/B list: the sections are replaced completely and no form row is kept. An
        /// empty result becomes a single section holding the no-data item.
        /// </summary>
        private void ShowPlayerSearchResult(List<List<ListItemModel>> resultItems)
        {
            List<List<ListItemModel>> list = new();
            if (resultItems.NotNullAndAny())
            {
                list.AddRange(resultItems);
            }
            else
            {
                list.Add(ListItemModelFactory.NoDataDescription.List(_noDataDescriptionText));
            }

            SectionedListItems = list;
        }

        /// <summary>
        /// Elite cards show only the result rows, or a no-data row. Non-elite cards put the cached
        /// form row first, but only while the none-registered flag is off. With the flag on, the
        /// list is just the none-registered rows.
        /// </summary>
        private void ShowOfficialSearchResult(List<ListItemModel> resultItems)
        {
            List<ListItemModel> list;
            if (TeamCardVM.IsElite)
            {
                list = new();
                if (resultItems.NotNullAndAny())
                {
                    list.AddRange(resultItems);
                }
                else
                {
                    list.Add(ListItemModelFactory.NoDataDescription.Item(_noDataDescriptionText));
                }

                FlatListItems = list;
                return;
            }

            if (_searchFormListItemModel == null)
            {
                _searchFormListItemModel = FlatListItems[0];
            }

            list = new List<ListItemModel>();
            var hasResult = resultItems.NotNullAndAny();
            if (!_teamCardHasNoneRegisteredOfficial)
            {
                ((SearchFormListItemTileConfiguration)_searchFormListItemModel.TileConfiguration).ExpandableState = hasResult && !_teamCardHasNoneRegisteredOfficial ? ExpandableState.Expanded : ExpandableState.Collapsed;

                list.Add(_searchFormListItemModel);
                // The info box is added only when there are hits and the last search used duty
                // type 2, which the search button sets.
                if (hasResult && _searchOfficialDutyType == 2)
                {
                    list.Add(new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = "Der vises ikke en rolle for den person, du tilføjer fra søgningen her. Hvis du vil have at personen skal have en rolle på holdkortet, skal klubben tilføje vedkommende som holdkontakt på turneringsholdet.",
                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    });
                }
            }

            // When the flag is on, resultItems is the non-empty none-registered list, so the
            // no-data row does not appear there.
            if (hasResult)
            {
                list.AddRange(resultItems);
            }
            else
            {
                list.Add(ListItemModelFactory.NoDataDescription.Item(_noDataDescriptionText));
            }

            FlatListItems = list;
        }

        /// <summary>
        /// Builds the synthetic none-registered row, whose payload has AssignmentId -100 so a tap
        /// on it is recognised. The checkbox mirrors the current flag, and an info box follows
        /// while the flag is set.
        /// </summary>
        private List<ListItemModel> GetNoneRegisteredOfficialListItems()
        {
            var list = new List<ListItemModel>();

            var tileIdentifier = TileIdentifier.ListItem;

            var listItemMode = new ListItemModel()
            {
                CellIdentifier = tileIdentifier.ToString(),
                Title = TeamCardHasNoneRegisteredPersonTitle,
                Subtitle = TeamCardHasNoneRegisteredPersonDescription,
                Payload = new PersonTeamAssignmentDTO() { AssignmentId = -100 },
            };
            var imageRef = _teamCardHasNoneRegisteredOfficial ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
            // The accessory's payload is the row itself, as it is for the person rows built in
            // WrapAvailableOfficials and listItem.
            listItemMode.RightAccessories = new ListItemAccessoryConfiguration[] { ListItemAccessoryConfiguration.ImageAccessory("checkbox",
                    new AlreTor.BLL.Media.ImageReference(imageRef, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource)).SetPayload(listItemMode) };

            listItemMode.TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = RuntimeID,
                TitleFontSize = 14,
                TitleFontWeight = MontserratFontWeight.SemiBold,
                LeftSideImage = new AlreTor.BLL.Media.ImageReference("Coach_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.CtaRed.ColorInfo)
            };

            listItemMode.ShowChevron = false;
            list.Add(listItemMode);

            if (_teamCardHasNoneRegisteredOfficial)
            {
                list.Add(new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    Payload = TeamCardHasNoneRegisteredPersonMessage,
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    {
                        AlignBaseStackViewUnderLabel = false,
                        AlignLabelAccordingToLeftSideAccessories = false,
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID,
                        LeftSideImage = null
                    }
                });
            }

            return list;
        }

        /// <summary>
        /// Loads candidate players with the current filters and turns them into styled rows. Player
        /// A/B lists go into sections and other lists go under the form. Any exception clears the
        /// spinner and returns an empty list without touching the display.
        /// </summary>
        private async Task<List<PersonTeamCardDTO>> GetPersonTeamCardImpl(bool displayModalSpinner)
        {
            // Set before the call, so a failed load still makes later resumes reload.
            _didSearch = true;
            try
            {

                if (displayModalSpinner)
                {
                    IsBusy = true;
                }

                // Unset filters become 0 for team, department and years. When no cooperating club
                // is selected, the team's own club ID is used, or 0 if it has none.
                var result = await ServiceAPI.MatchTeamCard.GetPersonTeamCard(TeamCardVM.TeamCard.ID,
                                                                              SelectedCoopClub != null ? SelectedCoopClub.ID : TeamCardVM.Team.ClubID.GetValueOrZero(),
                                                                              SelectedTeam != null ? SelectedTeam.ID : 0,
                                                                              SelectedDepartment != null ? SelectedDepartment.ID : 0,
                                                                              TeamCardVM.IsABList, _nameSearchText, _selectedYearFrom, _selectedYearTo, AuthorizationUtils.LocalPerson.ID);

                // Cleared even when this call never set it, so a spinner started by another caller
                // ends here too.
                IsBusy = false;

                List<PersonTeamCardDTO> players = null;
                // An unparsed reply becomes an empty list, which the Show methods render as the
                // no-data row.
                if (result.Parsed)
                {
                    players = result.List;
                }
                else
                {
                    players = new List<PersonTeamCardDTO>();
                }

                var tileIdentifier = TileIdentifier.ListItem;
                if (TeamCardVM.IsABList)
                {
                    // Players are grouped under the "ABList" key, and ABListWrappingDataSource
                    // supplies the section headers. Flatten then reaches every row across sections
                    // for styling.
                    List<List<ListItemModel>> abLists = ListItemModelFactory.Wrap(players, "ABList", tileIdentifier, new ABListWrappingDataSource());

                    abLists.Flatten().ForEach(x =>
                    {
                        x.ActivityIndicator.IsEnabled = true;

                        var personTeamCardDTO = (PersonTeamCardDTO)x.Data;
                        listItem(x, personTeamCardDTO, tileIdentifier);
                    });

                    ShowPlayerSearchResult(abLists);
                }
                else
                {
                    var list = ListItemModelFactory.Wrap(players, tileIdentifier);

                    list.ForEach(x =>
                    {
                        x.ActivityIndicator.IsEnabled = true;

                        var personTeamCardDTO = (PersonTeamCardDTO)x.Data;
                        listItem(x, personTeamCardDTO, tileIdentifier);
                    });

                    ShowPlayerSearchResult(list);
                }

                return players;
            }
            catch
            {
                IsBusy = false;
                return new List<PersonTeamCardDTO>();
            }
        }

        /// <summary>
        /// Three paths. An elite add opens the player editor and saves from its Save callback. A
        /// normal add saves with number 0 and all flags false. A remove deletes the card entry by
        /// person. Each path turns off the checkbox spinner and re-enables the list when it ends.
        /// </summary>
        private async void BeginSaveTeamCardPlayer(PersonDTO person, PersonTeamCardDTO personTeamCard, ListItemModel listItemModel)
        {
            if (!person.IsOnTeamCard)
            {

                if (TeamCardVM.IsElite)
                {
                    // For elite cards the checkbox spinner stays on until Save finishes, because
                    // that is the only place here that turns it off.
                    _editPlayerAttributesInteraction = new TeamCardEditPlayerAttributesViewInteraction()
                    {
                        ViewTitle = "Rediger spiller",
                        ItemModel = new TeamCardItemModel() { Person = person, Number = personTeamCard?.ShirtNumber ?? 0 },
                        TeamCard = TeamCardVM.TeamCard,
                        TeamCardType = TeamCardVM.Match.MatchTeamCardType,
                        IsElite = true,
                        IsEdit = false,
                        RemovePerson = (TeamCardItemModel x) =>
                        {
                            SSLogger.Log("Remove");
                        },
                        Save = async (TeamCardItemModel x) =>
                        {
                            // The editor's chosen values are read when Save runs, not when the
                            // editor opens. The number shown at the start comes from the row's
                            // shirt number, or 0 when there is none.
                            int playerNumber = _editPlayerAttributesInteraction.EditorPlayerNumberSelected;
                            bool isSubstitute = _editPlayerAttributesInteraction.EditorIsSubstituteSelected;
                            bool isSubstituteKeeper = _editPlayerAttributesInteraction.EditorIsSubstituteKeeperSelected;
                            bool hasDispensation = _editPlayerAttributesInteraction.EditorHasDispensationSelected;
                            bool hasDispensationToPlaySameDay = _editPlayerAttributesInteraction.EditorHasDispensationToPlaySameDaySelected;

                            var addResult = await TeamCardVM.AddTeamCardPlayerAsync(person.ID,
                                                                         playerNumber,
                                                                         isSubstitute, hasDispensation, isSubstituteKeeper, hasDispensationToPlaySameDay);

                            if (addResult != null)
                            {
                                // A positive Item2 counts as success, and Item1 is an optional
                                // message shown as a toast. On success the editor closes and the
                                // player list, match card and status reload in that order.
                                if (addResult.Item2 > 0)
                                {
                                    RequestHapticFeedback(HapticFeedbackTypes.Success);
                                    _editPlayerAttributesInteraction?.Exit?.Invoke();

                                    await GetPersonTeamCard.Execute();

                                    await TeamCardVM.GetMatchTeamCard.Execute();
                                    await TeamCardVM.UpdateTeamCardStatus.Execute();
                                    if (addResult.Item1.HasVisibleCharacters())
                                    {
                                        RxInteraction.Command.ShowToast(addResult.Item1);
                                    }

                                    SendTeamCardPersonChangedMessage(person.ID);
                                }
                                else
                                {
                                    // On failure the DTO keeps "not on card" and nothing is
                                    // reloaded. RequestListReload still redraws the rows.
                                    personTeamCard.IsOnTeamCard = false;
                                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                                }
                                RequestListReload();
                            }

                            listItemModel.ActivityIndicator.Off("checkbox");
                            RequestListEnable();
                        }
                    };
                    RxViewInteraction.Start(_editPlayerAttributesInteraction);
                    return;
                }

                // A null result skips both the state change and the checkbox update. The spinner
                // is still turned off below.
                var addResult2 = await TeamCardVM.AddTeamCardPlayerAsync(person.ID, 0, false, false, false, false);
                if (addResult2 != null)
                {
                    if (addResult2.Item2 > 0)
                    {
                        RequestHapticFeedback(HapticFeedbackTypes.Success);
                        // This path does not reload the player list, so the DTO is flipped here
                        // and the checkbox line below redraws the row from it.
                        personTeamCard.IsOnTeamCard = true;

                        await TeamCardVM.GetMatchTeamCard.Execute();
                        await TeamCardVM.UpdateTeamCardStatus.Execute();
                        if (addResult2.Item1.HasVisibleCharacters())
                        {
                            RxInteraction.Command.ShowToast(addResult2.Item1);
                        }

                        SendTeamCardPersonChangedMessage(person.ID);
                    }
                    else
                    {
                        personTeamCard.IsOnTeamCard = false;
                        RequestHapticFeedback(HapticFeedbackTypes.Error);
                    }

                    listItemModel.GetRightAccessory("checkbox")?.With(x => x.Image.Reference = personTeamCard.IsOnTeamCard ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked);
                    RequestListReload();
                }

                listItemModel.ActivityIndicator.Off("checkbox");
                RequestListEnable();
            }
            else
            {
                // Looks up the card entry by person ID. SingleOrDefault throws if the card lists
                // the same person twice. When no entry is found nothing is deleted, but the match
                // card is still refreshed.
                var matchTeamCardPlayer = TeamCardVM.TeamCard.Players.SingleOrDefault(p => p.PersonID == person.ID);
                if (matchTeamCardPlayer != null)
                {
                    // The card's IsMatchTeamCardCanCopy value is passed with the delete, as it is
                    // with the official insert and delete payloads.
                    var deletePlayerTask = await ServiceAPI.MatchTeamCard.DeleteMatchTeamCardPlayer2(matchTeamCardPlayer.ID, AuthorizationUtils.LocalUser.UserID,
                                                                                                      TeamCardVM.TeamCard.IsMatchTeamCardCanCopy);

                    if (deletePlayerTask.IsSuccess)
                    {
                        RequestHapticFeedback(HapticFeedbackTypes.Warning);

                        await GetPersonTeamCard.Execute();

                        await TeamCardVM.UpdateTeamCardStatus.Execute();

                        SendTeamCardPersonChangedMessage(person.ID);
                    }
                    else
                    {
                        // A failed delete restores the "on card" state. The server message is
                        // shown as a toast either way.
                        personTeamCard.IsOnTeamCard = true;
                        RequestHapticFeedback(HapticFeedbackTypes.Error);
                    }

                    if (deletePlayerTask.Message.HasVisibleCharacters())
                    {
                        RxInteraction.Command.ShowToast(deletePlayerTask.Message);
                    }
                }

                // Runs after every remove attempt, even when no card entry was found, so the
                // parent's player list matches the server.
                await TeamCardVM.GetMatchTeamCard.Execute();

                listItemModel.ActivityIndicator.Off("checkbox");
                RequestListEnable();
            }
        }

        /// <summary>
        /// Non-elite official search. It combines the name, the card's club, team, row and card IDs
        /// with the current duty type. A null reply returns an empty list and leaves
        /// AvailableOfficials and the rows as they were.
        /// </summary>
        private async Task<List<PersonTeamAssignmentDTO>> GetSearchPersonTeamAssignmentImpl(bool displayModalSpinner)
        {
            if (displayModalSpinner)
            {
                IsBusy = true;
            }

            var officials = await ServiceAPI.MatchTeamCard.GetSearchPersonTeamAssignment(_nameSearchText, TeamCardVM.TeamCard.ClubId,
                                                                                     TeamCardVM.Team.TeamID.GetValueOrDefault(),
                                                                                     TeamCardVM.Match.RowId, TeamCardVM.TeamCard.ID,
                                                                                    _searchOfficialDutyType);
            // Cleared unconditionally after the call, even when this call did not set it.
            IsBusy = false;

            if (officials != null)
            {
                AvailableOfficials = officials;
                WrapAvailableOfficials();

                return AvailableOfficials;
            }

            return new List<PersonTeamAssignmentDTO>();
        }

        /// <summary>
        /// Elite official load. It posts Team, Row and MatchTeamCard to GetPersonTeamAssignment and
        /// parses the reply. The result reaches the screen through AvailableOfficials and
        /// WrapAvailableOfficials.
        /// </summary>
        private async Task<List<PersonTeamAssignmentDTO>> GetAvailableOfficialsImpl(bool silent = false)
        {
            // With silent false the spinner turns on. With silent true its current state is kept,
            // so a spinner started by a caller stays visible.
            IsBusy = IsBusy || !silent;

            var task = new ServiceProxy<string>("GetPersonTeamAssignment");
            var payload = new PostPayload();
            payload.AddItem("Team", TeamCardVM.Team.TeamID);
            payload.AddItem("Row", TeamCardVM.Match.RowId);
            payload.AddItem("MatchTeamCard", TeamCardVM.TeamCard.ID);

            string response = await task.Post(payload);
            System.Console.WriteLine(response);

            var result = PersonTeamAssignmentDTO.ParseList(response);
            if (result.Parsed)
            {
                AvailableOfficials = result.List;
                // The same rule is used on the way out: silent false clears the spinner, and
                // silent true keeps whatever state was there.
                IsBusy = IsBusy && silent;
            }

            // Runs whether or not parsing worked, so an unparsed reply shows the previous
            // officials again.
            WrapAvailableOfficials();

            IsBusy = IsBusy && silent;

            return null;
        }

        /// <summary>
        /// Turns AvailableOfficials into checkbox rows with an optional assignment-name line and a
        /// red blocked-reason line. Non-elite cards get the none-registered rows at the end, and
        /// the result goes through ShowOfficialSearchResult.
        /// </summary>
        private void WrapAvailableOfficials()
        {
            var tileIdentifier = TileIdentifier.ListItem;

            var list = ListItemModelFactory.Wrap(AvailableOfficials, tileIdentifier);

            list.ForEach(x =>
            {
                var listItem = x;
                var personTeamAssignment = (PersonTeamAssignmentDTO)x.Data;

                listItem.Title = personTeamAssignment.Person.FullName;

                List<TextRow> details = new();
                if (personTeamAssignment.AssignmentName.HasVisibleCharacters())
                {
                    details.Add(new TextRow()
                    {
                        Text = personTeamAssignment.AssignmentName,
                        TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                        TextSize = 14,
                        TextFontWeight = AlreTor.BLL.SystemFontWeight.Light
                    });
                }

                // The reason is shown only for blocked officials with visible reason text.
                // Blocking does not change the checkbox image here.
                if (personTeamAssignment.IsBlocked && personTeamAssignment.BlockedReason.HasVisibleCharacters())
                {
                    details.Add(new TextRow()
                    {
                        Text = personTeamAssignment.BlockedReason,
                        TextColor = StyleManager.AppColor.CtaRed.ColorInfo,
                        TextSize = 13,
                        TextFontWeight = AlreTor.BLL.SystemFontWeight.Medium
                    });
                }

                listItem.TextDetails = details.ToArray();

                var imageRef = personTeamAssignment.IsOnTeamCard ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;

                listItem.RightAccessories = new ListItemAccessoryConfiguration[] { ListItemAccessoryConfiguration.ImageAccessory("checkbox",
                        new AlreTor.BLL.Media.ImageReference(imageRef, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource)).SetPayload(listItem) };

                listItem.TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    UnderlyingViewModelProviderId = RuntimeID,
                    TitleFontSize = 14,
                    TitleFontWeight = MontserratFontWeight.SemiBold,
                    LeftSideImage = new AlreTor.BLL.Media.ImageReference(personTeamAssignment.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageInspectionEnabled = true,
                    LeftSideImageInspectionTitle = personTeamAssignment.Person.FullName,
                    LeftSideImageShape = AlreTor.BLL.Shape2D.Circle
                };

                listItem.ShowChevron = false;
                // The indicator must be enabled so a tap can turn it on and
                // IsActivityIndicatorOnAt can block repeat taps.
                listItem.ActivityIndicator.IsEnabled = true;
            });

            if (!TeamCardVM.IsElite)
            {
                list.AddRange(GetNoneRegisteredOfficialListItems());
            }

            ShowOfficialSearchResult(list);
        }

        /// <summary>
        /// Reloads the card's contents through one of two service overloads, chosen by role. It
        /// updates warnings when the card shows them, and officials when the reply has an officials
        /// list.
        /// </summary>
        private async Task<List<MatchTeamCardPersonDTO>> GetTeamCardOfficialsImpl(bool silent = false)
        {
            ServiceResult<(MatchTeamCardDTO, List<MatchTeamCardPlayerDTO>, List<MatchTeamCardPersonDTO>, List<MatchTeamCardWarningDTO>)?> result = null;

            switch (PersonRole)
            {
                case TeamCardRole.Player:
                    result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(TeamCardVM.Match.MatchId,
                                                                                         TeamCardVM.Match.PoolId,
                                                                                        TeamCardVM.Team.TeamID.GetValueOrDefault(),
                                                                                        true,
                                                                                        TeamCardVM.Match != null
                                                                                            ? TeamCardVM.Match.MatchTeamCardType?.Id
                                                                                            : null);
                    break;

                case TeamCardRole.Official:
                    // The official path identifies the card by its ID, while the player path above
                    // uses match, pool and team IDs.
                    result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(TeamCardVM.TeamCard.ID,
                                                                                        true,
                                                                                        TeamCardVM.Match != null
                                                                                            ? TeamCardVM.Match.MatchTeamCardType?.Id
                                                                                            : null);
                    break;
            }

            // When the reply has no value, this is the default tuple with every list null.
            var item = result.Single.GetValueOrDefault();

            // With ShowWarnings on, the warnings are overwritten even when the reply has none,
            // which can leave them null. The update is broadcast so other views can refresh.
            if (TeamCardVM.TeamCard.ShowWarnings)
            {
                TeamCardVM.TeamCard.Warnings = item.Item4;
                RxMessageBus.SendMessage(TeamCardVM.TeamCard.Warnings, "TeamCardWarningsUpdated");
            }

            // A null officials list keeps the previous TeamCardOfficials, so the delete lookup in
            // UpdateOfficialImpl still has the last known people on the card.
            if (item.Item3 != null)
            {
                TeamCardOfficials = item.Item3;
                RxMessageBus.SendMessage(TeamCardOfficials.Count, "TeamCardOfficialsChanged");

                IsBusy = IsBusy && silent;

                return TeamCardOfficials;
            }
            else
            {
                IsBusy = IsBusy && silent;
                return null;
            }
        }

        /// <summary>
        /// Adds an official, or deletes the card entry already found for that person. It posts
        /// after a 500 ms pause, then refreshes on success or rolls back on a rejected reply. The
        /// matching ModifyingItems pair exists only while the request is in flight.
        /// </summary>
        private async Task<AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO> UpdateOfficialImpl(PersonTeamAssignmentDTO official, ListItemModel listItem)
        {
            ServiceProxy<string> response = null;
            var payload = new PostPayload();

            // The feedback pattern is taken from the state before the change: punch-out when
            // removing, punch-in when adding.
            HapticFeedbackTypes hapticFeedbackPattern = official.IsOnTeamCard ? HapticFeedbackTypes.TimesClockPunchOut : HapticFeedbackTypes.TimesClockPunchIn;

            if (!official.IsOnTeamCard)
            {
                listItem.ActivityIndicator.On("checkbox");

                response = new ServiceProxy<string>("InsertMatchTeamCardPerson");
                payload.AddItem("MatchTeamCard", TeamCardVM.TeamCard.ID);
                payload.AddItem("Person", official.Person.ID);
                payload.AddItem("Assignment", official.AssignmentId);
                payload.AddItem("User", AuthorizationUtils.LocalUser.UserID);
                payload.AddItem("HasMatchesSameDay", TeamCardVM.TeamCard.IsMatchTeamCardCanCopy);
            }
            else
            {
                // Deletion needs the person's entry in TeamCardOfficials, which
                // PrepareOfficialData keeps current. With no match the method returns null before
                // any spinner or request starts.
                var matchTeamCardPerson = TeamCardOfficials.SingleOrDefault(x => x.Person.ID == official.Person.ID);
                if (matchTeamCardPerson != null)
                {
                    listItem.ActivityIndicator.On("checkbox");
                    response = new ServiceProxy<string>("DeleteMatchTeamCardPerson");
                    payload.AddItem("Id", matchTeamCardPerson.Id);
                    payload.AddItem("User", AuthorizationUtils.LocalUser.UserID);
                    payload.AddItem("HasMatchesSameDay", TeamCardVM.TeamCard.IsMatchTeamCardCanCopy);
                }
                else
                {
                    return null;
                }
            }

            // The prior state is saved so every failure path below can restore it.
            var wasOnTeamCard = official.IsOnTeamCard;
            official.IsOnTeamCard = false;
            ModifyingItems.Add(new Tuple<long, int>(official.Person.ID, official.AssignmentId));

            await Task.Delay(500);

            var responseString = await response.Post(payload);
            System.Console.WriteLine(responseString);
            var result = new AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO(responseString);

            if (result.Parsed)
            {
                if (result.IsSuccess)
                {
                    RequestHapticFeedback(hapticFeedbackPattern);
                    // Reloads without the modal spinner. The rows are rebuilt from the server,
                    // which replaces the row whose spinner was turned on.
                    await PrepareOfficialData.Execute(false);

                    SendTeamCardPersonChangedMessage(official.Person.ID);
                    await TeamCardVM.UpdateTeamCardStatus.Execute();
                }
                else
                {
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                    // A rejected reply restores the old state, stops the spinner and shows the
                    // server message when it has visible text.
                    official.IsOnTeamCard = wasOnTeamCard;
                    listItem.ActivityIndicator.Off("checkbox");
                    if (result.Message.HasVisibleCharacters()) AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog(result.Message, TXT.Get("info"), TXT.Get("ok"));
                }

                // The pair is matched on both person and assignment, so one person's entries under
                // different assignments are tracked separately.
                var toRemove = ModifyingItems.FirstOrDefault(x => x.Item1 == official.Person.ID && x.Item2 == official.AssignmentId);
                if (toRemove != null) ModifyingItems.Remove(toRemove);

                return result;
            }

            // An unparsed response ends here. Like a rejected reply, it turns the spinner off
            // itself; after a success the list is rebuilt instead.
            RequestHapticFeedback(HapticFeedbackTypes.Error);
            official.IsOnTeamCard = wasOnTeamCard;

            var removeItem = ModifyingItems.FirstOrDefault(x => x.Item1 == official.Person.ID && x.Item2 == official.AssignmentId);
            if (removeItem != null) ModifyingItems.Remove(removeItem);

            listItem.ActivityIndicator.Off("checkbox");

            return null;
        }

        /// <summary>
        /// Sends the requested none-registered flag to the server after a 500 ms pause. On success
        /// it stores the flag locally and rebuilds the list. A null reply returns a new empty
        /// DBReturnDTO without feedback.
        /// </summary>
        private async Task<AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO> UpdateMatchTeamCardOfficialImpl(bool hasNoneRegisteredPerson, ListItemModel listItem)
        {
            await Task.Delay(500);

            var result = await ServiceAPI.MatchTeamCard.UpdateMatchTeamCard(TeamCardVM.TeamCard.ID, hasNoneRegisteredPerson, AuthorizationUtils.LocalUser.UserID);

            if (result != null)
            {
                if (result.IsSuccess)
                {
                    RequestHapticFeedback(hasNoneRegisteredPerson ? HapticFeedbackTypes.TimesClockPunchIn : HapticFeedbackTypes.TimesClockPunchOut);

                    // The flag must be set before the reload, because PrepareOfficialDataImpl uses
                    // it to choose between the search and the none-registered-only list.
                    TeamCardHasNoneRegisteredOfficial = hasNoneRegisteredPerson;

                    // Execute() passes false, so the reload runs without the modal spinner.
                    await PrepareOfficialData.Execute();
                }
                else
                {
                    RequestHapticFeedback(HapticFeedbackTypes.Error);
                    AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog(result.Message, TXT.Info, TXT.Ok);
                }

                return result;
            }

            return new AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO();
        }
        /// <summary>
        /// Opens a picker of cooperating clubs. Choosing one clears the team and department,
        /// because those lists belong to a club, and then fetches the new club's lists.
        /// </summary>
        private void PickCoopClub()
        {
            var items = new List<PickerSheetListItemModel>();
            _coopClubs.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = async (object x) =>
                    {
                        var y = (PickerSheetListItemModel)x;
                        SelectedCoopClub = (ClubDTO)y.Payload;

                        SelectedTeam = null;
                        SelectedDepartment = null;

                        // The parent's coop clubs are refreshed before the club info is fetched,
                        // which uses the chosen club's ClubGUID and the match row.
                        await TeamCardVM.GetCoopClubs.Execute();

                        var result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardClubInfo(SelectedCoopClub.ClubGUID, TeamCardVM.Match.RowId);
                        // If the reply does not parse, the old team and department lists stay as
                        // the picker sources.
                        if (result.Parsed)
                        {
                            var clubs = result.Single;
                            _teams = clubs.Team;
                            _departments = clubs.Department;
                        }
                    }
                });
            });

            // With no selection FindIndex gives -1, and that is passed to the picker as it is,
            // unlike PickTeam and PickDepartment, which clamp it to 0.
            RequestPickerSheet(TXT.Get("pick", "coop_club"), items.ToArray(), Array.FindIndex(_coopClubs.ToArray(), x => x.ID == _selectedCoopClub?.ID));
        }

        private void PickYearRange()
        {
            List<int> years = new();
            // The years run from the current year down to 1900 inclusive, newest first. The same
            // array is used for both ends of the range.
            for (int i = DateTime.Now.Year; i >= 1900; i--)
            {
                years.Add(i);
            }

            // Stored years go through ValueIfZero with Int32.MinValue before reaching the picker,
            // and the trailing true is passed to the range sheet unchanged.
            RequestNumericRangePickerSheet("Årgang fra", "Årgang til", years.ToArray(), years.ToArray(),
                                           _selectedYearFrom.ValueIfZero(Int32.MinValue), _selectedYearTo.ValueIfZero(Int32.MinValue), TXT.Ok, true);

            OnNumericRangePickerSheetValueChanged = ((int Start, int End) values) =>
            {
                SSLogger.Log($"Start: {values.Start}  End: {values.End}");
                // Negative values are clamped to 0, the form's not-chosen value. The handler is
                // reassigned on each call, so only the latest picker's callback is active.
                SelectedYearFrom = values.Start.Clamp(0, Int32.MaxValue);
                SelectedYearTo = values.End.Clamp(0, Int32.MaxValue);
                UpdateYearFromToControl();
            };
        }

        /// <summary>
        /// Builds the year label from the two bounds. Both set gives "Fra X til Y", only one gives
        /// "Fra X" or "Til Y", and neither gives TXT.NotChosen. Nothing happens if the form has no
        /// "yearRange" dropdown.
        /// </summary>
        private void UpdateYearFromToControl()
        {
            var yearControl = SearchFormConfiguration.GetDropdownButtonConfiguration("yearRange");
            if (yearControl != null)
            {
                string year = TXT.NotChosen;
                if (_selectedYearFrom > 0 && _selectedYearTo > 0)
                {
                    year = $"Fra {_selectedYearFrom} til {_selectedYearTo}";
                }
                else if (_selectedYearFrom > 0)
                {
                    year = $"Fra {_selectedYearFrom}";
                }
                else if (_selectedYearTo > 0)
                {
                    year = $"Til {_selectedYearTo}";
                }
                yearControl.Info.Text = year;
                yearControl.Info.OnUpdated?.Invoke(yearControl.Info);
            }
        }

        /// <summary>
        /// Team picker. A -1 index from no match is clamped to 0, so the first team is highlighted
        /// when nothing is chosen. Picking a team only sets SelectedTeam, and the search runs from
        /// the form button.
        /// </summary>
        private void PickTeam()
        {
            var items = new List<PickerSheetListItemModel>();
            _teams.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object x) =>
                    {
                        var y = (PickerSheetListItemModel)x;
                        SelectedTeam = (MatchTeamCardDTO.KOClub)y.Payload;
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "team"), items.ToArray(), Array.FindIndex(_teams.ToArray(), x => x.ID == _selectedTeam?.ID).Clamp(0, Int32.MaxValue));
        }

        /// <summary>
        /// Department picker, with the same selection and clamping rules as PickTeam.
        /// </summary>
        private void PickDepartment()
        {
            var items = new List<PickerSheetListItemModel>();
            _departments.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (object x) =>
                    {
                        var y = (PickerSheetListItemModel)x;
                        SelectedDepartment = (MatchTeamCardDTO.KOClub)y.Payload;
                    }
                });
            });

            RequestPickerSheet(TXT.Get("pick", "department"), items.ToArray(), Array.FindIndex(_departments.ToArray(), x => x.ID == _selectedDepartment?.ID).Clamp(0, Int32.MaxValue));
        }

        /// <summary>
        /// Styles one player row: name title, birth month and year, an optional red alert line, a
        /// 30-size checkbox or lock accessory, and a round-image tile linked to this view model.
        /// </summary>
        private void listItem(ListItemModel listItem, PersonTeamCardDTO dto, TileIdentifier tileIdentifier)
        {
            listItem.Title = dto.Person.FullName;

            List<TextRow> details = new() { new TextRow()
            {
                // Birth dates use the "MM-yyyy" format, so March of a year shows as 03 followed by
                // the four-digit year.
                Text = dto.Person.BirthDate.ToString("MM-yyyy"),
                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                TextSize = 14,
                TextFontWeight = AlreTor.BLL.SystemFontWeight.Light
            } };

            bool showAlert = false;
            string alert = null;
            // Only one alert line is shown. A blocked reason takes priority, and quarantine text
            // appears only when the player is not blocked with a reason.
            if (dto.IsBlocked && dto.BlockedReason.HasVisibleCharacters())
            {
                showAlert = true;
                alert = dto.BlockedReason;
            }
            else if (dto.HasQuarantine && !dto.QuarantineText.IsNullEmptyOrWhiteSpace())
            {
                showAlert = true;
                alert = dto.QuarantineText;
            }

            if (showAlert)
            {
                details.Add(new TextRow()
                {
                    Text = alert,
                    TextColor = StyleManager.AppColor.CtaRed.ColorInfo,
                    TextSize = 13,
                    TextFontWeight = AlreTor.BLL.SystemFontWeight.Medium
                });
            }
            listItem.TextDetails = details.ToArray();

            AlreTor.BLL.Media.ImageReference image = new();
            // Image priority: on the card shows checked even if blocked, blocked and not on the
            // card shows a grey lock, and anyone else shows unchecked.
            if (dto.IsOnTeamCard)
            {
                image = new(StyleManager.ImageResource.CheckboxChecked, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource);
            }
            else if (dto.IsBlocked)
            {
                image = new("Lock_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo);
            }
            else
            {
                image = new(StyleManager.ImageResource.CheckboxUnchecked, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource);
            }

            listItem.RightAccessories = new ListItemAccessoryConfiguration[] { ListItemAccessoryConfiguration.ImageAccessory("checkbox",
                    image, 30).SetPayload(listItem) };

            listItem.TileConfiguration = new ListItemTileConfiguration(tileIdentifier)
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                UnderlyingViewModelProviderId = RuntimeID,
                TitleFontSize = 14,
                TitleFontWeight = MontserratFontWeight.SemiBold,
                LeftSideImage = new AlreTor.BLL.Media.ImageReference(dto.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                LeftSideImageInspectionEnabled = true,
                LeftSideImageInspectionTitle = dto.Person.FullName
            };

            listItem.ShowChevron = false;
        }
    }
}
