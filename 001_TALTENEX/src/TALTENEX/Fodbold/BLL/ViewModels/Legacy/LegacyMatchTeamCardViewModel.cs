using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Threading.Tasks;

using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;

using AlreTor.BLL;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service.DTO;

using ReactiveUI;
using DynamicData.Binding;
using Microsoft.Maui.ApplicationModel;

namespace TALTENEX.Fodbold.BLL.ViewModels.Legacy;

public class LegacyMatchTeamCardViewModel : LegacyBaseViewModel
{

    #region Events

    /// <summary>
    /// Event for teams loaded successfully - the UI listens for this event
    /// and updates accordingly (on the MAIN thread)
    /// </summary>
    public event EventHandler<EventArgs> TeamsLoaded;
    private void RaiseTeamsLoaded()
    {
        if (TeamsLoaded != null)
        {
            TeamsLoaded(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Event for teams loading failed - the UI listens for this event
    /// and updates accordingly (on the MAIN thread)
    /// </summary>
    public event EventHandler<EventArgs> TeamsLoadFailure;
    private void RaiseTeamsLoadFailure()
    {
        if (TeamsLoadFailure != null)
        {
            TeamsLoadFailure(this, EventArgs.Empty);
        }
    }

    #endregion Events

    #region Public properties

    /// <summary>
    /// All player teams based on users assignments (person/player, coach/trainer, manager/administrator)
    /// </summary>
    public List<MatchTeamCardDTO.Team> Teams { get; private set; }

    /// <summary>
    /// All matches related to player teams based on users assignments (person/player, coach/trainer, manager/administrator)
    /// </summary>
    public List<MatchDTO> Matches { get; set; }

    /// <summary>
    /// All matches related to player teams where the user has a player assignment
    /// </summary>
    public Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> MyTeamsMatches { get; set; }

    /// <summary>
    /// All matches related to player teams where the user has a trainer assignment
    /// </summary>
    public Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> HOMatches { get; set; }

    /// <summary>
    /// All matches related to player teams where the user has a club assignment
    /// </summary>
    public Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> ClubTeamsMatches { get; set; }

    /// <summary>
    /// Preferred week/month/day resolution
    /// </summary>
    public DateSectionResolution MatchListSectionsResolution { get; set; }

    /// <summary>
    /// Match details for the selected team
    /// </summary>
    public MatchDTO Match { get; set; }

    /// <summary>
    /// KO player/team list
    /// </summary>
    public List<PersonDTO> KOPlayers { get; private set; }

    /// <summary>
    /// KO club info (teams and departments)
    /// </summary>
    public MatchTeamCardDTO.ClubInfo KOClubInfo { get; private set; }

    /// <summary>
    /// Teams opponent players
    /// </summary>
    public List<MatchTeamCardDTO.Player> OpponentPlayers { get; private set; }

    /// <summary>
    /// Opponent players shouldn't be shown
    /// </summary>
    public bool HideOpponentPlayers { get; private set; }

    /// <summary>
    /// List of coop clubs
    /// </summary>
    public List<ClubDTO> CoopClubs { get; private set; }

    #endregion

    #region Public properties used in defining match calls

    /// <summary>
    /// PersonID of the current user
    /// </summary>
    public long PersonID { get; set; }
    /// <summary>
    /// UserID of the current user
    /// </summary>
    public int UserID { get; set; }
    /// <summary>
    /// The ID of the selected match
    /// </summary>
    public int SelectedMatchID { get; set; }

    /// <summary>
    /// Determines which team form to load in case:
    /// 1) this is a match between to different clubs or
    /// 2) the logged-in user is a club-admin which can edit BOTH the home and away team form
    /// </summary>
    public TeamSide SelectedSide { get; set; }

    /// <summary>
    /// Boolean is true if home team is selected
    /// </summary>
    public bool IsHomeTeamCard { get; private set; }

    /// <summary>
    /// Boolean is true if away team is selected
    /// </summary>
    public bool IsAwayTeamCard { get; private set; }

    /// <summary>
    /// Club ID of the selected team
    /// </summary>
    public Guid? ClubGuid { get; set; }
    public int? ClubID { get; private set; }

    /// <summary>
    /// Team ID of the selected team
    /// </summary>
    public int? TeamID { get; set; }

    /// <summary>
    /// Boolean is true if selected team is home
    /// </summary>
    public bool IsHome { get; private set; }

    /// <summary>
    /// Boolean is true if selected team is away
    /// </summary>
    public bool IsAway { get; private set; }

    /// <summary>
    /// Boolean is true if selected team is coop
    /// </summary>
    public bool IsCoop { get; private set; }

    /// <summary>
    /// Club ID of the opponent team
    /// </summary>
    public int? OpponentClubID { get; private set; }

    /// <summary>
    /// Team ID of the opponent team
    /// </summary>
    public int? OpponentTeamID { get; private set; }

    /// <summary>
    /// Is AB List
    /// </summary>
    public bool IsABList { get; set; }

    #endregion

    #region Public properties used by UI

    /// <summary>
    /// Overall match team card details
    /// </summary>
    public MatchTeamCardDTO TeamCard { get; private set; }

    /// <summary>
    /// Team card warning messages
    /// </summary>
    public List<MatchTeamCardWarningDTO> TeamCardWarnings { get; set; }

    /// <summary>
    /// State of match team card data validation
    /// </summary>
    public MatchTeamCardDataValidation MatchTeamCardDataValidationState { get; private set; }

    /// <summary>
    /// Indicates if the match is an elite tournament match
    /// </summary>
    public bool IsElite => Match != null && Match.MatchTeamCardType != null;

    #endregion


    #region Enums

    public enum TeamSide
    {
        Automatic,
        Home,
        Away
    }

    #endregion

    #region Constructors

    public LegacyMatchTeamCardViewModel() {}

    #endregion Constructors


    #region Public methods

    /// <summary>
    /// Used to clear the view models internal state (useful in the UI layer)
    /// </summary>
    public void ClearAll()
    {
        // The lists are emptied before the references are dropped, so any other holder of the same
        // list also sees it empty.
        if (Teams != null)
            Teams.Clear();

        if (Matches != null)
            Matches.Clear();

        // Each sectioned set's lists are emptied in place, so bindings still holding them see them
        // empty.
        if (MyTeamsMatches != null)
        {
            MyTeamsMatches.Item1.Clear();
            MyTeamsMatches.Item2.Clear();
        }

        if (HOMatches != null)
        {
            HOMatches.Item1.Clear();
            HOMatches.Item2.Clear();
        }

        if (ClubTeamsMatches != null)
        {
            ClubTeamsMatches.Item1.Clear();
            ClubTeamsMatches.Item2.Clear();
        }

        if (KOPlayers != null)
            KOPlayers.Clear();

        if (OpponentPlayers != null)
            OpponentPlayers.Clear();

        if (CoopClubs != null)
            CoopClubs.Clear();

        if (TeamCardWarnings != null)
            TeamCardWarnings.Clear();

        // KOPlayers is emptied above but not set to null here, unlike the other collections.
        Teams = null;
        TeamCard = null;
        Matches = null;
        MyTeamsMatches = null;
        HOMatches = null;
        ClubTeamsMatches = null;
        Match = null;
        KOClubInfo = null;
        OpponentPlayers = null;
        CoopClubs = null;
        TeamCardWarnings = null;
    }

    /// <summary>
    /// Used to clear the view models internal state (useful in the UI layer)
    /// </summary>
    public void ClearAllExceptMatches()
    {
        // Matches and the sectioned match sets are kept, so the match list can be shown again
        // without reloading.
        if (Teams != null)
            Teams.Clear();

        if (KOPlayers != null)
            KOPlayers.Clear();

        if (OpponentPlayers != null)
            OpponentPlayers.Clear();

        if (CoopClubs != null)
            CoopClubs.Clear();

        if (TeamCardWarnings != null)
            TeamCardWarnings.Clear();

        Teams = null;
        TeamCard = null;
        Match = null;
        KOClubInfo = null;
        OpponentPlayers = null;
        CoopClubs = null;
        TeamCardWarnings = null;
    }


    /// <summary>
    /// Load And parse listing the user's player and coach teams. Separate calls are made in order to retrieve the most recent data per team.
    /// </summary>
    public void LoadMatches(bool includeCoop, Action completeAction, Action<Exception, string> failureAction, Action teamCardAccessDisbledAction)
    {
        MatchTeamCardDTO dtoListing = new MatchTeamCardDTO();

        dtoListing.OnComplete += (sender, e) =>
        {
            // A negative DBReturn value means team card access is disabled for the user; the
            // listing is then left untouched and completeAction is not called. If no disabled
            // action is given, processing goes on as normal.
            if (dtoListing.DBReturn.Value < 0 && teamCardAccessDisbledAction != null)
            {
                teamCardAccessDisbledAction.Invoke();
                return;
            }

            Matches = dtoListing.Matches;

            // All matches with user as player
            if (MatchListSectionsResolution != DateSectionResolution.None)
            {
                // Section my team matches
                MyTeamsMatches = new Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>>(new List<List<SectionedDataItem<MatchDTO>>>(), new List<string>());
                // The user's player team IDs come from both UserTeams and MyTeamAssignments,
                // merged without duplicates.
                var myTeamIDs = dtoListing.UserTeams.Select(x => x.TeamId).ToList();
                foreach (var team in dtoListing.MyTeamAssignments)
                {
                    myTeamIDs.AddUnique(team.TeamId);
                }
                var myTeamsMatchesUnsorted = new List<MatchDTO>();
                if (myTeamIDs.NotNullAndAny())
                {
                    Matches.ForEach(m =>
                    {
                        // A match is counted once at most: the home side is checked first, and the
                        // away side only when the home side did not match. A side counts only when
                        // that side's team card is editable for the user.
                        if (m.HomeTeamCard && myTeamIDs.Exists(id => id == m.HomeTeamId.ToInt()))
                        {
                            myTeamsMatchesUnsorted.Add(m);
                        }
                        else if (m.AwayTeamCard && myTeamIDs.Exists(id => id == m.AwayTeamId.ToInt()))
                        {
                            myTeamsMatchesUnsorted.Add(m);
                        }
                    });
                }
                CreateMatchListSections(MyTeamsMatches, myTeamsMatchesUnsorted);

                // Section HO team matches
                HOMatches = new Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>>(new List<List<SectionedDataItem<MatchDTO>>>(), new List<string>());
                var hoTeamIDs = dtoListing.HOTeamAssignments.Select(my => my.TeamId).ToList();
                var hoMatchesUnsorted = new List<MatchDTO>();
                if (hoTeamIDs.NotNullAndAny())
                {
                    Matches.ForEach(m =>
                    {
                        if (m.HomeTeamCard && hoTeamIDs.Exists(id => id == m.HomeTeamId.ToInt()))
                        {
                            hoMatchesUnsorted.Add(m);
                        }
                        else if (m.AwayTeamCard && hoTeamIDs.Exists(id => id == m.AwayTeamId.ToInt()))
                        {
                            hoMatchesUnsorted.Add(m);
                        }
                    });
                }

                CreateMatchListSections(HOMatches, hoMatchesUnsorted);

                // All matches with user as club assignment
                ClubTeamsMatches = new Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>>(new List<List<SectionedDataItem<MatchDTO>>>(), new List<string>());
                // The club set takes every listed match with no filtering by team or card side.
                CreateMatchListSections(ClubTeamsMatches, Matches);
            }

            // completeAction is invoked without a null check, so callers must always supply it.
            completeAction.Invoke();
        };

        dtoListing.OnFailure += (sender, e) =>
        {
            failureAction.Invoke(e.Exception, e.ErrorDescription);
        };

        dtoListing.GetMatchTeamCardList(PersonID, includeCoop);
    }

    /// <summary>
    /// Load and parse the users selected team card for a match
    /// </summary>
    public void LoadTeamCard(Action completeAction, Action<Exception, string> failureAction)
    {
        _ = Task.Run(async () =>
        {
            // TeamID and ClubGuid are read with .Value, so UpdateTeamCardSettings or SetClub must
            // have set them first; otherwise this throws inside the background task and no
            // callback runs.
            var (matchTeamCard, errorInfo) = await ServiceAPI.MatchTeamCard.GetMatchTeamCard(Match.Id.ToInt(), Match.PoolId.ToInt(), TeamID.Value.ToString(), UserID, ClubGuid.Value, Match.Round, Match.StadiumId, 0);

            TeamCard = matchTeamCard;
            // A null card is reported through failureAction on the main thread with no
            // description; errorInfo is assumed non-null whenever the card is null.
            if (TeamCard == null)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                failureAction.Invoke(errorInfo.Exception, null);
                });
                return;
            }

            // The opponent's players are copied from the match data, not from the card. When
            // neither IsHome nor IsAway is set, OpponentPlayers and HideOpponentPlayers keep their
            // previous values.
            if (IsHome == true)
            {
                OpponentPlayers = new List<MatchTeamCardDTO.Player>(Match.AwayTeamPlayers);
                HideOpponentPlayers = Match.AwayTeamHidePlayers;
            }
            else if (IsAway == true)
            {
                OpponentPlayers = new List<MatchTeamCardDTO.Player>(Match.HomeTeamPlayers);
                HideOpponentPlayers = Match.HomeTeamHidePlayers;
            }

            IsABList = Match.MatchTeamCardType != null && Match.MatchTeamCardType.IsABList;

            if (TeamCard.ShowWarnings == true)
            {
                // Pass warnings to TeamCardFormVM
                MessageBus.Current.SendMessage<List<MatchTeamCardWarningDTO>>(TeamCard.Warnings, "TeamCardWarningsUpdated");
            }

            // Success callbacks are marshalled to the main thread, as UI code is expected to run
            // there.
            MainThread.BeginInvokeOnMainThread(completeAction.Invoke);
        });
    }
    public async Task<Tuple<bool, Exception, string>> LoadTeamCardAsync()
    {
        // Unlike LoadTeamCard, missing TeamID or ClubGuid fall back to 0 and an empty Guid instead
        // of throwing, and the result is returned to the caller, not marshalled to the main
        // thread; no warnings message is sent.
        var (matchTeamCard, errorInfo) = await ServiceAPI.MatchTeamCard.GetMatchTeamCard(Match.Id.ToInt(), Match.PoolId.ToInt(), TeamID.GetValueOrDefault().ToString(), UserID, ClubGuid.GetValueOrDefault(), Match.Round, Match.StadiumId, 0);

        TeamCard = matchTeamCard;

        if (TeamCard == null)
        {
            // Any null card is reported as a generic parsing error with the localised load error
            // text, whatever the real cause.
            return new Tuple<bool, Exception, string>(false,new Exception("Parsing error"), TXT.Get("matchteamcard_loaderror"));
        }

        if (IsHome == true)
        {
            OpponentPlayers = new List<MatchTeamCardDTO.Player>(Match.AwayTeamPlayers);
            HideOpponentPlayers = Match.AwayTeamHidePlayers;
        }
        else if (IsAway == true)
        {
            OpponentPlayers = new List<MatchTeamCardDTO.Player>(Match.HomeTeamPlayers);
            HideOpponentPlayers = Match.HomeTeamHidePlayers;
        }

        IsABList = Match.MatchTeamCardType != null && Match.MatchTeamCardType.IsABList;

        return new Tuple<bool, Exception, string>(true, null, null);
    }

