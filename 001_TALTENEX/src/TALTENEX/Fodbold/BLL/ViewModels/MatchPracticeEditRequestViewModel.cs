/*
 * Drives a form for creating or editing a practice-match request: it loads the user's clubs and
 * teams, narrows each later choice from the one before it, validates the filled-in request and
 * sends it to the match-practice service. SetupRX wires a cascade of property watchers: a club
 * choice loads row tournaments and stadiums and may set the team, the team loads match times,
 * gender filters the tournaments, and the tournaments yield divisions, then levels, then field
 * types. The shared initializing flag makes the first pass restore choices from the passed-in
 * request, while later passes choose anew from the narrowed options. The picker properties return
 * copies of the loaded lists, usually with an Id -1 "not chosen" entry in front, and SaveRequest
 * broadcasts a list-dirty message after a parsed response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Splat;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public class MatchPracticeEditRequestViewModel : ViewModelBase
{
    /// <summary>
    /// Members take the default numbering None = 0, HomeTeam = 1, AwayTeam = 2, TeamsSplit = 3,
    /// Organizer = 4; SettlementPickerValues casts them to ints for the option Ids and does not
    /// offer None.
    /// </summary>
    public enum Settlement { None, HomeTeam, AwayTeam, TeamsSplit, Organizer }

    /// <summary>
    /// Filled once by UserAccount.ReadUserAndPerson in the constructor; personId selects which
    /// clubs and teams are loaded, and userId is sent with the saved request.
    /// </summary>
    readonly int userId;
    readonly long personId;
    readonly bool userLoggedIn;

    /// <summary>
    /// The request object passed to the constructor; during initialization the watchers look up the
    /// stadium, tournament team, level and field type from it, so an edited request reopens with
    /// its stored choices.
    /// </summary>
    MatchRequestDTO sourceRequest;
    /// <summary>
    /// Every team returned for the person across all clubs; the club watcher and
    /// PrimaryTeamPickerValues filter it by the selected club's ClubGUID.
    /// </summary>
    List<HOTeamDTO> allTeams;
    /// <summary>
    /// Row tournaments for the club's union before gender filtering, kept so that a gender change
    /// can refilter without another service call; null when the call fails or returns nothing.
    /// </summary>
    List<PracticeMatchRowTournamentDTO> allPracticeMatchRowTournaments;

    #region Properties
    [Reactive]
    public MatchRequestDTO Request { get; set; }
    [Reactive]
    public List<ClubDTO> Clubs { set; get; }
    [Reactive]
    public TeamPoolRowTournamentDTO SelectedTeamPoolRowTournament { set; get; }
    [Reactive]
    public List<TeamPracticeMatchTimeDTO> TeamPracticeMatchTimes { set; get; }
    [Reactive]
    public List<PracticeMatchRowTournamentDTO> PracticeMatchRowTournaments { set; get; }
    [Reactive]
    public List<DivisionDTO> Divisions { set; get; }
    [Reactive]
    public List<StadiumFieldTypeDTO> FieldTypes { set; get; }
    [Reactive]
    public List<PracticeLevelDTO> Levels { set; get; }
    [Reactive]
    public List<Stadium> Stadiums { set; get; }
    [Reactive]
    public string RequestDateDisplay { set; get; }
    [Reactive]
    public string RequestTimeDisplay { set; get; }

    /// <summary>
    /// Works on a copy of Clubs, so inserting the placeholder never changes the loaded list. The Id
    /// -1 "not chosen" entry appears only while no club is selected, and an empty or missing list
    /// shows a toast and yields null.
    /// </summary>
    public List<ClubDTO> ClubPickerValues
    {
        get
        {
            var clubList = Clubs?.ToList();
            if (clubList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "clubs"]));
                return null;
            }
            if (Request.Club == null)
            {
                clubList.Insert(0, new ClubDTO { Name = TXT.Get("not_chosen"), ID = -1 });
            }
            return clubList;
        }
    }
    /// <summary>
    /// Reads Request.Club.ClubGUID and allTeams directly, so it expects a club to be chosen and the
    /// teams to have been loaded by GetClubsAndTeams first.
    /// </summary>
    public List<HOTeamDTO> PrimaryTeamPickerValues
    {
        get
        {
            var teamList = allTeams.Where(x => x.ClubGUID == Request.Club.ClubGUID).ToList();
            if (teamList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "teams"]) + Environment.NewLine + TXT.Get(["choose", "club", "first"]));
                return null;
            }
            if (Request.Team == null)
            {
                teamList.Insert(0, new HOTeamDTO(-1, TXT.Get("not_chosen")));
            }
            return teamList;
        }
    }
    /// <summary>
    /// Options come from the selected team's own TeamPoolRowTournaments; the placeholder depends on
    /// SelectedTeamPoolRowTournament rather than on a Request field.
    /// </summary>
    public List<TeamPoolRowTournamentDTO> TournamentTeamPickerValues
    {
        get
        {
            var trptList = Request.Team?.TeamPoolRowTournaments?.ToList();
            if (trptList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "teams"]) + Environment.NewLine + TXT.Get(["choose", "primary_team", "first"]));
                return null;
            }
            if (SelectedTeamPoolRowTournament == null)
            {
                trptList.Insert(0, new TeamPoolRowTournamentDTO { Id = -1, RowPoolName = TXT.Get("not_chosen") });
            }
            return trptList;
        }
    }
    public List<DivisionDTO> DivisionPickerValues
    {
        get
        {
            var divisionList = Divisions?.ToList();
            if (divisionList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "age_groups"]));
                return null;
            }
            if (Request.Division == null)
            {
                divisionList.Insert(0, new DivisionDTO { Id = -1, Name = TXT.Get("not_chosen") });
            }
            return divisionList;
        }
    }
    public List<PracticeLevelDTO> PracticeLevelPickerValues
    {
        get
        {
            var levelList = Levels?.ToList();
            if (levelList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "levels"]) + Environment.NewLine + TXT.Get(["choose", "age_group", "first"]));
                return null;
            }
            if (Request.Level == null)
            {
                levelList.Insert(0, new PracticeLevelDTO { Id = -1, Name = TXT.Get("not_chosen") });
            }
            return levelList;
        }
    }
    public List<StadiumFieldTypeDTO> FieldTypePickerValues
    {
        get
        {
            var ftfieldList = FieldTypes?.ToList();
            if (ftfieldList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "field_types"]) + Environment.NewLine + TXT.Get(["choose", "level", "first"]));
                return null;
            }
            if (Request.FieldType == null)
            {
                ftfieldList.Insert(0, new StadiumFieldTypeDTO { Id = -1, Name = TXT.Get("not_chosen") });
            }
            return ftfieldList;
        }
    }
    public List<string> RefereePickerValues
    {
        get => new List<string> { "Ingen (vi sørger selv for dommer)", "Dommer (påsættes af lokalunionen)", "Dommertrio (påsættes af lokalunionen)" };
    }
    /// <summary>
    /// Always five entries, rebuilt on every read: the -1 placeholder followed by the enum values 1
    /// to 4.
    /// </summary>
    public List<PracticeSettlementTypeDTO> SettlementPickerValues
    {
        get => new List<PracticeSettlementTypeDTO>
        {
            new PracticeSettlementTypeDTO { Id = -1, Name = TXT.Get("not_chosen") },
            new PracticeSettlementTypeDTO { Id = (int)Settlement.HomeTeam, Name = "Hjemmeholdet betaler" },
            new PracticeSettlementTypeDTO { Id = (int)Settlement.AwayTeam, Name = "Udeholdet betaler" },
            new PracticeSettlementTypeDTO { Id = (int)Settlement.TeamsSplit, Name = "Hjemmehold/udehold deler" },
            new PracticeSettlementTypeDTO { Id = (int)Settlement.Organizer, Name = "Arrangør betaler" }
        };
    }
    /// <summary>
    /// Unlike the other pickers, this one inserts the placeholder even when a stadium is already
    /// selected. Its Id is the string "-1" because Stadium uses string Ids.
    /// </summary>
    public List<Stadium> StadiumPickerValues
    {
        get
        {
            var stadiumList = Stadiums?.ToList();
            if (stadiumList.NullOrEmpty())
            {
                RxInteraction.Command.ShowToast(TXT.Get(["none_available", "venues"]) + Environment.NewLine + TXT.Get(["choose", "club", "first"]));
                return null;
            }
            stadiumList.Insert(0, new Stadium { Id = "-1", Name = TXT.Get("not_chosen") });
            return stadiumList;
        }
    }
    public string RefereeInfo
    {
        get => "Vær opmærksom på at træningskampe med dommer skal være godkendt af begge parter senest 5 dage inden kampens afvikling.\n\nHvis I vælger 'Dommer' eller 'Dommertrio' sørger lokalunionen for at påsætte dommer/dommere. Dommeren får så sin godtgørelse fra lokalunionen, og I vælger selv, om hjemmehold, udehold eller begge hold efterfølgende skal modtage faktura for dommerudgiften fra lokalunionen";
    }
    /// <summary>
    /// Chooses the label from Request.Id: a positive Id means an existing request is being updated,
    /// and zero or less means a new one is being created.
    /// </summary>
    public string SubmitButtonTitle
    {
        get => Request.Id > 0 ? "Opdater" : "Opret";
    }
    public bool IsEditing { get; private set; }
    #endregion

    #region Commands
    public ReactiveCommand<Unit, (List<ClubDTO>, List<HOTeamDTO>)> GetClubsAndTeams { private set; get; }
    public ReactiveCommand<Unit, List<TeamPracticeMatchTimeDTO>> GetTeamPracticeMatchTimes { private set; get; }
    public ReactiveCommand<Unit, DBReturnDTO> SaveRequest { private set; get; }
    #endregion

    #region Constructors
    /// <summary>
    /// A new request starts with IsLocalRef set, which the settlement checks in SaveRequestImpl
    /// treat as needing no settlement type.
    /// </summary>
    public MatchPracticeEditRequestViewModel() : this(new MatchRequestDTO { IsLocalRef = true }) { }
    public MatchPracticeEditRequestViewModel(MatchRequestDTO request)
    {
        // The commands are created before SetupRX because the team watcher executes
        // GetTeamPracticeMatchTimes as soon as it subscribes with a non-null team.
        GetClubsAndTeams = ReactiveCommand.CreateFromTask(GetClubsAndTeamsImpl);
        GetTeamPracticeMatchTimes = ReactiveCommand.CreateFromTask(GetTeamPracticeMatchTimesImpl);
        SaveRequest = ReactiveCommand.CreateFromTask(SaveRequestImpl);

        // Get user/person
        UserAccount.ReadUserAndPerson(out userId, out personId, out userLoggedIn);

        // A positive Id marks an existing request. That request is edited through its Copy()
        // result while sourceRequest keeps the passed object; a new request is edited as passed.
        IsEditing = request?.Id > 0;
        sourceRequest = request;
        Request = IsEditing ? sourceRequest.Copy() : sourceRequest;

        ViewTitle = Request.Id > 0 ? "Rediger ønske" : "Opret ønske";
        ViewSubtitle = "Opret dit træningskampsønske ved at udfylde nedenstående. Ønsket vil derefter kunne ses af andre personer, der også har klubhvervet 'træningskampopretter'";

        SetupRX();
    }
    /// <summary>
    /// True until the club watcher finishes its first successful run. While it is set, the watchers
    /// restore earlier choices by Id instead of choosing anew, and an exception in that run leaves
    /// it true.
    /// </summary>
    bool initializing = true;
    void SetupRX()
    {
        // Skip(1) drops the value WhenAnyValue emits on subscription, and SkipWhile drops leading
        // nulls. This handler therefore runs only after a club is assigned later, for example by
        // GetClubsAndTeamsImpl or by the user.
        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Club)
            .Skip(1)
            .SkipWhile(x => x == null)
            .Subscribe(async x =>
            {
                try
                {
                    if (x == null) return;

                    // Set primary team (if unambiguous)
                    if (allTeams.NotNullAndAny())
                    {
                        // Picks the only team when the selected club has exactly one. Otherwise it
                        // keeps the current team only if its Id is found among the club's teams,
                        // and clears it if not. SingleOrDefault throws if two teams share that Id.
                        var clubTeams = allTeams.Where(y => y.ClubGUID == x.ClubGUID).ToList();
                        Request.Team = clubTeams.Count == 1
                            ? clubTeams.First()
                            : clubTeams.SingleOrDefault(y => y.Id == Request.Team?.Id);
                    }

                    // Set PracticeMatchRowTournaments
                    (bool success, var list, _) = await ServiceAPI.MatchPractice.GetPracticeMatchRowTournamentList(x.Union.Id);
                    allPracticeMatchRowTournaments = success && list.NotNullAndAny() ? list : null;
                    PracticeMatchRowTournaments = allPracticeMatchRowTournaments?.Where(y => y.Gender == Request.Gender).ToList();

                    // Set stadiums 
                    (bool success2, var stadiumList, _) = await ServiceAPI.Stadium.GetStadiumsByClub(x.ID);
                    Stadiums = success2 && stadiumList.NotNullAndAny() ? stadiumList : null;

                    // Set requested stadium
                    if (initializing && sourceRequest.Stadium != null)
                    {
                        Request.Stadium = Stadiums?.SingleOrDefault(y => y.Id == sourceRequest.Stadium.Id);
                    }

                    initializing = false;
                    return;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return;
                }
            }));

        // There is no Skip(1) here, so a request opened with a team fires at once. Each non-null
        // team reloads the match times. The stored tournament team is restored only during
        // initialization, when the request has a positive TeamPoolRowTournamentId and the team has
        // options; any other team change clears the selection.
        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Team)
            .SkipWhile(x => x == null)
            .Subscribe(x =>
            {
                if (x != null) GetTeamPracticeMatchTimes.Execute().Subscribe();
                if (initializing && Request.TeamPoolRowTournamentId > 0 && x != null && x.TeamPoolRowTournaments.NotNullAndAny())
                {
                    SelectedTeamPoolRowTournament = x.TeamPoolRowTournaments.SingleOrDefault(y => y.Id == sourceRequest.TeamPoolRowTournamentId);
                }
                else
                {
                    SelectedTeamPoolRowTournament = null;
                }
            }));

        // Fires on subscription too, so PracticeMatchRowTournaments is filtered as soon as the
        // unfiltered list exists; while allPracticeMatchRowTournaments is null, it becomes null.
        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Gender)
            .Subscribe(x =>
            {
                PracticeMatchRowTournaments = allPracticeMatchRowTournaments?.Where(y => y.Gender == x).ToList();
                Console.WriteLine("Gender was set to " + x.DisplayName());
            }));

        // Each new tournament list resets Levels and FieldTypes to empty lists before divisions
        // are rebuilt. Divisions are the tournaments' distinct divisions by Id: tournaments in
        // divisions 4, 4 and 9 give the two divisions 4 and 9. An empty list leaves Divisions and
        // Request.Division as they were.
        valueObservables.Add(this
            .WhenAnyValue(x => x.PracticeMatchRowTournaments)
            .SkipWhile(x => x == null)
            .Subscribe(x =>
            {
                Levels = new List<PracticeLevelDTO>();
                FieldTypes = new List<StadiumFieldTypeDTO>();
                if (x.NotNullAndAny())
                {
                    Divisions = x.Select(y => y.Division).DistinctBy(y => y.Id).ToList();
                    if (initializing)
                    {
                        // During initialization the current division is swapped for the instance
                        // with the same Id from the new list, or for null if it is absent;
                        // DistinctBy keeps SingleOrDefault from meeting two matches.
                        Request.Division = Divisions.SingleOrDefault(y => y.Id == Request.Division?.Id);
                    }
                    else
                    {
                        Request.Division = Divisions.FirstIfSingleElementOrDefault();
                    }
                }
            }));

        // Levels are the distinct levels of the tournaments in the chosen division. With
        // tournaments (division 7, level 1), (7, 1), (7, 2) and (8, 3) and division 7 chosen, the
        // levels are 1 and 2. Once a division has been seen, a later null passes SkipWhile and
        // clears Levels and Request.Level, which in turn clears the field types.
        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Division)
            .SkipWhile(x => x == null)
            .Subscribe(x =>
            {
                if (x != null && PracticeMatchRowTournaments.NotNullAndAny())
                {
                    Levels = PracticeMatchRowTournaments.Where(y => y.Division?.Id == x.Id).Select(y => y.PracticeLevel).DistinctBy(y => y.Id).ToList();
                    if (initializing)
                    {
                        // Restoring uses sourceRequest's level Id rather than Request's, so the
                        // passed-in choice is found again in the new list.
                        Request.Level = Levels.SingleOrDefault(y => y.Id == sourceRequest.Level?.Id);
                    }
                    else
                    {
                        Request.Level = Levels.FirstIfSingleElementOrDefault();
                    }
                }
                else
                {
                    Levels = null;
                    Request.Level = null;
                }
            }));

        // Field types are the distinct ones among tournaments that match both the current
        // Request.Division and this level. The handler reads Request.Division.Id, so it relies on
        // a division being chosen whenever a level is.
        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Level)
            .SkipWhile(x => x == null)
            .Subscribe(x =>
            {
                if (x != null && PracticeMatchRowTournaments.NotNullAndAny())
                {
                    FieldTypes = PracticeMatchRowTournaments.Where(y => y.Division?.Id == Request.Division.Id && y.PracticeLevel.Id == x.Id).Select(y => y.FieldType).DistinctBy(y => y.Id).ToList();
                    if (initializing)
                    {
                        Request.FieldType = FieldTypes.SingleOrDefault(y => y.Id == sourceRequest.FieldType?.Id);
                    }
                    else
                    {
                        Request.FieldType = FieldTypes.FirstIfSingleElementOrDefault();
                    }
                }
                else
                {
                    FieldTypes = null;
                    Request.FieldType = null;
                }
            }));

        // Date and time are kept as display strings. Both watchers fire on subscription, so the
        // labels are filled from the start.
        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Date)
            .Subscribe(x =>
            {
                RequestDateDisplay = FormatDateDisplay(x);
            }));

        valueObservables.Add(this
            .WhenAnyValue(x => x.Request.Time)
            .Subscribe(x =>
            {
                RequestTimeDisplay = FormatTimeDisplay(x);
            }));
    }
    #endregion

    #region Implementations
    /// <summary>
    /// Loads clubs and teams for personId in one call. With exactly one club it selects that club;
    /// otherwise an already set club is replaced by the loaded club with the same ID, or by null if
    /// none matches. Either assignment can start the club watcher.
    /// </summary>
    async Task<(List<ClubDTO>, List<HOTeamDTO>)> GetClubsAndTeamsImpl()
    {
        try
        {
            IsBusy = true;
            (var clubs, var teams, var dbret) = await ServiceAPI.MatchPractice.GetPracticeMatchClubTeamTournamentList(personId);
            if (dbret != null && dbret.IsSuccess)
            {
                Clubs = clubs;
                allTeams = teams;
                if (Clubs.NotNullAndAny() && Clubs.Count == 1)
                {
                    Request.Club = Clubs.First();
                }
                else if (Request.Club != null)
                {
                    Request.Club = Clubs.SingleOrDefault(x => x.ID == Request.Club.ID);
                }
            }
            else
            {
                Clubs = new List<ClubDTO>();
                allTeams = new List<HOTeamDTO>();
            }
            IsBusy = false;
            return (Clubs, allTeams);
        }
        catch (Exception e)
        {
            IsBusy = false;
            Console.WriteLine(e.Message);
            return (new List<ClubDTO>(), new List<HOTeamDTO>());
        }
    }
    /// <summary>
    /// Returns null when no club or team is chosen, or on an exception. It returns an empty list
    /// when the service reports failure or no rows, and only this service path stores the result in
    /// TeamPracticeMatchTimes.
    /// </summary>
    async Task<List<TeamPracticeMatchTimeDTO>> GetTeamPracticeMatchTimesImpl()
    {
        try
        {
            if (Request == null || Request.Club == null || Request.Team == null)
            {
                return null;
            }
            (var success, var list, var message) = await ServiceAPI.MatchPractice.GetTeamPracticeMatchTime(Request.Team.Id, Request.Club.ClubGUID);
            return TeamPracticeMatchTimes = success && list.NotNullAndAny() ? list : new List<TeamPracticeMatchTimeDTO>();
        }
        catch
        {
            return null;
        }
    }
    /// <summary>
    /// Checks fields in a fixed order and stops at the first gap with a toast, returning null
    /// without calling the service. The order is club, team, division, level, field type, title,
    /// settlement, stadium and play time.
    /// </summary>
    async Task<DBReturnDTO> SaveRequestImpl()
    {
        try
        {
            if (Request.Club == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge klub");
                return null;
            }
            if (Request.Team == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge stamhold");
                return null;
            }
            if (Request.Division == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge aldersgruppe");
                return null;
            }
            if (Request.Level == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge niveau");
                return null;
            }
            if (Request.FieldType == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge banetype");
                return null;
            }
            if (Request.Title.IsNullEmptyOrWhiteSpace())
            {
                RxInteraction.Command.ShowToast("Du skal angive en overskrift");
                return null;
            }
            // Together these two checks require a settlement type whenever IsLocalRef is false,
            // whether IsRefereeTrio is set or not.
            if (!Request.IsLocalRef && !Request.IsRefereeTrio && Request.SettlementType == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge dommerafregning");
                return null;
            }
            if (!Request.IsLocalRef && Request.IsRefereeTrio && Request.SettlementType == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge dommerafregning");
                return null;
            }
            if (Request.Stadium == null)
            {
                RxInteraction.Command.ShowToast("Du mangler at vælge spillested");
                return null;
            }
            // DateTime.MinValue and TimeSpan.Zero count as unset, so a play time of exactly
            // midnight is also rejected.
            if (Request.Date == DateTime.MinValue || Request.Time == TimeSpan.Zero)
            {
                RxInteraction.Command.ShowToast("Du skal angive et spilletidspunkt");
                return null;
            }

            IsBusy = true;
            DBReturnDTO result = await ServiceAPI.MatchPractice.SaveTeamPracticeMatchRequest(Request, userId);

            IsBusy = false;
            // A parsed response, successful or not, marks the request list dirty through
            // MessageBus. On success the HUD is shown and the method waits 750 ms before returning
            // the result. An unparsed response shows only the parse error alert.
            if (result.Parsed)
            {
                if (result.IsSuccess)
                {
                    RxInteraction.Command.ShowHudSuccess(result.Message);
                    await Task.Delay(750);
                }
                else
                {
                    RxInteraction.Command.ShowAlertDialog(result.Message, TXT.Get("error"), TXT.Get("ok"));
                }
                MessageBus.Current.SendMessage(true, "MatchPracticeMatchRequestListDirty");
            }
            else
            {
                RxInteraction.Command.ShowAlertDialog(TXT.Get("response_parse_error"), TXT.Get("error"), TXT.Get("ok"));
            }
            return result;
        }
        catch
        {
            IsBusy = false;
            RxInteraction.Command.ShowAlertDialog(TXT.Get("update_error"), TXT.Get("error"), TXT.Get("ok"));
            return null;
        }
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Zero or negative ticks, such as a default DateTime, give the "not_specified" text. Other
    /// dates render as a two-digit day, a two-digit month and a four-digit year separated by
    /// dashes.
    /// </summary>
    string FormatDateDisplay(DateTime dt)
    {
        return dt.Ticks <= 0 ? TXT.Get("not_specified") : dt.ToString("dd-MM-yyyy");
    }
    string FormatTimeDisplay(TimeSpan ts)
    {
        return ts.Ticks <= 0 ? TXT.Get("not_specified") : ts.ToHHMMDisplay();
    }
    #endregion
}
