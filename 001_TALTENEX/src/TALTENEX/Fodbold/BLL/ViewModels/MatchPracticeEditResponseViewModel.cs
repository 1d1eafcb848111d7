/*
 * View model for creating or editing a bid on a practice match request, built as a chain of
 * dependent pickers. The constructor starts a background load of divisions and then clubs and
 * teams, and SetupRX links the selections. A club selection resets or restores the team, and it
 * fetches the club's union tournament rows. The gender filters those rows. Rows with entries pick
 * a division, and the division narrows the practice levels. While `initializing` is true and an
 * existing bid is being edited, each step restores the saved choice instead of clearing it.
 * SaveResponseImpl checks the four required selections before calling the service.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using static AlreTor.BLL.RxUI.RxInteraction;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using Splat;

namespace TALTENEX.Fodbold.BLL.ViewModels //Name space from folder
{
    public class MatchPracticeEditResponseViewModel : ViewModelBase
    {
        private const string PageInfo = "Du har mulighed for at byde ind på kampen ved at udfylde dine holdinfo";

        /// <summary>
        /// Filled once by UserAccount.ReadUserAndPerson in the constructor; userId is sent with the
        /// save and personId selects which clubs and teams are loaded.
        /// </summary>
        private readonly int userId;
        private readonly long personId;
        private readonly int requestId;

        /// <summary>
        /// When editing, this is a copy of the caller's request, so restoring and saving never
        /// touch the caller's object; when creating, it is the caller's instance itself.
        /// </summary>
        private MatchRequestDTO sourceRequest;
        private MatchResponseDTO sourceResponse;
        /// <summary>
        /// Every team returned for the person across all clubs; PrimaryTeamPickerValues filters it
        /// down to the selected club on each read.
        /// </summary>
        private List<HOTeamDTO> allTeams;
        /// <summary>
        /// Unfiltered tournament rows for the selected club's union, kept so a gender change can
        /// re-filter without another service call; null when the fetch fails or returns nothing.
        /// </summary>
        private List<PracticeMatchRowTournamentDTO> allPracticeMatchRowTournaments;

        #region Bindable values

        [Reactive]
        public bool IsBusyGettingClubsAndTeams { get; set; }

        [Reactive]
        public bool IsBusyGettingDivisions { get; set; }

        [Reactive]
        public ClubDTO SelectedClub { get; set; }

        [Reactive]
        public HOTeamDTO SelectedTeam { get; set; }

        [Reactive]
        public TeamPoolRowTournamentDTO SelectedTeamPoolRowTournament { get; set; }

        [Reactive]
        public FodaGender SelectedGender { get; set; }   

        [Reactive]
        public DivisionDTO SelectedDivision { get; set; }

        [Reactive]
        public PracticeLevelDTO SelectedPracticeLevel { get; set; }

        [Reactive]
        public List<ClubDTO> Clubs { get; set; }

        [Reactive]
        public List<PracticeMatchRowTournamentDTO> PracticeMatchRowTournaments { get; set; }

        [Reactive]
        public List<DivisionDTO> Divisions { get; set; }

        [Reactive]
        public List<PracticeLevelDTO> PracticeLevels { get; set; }

        [Reactive]
        public List<HOTeamDTO> Teams { get; set; }

        [Reactive]
        public bool? SaveSuccess { get; set; }

        [Reactive]
        public string SaveErrorMessage { get; set; }

        #endregion

        #region Readonly values

        /// <summary>
        /// Each read copies Clubs with ToList, so inserting the placeholder never alters Clubs
        /// itself. Example: two clubs and no selection give three entries, the first being
        /// "not_chosen" with ID -1. Once a club is chosen, only the two real clubs are returned. An
        /// empty or null list shows a toast on every read and returns null.
        /// </summary>
        public List<ClubDTO> ClubPickerValues
        { get
            {
                var list = Clubs?.ToList();
                if (list.NullOrEmpty())
                {
                    Command.ShowToast(TXT.Get("none_available", "clubs"));
                    return null;
                }

                if (SelectedClub == null)
                {
                    list.Insert(0, new ClubDTO()
                    {
                        Name = TXT.Get("not_chosen"),
                        ID = -1
                    });
                }
                return list;
            }
        }

        public List<HOTeamDTO> PrimaryTeamPickerValues
        { get
            {
                // With no club selected the list is null, so the toast asking to choose a club
                // first is shown.
                var list = SelectedClub == null ? null : allTeams?.Where(x => x.ClubGUID == SelectedClub.ClubGUID).ToList();
                if (list.NullOrEmpty())
                {
                    Command.ShowToast(TXT.Get("none_available", "teams") + Environment.NewLine + TXT.Get("choose", "club", "first"));
                    return null;
                }

                if (SelectedTeam == null)
                {
                    list.Insert(0, new HOTeamDTO(-1, TXT.Get("not_chosen")));
                }
                return list;
            }
        }

        public List<TeamPoolRowTournamentDTO> TournamentTeamPickerValues
        {
            get
            {
                // Tournament teams come from the selected team's own TeamPoolRowTournaments, not
                // from a separate load.
                var list = SelectedTeam?.TeamPoolRowTournaments?.ToList();
                if (list.NullOrEmpty())
                {
                    Command.ShowToast(TXT.Get("none_available", "teams") + Environment.NewLine + TXT.Get("choose", "primary_team", "first"));
                    return null;
                }

                if (SelectedTeamPoolRowTournament == null)
                {
                    list.Insert(0, new TeamPoolRowTournamentDTO() {
                        Id = -1,
                        RowPoolName = TXT.Get("not_chosen")
                    });
                }
                return list;
            }
        }

        public List<DivisionDTO> DivisionPickerValues
        {
            get
            {
                var list = Divisions?.ToList();
                if (list.NullOrEmpty())
                {
                    Command.ShowToast(TXT.Get("none_available", "age_groups"));
                    return null;
                }

                if (SelectedDivision == null)
                {
                    list.Insert(0, new DivisionDTO()
                    {
                        Id = -1,
                        Name = TXT.Get("not_chosen")
                    });
                }
                return list;
            }
        }

        public List<PracticeLevelDTO> PracticeLevelPickerValues
        { 
            get
            {
                var list = PracticeLevels?.ToList();
                if (list.NullOrEmpty())
                {
                    Command.ShowToast(TXT.Get("none_available", "levels") + Environment.NewLine + TXT.Get("choose", "age_group", "first"));
                    return null;
                }

                if (SelectedPracticeLevel == null)
                {
                    list.Insert(0, new PracticeLevelDTO()
                    {
                        Id = -1,
                        Name = TXT.Get("not_chosen")
                    });
                }
                return list;
            }
        }

        /// <summary>
        /// True only when the request already carries a response with Id above zero; a missing
        /// response makes the lifted comparison false.
        /// </summary>
        public bool IsEditing { get; private set; }
        #endregion

        #region Commands
        /// <summary>
        /// These commands wrap the same Impl methods that the constructor runs directly, so a view
        /// can trigger a reload.
        /// </summary>
        public ReactiveCommand<Unit, (List<ClubDTO>, List<HOTeamDTO>)> GetClubsAndTeams { get; private set; }

        public ReactiveCommand<Unit, List<DivisionDTO>> GetDivisions { get; private set; }

        public ReactiveCommand<Unit, DBReturnDTO> SaveResponse { get; private set; }
        #endregion

        #region Constructor
        public MatchPracticeEditResponseViewModel(MatchRequestDTO request)
        {
            // The request is dereferenced below regardless of this test, so callers must pass a
            // non-null request.
            IsEditing = request?.Response?.Id > 0;

            ViewTitle = IsEditing ? "Rediger bud" : "Opret bud";

            sourceRequest = IsEditing ? request.Copy() : request;
            sourceResponse = sourceRequest.Response;
            requestId = sourceRequest.Id;

            UserAccount.ReadUserAndPerson(out userId, out personId);

            GetClubsAndTeams = ReactiveCommand.CreateFromTask(async _ => await GetClubsAndTeamsImpl());
            GetDivisions = ReactiveCommand.CreateFromTask(async _ => await GetDivisionsImpl());
            SaveResponse = ReactiveCommand.CreateFromTask(async _ => await SaveResponseImpl());

            // Divisions are loaded before teams, off the UI thread; the subscriptions in SetupRX
            // are attached while these loads are still running.
            _ = Task.Run(async () =>
            {
                await GetDivisionsImpl();
                await GetClubsAndTeamsImpl();
            }
            );
            SetupRX();
        }

        private void SetupRX()
        {
            // SkipWhile ignores the initial nulls until a club is first chosen; later nulls pass
            // and are dropped by the x != null check.
            valueObservables.Add(this.WhenAnyValue(x => x.SelectedClub).SkipWhile(x => x == null).Subscribe(async x =>
            {
                if (x != null)
                {
                    if (initializing && allTeams.NotNullAndAny())
                    {
                        // If the person has exactly one team overall, that team is used. Otherwise
                        // the team matching the saved response's team id is used, or null when
                        // none matches.
                        SelectedTeam = allTeams.Count == 1 ? allTeams.First() : allTeams?.SingleOrDefault(y => y.Id == sourceResponse?.Team?.Id);
                    }
                    else
                    {
                        SelectedTeam = null;
                    }

                    try
                    { 
                        // SelectedTeam is assigned before this await, so the team subscription
                        // still sees initializing as true. The assignment of
                        // PracticeMatchRowTournaments after the await runs the division and level
                        // subscriptions while initializing is also still true.
                        var ok = await ServiceAPI.MatchPractice.GetPracticeMatchRowTournamentList(x.Union.Id);
                        allPracticeMatchRowTournaments = ok.Success && ok.PracticeMatchRowTournamentList.NotNullAndAny() ? ok.PracticeMatchRowTournamentList : null;

                        // During the first pass of an edit, the gender stored on the request is
                        // used, because SelectedGender has not been restored at that point.
                        var gender = initializing && IsEditing ? sourceRequest.Gender : SelectedGender;
                        PracticeMatchRowTournaments = allPracticeMatchRowTournaments?.Where(y => y.Gender == gender).ToList();
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                    // Cleared after the first non-null club is handled, even when the fetch threw;
                    // from then on every step clears its dependent choices instead of restoring
                    // them.
                    initializing = false;
                }
            }));

            valueObservables.Add(this.WhenAnyValue(x => x.SelectedTeam).SkipWhile(x => x == null).Subscribe(x =>
            {
                // On init only
                if (initializing && IsEditing && x.TeamPoolRowTournaments.NotNullAndAny())
                    SelectedTeamPoolRowTournament = x.TeamPoolRowTournaments.SingleOrDefault(y => y.Id == sourceRequest.Response.TeamPoolRowTournamentId);
                else
                    SelectedTeamPoolRowTournament = null;
            }));

            // This subscription has no SkipWhile, so it also runs once at setup;
            // allPracticeMatchRowTournaments is still null then, which leaves
            // PracticeMatchRowTournaments null.
            valueObservables.Add(this.WhenAnyValue(x => x.SelectedGender).Subscribe(x =>
            {
                // ToList always produces a new list instance, so the subscription below fires on
                // every gender change, even when the filtered content is the same.
                PracticeMatchRowTournaments = allPracticeMatchRowTournaments?.Where(y => y.Gender == x).ToList();

                Console.WriteLine("Gender was set to " + x.DisplayName());
            }));

            valueObservables.Add(this.WhenAnyValue(x => x.PracticeMatchRowTournaments).SkipWhile(x => x == null).Subscribe(x =>
            {
                // Levels are emptied on every row change and are rebuilt only when a division is
                // selected.
                PracticeLevels = new List<PracticeLevelDTO>();
                if (x.NotNullAndAny())
                {
                    if (initializing && IsEditing)
                    {
                        // Divisions is the full list loaded at start, not one narrowed by the
                        // rows; the saved response's division is restored when editing.
                        SelectedDivision = Divisions.SingleOrDefault(y => y.Id == sourceResponse.Division?.Id);
                    }
                    else
                        SelectedDivision = Divisions.FirstIfSingleElementOrDefault();
                }
            }));

            valueObservables.Add(this.WhenAnyValue(x => x.SelectedDivision).SkipWhile(x => x == null).Subscribe(x =>
            {
                // Hent typer for valgt division
                if (x != null && PracticeMatchRowTournaments.NotNullAndAny())
                {
                    // Example: the rows are (division 3, level A), (division 3, level A),
                    // (division 3, level B) and (division 4, level C). With division 3 selected,
                    // this gives the levels [A, B].
                    PracticeLevels = PracticeMatchRowTournaments.Where(y => y.Division?.Id == x.Id).Select(y => y.PracticeLevel).DistinctBy(y => y.Id).ToList();
                    // update PracticeLevel
                    if (initializing && IsEditing)
                    {
                        SelectedPracticeLevel = PracticeLevels.SingleOrDefault(y => y.Id == sourceResponse.Level?.Id);
                        
                    }
                    else
                    {
                        SelectedPracticeLevel = PracticeLevels.FirstIfSingleElementOrDefault();
                    }
                }
                else
                {
                    PracticeLevels = null;
                    SelectedPracticeLevel = null;
                }
            }));
        }

        /// <summary>
        /// True from construction until the club subscription finishes its first non-null club, and
        /// shared by every subscription in SetupRX.
        /// </summary>
        private bool initializing = true;
        #endregion

        #region Implementation
        private async Task<(List<ClubDTO>, List<HOTeamDTO>)> GetClubsAndTeamsImpl()
        {
            try
            {
                IsBusyGettingClubsAndTeams = true;

                var res = await ServiceAPI.MatchPractice.GetPracticeMatchClubTeamTournamentList(personId);

                // Both a missing ReturnValue and a failed result leave empty lists rather than
                // null, so the pickers show their "none available" toast.
                if (res.ReturnValue != null && res.ReturnValue.IsSuccess)
                {
                    Clubs = res.Club;
                    allTeams = res.Team;
                }
                else
                {
                    Clubs = new List<ClubDTO>();
                    allTeams = new List<HOTeamDTO>();
                }

                IsBusyGettingClubsAndTeams = false;

                return (Clubs, allTeams);
            }
            catch
            {
                // On an exception, Clubs and allTeams keep whatever they held before, and only the
                // returned tuple is empty.
                return ([], []);
            }
        }

        /// <summary>
        /// Every path leaves Divisions non-null: the service list on success, and an empty list on
        /// failure or exception.
        /// </summary>
        private async Task<List<DivisionDTO>> GetDivisionsImpl()
        {
            try
            {
                IsBusyGettingDivisions = true;

                // Divisions
                var res = await ServiceAPI.Division.GetDivisions();

                if (res.Success && res.DivisionList != null)
                {
                    Divisions = res.DivisionList;
                }
                else
                {
                    Divisions = new List<DivisionDTO>();
                }

                IsBusyGettingDivisions = false;

                return Divisions;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                Divisions = new List<DivisionDTO>();
                IsBusyGettingDivisions = false;
                return Divisions;
            }
        }

        private async Task<DBReturnDTO> SaveResponseImpl()
        {
            try
            {
                // The checks run in picker order, and only the first missing choice is reported.
                // The tournament team is optional and is sent as 0 when not chosen.
                if (SelectedClub == null)
                {
                    Command.ShowToast("Du mangler at vælge klub");
                    return null;
                }
                if (SelectedTeam == null)
                {
                    Command.ShowToast("Du mangler at vælge stamhold");
                    return null;
                }
                if (SelectedDivision == null)
                {
                    Command.ShowToast("Du mangler at vælge aldersgruppe");
                    return null;
                }
                if (SelectedPracticeLevel == null)
                {
                    Command.ShowToast("Du mangler at vælge niveau");
                    return null;
                }

                IsBusy = true;

                await Task.Delay(500);

                var res = await ServiceAPI.MatchPractice.SaveTeamPracticeMatchResponse(
                    requestId,
                    SelectedClub?.ID, SelectedTeam?.Id,
                    SelectedPracticeLevel?.Id, SelectedDivision?.Id, SelectedGender,
                    userId, SelectedTeamPoolRowTournament == null ? 0 : SelectedTeamPoolRowTournament.Id);

                IsBusy = false;

                // SaveSuccess is set and then reset to null, so a view observing it sees a single
                // pulse. A later save with the same outcome still raises a change, because the
                // property is back at null.
                if (res.Parsed)
                {
                    SaveSuccess = true;
                    SaveSuccess = null;
                    Command.ShowHudSuccess(res.Message);
                    
                }
                else
                {
                    SaveErrorMessage = res.Message;
                    SaveSuccess = false;
                    SaveSuccess = null;
                    Command.ShowAlertDialog(res.Message, TXT.Get("error"), TXT.Get("ok"));
                }
                // The service result is returned to the command's observers. A validation stop or
                // an exception returns null instead.
                return res;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                Command.ShowAlertDialog(ex.Message, TXT.Get("error"), TXT.Get("ok"));
                return null;
            }
        }
        #endregion
    }
}