    /// <summary>
    /// Reload and parse the team card for a match
    /// </summary>
    private void ReloadTeamCard(Action completeAction, Action<Exception, string> failureAction)
    {
        LoadTeamCard(() =>
        {
            completeAction();
        }, (ex, description) =>
        {
            failureAction(ex, description);
        });
    }

    /// <summary>
    /// Add a new player to the team card
    /// </summary>
    public void AddTeamCardPlayer(long personId, int playerNumber, bool isSubstitute, bool hasDispensation, Action<string, int> completeAction, Action<Exception, string> failureAction)
    {
        MatchTeamCardDTO dtoAdd = new MatchTeamCardDTO();

        dtoAdd.OnComplete += (sender, e) =>
        {
            // After a successful insert the whole card is reloaded so it holds the server's state;
            // completeAction then gets the insert's message and value, not anything from the
            // reload.
            if (dtoAdd.DBReturn.IsSuccess)
            {
                ReloadTeamCard(() =>
                {
                    completeAction(dtoAdd.DBReturn.Message, dtoAdd.DBReturn.Value);
                }, (ex, description) =>
                {
                    failureAction(ex, description);
                });
            }
            else
                failureAction(null, dtoAdd.DBReturn.Message);
        };

        dtoAdd.OnFailure += (sender, e) =>
        {
            failureAction(e.Exception, e.ErrorDescription);
        };

        // This overload passes null for the substitute-keeper and same-day dispensation flags.
        // ClubID and TeamID must be set, or .Value throws before the request is sent.
        dtoAdd.InsertMatchTeamCardPlayer(TeamCard.ID, personId, playerNumber, isSubstitute, hasDispensation, UserID, ClubID.Value, TeamID.Value, Match.Id.ToInt(), Match.PoolId.ToInt(), null, null, TeamCard.IsMatchTeamCardCanCopy);
    }
    public void AddTeamCardPlayer(long personId, int playerNumber, bool isSubstitute, bool hasDispensation,
        bool isSubstituteKeeper, bool hasDispensationToPlaySameDay,
        Action<string, int> completeAction, Action<Exception, string> failureAction)
    {
        MatchTeamCardDTO dtoAdd = new MatchTeamCardDTO();

        dtoAdd.OnComplete += (sender, e) =>
        {
            if (dtoAdd.DBReturn.IsSuccess)
            {
                ReloadTeamCard(() =>
                {
                    completeAction(dtoAdd.DBReturn.Message, dtoAdd.DBReturn.Value);
                }, (ex, description) =>
                {
                    failureAction(ex, description);
                });
            }
            else
                failureAction(null, dtoAdd.DBReturn.Message);
        };

        dtoAdd.OnFailure += (sender, e) =>
        {
            failureAction(e.Exception, e.ErrorDescription);
        };

        dtoAdd.InsertMatchTeamCardPlayer(TeamCard.ID, personId, playerNumber, isSubstitute, hasDispensation, UserID, ClubID.Value, TeamID.Value, Match.Id.ToInt(), Match.PoolId.ToInt(), isSubstituteKeeper, hasDispensationToPlaySameDay, TeamCard.IsMatchTeamCardCanCopy);
    }

