/*
 * Drives the team card screen for one match. It picks which club's card to edit from the match and
 * an optional side, and loads that card from the service on the first view resume. It then builds
 * a page header, status buttons and a tab bar whose tabs follow the TabFlags list. After loading,
 * it either shows the existing players or offers copy and transfer dialogs, and each of those
 * paths ends in CheckDeepLinks. Player and official counts arrive over MessageBus channels or from
 * the status refresh and are shown as tab badges. Server warnings colour the status button, and if
 * any are unresolved when the view finishes, that fact is broadcast.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.TeamFormation;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using AlreTor.BLL;
using AlreTor.BLL.Analytics;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.Styling;

using ReactiveUI;
using System.Reactive.Concurrency;

using Command = AlreTor.BLL.RxUI.RxInteraction.Command;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	/// <summary>
	/// The constructors only set up teams, commands and subscriptions. All loading waits for
	/// OnAssociatedViewResume, so TeamCard, TabFlags and the header stay null until the first
	/// resume has fetched the card.
	/// </summary>
	public class TeamCardViewModel : ViewModelBase
	{
        #region Fields -------------------------------------------------------------
        /// <summary>
        /// Badge counts fed by the TeamCardPlayersChanged and TeamCardOpponentPlayersChanged
        /// messages. The own-team count is also overwritten by UpdateTeamCardStatusImpl.
        /// </summary>
        private int _teamCardPlayersCount;
        private int _teamCardOpponentPlayersCount;
        /// <summary>
        /// Officials counts start at -1 until a message or a status refresh sets them.
        /// UpdateTabBarCounts clamps them to 0 or more, so 11 players with an unset officials count
        /// give the badge "11/0".
        /// </summary>
        private int _teamCardOfficialsCount = -1;
        private int _teamCardOpponentOfficialsCount = -1;
        /// <summary>
        /// Null until InitPageHeaderItems runs. UpdatePageHeaderButtons does nothing while it is
        /// null, so warning changes made before the header exists only show once the header is
        /// built.
        /// </summary>
        private ControlConfiguration.MatchPageHeaderConfiguration _pageHeaderConfiguration;
        /// <summary>
        /// Read by SetTeams to choose a side when both home and away have team cards, so it must be
        /// assigned before Match.
        /// </summary>
        private AlreTor.BLL.TeamSide _selectedSide;

        private MatchTeamCardDTO _teamCard;
        public MatchTeamCardDTO TeamCard { get => _teamCard; set => this.RaiseAndSetIfChanged(ref _teamCard, value); }

        private UnifiedMatch _match;
        /// <summary>
        /// SetTeams runs before the change notification, so Team and OpponentTeam are already in
        /// place when Match subscribers react. A match with neither card flag leaves both teams
        /// unchanged.
        /// </summary>
        public UnifiedMatch Match { get => _match; set { SetTeams(value); this.RaiseAndSetIfChanged(ref _match, value); } }

        private TeamCardTeamModel _team;
        /// <summary>
        /// The club whose card is edited, built with its guid, ids, home/away flags and coop flag.
        /// OpponentTeam gets only club and team ids.
        /// </summary>
        public TeamCardTeamModel Team { get => _team; set => this.RaiseAndSetIfChanged(ref _team, value); }

        private TeamCardTeamModel _opponentTeam;
        public TeamCardTeamModel OpponentTeam { get => _opponentTeam; set => this.RaiseAndSetIfChanged(ref _opponentTeam, value); }

        private List<MatchTeamCardWarningDTO> _teamCardWarnings;
        public List<MatchTeamCardWarningDTO> TeamCardWarnings
        {
            get => _teamCardWarnings;
            set
            {
                this.RaiseAndSetIfChanged(ref _teamCardWarnings, value);
                // Setting the list rebuilds the header buttons, so the status icon and colour
                // follow the new warnings.
                UpdateWarningsDisplay();
            }
        }

        private string _teamCardWarningMessage;
        public string TeamCardWarningMessage { get => _teamCardWarningMessage; set => this.RaiseAndSetIfChanged(ref _teamCardWarningMessage, value); }
        #endregion ----------------------------------------------------------------

        #region Properties ---------------------------------------------------------
        /// <summary>
        /// True when the match carries a team card type. It selects the elite help content in the
        /// context menu.
        /// </summary>
        public bool IsElite => Match != null && Match.MatchTeamCardType != null;
        public List<MatchTeamCardDTO.Player> OpponentPlayers { get; private set; }
        public bool HideOpponentPlayers { get; private set; }
        /// <summary>
        /// Set from the match's team card type in GetMatchTeamCardImpl. When true, coop clubs and
        /// club info are not fetched.
        /// </summary>
        public bool IsABList { get; set; }
        public List<ClubDTO> CoopClubs { get; private set; }
        public bool CanSearchCoopClub
        {
            // False when the team is not a coop team or no coop clubs have been loaded.
            get { return Team.IsCoop && CoopClubs.NotNullAndAny(); }
        }
        /// <summary>
        /// Club info loaded in OnAssociatedViewResume from the team's club guid and the match row
        /// id. It stays null for AB lists or when the response does not parse.
        /// </summary>
        public MatchTeamCardDTO.ClubInfo KOClubInfo { get; private set; }

        /// <summary>
        /// Tab order for this card, chosen by TeamCard.ShowOfficials. A flag's position in this
        /// list, not its enum value, is the pager index and the badge index.
        /// </summary>
        public List<TabFlag> TabFlags { get; private set; }
        public TabFlag SelectedTabFlag { get; set; }

        /// <summary>
        /// Set before the view loads to jump to the contacts tab or the formation page once loading
        /// and any copy have finished. CheckDeepLinks clears both flags.
        /// </summary>
        public bool DeepLinkContacts { get; set; }
        public bool DeepLinkFormation { get; set; }
        #endregion ----------------------------------------------------------------

        #region Commands -----------------------------------------------------------
        /// <summary>
        /// On return from GetMatchTeamCardImpl exactly one of the two parts is set: the card on
        /// success, the error when no card came back.
        /// </summary>
        public ReactiveCommand<Unit, (MatchTeamCardDTO TeamCard, ErrorInfo Error)> GetMatchTeamCard { get; private set; }
        public ReactiveCommand<Unit, List<ClubDTO>> GetCoopClubs { get; private set; }
        public ReactiveCommand<Unit, List<MatchTeamCardDTO.Player>> GetTeamCardPlayers { get; private set; }
        /// <summary>
        /// A warning counts as unresolved when its Status is false. This drives the red status
        /// button and the message sent when the view finishes.
        /// </summary>
        private bool HasUnresolvedWarnings => TeamCardWarnings.NotNullAndAny(x => x.Status == false);
        public ReactiveCommand<Unit, Unit> UpdateTeamCardStatus { get; private set; }
        public ReactiveCommand<Unit, DBReturnStatus> SendTeamCardAsMail { get; private set; }
        #endregion ----------------------------------------------------------------
        /// <summary>
        /// Passed unchanged into the team card request in GetMatchTeamCardImpl, so it only takes
        /// effect if set before the first resume.
        /// </summary>
        public int HOActivityId { get; set; }

        #region Constructor --------------------------------------------------------
        /// <summary>
        /// Uses side None, so a match where both home and away have cards gets no Team, and the
        /// first resume then refuses the card.
        /// </summary>
        public TeamCardViewModel(UnifiedMatch match)
        {
            InitTeamCard(match);
            InitAnalytics();
        }

        public TeamCardViewModel(UnifiedMatch match, AlreTor.BLL.TeamSide teamSide)
        {
            InitTeamCard(match, teamSide);
            InitAnalytics();
        }
        #endregion

        #region Methods ------------------------------------------------------------
        /// <summary>
        /// Only the first resume loads data; later resumes go straight to the base call. Every
        /// early return closes the view without calling the base method.
        /// </summary>
        public override async void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                // Refuses the card when the match has a card on neither side or the chosen team
                // lacks a club guid or team id. In dev debug with a team present it only shows a
                // toast and carries on.
                if (!Match.HomeTeamCard && !Match.AwayTeamCard || (Team == null || Team.ClubGuid == null || Team.TeamID == null))
                {
                    if (Global.IsDevDebug && Team != null)
                    {
                        Command.ShowToast("Holdkort kan ikke redigeres.");
                    }
                    else
                    {
                        await Command.AwaitAlertDialog("Holdkort kan ikke redigeres.", TXT.Error, TXT.Ok);
                        RequestCloseView();
                        return;
                    }
                }    

                if (Match == null)
                {
                    await Command.AwaitAlertDialog("Kampdataene kunne ikke læses.", TXT.Error, TXT.Ok);
                    RequestCloseView();
                    return;
                }

                HudMessageViewModel msg = new HudMessageViewModel("Henter holdkort...");
                Command.ShowHudMessage(msg);

                (MatchTeamCardDTO TeamCard, ErrorInfo Error) response = await GetMatchTeamCard.Execute();

                // When the HUD reports a positive CurrentDelay, dismissal waits that many
                // milliseconds after the response.
                if (msg.CurrentDelay > 0)
                    await Task.Delay(msg.CurrentDelay);

                msg.Dismiss();

                if (response.TeamCard != null)
                {
                    TeamCard = response.TeamCard;
                    // Assigning warnings here calls UpdatePageHeaderButtons, which returns early
                    // because the header is not built yet. InitPageHeaderItems below then reads
                    // the same warnings when it creates the buttons.
                    TeamCardWarnings = TeamCard.Warnings;

                    // With officials shown, the team card tab sits at index 2, otherwise at index
                    // 1. The header tab bar and the badges use these same positions.
                    TabFlags = TeamCard.ShowOfficials ?
                    new List<TabFlag> { TabFlag.Players, TabFlag.Officials, TabFlag.TeamCard, TabFlag.TeamCardOpponent, TabFlag.Contacts } :
                    new List<TabFlag> { TabFlag.Players, TabFlag.TeamCard, TabFlag.TeamCardOpponent, TabFlag.Contacts };

                    // Coop clubs and club info are only loaded for cards that are not AB lists.
                    // IsABList was set by GetMatchTeamCardImpl while the command above ran.
                    if (!IsABList)
                    {
                        // Uses the team id, or 0 when it is missing, and the pool. A parse failure
                        // leaves CoopClubs as it was.
                        var response2 = await ServiceAPI.Club.GetCoopClubTeamList(Team.TeamID.GetValueOrDefault(), Match.PoolId);
                        if (response2.Parsed)
                            CoopClubs = response2.List;

                        // Only a parsed response replaces KOClubInfo.
                        var response3 = await ServiceAPI.MatchTeamCard.GetMatchTeamCardClubInfo(Team.ClubGuid.GetValueOrDefault(), Match.RowId);
                        if (response3.Parsed)
                            KOClubInfo = response3.Single;
                    }

                    // Must run after TabFlags is set, because the tab bar is built from it.
                    InitPageHeaderItems();

                    if (TeamCard.HasPlayers)
                    {
                        /* Give transition a chance to build properly, before
                         * animating into place.
                         * */
                        await Task.Delay(100);

                        // In case we have pre-existing players, show these immediately.
                        SelectedTabFlag = TabFlag.TeamCard;
                        // An existing card opens straight on the team card tab without animation.
                        // Because that index is the team card tab, ShowInitialTab skips the status
                        // refresh.
                        int index = TabFlags.IndexOf(TabFlag.TeamCard);
                        ShowInitialTab(index, false);
                        BeginCopyNewTeamActivityPersonIfNeeded();
                    }
                    else
                    {
                        // An empty card goes through the copy and transfer choices instead.
                        BeginCopyTeamCardIfNeeded();
                    }
                }
                else
                {
                    // A failed load with no visible error text leaves the view open without a
                    // card, tabs or header.
                    string message = response.Error?.Message;

                    if (message.HasVisibleCharacters())
                    {
                        await Command.AwaitAlertDialog(message, TXT.Error, TXT.Ok);
                        RequestCloseView();
                        return;
                    }
                }
            }

            base.OnAssociatedViewResume(firstResume);
        }

        public override void OnAssociatedViewFinish()
        {
            base.OnAssociatedViewFinish();

            // On leaving with any unresolved warning, a null payload is sent on the
            // TeamCardHasUnresolvedWarnings contract, so listeners learn only that the condition
            // holds.
            if (HasUnresolvedWarnings)
                MessageBus.Current.SendMessage<object>(null, "TeamCardHasUnresolvedWarnings");
        }

        public override void InitContextMenu()
        {
            // The single help entry opens elite or standard guide content, depending on IsElite.
            var menuItems = new List<ContextMenuViewModel.ItemViewModel>
            {
                new ContextMenuViewModel.ItemViewModel { Title = "Hjælp", Icon = IconType.Help_Outline, SelectAction = () => { RequestHelpContent(IsElite ? "AppMatchTeamCardGuideElite" : "AppMatchTeamCardGuide"); } }
            };

            ContextMenuItems = menuItems;            
        }

        /// <summary>
        /// User-facing text for when the server's team card and the local one disagree; it tells
        /// the user to leave and reopen the card. It is public and static so other code can show
        /// it.
        /// </summary>
        public static string InconsistentDataRefreshMessage = "Det ser ud til der er opstået uoverensstemmelse mellem holdkort på serveren og hos dig.\r\n\r\nDette kan ske i sjældne tilfælde hvis flere personer samtidig foretager ændringer på samme holdkort.\r\n\r\nGå ud af holdkortet og ind igen for at synkronisere.";

        private void ShowInitialTab(int index)
        {
            ShowInitialTab(index, true);
        }

        /// <summary>
        /// Moves the pager to the given index. Any tab other than the team card tab also starts a
        /// status refresh that is not awaited, so warnings and counts update after the tab change.
        /// </summary>
        private void ShowInitialTab(int index, bool animated)
        {
            RequestPagerItem(index, animated);

            if (index != TabFlags.IndexOf(TabFlag.TeamCard))
                UpdateTeamCardStatusImpl();
        }

        /// <summary>
        /// Records the tab and reports its name to analytics as the screen's sub path.
        /// </summary>
        public void HandleTabChanged(TabFlag tabFlag)
        {
            SelectedTabFlag = tabFlag;
            SetTrackingSubPath();
        }
        #endregion ----------------------------------------------------------------

        #region Initialization -----------------------------------------------------
        private void InitTeamCard(UnifiedMatch match)
        {
            InitTeamCard(match, AlreTor.BLL.TeamSide.None);
        }

        /// <summary>
        /// Side must be stored before Match is assigned, because the Match setter calls SetTeams,
        /// which reads it.
        /// </summary>
        private void InitTeamCard(UnifiedMatch match, AlreTor.BLL.TeamSide teamSide)
        {
            _selectedSide = teamSide;
            Match = match;

            // Each command wraps one Impl method. OnAssociatedViewResume executes
            // GetMatchTeamCard, and TransferMatchTeamCard executes GetTeamCardPlayers.
            GetMatchTeamCard = ReactiveCommand.CreateFromTask(
                _ => GetMatchTeamCardImpl());

            GetCoopClubs = ReactiveCommand.CreateFromTask(
                _ => GetCoopClubsImpl());

            GetTeamCardPlayers = ReactiveCommand.CreateFromTask(
                _ => GetTeamCardPlayersImpl());

            UpdateTeamCardStatus = ReactiveCommand.CreateFromTask(
                _ => UpdateTeamCardStatusImpl());

            SendTeamCardAsMail = ReactiveCommand.CreateFromTask(
                _ => GetSendTeamCardAsEmailImpl());

            // Registers this instance under RuntimeID, the same id that GetTeamCardPlayersImpl
            // puts on player list tiles as UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            // Each subscription observes on the SynchronizationContext that is current when the
            // constructor runs, so count and badge updates happen on that context. The
            // subscriptions are kept in valueObservables. An opponent player count below 0 stops
            // the opponent badge from being updated.
            valueObservables.Add
            (
                MessageBus.Current.Listen<int>("TeamCardPlayersChanged")
                .ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                    _teamCardPlayersCount = x;
                    UpdateTabBarCounts();
                })
            );

            valueObservables.Add
            (
                MessageBus.Current.Listen<int>("TeamCardOpponentPlayersChanged")
                .ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                    _teamCardOpponentPlayersCount = x;
                    UpdateTabBarCounts();
                })
            );

            valueObservables.Add
            (
                MessageBus.Current.Listen<int>("TeamCardOfficialsChanged")
                .ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                    _teamCardOfficialsCount = x;
                    UpdateTabBarCounts();
                })
            );

            valueObservables.Add
            (
                MessageBus.Current.Listen<int>("TeamCardOpponentOfficialsChanged")
                .ObserveOn(SynchronizationContext.Current).Subscribe(x =>
                {
                    _teamCardOpponentOfficialsCount = x;
                    UpdateTabBarCounts();
                })
            );
        }

        /// <summary>
        /// With both home and away cards, _selectedSide must be Home or Away; with None, neither
        /// team is set. With only one card flag, that side is used whatever side was passed. A coop
        /// type above 0 marks the team as coop.
        /// </summary>
        private void SetTeams(UnifiedMatch match)
        {
            if (match.HomeTeamCard && match.AwayTeamCard)
            {
                if (_selectedSide == AlreTor.BLL.TeamSide.Home)
                {
                    Team = new TeamCardTeamModel(match.HomeClubGuid, match.HomeClubId.ToInt(), match.HomeTeamId.ToInt(), true, false, (match.HomeTeamCoopType > 0));
                    OpponentTeam = new TeamCardTeamModel(match.AwayClubId.ToInt(), match.AwayTeamId.ToInt());
                }
                else if (_selectedSide == AlreTor.BLL.TeamSide.Away)
                {
                    Team = new TeamCardTeamModel(match.AwayClubGuid, match.AwayClubId.ToInt(), match.AwayTeamId.ToInt(), false, true, (match.AwayTeamCoopType > 0));
                    OpponentTeam = new TeamCardTeamModel(match.HomeClubId.ToInt(), match.HomeTeamId.ToInt());
                }
            }
            else if (match.HomeTeamCard)
            {
                Team = new TeamCardTeamModel(match.HomeClubGuid, match.HomeClubId.ToInt(), match.HomeTeamId.ToInt(), true, false, (match.HomeTeamCoopType > 0));
                OpponentTeam = new TeamCardTeamModel(match.AwayClubId.ToInt(), match.AwayTeamId.ToInt());
            }
            else if (match.AwayTeamCard)
            {
                Team = new TeamCardTeamModel(match.AwayClubGuid, match.AwayClubId.ToInt(), match.AwayTeamId.ToInt(), false, true, (match.AwayTeamCoopType > 0));
                OpponentTeam = new TeamCardTeamModel(match.HomeClubId.ToInt(), match.HomeTeamId.ToInt());
            }
        }
        #endregion -----------------------------------------------------------------

        #region User interaction ----------------------------------------------------
        /// <summary>
        /// Warnings only affect the header's status button, so this just rebuilds the buttons.
        /// </summary>
        private void UpdateWarningsDisplay()
        {
            UpdatePageHeaderButtons();
        }
        #endregion -----------------------------------------------------------------

        #region Page header --------------------------------------------------------
        /// <summary>
        /// Builds the header once; later calls return because PageHeaderItems is already set. The
        /// tiles are, in order, the match header, the tab bar and a grey content header.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null)
                return;

            List<TileModel> tileModels = new List<TileModel>();
            // The configuration must exist before UpdatePageHeaderButtons, otherwise that call
            // returns without adding the buttons.
            _pageHeaderConfiguration = new MatchPageHeaderConfiguration(_match);
            _pageHeaderConfiguration.ShowMatchTeamCardConditionRequiredTextIfAvailable = true;

            UpdatePageHeaderButtons();

            tileModels.Add(new TileModel { CellIdentifier = TileIdentifier.MatchPageHeader.ToString(), Extras = _pageHeaderConfiguration });

            TabBarConfiguration tabBarConfiguration = new TabBarConfiguration();
            List<AlreTor.BLL.MenuControl.SSMenuControlItemModel> tabBarItemModels = new List<AlreTor.BLL.MenuControl.SSMenuControlItemModel>();
            // tabIndex counts every flag, so each tab's index path equals the flag's position in
            // TabFlags. For example, with officials hidden the opponent tab gets index 2.
            int tabIndex = 0;

            TabFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case TabFlag.Players:
                        tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                             .SetIndexPath(tabIndex)
                                             .SetIcon(new ImageReference("Player_80", ImageReference.ReferenceType.EmbeddedResource))
                                             .SetTitle("Spillere")
                                             .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                             .SetVerticalSpacing(5)
                                             .SetItemClicked((item) => { tabBarConfiguration.ItemClicked(item); }));
                        break;
                    case TabFlag.Officials:
                        tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                             .SetIndexPath(tabIndex)
                                             .SetIcon(new ImageReference("Coach_80", ImageReference.ReferenceType.EmbeddedResource))
                                             .SetTitle("Officials")
                                             .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                             .SetVerticalSpacing(5)
                                             .SetItemClicked((item) => { tabBarConfiguration.ItemClicked(item); }));
                        break;
                    case TabFlag.TeamCard:
                        tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                             .SetIndexPath(tabIndex)
                                             .SetIcon(new ImageReference("TeamCard_80", ImageReference.ReferenceType.EmbeddedResource))
                                             .SetTitle("Holdkort")
                                             .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                             .SetVerticalSpacing(5)
                                             .SetItemClicked((item) => { tabBarConfiguration.ItemClicked(item); }));
                        break;
                    case TabFlag.TeamCardOpponent:
                        tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                             .SetIndexPath(tabIndex)
                                             .SetIcon(new ImageReference("TeamCard_80", ImageReference.ReferenceType.EmbeddedResource))
                                             .SetTitle("Modstander")
                                             .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                             .SetVerticalSpacing(5)
                                             .SetItemClicked((item) => { tabBarConfiguration.ItemClicked(item); }));
                        break;
                    case TabFlag.Contacts:
                        tabBarItemModels.Add(new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                             .SetIndexPath(tabIndex)
                                             .SetIcon(new ImageReference("MO_Person_80", ImageReference.ReferenceType.EmbeddedResource))
                                             .SetTitle("Kontakt")
                                             .SetTitleFont(Lib.AppResources.GetTabBarFont())
                                             .SetVerticalSpacing(5)
                                             .SetItemClicked((item) => { tabBarConfiguration.ItemClicked(item); }));
                        break;
                }

                tabIndex++;
            });
            
            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();
            tileModels.Add(new TileModel { CellIdentifier = TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });
            tileModels.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
            PageHeaderItems = tileModels;
        }

        /// <summary>
        /// Replaces the group identified as "buttons" with a fresh one, so the status icon and
        /// colour reflect the current warnings. Removing the old group before adding keeps a single
        /// match for SingleOrDefault.
        /// </summary>
        private void UpdatePageHeaderButtons()
        {
            if (_pageHeaderConfiguration == null)
                return;
            if (_pageHeaderConfiguration.ChildControlConfigurations == null)
                return;
            
            ButtonGroupConfiguration headerButtons = (ButtonGroupConfiguration)_pageHeaderConfiguration.ChildControlConfigurations.SingleOrDefault(x => x.Identifier == "buttons");
            bool commitUpdates = false;
            
            if (headerButtons != null)
            {
                _pageHeaderConfiguration.ChildControlConfigurations.Remove(headerButtons);
                commitUpdates = true;
            }

            // Any warning with Status false turns the status button red with a warning icon.
            // Otherwise it is green with a check icon.
            ColorInfo statusTintColor = HasUnresolvedWarnings ? StyleManager.AppColor.CtaRed.ColorInfo : StyleManager.AppColor.GrassGreen.ColorInfo;
            string statusIcon = HasUnresolvedWarnings ? "ic_warning_white_48pt" : "ic_check_circle_white_48pt";

            ButtonGroupConfiguration buttons = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                                                            AlreTor.BLL.Orientation.Horizontal,
                                                                            ButtonGroupConfiguration.Separator.NoBottom,
                                                                            new ButtonConfiguration[]
                                                                            {
                                                                                new ButtonConfiguration().SetText("Status").SetIdentifier("status")
                                                                                                         .SetIconBundleResource(statusIcon)
                                                                                                         .SetTintColor(statusTintColor)
                                                                                                         .SetAction(() => { StartViewInteraction(new TeamCardWarningsDialogViewInteraction(TeamCardWarnings)); }),
                                                                                new ButtonConfiguration().SetText("Opstilling").SetIdentifier("formation")
                                                                                                         .SetIconBundleResource("Formation_80")
                                                                                                         .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                                                                                         .SetAction(() => { RequestPage(new TeamFormationPageRequest(PageMode.FlexibleController, this.TeamCard, this.Match)); }),
                                                                                new ButtonConfiguration().SetText("Holdopst.").SetIdentifier("teamCardEmail")
                                                                                                         .SetIconBundleResource("PdfDoc_80")
                                                                                                         .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                                                                                         .SetAction(() => { SendTeamCardAsMail.Execute().Subscribe(); })
                                                                            });

            buttons.Identifier = "buttons";
            _pageHeaderConfiguration.ChildControlConfigurations.Add(buttons);

            // CommitUpdates is only invoked when an existing group was replaced, so the first
            // build inside InitPageHeaderItems does not invoke it.
            if (commitUpdates)
                _pageHeaderConfiguration.CommitUpdates?.Invoke();
        }
        #endregion -----------------------------------------------------------------

        #region Command tasks ---------------------------------------------------------
        /// <summary>
        /// Fetches the card for the chosen team and publishes it on TeamCardUpdated with this
        /// RuntimeID, even when it is null. A null card becomes an error built from the
        /// matchteamcard_loaderror text, and IsABList is only updated on success.
        /// </summary>
        private async Task<(MatchTeamCardDTO TeamCard, ErrorInfo Error)> GetMatchTeamCardImpl()
        {
            (MatchTeamCardDTO TeamCard, ErrorInfo Error) response = await ServiceAPI.MatchTeamCard.GetMatchTeamCard(Match.MatchId, Match.PoolId, Team.TeamID.GetValueOrDefault().ToString(), AuthorizationUtils.LocalUser.UserID, Team.ClubGuid.GetValueOrDefault(), Match.Round, Match.StadiumId, HOActivityId);

            TeamCard = response.TeamCard;
            MessageBus.Current.SendMessage((RuntimeID, TeamCard), "TeamCardUpdated");

            if (TeamCard == null)
                return (null, new ErrorInfo(TXT.Get("matchteamcard_loaderror")));

            IsABList = Match.MatchTeamCardType != null && Match.MatchTeamCardType.IsABList;

            if (!IsABList)
            {
                await GetCoopClubsImpl();
            }           

            return (TeamCard, null);
        }

        /// <summary>
        /// Keeps the previous CoopClubs when the response does not parse, and returns whatever the
        /// property then holds.
        /// </summary>
        private async Task<List<ClubDTO>> GetCoopClubsImpl()
        {
            ServiceResult<ClubDTO> response2 = await ServiceAPI.Club.GetCoopClubTeamList(Team.TeamID.GetValueOrDefault(), Match.PoolId);
            if (response2.Parsed)
                CoopClubs = response2.ListOrDefault;

            return CoopClubs;
        }

        /// <summary>
        /// Asks for confirmation, and only on a positive answer requests the PDF mail for the
        /// current user's person id. Success shows the service's message text, failure a generic
        /// error toast. The command always yields a new DBReturnStatus, so the outcome reaches the
        /// user only through the toast.
        /// </summary>
        private async Task<DBReturnStatus> GetSendTeamCardAsEmailImpl()
        {
            var send = await Command.AwaitConfirmationDialog("Vil du have tilsendt en e-mail med holdopstilling som pdf?", "Bekræft", Command.YesOption(), Command.CancelOption());

            if (send.IsPositive())
            {
                DBReturnStatus status = await ServiceAPI.MatchTeamCard.SendTeamCardAsMail(Match.MatchId, Match.PoolId, UserAccount.GetPersonId());                
                if (status.IsSuccess)
                {
                    Command.ShowToast(status.MessageText);
                }
                else
                {
                    Command.ShowToast("Der skete en fejl");
                }
            }

            return new DBReturnStatus();
        }

        /// <summary>
        /// Returns (message, value, exception). A null service response gives a null message, 0 and
        /// an exception. A response that is not a success shows its message in an alert but is
        /// still returned with a null exception, so the exception slot is set only for a null
        /// response.
        /// </summary>
        public async Task<Tuple<string, int, Exception>> AddTeamCardPlayerAsync(long personId, int playerNumber, bool isSubstitute, bool hasDispensation, bool isSubstituteKeeper, bool hasDispensationToPlaySameDay)
        {
            DBReturnDTO response = await ServiceAPI.MatchTeamCard.InsertMatchTeamCardPlayer2(TeamCard.ID, personId, playerNumber, isSubstitute, isSubstituteKeeper, hasDispensation, hasDispensationToPlaySameDay, TeamCard.IsMatchTeamCardCanCopy, Match.MatchId, Match.PoolId, Team.ClubID.GetValueOrZero(), Team.TeamID.GetValueOrZero(), AuthorizationUtils.LocalUser.UserID);

            if (response == null)
                return new Tuple<string, int, Exception>(null, 0, new Exception("The service response was null"));
            else if (!response.IsSuccess)
                Command.ShowAlertDialog(response.Message);

            return new Tuple<string, int, Exception>(response.Message, response.Value, null);
        }

        private async Task<List<MatchTeamCardDTO.Player>> GetTeamCardPlayersImpl()
        {
            try
            {
                // IsBusy is cleared right after the request and again in the catch, so a failed
                // call does not leave the view busy. Exceptions are swallowed, and the current
                // players are returned either way.
                IsBusy = true;
                ServiceResult<MatchTeamCardPlayerDTO> response = await ServiceAPI.MatchTeamCard.GetTeamCardPlayers(TeamCard.ID);
                IsBusy = false;

                if (response.Parsed)
                {
                    // The converted players replace the card's list before the list tiles are
                    // built from TeamCard.Players.
                    TeamCard.SetPlayers(response.List.ToLegacyMatchTeamCardPlayers());

                    var itemModels = ListItemModelFactory.Wrap(TeamCard.Players, TileIdentifier.ListItem);

                    itemModels.ForEach(x =>
                    {
                        MatchTeamCardDTO.Player item = (MatchTeamCardDTO.Player)x.Data;

                        ListItemTileConfiguration configuration = new ListItemTileConfiguration(TileIdentifier.ListItem);
                        configuration.ShowVisualClickEffect = true;
                        configuration.CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
                        // Tiles point back to this view model through RuntimeID, which
                        // InitTeamCard registered with ViewModelProvider.
                        configuration.UnderlyingViewModelProviderId = RuntimeID;

                        List<TextRow> textDetails = new List<TextRow>();
                        // A name without visible characters gives a tile with no text rows.
                        if (item.PersonFullName.HasVisibleCharacters())
                            textDetails.Add(new TextRow(item.PersonFullName));

                        x.TextDetails = textDetails.ToArray();
                    });

                    FlatListItems = itemModels;
                }
                else
                {
                    // Falls back to the generic data transfer error text when the service error
                    // has no message.
                    UserContentError = new ErrorInfo(response.Error.Message ?? TXT.DataTransferErrorMessage);
                }
            }
            catch
            {
                IsBusy = false;
            }

            return TeamCard.Players;
        }

        /// <summary>
        /// Sets the warnings list in view, and calls Update on the Update header.
        /// </summary>
        private async Task<Unit> UpdateTeamCardStatusImpl()
        {
            try
            {
                // This may be called before the initial GetMatchTeamCard
                if (TeamCard == null)
                    return default(Unit);

                // The request passes true for the AB list flag and the match's team card type id,
                // or null when the match has no type.
                int matchTeamCardId = TeamCard.ID;
                bool matchTeamCardIsABList = true;
                int? matchTeamCardTypeId = Match != null && Match.MatchTeamCardType != null ? Match.MatchTeamCardType.Id : (int?)null;

                var tuple = (await ServiceAPI.MatchTeamCard.GetMatchTeamCardPlayerPerson(matchTeamCardId, matchTeamCardIsABList, matchTeamCardTypeId)).SingleOrDefault.Value;

                // Setting warnings rebuilds the header buttons. The player and official counts
                // then replace any values that came from messages.
                TeamCardWarnings = tuple.Warnings;
                _teamCardPlayersCount = tuple.Players.Count;
                _teamCardOfficialsCount = tuple.Persons.Count;

                UpdateTabBarCounts();
            }
            catch
            {
                // Exceptions are swallowed, and the method still returns Unit.
                IsBusy = false;
            }

            return default(Unit);
        }
        #endregion -------------------------------------------------------------

        #region Load time copy -------------------------------------------------------

        /// <summary>
        /// Chooses an action from two facts: whether a previous match exists (LatestMatchId above
        /// 0) and whether the team has a team office. Neither opens the players tab; a previous
        /// match alone offers copying it; an office alone offers a transfer; both offer copy
        /// (Custom1) or transfer (Custom2). Cancelling opens the players tab, and a negative
        /// LatestMatchId matches no branch.
        /// </summary>
        private async void BeginCopyTeamCardIfNeeded()
        {
            var copyInitiated = false;

            string caption = TXT.Get("matchteamcard_copy_dialog_caption");

            if (TeamCard.LatestMatchId == 0 && !TeamCard.HasTeamOffice)
            {
                ShowInitialTab(TabFlags.IndexOf(TabFlag.Players));
            }
            else if (TeamCard.LatestMatchId > 0 && !TeamCard.HasTeamOffice)
            {
                // The server text encodes line breaks as "&#10;", so they become real newlines
                // before the dialog shows the text.
                var copyLatest = await Command.AwaitConfirmationDialog(TeamCard.LatestMatchText.Replace("&#10;", System.Environment.NewLine),
                                                                       caption,
                                                                       Command.CancelOption(), Command.OkOption());

                if (copyLatest.IsPositive() == true)
                {
                    copyInitiated = true;
                    CopyMatchTeamCardPlayers();
                }
                else
                {
                    ShowInitialTab(TabFlags.IndexOf(TabFlag.Players));
                }
            }
            else if (TeamCard.LatestMatchId == 0 && TeamCard.HasTeamOffice)
            {
                // The dialog waits 400 ms before showing. This branch leaves copyInitiated false,
                // so CheckDeepLinks below starts without waiting for the answer.
                ShowTransferMatchTeamCardConfirmationDialog(TeamCard.LatestMatchText, null, TabFlag.Players, false);
            }
            else if (TeamCard.LatestMatchId > 0 && TeamCard.HasTeamOffice)
            {
                var copyChoice = await Command.AwaitConfirmationDialog(TeamCard.LatestMatchText.Replace("&#10;", System.Environment.NewLine),
                                                                       caption,
                                                                       new Command { CommandName = "1. Seneste kamp", CommandRecoveryOption = Command.RecoveryOption.Custom1 },
                                                                       new Command { CommandName = "2. KampKlar", CommandRecoveryOption = Command.RecoveryOption.Custom2 },
                                                                       Command.CancelOption());

                switch (copyChoice)
                {
                    case Command.RecoveryOption.Custom1:
                        copyInitiated = true;
                        CopyMatchTeamCardPlayers();
                        break;
                    case Command.RecoveryOption.Custom2:
                        copyInitiated = true;
                        TransferMatchTeamCard();
                        break;
                    default:
                        ShowInitialTab(TabFlags.IndexOf(TabFlag.Players));
                        break;
                }
            }

            // Copy and transfer paths call CheckDeepLinks themselves when they finish, so this
            // call covers only the paths that started neither.
            if (!copyInitiated)
                CheckDeepLinks();
        }

        /// <summary>
        /// Runs when the card already has players. It offers an update transfer when the card flags
        /// new team activity persons and has text for it; cancelling keeps the current tab because
        /// no cancel tab is passed.
        /// </summary>
        private void BeginCopyNewTeamActivityPersonIfNeeded()
        {
            if (TeamCard.CopyNewTeamActivityPerson && TeamCard.CopyNewTeamActivityPersonText.HasVisibleCharacters())
            {
                ShowTransferMatchTeamCardConfirmationDialog(TeamCard.CopyNewTeamActivityPersonText, TXT.Info, null, true);
            }
            else
            {
                CheckDeepLinks();
            }
        }

        /// <summary>
        /// Waits 400 ms, then shows the text with "&amp;#10;" turned into newlines, using the
        /// default copy caption when none is given. OK starts the transfer; cancel opens
        /// pagerItemIfCancel only when one is given.
        /// </summary>
        private async void ShowTransferMatchTeamCardConfirmationDialog(string messageText, string caption, TabFlag? pagerItemIfCancel, bool isUpdate = false)
        {
            /* Give transition a chance to build properly, before
             * animating into place.
             * */
            await Task.Delay(400);

            var copy = await Command.AwaitConfirmationDialog(messageText.Replace("&#10;", System.Environment.NewLine),
                                                             caption ?? TXT.Get("matchteamcard_copy_dialog_caption"),
                                                             Command.CancelOption(),
                                                             Command.OkOption());

            if (copy.IsPositive())
            {
                TransferMatchTeamCard(isUpdate);
            }
            else if (pagerItemIfCancel != null)
            {
                ShowInitialTab(TabFlags.IndexOf(pagerItemIfCancel.Value));
            }
        }

        /// <summary>
        /// isUpdate is forwarded to the service transfer call. With any response, its message is
        /// shown as info, or a generic error when it has no visible text. Players and status are
        /// then reloaded, and TeamCardNewPlayersCopied is sent with this RuntimeID. CheckDeepLinks
        /// runs at the end either way.
        /// </summary>
        private async void TransferMatchTeamCard(bool isUpdate = false)
        {
            HudMessageViewModel userMessage = new HudMessageViewModel("Overfører spillere...", true);
            Command.ShowHudMessage(userMessage);

            DBReturnDTO response = await ServiceAPI.MatchTeamCard.TransferMatchTeamCardPlayers(TeamCard.ID, Match.MatchId, Match.PoolId, Team.TeamID.GetValueOrDefault(), Team.ClubGuid.GetValueOrDefault(), AuthorizationUtils.LocalUser.UserID, TeamCard.IsMatchTeamCardCanCopy, Match.Round, Match.StadiumId, isUpdate);

            userMessage.Dismiss();

            if (response != null)
            {
                if (response.Message.HasVisibleCharacters())
                {
                    await Command.AwaitAlertDialog(response.Message, TXT.Info, TXT.Ok, true);
                }
                else
                {
                    await Command.AwaitAlertDialog("Der opstod desværre en fejl under overførsel af spillere.", TXT.Error, TXT.Ok);
                }

                // Both reloads are awaited before TeamCardNewPlayersCopied is sent.
                await GetTeamCardPlayers.Execute();
                await UpdateTeamCardStatusImpl();
                RxMessageBus.SendMessage(RuntimeID, "TeamCardNewPlayersCopied");
            }
            else
            {
                // Only a null response moves the pager to the players tab.
                await Command.AwaitAlertDialog("Der opstod desværre en fejl under overførsel af spillere.", TXT.Error, TXT.Ok);
                ShowInitialTab(TabFlags.IndexOf(TabFlag.Players));
            }

            CheckDeepLinks();
        }

        /// <summary>
        /// Copies players from the card's latest match and pool into this card. With a response,
        /// any message is shown, players are reloaded directly through GetTeamCardPlayersImpl, and
        /// the team card tab opens. Because that is the team card tab, ShowInitialTab starts no
        /// status refresh. Without a response, the players tab opens after an error alert.
        /// </summary>
        private async void CopyMatchTeamCardPlayers()
        {
            HudMessageViewModel userMessage = new HudMessageViewModel("Overfører spillere...", true);
            Command.ShowHudMessage(userMessage);

            DBReturnDTO response = await ServiceAPI.MatchTeamCard.CopyMatchTeamCardFromPrevious(TeamCard.ID, TeamCard.LatestMatchId, TeamCard.LatestPoolId, TeamCard.TeamId, AuthorizationUtils.LocalUser.UserID, TeamCard.IsMatchTeamCardCanCopy);

            userMessage.Dismiss();

            if (response != null)
            {
                if (response.Message.HasVisibleCharacters())
                {
                    await Command.AwaitAlertDialog(response.Message, TXT.Info, TXT.Ok, true);
                }

                await GetTeamCardPlayersImpl();
                ShowInitialTab(TabFlags.IndexOf(TabFlag.TeamCard));
            }
            else
            {
                if (response?.Message.HasVisibleCharacters() == true)
                {
                    await Command.AwaitAlertDialog(response.Message, TXT.Info, TXT.Ok, true);
                }
                else
                {
                    await Command.AwaitAlertDialog("Der opstod desværre en fejl under overførsel af spillere.", TXT.Error, TXT.Ok);
                }

                ShowInitialTab(TabFlags.IndexOf(TabFlag.Players));
            }

            CheckDeepLinks();
        }

        /// <summary>
        /// Badges show players, or players/officials when the card shows officials, each clamped to
        /// 0 or more; 15 players and 3 officials give "15/3". The opponent badge is only updated
        /// while its player count is not negative and opponent players are not hidden. Returns
        /// early while TabFlags is null or empty.
        /// </summary>
        private void UpdateTabBarCounts()
        {
            if (TabFlags.NullOrEmpty())
                return;

            int index = TabFlags.IndexOf(TabFlag.TeamCard);

            string badgeText = "";
                
            badgeText = TeamCard.ShowOfficials ?
            $"{_teamCardPlayersCount.Clamp(0, int.MaxValue)}/{_teamCardOfficialsCount.Clamp(0, int.MaxValue)}" :
            $"{_teamCardPlayersCount.Clamp(0, int.MaxValue)}";

            UpdateTabBarBadgeValue(index, badgeText);

            if (_teamCardOpponentPlayersCount > -1 && !HideOpponentPlayers)
            {
                index = TabFlags.IndexOf(TabFlag.TeamCardOpponent);

                badgeText = TeamCard.ShowOfficials ?
                $"{_teamCardOpponentPlayersCount.Clamp(0, int.MaxValue)}/{_teamCardOpponentOfficialsCount.Clamp(0, int.MaxValue)}" :
                $"{_teamCardOpponentPlayersCount.Clamp(0, int.MaxValue)}";

                UpdateTabBarBadgeValue(index, badgeText);
            }
        }

        /// <summary>
        /// After a 750 ms wait, opens the contacts tab, or else the formation page, so contacts
        /// wins when both flags are set. Both flags are cleared afterwards, so a deep link acts
        /// only once.
        /// </summary>
        private async void CheckDeepLinks()
        {
            int millis = 750;

            if (DeepLinkContacts)
            {
                await Task.Delay(millis);
                ShowInitialTab(TabFlags.IndexOf(TabFlag.Contacts));
            }
            else if (DeepLinkFormation)
            {
                await Task.Delay(millis);
                RequestPage(new TeamFormationPageRequest(PageMode.FlexibleController, this.TeamCard, this.Match));
            }

            DeepLinkContacts = false;
            DeepLinkFormation = false;
        }
        #endregion -------------------------------------------------------------

        #region Analytics ------------------------------------------------------------
        public override string AnalyticsTrackingScreenName { get { return "TeamCard"; } }

        /// <summary>
        /// Tracking is set to manual. In this class, screens are reported by SetTrackingSubPath,
        /// which HandleTabChanged calls. The starting tab is Players.
        /// </summary>
        private void InitAnalytics()
        {
            SelectedTabFlag = TabFlag.Players;
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.HK;
        }

        private void SetTrackingSubPath()
        {
            // The sub path is the tab's enum name, such as "TeamCardOpponent".
            AnalyticsTrackingSubPath = SelectedTabFlag.ToString();
            TrackAnalyticsScreen();
        }
        #endregion --------------------------------------------------------------------
        #region Subtypes ------------------------------------------------------------
        /// <summary>
        /// Tab kinds. Their order here does not set tab positions, which come from the TabFlags
        /// list.
        /// </summary>
        public enum TabFlag
        {
            Players,
            Officials,
            TeamCard,
            TeamCardOpponent,
            Contacts
        }
        #endregion ------------------------------------------------------------------
    }
}
