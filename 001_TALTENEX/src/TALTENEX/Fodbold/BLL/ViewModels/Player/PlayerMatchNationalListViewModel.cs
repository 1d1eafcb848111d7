/*
 * Loads the logged-in person's national-team matches, with optional filters for team type and a
 * from/to year, and turns them into a sectioned list with a totals row at the top. The constructor
 * finds the parent PlayerMatchViewModel by provider id, starts loading the team types for the
 * filter dropdown and runs a first list load. LoadList awaits the match query, then ShowResult
 * builds SectionedListItems from PlayerMatches, PlayerMatchTotal and DidFailLoadingList, so those
 * must be set before it runs. The filter panel from GetFilterConfiguration writes
 * SelectedTeamType, YearFrom and YearTo, which the next query reads, and its button group is given
 * ResetFilters and LoadList. After each successful load the totals are also pushed to the parent's
 * PlayerNationalMatchTotal.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NationalTeam;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels.Player
{
    public class PlayerMatchNationalListViewModel : ViewModelBase
    {
        #region Init
        /// <summary>
        /// underlyingViewModelProviderId is the key the parent PlayerMatchViewModel registered
        /// itself under, its RuntimeID; the explicit cast throws if that key holds a view model of
        /// another type.
        /// </summary>
        public PlayerMatchNationalListViewModel(string underlyingViewModelProviderId)
           : base()
        {
            ParentVM = (PlayerMatchViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);

            // Starts the team-type load without awaiting it, so InitForm's match load runs
            // alongside it and TeamTypes can still be null when the page first shows.
            GetListTeamType.Execute().Subscribe();

            this.InitForm();

            AnalyticsTrackingSegment = TrackingAppSegment.MS;
        }
        #endregion

        #region SubVM's, Commands and Properties
        public PlayerMatchViewModel ParentVM { get; private set; }

        private List<TeamType> _teamTypes;
        public List<TeamType> TeamTypes
        {
            get => _teamTypes;
            set => this.RaiseAndSetIfChanged(ref _teamTypes, value);
        }

        private TeamType _selectedTeamType;
        public TeamType SelectedTeamType
        {
            get => _selectedTeamType;
            set => this.RaiseAndSetIfChanged(ref _selectedTeamType, value);
        }

        private int? _yearFrom;
        public int? YearFrom
        {
            get => _yearFrom;
            set => this.RaiseAndSetIfChanged(ref _yearFrom, value);
        }

        private int? _yearTo;
        public int? YearTo
        {
            get => _yearTo;
            set => this.RaiseAndSetIfChanged(ref _yearTo, value);
        }

        private List<PlayerNationalMatchModel> _playerMatches;
        public List<PlayerNationalMatchModel> PlayerMatches
        {
            get => _playerMatches;
            set => this.RaiseAndSetIfChanged(ref _playerMatches, value);
        }

        private PlayerNationalMatchModel _playerMatchTotal;
        public PlayerNationalMatchModel PlayerMatchTotal
        {
            get => _playerMatchTotal;
            set => this.RaiseAndSetIfChanged(ref _playerMatchTotal, value);
        }

        private bool _didFailLoadingList;
        protected bool DidFailLoadingList
        {
            get => _didFailLoadingList;
            set => this.RaiseAndSetIfChanged(ref _didFailLoadingList, value);
        }

        /// <summary>
        /// Each read of this property builds a new command, so every Execute call runs its own
        /// one-off command.
        /// </summary>
        public ReactiveCommand<Unit, List<TeamType>> GetListTeamType
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async _ => await this.GetListTeamTypeImpl());
            }
        }
        private async Task<List<TeamType>> GetListTeamTypeImpl()
        {
            this.IsBusy = true;

            // TeamTypes feeds the picker in PickType and stays null until this call returns.
            this.TeamTypes = await ServiceAPI.NationalTeam.GetListTeamType
                (AuthorizationUtils.LocalPerson.ID);

            this.IsBusy = false;

            return this.TeamTypes;
        }

        public ReactiveCommand<Unit, List<PlayerNationalMatchModel>> GetListPlayerNationalMatch
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async _ => await this.GetListPlayerNationalMatchImpl());
            }
        }
        private async Task<List<PlayerNationalMatchModel>> GetListPlayerNationalMatchImpl()
        {
            this.IsBusy = true;

            var result = await ServiceAPI.Player.GetListPlayerNationalMatch
                (AuthorizationUtils.LocalPerson.ID, this.SelectedTeamType?.Id, this.YearFrom, this.YearTo);

            IsBusy = false;

            // A null result counts as a failed load, while an empty list is a successful load with
            // no matches.
            if (result != null)
            {
                this.PlayerMatches = result;

                // Totals are summed over every returned match, e.g. goals of 2, 0 and 1 give
                // NumberOfGoals 3; the totals model has only these three counts set.
                var numberOfGoals = this.PlayerMatches.Sum(x => x.NumberOfGoals);
                var numberOfYellowCards = this.PlayerMatches.Sum(x => x.NumberOfYellowCards);
                var numberOfRedCards = this.PlayerMatches.Sum(x => x.NumberOfRedCards);

                this.PlayerMatchTotal = new PlayerNationalMatchModel()
                {
                    NumberOfGoals = numberOfGoals,
                    NumberOfYellowCards = numberOfYellowCards,
                    NumberOfRedCards = numberOfRedCards
                };

                // On a failed load neither the parent's value nor PlayerMatchTotal is changed, so
                // the last successful totals remain.
                ParentVM.PlayerNationalMatchTotal = this.PlayerMatchTotal;

                DidFailLoadingList = false;
            }
            else
            {
                // An empty list rather than null, so ShowResult takes its no-data branch and picks
                // the message by DidFailLoadingList.
                this.PlayerMatches = new();
                DidFailLoadingList = true;
            }

            // The filter panel is collapsed after every load, whether it succeeded or failed.
            ListFilterConfiguration?.SetExpandebleState?.Invoke(AlreTor.BLL.ExpandableState.Collapsed);

            return result;
        }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Only the first resume collapses the filter here; later resumes leave its state alone.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (firstResume)
            {
                ListFilterConfiguration?.SetExpandebleState?.Invoke(AlreTor.BLL.ExpandableState.Collapsed);
            }

            base.OnAssociatedViewResume(firstResume);
        }
        #endregion

        #region Init & Load
        public void InitForm()
        {
            this.LoadList();
        }

        /// <summary>
        /// Reads PlayerMatches, PlayerMatchTotal and DidFailLoadingList, so it has to run after a
        /// load has set them, which LoadList keeps by awaiting the query first.
        /// </summary>
        private void ShowResult()
        {
            var items = new List<List<ListItemModel>>();

            if (this.PlayerMatches.NotNullAndAny())
            {
                // Groups the matches by MatchDate into month-and-year sections, each section being
                // a list of items.
                items = ListItemModelFactory.Wrap(
                        this.PlayerMatches,
                        nameof(PlayerNationalMatchModel.MatchDate),
                        TileIdentifier.PlayerMatchListItem,
                        new ListItemTileConfiguration(TileIdentifier.PlayerMatchListItem)
                        {
                            ShowVisualClickEffect = false
                        },
                        new ListItemModelFactory.WrappingDataSource<DateTime>(
                            ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                // Flatten visits every item across all sections to replace its Extras with the
                // full tile styling; the date on the left of each tile comes from that match's own
                // MatchDate.
                items.Flatten().ForEach(x =>
                {
                    var dto = (PlayerNationalMatchModel)x.Payload;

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
                        LeftSideDate = dto.MatchDate,

                        Attachment = dto
                    };

                    // Only the first item of each section carries the header bar, so each section
                    // shows its title once.
                    if (x.Section.IsFirstItem)
                    {
                        x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                        {
                            BarColorInfo = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo,
                            Title = x.Section.Title
                        };
                    }
                });

                //Tilføj total
                var totalItem = new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.PlayerMatchTotalListItem.ToString(),
                    Payload = this.PlayerMatchTotal,
                    Extras = new ListItemTileConfiguration(TileIdentifier.PlayerMatchTotalListItem)
                    {
                        Attachment = this.PlayerMatchTotal,
                        ShowVisualClickEffect = false
                    }
                };

                // The totals row is inserted as its own one-item section at index 0, ahead of all
                // date sections.
                items.Insert(0, totalItem.ToNewList());
            }
            else
            {
                // With no matches a single no-data section is shown: the transfer error text after
                // a failed load, otherwise a plain no-matches message.
                if (this.DidFailLoadingList)
                {
                    items.Add(ListItemModelFactory.NoDataDescription.List(TXT.DataTransferErrorMessageShort));
                }
                else
                {
                    items.Add(ListItemModelFactory.NoDataDescription.List("Ingen kampe fundet."));
                }
            }

            this.SectionedListItems = items;
        }
        #endregion

        #region Filter Control / FormListItemTileConfiguration
        /// <summary>
        /// The dropdown and text inputs are keyed "teamType", "yearFrom" and "yearTo"; the handlers
        /// below update the form through those same keys, so they must stay in step.
        /// </summary>
        public FormListItemTileConfiguration GetFilterConfiguration()
        {
            var config = CreateListFilterControlConfiguration(
                true,
                true,
                CreateDropdownButtonConfiguration("teamType", TXT.Get("type"), TXT.NotChosen, PickType),
                     CreateTextInputConfiguration("yearFrom", TXT.Get("year_number", "from"), "", TXT.Get("pick", "year_number", "from"), false, true, HandleYearFromChanged),
                    CreateTextInputConfiguration("yearTo", TXT.Get("year_number", "to"), "", TXT.Get("pick", "year_number", "to"), false, true, HandleYearToChanged),
                CreateButtonGroup(ResetFilters, LoadList, "Nulstil", "Anvend"));

            //Scroll top, when opened
            config.OnExpand = () =>
            {
                // Delegates to the parent, which owns the page scrolling.
                ParentVM?.CallScrollContentToTop();
            };

            return config;
        }

        /// <summary>
        /// Being async void, callers such as InitForm and the filter buttons don't wait for it;
        /// ShowResult runs only once the query's result has arrived.
        /// </summary>
        private async void LoadList()
        {
            await GetListPlayerNationalMatch.Execute();
            this.ShowResult();
        }

        /// <summary>
        /// Clears the three filter values and their form fields; this method does not reload the
        /// list itself.
        /// </summary>
        private void ResetFilters()
        {
            this.HandleTypePicked(null);
            this.HandleYearFromChanged(null);
            this.HandleYearToChanged(null);
        }

        private void HandleTypePicked(TeamType teamType)
        {
            this.SelectedTeamType = teamType;
            // With no type chosen, the dropdown label falls back to TXT.NotChosen.
            this.UpdateFormDropdownButtonLabelText(this.ListFilterConfiguration, "teamType", teamType?.Name ?? TXT.NotChosen);
        }

        private void PickType()
        {
            var items = new List<PickerSheetListItemModel>();
            // TeamTypes is null until the first load ends, so no picker is shown until then.
            if (this.TeamTypes == null)
            {
                return;
            }
            this.TeamTypes.ForEach(x => items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = a =>
                {
                    var pickerModel = (PickerSheetListItemModel)a;
                    HandleTypePicked((TeamType)pickerModel.Payload);
                }
            }));

            // The preselected row is the type whose Id matches SelectedTeamType's; FindIndex gives
            // -1 when no type matches.
            RequestPickerSheet(TXT.Get("pick", "type"), items.ToArray(), Array.FindIndex(TeamTypes.ToArray(), x => x.Id == SelectedTeamType?.Id));
        }

        private void HandleYearFromChanged(string text)
        {
            // Blank text or "0", also after trimming so " 0 " counts, clears the year to null and
            // empties the field.
            if (text.HasNoVisibleCharacters() || text.Trim() == "0")
            {
                this.YearFrom = null;
                UpdateFormTextInputValue(this.ListFilterConfiguration, "yearFrom", null);
                return;
            }

            // Other text is parsed with Convert.ToInt32, e.g. "2019" gives 2019, and the same text
            // is written back to the field.
            this.YearFrom = Convert.ToInt32(text);
            UpdateFormTextInputValue(this.ListFilterConfiguration, "yearFrom", text);
        }

        private void HandleYearToChanged(string text)
        {
            // Same rules as HandleYearFromChanged, applied to YearTo and the "yearTo" field.
            if (text.HasNoVisibleCharacters() || text.Trim() == "0")
            {
                this.YearTo = null;
                UpdateFormTextInputValue(this.ListFilterConfiguration, "yearTo", null);
                return;
            }

            this.YearTo = Convert.ToInt32(text);
            UpdateFormTextInputValue(this.ListFilterConfiguration, "yearTo", text);
        }

        #endregion
    }
}
