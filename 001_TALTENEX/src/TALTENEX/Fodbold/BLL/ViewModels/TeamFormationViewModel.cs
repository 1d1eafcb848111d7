/*
 * View model for a match's team-formation page. It keeps separate home and away state for the
 * saved formation, the team-card players and the officials, loads a side's formation from a remote
 * service, lets an editor choose a formation and put players into its positions, and posts each
 * change back. The public constructors chain to the private one, which builds the reactive
 * commands, and then call SetData, which fixes the match ids, the side shown first and which sides
 * may be edited. On first resume the initial side is fetched, and GetMatchTeamCardFormationImpl
 * fills SectionedListItems with four content sections: formation header, starting lineup, reserves
 * and officials. Pickers and settings toggles change the side's shared MatchTeamCardFormationDTO
 * and then run UpdateMatchTeamCardFormation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;

using ReactiveUI;

using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamFormation;
using TALTENEX.Fodbold.BLL.TeamCard;
using TALTENEX.Fodbold.BLL.PageRequests;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Registers itself in ViewModelProvider under RuntimeID, so tiles and buttons given
    /// UnderlyingViewModelProviderId = RuntimeID can reach this instance.
    /// </summary>
    public class TeamFormationViewModel : ViewModelBase
    {
        /// <summary>
        /// Besides the analytics segment, the entry point decides IsEditor (true for every value
        /// except MatchInfo), whether the page header is built on first resume (MatchTeamCard
        /// only), and the ShowForPublic flag sent when fetching (true only for MatchInfo).
        /// </summary>
        public enum EntryPoint
        {
            /// <summary>
            /// Opened from web-based match info page.
            /// </summary>
            MatchInfo       = 0,

            /// <summary>
            /// Opened from matchteamcard page.
            /// </summary>
            MatchTeamCard   = 1,

            /// <summary>
            /// Opened from Holdofficials.
            /// </summary>
            HO              = 2,
        }

        /// <summary>
        /// Passed to the settings view by OpenSettings. TeamCardFormation is the InitialTeamSide
        /// formation, and each callback writes one flag onto it and resaves.
        /// </summary>
        public class SettingsViewInteraction : RxViewInteractionConfiguration
        {
            public TeamSide TeamSide { get; set; }
            
            public MatchTeamCardFormationDTO TeamCardFormation { get; set; }

            /// <summary>
            /// Each callback receives the new checkbox value and runs on the view model's side, not
            /// inside the settings view.
            /// </summary>
            public Action<bool> OnOnlyInternalValueChanged { get; set; }
            public Action<bool> OnShowForHOPlayerValueChanged { get; set; }
            public Action<bool> OnShowOnlyFirstNameValueChanged { get; set; }
            public Action<bool> OnShowOnlyNickNameValueChanged { get; set; }

            public InfoBoxTileConfiguration OnlyInternalInfoBoxConfig { get; set; }
            public InfoBoxTileConfiguration HOInfoBoxConfig { get; set; }
        }

        public const float PitchHalfHeightAspect = 1.3666f;

        public const string OnlyInternalCheckBoxTitle = "Vis kun internt";

        public const string ShowForHOPlayerCheckBoxTitle = "Vis på spillerens kampklar-side";

        public const string ShowOnlyFirstNameCheckBoxTitle = "Vis kun fornavne";

        public const string ShowOnlyNickNameCheckBoxTitle = "Vis kælenavne";

        /// <summary>
        /// Side last chosen in a segmented control, starting as InitialTeamSide. ShareFormation
        /// reads this, while the pickers use the TeamSide property and the settings use
        /// InitialTeamSide.
        /// </summary>
        private TeamSide _currentTeamSide = TeamSide.Home;

        /// <summary>
        /// Set only by SetData. A team id of 0 means the side has no data: fetching it or selecting
        /// it in the iOS control shows the no-data list instead.
        /// </summary>
        private int homeTeamId;
        private int awayTeamId;

        /// <summary>
        /// Sent as the "Club" item when fetching a formation (see GetClubGuid).
        /// </summary>
        private Guid homeClubGuid;
        private Guid awayClubGuid;

        private int homeClubId;
        private int awayClubId;

        /// <summary>
        /// Filled by UserAccount.ReadUserAndPerson in the private constructor.
        /// </summary>
        private int userId;
        private long personId;

        private List<TeamFormationItem> homeTeamFormationItems;

        private MatchTeamCardFormationDTO homeTeamCardFormation;

        private List<TeamFormationItem> awayTeamFormationItems;

        private MatchTeamCardFormationDTO awayTeamCardFormation;

        private Exception getMatchTeamCardFormationException;

        private List<MatchTeamCardDTO.Player> homeTeamCardPlayers;

        private List<MatchTeamCardDTO.Player> awayTeamCardPlayers;

        private List<MatchTeamCardPersonDTO> homeTeamCardOfficials;

        private List<MatchTeamCardPersonDTO> awayTeamCardOfficials;

        private FormationPositionDTO selectedFormationPosition;

        /// <summary>
        /// Pulsed true and then null after each placement change (see
        /// SetPlayerFormationToFormationPosition), so observers get two notifications even if the
        /// value was already null.
        /// </summary>
        private bool? homeTeamPlayerFormationChanged;

        private bool? awayTeamPlayerFormationChanged;

        private string homeTeamName;

        private string awayTeamName;

        private ClubLogoDTO homeClubLogo;

        private ClubLogoDTO awayClubLogo;

        /// <summary>
        /// Pulsed the same way after a new position list is stored for the side's formation.
        /// </summary>
        private bool? homeFormationPositionsChanged;

        private bool? awayFormationPositionsChanged;

        /// <summary>
        /// Rebuilt from the fetched formation, and set to visible with the server's text after a
        /// successful save.
        /// </summary>
        private TeamFormationVisibility homeTeamFormationVisibility;

        private TeamFormationVisibility awayTeamFormationVisibility;

        /// <summary>
        /// Built from the match's IsTeamCardPublic values on every formation fetch, whichever side
        /// was fetched.
        /// </summary>
        private TeamFormationVisibility lineupVisibility;

        private bool isUpdatingMatchTeamCardFormation;

        public UnifiedMatch Match { get; set; }

        public int TeamCardId { get; set; }

        public int MatchId { get; set; }

        public int RowId { get; set; }

        public int PoolId { get; set; }

        /// <summary>
        /// Chosen by SetData. It selects the side fetched first, the segment index the view opens
        /// on, and the formation that the settings callbacks edit.
        /// </summary>
        public TeamSide InitialTeamSide { get; private set; }

        public float PitchHalfWidth { get; set; }

        public float PitchHalfHeight { get; set; }

        public Gender Gender { get; set; }

        public TeamFormationViewModel.EntryPoint EntryPointPage { get; private set; }

        public bool IsEditable { get; set; } = false;

        /// <summary>
        /// Set in the public constructor to entryPoint != MatchInfo. It decides whether the first
        /// resume fetches the initial side again, and whether the TeamSide property follows
        /// InitialTeamSide.
        /// </summary>
        public bool IsEditor { get; set; } = false;

        /// <summary>
        /// Becomes true only after InitializeMatchHOImpl has awaited its first fetch.
        /// </summary>
        public bool Initialized { get; private set; } = false;

        /// <summary>
        /// Set by UpdateUserTypesImpl after the asynchronous user-type lookup. When true, name
        /// builders append a two-digit birth year for players whose birth date has Ticks &gt; 0.
        /// </summary>
        public bool IsNationalCoach { get; private set; } = false;

        /// <summary>
        /// Granted by SetData only for the side whose team and club match the passed team card, and
        /// only when that side's team id is above 0. The HO constructor may clear both afterwards.
        /// </summary>
        public bool CanEditHomeTeam { get; private set; }

        public bool CanEditAwayTeam { get; private set; }

        /// <summary>
        /// Away maps to segment 1, and any other InitialTeamSide maps to 0.
        /// </summary>
        public int TeamFormationViewSegmentedControlInitialIndex => 
            InitialTeamSide == TeamSide.Away ? 1 : 0;

        /// <summary>
        /// Side used by the player picker, the formation picker and IsInFormation. Editors get
        /// InitialTeamSide through the segment index (Away when it is 1, otherwise Home).
        /// Non-editors always get Home. It does not follow _currentTeamSide.
        /// </summary>
        private TeamSide TeamSide
        {
            get
            {
                if (this.IsEditor)
                {
                    if (this.TeamFormationViewSegmentedControlInitialIndex > 0)
                    {
                        return TeamSide.Away;
                    }
                    else
                    {
                        return TeamSide.Home;
                    }
                }
                else
                {
                    return TeamSide.Home;
                }
            }
        }

        /// <summary>
        /// A new ColorInfo is created on each read.
        /// </summary>
        public ColorInfo KeeperShirtColor => new ColorInfo(146, 245, 74);

        public List<TeamFormationItem> HomeTeamFormationItems
        {
            get => this.homeTeamFormationItems;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamFormationItems, value);
        }

        public MatchTeamCardFormationDTO HomeTeamCardFormation
        {
            get => this.homeTeamCardFormation;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamCardFormation, value);
        }

        public List<TeamFormationItem> AwayTeamFormationItems
        {
            get => this.awayTeamFormationItems;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamFormationItems, value);
        }

        public MatchTeamCardFormationDTO AwayTeamCardFormation
        {
            get => this.awayTeamCardFormation;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamCardFormation, value);
        }

        public Exception GetMatchTeamCardFormationException
        {
            get => this.getMatchTeamCardFormationException;

            set => this.RaiseAndSetIfChanged(ref this.getMatchTeamCardFormationException, value);
        }

        public List<MatchTeamCardDTO.Player> HomeTeamCardPlayers
        {
            get => this.homeTeamCardPlayers;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamCardPlayers, value);
        }

        public List<MatchTeamCardDTO.Player> AwayTeamCardPlayers
        {
            get => this.awayTeamCardPlayers;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamCardPlayers, value);
        }

        public List<MatchTeamCardPersonDTO> HomeTeamCardOfficials
        {
            get => this.homeTeamCardOfficials;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamCardOfficials, value);
        }

        public List<MatchTeamCardPersonDTO> AwayTeamCardOfficials
        {
            get => this.awayTeamCardOfficials;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamCardOfficials, value);
        }

        /// <summary>
        /// Setting a non-null position opens the player picker for it. The picker's selection
        /// handler later sets this back to null, and the null check keeps that reset from opening
        /// the picker again.
        /// </summary>
        public FormationPositionDTO SelectedFormationPosition
        {
            get => this.selectedFormationPosition;

            set
            {
                this.RaiseAndSetIfChanged(ref this.selectedFormationPosition, value);

                if (value != null)
                {
                    this.PickPlayerForFormationPosition();
                }
            }
        }

        /// <summary>
        /// Nullable so it can rest at null between pulses. Writing true and then null guarantees
        /// that RaiseAndSetIfChanged raises a notification for each write.
        /// </summary>
        public bool? HomeTeamPlayerFormationChanged
        {
            get => this.homeTeamPlayerFormationChanged;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamPlayerFormationChanged, value);
        }

        public bool? AwayTeamPlayerFormationChanged
        {
            get => this.awayTeamPlayerFormationChanged;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamPlayerFormationChanged, value);
        }

        public string HomeTeamName
        {
            get => this.homeTeamName;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamName, value);
        }

        public string AwayTeamName
        {
            get => this.awayTeamName;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamName, value);
        }

        public ClubLogoDTO HomeClubLogo
        {
            get => this.homeClubLogo;

            set => this.RaiseAndSetIfChanged(ref this.homeClubLogo, value);
        }

        public ClubLogoDTO AwayClubLogo
        {
            get => this.awayClubLogo;

            set => this.RaiseAndSetIfChanged(ref this.awayClubLogo, value);
        }

        /// <summary>
        /// Pulsed true and then null by GetFormationPositionListImpl after the positions of the
        /// home formation are replaced.
        /// </summary>
        public bool? HomeFormationPositionsChanged
        {
            get => this.homeFormationPositionsChanged;

            set => this.RaiseAndSetIfChanged(ref this.homeFormationPositionsChanged, value);
        }

        public bool? AwayFormationPositionsChanged
        {
            get => this.awayFormationPositionsChanged;

            set => this.RaiseAndSetIfChanged(ref this.awayFormationPositionsChanged, value);
        }

        public TeamFormationVisibility LineupVisibility
        {
            get => this.lineupVisibility;

            set => this.RaiseAndSetIfChanged(ref this.lineupVisibility, value);
        }

        /// <summary>
        /// Replaced after a fetch with the formation's own visible flag and text, and after a
        /// successful save with visible = true and the text the server returned.
        /// </summary>
        public TeamFormationVisibility HomeTeamFormationVisibility
        {
            get => this.homeTeamFormationVisibility;

            set => this.RaiseAndSetIfChanged(ref this.homeTeamFormationVisibility, value);
        }

        public TeamFormationVisibility AwayTeamFormationVisibility
        {
            get => this.awayTeamFormationVisibility;

            set => this.RaiseAndSetIfChanged(ref this.awayTeamFormationVisibility, value);
        }

        /// <summary>
        /// True while UpdateMatchTeamCardFormationImpl runs, and reset before its toast or
        /// visibility update.
        /// </summary>
        public bool IsUpdatingMatchTeamCardFormation
        {
            get => this.isUpdatingMatchTeamCardFormation;

            set => this.RaiseAndSetIfChanged(ref this.isUpdatingMatchTeamCardFormation, value);
        }

        /// <summary>
        /// Wraps InitializeMatchHOImpl, whose result is always null.
        /// </summary>
        public ReactiveCommand<Unit, object> InitializeMatchHO
        {
            get;
            private set;
        }

        /// <summary>
        /// Each of these commands wraps the matching *Impl method. Callers either fire it with
        /// Execute(...).Subscribe() or await Execute(...) when order matters, as PickFormation
        /// does.
        /// </summary>
        public ReactiveCommand<TeamSide, MatchTeamCardFormationDTO> GetMatchTeamCardFormation
        {
            get;
            private set;
        }

        public ReactiveCommand<TeamSide, DBReturnDTO<string>> UpdateMatchTeamCardFormation
        {
            get;
            private set;
        }

        public ReactiveCommand<TeamSide, List<FormationPositionDTO>> GetFormationPositionList
        {
            get;
            private set;
        }

        public ReactiveCommand<Unit, bool> GetUserTypes
        {
            get;
            private set;
        }

        /// <summary>
        /// Built in the private constructor only on Android and only when the match has both team
        /// ids. On iOS the control is instead a list section that GetMatchTeamCardFormationImpl
        /// inserts.
        /// </summary>
        public TALTENEX.Fodbold.BLL.ControlConfiguration.SegmentedControlConfiguration AndroidSegmentedControlConfiguration
        {
            get; private set;
        }

        /// <summary>
        /// Shared setup run before every public constructor body. Because it runs first,
        /// EntryPointPage, IsEditor and the SetData values are not yet assigned here.
        /// </summary>
        private TeamFormationViewModel(UnifiedMatch match, EntryPoint entryPoint)
        {
            // Writes the current user and person ids straight into the backing fields through out
            // parameters.
            TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserAccount.ReadUserAndPerson(out this.userId, out this.personId);

            this.InitializeMatchHO = ReactiveCommand.CreateFromTask(ct => this.InitializeMatchHOImpl());

            this.GetMatchTeamCardFormation = ReactiveCommand.CreateFromTask<TeamSide, MatchTeamCardFormationDTO>(
                teamSide => this.GetMatchTeamCardFormationImpl(teamSide)
            );

            this.UpdateMatchTeamCardFormation = ReactiveCommand.CreateFromTask<TeamSide, DBReturnDTO<String>>(
                teamSide => this.UpdateMatchTeamCardFormationImpl(teamSide)
            );

            this.GetFormationPositionList = ReactiveCommand.CreateFromTask<TeamSide, List<FormationPositionDTO>>(
                teamSide => this.GetFormationPositionListImpl(teamSide)
            );

            // User types are requested at once and not awaited. IsNationalCoach can therefore turn
            // true only after lists have been built, and it affects names only when rows are
            // rebuilt.
            this.GetUserTypes = ReactiveCommand.CreateFromTask(ct => this.UpdateUserTypesImpl());
            this.GetUserTypes.Execute().Subscribe();

            // Makes this instance reachable through RuntimeID, which the list tiles, buttons and
            // settings view are given as UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            if (Global.AppPlatform == Platform.Android && match.HasBothTeamIDs())
            {
                this.ConfigureSegmentedControlForAndroid();
            }

            this.AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Auto;

            // The analytics segment follows the entry point. Only the MatchInfo branch adds
            // MatchId and PoolId as tracking parameters.
            if (entryPoint == TeamFormationViewModel.EntryPoint.MatchTeamCard) {
                this.AnalyticsTrackingSegment = TrackingAppSegment.HK;
            } else if (entryPoint == TeamFormationViewModel.EntryPoint.HO) {
                this.AnalyticsTrackingSegment = TrackingAppSegment.KK;
            }
            else {
                this.AnalyticsTrackingSegment = TrackingAppSegment.TU;

                this.AddAnalyticsTrackingParameter("MatchId", this.MatchId);
                this.AddAnalyticsTrackingParameter("PoolId", this.PoolId);
            }

            // Any publisher of the "ShareTeamFormation" message triggers ShareFormation for
            // _currentTeamSide. The subscription is kept in ValueObservables together with the
            // view model's other subscriptions.
            this.ValueObservables.Add(
                RxMessageBus.Listen<Unit>("ShareTeamFormation").Subscribe(x => this.ShareFormation())
            );
        }

        /// <summary>
        /// HO constructor.
        /// </summary>
        public TeamFormationViewModel(PageMode mode, MatchTeamCardDTO teamCard, UnifiedMatch match, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO.TeamRole hoTeamRole) : this(mode, teamCard, match, TeamFormationViewModel.EntryPoint.HO)
        {
            // Runs after SetData has run in the chained constructor. Any role other than Coach
            // therefore overrides the edit rights SetData granted and makes both sides read-only.
            if (hoTeamRole != DAL.AppService.DTO.HOTeamDTO.TeamRole.Coach)
            {
                this.CanEditHomeTeam = false;
                this.CanEditAwayTeam = false;
            }
        }

        /// <summary>
        /// Order matters here. EntryPointPage must be set before SetData, because SetData forces
        /// InitialTeamSide to Home for MatchInfo.
        /// </summary>
        public TeamFormationViewModel(PageMode mode, MatchTeamCardDTO teamCard, UnifiedMatch match, EntryPoint entryPoint) : this(match, entryPoint)
        {
            this.PageMode = mode;

            this.IsEditor = entryPoint != EntryPoint.MatchInfo;

            this.EntryPointPage = entryPoint;

            // With a null match SetData is skipped, so every team id stays 0 and any later fetch
            // shows the no-data list.
            if (match != null)
            {
                this.SetData(teamCard, match,
                    match.MatchId, match.RowId, match.PoolId,
                    match.HomeTeamId.ToInt(), match.AwayTeamId.ToInt(),
                    match.HomeClubId.ToInt(), match.AwayClubId.ToInt(),
                    match.HomeClubGuid, match.AwayClubGuid,
                    match.HomeTeamName, match.AwayTeamName
                );
            }

            // Kept so UpdateMatchTeamCardFormationImpl can fill in the card id when the fetched
            // formation's card still has ID 0.
            if (teamCard != null)
            {
                this.TeamCardId = teamCard.ID;
            }
        }

        /// <summary>
        /// Work is done only on the first resume. A MatchTeamCard entry builds the page header, and
        /// every other entry runs InitializeMatchHO, which fetches the initial side. Editors also
        /// execute GetMatchTeamCardFormation for InitialTeamSide, independently of the call above.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (firstResume)
            {
                if (this.EntryPointPage == EntryPoint.MatchTeamCard)
                {
                    this.InitPageHeaderItems();
                }
                else
                {
                    this.InitializeMatchHO.Execute().Subscribe();
                }

                if (this.IsEditor)
                {
                    this.GetMatchTeamCardFormation.Execute(this.InitialTeamSide).Subscribe();
                }
            }
        }

        #region Helpers

        /// <summary>
        /// Fetches the side given by the segment index (0 is Home, otherwise Away) and awaits it
        /// before setting Initialized. A failed fetch is caught inside
        /// GetMatchTeamCardFormationImpl, so Initialized still becomes true.
        /// </summary>
        private async Task<object> InitializeMatchHOImpl()
        {
            Task<MatchTeamCardFormationDTO> task = null;

            if (this.TeamFormationViewSegmentedControlInitialIndex == 0)
            {
                task = this.GetMatchTeamCardFormationImpl(TeamSide.Home);
            }
            else
            {
                task = this.GetMatchTeamCardFormationImpl(TeamSide.Away);
            }

            await task;

            this.Initialized = true;

            return null;
        }

        /// <summary>
        /// Opens a picker of the editable side's players, for the position in
        /// SelectedFormationPosition. If the side is not editable, it returns with no message,
        /// unlike PickFormation.
        /// </summary>
        private void PickPlayerForFormationPosition()
        {
            if (!this.CanEdit(this.TeamSide))
            {
                return;
            }

            // The list comes back sorted by shirt number, with a "not chosen" placeholder (ID -1)
            // at index 0, or empty when the side has no players.
            var teamCardPlayersForPicker = this.GetTeamCardPlayersForPicker(this.TeamSide);

            var items = new List<PickerSheetListItemModel>();

            // ShowSelected marks players already placed in any position of this side's formation,
            // not only the selected one.
            teamCardPlayersForPicker.ForEach(x => items.Add(new PickerSheetListItemModel {
                Title = x.LiveScoreViewPersonNameWithNumber,
                Payload = x,
                ShowSelected = this.IsInFormation(x.ID),
                ItemSelected = a => {
                    // The placeholder row is flagged IsNotChosenItem, so choosing it passes a null
                    // player and clears the position. The position is then deselected and the
                    // whole formation is saved.
                    PickerSheetListItemModel item = (PickerSheetListItemModel)a;
                    MatchTeamCardDTO.Player player = item.IsNotChosenItem ? null : (MatchTeamCardDTO.Player)item.Payload;
                    this.SetPlayerFormationToFormationPosition(player, this.SelectedFormationPosition, this.TeamSide);
                    this.SelectedFormationPosition = null;
                    this.UpdateMatchTeamCardFormation.Execute(this.TeamSide).Subscribe();
                }
            }));

            // Empty only when the side has no players, because otherwise the list holds at least
            // the placeholder.
            if (items.Count == 0)
            {
                return;
            }

            // Set first [= 'Ikke valgt']
            items[0].IsNotChosenItem = true;

            // -1 opens the sheet with no row pre-selected.
            int preSelectedIndex = -1;

            this.RequestPickerSheet(TXT.Get("pick", "player"), items.ToArray(), preSelectedIndex);
        }

        /// <summary>
        /// Lets an editor choose one of the formations offered in the side's
        /// MatchTeamCardFormationDTO. A non-editable side gets an alert, and a formation with no
        /// choices opens nothing.
        /// </summary>
        private void PickFormation()
        {
            if (!this.CanEdit(this.TeamSide))
            {
                RxInteraction.Command.ShowAlertDialog(TXT.Get("teamformation_not_editable"));
                return;
            }

            // The formation must already have been fetched for this side, because it is
            // dereferenced without a null check.
            var formation = this.TeamSide == TeamSide.Home ? this.HomeTeamCardFormation : this.AwayTeamCardFormation;

            if (formation.Formations.NullOrEmpty()) {
                return;
            }

            // Pre-selects the current formation by Id. FindIndex gives -1 when no formation is set
            // or its Id is not in the list, and the sheet then opens with nothing selected.
            int preSelectedIndex = formation.Formation == null ? -1 : formation.Formations.FindIndex(x => x.Id == formation.Formation.Id);

            var items = new List<PickerSheetListItemModel>();

            formation.Formations.ForEach(x => items.Add(new PickerSheetListItemModel {
                Title = x.Name,
                Payload = x,
                ItemSelected = async a => {
                    // The header title is updated at once. The new position list is awaited before
                    // the save, so FormationPositions match the chosen formation when the save is
                    // posted.
                    FormationDTO selectedFormation = (FormationDTO)((PickerSheetListItemModel)a).Payload;

                    formation.Formation = selectedFormation;

                    this.UpdateFormationLabel(formation.Formation);

                    await this.GetFormationPositionList.Execute(this.TeamSide);
                    await this.UpdateMatchTeamCardFormation.Execute(this.TeamSide);
                }
            }));

            this.RequestPickerSheet(TXT.Get("pick", "formation"), items.ToArray(), preSelectedIndex);
        }

        /// <summary>
        /// async void, so a failure in the share helper is not returned to any caller. It renders
        /// the formation of _currentTeamSide, and opens the share sheet only when the helper
        /// reports success and gives a path with visible characters.
        /// </summary>
        private async void ShareFormation()
        {
            var results = await FootballShareUtils.ShareFormation(this.GetTeamCardFormation(this._currentTeamSide));

            bool success = results.Item1;
            string sharedImageLocalPath = results.Item2;

            if (success && sharedImageLocalPath.HasVisibleCharacters())
            {
                this.RequestShareLocalImage(sharedImageLocalPath, TXT.Get("share", "the_starting_formation"));
            }
        }

        /// <summary>
        /// Rewrites the title of the first cell of the first section, both on its SectionInfo and
        /// its header configuration, then reloads the whole list.
        /// </summary>
        private void UpdateFormationLabel(FormationDTO formation) {
            ListItemModel firstCell = this.SectionedListItems[0][0];

            firstCell.Section.Title = this.GetFormationSectionHeaderTitle(formation);
            firstCell.SectionHeaderConfiguration.Title = firstCell.Section.Title;

            this.RequestListReload();
        }

        /// <summary>
        /// Two entries: settings opens the visibility view (OpenSettings), and help requests the
        /// content with the identifier "AppMatchTeamCardFormation".
        /// </summary>
        public override void InitContextMenu()
        {
            var tmpItems = new List<ContextMenuViewModel.ItemViewModel>
            {
                new ContextMenuViewModel.ItemViewModel
                {
                    Title           = TXT.Settings,
                    Subtitle        = TXT.Visibility,
                    Icon            = IconType.Settings,
                    SelectAction    = () => {
                        this.OpenSettings();
                    }
                },

                new ContextMenuViewModel.ItemViewModel
                {
                    Title           = TXT.Help,
                    Icon            = IconType.Help_Outline,
                    SelectAction    = () => {
                        this.RequestHelpContent("AppMatchTeamCardFormation");
                    }
                }
            };

            this.ContextMenuItems = tmpItems;
        }

        /// <summary>
        /// Created by InitPageHeaderItems from Match. The formation and share buttons are added to
        /// its child configurations.
        /// </summary>
        private MatchPageHeaderConfiguration _pageHeaderConfiguration;

        /// <summary>
        /// Builds the header only once, because an existing PageHeaderItems returns early. It
        /// consists of a match header carrying a button group (pick formation, share) and a plain
        /// content-header tile below it.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (this.PageHeaderItems != null)
            {
                return;
            }

            List<TileModel> tmpPageHeaderItems = new List<TileModel>();

            this._pageHeaderConfiguration = new MatchPageHeaderConfiguration(this.Match);
            this._pageHeaderConfiguration.ShowMatchTeamCardConditionRequiredTextIfAvailable = false;

            var buttonGroupConfig = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                AlreTor.BLL.Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.NoBottom,
                new ButtonConfiguration()
                    .SetText("Vælg formation")
                    .SetIdentifier("formation")
                    .SetIconBundleResource("Formation_80")
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetAction(() => {
                        this.PickFormation();
                    }),
                new ButtonConfiguration()
                    .SetText("Del formation")
                    .SetIdentifier("share")
                    .SetIconBundleResource("Share_48")
                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                    .SetAction(() => {
                        this.ShareFormation();
                    })
            );

            this._pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfig);

            tmpPageHeaderItems.Add(
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.MatchPageHeader.ToString(),
                    Extras = this._pageHeaderConfiguration
                }
            );

            tmpPageHeaderItems.Add(
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                }
            );

            this.PageHeaderItems = tmpPageHeaderItems;
        }

        /// <summary>
        /// Null means no decision yet. The first non-MatchTeamCard fetch sets it to true, and once
        /// the iOS control section has been inserted it becomes false, so the section is inserted
        /// only once.
        /// </summary>
        private bool? _addSegmentedControl;

        /// <summary>
        /// Fetches one side's formation and rebuilds the list sections for it. A missing team id
        /// shows the no-data list and returns null. Any exception is stored in
        /// GetMatchTeamCardFormationException, clears IsBusy and returns null.
        /// </summary>
        private async Task<MatchTeamCardFormationDTO> GetMatchTeamCardFormationImpl(TeamSide teamSide)
        {
            if (this.GetTeamId(teamSide) == 0)
            {
                this.ShowNoData();
                    
                return null;
            }

            ServiceResult<MatchTeamCardFormationDTO> result = null;
            
            try
            {
                this.IsBusy = true;

                // If player info data is not set in MatchTeamCard etc. this represents the old view page and we find the players...
                if (this.EntryPointPage != EntryPoint.MatchTeamCard)
                {
                    // Players and officials are loaded from the service only when the side's list
                    // is still null. Item2 holds the players, converted to the legacy player type,
                    // and Item3 holds the officials.
                    switch (teamSide)
                    {
                        case TeamSide.Home:
                            if (this.HomeTeamCardPlayers == null)
                            {
                                var data = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(this.MatchId, this.PoolId, this.Match.HomeTeamId.ToInt(), true);

                                var players = data.Single.Value.Item2;
                                var officials = data.Single.Value.Item3;

                                this.HomeTeamCardPlayers = players.ToLegacyMatchTeamCardPlayers();
                                this.HomeTeamCardOfficials = officials;
                            }

                            break;

                        case TeamSide.Away:
                            if (this.AwayTeamCardPlayers == null)
                            {
                                var data = await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(this.MatchId, this.PoolId, this.Match.AwayTeamId.ToInt(), true);

                                var players = data.Single.Value.Item2;
                                var officials = data.Single.Value.Item3;

                                this.AwayTeamCardPlayers = players.ToLegacyMatchTeamCardPlayers();
                                this.AwayTeamCardOfficials = officials;
                            }

                            break;
                    }

                    if (!this._addSegmentedControl.HasValue)
                    {
                        this._addSegmentedControl = true;
                    }
                }

                // The request identifies the match, pool, row, team id and club Guid of the
                // requested side. ShowForPublic is true only when the page was opened from
                // MatchInfo.
                var proxy = new ServiceProxy<string>("GetMatchTeamCardFormation");
                var payload = new PostPayload();
                payload.AddItem("Match", this.MatchId);
                payload.AddItem("Pool", this.PoolId);
                payload.AddItem("Row", this.RowId);
                payload.AddItem("Team", this.GetTeamId(teamSide));
                payload.AddItem("Club", this.GetClubGuid(teamSide));

                payload.AddItem("ShowForPublic", this.EntryPointPage == EntryPoint.MatchInfo);

                // A null reply leaves result null. A reply that is not valid XML makes
                // XDocument.Parse throw, which lands in the catch below.
                var r = await proxy.Post(payload);

                if (r != null)
                {
                    if ((XDocument.Parse(r)) != null)
                    {
                        result = MatchTeamCardFormationDTO.ParseSingle(r);
                    }
                }

                // Get actual members...

                var teamCardPlayers = this.GetTeamCardPlayers(teamSide);

                // Merging needs a parsed result, at least one placed player and a loaded player
                // list. It copies names, number and profile image from the card players onto the
                // formation entries, matched by player ID.
                if (result != null && result.Parsed && result.Single.PlayerFormations.NotNullAndAny() && teamCardPlayers.NotNullAndAny())
                {
                    this.MergePlayerFormationsWithPlayers(result.Single.PlayerFormations, teamSide);
                }

                // The fetched DTO becomes the side's shared formation instance, which pickers,
                // settings and saves then change in place.
                if (teamSide == TeamSide.Home)
                {
                    this.HomeTeamCardFormation = result.Single;

                    this.HomeTeamFormationVisibility = new TeamFormationVisibility(result.Single.FormationVisible, result.Single.FormationVisibilityText);
                }
                else
                {
                    this.AwayTeamCardFormation = result.Single;

                    this.AwayTeamFormationVisibility = new TeamFormationVisibility(result.Single.FormationVisible, result.Single.FormationVisibilityText);
                }

                this.LineupVisibility = new TeamFormationVisibility(this.Match.IsTeamCardPublic, this.Match.IsTeamCardPublicText);

                this.IsBusy = false;

                // With an existing list the sections are refilled in place and then reloaded.
                // Otherwise a new four-section list is created and assigned, and that assignment
                // renders it.
                var reload = this.SectionedListItems != null;

                var data_ = this.SectionedListItems ?? new List<List<ListItemModel>>
                {
                    new List<ListItemModel>(),
                    new List<ListItemModel>(),
                    new List<ListItemModel>(),
                    new List<ListItemModel>()
                };

                // Add segmented control here for iOS...
                if (Global.AppPlatform == Platform.iOS && this._addSegmentedControl.GetValueOrDefault())
                {
                    var listItems = new List<ListItemModel>
                    {
                        new ListItemModel {
                            CellIdentifier = TileIdentifier.SegmentedControl.ToString(),
                            Extras = new SegmentedControlConfiguration(
                                SegmentedControlStyle.Black,
                                new SSMenuControlItemModel()
                                    .SetTitle(TXT.Get("hometeam"))
                                    .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                                    .SetTitleColor(ColorInfo.Black)
                                    .SetItemClicked(item => this.HandleSegmentedControlItemSelected(item, TeamSide.Home))
                                    .SetDeepLinkInvocableIdentifier("home"),
                                new SSMenuControlItemModel()
                                    .SetTitle(TXT.Get("awayteam"))
                                    .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                                    .SetTitleColor(ColorInfo.Black)
                                    .SetItemClicked(item => this.HandleSegmentedControlItemSelected(item, TeamSide.Away))
                                    .SetDeepLinkInvocableIdentifier("away")
                            )
                        }
                    };

                    data_.Insert(0, listItems);

                    this._addSegmentedControl = false;
                }

                this.UpdateTeamCardFormationListItem(result.Single.Formation, data_[data_.Count - 4], teamSide);

                var teamCardPlayersForLineup = this.GetTeamCardPlayersForLineup(teamSide);

                // The starting lineup passes showIsNotSetIfEmpty = true, so an empty lineup shows
                // a "not set" row. Reserves and officials are simply left empty.
                this.UpdatePlayerListItems("Holdopstilling", true, TeamFormationUtils.GetStartingLineupPlayers(teamCardPlayersForLineup), data_[data_.Count - 3]);

                if (data_[data_.Count - 2] != null)
                {
                    this.UpdatePlayerListItems("Reserver", false, TeamFormationUtils.GetReserveLineupPlayers(teamCardPlayersForLineup).ToList(), data_[data_.Count - 2]);
                }

                if (data_[data_.Count - 1] != null)
                {
                    this.UpdateOfficialListItems(this.GetOfficialsForLineup(teamSide), data_[data_.Count - 1]);
                }

                // Every path reloads the list, because RequestListReloadManaged only calls
                // RequestListReload. The count check just chooses between the two names.
                if (reload)
                {
                    if (this.SectionedListItems.Count > 2)
                    {
                        this.RequestListReloadManaged();
                    }
                    else
                    {
                        this.RequestListReload();
                    }
                }
                else
                {
                    this.SectionedListItems = data_;
                }

                return result.Single;
            }
            catch (Exception ex)
            {
                // The exception is exposed to observers instead of being thrown, and the list
                // keeps whatever it showed before.
                this.GetMatchTeamCardFormationException = ex;
                this.IsBusy = false;

                return null;
            }
        }

        /// <summary>
        /// iOS handler for the home/away control. The choice is recorded for sharing, and a side
        /// without a team id shows the no-data list. A side not fetched yet is loaded by a fresh
        /// fetch, which refills the list itself. Otherwise sections 1–4 are rebuilt from cached
        /// data, assuming the control section sits at index 0.
        /// </summary>
        private void HandleSegmentedControlItemSelected(SSMenuControlItemModel model, TeamSide teamSide)
        {
            this._currentTeamSide = teamSide;

            if (this.GetTeamId(teamSide) == 0)
            {
                this.ShowNoData();
                return;
            }

            switch (teamSide)
            {
                case TeamSide.Home:
                    {
                        if (this.homeTeamCardFormation == null)
                        {
                            this.GetMatchTeamCardFormation.Execute(TeamSide.Home).Subscribe();
                            break;
                        }

                        this.UpdateTeamCardFormationListItem(this.homeTeamCardFormation.Formation, this.SectionedListItems[1], TeamSide.Home);

                        var teamCardPlayersForLineup = this.GetTeamCardPlayersForLineup(TeamSide.Home);

                        this.UpdatePlayerListItems("Holdopstilling", true, TeamFormationUtils.GetStartingLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[2]);
                        this.UpdatePlayerListItems("Reserver", false, TeamFormationUtils.GetReserveLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[3]);

                        this.UpdateOfficialListItems(this.GetOfficialsForLineup(TeamSide.Home), this.SectionedListItems[4]);

                        this.RequestListReloadManaged();

                        break;
                    }

                case TeamSide.Away:
                    {
                        if (this.awayTeamCardFormation == null)
                        {
                            this.GetMatchTeamCardFormation.Execute(TeamSide.Away).Subscribe();
                            break;
                        }

                        this.UpdateTeamCardFormationListItem(this.awayTeamCardFormation.Formation, this.SectionedListItems[1], TeamSide.Away);

                        var teamCardPlayersForLineup = this.GetTeamCardPlayersForLineup(TeamSide.Away);

                        this.UpdatePlayerListItems("Holdopstilling", true, TeamFormationUtils.GetStartingLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[2]);
                        this.UpdatePlayerListItems("Reserver", false, TeamFormationUtils.GetReserveLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[3]);

                        this.UpdateOfficialListItems(this.GetOfficialsForLineup(TeamSide.Away), this.SectionedListItems[4]);

                        this.RequestListReloadManaged();

                        break;
                    }
            }
        }

        /// <summary>
        /// Replaces the whole sectioned list, including any iOS control section, with a single
        /// no-data section.
        /// </summary>
        private void ShowNoData()
        {
            this.SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Ingen opstilling at vise");
        }

        /// <summary>
        /// Refills a section with one formation header tile. The tile carries the formation as
        /// payload, the side, and RuntimeID so it can reach this view model.
        /// </summary>
        private void UpdateTeamCardFormationListItem(FormationDTO formation, List<ListItemModel> listItems, TeamSide teamSide)
        {
            var sectionHeaderTitle = this.GetFormationSectionHeaderTitle(formation);

            // The passed list is cleared and reused rather than replaced, so the section object
            // held by SectionedListItems stays the same.
            listItems?.Clear();

            listItems.Add(new ListItemModel
            {
                Section = new SectionInfo
                {
                    Title = sectionHeaderTitle,
                    IsFirstItem = true,
                    IsLastItem = true
                },
                SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                {
                    Title = sectionHeaderTitle,
                    IgnoreTitle = false
                },
                IndexPath = IndexPath.FromRowSection(0, 0),
                Payload = formation,
                CellIdentifier = TileIdentifier.TeamFormationListItem.ToString(),
                TileConfiguration = new TeamFormationTileConfiguration(TileIdentifier.TeamFormationListItem)
                {
                    ShowVisualClickEffect = false,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    UnderlyingViewModelProviderId = this.RuntimeID,
                    Side = teamSide
                }
            });
        }

        /// <summary>
        /// Rebuilds a section with one row per player. Each row has the player's photo with
        /// inspection enabled, a number label ("-" when the number is 0 or below), and first/last
        /// flags found by reference against lineUpPlayers.First() and Last().
        /// </summary>
        private void UpdatePlayerListItems(string sectionHeaderTitle, bool showIsNotSetIfEmpty, List<MatchTeamCardDTO.Player> lineUpPlayers, List<ListItemModel> listItems)
        {
            listItems?.Clear();

            if (lineUpPlayers.NotNullAndAny())
            {
                lineUpPlayers.ForEach(x =>
                {
                    var itemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = false,
                        TitleFontSize = 14,
                        TitleFontWeight = MontserratFontWeight.Bold
                    };

                    itemTileConfiguration.SetLeftSideImage(new ImageReference(x.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"), StyleManager.Dimension.Images.PersonList, Shape2D.Circle, Alignment.Center);
                    itemTileConfiguration.LeftSideImageInspectionTitle = x.PersonFullName;
                    itemTileConfiguration.LeftSideImageInspectionEnabled = true;

                    var li = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = itemTileConfiguration,
                        Title = (x.PersonBirthDate.Ticks > 0) && this.IsNationalCoach ? string.Format("{0} ('{1})", x.PersonFullName, x.PersonBirthDate.Year.ToString().LastTwo()) : x.PersonFullName,
                        Section = new SectionInfo
                        {
                            Title = sectionHeaderTitle,
                            IsFirstItem = lineUpPlayers.First() == x,
                            IsLastItem = lineUpPlayers.Last() == x
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                        {
                            Title = sectionHeaderTitle,
                            IgnoreTitle = false
                        },
                        ShowChevron = false,
                        ShowVisualClickEffect = false,
                        LeftAccessories = new ListItemAccessoryConfiguration[] {
                            ListItemAccessoryConfiguration.LabelAccessory(x.Number > 0 ? x.Number.ToString() : "-", 14, SystemFontWeight.Regular, TextAlignment.Center)
                        },
                        Payload = x
                    };

                    listItems.Add(li);
                });
            }
            else
            {
                // Only sections asked for it get a placeholder row. The row carries a dummy player
                // with ID -100 whose first name is the localized "not set for this team" text.
                if (showIsNotSetIfEmpty)
                {
                    listItems.Add(new ListItemModel
                    {
                        Section = new SectionInfo
                        {
                            Title = sectionHeaderTitle,
                            IsFirstItem = true,
                            IsLastItem = true,
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                        {
                            Title = sectionHeaderTitle,
                            IgnoreTitle = false
                        },
                        IndexPath = IndexPath.FromRowSection(0, 1),
                        Payload = new MatchTeamCardDTO.Player { ID = -100, PersonFirstName = TXT.Get("matchteamcard_not_set_for_this_team") },
                        CellIdentifier = TileIdentifier.TeamCardDisplayListItem.ToString(),
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.TeamCardDisplayListItem)
                        {
                            ShowVisualClickEffect = false,
                            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            UnderlyingViewModelProviderId = this.RuntimeID
                        }
                    });
                }
            }
        }

        /// <summary>
        /// One row per official, with the name as title and the assignment as subtitle, under a
        /// fixed "Officials" header. A null or empty list leaves the section empty.
        /// </summary>
        private void UpdateOfficialListItems(List<MatchTeamCardPersonDTO> officials, List<ListItemModel> listItems)
        {
            listItems?.Clear();

            if (officials.NotNullAndAny())
            {
                officials.ForEach(x =>
                {
                    var itemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        ShowVisualClickEffect = false,
                        TitleFontSize = 14,
                        TitleFontWeight = MontserratFontWeight.Bold,
                        SubtitleFontSize = 12,
                        SubtitleFontWeight = MontserratFontWeight.Regular
                    };

                    itemTileConfiguration.SetLeftSideImage(new ImageReference(x.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"), StyleManager.Dimension.Images.PersonList, Shape2D.Circle, Alignment.Center);
                    itemTileConfiguration.LeftSideImageInspectionTitle = x.Person.FullName;
                    itemTileConfiguration.LeftSideImageInspectionEnabled = true;

                    var li = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = itemTileConfiguration,
                        Title = x.Person.FullName,
                        Subtitle = x.AssignmentName,
                        Section = new SectionInfo
                        {
                            Title = "Officials",
                            IsFirstItem = officials.First() == x,
                            IsLastItem = officials.Last() == x
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                        {
                            Title = "Officials",
                            IgnoreTitle = false
                        }
                    };

                    listItems.Add(li);
                });
            }
        }

        /// <summary>
        /// Only forwards to RequestListReload. All of this view model's full reloads go through
        /// here.
        /// </summary>
        private void RequestListReloadManaged()
        {
            this.RequestListReload();
        }

        /// <summary>
        /// Saves the side's formation and returns the server's reply. The result is null when there
        /// was no reply or it could not be parsed, and it is an error DTO when an exception was
        /// thrown. Either failure shows the update_error toast, and success marks the side's
        /// formation visible with the text the server returned.
        /// </summary>
        private async Task<DBReturnDTO<string>> UpdateMatchTeamCardFormationImpl(TeamSide teamSide)
        {
            this.IsUpdatingMatchTeamCardFormation = true;

            DBReturnDTO<String> result = null;

            bool saveFailed = false;

            try
            {
                var teamCardFormation = this.GetTeamCardFormation(teamSide);

                // A formation whose card has not been saved yet carries ID 0. It takes the
                // TeamCardId given to the constructor before the card id is posted.
                if (teamCardFormation.MatchTeamCard != null && teamCardFormation.MatchTeamCard.ID == 0)
                {
                    teamCardFormation.MatchTeamCard.SetID(this.TeamCardId);
                }

                var proxy = new ServiceProxy<string>("UpdateMatchTeamCardFormation");
                var payload = new PostPayload();
                // The user id comes from Lib.AppResources, not from the userId field read in the
                // constructor.
                payload.AddItem("User", Lib.AppResources.GetCurrentUserID());
                payload.AddItem("MatchTeamCard", teamCardFormation.MatchTeamCard.ID);

                payload.AddItem("Formation", teamCardFormation.Formation.Id);

                payload.AddItem("ShowForHOPlayer", teamCardFormation.ShowForHOPlayer);
                payload.AddItem("ShowOnlyFirstName", teamCardFormation.ShowOnlyFirstName);
                payload.AddItem("ShowOnlyNickname", teamCardFormation.ShowOnlyNickName);
                payload.AddItem("OnlyInternal", teamCardFormation.OnlyInternal);

                // One nested PlayerFormation item is added per placed player, holding the card
                // player id and the position number, all under the same key.
                teamCardFormation.PlayerFormations.ForEachIfNotNull(x =>
                {
                    var playerFormationPayload = new PostPayload();

                    playerFormationPayload.AddItem("Player", x.MatchTeamCardPlayer.ID);
                    playerFormationPayload.AddItem("Number", x.FormationNumber);

                    payload.AddItem("PlayerFormation", playerFormationPayload.ToNestedXml(true));
                });

                var r = await proxy.Post(payload);

                if (r != null)
                {
                    var root = XDocument.Parse(r).Root.StripNameSpaces();

                    result = new DBReturnDTO<string>(root);

                    // A reply that cannot be parsed is turned into null, so the check below treats
                    // it like a missing reply.
                    if (!result.Parsed)
                    {
                        result = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);

                result = new DBReturnDTO<string>(false, 0, TXT.Get("update_error"), ex);

                saveFailed = true;
            }

            this.IsUpdatingMatchTeamCardFormation = false;

            // A missing or unparsed reply is null here. The catch above builds a non-null
            // result, so a failure there is tracked separately.
            if (result == null || saveFailed)
            {
                RxInteraction.Command.ShowToast(TXT.Get("update_error"));
            }
            else
            {
                if (teamSide == TeamSide.Home)
                {
                    this.HomeTeamFormationVisibility = new TeamFormationVisibility(true, result.Data);
                }
                else
                {
                    this.AwayTeamFormationVisibility = new TeamFormationVisibility(true, result.Data);
                }
            }

            return result;
        }

        /// <summary>
        /// Fetches the positions of the side's current formation and stores them on it, even when
        /// the reply was null. Observers are then notified with the pulse. Any exception returns
        /// null and leaves both the stored positions and the flags unchanged.
        /// </summary>
        private async Task<List<FormationPositionDTO>> GetFormationPositionListImpl(TeamSide teamSide)
        {
            List<FormationPositionDTO> result = null;

            try
            {
                var teamCardFormation = this.GetTeamCardFormation(teamSide);

                var proxy = new ServiceProxy<string>("GetFormationPositionList");
                var payload = new PostPayload();
                payload.AddItem("Formation", teamCardFormation.Formation.Id);

                var r = await proxy.Post(payload);

                if (r != null)
                {
                    var xml = XDocument.Parse(r);

                    if (xml != null)
                    {
                        result = FormationPositionDTO.GetList(xml.Root.StripNameSpaces());
                    }
                }

                teamCardFormation.FormationPositions = result;

                if (teamSide == TeamSide.Home)
                {
                    this.HomeFormationPositionsChanged = true;
                    this.HomeFormationPositionsChanged = null;
                }
                else
                {
                    this.AwayFormationPositionsChanged = true;
                    this.AwayFormationPositionsChanged = null;
                }

                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Refreshes the user's types from the service, stores them in local SQLite and rechecks
        /// the national-coach type. A null reply leaves IsNationalCoach unchanged, and the method
        /// always returns false.
        /// </summary>
        private async Task<bool> UpdateUserTypesImpl()
        {
            var userTypes = await ServiceAPI.UserType.GetUserTypeList(AuthorizationUtils.LocalUser.UserID);

            if (userTypes != null)
            {
                await TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserType.Save(userTypes);

                this.IsNationalCoach = AuthorizationUtils.CheckUserType(TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserType.TypeName.Match_NationalCoach);
            }

            return false;
        }

        #endregion

        #region Public API

        /// <summary>
        /// Convenience overload that passes null for both officials lists. The lazy fetch in
        /// GetMatchTeamCardFormationImpl loads officials only for sides whose player list is null,
        /// so a side whose players SetData filled may keep null officials.
        /// </summary>
        public void SetData(
            MatchTeamCardDTO teamCard,
            UnifiedMatch match,
            int matchId,
            int rowId,
            int poolId,
            int homeTeamId,
            int awayTeamId,
            int homeClubId,
            int awayClubId,
            Guid homeClubGuid,
            Guid awayClubGuid,
            string homeTeamName,
            string awayTeamName
        )
        {
            this.SetData(teamCard, match, matchId, rowId, poolId, homeTeamId, awayTeamId, homeClubId, awayClubId, homeClubGuid, awayClubGuid, homeTeamName, awayTeamName, null, null);
        }

        /// <summary>
        /// Copies the match ids into fields and decides the initial side and edit rights. The away
        /// side is checked first and the home side second, so the home branches can overwrite
        /// InitialTeamSide. Example: with no team card and both AwayTeamCard and HomeTeamCard true,
        /// away first sets Away and then home sets Home. With a team card for the away team,
        /// CanEditAwayTeam becomes true and the home branch is skipped, so Away stays.
        /// </summary>
        public void SetData(
            MatchTeamCardDTO teamCard,
            UnifiedMatch match,
            int matchId,
            int rowId,
            int poolId,
            int homeTeamId,
            int awayTeamId,
            int homeClubId,
            int awayClubId,
            Guid homeClubGuid,
            Guid awayClubGuid,
            string homeTeamName,
            string awayTeamName,
            List<MatchTeamCardPersonDTO> homeTeamOfficials,
            List<MatchTeamCardPersonDTO> awayTeamOfficials
        )
        {
            this.Match = match;

            this.MatchId = matchId;
            this.RowId = rowId;
            this.PoolId = poolId;

            this.homeTeamId = homeTeamId;
            this.awayTeamId = awayTeamId;

            this.homeClubId = homeClubId;
            this.awayClubId = awayClubId;

            this.homeClubGuid = homeClubGuid;
            this.awayClubGuid = awayClubGuid;

            this.HomeTeamName = homeTeamName;
            this.AwayTeamName = awayTeamName;

            this.AwayTeamCardOfficials = awayTeamOfficials;
            this.homeTeamCardOfficials = homeTeamOfficials;

            // A side is editable only when the card's team and club ids both match that side and
            // its team id is above 0. Otherwise that side's players come from the match and it
            // stays read-only.
            if (teamCard != null && match.AwayTeamId.ToInt() == teamCard.TeamId && match.AwayClubId.ToInt() == teamCard.ClubId)
            {
                this.InitialTeamSide = TeamSide.Away;
                this.AwayTeamCardPlayers = teamCard.Players;
                this.CanEditAwayTeam = awayTeamId > 0;
            }
            else if (match.AwayTeamCard)
            {
                this.InitialTeamSide = TeamSide.Away;
                this.AwayTeamCardPlayers = match.AwayTeamPlayers;
                this.CanEditAwayTeam = false;
            }
            else
            {
                this.AwayTeamCardPlayers = match.AwayTeamPlayers;
                this.CanEditAwayTeam = false;
            }

            if (teamCard != null && match.HomeTeamId.ToInt() == teamCard.TeamId && match.HomeClubId.ToInt() == teamCard.ClubId)
            {
                this.InitialTeamSide = TeamSide.Home;
                this.HomeTeamCardPlayers = teamCard.Players;
                this.CanEditHomeTeam = homeTeamId > 0;
            }
            else if (match.HomeTeamCard && !this.CanEditAwayTeam)
            {
                this.InitialTeamSide = TeamSide.Home;
                this.HomeTeamCardPlayers = match.HomeTeamPlayers;
                this.CanEditHomeTeam = false;
            }
            else
            {
                this.HomeTeamCardPlayers = match.HomeTeamPlayers;
                this.CanEditHomeTeam = false;
            }

            // Pages opened from MatchInfo always start on Home, whatever was decided above.
            if (this.EntryPointPage == EntryPoint.MatchInfo)
            {
                this.InitialTeamSide = TeamSide.Home;
            }

            this._currentTeamSide = this.InitialTeamSide;
        }

        /// <summary>
        /// Routes the officials to the side that teamCard.GetTeamSide reports for the match. Any
        /// other result stores nothing.
        /// </summary>
        public void SetOfficials(MatchTeamCardDTO teamCard, UnifiedMatch match, List<MatchTeamCardPersonDTO> officials)
        {
            switch (teamCard.GetTeamSide(match))
            {
                case TeamSide.Home:

                    this.HomeTeamCardOfficials = officials;

                    break;

                case TeamSide.Away:

                    this.AwayTeamCardOfficials = officials;

                    break;
            }
        }

        /// <summary>
        /// Puts a player into a position, or clears it when pickedPlayer is null, then sorts
        /// entries by position number and pulses the side's flag. Example: player 7 sits at
        /// position 3 and is picked for 5. The entry at 3 is removed, the entry at 5 is reused or
        /// created with player 7, and the list is sorted again.
        /// </summary>
        public void SetPlayerFormationToFormationPosition(MatchTeamCardDTO.Player pickedPlayer, FormationPositionDTO formationPosition, TeamSide teamSide)
        {
            MatchTeamCardFormationDTO teamCardFormation = this.GetTeamCardFormation(teamSide);

            MatchTeamCardPlayerFormationDTO playerFormation;

            if (pickedPlayer != null)
            {
                // Finds the player in any other position, so a player never holds two positions at
                // once.
                int index = teamCardFormation.PlayerFormations.FindIndex(x => x.FormationNumber != formationPosition.Number && x.MatchTeamCardPlayer.ID == pickedPlayer.ID);

                if (index > -1)
                {
                    // Remove player from previous selected spot !
                    teamCardFormation.PlayerFormations.RemoveAt(index);
                }

                // SingleOrDefault throws if two entries share a position number, so at most one
                // entry per position number is expected.
                playerFormation = teamCardFormation.PlayerFormations.SingleOrDefault(x => x.FormationNumber == formationPosition.Number);

                if (playerFormation != null)
                {
                    playerFormation.MatchTeamCardPlayer = pickedPlayer.ToMatchTeamCardPlayer();
                }
                else
                {
                    playerFormation = new MatchTeamCardPlayerFormationDTO
                    {
                        FormationNumber = formationPosition.Number
                    };

                    playerFormation.MatchTeamCardPlayer = pickedPlayer.ToMatchTeamCardPlayer();

                    teamCardFormation.PlayerFormations.Add(playerFormation);
                }
            }
            else
            {
                playerFormation = teamCardFormation.PlayerFormations.SingleOrDefault(x => x.FormationNumber == formationPosition.Number);

                if (playerFormation != null)
                {
                    teamCardFormation.PlayerFormations.Remove(playerFormation);
                }

            }

            // Replaces the list with a new sorted copy, so code holding the old PlayerFormations
            // list does not see later changes.
            teamCardFormation.PlayerFormations = teamCardFormation.PlayerFormations.OrderBy(x => x.FormationNumber).ToList();

            if (teamSide == TeamSide.Home)
            {
                this.HomeTeamPlayerFormationChanged = true;
                this.HomeTeamPlayerFormationChanged = null;
            }
            else
            {
                this.AwayTeamPlayerFormationChanged = true;
                this.AwayTeamPlayerFormationChanged = null;
            }
        }

        /// <summary>
        /// Checks the formation of the TeamSide property, which must already have been fetched.
        /// </summary>
        private bool IsInFormation(int playerId)
        {
            return this.GetTeamCardFormation(this.TeamSide).PlayerFormations.Exists(x => x.MatchTeamCardPlayer.ID == playerId);
        }

        /// <summary>
        /// A formation with a visible name gives "Startopstilling (name)". A null formation or one
        /// without a name gives the bare "Startopstilling".
        /// </summary>
        private string GetFormationSectionHeaderTitle(FormationDTO formation)
        {
            return formation != null && formation.Name.HasVisibleCharacters() ? $"Startopstilling ({formation.Name})" : "Startopstilling";
        }

        /// <summary>
        /// Name used on pitch positions, chosen in order. A national coach sees the full name plus
        /// birth year when a date is set. A missing formation gives "". Then come the
        /// first-name-only flag and the nickname-only flag, which gives "" when no nickname is set.
        /// Otherwise the full name is used. Any exception gives "".
        /// </summary>
        public string GetFormationPlayerDisplayName(MatchTeamCardPlayerDTO teamCardPlayer, TeamSide teamSide)
        {
            try
            {
                if ((teamCardPlayer.PersonBirthDate.Ticks > 0) && this.IsNationalCoach)
                {
                    return $"{teamCardPlayer.PersonFullName} ('{teamCardPlayer.PersonBirthDate.Year.ToString().LastTwo()})";
                }

                var teamCardFormation = this.GetTeamCardFormation(teamSide);

                if (teamCardFormation == null)
                {
                    return "";
                }

                if (teamCardFormation.ShowOnlyFirstName)
                {
                    return teamCardPlayer.PersonFirstName;
                }

                if (teamCardFormation.ShowOnlyNickName)
                {
                    return teamCardPlayer.PlayerInfo != null && teamCardPlayer.PlayerInfo.NickName.HasVisibleCharacters() ? teamCardPlayer.PlayerInfo.NickName : "";
                }

                return teamCardPlayer.PersonFullName;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// The side comes from the segment index, not from _currentTeamSide. A player placed in no
        /// position gets "", matched by PersonID rather than card player ID.
        /// </summary>
        public string GetLineupPlayerDisplayName(MatchTeamCardDTO.Player player)
        {
            TeamSide teamSide = this.TeamFormationViewSegmentedControlInitialIndex == 0 ? TeamSide.Home : TeamSide.Away;

            var formationPosition = this.GetTeamCardFormation(teamSide).PlayerFormations.FirstOrDefault(x => x.MatchTeamCardPlayer.PersonID == player.PersonID);

            if (formationPosition == null)
            {
                return "";
            }

            return this.GetLineupPlayerDisplayName(formationPosition.MatchTeamCardPlayer, teamSide);
        }

        /// <summary>
        /// Same order of choices as GetFormationPlayerDisplayName, but without its explicit null
        /// check. A missing formation throws inside the try and ends as "".
        /// </summary>
        public string GetLineupPlayerDisplayName(MatchTeamCardPlayerDTO teamCardPlayer, TeamSide teamSide)
        {
            try
            {
                if ((teamCardPlayer.PersonBirthDate.Ticks > 0) && this.IsNationalCoach)
                {
                    return $"{teamCardPlayer.PersonFullName} ('{teamCardPlayer.PersonBirthDate.Year.ToString().LastTwo()})";
                }

                var teamCardFormation = this.GetTeamCardFormation(teamSide);

                if (teamCardFormation.ShowOnlyFirstName)
                {
                    return teamCardPlayer.PersonFirstName;
                }

                if (teamCardFormation.ShowOnlyNickName)
                {
                    return teamCardPlayer.PlayerInfo != null && teamCardPlayer.PlayerInfo.NickName.HasVisibleCharacters() ? teamCardPlayer.PlayerInfo.NickName : "";
                }

                return teamCardPlayer.PersonFullName;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// A side can be fetched only when its team id is above 0.
        /// </summary>
        public bool CanGetData(TeamSide teamSide)
        {
            return this.GetTeamId(teamSide) > 0;
        }

        public bool CanEdit(TeamSide teamSide)
        {
            return teamSide == TeamSide.Home ? this.CanEditHomeTeam : this.CanEditAwayTeam;
        }

        public MatchTeamCardFormationDTO GetTeamCardFormation(TeamSide teamSide)
        {
            return teamSide == TeamSide.Home ? this.HomeTeamCardFormation : this.AwayTeamCardFormation;
        }

        public int GetTeamId(TeamSide teamSide)
        {
            return teamSide == TeamSide.Home ? this.homeTeamId : this.awayTeamId;
        }

        public Guid GetClubGuid(TeamSide teamSide)
        {
            return teamSide == TeamSide.Home ? this.homeClubGuid : this.awayClubGuid;
        }

        public List<MatchTeamCardDTO.Player> GetTeamCardPlayers(TeamSide teamSide)
        {
            return teamSide == TeamSide.Home ? this.HomeTeamCardPlayers : this.AwayTeamCardPlayers;
        }

        /// <summary>
        /// Unnumbered players (0) are set to int.MaxValue while sorting so they end up after
        /// numbered ones, then set back to 0. Ties are ordered by first name. Example: numbers 0,
        /// 9, 3 sort as 3, 9, 0. The changes are made on the shared player objects, and a "not
        /// chosen" placeholder with ID -1 goes first.
        /// </summary>
        public List<MatchTeamCardDTO.Player> GetTeamCardPlayersForPicker(TeamSide teamSide)
        {
            var teamCardPlayers = this.GetTeamCardPlayers(teamSide);

            if (teamCardPlayers.NullOrEmpty())
            {
                return new List<MatchTeamCardDTO.Player>();
            }

            teamCardPlayers.ForEach(x => {
                if (x.Number == 0)
                {
                    x.Number = int.MaxValue;
                }
            });

            var tmp = teamCardPlayers.OrderBy(x => x.Number).ThenBy(x => x.PersonFirstName)?.ToList();

            tmp.ForEach(x => {
                if (x.Number == int.MaxValue)
                {
                    x.Number = 0;
                }
            });

            tmp.Insert(0, new MatchTeamCardDTO.Player { ID = -1, PersonFirstName = TXT.NotChosen });

            return tmp;
        }

        /// <summary>
        /// Same ordering as the picker list but without the placeholder. The result is passed to
        /// TeamFormationUtils to split starters from reserves.
        /// </summary>
        public List<MatchTeamCardDTO.Player> GetTeamCardPlayersForLineup(TeamSide teamSide)
        {
            var teamCardPlayers = this.GetTeamCardPlayers(teamSide);

            if (teamCardPlayers.NullOrEmpty())
            {
                return new List<MatchTeamCardDTO.Player>();
            }

            teamCardPlayers.ForEach(x => {
                if (x.Number == 0)
                {
                    x.Number = int.MaxValue;
                }
            });

            var tmp = teamCardPlayers.OrderBy(x => x.Number).ThenBy(x => x.PersonFirstName)?.ToList();

            tmp.ForEach(x => {
                if (x.Number == int.MaxValue)
                {
                    x.Number = 0;
                }
            });

            return tmp;
        }

        public List<MatchTeamCardPersonDTO> GetOfficialsForLineup(TeamSide teamSide)
        {
            return teamSide == TeamSide.Home ? this.HomeTeamCardOfficials : this.AwayTeamCardOfficials;
        }

        /// <summary>
        /// Uses the side's own shirt colors and falls back to the other shirt when those are
        /// missing. Errors, such as an unfetched formation, are swallowed, and an empty result
        /// becomes a single Transparent entry, so callers always get at least one color.
        /// </summary>
        public ColorInfo[] GetShirtColor(TeamSide teamSide)
        {
            List<ColorInfo> colorList = new List<ColorInfo>();

            try {
                var teamCardFormation = this.GetTeamCardFormation(teamSide);

                if (teamCardFormation.TeamClothes != null)
                {
                    if (teamSide == TeamSide.Home)
                    {
                        if (teamCardFormation.TeamClothes.HomeShirt != null && teamCardFormation.TeamClothes.HomeShirt.HexValues.NotNullAndAny())
                        {
                            teamCardFormation.TeamClothes.HomeShirt.HexValues.ForEach(x => colorList.Add(new ColorInfo(x)));
                        }
                        else if (teamCardFormation.TeamClothes.AwayShirt != null && teamCardFormation.TeamClothes.AwayShirt.HexValues.NotNullAndAny())
                        {
                            teamCardFormation.TeamClothes.AwayShirt.HexValues.ForEach(x => colorList.Add(new ColorInfo(x)));
                        }
                    }
                    else
                    {
                        if (teamCardFormation.TeamClothes.AwayShirt != null && teamCardFormation.TeamClothes.AwayShirt.HexValues.NotNullAndAny())
                        {
                            teamCardFormation.TeamClothes.AwayShirt.HexValues.ForEach(x => colorList.Add(new ColorInfo(x)));
                        }
                        else if (teamCardFormation.TeamClothes.HomeShirt != null && teamCardFormation.TeamClothes.HomeShirt.HexValues.NotNullAndAny())
                        {
                            teamCardFormation.TeamClothes.HomeShirt.HexValues.ForEach(x => colorList.Add(new ColorInfo(x)));
                        }
                    }
                }
            }
            catch
            {

            }

            if (colorList.NullOrEmpty())
            {
                colorList.Add(ColorInfo.Transparent);
            }

            return colorList.ToArray();
        }

        /// <summary>
        /// Copies names, number and profile image from the side's card players onto the matching
        /// formation entries by ID. Entries without a match are left as they are, and a duplicated
        /// card player ID makes SingleOrDefault throw into the caller's catch.
        /// </summary>
        private void MergePlayerFormationsWithPlayers(List<MatchTeamCardPlayerFormationDTO> playerFormations, TeamSide teamSide)
        {
            playerFormations.ForEachIfNotNull(x =>
            {
                var teamCardPlayer = this.GetTeamCardPlayers(teamSide).SingleOrDefault(y => y.ID == x.MatchTeamCardPlayer.ID);

                if (teamCardPlayer != null)
                {
                    x.MatchTeamCardPlayer.With(z => {
                        z.PersonFirstName = teamCardPlayer.PersonFirstName;
                        z.PersonLastName = teamCardPlayer.PersonLastName;
                        z.Number = teamCardPlayer.Number;
                        z.ProfileImage = teamCardPlayer.ProfileImage;
                    });
                }
            });
        }

        #endregion

        #region Pickers

        /// <summary>
        /// Settings always act on InitialTeamSide, whichever side the control shows. Each callback
        /// writes its flag, then starts the save and the position fetch without awaiting them, so
        /// they run at the same time. Finally it rebuilds the formation header section (Count-4)
        /// without asking for a list reload.
        /// </summary>
        private void OpenSettings() {
            var settingsViewInteraction = new SettingsViewInteraction
            {
                ViewTitle               = TXT.Settings,
                ViewSubtitle            = TXT.Visibility,
                UnderlyingViewModelProviderId = this.RuntimeID,
                TeamCardFormation       = this.GetTeamCardFormation(this.InitialTeamSide),
                OnlyInternalInfoBoxConfig = new InfoBoxTileConfiguration(TileIdentifier.None)
                {
                    ShowVisualClickEffect = false,
                    LeftSideImage = null,
                    ActionButtonConfigurations = new ButtonConfiguration()
                        .SetText("Gå til kampen (offentlig side)")
                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetIconBundleResource("MO_Ball_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(this.RuntimeID)
                        .SetButtonAction((ip) => {
                            // ExitWithCallback closes the settings view and then runs the
                            // navigation to the match page, opened on its TeamFormation child
                            // page.
                            this._settingsViewInteraction.ExitWithCallback?.Invoke(new Action(() => {
                                this.RequestPage(new MatchPageRequest(this.Match.MatchId, this.Match.PoolId) { ChildPageIdentifier = "TeamFormation" });
                            }));
                        })
                        .ToNewArray()
                },
                HOInfoBoxConfig = new InfoBoxTileConfiguration(TileIdentifier.None)
                {
                    ShowVisualClickEffect = false,
                    LeftSideImage = null,
                    ActionButtonConfigurations = new ButtonConfiguration()
                        .SetText("Læs mere om KampKlar")
                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                        .SetIconBundleResource("KK_80")
                        .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                        .SetUnderlyingViewModelProviderId(this.RuntimeID)
                        .SetButtonAction((ip) => {
                            this.RequestBrowser("http://www.matchday-union.example/kampklar");
                        })
                        .ToNewArray()
                },
                OnOnlyInternalValueChanged = (x) => {
                    this.GetTeamCardFormation(this.InitialTeamSide).OnlyInternal = x;
                    this.UpdateMatchTeamCardFormation.Execute(this.InitialTeamSide).Subscribe();
                    this.GetFormationPositionList.Execute(this.InitialTeamSide).Subscribe();

                    var teamCardFormation         = this.GetTeamCardFormation(this.InitialTeamSide).Formation;
                    var teamCardFormationListItem = this.SectionedListItems[this.SectionedListItems.Count - 4];
                    this.UpdateTeamCardFormationListItem(teamCardFormation, teamCardFormationListItem, this.InitialTeamSide);
                },
                OnShowForHOPlayerValueChanged = (x) => {
                    this.GetTeamCardFormation(this.InitialTeamSide).ShowForHOPlayer = x;
                    this.UpdateMatchTeamCardFormation.Execute(this.InitialTeamSide).Subscribe();
                    this.GetFormationPositionList.Execute(this.InitialTeamSide).Subscribe();

                    var teamCardFormation         = this.GetTeamCardFormation(this.InitialTeamSide).Formation;
                    var teamCardFormationListItem = this.SectionedListItems[this.SectionedListItems.Count - 4];
                    this.UpdateTeamCardFormationListItem(teamCardFormation, teamCardFormationListItem, this.InitialTeamSide);
                },
                OnShowOnlyFirstNameValueChanged = (x) => {
                    this.GetTeamCardFormation(this.InitialTeamSide).ShowOnlyFirstName = x;
                    this.UpdateMatchTeamCardFormation.Execute(this.InitialTeamSide).Subscribe();
                    this.GetFormationPositionList.Execute(this.InitialTeamSide).Subscribe();

                    var teamCardFormation         = this.GetTeamCardFormation(this.InitialTeamSide).Formation;
                    var teamCardFormationListItem = this.SectionedListItems[this.SectionedListItems.Count - 4];
                    this.UpdateTeamCardFormationListItem(teamCardFormation, teamCardFormationListItem, this.InitialTeamSide);
                },
                OnShowOnlyNickNameValueChanged = (x) => {
                    this.GetTeamCardFormation(this.InitialTeamSide).ShowOnlyNickName = x;
                    this.UpdateMatchTeamCardFormation.Execute(this.InitialTeamSide).Subscribe();
                    this.GetFormationPositionList.Execute(this.InitialTeamSide).Subscribe();

                    var teamCardFormation         = this.GetTeamCardFormation(this.InitialTeamSide).Formation;
                    var teamCardFormationListItem = this.SectionedListItems[this.SectionedListItems.Count - 4];
                    this.UpdateTeamCardFormationListItem(teamCardFormation, teamCardFormationListItem, this.InitialTeamSide);
                }
            };

            // Kept so the button action above can reach ExitWithCallback on the interaction that
            // is currently open.
            this._settingsViewInteraction = settingsViewInteraction;

            RxViewInteraction.Start(settingsViewInteraction);
        }

        private TeamFormationViewModel.SettingsViewInteraction _settingsViewInteraction;

        /// <summary>
        /// Same home/away items as the iOS list section, but exposed as a property for the Android
        /// view instead of being inserted into SectionedListItems.
        /// </summary>
        private void ConfigureSegmentedControlForAndroid()
        {
            var list = new List<SSMenuControlItemModel>
            {
                new SSMenuControlItemModel()
                        .SetTitle(TXT.Get("hometeam"))
                        .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                        .SetTitleColor(ColorInfo.Black)
                        .SetItemClicked(item => this.HandleAndroidSegmentedControlItemSelected(item, TeamSide.Home))
                        .SetDeepLinkInvocableIdentifier("home"),
                new SSMenuControlItemModel()
                        .SetTitle(TXT.Get("awayteam"))
                        .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                        .SetTitleColor(ColorInfo.Black)
                        .SetItemClicked(item => this.HandleAndroidSegmentedControlItemSelected(item, TeamSide.Away))
                        .SetDeepLinkInvocableIdentifier("away")
            };

            this.AndroidSegmentedControlConfiguration = new SegmentedControlConfiguration(
                SegmentedControlStyle.Black,
                list.ToArray()
            );
        }

        /// <summary>
        /// Android handler. Unlike the iOS one it does not check for a missing team id. With no
        /// control section in the list, the content sections sit at fixed indexes 0–3, and a side
        /// not fetched yet is loaded by a fresh fetch instead.
        /// </summary>
        private void HandleAndroidSegmentedControlItemSelected(SSMenuControlItemModel model, TeamSide teamSide)
        {
            this._currentTeamSide = teamSide;

            switch (teamSide)
            {
                case TeamSide.Home:
                    {
                        if (this.homeTeamCardFormation == null)
                        {
                            this.GetMatchTeamCardFormation.Execute(TeamSide.Home).Subscribe();
                            break;
                        }

                        this.UpdateTeamCardFormationListItem(this.homeTeamCardFormation.Formation, this.SectionedListItems[0], TeamSide.Home);

                        var teamCardPlayersForLineup = this.GetTeamCardPlayersForLineup(TeamSide.Home);

                        this.UpdatePlayerListItems("Holdopstilling", true, TeamFormationUtils.GetStartingLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[1]);
                        this.UpdatePlayerListItems("Reserver", false, TeamFormationUtils.GetReserveLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[2]);

                        this.UpdateOfficialListItems(this.GetOfficialsForLineup(TeamSide.Home), this.SectionedListItems[3]);

                        this.RequestListReloadManaged();

                        break;
                    }

                case TeamSide.Away:
                    {
                        if (this.awayTeamCardFormation == null)
                        {
                            this.GetMatchTeamCardFormation.Execute(TeamSide.Away).Subscribe();
                            break;
                        }

                        this.UpdateTeamCardFormationListItem(this.awayTeamCardFormation.Formation, this.SectionedListItems[0], TeamSide.Away);

                        var teamCardPlayersForLineup = this.GetTeamCardPlayersForLineup(TeamSide.Away);

                        this.UpdatePlayerListItems("Holdopstilling", true, TeamFormationUtils.GetStartingLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[1]);
                        this.UpdatePlayerListItems("Reserver", false, TeamFormationUtils.GetReserveLineupPlayers(teamCardPlayersForLineup), this.SectionedListItems[2]);

                        this.UpdateOfficialListItems(this.GetOfficialsForLineup(TeamSide.Away), this.SectionedListItems[3]);

                        this.RequestListReloadManaged();

                        break;
                    }
            }
        }

        #endregion
    }
}
