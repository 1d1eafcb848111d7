/*
 * Shows one team's match team card, either the user's own team or the opponent's, as a sectioned
 * list of players and officials, and lets entries on the own card be edited or removed. A load
 * fetches the card's players, officials and warnings from the service and maps them into two
 * groups of TeamCardItemModel. It then wraps those groups into list rows with icons and a dashed
 * divider before the first substitute, and broadcasts counts and lists on the message bus. The
 * constructor copies IDs and match rules from the owning TeamCardViewModel; OnAssociatedViewStart
 * then subscribes to team card messages from other instances and starts the first load. Selecting
 * a row opens an editor or a delete confirmation, whose commands call the service and, on success,
 * reload through the same load method, sharing TeamCard, TeamCardPlayers, TeamCardOfficials and
 * the stored edit interaction with it.
 */
using System.Reactive;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamCard;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class TeamCardDisplayViewModel : ViewModelBase
{
    /// <summary>
    /// Key used to look up the owning TeamCardViewModel in ViewModelProvider each time TeamCardVM
    /// is read.
    /// </summary>
    private string _teamCardViewModelId;
    private int _clubID;
    private int _teamID;
    private int _opponentTeamID;
    private int _poolID;
    private UnifiedMatch _match;
    private int? _minNoOfYoungPlayers;
    private string _minNoOfYoungPlayersWarning;
    private int? _minNoOfTotalPlayers;
    private string _minNoOfTotalPlayersWarning;
    private int? _youngAge;
    private bool _hideOpponentPlayers;
    private bool _showOfficials;
    /// <summary>
    /// True when this instance shows the opponent's card. That makes selection a no-op, switches
    /// the fetch to match, pool and opponent team, and sends counts on the opponent message
    /// channels.
    /// </summary>
    private bool _isOpponent;
    /// <summary>
    /// Kept after a player row is selected because UpdatePlayerImpl reads the editor's chosen
    /// values from it, and each successful update or delete calls its Exit.
    /// </summary>
    private TeamCardEditPlayerAttributesViewInteraction _editPlayerAttributesInteraction;
    /// <summary>
    /// One-shot flag: the next load skips raising IsBusy and resets the flag at once, so only that
    /// single load runs without the busy indicator.
    /// </summary>
    private bool _shouldGetTeamCardPlayersSilently;
    /// <summary>
    /// Counts loads. The first load builds UpdateInfo from TeamCard's own fields; every later load
    /// fetches it through RefreshUpdateInfo instead.
    /// </summary>
    private int getTeamCardPlayersImplCount;
    private DateTime teamCardLoaded;
    /// <summary>
    /// Set once the own card's load has fetched the opponent card to broadcast its player and
    /// official counts, so later loads skip that extra request.
    /// </summary>
    private bool didLoadOpponentCounts;
    
    /// <summary>
    /// Not cached: each access looks the owner up again by ID and casts it.
    /// </summary>
    public TeamCardViewModel TeamCardVM => (TeamCardViewModel)ViewModelProvider.Instance.Get(_teamCardViewModelId);
    
    private List<MatchTeamCardPlayerDTO> teamCardPlayers;

    public List<MatchTeamCardPlayerDTO> TeamCardPlayers
    {
        get => teamCardPlayers;
        set => this.RaiseAndSetIfChanged(ref teamCardPlayers, value);
    }
    
    private List<MatchTeamCardPersonDTO> teamCardOfficials;

    public List<MatchTeamCardPersonDTO> TeamCardOfficials
    {
        get => teamCardOfficials;
        set => this.RaiseAndSetIfChanged(ref teamCardOfficials, value);
    }
    
    private List<List<TeamCardItemModel>> teamCardItems;

    public List<List<TeamCardItemModel>> TeamCardItems
    {
        get => teamCardItems;
        set => this.RaiseAndSetIfChanged(ref teamCardItems, value);
    }
    
    private string warningMessage;

    public string WarningMessage
    {
        get => warningMessage;
        set => this.RaiseAndSetIfChanged(ref warningMessage, value);
    }
    private string[] updateInfo;

    public string[] UpdateInfo
    {
        get => updateInfo;
        set => this.RaiseAndSetIfChanged(ref updateInfo, value);
    }

    public ReactiveCommand<Unit, List<List<TeamCardItemModel>>> GetTeamCardPlayers { get; private set; }
    public ReactiveCommand<TeamCardItemModel, ServiceResult<DBReturnDTO>> UpdatePlayer { get; private set; }
    public ReactiveCommand<TeamCardItemModel, ServiceResult<DBReturnDTO>> DeletePlayer { get; private set; }
    public ReactiveCommand<TeamCardItemModel, ServiceResult<DBReturnDTO>> DeleteOfficial { get; private set; }

    private TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO _teamCard;

    /// <summary>
    /// The setter raises no change notification; it stores the card and stamps teamCardLoaded with
    /// the local time. The TeamCardUpdated handler writes the backing field directly, so that path
    /// leaves the stamp unchanged.
    /// </summary>
    public MatchTeamCardDTO TeamCard
    {
        get => _teamCard;

        set
        {
            _teamCard = value;
            teamCardLoaded = DateTime.Now;
        }
    }

    /// <summary>
    /// A card type on the match marks an elite card, which selects the elite row mapping and turns
    /// on the minimum-player warning checks in the load.
    /// </summary>
    public bool IsElite => _match != null && _match.MatchTeamCardType != null;
    public bool IsABList => _match != null && _match.MatchTeamCardType != null && _match.MatchTeamCardType.IsABList;
    
    public TeamCardDisplayViewModel(bool isOpponent, string teamCardViewModelId)
    {
        _isOpponent = isOpponent;
        _teamCardViewModelId = teamCardViewModelId;

        // The .Value reads need the club, team and opponent team IDs to be set on the owner. The
        // young-player rules stay null when the match has no card type.
        TeamCardVM.With(x =>
        {
            _clubID = x.Team.ClubID.Value;
            _teamID = x.Team.TeamID.Value;
            _opponentTeamID = x.OpponentTeam.TeamID.Value;
            _teamCard = x.TeamCard;
            _match = x.Match;
            _poolID = _match.PoolId;

            _minNoOfTotalPlayers = _match.MatchTeamCardNoOfMinPlayers;
            _minNoOfTotalPlayersWarning = _match.MatchTeamCardNoOfMinPlayersText;
            _minNoOfYoungPlayers = _match.MatchTeamCardType?.MinNoOfYoungPlayers;
            _minNoOfYoungPlayersWarning = _match.MatchTeamCardType?.MinNoOfYoungPlayersText;
            _youngAge = _match.MatchTeamCardType?.YoungAge;
            _showOfficials = _teamCard.ShowOfficials;
        });

        // Each command only wraps its Impl method. UpdatePlayer, DeletePlayer and DeleteOfficial
        // yield null when the item's person isn't found on the card or when the response can't be
        // parsed.
        GetTeamCardPlayers = ReactiveCommand.CreateFromTask(_ => GetTeamCardPlayersImpl());
        UpdatePlayer = ReactiveCommand.CreateFromTask<TeamCardItemModel, ServiceResult<DBReturnDTO>>(x => UpdatePlayerImpl(x));
        DeletePlayer = ReactiveCommand.CreateFromTask<TeamCardItemModel, ServiceResult<DBReturnDTO>>(x => DeletePlayerImpl(x));
        DeleteOfficial = ReactiveCommand.CreateFromTask<TeamCardItemModel, ServiceResult<DBReturnDTO>>(x => DeleteOfficialImpl(x));

        AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
    }

    public override void OnAssociatedViewStart()
    {
        base.OnAssociatedViewStart();

        // All three subscriptions are kept in valueObservables and ignore messages whose sender
        // RuntimeID is this instance, so its own broadcasts don't trigger it. A changed person
        // only marks the data dirty, so the reload waits until the view resumes.
        valueObservables.Add(
            ReactiveUI.MessageBus.Current.Listen<(string senderRuntimeId, long personId)>("TeamCardPersonChanged")
                .Subscribe(x =>
                {
                    if (x.senderRuntimeId != RuntimeID)
                    {
                        IsDirty = true;
                    }
                }));

        // Replaces the card without reloading; later requests and flags such as ShowWarnings and
        // IsMatchTeamCardCanCopy come from the new card.
        valueObservables.Add(
            ReactiveUI.MessageBus.Current
                .Listen<(string senderRuntimeId, MatchTeamCardDTO teamCard)>("TeamCardUpdated").Subscribe(
                    x =>
                    {
                        if (x.senderRuntimeId != RuntimeID)
                        {
                            _teamCard = x.teamCard;
                        }
                    }));

        // Copied players are reloaded at once, without the busy indicator, only while the view is
        // visible. Otherwise IsDirty makes the next resume reload.
        valueObservables.Add(
            ReactiveUI.MessageBus.Current
                .Listen<string>("TeamCardNewPlayersCopied").Subscribe(
                    x =>
                    {
                        if (x != RuntimeID)
                        {
                            IsDirty = true;
                            if (IsViewVisible)
                            {
                                _shouldGetTeamCardPlayersSilently = true;
                                GetTeamCardPlayers.Execute().Subscribe();
                            }
                        }
                    }));

        // First load for this view, started after the three listeners are in place.
        GetTeamCardPlayers.Execute().Subscribe();
    }

    public override void OnAssociatedViewResume(bool firstResume)
    {
        // Reloads before the base resume runs, and only when something marked the data dirty; a
        // load that reaches its end clears IsDirty again.
        if (IsDirty)
        {
            GetTeamCardPlayers.Execute().Subscribe();
        }

        base.OnAssociatedViewResume(firstResume);
    }

    public override void OnAssociatedListIndexPathSelected(IndexPath indexPath)
    {
        if (_isOpponent)
        {
            return;
        }

        // Rows without a TeamCardItemModel payload give null and are ignored.
        TeamCardItemModel item = ListItemPayloadAt<TeamCardItemModel>(indexPath);
        if (item == null)
        {
            return;
        }

        if (item.IsPlayer)
        {
            // The editor starts from the selected item and the current card. Save runs
            // UpdatePlayer, which reads the editor's selections back through this field, and
            // RemovePerson goes through the same confirmation as officials.
            _editPlayerAttributesInteraction = new TeamCardEditPlayerAttributesViewInteraction()
            {
                ViewTitle = "Rediger spiller",
                ItemModel = item,
                TeamCard = _teamCard,
                TeamCardType = _match.MatchTeamCardType,
                IsEdit = true,
                IsElite = item.IsElitePlayer,
                RemovePerson = x => BeginDeletePerson(x),
                Save = x => UpdatePlayer.Execute(x).Subscribe()
            };
            RxViewInteraction.Start(_editPlayerAttributesInteraction);
        }
        else if (item.IsOfficial)
        {
            // Officials have no editor; selecting one goes straight to the removal confirmation.
            BeginDeletePerson(item);
        }
    }

    /// <summary>
    /// async void because selection and the editor callback call it without awaiting. It starts a
    /// delete command only after a yes answer, choosing DeleteOfficial or DeletePlayer by the
    /// item's IsOfficial flag.
    /// </summary>
    private async void BeginDeletePerson(TeamCardItemModel item)
    {
        bool confirm = (await RxInteraction.Command.AwaitConfirmationDialog(
            $"Vil du fjerne {item.Person.FullName} fra holdkortet?", TXT.Confirm, RxInteraction.Command.YesOption(),
            RxInteraction.Command.NoOption())).IsPositive();
        if (confirm)
        {
            if (item.IsOfficial)
            {
                DeleteOfficial.Execute(item).Subscribe();
            }
            else
            {
                DeletePlayer.Execute(item).Subscribe();
            }
        }
    }

    /// <summary>
    /// Loads the card and rebuilds the list. It returns the two groups, index 0 for players and
    /// index 1 for officials, except on the opponent's early exit, which returns the emptied
    /// TeamCardItems.
    /// </summary>
    private async Task<List<List<TeamCardItemModel>>> GetTeamCardPlayersImpl()
    {
        getTeamCardPlayersImplCount++;
        if (!_shouldGetTeamCardPlayersSilently)
        {
            IsBusy = true;
        }

        _shouldGetTeamCardPlayersSilently = false;
        // The tuple holds the card, its players, its officials and its warnings, in that order.
        ServiceResult<(MatchTeamCardDTO, List<MatchTeamCardPlayerDTO>,
            List<MatchTeamCardPersonDTO>, List<MatchTeamCardWarningDTO>)?> result;
        if (_isOpponent)
        {
            // The opponent's card has no ID here, so it is fetched by match, pool and opponent
            // team; the own card is fetched by TeamCard.ID. Both pass the card type ID, or null
            // when there is none.
            result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(_match.MatchId, _poolID,
                _opponentTeamID, true, _match?.MatchTeamCardType?.Id);
        }
        else
        {
            result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(TeamCard.ID, true,
                _match?.MatchTeamCardType?.Id);
        }

        // The busy indicator ends as soon as the response arrives, before the list is built.
        IsBusy = false;
        
        // A missing payload gives the default tuple with all four parts null. Then neither group
        // is filled, the list keeps its previous rows, and ShowWarnings would store null warnings.
        var r = result.Single.GetValueOrDefault();

        // SectionTitle later splits the flattened rows into sections; grouped.Last() below is
        // always grouped[1].
        List<List<TeamCardItemModel>> grouped = [[], []];

        // Only the own card's warnings are stored, on both this card and the owner, and broadcast.
        if (TeamCard.ShowWarnings && !_isOpponent)
        {
            TeamCard.Warnings = r.Item4;
            TeamCardVM.TeamCardWarnings = r.Item4;
            RxMessageBus.SendMessage(TeamCard.Warnings, "TeamCardWarningsUpdated");
        }
        
        if (r.Item2 != null)
        {
            if (_isOpponent)
            {
                // The message is chosen in order: a hidden or non-public card gives the match's
                // explanation text; a successful but wholly empty card gives the localized empty
                // text; a failed call gives the service message.
                string message = null;
                
                if (result.DBReturn.IsSuccess)
                {
                    if (!_match.IsTeamCardPublic || _hideOpponentPlayers)
                    {
                        message = _match.IsTeamCardPublicText;
                    }
                    else if (r.Item2.NullOrEmpty() && r.Item3.NullOrEmpty())
                    {
                        message = TXT.Get("matchteamcard_opponent_empty");
                    }
                }
                else
                {
                    message = result.DBReturn.Message;
                }

                // Any visible message replaces the list with a single no-data description, reports
                // zero opponent players and ends the load here, before officials, warnings and the
                // IsDirty reset.
                if (!message.IsNullEmptyOrWhiteSpace())
                {
                    RxMessageBus.SendMessage(0, "TeamCardOpponentPlayersChanged");
                    TeamCardItems = [];
                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(message);
                    return TeamCardItems;
                }
            }
            
            // Elite rows keep the full player DTO and booking ID; the grassroot branch below flags
            // rows with IsGrassrootPlayer instead. Otherwise both branches build the same rows.
            if (IsElite)
            {
                r.Item2.ForEachIfNotNull(x =>
                {
                    grouped[0].Add(new TeamCardItemModel()
                    {
                        ID = x.ID,
                        Number = x.Number,
                        IsSubstitue = x.IsSubstitue,
                        HasDispensation = x.HasDispensation,
                        HasDispensationToPlaySameDay = x.HasDispensationToPlaySameDay,
                        IsSubstituteKeeper = x.IsSubstituteKeeper,
                        MatchTeamCardPlayer = x,
                        BookingId = x.BookingId,
                        ProfileImage = x.ProfileImage,
                        Person = new PersonDTO()
                        {
                            ID = x.PersonID,
                            FirstName = x.PersonFirstName,
                            LastName = x.PersonLastName,
                            BirthDate = x.PersonBirthDate,
                        },
                        SectionTitle = "Spillere"
                    });
                });
                // The placeholder row with NoneSetInfoItemID keeps the Spillere section visible
                // and later gets no title or icons. Only a real list goes through
                // SetFirstSubstitute, and the IsFirstSubstitue flag it leaves decides where the
                // divider goes.
                if (grouped[0].Empty())
                {
                    grouped[0].Add(new TeamCardItemModel()
                    {
                        ID = TeamCardItemModel.NoneSetInfoItemID,
                        SectionTitle = "Spillere"
                    });
                }
                else
                {
                    TeamCardItemModel.SetFirstSubstitute(grouped[0]);
                }

                // The first row, which may be the placeholder, marks the start of group 0.
                grouped[0].First().With(x =>
                {
                    x.GroupIndex = 0;
                    x.IsFirstInGroup = true;
                });
                // TeamCardPlayers holds the raw DTOs that update and delete look players up in,
                // and whose count drives the broadcast and the warnings.
                TeamCardPlayers = r.Item2;
            }
            else
            {
                r.Item2.ForEachIfNotNull(x =>
                {
                    grouped[0].Add(new TeamCardItemModel()
                    {
                        ID = x.ID,
                        Number = x.Number,
                        IsSubstitue = x.IsSubstitue,
                        HasDispensation = x.HasDispensation,
                        HasDispensationToPlaySameDay = x.HasDispensationToPlaySameDay,
                        IsSubstituteKeeper = x.IsSubstituteKeeper,
                        ProfileImage = x.ProfileImage,
                        Person = new PersonDTO()
                        {
                            ID = x.PersonID,
                            FirstName = x.PersonFirstName,
                            LastName = x.PersonLastName,
                            BirthDate = x.PersonBirthDate,
                        },
                        SectionTitle = "Spillere",
                        IsGrassrootPlayer = true,
                    });
                });
                if (grouped[0].Empty())
                {
                    grouped[0].Add(new TeamCardItemModel()
                    {
                        ID = TeamCardItemModel.NoneSetInfoItemID,
                        SectionTitle = "Spillere"
                    });
                }
                else
                {
                    TeamCardItemModel.SetFirstSubstitute(grouped[0]);
                }

                grouped[0].First().With(x =>
                {
                    x.GroupIndex = 0;
                    x.IsFirstInGroup = true;
                });
                TeamCardPlayers = r.Item2;
            }

            // The same count goes to a different channel depending on whose card this is.
            if (_isOpponent)
            {
                RxMessageBus.SendMessage(TeamCardPlayers.Count, "TeamCardOpponentPlayersChanged");
            }
            else
            {
                RxMessageBus.SendMessage(TeamCardPlayers.Count, "TeamCardPlayersChanged");
            }
        }

        var officialsGroup = grouped.Last();
        // Officials are listed only when the card's ShowOfficials flag, copied at construction, is
        // set; otherwise the group stays empty and nothing about officials is broadcast.
        if (_showOfficials && r.Item3 != null)
        {
            r.Item3.ForEachIfNotNull(x =>
            {
                officialsGroup.Add(new TeamCardItemModel()
                {
                    ID = x.Id,
                    AssignmentName = x.AssignmentName,
                    Person = x.Person,
                    SectionTitle = "Officials",
                    MatchTeamCardOfficial = x
                });
            });

            if (officialsGroup.Empty())
            {
                officialsGroup.Add(new TeamCardItemModel()
                {
                    ID = TeamCardItemModel.NoneSetInfoItemID,
                    SectionTitle = "Officials"
                });
            }

            officialsGroup.First().With(x =>
            {
                // GroupIndex is the group's size minus one; for example, three officials give the
                // first row 2, and a lone placeholder gives 0.
                x.GroupIndex = officialsGroup.Count - 1;
                x.IsFirstInGroup = true;
            });
            
            TeamCardOfficials = r.Item3;

            // Sends both the count and the full list of officials.
            if (_isOpponent)
            {
                RxMessageBus.SendMessage(TeamCardOfficials.Count, "TeamCardOpponentOfficialsChanged");
                RxMessageBus.SendMessage(TeamCardOfficials, "TeamCardOpponentOfficials");
            }
            else
            {
                RxMessageBus.SendMessage(TeamCardOfficials.Count, "TeamCardOfficialsChanged");
                RxMessageBus.SendMessage(TeamCardOfficials, "TeamCardOfficials");
            }
        }

        // A non-null player list always yields at least a placeholder, so any is false only when
        // the player list is null and no officials are shown. In that case TeamCardItems and
        // SectionedListItems keep their previous values.
        bool any = false;
        grouped.ForEach(x => any |= x.Any());
        if (any)
        {
            TeamCardItems = grouped;
            var tileIdentifier = TileIdentifier.TeamCardDisplayListItem;
            // Wrap splits the flattened rows into sections by SectionTitle; each wrapped row's
            // Payload is its TeamCardItemModel, cast back below.
            var sectionedItems = ListItemModelFactory.Wrap(grouped.Flatten(), "SectionTitle", tileIdentifier,
                new ListItemModelFactory.NoFormattingWrappingDataSource<string>());
            sectionedItems.Flatten().ForEach(x =>
            {
                var payload = (TeamCardItemModel)x.Payload;
                // The tap effect appears only on the own card, matching the selection handler's
                // early return for the opponent.
                x.TileConfiguration = new ControlConfiguration.ListItemTileConfiguration(tileIdentifier)
                {
                    ShowVisualClickEffect = !_isOpponent
                };
                // Placeholder rows keep the wrapping defaults: no title, subtitle or icons.
                if (payload.ID != TeamCardItemModel.NoneSetInfoItemID)
                {
                    x.Title = payload.Person.FullName;
                    if (payload.IsPlayer)
                    {
                        // Elite players show the full birth date and others only month and year,
                        // so a birth date in May 2010 shows as a full day-month-year value or as
                        // 05-2010.
                        x.Subtitle = payload.Person.BirthDate.ToString(payload.IsElitePlayer ? "dd.MM.yyyy" : "MM-yyyy");
                        
                        // Icons are added in a fixed order: R, RM, D, then the edit pencil on the
                        // own card. An own-card substitute keeper with a dispensation gets all
                        // four, while an opponent player with no flags gets null instead of an
                        // empty array.
                        List<ControlConfiguration.ListItemAccessoryConfiguration> accessories = [];
                        if (payload.IsSubstitue || payload.HasDispensationToPlaySameDay)
                        {
                            accessories.Add(ControlConfiguration.ListItemAccessoryConfiguration.ImageAccessory(new ImageReference("Teamcard_PlayerAttrib_R", ImageReference.ReferenceType.EmbeddedResource)));
                        }

                        if (payload.IsSubstituteKeeper)
                        {
                            accessories.Add(ControlConfiguration.ListItemAccessoryConfiguration.ImageAccessory(new ImageReference("Teamcard_PlayerAttrib_RM", ImageReference.ReferenceType.EmbeddedResource)));
                        }

                        if (payload.HasDispensation)
                        {
                            accessories.Add(ControlConfiguration.ListItemAccessoryConfiguration.ImageAccessory(new ImageReference("Teamcard_PlayerAttrib_D", ImageReference.ReferenceType.EmbeddedResource)));
                        }

                        if (!_isOpponent)
                        {
                            accessories.Add(ControlConfiguration.ListItemAccessoryConfiguration.ImageAccessory(new ImageReference("Pencil_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo)));
                        }

                        x.RightAccessories = accessories.Any() ? accessories.ToArray() : null;
                    }
                    else if (payload.IsOfficial)
                    {
                        x.Subtitle = payload.AssignmentName;
                        if (!_isOpponent)
                        {
                            // The bin icon matches selection of an official, which goes straight
                            // to the removal confirmation.
                            x.RightAccessories =
                            [
                                ControlConfiguration.ListItemAccessoryConfiguration.ImageAccessory(
                                    new ImageReference("RecycleBin_80", ImageReference.ReferenceType.EmbeddedResource,
                                        StyleManager.AppColor.CtaRed.ColorInfo))
                            ];
                        }
                    }
                }
            });
            
            // Inserts a dashed red divider before the flagged first substitute in each section.
            // With 11 starters followed by substitutes, FindIndex gives 11 and the divider lands
            // between row 11 and the first substitute. Sections without a flagged row, such as
            // Officials, are left as they are.
            for (var i = 0; i < sectionedItems.Count; i++)
            {
                var list = sectionedItems[i];
                var index = list.FindIndex(x => ((TeamCardItemModel)x.Payload).IsFirstSubstitue);
                if (index > -1)
                {
                    list.Insert(index, new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.ListDivider.ToString(),
                        TileConfiguration = new ControlConfiguration.ListDividerConfiguration(TileIdentifier.ListDivider)
                        {
                            IsDashed = true,
                            LineColor = StyleManager.AppColor.CtaRed.ColorInfo,
                            CellBackgroundColor = ColorInfo.Transparent,
                            LineThickness = 2
                        }
                    });
                }
            }
            
            SectionedListItems = sectionedItems;
        }

        // Pauses 750 ms only when BusyCount is exactly 1; the warning, update info and opponent
        // count steps run after it.
        if (BusyCount == 1)
        {
            await Task.Delay(750);
        }

        if (!_isOpponent)
        {
            if (IsElite)
            {
                try
                {
                    // With nullable rules, comparisons against null are false, so a missing young
                    // age counts no one and a missing minimum never warns. For example, a minimum
                    // of 14 with 12 players formats the total warning with 14 and 2. A minimum of
                    // 4 young players with 3 present formats the young warning with 4 and 1. The
                    // total check takes priority.
                    var countYoungPlayers = TeamCardPlayers.Count(p => p.PersonBirthDate.Age() < _youngAge);
                    if (TeamCardPlayers.Count < _minNoOfTotalPlayers)
                    {
                        WarningMessage = string.Format(_minNoOfTotalPlayersWarning, _minNoOfTotalPlayers,
                            _minNoOfTotalPlayers - TeamCardPlayers.Count);
                    }
                    else if (countYoungPlayers < _minNoOfYoungPlayers)
                    {
                        WarningMessage = string.Format(_minNoOfYoungPlayersWarning, _minNoOfYoungPlayers,
                            _minNoOfYoungPlayers - countYoungPlayers);
                    }
                    else
                    {
                        WarningMessage = null;
                    }
                }
                catch
                {
                    // Any exception, for instance TeamCardPlayers still being null when no player
                    // list came back, or a null format text, clears the warning instead of failing
                    // the load.
                    WarningMessage = null;
                }
            }

            if (getTeamCardPlayersImplCount == 1)
            {
                // Needs a non-zero timestamp and visible first and last names. The first line
                // carries the date and time; the second carries the editor's name.
                if (TeamCard.Updated.Ticks > 0 && TeamCard.UpdatedFirstName.HasVisibleCharacters() && TeamCard.UpdatedLastName.HasVisibleCharacters())
                {
                    UpdateInfo =
                    [
                        $"Sidst redigeret {TeamCard.Updated.ToString("dd/MM yyyy")} kl. {TeamCard.Updated.ToString("HH:mm")} af",
                        $"{TeamCard.UpdatedFirstName} {TeamCard.UpdatedLastName}"
                    ];
                }
                else
                {
                    UpdateInfo = null;
                }
            }
            else
            {
                // Later loads ask the match team card view model; UpdateInfo changes only when
                // that call returns, possibly after this load has finished.
                RefreshUpdateInfo();
            }
        }

        // Only the own card does this, once per instance, and only with a known opponent team; the
        // fetch passes no card type.
        if (!_isOpponent && !didLoadOpponentCounts && _opponentTeamID > 0)
        {
            var opponentResult = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(_match.MatchId, _poolID,
                _opponentTeamID, true, null);
            didLoadOpponentCounts = true;
            // An unparsed or empty response counts as zero players and zero officials.
            var opPlayers = opponentResult.Parsed && opponentResult.Single != null ? opponentResult.Single.Value.Item2?.Count ?? 0 : 0;
            var opOfficials = opponentResult.Parsed && opponentResult.Single != null ? opponentResult.Single.Value.Item3?.Count ?? 0 : 0;
            // Uses the channels the opponent instance itself sends on, so listeners get opponent
            // counts without that instance loading.
            RxMessageBus.SendMessage(opPlayers, "TeamCardOpponentPlayersChanged");
            RxMessageBus.SendMessage(opOfficials, "TeamCardOpponentOfficialsChanged");
        }

        // Every load that reaches this point ends with IsBusy and IsDirty false. grouped is
        // returned even when it had no rows and the list was left unchanged.
        IsBusy = false;
        IsDirty = false;
        return grouped;
    }

    /// <summary>
    /// Starts the fetch without awaiting it; a null result leaves UpdateInfo as it is.
    /// </summary>
    private void RefreshUpdateInfo()
    {
        Func<Task> task = async () =>
        {
            var t = await GlobalApp.GetMatchTeamCardViewModel().GetTeamUpdateInfo();
            if (t != null)
            {
                UpdateInfo =
                [
                    $"Sidst redigeret {t.Item1.ToString("dd/MM yyyy")} kl. {t.Item1.ToString("HH:mm")} af",
                    $"{t.Item2.FirstName} {t.Item2.LastName}"
                ];
            }
        };
        _ = task();
    }

    /// <summary>
    /// Saves the editor's values for the item's player, then reloads the list; it returns null when
    /// the player isn't on the card or the response can't be parsed.
    /// </summary>
    private async Task<ServiceResult<DBReturnDTO>> UpdatePlayerImpl(TeamCardItemModel item)
    {
        // Matches by person ID; more than one match makes SingleOrDefault throw, and no match
        // returns null without any request.
        var teamCardPlayer = TeamCardPlayers.SingleOrDefault(x => x.PersonID == item.Person.ID);
        if (teamCardPlayer != null)
        {
            RxInteraction.Command.ShowHudSpinner();
            // Values come from the stored editor, not from the item, so this relies on a player
            // row having been selected first. HasMatchesSameDay carries the card's
            // IsMatchTeamCardCanCopy flag.
            var response = await new ServiceProxy<string>("UpdateMatchTeamCardPlayer2").Post(new PostPayload()
                .AddItem("ID", teamCardPlayer.ID)
                .AddItem("Number", _editPlayerAttributesInteraction.EditorPlayerNumberSelected)
                .AddItem("IsSubstitute", _editPlayerAttributesInteraction.EditorIsSubstituteSelected)
                .AddItem("HasDispensation", _editPlayerAttributesInteraction.EditorHasDispensationSelected)
                .AddItem("IsSubstituteKeeper", _editPlayerAttributesInteraction.EditorIsSubstituteKeeperSelected)
                .AddItem("HasDispensationToPlaySameDay",
                    _editPlayerAttributesInteraction.EditorHasDispensationToPlaySameDaySelected)
                .AddItem("User", AuthorizationUtils.LocalUser.UserID)
                .AddItem("HasMatchesSameDay", TeamCard.IsMatchTeamCardCanCopy));
            RxInteraction.Command.DismissHud();
            Console.WriteLine(response);
            
            // The raw response string is wrapped so that Parsed and DBReturn can be checked.
            var result = new ServiceResult<DBReturnDTO>(new DBReturnDTO(response));
            if (result.Parsed)
            {
                if (result.DBReturn.IsSuccess)
                {
                    // On success the editor closes, the new number is mirrored into
                    // TeamCard.Players so the cached card matches without refetching it, and the
                    // list reloads.
                    _editPlayerAttributesInteraction?.Exit?.Invoke();
                    try
                    {
                        if (TeamCard != null && TeamCard.Players.NotNullAndAny())
                        {
                            var c = TeamCard.Players.SingleOrDefault(x => x.ID == teamCardPlayer.ID);
                            if (c != null)
                            {
                                c.Number = _editPlayerAttributesInteraction.EditorPlayerNumberSelected;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        e.WriteToConsole();
                    }
                    // Awaited, so the command completes only after the list is rebuilt; this load
                    // counts as a later one, so UpdateInfo is refreshed from the service.
                    await GetTeamCardPlayersImpl();
                }
                else
                {
                    if (result.DBReturn.Message.HasVisibleCharacters())
                    {
                        RxInteraction.Command.ShowAlertDialog(result.DBReturn.Message, TXT.Get("info"),
                            TXT.Get("ok"));
                    }
                }

                return result;
            }
            
            // An unparsed response shows an alert and falls through to null.
            RxInteraction.Command.ShowAlertDialog(TXT.Get("response_parse_error"));
        }

        return null;
    }

    /// <summary>
    /// Removes the item's player from the card, zeroes its number locally, reloads and broadcasts
    /// the removal; it returns null when the player isn't found or the response can't be parsed.
    /// </summary>
    private async Task<ServiceResult<DBReturnDTO>> DeletePlayerImpl(TeamCardItemModel item)
    {
        var teamCardPlayer = TeamCardPlayers.SingleOrDefault(x => x.PersonID == item.Person.ID);
        if (teamCardPlayer != null)
        {
            RxInteraction.Command.ShowHudSpinner();
            var response = await ServiceAPI.MatchTeamCard.DeleteMatchTeamCardPlayer2(teamCardPlayer.ID,
                AuthorizationUtils.LocalUser.UserID, TeamCard.IsMatchTeamCardCanCopy);
            RxInteraction.Command.DismissHud();
            
            var result = new ServiceResult<DBReturnDTO>(response);
            if (result.Parsed)
            {
                if (result.DBReturn.IsSuccess)
                {
                    // Zeroes the number on both local copies, the TeamCardPlayers entry and the
                    // cached card's entry, before the reload replaces TeamCardPlayers.
                    teamCardPlayer.Number = 0;
                    var teamCardPlayerDto = TeamCard.Players?.SingleOrDefault(x => x.ID == teamCardPlayer.ID);
                    if (teamCardPlayerDto != null)
                    {
                        teamCardPlayerDto.Number = 0;
                    }

                    _editPlayerAttributesInteraction?.Exit?.Invoke();
                    await GetTeamCardPlayersImpl();
                    // Sent after the reload, carrying this RuntimeID and the removed person's ID.
                    MessageBus.Current.SendMessage<(string, long)>((RuntimeID, teamCardPlayer.PersonID),
                        "TeamCardPlayerPersonRemoved");
                }
                else
                {
                    if (result.DBReturn.Message.HasVisibleCharacters())
                    {
                        RxInteraction.Command.ShowAlertDialog(result.DBReturn.Message, TXT.Get("info"),
                            TXT.Get("ok"));
                    }
                }

                return result;
            }
            
            RxInteraction.Command.ShowAlertDialog(TXT.Get("response_parse_error"));
        }

        return null;
    }

    /// <summary>
    /// Removes the item's official from the card by the official entry's Id, matched through the
    /// person's ID. On success it follows the player deletion's path, without any local number
    /// change.
    /// </summary>
    private async Task<ServiceResult<DBReturnDTO>> DeleteOfficialImpl(TeamCardItemModel item)
    {
        var teamCardOfficial = TeamCardOfficials.SingleOrDefault(x => x.Person.ID == item.Person.ID);
        if (teamCardOfficial != null)
        {
            RxInteraction.Command.ShowHudSpinner();
            var response = await new ServiceProxy<string>("DeleteMatchTeamCardPerson").Post(new PostPayload()
                .AddItem("Id", teamCardOfficial.Id)
                .AddItem("User", AuthorizationUtils.LocalUser.UserID)
                .AddItem("HasMatchesSameDay", TeamCard.IsMatchTeamCardCanCopy));
            RxInteraction.Command.DismissHud();
            Console.WriteLine(response);
            
            var result = new ServiceResult<DBReturnDTO>(new DBReturnDTO(response));
            if (result.Parsed)
            {
                if (result.DBReturn.IsSuccess)
                {
                    // Closes any open player editor, reloads, then broadcasts the removed
                    // official's person ID with this RuntimeID.
                    _editPlayerAttributesInteraction?.Exit?.Invoke();
                    await GetTeamCardPlayersImpl();
                    MessageBus.Current.SendMessage<(string, long)>((RuntimeID, teamCardOfficial.Person.ID),
                        "TeamCardOfficialPersonRemoved");
                }
                else
                {
                    if (result.DBReturn.Message.HasVisibleCharacters())
                    {
                        RxInteraction.Command.ShowAlertDialog(result.DBReturn.Message, TXT.Get("info"),
                            TXT.Get("ok"));
                    }
                }

                return result;
            }
            
            RxInteraction.Command.ShowAlertDialog(TXT.Get("response_parse_error"));
        }

        return null;
    }
}