    /// <summary>
    /// Save/update an existing team card player
    /// </summary>
    public void SaveTeamCardPlayer(long playerId, int playerNumber, bool isSubstitute, bool hasDispensation, bool? hasDispensationToPlaySameDay, bool? isSubstituteKeeper, Action<string> completeAction, Action<Exception, string> failureAction)
    {
        MatchTeamCardDTO dtoSave = new MatchTeamCardDTO();

        dtoSave.OnComplete += (sender, e) =>
        {
            // An update does not reload the card, so the local TeamCard stays as it was until it
            // is loaded again.
            if (dtoSave.DBReturn.IsSuccess)
            {
                completeAction(dtoSave.DBReturn.Message);
            }
            else
            {
                failureAction(null, dtoSave.DBReturn.Message);
            }
        };

        dtoSave.OnFailure += (sender, e) =>
        {
            failureAction(e.Exception, e.ErrorDescription);
        };

        dtoSave.UpdateMatchTeamCardPlayer(playerId, playerNumber, isSubstitute, hasDispensation, UserID, isSubstituteKeeper, hasDispensationToPlaySameDay, TeamCard.IsMatchTeamCardCanCopy);
    }

    /// <summary>
    /// Delete a team card player
    /// </summary>
    public void DeleteTeamCardPlayer(int playerId, Action<string> completeAction, Action<Exception, string> failureAction)
    {
        _ = Task.Run<DBReturnDTO>(async () => {
            // The task is fire-and-forget: callbacks are marshalled to the main thread, and any
            // exception is passed to failureAction.
            try
            {
                return await DeleteTeamCardPlayerAsync(playerId,
                    message => MainThread.BeginInvokeOnMainThread(() => completeAction?.Invoke(message)),
                    (ex, description) => MainThread.BeginInvokeOnMainThread(() => failureAction?.Invoke(ex, description)));
            }
            catch (Exception ex)
            {
                MainThread.BeginInvokeOnMainThread(() => failureAction?.Invoke(ex, ex.Message));
                return null;
            }
        });
    }
    public async Task<DBReturnDTO> DeleteTeamCardPlayerAsync(int playerId, Action<string> completeAction, Action<Exception, string> failureAction)
    {
            var result = await ServiceAPI.MatchTeamCard.DeleteMatchTeamCardPlayer2(playerId, UserID, TeamCard.IsMatchTeamCardCanCopy);
            if (result.IsSuccess)
            {
                // Manually remove player from team list here because
                // we don't want to reload the team card if possible.
                // This would result in unwanted behaviour such as when
                // you delete a coach and get reloaded with the trainer list
                var player = TeamCard.Players.SingleOrDefault(p => p.ID == playerId);
                if (player != null)
                {
                    TeamCard.Players.Remove(player);
                }

                completeAction?.Invoke(result.Message);
                return result;
            }
            else
            {
                // A null server message falls back to the localised update error text.
                failureAction?.Invoke(null, result.Message ?? TXT.Get("matchteamcard_updateerror"));
                return result;
            }
    }

