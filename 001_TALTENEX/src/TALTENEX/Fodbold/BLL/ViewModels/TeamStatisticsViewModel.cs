/*
 * Drives a football statistics screen for the signed-in person: it loads the teams the person has
 * statistics for, lets the user pick a team and a role (team, coach, player, a listed contact
 * person or referee), fetches the matching statistics and turns them into tiles in
 * SectionedListItems. Loading starts in GetAvailableTeamsImpl, which picks a default team through
 * the SelectedTeam setter and then starts either the team statistics command or the referee path.
 * SelectedTeam, StatisticsType, RoleName and ContactPerson together form the filter state that
 * GetTeamStatisticsImpl sends to the server and that the role picker reads back to mark the
 * current choice. BuildStatsModels and BuildRefereeStatsModels each replace the whole list, and a
 * sponsor tile loaded once in the background is spliced into the team list when present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamStatistics;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using PositionStatisticsDTO = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PositionStatisticsDTO;
using FormationStatisticsDTO = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FormationStatisticsDTO;
using GoalStatisticsDTO = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.GoalStatisticsDTO;
using Orientation = AlreTor.BLL.Orientation;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TeamStatisticsViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Result of the last team statistics request. It is null after a request that returned
        /// nothing, and BuildStatsModels builds every tile from it.
        /// </summary>
        [Reactive] public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamStatisticsDTO TeamStatistics { get; set; }
        [Reactive] public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RefereeStatistic RefereeStatistic { get; set; }
        /// <summary>
        /// Rebuilt by BuildStatsModels as a one-element list holding the player statistics model,
        /// or null in that slot when no player model was built; PlayerStatisticsPerson searches it.
        /// </summary>
        [Reactive] public List<IStatsModel> StatsModels { get; set; }

        private bool noTeamsAvailable;
        /// <summary>
        /// Set to true by ShowNoTeamsAvailable. InitPageHeaderItems reads the backing field and
        /// leaves out the team and role buttons when it is true.
        /// </summary>
        public bool NoTeamsAvailable
        {
            get => noTeamsAvailable;
            set => this.RaiseAndSetIfChanged(ref noTeamsAvailable, value);
        }

        /// <summary>
        /// Filled by GetAvailableTeamsImpl, one entry per team DTO: Title is the team name,
        /// Subtitle is "row (pool)" and Payload is the DTO itself.
        /// </summary>
        [Reactive] public List<GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO>> AvailableTeams { get; set; }

        /// <summary>
        /// The setter only adjusts the role fields and stores the team; it does not fetch anything,
        /// so callers run GetTeamStatistics afterwards. The value must not be null, because its
        /// Payload is read before anything else.
        /// </summary>
        public GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO> SelectedTeam
        {
            get => selectedTeam;
            set
            {
                TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO team = value.Payload;

                // Player teams always force the Player role. For other teams, a Coach or Player
                // role the team does not support, or a contact person the team does not list,
                // falls back to Team, so the role picker never keeps a role that has no entry for
                // the new team. Outside the ContactPerson role no contact person is kept.
                if (team.IsPlayer)
                {
                    // A player team always ends in the Player role, even if a contact person was
                    // chosen before; the check further down then clears ContactPerson.
                    StatisticsType = (int)StatisticTypes.Player;
                    RoleName = TXT.Get("player");
                }
                else
                {
                    if (StatisticsType == (int)StatisticTypes.Coach && !team.IsCoach)
                    {
                        StatisticsType = (int)StatisticTypes.Team;
                    }

                    if (StatisticsType == (int)StatisticTypes.Player && !team.IsPlayer)
                    {
                        StatisticsType = (int)StatisticTypes.Team;
                    }

                    // With no ContactPerson, ContactPerson?.ID is null and matches no listed ID,
                    // so Any is false. A missing HOContactPersons list yields null, which also
                    // fails the != true test, so the role falls back to Team.
                    if (StatisticsType == (int)StatisticTypes.ContactPerson && team.HOContactPersons?.Any(x => x.ID == ContactPerson?.ID) != true)
                    {
                        StatisticsType = (int)StatisticTypes.Team;
                    }

                    // Only the Team role gets a new label here; a Coach or ContactPerson role that
                    // survives the checks keeps its earlier RoleName.
                    if (StatisticsType == (int)StatisticTypes.Team)
                    {
                        RoleName = TXT.Get("the_team");
                    }
                }

                if (StatisticsType != (int)StatisticTypes.ContactPerson)
                {
                    ContactPerson = null;
                }

                // The team is stored after the role fields change, so anything reacting to
                // SelectedTeam already sees the adjusted role.
                this.RaiseAndSetIfChanged(ref selectedTeam, value);
            }
        }

        [Reactive] public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SponsorBannerDTO ShareSponsor { get; set; }

        // Käyttäjän rooli statistiikka -> pull down menu
        private string roleName = "Holdet";
        /// <summary>
        /// Label of the current role. SelectedTeam, PickRole and the referee paths set it, and it
        /// is passed to the header tile and to the team profiles model.
        /// </summary>
        public string RoleName
        {
            get => roleName;
            set => this.RaiseAndSetIfChanged(ref roleName, value);
        }

        /// <summary>
        /// Rebuilt on every read. The order is Team, then Coach if the team allows it, then Player
        /// if the team allows it, then one entry per listed contact person, and last Referee for
        /// referee users. PreSelected marks the entry that matches the current StatisticsType and
        /// ContactPerson.
        /// </summary>
        public TeamRoleFilterModel[] RolePickerSelectionItems
        {
            get
            {
                List<TeamRoleFilterModel> roles = new();
                if (SelectedTeam != null)
                {
                    roles.Add(new TeamRoleFilterModel
                    {
                        Title = TXT.Get("the_team"),
                        Subtitle = "Alle kampe",
                        TeamRole = TeamRole.NotSet,
                        ImageUrl = SelectedTeam.Payload.ClubLogoImagePath,
                        PreSelected = StatisticsType == (int)StatisticTypes.Team && ContactPerson == null
                    });

                    if (SelectedTeam.Payload.IsCoach)
                    {
                        roles.Add(new TeamRoleFilterModel
                        {
                            Title = TXT.Get("coach") + "/" + TXT.Get("leader").ToLower(),
                            Subtitle = "Kampe hvor jeg var official på holdkortet",
                            TeamRole = TeamRole.Coach,
                            StatisticsType = (int)StatisticTypes.Coach,
                            ImageUrl = SelectedTeam.Payload.ClubLogoImagePath,
                            PreSelected = StatisticsType == (int)StatisticTypes.Coach && ContactPerson == null
                        });
                    }

                    if (SelectedTeam.Payload.IsPlayer)
                    {
                        roles.Add(new TeamRoleFilterModel
                        {
                            Title = TXT.Get("player"),
                            Subtitle = "Kampe med mig på holdkortet",
                            TeamRole = TeamRole.Player,
                            StatisticsType = (int)StatisticTypes.Player,
                            ImageUrl = SelectedTeam.Payload.ClubLogoImagePath,
                            PreSelected = StatisticsType == (int)StatisticTypes.Player && ContactPerson == null
                        });
                    }

                    // Adds one entry per contact person on the team. PreSelected compares IDs, so
                    // only the contact person currently chosen is marked, not every contact person
                    // entry.
                    SelectedTeam?.Payload?.HOContactPersons?.ForEach(x =>
                        roles.Add(
                            new TeamRoleFilterModel
                            {
                                Title = "Kontaktperson",
                                Subtitle = "Kampe med " + x.FirstName + " på holdkortet",
                                TeamRole = TeamRole.ContactPerson,
                                StatisticsType = (int)StatisticTypes.ContactPerson,
                                ContactPerson = x,
                                ImageUrl = SelectedTeam.Payload.ClubLogoImagePath,
                                PreSelected = StatisticsType == (int)StatisticTypes.ContactPerson &&
                                              ContactPerson != null && ContactPerson.ID == x.ID
                            }));
                }

                // The referee entry does not depend on SelectedTeam, so a referee without any team
                // still gets it.
                if (IsReferee)
                {
                    roles.Add(new TeamRoleFilterModel
                    {
                        Title = "Dommer",
                        Subtitle = "Din statistik som dommer",
                        StatisticsType = (int)StatisticTypes.Referee,
                        PreSelected = StatisticsType == (int)StatisticTypes.Referee
                    });
                }

                return roles.ToArray();
            }
        }

        public Dictionary<string, int> TeamStatisticsTiles = new()
        {
            { "KampStatistik", 0 },
            { "HoldStatistik", 1 },
            { "MatchDetails", 3 },
            { "MålForMod", 4 },
            { "Stilling", 5 },
            { "Formationer", 6 },
            { "MålPrMinut", 7 },
            { "SpillerStats", 8 }
        };

        /// <summary>
        /// An entry matches only when TeamId, RowId and PoolId all agree, so entries that share a
        /// TeamId but differ in row or pool stay distinct. Returns -1 when no team is selected or
        /// no entry matches, as FindIndex does.
        /// </summary>
        public int SelectedTeamIndex
        {
            get
            {
                if (SelectedTeam != null)
                {
                    return AvailableTeams.FindIndex(x =>
                        x.Payload.TeamId == SelectedTeam.Payload.TeamId &&
                        x.Payload.RowId == SelectedTeam.Payload.RowId &&
                        x.Payload.PoolId == SelectedTeam.Payload.PoolId);
                }

                return -1;
            }
        }

        /// <summary>
        /// The numbers 0 to 4 are what StatisticsType stores and what GetTeamStatisticsImpl sends
        /// as the statistics type.
        /// </summary>
        public enum StatisticTypes :int
        {
            Team,
            Coach,
            Player,
            ContactPerson,
            Referee,
        }
        /// <summary>
        /// Stored as an int rather than as the enum. Comparisons always cast a StatisticTypes
        /// member to int.
        /// </summary>
        public int StatisticsType
        {
            get => _statisticsType;
            set => this.RaiseAndSetIfChanged(ref _statisticsType, value);
        }

        public bool IsTeam => StatisticsType == (int)StatisticTypes.Team;
        public bool IsCoach => StatisticsType == (int)StatisticTypes.Coach;
        public bool IsPlayer => StatisticsType == (int)StatisticTypes.Player;
        public bool IsContactPerson => StatisticsType == (int)StatisticTypes.ContactPerson;
        /// <summary>
        /// Unlike the four role flags above, this depends on the user's type and not on
        /// StatisticsType, so it can be true while another role is selected.
        /// </summary>
        public bool IsReferee => UserType.HasTypeID(5);

        /// <summary>
        /// Plain property without change notification. The SelectedTeam setter clears it outside
        /// the ContactPerson role, and PickRole copies it from the chosen entry, where it is null
        /// for all roles but contact persons. When set, its ID replaces the local person's id in
        /// the statistics request.
        /// </summary>
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonDTO ContactPerson { get; set; }
        #endregion

        #region Private Members

        /// <summary>
        /// The local person's ID, captured once in the constructor. It is used to load the team
        /// list and is the default person for team statistics.
        /// </summary>
        private readonly long _personId;
        /// <summary>
        /// Replaced on each BuildStatsModels run and used as the Data of the player profiles tile.
        /// </summary>
        private TeamProfilesStatsModel _teamProfiles;
        /// <summary>
        /// Built at most once by LoadSponsor; the same instance is inserted into every rebuilt team
        /// list.
        /// </summary>
        private ListItemModel _sponsorListModel;
        private int _statisticsType;
        /// <summary>
        /// Team id to preselect once the team list arrives; when no loaded team has this id, the
        /// first team is used instead.
        /// </summary>
        private int? _inititalTeamId;
        /// <summary>
        /// When true, GetAvailableTeamsImpl and BuildNoItemsModels go to referee statistics instead
        /// of team statistics.
        /// </summary>
        private bool showOnlyRefereeStats;

        #endregion

        /// <summary>
        /// Finds the first PlayerStatisticsStatsModel in StatsModels; the as-cast and ?. yield null
        /// when there is none.
        /// </summary>
        public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonDTO PlayerStatisticsPerson =>
            (StatsModels.FirstOrDefault(x => x is PlayerStatisticsStatsModel) as PlayerStatisticsStatsModel)?.Person;

        /// <summary>
        /// Name shown when sharing: the player from the statistics for the Player role, the
        /// account's own name for Coach, the chosen contact person for ContactPerson, and null for
        /// Team and Referee.
        /// </summary>
        public string ShareFilterPersonName
        {
            get
            {
                if (IsPlayer)
                {
                    // PlayerStatisticsPerson is null when no player model was built; no name
                    // is returned then.
                    return PlayerStatisticsPerson?.FullName;
                }
                else
                {
                    if (IsCoach)
                    {
                        return UserAccount.GetFullName();
                    }
                    else if (IsContactPerson && ContactPerson != null)
                    {
                        return ContactPerson.FullName;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Only the Coach role has a share description; every other role returns null.
        /// </summary>
        public string ShareFilterDescription
        {
            get
            {
                if (IsCoach)
                {
                    return "Kampe som official";
                }

                return null;
            }
        }

        public TeamStatisticsViewModel(int? teamId = null, bool isRef = false) : base()
        {
            // init reactive commands
            this.GetTeamStatistics = ReactiveCommand.CreateFromTask(token => GetTeamStatisticsImpl());
            // Each command wraps its Impl method. The cancellation token given to the lambda is
            // not passed on to it.
            this.GetAvailableTeams = ReactiveCommand.CreateFromTask(token => GetAvailableTeamsImpl());
            this.GetShareSponsor = ReactiveCommand.CreateFromTask(token => GetShareSponsorImpl());
            this.GetRefereeStatistic = ReactiveCommand.CreateFromTask(token => GetRefereeStatisticImpl());
            // Setup sponsor widget
            LoadSponsor();
            // LoadSponsor, started just above, runs without being awaited, so the constructor
            // returns before the banners arrive.
            _personId = AuthorizationUtils.LocalPerson.ID;
            _inititalTeamId = teamId;
            showOnlyRefereeStats = isRef;
            ViewTitle = "Mine stats";
            // Registers this instance under RuntimeID, the same id that sponsor and player profile
            // tiles receive as UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);
            // The referee flag only changes the analytics segment here; the screen name stays the
            // same for both.
            AnalyticsTrackingSegment = isRef ? TrackingAppSegment.Referee : TrackingAppSegment.TeamStatistics;
        }

        #region Private Async Commands

        /// <summary>
        /// Fetches statistics for the selected team, the role in StatisticsType and either the
        /// chosen contact person or the local person. It then stores the result and rebuilds the
        /// tiles. Any exception makes it return null and leaves SectionedListItems as it was.
        /// </summary>
        private async Task<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamStatisticsDTO> GetTeamStatisticsImpl()
        {
            try
            {
                int totalResponseTime = 0;
                // Loads the team list first when none is loaded or no team is selected; that load
                // picks a team through SelectedTeam.
                if (AvailableTeams.NullOrEmpty() || selectedTeam == null)
                {
                    await GetAvailableTeamsImpl();
                }

                // The person id is the contact person's ID when one is chosen, otherwise
                // _personId. For example, a coach with ContactPerson null sends _personId together
                // with type 1 (Coach).
                var team = await ServiceAPI.Team.GetTeamStatistics(
                    selectedTeam.Payload.TeamId,
                    selectedTeam.Payload.PoolId,
                    ContactPerson == null ? _personId : ContactPerson.ID,
                    StatisticsType);
                this.TeamStatistics = team;
                totalResponseTime += AlreTor.BLL.DAL.Remote.Service.ServiceProxy.LastResponseTimeMS;
                // Busy is cleared before the tiles are built, whether or not the request returned
                // data.
                IsBusy = false;
                BuildStatsModels();
                if (TeamStatistics == null)
                {
                    // A failed request (null) replaces the list with a retry message instead of
                    // leaving the tiles of the previous team or role.
                    SectionedListItems =
                        ListItemModelFactory.NoDataDescription.SectionedList(TXT.ErrorRetryLaterMessage);
                }

                return this.TeamStatistics;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Få dommer statistikker
        /// </summary>
        private async Task<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RefereeStatistic> GetRefereeStatisticImpl()
        {
            try
            {
                // The referee path sets the busy flag itself and clears it once the response is
                // in.
                IsBusy = true;
                var tmp = await ServiceAPI.Statistic.GetRefereeStatistic(AuthorizationUtils.LocalPerson.ID, null);
                RefereeStatistic = tmp;
                IsBusy = false;
                // A null result replaces the list with a retry message; otherwise three referee
                // sections are built from it.
                if (RefereeStatistic != null)
                {
                    BuildRefereeStatsModels();
                }
                else
                {
                    SectionedListItems =
                        ListItemModelFactory.NoDataDescription.SectionedList(TXT.ErrorRetryLaterMessage);
                }

                return RefereeStatistic;
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Loads the person's teams, picks a default and starts the matching statistics load. With
        /// no team, it falls back to referee statistics for referees or to a no-data message for
        /// everyone else. Any exception shows the no-teams state and returns null.
        /// </summary>
        private async Task<List<GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO>>>
            GetAvailableTeamsImpl()
        {
            try
            {
                // Marks the screen busy while teams load. GetTeamStatisticsImpl,
                // GetRefereeStatisticImpl and ShowNoTeamsAvailable clear it later.
                if (!IsBusy)
                {
                    IsBusy = true;
                }

                var availableTeams =
                    await ServiceAPI.Team.GetPersonTeamsStatistics(_personId);
                List<GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO>> teams = new();
                // A null response leaves the list empty. Each DTO becomes an item: TeamName "A"
                // with RowName "B" and PoolName "C" gives title "A" and subtitle "B (C)".
                availableTeams?.ForEach(x =>
                {
                    var key = x.TeamName;
                    var value = $"{x.RowName} ({x.PoolName})";
                    teams.Add(new GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO>(key, value,
                        x));
                });
                this.AvailableTeams = teams;
                // Without an initial team id, or when that id is not in the list, the first team
                // is the default.
                var defaultTeam = AvailableTeams.FirstOrDefault();

                if (_inititalTeamId.HasValue)
                {
                    var initialteam = AvailableTeams.FirstOrDefault(x => x.Payload.TeamId == _inititalTeamId);
                    if (initialteam != null)
                    {
                        defaultTeam = initialteam;
                    }
                }

                // An empty list sets the no-teams flag; defaultTeam is then null, so the code
                // below takes the referee or no-data branch.
                if (teams.NullOrEmpty())
                {
                    ShowNoTeamsAvailable();
                }

                if (defaultTeam != null)
                {
                    // Goes through the setter so the role fields are adjusted for this team before
                    // any statistics are requested.
                    this.SelectedTeam = defaultTeam;
                    if (showOnlyRefereeStats)
                    {
                        GetRefereeStats();
                    }
                    else
                    {
                        // Fire-and-forget: the subscription starts the command without awaiting
                        // it, and the header is built while the request runs.
                        GetTeamStatistics.Execute().Subscribe();
                        InitPageHeadersIfNeeded();
                    }
                }
                else
                {
                    // Try to find statistik som dommer i stedet
                    if (defaultTeam == null && IsReferee)
                    {
                        GetRefereeStats();
                        // Returns null to the command because no team list is offered.
                        return null;
                    }
                    else
                    {
                        // A non-referee without teams gets the no-data message, or referee
                        // statistics when showOnlyRefereeStats is set.
                        BuildNoItemsModels();
                        return null;
                    }
                }

                return AvailableTeams;
            }
            catch
            {
                // A failed load shows the no-teams state and clears busy; it does not build any
                // tiles.
                ShowNoTeamsAvailable();
                return null;
            }
        }

        /// <summary>
        /// Takes the first banner of the share type; an empty list gives null. A failed call,
        /// including a null list, is caught and also gives null.
        /// </summary>
        private async Task<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SponsorBannerDTO> GetShareSponsorImpl()
        {
            try
            {
                var all = await ServiceAPI.Sponsor.GetSponsorBanners("TeamStatisticsShare");
                this.ShareSponsor = all.FirstOrDefault();
                return ShareSponsor;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The role fields are set before the header is built, because InitPageHeaderItems reads
        /// RoleName only once and returns early after that. The statistics request comes last.
        /// </summary>
        private async void GetRefereeStats()
        {
            StatisticsType = (int)StatisticTypes.Referee;
            RoleName = "Dommer";
            InitPageHeadersIfNeeded();
            await GetRefereeStatisticImpl();
        }

        /// <summary>
        /// Builds the sponsor tile only once and only when banners exist; otherwise the field stays
        /// null and no sponsor tile appears. The constructor does not await this, so a list built
        /// before the banners arrive lacks the tile until the next BuildStatsModels.
        /// </summary>
        private async void LoadSponsor()
        {
            if (_sponsorListModel == null)
            {
                var dtos = await ServiceAPI.Sponsor.GetSponsorBanners(SponsorBannerType.TeamStatistics);
                if (dtos.NotNullAndAny())
                {
                    _sponsorListModel = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.SponsorListItem.ToString(),
                        TileConfiguration = new SponsorTileConfiguration(TileIdentifier.SponsorListItem)
                        {
                            SponsorInfo = new SponsorInfo(SponsorBannerType.TeamStatistics),
                            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            UnderlyingViewModelProviderId = RuntimeID,
                            PreloadedBanners = dtos.ToSponsorBannerModelList(),
                            BannerHeight = 197
                        }
                    };
                }
            }
        }

        /// <summary>
        /// Turns TeamStatistics (the lambda's x) into one section of tiles. Each statistic gets a
        /// stats model, a tile configuration and a ListItemModel, and the list adds it only when
        /// the model reports AnyValue. The match count tile is the exception and is always added.
        /// </summary>
        private void BuildStatsModels()
        {
            TeamStatistics.With((x) =>
            {
                List<List<ListItemModel>> sectionedModels = new();

                PlayerStatisticsStatsModel perStat = null;
                // Build view models for each section
                if (x.PlayerStatistics != null)
                {
                    // Person?.ID > 0 is false when Person is null or its ID is 0 or less, so no
                    // player model is built then.
                    if (x.PlayerStatistics.Person?.ID > 0)
                    {
                        perStat = new PlayerStatisticsStatsModel
                        {
                            ViewTitle = x.PlayerStatistics.Person.FullName,
                            Person = x.PlayerStatistics.Person,
                            Matches = x.PlayerStatistics.Matches,
                            Goals = x.PlayerStatistics.Goals,
                            Assists = x.PlayerStatistics.Assists,
                            SubstitutionIn = x.PlayerStatistics.SubstitutionIn,
                            SubstitutionOut = x.PlayerStatistics.SubstitutionOut,
                            YellowCards = x.PlayerStatistics.YellowCards,
                            RedCards = x.PlayerStatistics.RedCards
                        };
                    }
                }
                // StatsModels keeps perStat even when it is null; PlayerStatisticsPerson then
                // finds no player model.
                StatsModels = new() { perStat };

                var playerStatPlayerConfig = new PlayerStatisticTileConfiguration(
                        TileIdentifier.PlayerStatisticListItem)
                    {PlayerStatisticsStatsModel = perStat, ShowVisualClickEffect = false};
                var playerStatListItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.PlayerStatisticListItem.ToString(),
                    TileConfiguration = playerStatPlayerConfig,
                    Data = perStat
                };


                TeamDetailsStatsModel teamDetailsStats = new()
                {
                    ViewTitle = "Holdstatistik",
                    AvgHeight = x.AvgHeight,
                    AvgAge = x.AvgAge,
                    AvgWeight = x.AvgWeight,
                    NumberOfPlayers = x.NumberOfPlayers
                };
                var teamDetailsConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsTeamDetailsListItem)
                        {TeamDetailsStatsModel = teamDetailsStats, ShowVisualClickEffect = false};
                var teamDetailsItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsTeamDetailsListItem.ToString(),
                    TileConfiguration = teamDetailsConfig,
                    Data = teamDetailsStats
                };

                MatchCountStatsModel matchCountStats = new()
                {
                    ViewTitle = "Kampstatistik",
                    Matches = x.Matches,
                    Wons = x.Wons,
                    Draws = x.Draws,
                    Losses = x.Losses
                };
                var matchCountConfig = new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsMatchCountListItem) {ShowVisualClickEffect=false};
                var matchCountItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsMatchCountListItem.ToString(),
                    TileConfiguration = matchCountConfig,
                    Data = matchCountStats
                };

                // Average goals per match: 12 goals in 8 matches gives 1.5, and 0 matches gives 0
                // instead of dividing by zero.
                MatchDetailsStatsModel matchDetailsStats = new()
                {
                    ViewTitle = "Kampdetaljer",
                    Position = x.Position,
                    PositionTeams = x.PositionTeams,
                    Penalty = x.Penalty,
                    CleanSheets = x.CleanSheets,
                    AvgGoalsPerMatch = (x.Matches == 0 ? decimal.Zero : ((decimal)x.Goals / (decimal)x.Matches))
                };
                var matchDetailsConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsMatchDetailsListItem)
                        {MatchDetailsStatsModel = matchDetailsStats, ShowVisualClickEffect = false};
                var matchDetailsItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsMatchDetailsListItem.ToString(),
                    TileConfiguration = matchDetailsConfig,
                    Data = matchDetailsStats
                };

                MatchDetailsStatsModel goalsAndCardsStats = new()
                {
                    ViewTitle = "Mål for/imod",
                    Goals = x.Goals,
                    GoalsAgainst = x.GoalsAgainst,
                    YellowCards = x.YellowCards,
                    RedCards = x.RedCards,
                    IsGoalsAndCards = true
                };
                var goalsAndCardsConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsGoalsAndCardsListItem)
                        {MatchDetailsStatsModel = goalsAndCardsStats, ShowVisualClickEffect = false};
                var goalsAndCardsItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsGoalsAndCardsListItem.ToString(),
                    TileConfiguration = goalsAndCardsConfig,
                    Data = goalsAndCardsStats
                };

                // Sort the positions, as they may not be aligned
                PositionHistoryStatsModel positionHistoryStats = new()
                {
                    ViewTitle = "Stillingshistorik",
                    PositionHistory = x.Positions.OrderBy(y => y.MatchNumber).ToList(),
                    PositionTeams = x.PositionTeams
                };
                // Histories of 1 to 9 entries are padded to ten. Each added entry has
                // PositionNumber -1 and MatchNumber equal to the new count, so 7 entries gain
                // entries numbered 8, 9 and 10. An empty history is left as it is.
                if (positionHistoryStats.PositionHistory.NotNullAndAny())
                {
                    int limitValue = 10;
                    if (positionHistoryStats.PositionHistory.Count < limitValue)
                    {
                        while (positionHistoryStats.PositionHistory.Count < limitValue)
                        {
                            positionHistoryStats.PositionHistory.Add(new()
                                { PositionNumber = -1 });
                            positionHistoryStats.PositionHistory.Last().MatchNumber =
                                positionHistoryStats.PositionHistory.Count;
                        }
                    }
                }

                var positionHistoryConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsPositionHistoryListItem)
                        {PositionHistoryStatsModel = positionHistoryStats, ShowVisualClickEffect = false};
                var positionHistoryItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsPositionHistoryListItem.ToString(),
                    TileConfiguration = positionHistoryConfig,
                    Data = positionHistoryStats
                };

                // Create sub models for each different formation
                FormationsStatsModel formationModel = new()
                {
                    ViewTitle = "Formationer"
                };
                // One sub-model per formation returned; a null Formations list leaves an empty
                // array.
                List<FormationsStatsModel> formationSubModels = new();
                x.Formations?.ForEach(y =>
                {
                    FormationsStatsModel formationSubModel = new()
                    {
                        ViewTitle = "Formation",
                        Name = y.Name,
                        Wons = y.Wons,
                        Draws = y.Draws,
                        Losses = y.Losses,
                        Priority = y.Priority
                    };
                    formationSubModels.Add(formationSubModel);
                });

                formationModel.SubModels = formationSubModels.ToArray();

                var formationsConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsFormationsListItem)
                        {FormationsStatsModel = formationModel, ShowVisualClickEffect = false};
                var formationsItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsFormationsListItem.ToString(),
                    TileConfiguration = formationsConfig,
                    Data = formationModel
                };

                // Both goal lists and the interval are copied straight from the statistics.
                GoalStatisticsStatsModel goalStatistics = new()
                {
                    ViewTitle = "Mål pr. kampminut",
                    Goals = x.GoalStats,
                    GoalsAgainst = x.GoalsAgainstStats,
                    GoalInterval = x.GoalInterval
                };
                x.GoalStats?.ForEach(y => { goalStatistics.Goals = x.GoalStats; });
                x.GoalsAgainstStats?.ForEach(y => { goalStatistics.GoalsAgainst = x.GoalsAgainstStats; });
                var goalStatisticsConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsGoalStatisticsListItem)
                        {GoalStatisticsStatsModel = goalStatistics, ShowVisualClickEffect = false};
                var goalStatisticsItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsGoalStatisticsListItem.ToString(),
                    TileConfiguration = goalStatisticsConfig,
                    Data = goalStatistics
                };

                // Club gets the selected team's title, and Person gets the current role label held
                // in roleName.
                _teamProfiles = new TeamProfilesStatsModel
                {
                    ViewTitle = "Spillerstats",
                    TeamProfiles = x.TopPlayers,
                    TeamId = selectedTeam.Payload.TeamId,
                    PoolId = selectedTeam.Payload.PoolId,
                    Club = selectedTeam.Title,
                    Person = roleName,
                    TeamLogo = selectedTeam.Payload.ClubLogoImagePath
                };

                var playerProfileConfig =
                    new PlayerStatisticTileConfiguration(TileIdentifier.TeamStatisticsTeamProfilesListItem)
                    {
                        TeamProfilesStatsModel = _teamProfiles,
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID
                    };
                var playerProfileItemModel = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.TeamStatisticsTeamProfilesListItem.ToString(),
                    TileConfiguration = playerProfileConfig,
                    Data = _teamProfiles
                };

                // Everything goes into a single section, in this order: player, match count, team
                // details, match details, goals and cards, position history, formations, goals per
                // minute and player profiles.
                sectionedModels.Add(new());
                // The player tile needs both a built player model and at least one value in it.
                if (perStat != null && perStat.AnyValue)
                {
                    sectionedModels.First().Add(playerStatListItemModel);
                }

                // Added without a check, so the section always has at least this tile.
                sectionedModels.First().Add(matchCountItemModel);
                if (teamDetailsStats.AnyValue)
                {
                    sectionedModels.First().Add(teamDetailsItemModel);
                }

                if (matchDetailsStats.AnyValue)
                {
                    sectionedModels.First().Add(matchDetailsItemModel);
                }

                if (goalsAndCardsStats.AnyValue)
                {
                    sectionedModels.First().Add(goalsAndCardsItemModel);
                }

                if (positionHistoryStats.AnyValue)
                {
                    sectionedModels.First().Add(positionHistoryItemModel);
                }

                if (formationModel.AnyValue)
                {
                    sectionedModels.First().Add(formationsItemModel);
                }

                if (goalStatistics.AnyValue)
                {
                    sectionedModels.First().Add(goalStatisticsItemModel);
                }

                if (_teamProfiles.AnyValue)
                {
                    sectionedModels.First().Add(playerProfileItemModel);
                }

                if (_sponsorListModel != null)
                {
                    // The sponsor goes at index min(count, 2): with five tiles it becomes the
                    // third tile, and with one tile it goes last, after that tile.
                    int index = sectionedModels.First().Count.Clamp(0, 2);
                    sectionedModels.First().Insert(index, _sponsorListModel);
                }

                // Replaces the whole list, so tiles of the previous team or role are dropped.
                this.SectionedListItems = sectionedModels;
            });
        }


        /// <summary>
        /// Builds three sections of one tile each. All three share RefereeStatistic as Data and
        /// differ only in tile identifier and title.
        /// </summary>
        private void BuildRefereeStatsModels()
        {
            List<List<ListItemModel>> sectionedModels = new();


            var actionsConfig = new ListItemTileConfiguration(TileIdentifier.RefereeMatchStatistics)
            {
                ShowVisualClickEffect = false,
            };
            sectionedModels.Add(new List<ListItemModel>()
            {
                new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.RefereeMatchStatistics.ToString(),
                    TileConfiguration = actionsConfig,
                    Title = "Kampe denne sæson",
                    Data = RefereeStatistic
                }
            });
            
            var matchDataConfig = new ListItemTileConfiguration(TileIdentifier.RefereeMatchDataStatistics)
            {
                ShowVisualClickEffect = false,
            };
            sectionedModels.Add(new List<ListItemModel>()
            {
                new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.RefereeMatchDataStatistics.ToString(),
                    TileConfiguration = matchDataConfig,
                    Title = "Kamp statistikker",
                    Data = RefereeStatistic
                }
            });

            var statConfig = new ListItemTileConfiguration(TileIdentifier.RefereeOtherStatistics)
            {
                ShowVisualClickEffect = false,
            };
            sectionedModels.Add(new List<ListItemModel>()
            {
                new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.RefereeOtherStatistics.ToString(),
                    TileConfiguration = statConfig,
                    Title = "Andre statistikker",
                    Data = RefereeStatistic
                }
            });

            this.SectionedListItems = sectionedModels;
        }

        /// <summary>
        /// Fallback when no team is available. With showOnlyRefereeStats it loads referee
        /// statistics; otherwise it builds the header and shows a no-data message.
        /// </summary>
        private async void BuildNoItemsModels()
        {
            if (showOnlyRefereeStats)
            {
                await GetRefereeStatisticImpl();
                // The role fields are set only after the referee request finishes, and this branch
                // does not build the header.
                StatisticsType = (int)StatisticTypes.Referee;
                RoleName = "Dommer";
            }
            else
            {
                InitPageHeadersIfNeeded();
                SectionedListItems =
                    ListItemModelFactory.NoDataDescription.SectionedList(
                        "Der er ingen statistik at vise. \n\nNår du påsættes som spiller eller official på holdkort, vil du i dette område få et overblik over din og holdets statistik.");
            }
        }

        /// <summary>
        /// Clears busy and raises NoTeamsAvailable; it does not touch SectionedListItems.
        /// </summary>
        private void ShowNoTeamsAvailable()
        {
            IsBusy = false;
            NoTeamsAvailable = true;
        }

        /// <summary>
        /// Choose from a list of roles
        /// </summary>
        private void PickRole()
        {
            // Each picker item keeps its TeamRoleFilterModel as Payload, and the selection handler
            // reads it back from there.
            var items = new List<PickerSheetListItemModel>();
            RolePickerSelectionItems.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Title,
                    Subtitle = x.Subtitle,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        TeamRoleFilterModel target = (TeamRoleFilterModel)((ListItemModel)a).Payload;
                        // Referee goes to the referee command, and every other role goes to the
                        // team statistics command with the new role and contact person.
                        if (target.StatisticsType == (int)StatisticTypes.Referee)
                        {
                            RoleName = target.Title;
                             StatisticsType = target.StatisticsType;
                             ContactPerson = target.ContactPerson;
                            GetRefereeStatistic.Execute().Subscribe();
                        }
                        else
                        {
                            // A coach title is built as "coach/leader" text, so Split('/').First()
                            // keeps the part before the slash. A contact person entry uses the
                            // person's first name instead of the title.
                            RoleName = target.ContactPerson == null ? target.Title.Split('/').First() : target.ContactPerson.FirstName;
                            StatisticsType = target.StatisticsType;
                            ContactPerson = target.ContactPerson;
                            GetTeamStatistics.Execute().Subscribe();
                        }
                    }
                });
            });
            // Highlights the first entry whose StatisticsType equals the current one, or -1 when
            // none does. With several contact persons, the first contact person entry is
            // highlighted whichever one is chosen.
            RequestPickerSheet("Vælg rolle", items.ToArray(),
                Array.FindIndex(RolePickerSelectionItems, x => x.StatisticsType == StatisticsType));
        }

        /// <summary>
        /// Backing field of SelectedTeam. Several methods read it directly, which skips the getter.
        /// </summary>
        private GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO> selectedTeam;

        /// <summary>
        /// Choose from a list of played teams
        /// </summary>
        private void PickTeam()
        {
            // One picker item per loaded team, with the club logo and a fallback image resource.
            var items = new List<PickerSheetListItemModel>();
            AvailableTeams.ForEach(team =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = team.Title,
                    Subtitle = team.Subtitle,
                    LeftSideImage = new AlreTor.BLL.Media.ImageReference(team.Payload.ClubLogoImagePath,
                        ImageReference.ReferenceType.RemoteUrl, AppResources.GetClubLogoDummyImageResName()),
                    LeftIconAlpha = 1,
                    Payload = team,
                    ItemSelected = (a) =>
                    {
                        var model = (PickerSheetListItemModel)a;
                        // Goes through the setter so the role fields are adjusted for the new team
                        // before the fetch starts.
                        this.SelectedTeam =
                            (GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO>)model.Payload;
                        GetTeamStatistics.Execute().Subscribe();
                    }
                });
            });
            // Highlights the entry that is == to the current selection, or -1 when none matches.
            RequestPickerSheet(TXT.Get("pick", "team"), items.ToArray(),
                AvailableTeams.FindIndex(team => (team == selectedTeam)));
        }

        /// <summary>
        /// Runs only while PageHeaderItems is null, so the header keeps the role and team text it
        /// had when first built.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> headerItems = new List<TileModel>();
            var personHeaderConfiguration = new TeamStatisticsHeaderConfiguration()
            {
                Person = AuthorizationUtils.LocalPerson,
                Title = AuthorizationUtils.LocalPerson?.FullName,
                TeamLogo = selectedTeam?.Payload?.ClubLogoImagePath,
                PreSelectedStatistik = RoleName,
                PreSelectedTeamType = SelectedTeam?.Title
            };
            headerItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TeamStatisticsHeader.ToString(),
                Extras = personHeaderConfiguration
            });

            // The team and role buttons are added only when teams exist; ShowNoTeamsAvailable sets
            // the flag checked here.
            if (!noTeamsAvailable)
            {
                var btnGroup = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                    new ButtonConfiguration()
                            .SetText("Vælg hold")
                            .SetIconBundleResource("LineUp_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetAction(PickTeam)
                        , new ButtonConfiguration()
                            .SetText("Vælg rolle")
                            .SetIconBundleResource("Coach_80")
                            .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                            .SetAction(PickRole));
                personHeaderConfiguration.ChildControlConfigurations.Add(btnGroup);
            }

            // A second header tile with no extras follows the person header.
            headerItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString()
            });

            this.PageHeaderItems = headerItems;
        }

        /// <summary>
        /// The context menu holds a single help entry that opens the team statistics help page.
        /// </summary>
        public override void InitContextMenu()
        {
            List<ContextMenuViewModel.ItemViewModel> items = new()
            {
                new()
                {
                    Title = "Hjælp",
                    Icon = IconType.Help_Outline,
                    SelectAction = () =>
                    {
                        RequestHelpContent(AppHelpContentPageId.TeamStatistics.ToString());
                    }
                }
            };

            this.ContextMenuItems = items;
        }

        private List<PositionStatisticsDTO> GetPositionTestData()
        {
            return new List<PositionStatisticsDTO>
            {
                new PositionStatisticsDTO {PositionNumber = 1, MatchNumber = 1},
                new PositionStatisticsDTO {PositionNumber = 2, MatchNumber = 2},
                new PositionStatisticsDTO {PositionNumber = 3, MatchNumber = 3},
                new PositionStatisticsDTO {PositionNumber = 3, MatchNumber = 4},
                new PositionStatisticsDTO {PositionNumber = 5, MatchNumber = 5},
                new PositionStatisticsDTO {PositionNumber = 3, MatchNumber = 6},
                new PositionStatisticsDTO {PositionNumber = 3, MatchNumber = 7},
                new PositionStatisticsDTO {PositionNumber = 5, MatchNumber = 8},
                new PositionStatisticsDTO {PositionNumber = 3, MatchNumber = 9},
                new PositionStatisticsDTO {PositionNumber = 5, MatchNumber = 10},
                new PositionStatisticsDTO {PositionNumber = 7, MatchNumber = 11},
                new PositionStatisticsDTO {PositionNumber = 6, MatchNumber = 12},
                new PositionStatisticsDTO {PositionNumber = 5, MatchNumber = 13},
                new PositionStatisticsDTO {PositionNumber = 4, MatchNumber = 14},
                new PositionStatisticsDTO {PositionNumber = 3, MatchNumber = 15},
                new PositionStatisticsDTO {PositionNumber = 2, MatchNumber = 16},
                new PositionStatisticsDTO {PositionNumber = 1, MatchNumber = 17},
                new PositionStatisticsDTO {PositionNumber = 1, MatchNumber = 18},
                new PositionStatisticsDTO {PositionNumber = 1, MatchNumber = 19},
                new PositionStatisticsDTO {PositionNumber = 1, MatchNumber = 20},
                new PositionStatisticsDTO {PositionNumber = 2, MatchNumber = 21}
            };
        }

        private List<FormationStatisticsDTO> GetFormationTestData()
        {
            return new List<FormationStatisticsDTO>
            {
                new FormationStatisticsDTO {Name = "4-4-4", Wons = 35, Draws = 20, Losses = 10},
                new FormationStatisticsDTO {Name = "4-4-39", Wons = 200, Draws = 100, Losses = 9},
                new FormationStatisticsDTO {Name = "7-0-4", Wons = 10, Draws = 10, Losses = 80}
            };
        }

        private List<GoalStatisticsDTO> GetGoalTestData(bool goalsAgainst)
        {
            if (!goalsAgainst)
            {
                return new List<GoalStatisticsDTO>
                {
                    new GoalStatisticsDTO {MinuteInterval = 15, EventTypeId = 1},
                    new GoalStatisticsDTO {MinuteInterval = 15, EventTypeId = 1},
                    new GoalStatisticsDTO {MinuteInterval = 15, EventTypeId = 1},
                    new GoalStatisticsDTO {MinuteInterval = 45, EventTypeId = 1},
                    new GoalStatisticsDTO {MinuteInterval = 45, EventTypeId = 1}
                };
            }
            else
            {
                return new List<GoalStatisticsDTO>
                {
                    new GoalStatisticsDTO {MinuteInterval = 15, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 15, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 45, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 45, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 45, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 90, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 90, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 90, EventTypeId = 2},
                    new GoalStatisticsDTO {MinuteInterval = 90, EventTypeId = 2}
                };
            }
        }

        #endregion

        /// <summary>
        /// One screen name for both the team and the referee mode; the tracking segment set in the
        /// constructor tells them apart.
        /// </summary>
        public override string AnalyticsTrackingScreenName => "Statistics";
        /// <summary>
        /// The constructor creates the commands, and callers start them with Execute().Subscribe()
        /// without awaiting the result.
        /// </summary>
        public ReactiveUI.ReactiveCommand<Unit, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamStatisticsDTO> GetTeamStatistics { get; private set; }
        public ReactiveUI.ReactiveCommand<Unit, List<GenericListItem<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonTeamsStatisticsDTO>>> GetAvailableTeams { get; private set; }
        public ReactiveUI.ReactiveCommand<Unit, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SponsorBannerDTO> GetShareSponsor { get; private set; }
        public ReactiveUI.ReactiveCommand<Unit, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RefereeStatistic> GetRefereeStatistic { get; private set; }
    }
}
