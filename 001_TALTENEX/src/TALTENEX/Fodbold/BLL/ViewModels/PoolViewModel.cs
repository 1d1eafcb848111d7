/*
 * Runs a football pool page: a reactive command loads the pool's info, SetTabBarViewFlags turns it
 * into an ordered list of tabs, and InitPageHeaderItems builds the header tiles (pool header with
 * a button group, tab bar, content header with a sponsor banner). Tab clicks record the selected
 * tab identifier and rebuild the header buttons, whose set depends on that tab, on whether team or
 * pool matches are showing, and on how the page was reached. PoolInfo and TabBarViewFlags must be
 * filled before the header is built, since the header reads both. Calendar buttons fetch shared
 * information once, then offer a picker sheet of calendar subscriptions.
 */
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class PoolViewModel : ViewModelBase
    {
        /// <summary>
        /// Each member is a single bit, but tabs are kept as a List of single values in display
        /// order rather than as combined bits, so a flag's position in that list is its tab index.
        /// </summary>
        [Flags]
        public enum PageNodeFlag
        {
            None = 0,
            MatchProgramPool = 1 << 0,
            MatchProgramTeam = 1 << 1,
            Position = 1 << 2,
            PoolInfo = 1 << 3,
            TeamInfo = 1 << 4,
            TeamList = 1 << 5,
            More = 1 << 6,
            General = 1 << 7,
            TopScorers = 1 << 8,
            Bookings = 1 << 9
        }

        /// <summary>
        /// The page assigns this; the "Del stilling" button invokes it, and when it is null a tap
        /// does nothing.
        /// </summary>
        public Action SharePositionAction;
        /// <summary>
        /// Starts equal to IsTeam, so team pages open showing team matches; on Android
        /// ToggleMatchProgramType flips it.
        /// </summary>
        private bool _showingTeamMatches;
        /// <summary>
        /// Set in the constructor from the model's TeamId; it chooses team or pool tabs, sponsor
        /// banners, calendar options and toggle behaviour.
        /// </summary>
        public bool IsTeam { get; set; }
        public PageNodeFlag ShowTabOnOpen { get; set; }
        /// <summary>
        /// Holds the identifier of the selected tab: both match program flags share "MatchProgram",
        /// the others use their enum member name via nameof, so it matches the identifiers given to
        /// tab items and the cases in UpdatePageHeaderButtons.
        /// </summary>
        string _selectedTabIdentifier = "MatchProgram";
        bool? _showTeamMatches;
        public bool? ShowTeamMatches 
        { 
            get
            {
                return _showTeamMatches;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _showTeamMatches, value);
            }
        }

        Model.RowPoolTeamModel _rowPoolTeam;
        /// <summary>
        /// PoolId from this model is used to load pool info and shared information, RowId goes into
        /// every sponsor banner, and TeamId decides whether this is a team page.
        /// </summary>
        public Model.RowPoolTeamModel RowPoolTeam
        {
            get
            {
                return _rowPoolTeam;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _rowPoolTeam, value);
            }
        }

        DAL.AppService.DTO.PoolInfoDTO _poolInfo;
        /// <summary>
        /// Assigned by GetPoolInfoImpl after a parsed service response; the display name,
        /// IsTALTENEX, header building and badge count read it directly, so they expect a
        /// successful load first.
        /// </summary>
        public DAL.AppService.DTO.PoolInfoDTO PoolInfo
        {
            get
            {
                return _poolInfo;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _poolInfo, value);
            }
        }

        public bool IsTALTENEX
        {
            get
            {
                return _poolInfo.IsTALTENEX;
            }
        }

        List<PageNodeFlag> _tabBarViewFlags;
        /// <summary>
        /// Tabs in display order as built by SetTabBarViewFlags; the index of a flag here is the
        /// tab index used by SetIndexPath, GetContentPageSponsorInfo and the badge updates.
        /// </summary>
        public List<PageNodeFlag> TabBarViewFlags
        {
            get
            {
                return _tabBarViewFlags;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _tabBarViewFlags, value);
            }
        }

        public int TabBarNumItems
        {
            get
            {
                return TabBarViewFlags.Count;
            }
        }

        bool? _triggerICal;
        public bool? TriggerICal
        {
            get
            {
                return _triggerICal;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _triggerICal, value);
            }
        }

        /// <summary>
        /// Joins row name and pool name, skipping parts with no visible characters. Example: "Serie
        /// 1" and "Pulje 3" give "Serie 1, Pulje 3, ", Trim removes the trailing space and TrimEnd
        /// the last comma, leaving "Serie 1, Pulje 3"; with neither part the result is "".
        /// </summary>
        public string RowPoolDisplayName
        {
            get
            {
                var displayName = "";
                if (PoolInfo.RowName.HasVisibleCharacters()) displayName += PoolInfo.RowName + ", ";
                if (PoolInfo.Name.HasVisibleCharacters()) displayName += PoolInfo.Name + ", ";
                return displayName.Trim().TrimEnd(',');
            }
        }

        List<DAL.AppService.DTO.PoolTopScorer> _topScorers;
        public List<DAL.AppService.DTO.PoolTopScorer> TopScorers
        {
            get
            {
                return _topScorers;
            }

            set
            {
                this.RaiseAndSetIfChanged(ref _topScorers, value);
            }
        }

        public bool ShowingTeamMatches
        {
            get => _showingTeamMatches;

            set => this.RaiseAndSetIfChanged(ref _showingTeamMatches, value);
        }

        /// <summary>
        /// Returns the group built by the latest UpdatePageHeaderButtons call; it is replaced on
        /// every rebuild and stays null until the header exists.
        /// </summary>
        public AlreTor.BLL.ControlConfiguration.IControlConfiguration ButtonGroup
        {
            get
            {
                return _buttonGroup;
            }
        }

        /// <summary>
        /// Builds a new list on each read: the pool program entry first, the team program entry
        /// only when IsTeam, the FAQ entry last, so team pages get three choices and pool pages
        /// two.
        /// </summary>
        private List<(string Title, IcalPickerOptions Payload)> IcalOptionsDisplayList
        {
            get
            {
                var options = new List<(string, IcalPickerOptions)>()
                {
                    ("Tilf\u00F8j puljens kampe til kalender", IcalPickerOptions.AddPoolProgram)
                };

                if (IsTeam) options.Add(("Tilf\u00F8j holdets kampe til kalender", IcalPickerOptions.AddTeamProgram));

                options.Add(("FAQ om ICal", IcalPickerOptions.IcalInfo));

                return options;
            }
        }

        /// <summary>
        /// Filled asynchronously by GetClubId on team pages; it stays 0 on pool pages and until the
        /// response arrives, so sponsor infos built before then carry ClubID 0.
        /// </summary>
        int _clubId;

        /// <summary>
        /// Created on the first iOS toggle from a team page and reused on later toggles.
        /// </summary>
        public PoolPageRequest TogglePageRequest { get; private set; }

        /// <summary>
        /// Payload of each calendar picker entry; ItemSelected switches on it.
        /// </summary>
        public enum IcalPickerOptions
        {
            AddPoolProgram,

            AddTeamProgram,

            IcalInfo
        }

        /// <summary>
        /// Only creates the GetPoolInfo command; no pool data is loaded and no header is built
        /// until that command runs.
        /// </summary>
        public PoolViewModel
        (
            Model.RowPoolTeamModel model, 
            PageNodeFlag targetPage = PageNodeFlag.None
        )
        {
            GetPoolInfo = ReactiveCommand.CreateFromTask(() => GetPoolInfoImpl());

            RowPoolTeam = model;

            // A TeamId above 0 makes this a team page; 0 or a negative id makes it a pool page.
            IsTeam = model.TeamId > 0;

            // Team pages start in team match mode, which makes the match program tab offer "Vis
            // puljekampe".
            ShowingTeamMatches = IsTeam;

            _targetPage = targetPage;

            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;


            // Maps the requested tab to its identifier; None and every flag without a tab of its
            // own fall back to "MatchProgram".
            _selectedTabIdentifier = _targetPage switch
            {
                PageNodeFlag.MatchProgramPool => "MatchProgram",
                PageNodeFlag.MatchProgramTeam => "MatchProgram",
                PageNodeFlag.Position => nameof(PageNodeFlag.Position),
                PageNodeFlag.PoolInfo => nameof(PageNodeFlag.PoolInfo),
                PageNodeFlag.TeamInfo => nameof(PageNodeFlag.TeamInfo),
                PageNodeFlag.TeamList => nameof(PageNodeFlag.TeamList),
                _ => "MatchProgram",
            };

            // GetClubId is async void, so the constructor returns before _clubId is known.
            if (IsTeam)
            {
                GetClubId();
            }
        }

        /// <summary>
        /// Tab requested at construction; None means the first tab. It picks the initial sponsor
        /// index and, with None, allows forcing TeamList selection.
        /// </summary>
        private PageNodeFlag _targetPage;

        /// <summary>
        /// Its result is PoolInfo after the attempt; when loading fails it is whatever PoolInfo
        /// held before, null on the first run.
        /// </summary>
        public ReactiveCommand<Unit, DAL.AppService.DTO.PoolInfoDTO> GetPoolInfo { get; private set; }
        /// <summary>
        /// Builds the three header tiles in order: pool header with buttons, tab bar, content
        /// header with sponsor. It returns at once when PageHeaderItems is already set, so it
        /// builds only once. If a step throws, the exception is written out and the partly filled
        /// list is still assigned.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null) return;

            var pageHeaderItems = new List<Model.TileModel>();

            try
            {
                // Null row or pool names become empty strings for title and summary.
                _pageHeaderConfiguration = new ControlConfiguration.PoolPageHeaderConfiguration
                {
                    Pool = this.PoolInfo,
                    Title = this.PoolInfo.RowName != null ? this.PoolInfo.RowName : "",
                    Summary = this.PoolInfo.Name != null ? this.PoolInfo.Name : ""
                };

                // Attaches the first button group to the new header configuration, provided its
                // child list exists; no CommitUpdates is sent on this first build.
                UpdatePageHeaderButtons();

                pageHeaderItems.Add(new Model.TileModel
                {
                    CellIdentifier = TileIdentifier.PoolPageHeader.ToString(),
                    Extras = _pageHeaderConfiguration
                });

                var tabBarConfiguration = new ControlConfiguration.TabBarConfiguration();
                var tabBarItemModels = new List<SSMenuControlItemModel>();
                // Incremented for every flag, including flags with no case below, so item indexes
                // stay aligned with positions in TabBarViewFlags.
                var tabIndex = 0;

                TabBarViewFlags.ForEach(flag =>
                {
                    switch (flag)
                    {
                        // Both match program flags give the same "MatchProgram" tab; team versus
                        // pool shows only in sponsors and header buttons.
                        case PageNodeFlag.MatchProgramPool:
                        case PageNodeFlag.MatchProgramTeam:
                            tabBarItemModels.Add(new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(new ImageReference("MO_Calendar_80"))
                                .SetTitle("Kampprogram")
                                .SetVerticalSpacing(5)
                                .SetIdentifier("MatchProgram")
                                .SetItemClicked(item => {

                                    // Recorded before UpdatePageHeaderButtons runs, because that
                                    // method switches on it to pick the buttons for the new tab.
                                    _selectedTabIdentifier = item.Identifier;

                                    tabBarConfiguration.ItemClicked(item);

                                    UpdatePageHeaderButtons();
                                }));
                            break;
                        case PageNodeFlag.Position:
                            tabBarItemModels.Add(new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(new ImageReference("MO_Position_80"))
                                .SetTitle("Stilling")
                                .SetVerticalSpacing(5)
                                .SetIdentifier(nameof(PageNodeFlag.Position))
                                .SetItemClicked(item => {

                                    _selectedTabIdentifier = item.Identifier;

                                    tabBarConfiguration.ItemClicked(item);

                                    UpdatePageHeaderButtons();
                                }));
                            break;
                        case PageNodeFlag.PoolInfo:
                            tabBarItemModels.Add(new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(new ImageReference("MO_Organization_80"))
                                .SetTitle("Pulje info")
                                .SetVerticalSpacing(5)
                                .SetIdentifier(nameof(PageNodeFlag.PoolInfo))
                                .SetItemClicked(item => {

                                    _selectedTabIdentifier = item.Identifier;

                                    tabBarConfiguration.ItemClicked(item);

                                    UpdatePageHeaderButtons();
                                }));
                            break;
                        case PageNodeFlag.TeamInfo:
                            tabBarItemModels.Add(new SSMenuControlItemModel()
                                                                    .SetIndexPath(tabIndex)
                                                                    .SetIcon(new ImageReference("Info_80"))
                                                                    .SetTitle("Hold info")
                                                                    .SetVerticalSpacing(5)
                                                                    .SetIdentifier(nameof(PageNodeFlag.TeamInfo))
                                                                    .SetItemClicked(item => {

                                                                        _selectedTabIdentifier = item.Identifier;

                                                                        tabBarConfiguration.ItemClicked(item);

                                                                        UpdatePageHeaderButtons();
                                                                    }));
                            break;
                        case PageNodeFlag.TeamList:
                            tabBarItemModels.Add(new SSMenuControlItemModel()
                                                                    .SetIndexPath(tabIndex)
                                                                    .SetIcon(new ImageReference("MO_Team_80"))
                                                                    .SetTitle("Holdoversigt")
                                                                    .SetVerticalSpacing(5)
                                                                    .SetIdentifier(nameof(PageNodeFlag.TeamList))
                                                                    .SetItemClicked(item => {

                                                                        _selectedTabIdentifier = item.Identifier;

                                                                        tabBarConfiguration.ItemClicked(item);

                                                                        UpdatePageHeaderButtons();

                                                                    }));
                            break;
                    }

                    tabIndex++;
                });

                // The array is assigned once the loop has created every tab item.
                tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();

                pageHeaderItems.Add(new Model.TileModel { CellIdentifier = TileIdentifier.TabBar.ToString(), Extras = tabBarConfiguration });

                // Sponsor index: None gives 0, otherwise the target's position in TabBarViewFlags.
                var pageHeaderItem = new Model.TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    Sponsor = GetContentPageSponsorInfo(_targetPage == PageNodeFlag.None ? 0 : TabBarViewFlags.IndexOf(_targetPage)),
                    CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo
                };

                // Replaces the sponsor chosen above with a match program banner: team pages get
                // TeamMatchProgram with the club id known at this moment (0 if GetClubId has not
                // finished), pool pages get PoolMatchProgram with club 0.
                if (IsTeam)
                {
                    pageHeaderItem.Sponsor = new Sponsor.SponsorInfo(SponsorBannerType.TeamMatchProgram)
                    {
                        RowID = RowPoolTeam.RowId,
                        ClubID = _clubId
                    };
                }
                else
                {
                    pageHeaderItem.Sponsor = new Sponsor.SponsorInfo(SponsorBannerType.PoolMatchProgram)
                    {
                        RowID = RowPoolTeam.RowId,
                        ClubID = 0
                    };
                }

                pageHeaderItems.Add(pageHeaderItem);
            }
            catch (Exception e)
            {
                // The exception is only logged; execution continues to assign whatever tiles were
                // added.
                e.WriteToConsole();
            }

            PageHeaderItems = pageHeaderItems;
        }

        ControlConfiguration.PoolPageHeaderConfiguration _pageHeaderConfiguration;

        ControlConfiguration.ButtonGroupConfiguration _buttonGroup;

        /// <summary>
        /// Rebuilds the header button group from the selected tab and match mode. The old group is
        /// found by the "buttons" identifier and removed before the new one is added, so at most
        /// one such child exists and SingleOrDefault finds it. CommitUpdates fires only when an
        /// older group was replaced.
        /// </summary>
        private void UpdatePageHeaderButtons()
        {
            if (_pageHeaderConfiguration == null) return;    

            if (_pageHeaderConfiguration.ChildControlConfigurations == null) return;

            var targetElement = _pageHeaderConfiguration.ChildControlConfigurations?.SingleOrDefault(x => x.Identifier == "buttons");

            _buttonGroup = (ControlConfiguration.ButtonGroupConfiguration)targetElement;

            var updated = false;

            if (_buttonGroup != null)
            {
                _pageHeaderConfiguration.ChildControlConfigurations.Remove(_buttonGroup);

                updated = true;
            }

            // With no target page and a first tab of TeamList (no match program and no positions),
            // selection is forced to the TeamList identifier on each call.
            if (_targetPage == PageNodeFlag.None && TabBarViewFlags.First() == PageNodeFlag.TeamList)
            {
                _selectedTabIdentifier = PageNodeFlag.TeamList.ToString();
            }
            
            var buttonGroupItems = new List<ControlConfiguration.ButtonConfiguration>();

            // Created on each call; it is added only on non-match-program tabs of pools that have
            // a position table.
            ControlConfiguration.ButtonConfiguration sharePositionButton = new ControlConfiguration.ButtonConfiguration()
                                .SetText("Del stilling")
                                .SetIdentifier("btn_1")
                                .SetIconBundleResource("Share_48")
                                .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                                .SetIconSize(ControlConfiguration.ButtonGroupConfiguration.PreferredIconSize)
                                .SetAction(() =>
                                {
                                    SharePositionAction?.Invoke();
                                });


            // The four info-style tabs get at most the share button; any other identifier, which
            // here means "MatchProgram", gets the team/pool toggle button.
            switch (_selectedTabIdentifier)
            {
                case nameof(PageNodeFlag.Position) or nameof(PageNodeFlag.PoolInfo) or nameof(PageNodeFlag.TeamInfo) or nameof(PageNodeFlag.TeamList):
                    {
                        if (this.PoolInfo.HasPosition)
                        {
                            if (!buttonGroupItems.Contains(sharePositionButton))
                            {
                                buttonGroupItems.Add(sharePositionButton);
                            }
                        }
                    }
                    break;
                default:
                    {
                        // The toggle label names the other view: while team matches show, it
                        // offers the pool's matches.
                        if (ShowingTeamMatches)
                        {
                            buttonGroupItems.Add(new ControlConfiguration.ButtonConfiguration()
                                    .SetText("Vis puljekampe")
                                    .SetIdentifier("btn_1")
                                    .SetIconBundleResource("MO_Calendar_80")
                                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                                    .SetIconSize(ControlConfiguration.ButtonGroupConfiguration.PreferredIconSize)
                                    .SetEnabled(_selectedTabIdentifier == "MatchProgram")
                                    .SetAction(() =>
                                    {
                                        ToggleMatchProgramType();
                                    }));
                        }
                        else
                        {
                            // A pool page offers the team's matches only when a team is known: its
                            // own TeamId or a request forwarded from a team page.
                            if (RowPoolTeam.TeamId != 0 || PageRequestOrigin is PoolPageRequest { IsForwardedFromTeam: true })
                            {
                                buttonGroupItems.Add(new ControlConfiguration.ButtonConfiguration()
                                    .SetText("Vis holdets kampe")
                                    .SetIdentifier("btn_1")
                                    .SetIconBundleResource("MO_Calendar_80")
                                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                                    .SetIconSize(ControlConfiguration.ButtonGroupConfiguration.PreferredIconSize)
                                    .SetEnabled(_selectedTabIdentifier == "MatchProgram")
                                    .SetAction(() =>
                                    {
                                        ToggleMatchProgramType();
                                    }));
                            }
                        }
                    }
                    break;
            }

            // The calendar button is always added last, so the group holds one or two buttons.
            buttonGroupItems.Add(new ControlConfiguration.ButtonConfiguration()
                    .SetText("Føj til kalender")
                    .SetIdentifier("btn_2")
                    .SetIconBundleResource("MO_Calendar_Add_80")
                    .SetTintColor(Styling.StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetIconSize(ControlConfiguration.ButtonGroupConfiguration.PreferredIconSize)
                    .SetAction(() =>
                    {
                        // The task from GetSharedInfo is not awaited; the tap returns immediately.
                        GetSharedInfo();
                    }));

            _buttonGroup = new ControlConfiguration.ButtonGroupConfiguration(
                            ControlConfiguration.ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                            Orientation.Horizontal,
                            ControlConfiguration.ButtonGroupConfiguration.Separator.All,
                            buttonGroupItems.ToArray());

            // This identifier is how the next rebuild finds and removes this group.
            _buttonGroup.Identifier = "buttons";

            _pageHeaderConfiguration.ChildControlConfigurations.Add(_buttonGroup);

            if (updated)
            {
                _pageHeaderConfiguration.CommitUpdates?.Invoke();
            }
        }

        /// <summary>
        /// On a parsed response the order matters: PoolInfo first, then tabs derived from it, then
        /// the header that reads both. A non-parsed response only sets UserContentError and keeps
        /// the previous PoolInfo; an exception is logged, clears IsBusy and sets the error.
        /// </summary>
        private async Task<DAL.AppService.DTO.PoolInfoDTO> GetPoolInfoImpl()
        {
            try
            {
                var ps = await DAL.AppService.API.ServiceAPI.Pool.GetPoolInfo(_rowPoolTeam.PoolId);

                if (ps.Parsed)
                {
                    PoolInfo = ps.SingleOrDefault;

                    SetTabBarViewFlags();

                    InitPageHeaderItems();
                }
                else
                {
                    UserContentError = Utils.ErrorHandlingUtils.ServiceError(ps);
                }
            }
            catch (Exception e)
            {
                e.WriteToConsole();

                IsBusy = false;

                UserContentError = Utils.ErrorHandlingUtils.ServiceError(e);
            }

            return PoolInfo;
        }

        /// <summary>
        /// The first call fetches shared information by pool id and team id strings (team id "0" on
        /// a pool page) behind a spinner, then opens the picker; later calls reuse the stored
        /// information and open the picker directly. Every path returns false.
        /// </summary>
        public async Task<bool> GetSharedInfo()
        {
            if (SharedInformation != null)
            {
                InitIcalPickerOptions();

                return false;
            }

            try
            {
                ShowHudSpinner();

                await Task.Delay(400);

                SharedInformation = await DAL.AppService.DTO.SharedInformation.Get(_rowPoolTeam.PoolId.ToString(), RowPoolTeam.TeamId.ToString());

                // The spinner is dismissed before either the picker or the error alert appears.
                DismissHud();

                if (SharedInformation != null)
                {
                    InitIcalPickerOptions();
                }
                else
                {
                    ShowAlertDialog("Der skete en fejl");
                }
            }
            catch (Exception e)
            {
                e.WriteToConsole();

                IsBusy = false;

                DismissHud();

                ShowAlertDialog("Der skete en fejl");
            }

            return false;
        }

        /// <summary>
        /// Maps the tab at pageIndex to a banner; PoolInfo, TeamList and any other tab give null.
        /// Example: team tabs [MatchProgramTeam, Position, PoolInfo, TeamInfo] with index 1 give a
        /// TeamPosition banner carrying _clubId, index 2 gives null.
        /// </summary>
        public override Sponsor.SponsorInfo GetContentPageSponsorInfo(int pageIndex)
        {
            Sponsor.SponsorInfo info = null;

            switch (TabBarViewFlags[pageIndex])
            {
                case PageNodeFlag.MatchProgramPool:
                    {
                        info = new Sponsor.SponsorInfo(SponsorBannerType.PoolMatchProgram)
                        {
                            RowID = RowPoolTeam.RowId,
                            ClubID = 0
                        };
                    }
                    break;
                case PageNodeFlag.MatchProgramTeam:
                    {
                        info = new Sponsor.SponsorInfo(SponsorBannerType.TeamMatchProgram)
                        {
                            RowID = RowPoolTeam.RowId,
                            ClubID = _clubId
                        };
                    }
                    break;
                case PageNodeFlag.Position:
                    {
                        // Chosen by IsTeam alone, so a pool page forwarded from a team still gets
                        // the pool position banner with club 0.
                        info = new Sponsor.SponsorInfo(!IsTeam ? SponsorBannerType.PoolPosition : SponsorBannerType.TeamPosition)
                        {
                            RowID = RowPoolTeam.RowId,
                            ClubID = !IsTeam ? 0 : _clubId
                        };
                    }
                    break;
                case PageNodeFlag.TeamInfo:
                    {
                        info = new Sponsor.SponsorInfo(SponsorBannerType.TeamInfo)
                        {
                            RowID = RowPoolTeam.RowId,
                            ClubID = _clubId
                        };
                    }
                    break;
            }

            return info;
        }

        /// <summary>
        /// Sends the "_remove_" badge value to the PoolInfo tab's index.
        /// </summary>
        public void RemoveTabBarPoolInfoBadge()
        {
            UpdateTabBarBadgeValue(_tabBarViewFlags.IndexOf(PageNodeFlag.PoolInfo), "_remove_");
        }

        /// <summary>
        /// Shows badge "1" on the PoolInfo tab when the pool has a non-blank comment and the local
        /// SQLite store returns no record, or one with poolInfoId 0, for this pool id and comment.
        /// Without tabs or without a PoolInfo tab it does nothing.
        /// </summary>
        public void UpdateTabBarPoolInfoBadgeCount()
        {
            if (TabBarViewFlags.NullOrEmpty() || !_tabBarViewFlags.Contains(PageNodeFlag.PoolInfo)) return;

            if (!PoolInfo.Comment.IsNullEmptyOrWhiteSpace())
            {
                var pio = DAL.SQLite.Entities.SeenPoolInfo.CheckIfStored(PoolInfo.Id.ToInt(), PoolInfo.Comment);

                if (pio == null || pio.poolInfoId == 0)
                {
                    UpdateTabBarBadgeValue(_tabBarViewFlags.IndexOf(PageNodeFlag.PoolInfo), "1");
                }
            }
        }

        /// <summary>
        /// Order: match program if ShowProgram, TeamList when there is no position table, Position
        /// when there is, PoolInfo always, TeamInfo for team or team-forwarded pages, TeamList last
        /// when ShowTeams and positions exist. Example: a pool page with program and positions but
        /// no ShowTeams gives [MatchProgramPool, Position, PoolInfo]. A null PoolInfo gives an
        /// empty list.
        /// </summary>
        private void SetTabBarViewFlags()
        {
            var flags = new List<PageNodeFlag>();

            if (PoolInfo != null)
            {
                if (PoolInfo.ShowProgram)
                {
                    flags.Add(IsTeam ? PageNodeFlag.MatchProgramTeam : PageNodeFlag.MatchProgramPool);
                }

                // TeamList appears at most once: here when there are no positions, otherwise only
                // at the end.
                if (!PoolInfo.HasPosition)
                {
                    flags.Add(PageNodeFlag.TeamList);
                }

                if (PoolInfo.HasPosition)
                {
                    flags.Add(PageNodeFlag.Position);
                }

                flags.Add(PageNodeFlag.PoolInfo);

                if (IsTeam || PageRequestOrigin is PoolPageRequest { IsForwardedFromTeam: true })
                {
                    flags.Add(PageNodeFlag.TeamInfo);
                }

                if (PoolInfo.ShowTeams && PoolInfo.HasPosition)
                {
                    flags.Add(PageNodeFlag.TeamList);
                }
            }

            TabBarViewFlags = flags;
        }

        /// <summary>
        /// Each picker item carries its (title, option) tuple as payload. Selecting a program entry
        /// requests the calendar URL when it has visible characters, otherwise shows an alert; the
        /// FAQ entry opens the FAQ URL for the current platform. Being async void, callers cannot
        /// await it.
        /// </summary>
        public async void InitIcalPickerOptions()
        {
            var items = new List<Model.PickerSheetListItemModel>();

            var options = IcalOptionsDisplayList;

            if (SharedInformation == null)
            {
                await DAL.AppService.DTO.SharedInformation.Get();
            }

            options.ForEach(x => items.Add(new Model.PickerSheetListItemModel
            {
                Title = x.Title,
                Payload = x,
                ItemSelected = a => {

                    // A named tuple is a ValueTuple<string, IcalPickerOptions> at runtime, so this
                    // unboxing cast succeeds and Item2 is the selected option.
                    switch (((ValueTuple<string, IcalPickerOptions>)((Model.PickerSheetListItemModel)a).Payload).Item2)
                    {
                        default:
                            return;
                        case IcalPickerOptions.AddPoolProgram:
                            {
                                if (SharedInformation.PoolCalendarURL.HasVisibleCharacters()) RequestIcal(SharedInformation.PoolCalendarURL, ICalContentType.MatchProgram);
                                else ShowAlertDialog("Der kan ikke abonneres på dette kampprogram");
                            }
                            break;
                        case IcalPickerOptions.AddTeamProgram:
                            {
                                if (SharedInformation.TeamCalendarURL.HasVisibleCharacters()) RequestIcal(SharedInformation.TeamCalendarURL, ICalContentType.MatchProgram);
                                else ShowAlertDialog("Der kan ikke abonneres på dette kampprogram");
                            }
                            break;
                        case IcalPickerOptions.IcalInfo:
                            {
                                RequestBrowser(Global.AppPlatform == Platform.iOS ? SharedInformation.iOSiCalFAQUrl : SharedInformation.AndroidiCalFAQUrl);
                            }
                            break;
                    }
                }

            }));

            RequestPickerSheet("Tilføj til kalender", items.ToArray(), -1);
        }

        /// <summary>
        /// Stores the team's club id once the team info call returns a non-null result; callers do
        /// not wait for it.
        /// </summary>
        private async void GetClubId()
        {
            var ps = await DAL.AppService.API.ServiceAPI.Team.GetTeamInfo(RowPoolTeam.TeamId, RowPoolTeam.PoolId);

            if (ps != null)
            {
                _clubId = ps.ClubID;
            }
        }

        /// <summary>
        /// Team id for the TeamInfo tab: the page's own TeamId on team pages, the forwarded id on
        /// pool pages opened from a team, otherwise 0.
        /// </summary>
        public int GetTeamInfoTeamId()
        {
            if (IsTeam) return RowPoolTeam.TeamId;
            if (PageRequestOrigin is PoolPageRequest { IsForwardedFromTeam: true } poolRequest) return poolRequest.ForwardedTeamId;
            return 0;
        }


        /// <summary>
        /// On iOS, a team page pushes a pool page marked as forwarded from this team, and a pool
        /// page marks its request as returning from pool and closes. On Android the same page flips
        /// ShowingTeamMatches, sends a bus message naming the program to show, and rebuilds the
        /// buttons so the label follows.
        /// </summary>
        private void ToggleMatchProgramType()
        {
            switch (Global.AppPlatform)
            {
                case Platform.iOS:
                    {
                        if (IsTeam)
                        {
                            if (TogglePageRequest == null)
                            {
                                // TeamId is not copied, so the pushed page's view model gets the
                                // pool form of tabs and sponsors, while ForwardedTeamId keeps the
                                // link to the team.
                                Model.RowPoolTeamModel rptm = new Model.RowPoolTeamModel()
                                {
                                    Row = RowPoolTeam.Row,
                                    RowId = RowPoolTeam.RowId,
                                    Pool = RowPoolTeam.Pool,
                                    PoolId = RowPoolTeam.PoolId
                                };

                                TogglePageRequest = new PoolPageRequest(rptm, PageNodeFlag.MatchProgramPool, PagePresentationMode.Push)
                                {
                                    IsForwardedFromTeam = true,
                                    ForwardedTeamId = RowPoolTeam.TeamId,
                                    AnimatedPageTransition = false
                                };
                            }

                            RequestPage(TogglePageRequest);
                        }
                        else
                        {
                            if (PageRequestOrigin is PoolPageRequest poolPageRequest)
                            {
                                // The flag is set on the request that opened this page, before the
                                // view closes.
                                poolPageRequest.IsBackwardedFromPool = true;
                            }

                            RequestCloseView();
                        }
                    }
                    break;
                case Platform.Android:
                    {
                        ShowingTeamMatches = !ShowingTeamMatches;

                        if (ShowingTeamMatches)
                        {
                            RxMessageBus.SendMessage(true, "ShowTeamMatchProgram");
                        }
                        else
                        {
                            RxMessageBus.SendMessage(true, "ShowPoolMatchProgram");
                        }

                        UpdatePageHeaderButtons();
                    }
                    break;
            }
        }

        /// <summary>
        /// Request to open "PoolPage" with its row/pool/team model and target tab; the forwarding
        /// properties connect a pool page opened from a team page back to that team.
        /// </summary>
        public class PoolPageRequest : PageRequest
        {
            public Model.RowPoolTeamModel RowPoolTeam { get; private set; }
            public PageNodeFlag TargetPage { get; set; }
            /// <summary>
            /// Read by SetTabBarViewFlags, UpdatePageHeaderButtons and GetTeamInfoTeamId so a
            /// forwarded pool page still has a TeamInfo tab and a button for the team's matches.
            /// </summary>
            public bool IsForwardedFromTeam { get; set; }
            public int ForwardedTeamId { get; set; }
            public int ForwardedMatchId { get; set; }
            public float ForwardedScrollOffset { get; set; }
            /// <summary>
            /// Set by ToggleMatchProgramType on iOS just before a forwarded pool page closes.
            /// </summary>
            public bool IsBackwardedFromPool { get; set; }

            public PoolPageRequest
            (
                Model.RowPoolTeamModel rowPoolTeam,
                PageNodeFlag targetPage = PageNodeFlag.None,
                PagePresentationMode presentationMode = PagePresentationMode.Push
            ) : base("PoolPage", presentationMode)
            {
                RowPoolTeam = rowPoolTeam;
                TargetPage = targetPage;
            }
        }
    }
}