    /// <summary>
    /// Load the coop clubs of the selected team, primary club first
    /// </summary>
    public void LoadCoopClubs(Action completeAction, Action<Exception, string> failureAction)
    {
        var dtoCoopClubList = new ClubDTO();

        dtoCoopClubList.OnComplete += (sender, e) =>
        {
            // Sorting by IsPrimary descending puts the primary club first; OrderByDescending is
            // stable, so the rest keep the server's order.
            CoopClubs = new List<ClubDTO>(dtoCoopClubList.ListOutput.OrderByDescending(c => c.IsPrimary).ToList());

            completeAction();
        };

        dtoCoopClubList.OnFailure += (sender, e) =>
        {
            failureAction(e.Exception, e.ErrorDescription);
        };

        // Needs TeamID set and Match loaded.
        dtoCoopClubList.GetCoopClubList(TeamID.Value, Match.PoolId.ToInt());
    }

    /// <summary>
    /// Load the KO club info (teams and departments) for the selected club
    /// </summary>
    public async void LoadKOClubInfo(Action completeAction, Action<Exception, string> failureAction)
    {
        var result = await ServiceAPI.MatchTeamCard.GetMatchTeamCardClubInfo(ClubGuid.Value, Match.RowId.ToInt());
        if (result.Parsed)
        {
            KOClubInfo = result.Single;

            // The "no choice" entry with ID 0 is put in front of both the team and department
            // lists only when the team list is empty or its first team has a positive ID, so it is
            // not added twice if the list already starts with such an entry.
            if (KOClubInfo.Team.Count == 0 || KOClubInfo.Team[0].ID > 0)
            {
                KOClubInfo.Team.Insert(0, GetNoChoiceKOClub());
                KOClubInfo.Department.Insert(0, GetNoChoiceKOClub());
            }

            completeAction();
        }
        else
        {
            failureAction(result.ParseException, result.ParseException.Message);
        }
    }

