/*
 * Shows the logged-in user's favorite-match program for a date window, filtered by an All, Home or
 * Away segment. InitMatchProgramForm builds the segmented control and then loads data. Each load
 * reads StartDate, EndDate and CurrentSegment, fetches the matches, groups them into month-year
 * sections and picks the item to show first. Reloads come from segment taps, later resumes and
 * list refreshes that move the date window. Segment changes and resumes also update the analytics
 * sub-path.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ReactiveUI;
using System.Reactive;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.Utils;
using System.Linq;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Auth;
using static TALTENEX.Fodbold.BLL.ListRefresh.ListRefreshState;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class FavoritesMatchProgramViewModel : ViewModelBase
    {
        /// <summary>
        /// The value is cast to int and sent to the service as the filter: All 0, Home 1, Away 2.
        /// </summary>
        [Flags]
        public enum SegmentFlag
        {
            All = 0,
            Home = 1,
            Away = 2
        };

        public SegmentedControlConfiguration SegmentedControlConfiguration { get; private set; }
        /// <summary>
        /// Taken from the deep link's recentResultsOffset parameter and 0 when that is missing.
        /// Zero selects the default starting match.
        /// </summary>
        private int RecentResultsOffset { get; set; }
        #region Properties
        public DateTime StartDate
        {
            get => _startDate;
            set => this.RaiseAndSetIfChanged(ref _startDate, value);
        }

        public DateTime EndDate
        {
            get => _endDate;
            set => this.RaiseAndSetIfChanged(ref _endDate, value);
        }

        public List<SegmentFlag> Segments
        {
            get => _segments;
            set => this.RaiseAndSetIfChanged(ref _segments, value);
        }

        public SegmentFlag CurrentSegment
        {
            get
            {
                return _currentSegment;
            }

            set => this.RaiseAndSetIfChanged(ref _currentSegment, value);
        }

        #endregion

        #region Commands
        /// <summary>
        /// Each access builds a new command, so overlapping loads are not queued by
        /// ReactiveCommand. _loadGeneration is what keeps only the newest result.
        /// </summary>
        public ReactiveCommand<Unit, List<UnifiedMatch>> GetFavoritMatchProgram => ReactiveCommand.CreateFromTask(_ => GetFavoritMatchprogramImpl());
        #endregion

        #region Constructors
        public FavoritesMatchProgramViewModel()
        {
            // The first window runs from 7 days before now to 28 days after, a 35-day span. List
            // refresh starts from it.
            StartDate = DateTime.Now.AddDays(-7);
            EndDate = DateTime.Now.AddDays(28);
            ConfigureListRefresh(
                forwardEnabledAsDefault: true,
                backwardEnabledAsDefault: true,
                initialStartDate: StartDate,
                initialEndDate: EndDate,
                forwardTrigger: "Hent 14 dage længere frem"
            );
            InitAnalytics();
            CurrentSegment = SegmentFlag.All;
        }

        #endregion

        #region MatchProgramFilter
        DateTime _startDate;
        DateTime _endDate;
        List<SegmentFlag> _segments;
        SegmentFlag _currentSegment;
        /// <summary>
        /// Incremented at the start of each load. Example: load A takes 1, then load B takes 2.
        /// When A returns, 1 differs from 2, so A leaves IsBusy and the list untouched.
        /// </summary>
        int _loadGeneration;

        #endregion
        #region Methods

        private async Task<List<UnifiedMatch>> GetFavoritMatchprogramImpl()
        {
            var generation = ++_loadGeneration;
            IsBusy = true;
            var result = await ServiceAPI.MatchProgram.GetMatchProgramUser(AuthorizationUtils.LocalUser.UserID, StartDate.Ticks, EndDate.Ticks,(int)CurrentSegment);

            // A newer load has started; its result and busy state take precedence.
            if (generation != _loadGeneration)
            {
                return null;
            }

            IsBusy = false;

            // An unparsed response shows the same no-data message as an empty list, and the method
            // returns null.
            if (result.Parsed)
            {
                var matchProgramItems = new List<UnifiedMatch>();
                // A null list is skipped, leaving matchProgramItems empty, which leads to the
                // no-data branch.
                result.ListOrDefault?.ForEach(x =>
                {
                    matchProgramItems.Add(UnifiedMatch.From(x));
                });
                if (matchProgramItems.NullOrEmpty())
                {
                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der er ingen kampe at vise").ToList().ToList();
                }
                else
                {
                    var listItems = ListItemModelFactory.Wrap(sourceList: matchProgramItems,
                                                             sectionTitlePropertyName: nameof(UnifiedMatch.MatchDate),
                                                             cellIdentifier: TileIdentifier.MatchProgram,
                                                             configuration: new MatchProgramTileConfiguration()
                                                             .SetTrimTileHeightIOS(true)
                                                             .SetShowRowPool(true)
                                                             .SetShowVisualClickEffect(false),
                                                             	dataSource: new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                    // Any missing link in the chain (origin, link or parameter) yields null, which
                    // becomes offset 0 below.
                    var recentResultsOffset = PageRequestOrigin?.DeepLink?.GetQueryParameterValue("recentResultsOffset")?.ToInt();

                    listItems.Flatten().With(flat =>
                    {
                        RecentResultsOffset = recentResultsOffset.GetValueOrDefault();
                        // With offset 0, MatchProgramUtils.GetMatchIndex picks the index.
                        // Otherwise GetMatchIndexFromOffset uses the offset. The result indexes
                        // the flattened list to choose the item shown first.
                        var index = RecentResultsOffset == 0
                            ? MatchProgramUtils.GetMatchIndex(matchProgramItems)
                            :MatchProgramUtils.GetMatchIndexFromOffset(matchProgramItems, RecentResultsOffset);

                        ListInitialDisplayedItem = flat[index];
                    });
                    SectionedListItems = listItems;
                }
                return matchProgramItems;
            }
            else
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der er ingen kampe at vise").ToList().ToList();
            }
            return null;
        }

        public void InitMatchProgramForm()
        {
            ConfigureSegmentedControl();
            GetData();
        }

        public void GetData()
        {
            GetFavoritMatchProgram.Execute().Subscribe();
        }





        /// <summary>
        /// The first resume does not load here; data comes from InitMatchProgramForm. Later resumes
        /// reload. The screen is tracked on every resume because tracking is manual.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            if (!firstResume)
            {
                GetData();
            }
            SetTrackingSubPath(CurrentSegment);

            base.OnAssociatedViewResume(firstResume);
        }
        /// <summary>
        /// The refresh control supplies the new window. The command is awaited before endRefresh,
        /// so the spinner stops even when a newer load made this one return null.
        /// </summary>
        public override async void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, RefreshDirection direction, Action endRefresh)
        {
            StartDate = dateTimes.Item1;
            EndDate = dateTimes.Item2;

            await GetFavoritMatchProgram.Execute();
            endRefresh?.Invoke();
        }
        #endregion

        /// <summary>
        /// One menu item per segment, labelled Alle, Hjemme and Ude. Each stores its flag in Data,
        /// and the tap handler reads it back from there.
        /// </summary>
        private void ConfigureSegmentedControl()
        {
            Segments = new List<SegmentFlag>
            {
                SegmentFlag.All,
                SegmentFlag.Home,
                SegmentFlag.Away,
            };

            var itemModels = new List<SSMenuControlItemModel>();

            Segments.ForEach(flag =>
            {
                switch (flag)
                {
                    case SegmentFlag.All:
                        itemModels.Add(
                            new SSMenuControlItemModel("Alle", itemModel =>
                            {
                                // The flag is set before HandleSegment, because the load it starts
                                // reads CurrentSegment.
                                CurrentSegment = (SegmentFlag)itemModel.Data;
                                HandleSegment(CurrentSegment);
                            })
                            {
                                Data = flag
                            }
                        );
                        break;
                    case SegmentFlag.Home:
                        itemModels.Add(
                            new SSMenuControlItemModel("Hjemme", itemModel =>
                            {
                                CurrentSegment = (SegmentFlag)itemModel.Data;
                                HandleSegment(CurrentSegment);
                            })
                            {
                                Data = flag
                            }
                        );
                        break;
                    case SegmentFlag.Away:
                        itemModels.Add(
                            new SSMenuControlItemModel("Ude", itemModel =>
                            {
                                CurrentSegment = (SegmentFlag)itemModel.Data;
                                HandleSegment(CurrentSegment);
                            })
                            {
                                Data = flag
                            }
                        );
                        break;
                }
            });

            SegmentedControlConfiguration = new SegmentedControlConfiguration(SegmentedControlStyle.Red, itemModels.ToArray());
        }

        /// <summary>
        /// The tracking sub-path is updated before the reload, so the screen event is recorded
        /// without waiting for the fetch.
        /// </summary>
        private void HandleSegment(SegmentFlag segment)
        {
            SetTrackingSubPath(segment);

            GetData();
        }

        public override string AnalyticsTrackingScreenName => "Favorites";

        /// <summary>
        /// Manual mode means screens are only tracked through SetTrackingSubPath, on resume and on
        /// segment change.
        /// </summary>
        private void InitAnalytics()
        {
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.MH;
        }

        private void SetTrackingSubPath(SegmentFlag segment)
        {
            AnalyticsTrackingSubPath = $"MatchProgram/{segment}";
            TrackAnalyticsScreen();
        }
    }
}
