/*
 * Backs a screen listing the signed-in person's own matches, with a filter panel and a totals row.
 * On construction it starts a fetch of the filter options (seasons and rows) and an unfiltered
 * list load, both keyed by the local person's ID. The filter handlers store values in properties
 * and update the filter controls' labels. The apply button runs LoadList, which stores the matches
 * and their summed totals, passes the totals to the parent view model, and then has ShowResult
 * build the sectioned list items. AllMatches keeps the first non-empty result, so the team picker
 * can offer teams outside the current filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels.Player
{
    public class PlayerMatchListViewModel : ViewModelBase
    {
        /// <summary>
        /// Resolved in the constructor by casting the provider entry, so the id must point to a
        /// PlayerMatchViewModel. The totals are copied to it after each successful load, and it
        /// scrolls its content when the filter panel expands.
        /// </summary>
        public PlayerMatchViewModel ParentVM { get; private set; }

        /// <summary>
        /// Raw response from the filter endpoint; SeasonList and RowList below are sorted copies
        /// built from it.
        /// </summary>
        PlayerMatchSearchFilterModel _searchFilters;
        public PlayerMatchSearchFilterModel SearchFilters
        {
            get => this._searchFilters;
            set => this.RaiseAndSetIfChanged(ref this._searchFilters, value);
        }

        /// <summary>
        /// Seasons, newest first, used to build the season picker and to find the selected season's
        /// index in it.
        /// </summary>
        List<int> _seasonList;
        public List<int> SeasonList
        {
            get => this._seasonList;
            set => this.RaiseAndSetIfChanged(ref this._seasonList, value);
        }

        /// <summary>
        /// Rows, sorted by season descending and then by name. PickRow narrows them to the selected
        /// season.
        /// </summary>
        List<PlayerMatchSearchRowModel> _rowList;
        public List<PlayerMatchSearchRowModel> RowList
        {
            get => this._rowList;
            set => this.RaiseAndSetIfChanged(ref this._rowList, value);
        }

        /// <summary>
        /// Null means all seasons. The value is sent as-is to the list endpoint.
        /// </summary>
        int? _selectedSeason;
        public int? SelectedSeason
        {
            get => this._selectedSeason;
            set => this.RaiseAndSetIfChanged(ref this._selectedSeason, value);
        }

        PlayerMatchSearchRowModel _selectedRow;
        public PlayerMatchSearchRowModel SelectedRow
        {
            get => this._selectedRow;
            set => this.RaiseAndSetIfChanged(ref this._selectedRow, value);
        }

        /// <summary>
        /// Team name chosen in the team picker, or null for all teams. It is sent to the list
        /// endpoint as the opponent filter.
        /// </summary>
        string _opponent;
        public string Opponent
        {
            get => this._opponent;
            set => this.RaiseAndSetIfChanged(ref this._opponent, value);
        }

        /// <summary>
        /// Null when the goals field is blank, zero or not a whole number, so no goals filter is
        /// sent.
        /// </summary>
        int? _goals;
        public int? Goals
        {
            get => this._goals;
            set => this.RaiseAndSetIfChanged(ref this._goals, value);
        }

        int? _assists;
        public int? Assists
        {
            get => this._assists;
            set => this.RaiseAndSetIfChanged(ref this._assists, value);
        }

        /// <summary>
        /// Each of these three flags is either true or null, never false: an unchecked box means no
        /// filter, not "without".
        /// </summary>
        bool? _hasMOM;
        public bool? HasMOM
        {
            get => this._hasMOM;
            set => this.RaiseAndSetIfChanged(ref this._hasMOM, value);
        }

        bool? _hasYellow;
        public bool? HasYellow
        {
            get => this._hasYellow;
            set => this.RaiseAndSetIfChanged(ref this._hasYellow, value);
        }

        bool? _hasRed;
        public bool? HasRed
        {
            get => this._hasRed;
            set => this.RaiseAndSetIfChanged(ref this._hasRed, value);
        }

        /// <summary>
        /// Captured from the first load that returns matches and not replaced afterwards, so
        /// PickTeam can list teams from the full history rather than from the filtered list.
        /// </summary>
        List<PlayerMatchModel> _allMatches;
        public List<PlayerMatchModel> AllMatches
        {
            get => this._allMatches;
            set => this.RaiseAndSetIfChanged(ref this._allMatches, value);
        }

        List<PlayerMatchModel> _playerMatches;
        public List<PlayerMatchModel> PlayerMatches
        {
            get => this._playerMatches;
            set => this.RaiseAndSetIfChanged(ref this._playerMatches, value);
        }

        /// <summary>
        /// Synthetic model that holds only the summed counts. It is shown as the first row and
        /// shared with ParentVM.
        /// </summary>
        PlayerMatchModel _playerMatchTotal;
        public PlayerMatchModel PlayerMatchTotal
        {
            get => this._playerMatchTotal;
            set => this.RaiseAndSetIfChanged(ref this._playerMatchTotal, value);
        }

        /// <summary>
        /// True only when the list endpoint returned null. ShowResult uses it to choose the error
        /// message over the empty-list message.
        /// </summary>
        bool _didFailLoadingList;
        protected bool DidFailLoadingList
        {
            get => this._didFailLoadingList;
            set => this.RaiseAndSetIfChanged(ref this._didFailLoadingList, value);
        }

        public ReactiveCommand<Unit, PlayerMatchSearchFilterModel> GetPlayerMatchSearchFilter => ReactiveCommand.CreateFromTask(_ => GetPlayerMatchSearchFilterImpl());
        public ReactiveCommand<Unit, List<PlayerMatchModel>> GetPlayerMatchList => ReactiveCommand.CreateFromTask(_ => GetPlayerMatchListImpl());

        /// <summary>
        /// The filter-options command is subscribed without waiting, so it runs alongside the first
        /// list load started by InitForm.
        /// </summary>
        public PlayerMatchListViewModel(string underlyingViewModelProviderId)
        {
            ParentVM = (PlayerMatchViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);

            GetPlayerMatchSearchFilter.Execute().Subscribe();
            InitForm();

            AnalyticsTrackingSegment = TrackingAppSegment.MS;
        }

        async Task<PlayerMatchSearchFilterModel> GetPlayerMatchSearchFilterImpl()
        {
            // The request uses the ID of the local person, so the filters are always those of the
            // signed-in user.
            this.IsBusy = true;
            this.SearchFilters = await ServiceAPI.Player.GetPlayerMatchSearchFilter(AuthorizationUtils.LocalPerson.ID);
            this.IsBusy = false;

            // Both lists are reset to empty first, so the pickers always get a non-null list even
            // when the response or its lists are null.
            this.SeasonList = new List<int>();
            this.RowList = new List<PlayerMatchSearchRowModel>();

            if (this.SearchFilters != null && this.SearchFilters.SeasonList != null)
            {
                // For example, seasons [2022, 2024, 2023] become [2024, 2023, 2022].
                this.SeasonList = this.SearchFilters.SeasonList.OrderByDescending(x => x).ToList();
            }

            if (this.SearchFilters != null && this.SearchFilters.RowList != null)
            {
                this.RowList = this.SearchFilters.RowList
                    .OrderByDescending(x => x.Season)
                    .ThenBy(x => x.Name)
                    .ToList();
            }

            return this.SearchFilters;
        }

        async Task<List<PlayerMatchModel>> GetPlayerMatchListImpl()
        {
            this.IsBusy = true;
            // Every current filter value goes in one call. The null ones (season, row, opponent,
            // counts, unchecked flags) leave that criterion out.
            var result = await ServiceAPI.Player.GetListPlayerMatch(AuthorizationUtils.LocalPerson.ID, this.SelectedSeason, this.SelectedRow?.Id, this.Opponent, this.Goals, this.Assists, this.HasMOM, this.HasYellow, this.HasRed);
            this.IsBusy = false;

            if (result != null)
            {
                this.PlayerMatches = result;

                // Totals are plain sums over the returned matches. For example, two matches with 1
                // and 2 goals give a total of 3 goals.
                var goals = PlayerMatches.Sum(x => x.Goals);
                var assists = PlayerMatches.Sum(x => x.Assists);
                var moms = PlayerMatches.Sum(x => x.MOMs);
                var yellow = PlayerMatches.Sum(x => x.YellowCards);
                var red = PlayerMatches.Sum(x => x.RedCards);

                PlayerMatchTotal = new PlayerMatchModel { Goals = goals, Assists = assists, MOMs = moms, YellowCards = yellow, RedCards = red };
                // The parent receives the same object, so both view models show the same totals.
                ParentVM.PlayerMatchTotal = PlayerMatchTotal;
                this.DidFailLoadingList = false;
            }
            else
            {
                // On failure the list becomes empty instead of null, so ShowResult and AllMatches
                // never deal with a null list. The previous totals are left in place.
                this.PlayerMatches = new List<PlayerMatchModel>();
                this.DidFailLoadingList = true;
            }

            // Only filled while still empty. After a failed or empty first load, a later load can
            // still fill it.
            if (AllMatches.NullOrEmpty())
            {
                this.AllMatches = PlayerMatches;
            }

            // Folds the filter panel after each load, including loads started by the apply button.
            ListFilterConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);
            return result;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                // Only the first resume collapses the panel, so later returns to the page keep
                // whatever state the user left.
                ListFilterConfiguration?.SetExpandebleState?.Invoke(ExpandableState.Collapsed);
            }
            base.OnAssociatedViewResume(firstResume);
        }

        #region Method -> OnAssociatedListItemSelected
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            // Only match rows with a positive MatchId open the match page. It opens on its
            // "MatchFact" child page with the match's pool.
            if (listItem.Payload is PlayerMatchModel matchItem && matchItem.MatchId > 0)
                RequestPage(new MatchPageRequest(matchItem.MatchId, matchItem.PoolId) { ChildPageIdentifier = "MatchFact" });
        }
        #endregion

        #region Method -> Load
        /// <summary>
        /// Called from the constructor; it runs the initial list load with every filter still
        /// empty.
        /// </summary>
        public void InitForm()
        {
            LoadList();
        }

        void ShowResult()
        {
            // Builds either the match sections plus a totals section, or a single section holding
            // a no-data message.
            List<List<ListItemModel>> documentsSections = new List<List<ListItemModel>>();
            if (PlayerMatches.NotNullAndAny())
            {
                // Groups the matches into sections by MatchDate under month-and-year titles.
                documentsSections = PlayerMatches.Wrap("MatchDate", TileIdentifier.PlayerMatchListItem, new ListItemTileConfiguration(TileIdentifier.PlayerMatchListItem) { ShowVisualClickEffect = false }, new ListItemModelFactory.WrappingDataSource<System.DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                // Replaces each item's tile configuration so every row shows its match date in a
                // date view on the left.
                documentsSections.Flatten().ForEach(x =>
                {
                    PlayerMatchModel thisPlayerMatchModel = (PlayerMatchModel)x.Payload;

                    x.Extras = new ListItemTileConfiguration(TileIdentifier.PlayerMatchListItem)
                    {
                        TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,

                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        TitleFontWeight = MontserratFontWeight.Bold,

                        SubtitleFontSize = StyleManager.AppFont.BodySmall.Size,
                        SubtitleFontWeight = MontserratFontWeight.Regular,

                        DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,

                        ShowVisualClickEffect = false,
                        RenderLeftSideDateView = true,
                        LeftSideDate = thisPlayerMatchModel.MatchDate
                    };

                    // A header is attached only to the first item of each section, which keeps one
                    // header bar per month.
                    if (x.Section.IsFirstItem)
                    {
                        x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            BarColorInfo = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo,
                            Title = x.Section.Title
                        };
                    }
                });

                // The totals row uses its own tile identifier and carries PlayerMatchTotal as both
                // its payload and its attachment.
                ListItemModel totalItem = new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.PlayerMatchTotalListItem.ToString(),
                    Payload = this.PlayerMatchTotal,
                    Extras = new ListItemTileConfiguration(TileIdentifier.PlayerMatchTotalListItem)
                    {
                        Attachment = this.PlayerMatchTotal,
                        ShowVisualClickEffect = false,
                    }
                };
                // Inserted as its own one-item section at index 0, so the totals appear above
                // every month section.
                documentsSections.Insert(0, totalItem.ToNewList());
            }
            else if (DidFailLoadingList)
            {
                // A failed request shows the short transfer-error text. An empty but successful
                // result falls through to the "no matches" text below.
                documentsSections.Add(ListItemModelFactory.NoDataDescription.List(TXT.DataTransferErrorMessageShort));
            }
            else
            {
                documentsSections.Add(ListItemModelFactory.NoDataDescription.List("Ingen kampe fundet."));
            }

            // Setting this replaces the whole displayed list in one assignment.
            SectionedListItems = documentsSections;
        }
        #endregion

        #region Method -> GetFilterConfiguration
        /// <summary>
        /// Controls are matched later by the keys given here ("season", "row", "team", "goals",
        /// "assists", "hasMOM", "hasYellow", "hasRed"). The Update* calls in the handlers must use
        /// the same keys.
        /// </summary>
        public FormListItemTileConfiguration GetFilterConfiguration()
        {
            var config = this.CreateListFilterControlConfiguration(true, true,
                this.CreateDropdownButtonConfiguration("season", TXT.Season, TXT.AllSeasons, PickSeason),
                this.CreateDropdownButtonConfiguration("row", "Række", TXT.AllRows, PickRow),
                this.CreateDropdownButtonConfiguration("team", TXT.Team, TXT.AllTeams, PickTeam),
                this.CreateTextInputConfiguration("goals", string.Join(" ", TXT.Get("amount", "goals")), "", string.Join(" ", TXT.Get("amount", "goals")), false, true, this.HandleGoalsChanged),
                this.CreateTextInputConfiguration("assists", string.Join(" ", TXT.Get("amount", "assists")), "", string.Join(" ", TXT.Get("amount", "assists")), false, true, this.HandleAssistsChanged),
                this.CreateCheckboxConfiguration("hasMOM", TXT.Get("mom"), false, this.HandleMOMChanged),
                this.CreateCheckboxConfiguration("hasYellow", "Gult kort", false, this.HandleYelloChanged),
                this.CreateCheckboxConfiguration("hasRed", "Rødt kort", false, this.HandleRedChanged),
                this.CreateButtonGroup(this.ResetFilters, this.LoadList, "Nulstil", "Anvend"));

            // Expanding the panel scrolls the parent's content to the top.
            config.OnExpand = () => ParentVM?.CallScrollContentToTop();
            return config;
        }
        #endregion

        #region Method -> Load list
        /// <summary>
        /// Runs the list command and then rebuilds the items. ShowResult must run after the await,
        /// because it reads PlayerMatches and PlayerMatchTotal as set by the command.
        /// </summary>
        async void LoadList()
        {
            await GetPlayerMatchList.Execute();
            this.ShowResult();
        }
        #endregion

        #region Method -> Filters
        /// <summary>
        /// Clears each filter value and resets its control, without reloading. The list changes
        /// only when apply runs LoadList.
        /// </summary>
        void ResetFilters()
        {
            this.HandleSeasonPicked(null);
            this.HandleRowPicked(null);
            this.HandleOpponentChanged(null);
            this.HandleGoalsChanged(null);
            this.HandleAssistsChanged(null);
            this.HandleMOMChanged((false, "hasMOM"));
            this.HandleYelloChanged((false, "hasYellow"));
            this.HandleRedChanged((false, "hasRed"));
        }

        void PickSeason()
        {
            // The first entry, "all seasons", sits at index 0, so every real season is shifted one
            // place in the sheet.
            var items = new List<PickerSheetListItemModel>()
            {
                new PickerSheetListItemModel()
                {
                    Title = TXT.AllSeasons,
                    Payload = null,
                    ItemSelected = (_) => this.HandleSeasonPicked(null)
                }
            };
            this.SeasonList.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x.ToString(),
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        var selectedItem = ((PickerSheetListItemModel)a);
                        this.HandleSeasonPicked((int)selectedItem.Payload);
                    }
                });
            });

            // FindIndex returns -1 when nothing matches, so adding 1 selects the "all" entry. For
            // example, with seasons [2024, 2023] and 2023 selected, the index is 1 + 1 = 2, which
            // is the 2023 entry after "all".
            this.RequestPickerSheet(TXT.PickSeason, items.ToArray(), Array.FindIndex(this.SeasonList.ToArray(), x => x == this.SelectedSeason) + 1);
        }

        void HandleSeasonPicked(int? season)
        {
            this.SelectedSeason = season;
            this.UpdateFormDropdownButtonLabelText(this.ListFilterConfiguration, "season", season?.ToString() ?? TXT.AllSeasons);
            // Changing the season always clears the row, since a row belongs to one season.
            this.HandleRowPicked(null);
        }

        void PickRow()
        {
            var items = new List<PickerSheetListItemModel>()
            {
                new PickerSheetListItemModel()
                {
                    Title = TXT.AllRows,
                    Payload = null,
                    ItemSelected = (_) => this.HandleRowPicked(null)
                }
            };

            // With no season chosen, null > 0 is false and every row is offered.
            var rows = SelectedSeason > 0 ? this.RowList.Where(x => x.Season == this.SelectedSeason).ToList() : this.RowList;
            // If the selected season has no rows, an alert is shown and no sheet opens.
            if (rows.NullOrEmpty())
            {
                this.ShowAlertDialog("Ingen rækker fundet for den valgte sæson.", TXT.Ok);
                return;
            }

            rows.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = $"{x.Season} - {x.Name}",
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        var selectedItem = ((PickerSheetListItemModel)a);
                        this.HandleRowPicked((PlayerMatchSearchRowModel)selectedItem.Payload);
                    }
                });
            });

            // Same +1 offset as the season picker. The match is by row Id, so no selected row
            // highlights "all rows".
            this.RequestPickerSheet(TXT.PickRow, items.ToArray(), Array.FindIndex(rows.ToArray(), x => x.Id == SelectedRow?.Id) + 1);
        }

        void HandleRowPicked(PlayerMatchSearchRowModel row)
        {
            this.SelectedRow = row;
            this.UpdateFormDropdownButtonLabelText(this.ListFilterConfiguration, "row", row?.Name ?? TXT.AllRows);
        }

        void PickTeam()
        {
            var items = new List<PickerSheetListItemModel>()
            {
                new PickerSheetListItemModel()
                {
                    Title = TXT.AllTeams,
                    Payload = null,
                    ItemSelected = (_) => this.HandleOpponentChanged(null)
                }
            };

            // With a row chosen, only matches in that row supply team names. Otherwise the full
            // AllMatches list is used.
            var matchesForFilter = SelectedRow != null && SelectedRow.Id > 0
                ? AllMatches.Where(x => x.RowId == SelectedRow.Id).ToList()
                : AllMatches;

            // Takes both team names of every match, drops blank ones, cleans them, removes
            // case-insensitive duplicates and sorts them alphabetically.
            var teamNames = matchesForFilter
                .SelectMany(match => new[] { match.HomeTeamName, match.AwayTeamName })
                .Where(name => name.HasVisibleCharacters())
                .Select(CleanTeamName)
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .OrderBy(name => name)
                .ToList();

            if (teamNames.NullOrEmpty())
            {
                this.ShowAlertDialog("Ingen hold fundet.", TXT.Ok);
                return;
            }

            teamNames.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel()
                {
                    Title = x,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        var selectedItem = ((PickerSheetListItemModel)a);
                        this.HandleOpponentChanged(selectedItem.Payload.ToString());
                    }
                });
            });

            // The highlighted index is found by exact, case-sensitive comparison with Opponent,
            // plus 1 for the "all teams" entry.
            this.RequestPickerSheet(TXT.PickTeam, items.ToArray(), null, Array.FindIndex(teamNames.ToArray(), x => x == this.Opponent) + 1);
        }

        /// <summary>
        /// Strips a trailing number in parentheses and the spaces around it. For example, "Team A
        /// (3)" becomes "Team A", while "Team (A)" stays unchanged.
        /// </summary>
        string CleanTeamName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            return Regex.Replace(name, @"\s*\(\d+\)\s*$", "", RegexOptions.Compiled).Trim();
        }

        void HandleOpponentChanged(string text)
        {
            this.Opponent = text;
            // Blank or null text shows the "all teams" label.
            this.UpdateFormDropdownButtonLabelText(this.ListFilterConfiguration, "team", text.HasVisibleCharacters() ? text : TXT.AllTeams);
        }

        void HandleGoalsChanged(string text)
        {
            // Blank input and "0" both mean no goals filter, as does text that is not a whole
            // number. The value and the field are cleared, so a zero count is never sent as a filter.
            if (text.HasNoVisibleCharacters() || text.Trim() == "0" || !int.TryParse(text, out var goals))
            {
                this.Goals = null;
                this.UpdateFormTextInputValue(this.ListFilterConfiguration, "goals", null);
                return;
            }

            // The text has already been parsed as a whole number within the Int32 range.
            this.Goals = goals;
            this.UpdateFormTextInputValue(this.ListFilterConfiguration, "goals", text);
        }

        void HandleAssistsChanged(string text)
        {
            // Same rule as the goals handler: blank, "0" or text that is not a whole number clears
            // both the value and the field.
            if (text.HasNoVisibleCharacters() || text.Trim() == "0" || !int.TryParse(text, out var assists))
            {
                this.Assists = null;
                this.UpdateFormTextInputValue(this.ListFilterConfiguration, "assists", null);
                return;
            }

            this.Assists = assists;
            this.UpdateFormTextInputValue(this.ListFilterConfiguration, "assists", text);
        }

        void HandleMOMChanged((bool, string) value)
        {
            // A checked box sets true and an unchecked box sets null, so the endpoint gets no
            // "must not have" filter. The string in the tuple is not used.
            this.HasMOM = value.Item1 == false ? null : (bool?)true;
            this.UpdateFormCheckboxChecked(this.ListFilterConfiguration, "hasMOM", value.Item1);
        }

        void HandleYelloChanged((bool, string) value)
        {
            // Same true-or-null mapping as the MOM handler, for yellow cards.
            this.HasYellow = value.Item1 == false ? null : (bool?)true;
            this.UpdateFormCheckboxChecked(this.ListFilterConfiguration, "hasYellow", value.Item1);
        }

        void HandleRedChanged((bool, string) value)
        {
            // Same true-or-null mapping as the MOM handler, for red cards.
            this.HasRed = value.Item1 == false ? null : (bool?)true;
            this.UpdateFormCheckboxChecked(this.ListFilterConfiguration, "hasRed", value.Item1);
        }
        #endregion
    }
}