    /// <summary>
    /// Transfers the team card players
    /// </summary>
    public void TransferMatchTeamCard(Action<int, string> completeAction, Action<Exception, string> failureAction)
    {
        _ = Task.Run(async () =>
        {
            // The trailing false and IsMatchTeamCardCanCopy are passed through as given; the
            // result's Value goes to completeAction together with its message.
            var result = await ServiceAPI.MatchTeamCard.TransferMatchTeamCardPlayers(TeamCard.ID, Match.Id.ToInt(), Match.PoolId.ToInt(), TeamID.Value, ClubGuid.Value, UserID, TeamCard.IsMatchTeamCardCanCopy, Match.Round, Match.StadiumId, false);

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // A null result is treated as a failure with the generic error text.
                if (result != null)
                {
                    if (result.IsSuccess)
                    {
                        completeAction(result.Value, result.Message);
                    }
                    else
                    {
                        failureAction(null, result.Message);
                    }
                }
                else
                {
                    failureAction(null, TXT.Get("error_message"));
                }
            });
        });
    }

    /// <summary>
    /// Get the last update including first name and last name of the last user to update this team card
    /// </summary>
    public async Task<Tuple<DateTime, PersonDTO>> GetTeamUpdateInfo()
    {
        Tuple<DateTime, PersonDTO> result = null;
        try
        {
            // This fetches a fresh card and does not overwrite TeamCard. Any failure, including a
            // missing TeamID or ClubGuid, is logged and ends in null.
            var (matchTeamCard, errorInfo) = await ServiceAPI.MatchTeamCard.GetMatchTeamCard(Match.Id.ToInt(), Match.PoolId.ToInt(), TeamID.Value.ToString(), UserID, ClubGuid.Value, Match.Round, Match.StadiumId, 0);
            var matchTeamCardUpdatedInfo = matchTeamCard;

            if (matchTeamCardUpdatedInfo == null)
                return result;

            // Null is returned unless both name parts have visible characters and the update time
            // is later than DateTime.MinValue, whose Ticks is 0.
            if (matchTeamCardUpdatedInfo.UpdatedFirstName.HasVisibleCharacters() == true && matchTeamCardUpdatedInfo.UpdatedLastName.HasVisibleCharacters() == true)
            {
                PersonDTO updateInfo = new PersonDTO()
                {
                    FirstName = matchTeamCardUpdatedInfo.UpdatedFirstName,
                    LastName = matchTeamCardUpdatedInfo.UpdatedLastName
                };
                if (matchTeamCardUpdatedInfo.Updated.Ticks > 0)
                {
                    result = new Tuple<DateTime, PersonDTO>(matchTeamCardUpdatedInfo.Updated, updateInfo);
                }
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine("GetTeamUpdateInfo failed -> " + ex.Message);
        }

        return result;
    }

    #endregion

    #region Private methods

    MatchTeamCardDTO.KOClub GetNoChoiceKOClub() => new MatchTeamCardDTO.KOClub() { ID = 0, Name = "Ikke valgt" };

    /// <summary>
    /// Get a list of used player numbers
    /// </summary>
    public List<int> GetUsedPlayerNumbers()
    {
        var list = new List<int>();

        foreach (var player in TeamCard.Players)
        {
            // Only positive numbers count as used; -1 and 0 stand for no number.
            if (player.Number > 0) // Remove dirty -1 numbers
                list.Add(player.Number);
        }

        return list;
    }

    /// <summary>
    /// Get a list of available player numbers (usually: items not found using GetUsedPlayerNumbers)
    /// </summary>
    public List<int> GetAvailablePlayerNumbers(int includeNumber)
    {
        // Numbers run from 1 to 99. includeNumber is kept even when used, so a player being edited
        // can keep their own number: with 7 and 10 used and includeNumber 7, the list is 1–6, 7,
        // 8, 9, 11–99.
        var usedNumbers = GetUsedPlayerNumbers();
        var availNumbers = new List<int>();
        for (int numberIndex = 1; numberIndex < 100; numberIndex++)
        {
            if (!usedNumbers.Contains(numberIndex) || numberIndex == includeNumber)
                availNumbers.Add(numberIndex);
        }
        return availNumbers;
    }

    /// <summary>
    /// Get a list of available player numbers
    /// </summary>
    public List<int> GetAvailablePlayerNumbers()
    {
        var usedNumbers = GetUsedPlayerNumbers();
        var availNumbers = new List<int>();
        for (int numberIndex = 1; numberIndex < 100; numberIndex++)
        {
            if (!usedNumbers.Contains(numberIndex))
                availNumbers.Add(numberIndex);
        }
        return availNumbers;
    }

    /// <summary>
    /// Updates settings based on selected/changed team card side
    /// </summary>
    public void UpdateTeamCardSettings()
    {
        // Both teams cards are editable
        if (Match.HomeTeamCard && Match.AwayTeamCard)
        {
            if (SelectedSide == TeamSide.Home)
            {
                ClubGuid = Match.HomeClubGuid;
                ClubID = Match.HomeClubId.ToInt();
                TeamID = Match.HomeTeamId.ToInt();

                // Any positive coop type marks the team as a coop team.
                IsCoop = Match.HomeTeamCoopType > 0 ? true : false;
                IsHome = true;
                IsAway = false;

                OpponentClubID = Match.AwayClubId.ToInt();
                OpponentTeamID = Match.AwayTeamId.ToInt();
            }
            else if (SelectedSide == TeamSide.Away)
            {
                ClubGuid = Match.AwayClubGuid;
                ClubID = Match.AwayClubId.ToInt();
                TeamID = Match.AwayTeamId.ToInt();

                IsCoop = Match.AwayTeamCoopType > 0 ? true : false;
                IsHome = false;
                IsAway = true;

                OpponentClubID = Match.HomeClubId.ToInt();
                OpponentTeamID = Match.HomeTeamId.ToInt();
            }
        }
        // Only one team card is editable
        else
        {
            // When only one card is editable, that side is used and SelectedSide is ignored; when
            // neither is editable, nothing changes.
            if (Match.HomeTeamCard)
            {
                ClubGuid = Match.HomeClubGuid;
                ClubID = Match.HomeClubId.ToInt();
                TeamID = Match.HomeTeamId.ToInt();

                IsCoop = Match.HomeTeamCoopType > 0 ? true : false;
                IsHome = true;
                IsAway = false;

                OpponentClubID = Match.AwayClubId.ToInt();
                OpponentTeamID = Match.AwayTeamId.ToInt();
            }
            else if (Match.AwayTeamCard)
            {
                ClubGuid = Match.AwayClubGuid;
                ClubID = Match.AwayClubId.ToInt();
                TeamID = Match.AwayTeamId.ToInt();

                IsCoop = Match.AwayTeamCoopType > 0 ? true : false;
                IsHome = false;
                IsAway = true;

                OpponentClubID = Match.HomeClubId.ToInt();
                OpponentTeamID = Match.HomeTeamId.ToInt();
            }
        }
    }

    /// <summary>
    /// Sets the current club settings - see also UpdateTeamCardSettings
    /// </summary>
    public void SetClub(int id, Guid guid)
    {
        // Only the club is changed; team, side and opponent values are left as they are.
        ClubID = id;
        ClubGuid = guid;
    }

    public bool ValidateDataForEditing()
    {
        bool isValid = true;

        MatchTeamCardDataValidationState = MatchTeamCardDataValidation.Ok;

        if (Match == null)
        {
            isValid = false;
            MatchTeamCardDataValidationState = MatchTeamCardDataValidation.MatchDataInvalid;
            return isValid;
        }

        // Validate teams on match
        if ((!Match.HomeTeamCard && !Match.AwayTeamCard) || (!ClubGuid.HasValue || !TeamID.HasValue))
        {
            isValid = false;
            MatchTeamCardDataValidationState = MatchTeamCardDataValidation.TeamCardNotEditable;
            return isValid;
        }

        return isValid;
    }

    private void CreateMatchListSections(Tuple<List<List<SectionedDataItem<MatchDTO>>>, List<string>> matchSet, List<MatchDTO> unsortedMatches)
    {
        // Sections are opened only when the key changes between consecutive matches, so the input
        // must already be in date order; unsorted input yields repeated headers for the same day,
        // week or month.
        String currDateString = "0";
        int lastMonth = -1;
        int lastWeek = -1;
        for (int i = 0; i < unsortedMatches.Count; i++)
        {
            var match = unsortedMatches[i];
            // The section key is the calendar date only, so matches at different times on the same
            // day share one section; currDateString starts as "0" so the first match always opens
            // a section.
            string dateString = new DateTime(match.Date.Year, match.Date.Month, match.Date.Day).ToString();
            switch (MatchListSectionsResolution)
            {
                case DateSectionResolution.Days:
                    if (dateString != currDateString)
                    {
                        matchSet.Item1.Add(new List<SectionedDataItem<MatchDTO>>());
                        currDateString = dateString;
                        matchSet.Item2.Add(DateHelper.GetMatchProgramRoundDateString(match.Date));
                    }
                    break;
                case DateSectionResolution.Weeks:
                    // Only the week number is compared, not the year, so two consecutive matches
                    // in the same week number of different years fall into one section.
                    int weekOfYear = match.Date.WeekNumber();
                    if (weekOfYear != lastWeek)
                    {
                        matchSet.Item1.Add(new List<SectionedDataItem<MatchDTO>>());
                        lastWeek = weekOfYear;
                        matchSet.Item2.Add(DateHelper.GetMatchProgramWeekDateString(match.Date, weekOfYear, "Uge", false));
                    }
                    break;
                case DateSectionResolution.Months:
                    // Only the month is compared, not the year, so consecutive matches from the
                    // same month of different years share a section, while a later return to a
                    // month after another month opens a new one.
                    if (match.Date.Month != lastMonth)
                    {
                        matchSet.Item1.Add(new List<SectionedDataItem<MatchDTO>>());
                        lastMonth = match.Date.Month;
                        matchSet.Item2.Add(DateHelper.GetMatchProgramMonthDateString(match.Date));
                    }
                    break;
            }


            // Include match in current section
            matchSet.Item1.Last().Add(new SectionedDataItem<MatchDTO>(match));
        }

        // Loop over all sections for this view in order to mark the first and last items of each section
        if (matchSet.Item1.Any())
        {
            // Each item gets its section's position as Index, and the first and last items are
            // flagged so the UI can draw section borders; empty sections are skipped.
            for (int i = 0; i < matchSet.Item1.Count; i++)
            {
                var section = matchSet.Item1[i];
                if (section.Any())
                {
                    section.First().Section.IsFirstItem = true;
                    section.Last().Section.IsLastItem = true;
                    // Update index
                    section.ForEach(s => s.Section.Index = i);
                }
            }
        }
    }

    #endregion Private methods

    public static string InconsistentDataRefreshMessage = "Det ser ud til der er opstået uoverensstemmelse mellem holdkort på serveren og hos dig.\r\n\r\nDette kan ske i sjældne tilfælde hvis flere personer samtidig foretager ændringer på samme holdkort.\r\n\r\nGå ud af holdkortet og ind igen for at synkronisere.";
}
