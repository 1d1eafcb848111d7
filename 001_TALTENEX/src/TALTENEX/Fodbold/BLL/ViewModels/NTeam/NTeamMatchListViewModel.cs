/*
 * Loads national-team matches for one gender, team type and year range, and shows them as list
 * tiles grouped by month and year. The constructor either keeps a non-empty match list passed in,
 * which skips the first service call, or marks that a fetch is needed. It then runs GetMatches
 * straight away. GetMatchesImpl fetches through ServiceAPI when _loadList is set, wraps each DTO
 * as a UnifiedMatch, sections and styles the tiles, and hands them to ShowMatches. A pull at
 * either end of the list widens the year range by one year and reruns the command, and every run
 * after the first goes to the service.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using RefreshDirection = TALTENEX.Fodbold.BLL.ListRefresh.ListRefreshState.RefreshDirection;

namespace TALTENEX.Fodbold.BLL.ViewModels.NTeam
{
    public class NTeamMatchListViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the last match list, either the one given to the constructor or the one
        /// GetMatchesImpl fetched; each tile rebuild starts from it.
        /// </summary>
        List<NTeamMatchDTO> _matches = null;

        public Gender Gender { get; private set; }
        public NTeamTeamTypeDTO TeamType { get; private set; }
        int _yearFrom;
        int _yearTo;
        /// <summary>
        /// False only for the first run when the caller supplied matches; GetMatchesImpl sets it to
        /// true after every run, so later refreshes always refetch.
        /// </summary>
        bool _loadList;
        /// <summary>
        /// Keeps ListInitialDisplayedItem from being set again on refresh; only the first built
        /// list picks the initial item.
        /// </summary>
        bool _didInitWithMatchIndex;

        public NTeamMatchListViewModel(Gender gender, NTeamTeamTypeDTO teamType, int yearFrom, int yearTo, List<NTeamMatchDTO> matches = null) : base()
        {
            // A null or empty list counts as no list, so the service fetch happens.
            if (matches.NotNullAndAny())
            {
                _loadList = false;
                _matches = matches;
            }
            else
            {
                _loadList = true;
            }
            Gender = gender;
            TeamType = teamType;
            _yearFrom = yearFrom;
            _yearTo = yearTo;
            AnalyticsTrackingSegment = TrackingAppSegment.LH;
            AddAnalyticsTrackingParameter("Gender", Gender.ToString());
            AddAnalyticsTrackingParameter("YearFrom", _yearFrom.ToString());
            AddAnalyticsTrackingParameter("YearTo", _yearTo.ToString());
            GetMatches = ReactiveCommand.CreateFromTask(_ => GetMatchesImpl());
            ConfigureListRefresh(true, true, "Hent kampe for næste år");
            ListRefresh.CustomImplementation = true;
            // The observable from a ReactiveUI command's Execute does not run the command until
            // something subscribes, so the empty Subscribe is what starts the first load.
            GetMatches.Execute().Subscribe();
        }

        private async Task<List<NTeamMatchDTO>> GetMatchesImpl()
        {
            try
            {
                // While a load is running, a second call returns null at once and does not fetch
                // or rebuild.
                if (IsBusy)
                    return null;

                if (_loadList)
                {
                    IsBusy = true;
                    try
                    {
                        var r = await ServiceAPI.NTeam.Search(_yearFrom, _yearTo, Gender, TeamType.Id);
                        IsBusy = false;
                        // A response that did not parse leaves an empty list, which ShowMatches
                        // turns into the no-data section.
                        if (r.Parsed)
                            _matches = r.List;
                        else
                            _matches = new List<NTeamMatchDTO>();
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }
                // From here on every run fetches, including runs after a constructor-supplied
                // list.
                _loadList = true;

                var matchprogram = new List<UnifiedMatch>();

                _matches.ForEach(x =>
                {
                    var m = UnifiedMatch.From(x);

                    // A result that is empty or only whitespace stays hidden.
                    if (m.MatchResult.HasVisibleCharacters())
                        m.ShowResult = true;

                    matchprogram.Add(m);
                });

                // Groups the matches into sections by their MatchDate property, titled month and
                // year; two matches in the same month share one section.
                var sectionedList = ListItemModelFactory.Wrap<UnifiedMatch, DateTime>(matchprogram, "MatchDate", TileIdentifier.MatchProgram, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                if (sectionedList.NotNullAndAny())
                    sectionedList.Flatten().With(flat =>
                    {
                        flat?.ForEach(x =>
                        {
                            x.ShowChevron = false;

                            x.Extras = new MatchProgramTileConfiguration(TileIdentifier.MatchProgram)
                            {
                                TeamType = TeamTypes.NTeam,
                                CellBackgroundColor = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo,
                                DateViewTextColor = Styling.StyleManager.AppColor.DarkGray.ColorInfo,
                                ShowVisualClickEffect = false
                            }.SetTrimTileHeightIOS(true);

                            // Only the first tile of each section carries the header, so each
                            // month title appears once.
                            if (x.Section.IsFirstItem)
                            {
                                x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                                {
                                    BarColorInfo = Styling.StyleManager.AppColor.BackgroundGray.ColorInfo,
                                    TextColorInfo = Styling.StyleManager.AppColor.DarkGray.ColorInfo,
                                    Title = x.Section.Title
                                };
                            }
                        });

                        // Runs only on the first build, so a refresh does not reset the initial
                        // item.
                        if (!_didInitWithMatchIndex)
                        {
                            // Set initial match item based on program
                            var matchIndex = MatchProgramUtils.GetMatchIndex(matchprogram, 0);
                            ListInitialDisplayedItem = flat[matchIndex];
                            _didInitWithMatchIndex = true;
                        }
                    });

                ShowMatches(sectionedList);
                return _matches;
            }
            catch
            {
                // Any exception returns an empty list and skips ShowMatches, so the sections
                // already on screen stay in place.
                return new List<NTeamMatchDTO>();
            }
        }

        /// <summary>
        /// The date pair is not used. Forward raises _yearTo and Backward lowers _yearFrom; for
        /// example 2020–2022 becomes 2020–2023 going forward. The command is awaited before
        /// endRefresh runs.
        /// </summary>
        public override async void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, RefreshDirection direction, Action endRefresh)
        {
            if (direction == RefreshDirection.Forward)
                _yearTo = _yearTo +1;
            if (direction == RefreshDirection.Backward)
                _yearFrom = _yearFrom -1;

            await GetMatches.Execute(); 
            endRefresh?.Invoke();
        }

        /// <summary>
        /// Null or empty input shows a single no-data section naming _yearTo instead of an empty
        /// list.
        /// </summary>
        private void ShowMatches(List<List<ListItemModel>> resultItems)
        {
            var itemsToShow = new List<List<ListItemModel>>();

            if (resultItems.NotNullAndAny())
            {
                itemsToShow.AddRange(resultItems);
            }
            else
            {
                itemsToShow.AddRange(ListItemModelFactory.NoDataDescription.SectionedList($"Ingen kampe at vise frem til {_yearTo}", Styling.StyleManager.AppColor.BackgroundGray.ColorInfo));
            }

            SectionedListItems = itemsToShow;
        }

        #region Commands
        public ReactiveCommand<Unit, List<NTeamMatchDTO>> GetMatches { get; private set; }
        #endregion
    }
}
