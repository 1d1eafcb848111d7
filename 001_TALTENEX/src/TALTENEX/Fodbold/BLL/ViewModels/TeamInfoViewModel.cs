/*
 * Drives a three-segment team screen (general info, player statistics, contacts), loading each
 * segment on demand from ServiceAPI.Team through ReactiveCommands and turning the results into
 * list-item models published through SectionedListItems. The private list fields double as caches.
 * HandleSegment reuses a segment's list when it is non-null and otherwise runs that segment's
 * command. For statistics, PlayerStatistics must be set before SelectedPlayerStatComboItem. The
 * setter of SelectedPlayerStatComboItem calls UpdateStatsCount, which rewrites StatsCount on every
 * DTO and calls ShowSearchResult to rebuild the sorted, zero-filtered player rows. Each loader
 * catches its own exceptions and only resets IsBusy, so a failed fetch leaves the previous data in
 * place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Sponsor;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Media;
using AlreTor.BLL;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Utils;
using static TALTENEX.Fodbold.BLL.ViewModels.TeamStatisticsTeamProfilesViewModel;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TeamInfoViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Initial value of BasicViewFooterTapLink; OpenInfoBoxLink opens the same address directly
        /// rather than reading this field.
        /// </summary>
        string _basicViewFooterTapLink = "https://clubservice.example/app/livescore/report-match/";

        /// <summary>
        /// Read from the signed-in account at construction and not used again in this class.
        /// </summary>
        int _userId;
        /// <summary>
        /// Not readonly: the write-only TeamId property can replace it, and later fetches read it.
        /// </summary>
        int _teamId;
        /// <summary>
        /// Pool identifier passed unchanged with every team request together with the team id.
        /// </summary>
        readonly int _poolId;

        TeamInfoDTO _generalInfo;
        /// <summary>
        /// Cached general-segment rows; a non-null value tells HandleSegment that general info was
        /// already built.
        /// </summary>
        List<ListItemModel> _generalStatistics;
        List<PlayerStatisticsDTO> _playerStatistics;
        /// <summary>
        /// Cached contacts rows, assigned only when a fetch returns no contacts; a non-empty result
        /// leaves it as before, so HandleSegment fetches again in that case.
        /// </summary>
        List<ListItemModel> _contacts;
        /// <summary>
        /// Cached statistics rows (flattened, without the trailing dummy section); a non-null value
        /// stops HandleSegment from refetching.
        /// </summary>
        List<ListItemModel> _playerStatisticsListItems;

        Tuple<PlayerStat, string> _selectedPlayerStatComboItem;

        string[] _basicViewFooter;
        string[] _detailedViewFooter;
        string _detailedViewFooterTapLink;
        #endregion


        #region Properties

        /// <summary>
        /// Segment index chosen by GetInitialData: 1 is statistics, 2 is contacts, and any other
        /// value falls back to general info.
        /// </summary>
        public int InitialSegment { get; set; }

        public SegmentedControlConfiguration SegmentedControlConfiguration { get; private set; }

        /// <summary>
        /// Write-only; setting it only changes the id used by the next command run and does not
        /// reload anything.
        /// </summary>
        public int TeamId
        {
            set => _teamId = value;
        }

        public string NoStatsMessage { get; set; }
        public string NoStatsLinkUrl { get; set; }

        public TeamInfoDTO GeneralInfo
        {
            get => _generalInfo;
            set => this.RaiseAndSetIfChanged(ref _generalInfo, value);
        }

        public List<PlayerStatisticsDTO> PlayerStatistics
        {
            get => playerStatistics;
            set => this.RaiseAndSetIfChanged(ref playerStatistics, value);
        }
        List<PlayerStatisticsDTO> playerStatistics;

        public List<ListItemModel> PlayerStatisticsListItems
        {
            get => _playerStatisticsListItems;
            set => this.RaiseAndSetIfChanged(ref _playerStatisticsListItems, value);
        }

        public List<ListItemModel> Contacts
        {
            get => _contacts;
            set => this.RaiseAndSetIfChanged(ref _contacts, value);
        }

        public List<TeamContactDTO> TeamContacts
        {
            get => teamContacts;
            set => this.RaiseAndSetIfChanged(ref teamContacts, value);
        }
        List<TeamContactDTO> teamContacts;

        /// <summary>
        /// Tuple of the chosen statistic and its display label, taken from PlayerStatComboItems or
        /// from a picker payload.
        /// </summary>
        public (TeamStatisticsTeamProfilesViewModel.PlayerStat, string)
            SelectedPlayerStatComboItem
        {
            get => selectedPlayerStatComboItem;
            set
            {
                // RaiseAndSetIfChanged skips notification when the value is equal, but the recount
                // below runs on every assignment, so re-selecting the same stat still rebuilds the
                // list.
                this.RaiseAndSetIfChanged(ref selectedPlayerStatComboItem, value);
                UpdateStatsCount(value);
            }
        }
        (PlayerStat, string) selectedPlayerStatComboItem;

        /// <summary>
        /// Picker entries in display order; index 0 (matches) is the default applied after a
        /// successful statistics fetch, and each label also appears as the sorting header text.
        /// </summary>
        public (PlayerStat, string)[] PlayerStatComboItems = new []
        {
            (PlayerStat.Matches, "Kampe"),
            (PlayerStat.Goals, "Topscorer"),
            (PlayerStat.Assists, "Assists"),
            (PlayerStat.MOM, "Kampens spiller"),
            (PlayerStat.YellowCards, "Advarsler"),
            (PlayerStat.RedCards, "Udvisninger")
        };

        /// <summary>
        /// Nullable so that "not yet determined" can be told apart from true and false.
        /// </summary>
        public bool? NoStats
        {
            get => noStats;
            set => this.RaiseAndSetIfChanged(ref noStats, value);
        }
        bool? noStats;

        public string NoStatsDescription => "Der er ingen statistik at vise.";

        public string[] BasicViewFooter
        {
            get => _basicViewFooter;
            set => this.RaiseAndSetIfChanged(ref _basicViewFooter, value);
        }

        public string[] DetailedViewFooter
        {
            get => _detailedViewFooter;
            set => this.RaiseAndSetIfChanged(ref _detailedViewFooter, value);
        }

        public string BasicViewFooterTapLink
        {
            get => _basicViewFooterTapLink;
            set => this.RaiseAndSetIfChanged(ref _basicViewFooterTapLink, value);
        }

        public string DetailedViewFooterTapLink
        {
            get => _detailedViewFooterTapLink;
            set => this.RaiseAndSetIfChanged(ref _detailedViewFooterTapLink, value);
        }

        /// <summary>
        /// Copies PlayerStatistics before sorting so the backing list keeps its order.
        /// OrderByDescending is stable, so players with equal counts keep their fetched order.
        /// Reading the getter also shows or hides the inline no-stats view.
        /// </summary>
        public List<PlayerStatisticsDTO> SelectedPlayerStatsSorted
        {
            get
            {
                var sortedStats = new List<PlayerStatisticsDTO>(PlayerStatistics);
                switch (SelectedPlayerStatComboItem.Item1)
                {
                    case PlayerStat.Assists:
                        sortedStats = sortedStats.OrderByDescending(x => x.Assists).ToList();
                        break;
                    case PlayerStat.Matches:
                        sortedStats = sortedStats.OrderByDescending(x => x.Matches).ToList();
                        break;
                    case PlayerStat.RedCards:
                        sortedStats = sortedStats.OrderByDescending(x => x.RedCards).ToList();
                        break;
                    case PlayerStat.YellowCards:
                        sortedStats = sortedStats.OrderByDescending(x => x.YellowCards).ToList();
                        break;
                    case PlayerStat.MOM:
                        sortedStats = sortedStats.OrderByDescending(x => x.MOMs).ToList();
                        break;
                    // Goals is the fallback for any stat value without its own case.
                    default:
                        sortedStats = sortedStats.OrderByDescending(x => x.Goals).ToList();
                        break;
                }

                // The copy is never null here, so this effectively tests for an empty list.
                if (sortedStats.NullOrEmpty())
                    RxInteraction.Command.ShowInlineView(NoStatsMessage);
                else
                    RxInteraction.Command.HideInlineView();

                return sortedStats;
            }
        }

        /// <summary>
        /// Same ordering as SelectedPlayerStatsSorted, but players whose selected count is zero are
        /// dropped. For example, goals 3, 0 and 5 give rows 5 then 3. ShowSearchResult builds the
        /// visible player rows from this.
        /// </summary>
        public List<PlayerStatisticsDTO> SelectedPlayerStatsSortedCondensed
        {
            get
            {
                var sortedStats = new List<PlayerStatisticsDTO>(PlayerStatistics);
                switch (SelectedPlayerStatComboItem.Item1)
                {
                    case PlayerStat.Assists:
                        sortedStats = sortedStats
                            .Where(x => x.Assists > 0).OrderByDescending(x => x.Assists).ToList();
                        break;
                    case PlayerStat.Matches:
                        sortedStats = sortedStats
                            .Where(x => x.Matches > 0).OrderByDescending(x => x.Matches).ToList();
                        break;
                    case PlayerStat.RedCards:
                        sortedStats = sortedStats
                            .Where(x => x.RedCards > 0).OrderByDescending(x => x.RedCards).ToList();
                        break;
                    case PlayerStat.YellowCards:
                        sortedStats = sortedStats
                            .Where(x => x.YellowCards > 0).OrderByDescending(x => x.YellowCards).ToList();
                        break;
                    case PlayerStat.MOM:
                        sortedStats = sortedStats
                            .Where(x => x.MOMs > 0).OrderByDescending(x => x.MOMs).ToList();
                        break;
                    default:
                        sortedStats = sortedStats
                            .Where(x => x.Goals > 0).OrderByDescending(x => x.Goals).ToList();
                        break;
                }

                // When rows exist, a null message is passed to ShowInlineView, not HideInlineView
                // as in the uncondensed getter.
                if (sortedStats.NullOrEmpty())
                    RxInteraction.Command.ShowInlineView(NoStatsMessage);
                else
                    RxInteraction.Command.ShowInlineView((string)null);

                return sortedStats;
            }
        }

        public ReactiveCommand<Unit, TeamInfoDTO> GetGeneralInfo { get; private set; }

        public ReactiveCommand<Unit, List<PlayerStatisticsDTO>> GetPlayerStatistics { get; private set; }

        public ReactiveCommand<Unit, List<ListItemModel>> GetContacts { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Commands are created before the instance registers itself with ViewModelProvider under
        /// RuntimeID; tiles built later carry that id as UnderlyingViewModelProviderId so views can
        /// resolve this instance.
        /// </summary>
        public TeamInfoViewModel(int teamId, int poolId, PageMode mode)
        {
            PageMode = mode;

            _userId = UserAccount.GetUserId();
            _teamId = teamId;
            _poolId = poolId;

            ViewTitle = "Hold info";

            NoStatsMessage = "Ingen statistik tilgængelig";

            // Each command wraps its Impl method; the Impl methods swallow their own errors, so
            // the commands complete with whatever value is current.
            GetGeneralInfo = ReactiveCommand.CreateFromTask(async (_) => await GetGeneralInfoImpl());
            GetPlayerStatistics = ReactiveCommand.CreateFromTask(async (_) => await GetPlayerStatisticsImpl());
            GetContacts = ReactiveCommand.CreateFromTask(async (_) => await GetContactsImpl());

            ViewModelProvider.Instance.Set(RuntimeID, this);

            // Must run in the constructor because SegmentedControlConfiguration has only a private
            // setter and views read it once the model exists.
            ConfigureSegmentedControl();

            AnalyticsTrackingSegment = TrackingAppSegment.TU;
            // Pool and team ids are attached as analytics parameters for the TU tracking segment.
            AddAnalyticsTrackingParameter("PoolId", poolId);
            AddAnalyticsTrackingParameter("TeamId", teamId);
        }

        #endregion


        #region Public

        public override void OnAssociatedViewStart()
        {
            // Trigger the init only when needed...
            if (PageMode == PageMode.FlexibleController)
                InitPageHeaderItems();
        }

        /// <summary>
        /// Built once: GeneralInfo may still be null on the first call, in which case the sponsor
        /// banner gets null row and club ids and keeps them, because the guard blocks any rebuild.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            // Avoid InitPageHeaderItems to be triggered multiple times...
            if (PageHeaderItems != null) return;

            // The bare braces only scope each tile's local setup; items go in header first, then
            // sponsor.
            var items = new List<TileModel>();
            {
                // Page Header Control
                var headerConfig = new PageHeaderConfiguration()
                {
                    Title = TXT.Get("teaminfo"),
                };

                items.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = headerConfig
                });
            }

            {
                // Sponsor control
                items.Add(new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    Sponsor = new SponsorInfo(SponsorBannerType.TeamInfo)
                    {
                        RowID = GeneralInfo?.RowID,
                        ClubID = GeneralInfo?.ClubID
                    }
                });
            }

            PageHeaderItems = items;
        }

        /// <summary>
        /// Execute returns a cold observable in ReactiveUI, so the Subscribe call is what actually
        /// starts the fetch; the result is ignored because the Impl methods publish through
        /// properties.
        /// </summary>
        public void GetInitialData()
        {
            switch (InitialSegment)
            {
                default: // General info
                    GetGeneralInfo.Execute().Subscribe();
                    break;
                case 1: // Player statistics
                    GetPlayerStatistics.Execute().Subscribe();
                    break;
                case 2: // Contacts
                    GetContacts.Execute().Subscribe();
                    break;
            }
        }

        /// <summary>
        /// Rebuilds the picker each time from PlayerStatComboItems; choosing an entry assigns its
        /// payload tuple to SelectedPlayerStatComboItem, which recounts and redraws the statistics
        /// list.
        /// </summary>
        public void PickSearchFilter()
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();

            var pickerItems = PlayerStatComboItems;
            pickerItems.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Item2,
                    Payload = x, ItemSelected = o =>
                    {
                        var selection = (PickerSheetListItemModel)o;
                        SelectedPlayerStatComboItem = ((PlayerStat, string))selection.Payload;
                    }
                });
            });

            // Matches on the stat only, not the label; FindIndex gives -1 when the current
            // selection matches no entry.
            var selectedIndex = Array.FindIndex<(PlayerStat, string)>(pickerItems, x =>
                x.Item1 == SelectedPlayerStatComboItem.Item1);
            RequestPickerSheet(TXT.Get("pick", "type"), items.ToArray(),
                selectedIndex);
        }

        public void OpenInfoBoxLink()
        {
            RequestBrowser("https://clubservice.example/app/livescore/report-match/");
        }

        #endregion Public

        #region Private

        /// <summary>
        /// Items are added in the order general, statistics, contacts, the same order as
        /// GetInitialData's index cases. Each item stores its flag in Data, and the did-show
        /// callback casts Data back to route to HandleSegment, so the callback needs no captured
        /// flag.
        /// </summary>
        void ConfigureSegmentedControl()
        {
            var flags = new List<SegmentFlag>
            {
                SegmentFlag.General,
                SegmentFlag.Statistics,
                SegmentFlag.Contacts
            };

            var itemModels = new List<SSMenuControlItemModel>();

            flags.ForEach(flag =>
            {
                switch (flag)
                {
                    case SegmentFlag.General:
                    {
                        var model = new SSMenuControlItemModel()
                            .SetTitle(TXT.Get("general"))
                            .SetItemDidShow((itemModel, b) =>
                            this.HandleSegment((SegmentFlag)itemModel.Data));
                        model.Data = flag;
                        itemModels.Add(model);
                        break;
                    }
                    case SegmentFlag.Statistics:
                    {
                        var model = new SSMenuControlItemModel()
                            .SetTitle(TXT.Get("statistics"))
                            .SetItemDidShow((itemModel, b) =>
                                this.HandleSegment((SegmentFlag)itemModel.Data));
                        model.Data = flag;
                        itemModels.Add(model);
                        break;
                    }
                    case SegmentFlag.Contacts:
                    {
                        var model = new SSMenuControlItemModel()
                            .SetTitle(TXT.Get("contacts"))
                            .SetItemDidShow((itemModel, b) =>
                                this.HandleSegment((SegmentFlag)itemModel.Data));
                        model.Data = flag;
                        itemModels.Add(model);
                        break;
                    }
                }
            });

            SegmentedControlConfiguration = new SegmentedControlConfiguration(
                SegmentedControlStyle.Black,
                itemModels.ToArray());
        }

        /// <summary>
        /// Segment switching: a cached list is republished as a single section; otherwise the
        /// matching command fetches and publishes. Unlike the fetch paths, the cached paths do not
        /// add the trailing dummy section. None or combined flag values match no case and do
        /// nothing.
        /// </summary>
        void HandleSegment(SegmentFlag segment)
        {
            switch (segment)
            {
                case SegmentFlag.General: // General Info
                    if (_generalStatistics == null)
                        GetGeneralInfo.Execute().Subscribe();
                    else
                        SectionedListItems = new List<List<ListItemModel>>{_generalStatistics};
                    break;
                case SegmentFlag.Statistics: // Player statistics
                    if (_playerStatisticsListItems == null)
                        GetPlayerStatistics.Execute().Subscribe();
                    else
                        SectionedListItems = new List<List<ListItemModel>>{_playerStatisticsListItems};
                    break;
                case SegmentFlag.Contacts: // Contacts
                    if (_contacts == null)
                        GetContacts.Execute().Subscribe();
                    else
                        SectionedListItems = new List<List<ListItemModel>>{_contacts};
                    break;
            }
        }

        /// <summary>
        /// Builds the general section in this order: statistics cloud, form (only if Form has
        /// entries), clothes (only if AnyClothes), stadium (only with a positive StadiumID and a
        /// visible address), then the tournament table. The result is cached in _generalStatistics
        /// before being published.
        /// </summary>
        async Task<TeamInfoDTO> GetGeneralInfoImpl()
        {
            try
            {
                IsBusy = true;
                // IsBusy is cleared on both the success and the catch path, so a failed call does
                // not leave the spinner on.
                var info = await ServiceAPI.Team.GetTeamInfo(_teamId, _poolId);
                IsBusy = false;

                GeneralInfo = info;

                var identifier = TileIdentifier.None;
                // Reads through the GeneralInfo property just set, not through the local result.
                var statistics = GeneralInfo.TeamStatistics;
                // Replaced on every run, so earlier rows are not kept across fetches.
                _generalStatistics = new List<ListItemModel>();

                if (statistics != null)
                {
                    // The identifier variable is reused for each tile and set just before that
                    // tile's configuration is built.
                    identifier = TileIdentifier.TeamInfoStatisticsCloud;
                    _generalStatistics.Add(new ListItemModel
                    {
                        TileConfiguration = new ListItemTileConfiguration(identifier)
                        {
                            ShowVisualClickEffect = false,
                            UnderlyingViewModelProviderId = RuntimeID
                        },
                        CellIdentifier = identifier.ToString(),
                        Payload = statistics
                    });

                    if (statistics.Form.NotNullAndAny())
                    {
                        identifier = TileIdentifier.TeamInfoStatisticsForm;
                        _generalStatistics.Add(new ListItemModel()
                        {
                            TileConfiguration = new ListItemTileConfiguration(identifier)
                            {
                                ShowVisualClickEffect = false,
                                UnderlyingViewModelProviderId = RuntimeID
                            },
                            CellIdentifier = TileIdentifier.TeamInfoStatisticsForm.ToString(),
                            Payload = statistics
                        });
                    }
                }

                var clothes = GeneralInfo.TeamClothes;
                if (clothes.AnyClothes())
                {
                    identifier = TileIdentifier.TeamInfoStatisticsClothes;
                    _generalStatistics.Add(new ListItemModel()
                    {
                        TileConfiguration = new ListItemTileConfiguration(identifier)
                        {
                            ShowVisualClickEffect = false,
                            UnderlyingViewModelProviderId = RuntimeID
                        },
                        CellIdentifier = identifier.ToString(),
                        Payload = clothes
                    });
                }

                if (GeneralInfo.StadiumID > 0 && GeneralInfo.StadiumAddress.HasVisibleCharacters())
                {
                    var stadium = GeneralInfo.GetStadium();

                    // The three callbacks route map, dialer and match-program requests from the
                    // stadium tile back to this view model's request methods.
                    var stadiumConfig = LocationListItemTileConfiguration.CreateStadium(stadium,
                     (location) =>
                         RequestMap(location),
                     (sender) =>
                         RequestPhoneDialer(sender),
                     (sender) =>
                         RequestMatchProgram(sender));
                    stadiumConfig.CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
                    stadiumConfig.AddExtraTopAndBottomPadding = true;
                    var stadiumListItem = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.LocationListItem.ToString(),
                        TileConfiguration = stadiumConfig
                    };
                    stadiumListItem.Title = TXT.Get("venue");

                    var textRows = new List<TextRow>();
                    textRows.Add(new TextRow(stadium.Name));
                    // The local city is appended only when visible: Address "A" with LocalCity "B"
                    // gives "A, B"; with no LocalCity it gives just "A".
                    if (stadium.Address.HasVisibleCharacters())
                        textRows.Add(new TextRow(
                            stadium.LocalCity.HasVisibleCharacters() ?
                            stadium.Address + ", " + stadium.LocalCity :
                            stadium.Address));
                    // The zip/city row appears only when both parts are visible, joined by one
                    // space, for example "1000 City".
                    if (stadium.Zip.HasVisibleCharacters() &&
                        stadium.City.HasVisibleCharacters())
                        textRows.Add(new TextRow(stadium.Zip + " " + stadium.City));
                    stadiumListItem.TextDetails = textRows.ToArray();

                    _generalStatistics.Add(stadiumListItem);
                }

                var listItem = new ListItemModel();
                listItem.Title = TXT.Get("tournament");
                listItem.CellIdentifier = TileIdentifier.TwoColumnTableListItem.ToString();
                // Two equal-width columns; each right cell shows the localized "yes" followed by
                // the text when the value has visible characters, otherwise the localized "no".
                listItem.TileConfiguration = new TwoColumnTextListItemTileConfiguration
                {
                    ColumnWeights = (0.5f, 0.5f),
                    LeftTextRows = new TextRow[]
                    {
                        new TextRow(TXT.Get("dispensation")),
                        new TextRow("Turneringsforbehold")
                    },
                    RightTextRows = new TextRow[]
                    {
                        new TextRow(GeneralInfo.TeamDispensation.HasVisibleCharacters() ?
                                TXT.Yes + ", " + GeneralInfo.TeamDispensation : TXT.No),
                        new TextRow(GeneralInfo.TeamPromotionBan.HasVisibleCharacters() ?
                                TXT.Yes + ", " + GeneralInfo.TeamPromotionBan : TXT.No),
                    },
                    ShowVisualClickEffect = false
                };
                _generalStatistics.Add(listItem);

                var models = new List<List<ListItemModel>>();
                models.Add(_generalStatistics);
                // A dummy list is appended as a second section after the content section.
                models.Add(ListItemModelFactory.Dummy.List());
                SectionedListItems = models;
            }
            catch
            {
                IsBusy = false;
            }
            // After a failure this returns the previous GeneralInfo, or null if nothing has loaded
            // yet.
            return GeneralInfo;
        }

        /// <summary>
        /// A non-empty result drives the normal sorted view. An empty or null result publishes an
        /// info box plus a no-data row and sets UserContentError. That empty-state list is cached
        /// in _playerStatisticsListItems, so HandleSegment will not refetch.
        /// </summary>
        async Task<List<PlayerStatisticsDTO>> GetPlayerStatisticsImpl()
        {
            try
            {
                IsBusy = true;
                var statistics = await ServiceAPI.Team
                    .GetPlayerStatistics(_teamId, _poolId);
                IsBusy = false;
                if (statistics.NotNullAndAny())
                {
                    // Must precede the selection below: the selection setter runs UpdateStatsCount
                    // and the sorted getters, which read PlayerStatistics.
                    PlayerStatistics = statistics;
                    // Resets to the first picker entry (matches); this setter already calls
                    // ShowSearchResult once through UpdateStatsCount, and the next line calls it
                    // again.
                    SelectedPlayerStatComboItem = PlayerStatComboItems[0];
                    ShowSearchResult();
                }
                else
                {
                    var infoBox = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = TXT.Get("poolinfo_playerstatistics_static_footer"),
                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    };

                    _playerStatisticsListItems = new List<ListItemModel>();
                    _playerStatisticsListItems.Add(infoBox);
                    // The localized template is filled with the lowercased localized word for
                    // statistics; the same text goes into UserContentError below.
                    _playerStatisticsListItems.Add(ListItemModelFactory.NoDataDescription.Item(string.Format(TXT.Get("no_@_available"), TXT.Get("statistics").ToLower())));
                    SectionedListItems = new List<List<ListItemModel>> { _playerStatisticsListItems };
                    UserContentError = new ErrorInfo(string.Format(TXT.Get("no_@_available"), TXT.Get("statistics").ToLower()));
                }
            }
            catch (Exception)
            {
                IsBusy = false;
            }
            // Returns the previous list when the fetch was empty or failed.
            return PlayerStatistics;
        }

        /// <summary>
        /// Found contacts go to TeamContacts; an empty result builds a single no-data row in
        /// _contacts. ShowContacts then renders whichever of the two applies.
        /// </summary>
        async Task<List<ListItemModel>> GetContactsImpl()
        {
            try
            {
                IsBusy = true;
                var contactsDTO = await ServiceAPI.Team.GetTeamContacts(_teamId, _poolId);
                IsBusy = false;
                if (contactsDTO.NotNullAndAny())
                {
                    // TeamContacts keeps this value afterwards, and ShowContacts prefers it over
                    // _contacts whenever it is non-null.
                    TeamContacts = contactsDTO;
                }
                else
                {
                    _contacts = new List<ListItemModel>();
                    _contacts.Add(ListItemModelFactory.NoDataDescription.Item("Ingen kontakter fundet"));
                }
                ShowContacts();
            }
            catch
            {
                IsBusy = false;
            }
            // Returns the _contacts list, which stays as before when contacts were found because
            // ShowContacts does not assign Contacts.
            return Contacts;
        }

        /// <summary>
        /// Bit values allow flag combinations, but ConfigureSegmentedControl and HandleSegment only
        /// ever use single values.
        /// </summary>
        [Flags]
        public enum SegmentFlag
        {
            None = 0,
            General = 1 << 0,
            Statistics = 1 << 1,
            Contacts = 1 << 2
        }

        /// <summary>
        /// Writes the selected statistic into each DTO's StatsCount, changing the shared DTO
        /// objects in place. For example, selecting assists on a player with 2 assists and 7 goals
        /// sets StatsCount to 2. ShowSearchResult runs even when PlayerStatistics is null.
        /// </summary>
        void UpdateStatsCount((PlayerStat, string) statComboItem)
        {
            if (PlayerStatistics != null)
                PlayerStatistics.ForEach(x =>
                {
                    switch (statComboItem.Item1)
                    {
                        case PlayerStat.Assists:
                            x.StatsCount = x.Assists;
                            break;
                        case PlayerStat.Matches:
                            x.StatsCount = x.Matches;
                            break;
                        case PlayerStat.RedCards:
                            x.StatsCount = x.RedCards;
                            break;
                        case PlayerStat.YellowCards:
                            x.StatsCount = x.YellowCards;
                            break;
                        case PlayerStat.MOM:
                            x.StatsCount = x.MOMs;
                            break;
                        default:
                            x.StatsCount = x.Goals;
                            break;
                    }
                });
            ShowSearchResult();
        }

        /// <summary>
        /// Builds one section: the info box, a sorting header showing the selected label, then one
        /// row per player with a non-zero count. The flattened copy is cached before the dummy
        /// section is added, so the cache holds only the content rows.
        /// </summary>
        void ShowSearchResult()
        {
            var models = new List<List<ListItemModel>>();
            var items = new List<ListItemModel>();
            var persons = new List<ListItemModel>();

            var infoBox = new ListItemModel
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Payload = TXT.Get("poolinfo_playerstatistics_static_footer"),
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            };
            items.Add(infoBox);

            var selectedStatItem = new ListItemModel
            {
                CellIdentifier = TileIdentifier.SortingListItem.ToString(),
                TileConfiguration = new ListItemSortingTileConfiguration
                {
                    InitialText = selectedPlayerStatComboItem.Item2,
                    ShowVisualClickEffect = false
                },
                Title = selectedPlayerStatComboItem.Item2,
                ShowChevron = true
            };
            items.Add(selectedStatItem);

            // Reading this property also toggles the inline no-stats view as a side effect.
            SelectedPlayerStatsSortedCondensed.ForEach(x =>
            {
                var item = new ListItemModel {Payload = x, CellIdentifier = TileIdentifier.ListItem.ToString()};
                persons.Add(item);
            });

            persons.ForEach(x =>
            {
                var player = (PlayerStatisticsDTO) x.Payload;
                var config = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    TitleFontSize = StyleManager.AppFont.Body.Size,
                    TitleFontWeight = MontserratFontWeight.Regular,
                    DetailFontSize = StyleManager.AppFont.BodyLarge.Size,
                    DetailFontWeight = MontserratFontWeight.Regular,
                    ShowVisualClickEffect = false,
                    RightAccessoryWidth = 20
                };
                // The profile image is loaded from its remote URL as a circular thumbnail; the
                // placeholder resource is shown when no image is available, and tapping opens an
                // inspection view titled with the player's name.
                config.SetLeftSideImage(new ImageReference(player.Person.User.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl),
                    StyleManager.Dimension.Images.PersonList, Shape2D.Circle, Alignment.VCenter);
                config.LeftSideImage.PlaceholderImageResource = "ProfileImageDummy";
                config.LeftSideImageInspectionTitle = player.Person.FullName;
                config.LeftSideImageInspectionEnabled = true;

                var accessoryConfig = new ListItemAccessoryConfiguration();
                // The right-hand label repeats the selected count as text (size 16,
                // right-aligned), so it matches the value the rows were sorted by.
                switch (SelectedPlayerStatComboItem.Item1)
                {
                    case PlayerStat.Assists:
                        accessoryConfig = ListItemAccessoryConfiguration.LabelAccessory(player.Assists.ToString(), 16,
                            SystemFontWeight.Regular, TextAlignment.Right);
                        break;
                    case PlayerStat.Matches:
                        accessoryConfig = ListItemAccessoryConfiguration.LabelAccessory(player.Matches.ToString(), 16,
                            SystemFontWeight.Regular, TextAlignment.Right);
                        break;
                    case PlayerStat.RedCards:
                        accessoryConfig = ListItemAccessoryConfiguration.LabelAccessory(player.RedCards.ToString(), 16,
                            SystemFontWeight.Regular, TextAlignment.Right);
                        break;
                    case PlayerStat.YellowCards:
                        accessoryConfig = ListItemAccessoryConfiguration.LabelAccessory(player.YellowCards.ToString(), 16,
                            SystemFontWeight.Regular, TextAlignment.Right);
                        break;
                    case PlayerStat.MOM:
                        accessoryConfig = ListItemAccessoryConfiguration.LabelAccessory(player.MOMs.ToString(), 16,
                            SystemFontWeight.Regular, TextAlignment.Right);
                        break;
                    default:
                        accessoryConfig = ListItemAccessoryConfiguration.LabelAccessory(player.Goals.ToString(), 16,
                            SystemFontWeight.Regular, TextAlignment.Right);
                        break;
                }
                x.RightAccessories = new ListItemAccessoryConfiguration[] {accessoryConfig};

                x.Extras = config;
                x.Title = player.Person.FullName;
            });
            items.AddRange(persons);

            models.Add(items);
            // Flattening the single content section gives the plain list that HandleSegment
            // republishes on a later visit.
            PlayerStatisticsListItems = models.Flatten();
            models.Add(ListItemModelFactory.Dummy.List());
            SectionedListItems = models;
        }

        /// <summary>
        /// Uses TeamContacts when it is non-null, and otherwise falls back to the cached no-data
        /// row in _contacts. If both are empty, only an empty section plus the dummy section are
        /// published.
        /// </summary>
        void ShowContacts()
        {
            var models = new List<List<ListItemModel>>();
            var contacts = new List<ListItemModel>();

            if (TeamContacts != null)
            {
                TeamContacts.ForEach(x =>
                {
                    // The chevron, and the click effect below, appear only for contacts that
                    // ContactUtils.IsReachable accepts.
                    var item = new ListItemModel { Payload = x, CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
                        ShowChevron = ContactUtils.IsReachable(x) };
                    contacts.Add(item);
                });

                contacts.ForEach(x =>
                {
                    var contact = (TeamContactDTO) x.Payload;
                    x.Title = contact.AssignmentName;
                    x.Subtitle = contact.FullName;
                    x.ShowVisualClickEffect = ContactUtils.IsReachable(contact);
                    // Each callback captures its own contact, so dial, email and SMS actions
                    // target the person on that row; the email request passes null as its first
                    // argument.
                    x.TileConfiguration = ContactPersonListItemTileConfiguration.Create(x, contact, RuntimeID,
                        (sender) => RequestPhoneDialer(contact.PhoneNumbers),
                        (sender) => RequestEmailSender(null, contact.PersonEmail),
                        (sender) => RequestSMSComposer(contact.PhoneNumbers));
                });
            }
            else if(!_contacts.NullOrEmpty())
                contacts.AddRange(_contacts);

            models.Add(contacts);
            models.Add(ListItemModelFactory.Dummy.List());
            SectionedListItems = models;
        }

        #endregion
    }
}
