/*
 * Loads a football match program for one of several kinds (pool, team, stadium or the user's
 * teams) and turns the matches into date-sectioned list items for a list view. The constructor
 * sets a fetch window on Configuration that starts today and runs FetchForwardDateSpanDays ahead,
 * then registers that window with the list-refresh mechanism. Pull-to-refresh, FetchForwards and
 * FetchBackwards all move the window on Configuration and then rerun GetMatchProgram.
 * GetMatchProgramImpl picks a service call per kind, keeps pool and team results in fields for
 * reuse, and passes results to ShowMatches, which sets Items, SectionedListItems and the first
 * visible item. When Items stays empty it shows an empty-state message with fetch actions, and
 * selection state is set on item tap and cleared on pause.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Messaging;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UnifiedMatchProgramViewModel : ViewModelBase
    {
        public bool SuppressLoadingActivity { get; set; }

        private int searchCount = 0;

        /// <summary>
        /// Filled from UserAccount.GetUserId on the first UserTeams load and reused on every later
        /// load of this instance.
        /// </summary>
        private int? userId;
		private bool canShowMatchFact;
		private UnifiedMatch selectedMatch;
        /// <summary>
        /// Last parsed pool program. When it holds any match, later Pool loads show it again
        /// without calling the service, so the date window has no effect there.
        /// </summary>
        private List<UnifiedMatch> _poolMatches;
        /// <summary>
        /// Last parsed team program, reused in the same way as _poolMatches for Team loads.
        /// </summary>
        private List<UnifiedMatch> _teamMatches;

        /// <summary>
        /// Set only by ShowMatches, and only for a non-empty list. GetMatchProgramImpl reads it
        /// afterwards to choose between returning the sections and showing the empty state.
        /// </summary>
        [Reactive] public List<UnifiedMatch> Items { get; set; }
        [Reactive] public UnifiedMatchProgramConfiguration Configuration { get; set; } = new UnifiedMatchProgramConfiguration();

        /// <summary>
        /// Set on item selection: true only when the tile allows facts and the match has
        /// ShowResult.
        /// </summary>
        public bool CanShowMatchFact
        {
            get => canShowMatchFact;
            set => this.RaiseAndSetIfChanged(ref canShowMatchFact, value);
        }

        public UnifiedMatch SelectedMatch
        {
            get => selectedMatch;
            set => this.RaiseAndSetIfChanged(ref selectedMatch, value);
        }

        /// <summary>
        /// Outside Team mode the button offers the team view. In Team mode it offers the way back,
        /// naming a row or a pool depending on GlobalApp.SinglePooledRow.
        /// </summary>
        public string MatchProgramPoolTeamModeToggleButtonText
        {
            get
            {
                if (Configuration.MatchProgramKind != MatchProgramKind.Team)
                    return "Vis hold";
                
                return $"Vis {(GlobalApp.Instance.SinglePooledRow ? "række" : "pulje")}";
            }
        }

        public int AddedItemsOnBackwardsLoad { get; private set; }
        /// <summary>
        /// Set to true only by FetchBackwardsImpl. It is reset to false by FetchForwardsImpl and by
        /// the default, non-empty and empty-state exits of GetMatchProgramImpl.
        /// </summary>
        public bool IsBackwardsLoad { get; private set; }

        public string FetchForwardMessage => string.Format(TXT.Get("fetch_n_days_further_ahead"), Configuration.FetchForwardDateSpanDays);

        /// <summary>
        /// FetchBackwardsDateSpanUnits counts months (see FetchBackwardsImpl): a value of 1 selects
        /// the singular text, and 3 selects the plural text filled with 3.
        /// </summary>
        public string FetchBackwardsMessage => Configuration.FetchBackwardsDateSpanUnits > 1 ? string.Format(TXT.Get("fetch_n_months_backwards"), Configuration.FetchBackwardsDateSpanUnits) : string.Format(TXT.Get("fetch_n_month_backwards"), Configuration.FetchBackwardsDateSpanUnits);
        public string FetchBackwardsMessageBR => Configuration.FetchBackwardsDateSpanUnits > 1 ? string.Format(TXT.Get("fetch_backwards_howto_plural"), Configuration.FetchBackwardsDateSpanUnits) : string.Format(TXT.Get("fetch_backwards_howto"),Configuration.FetchBackwardsDateSpanUnits);

        [Reactive] public string ReleaseToFetchBackwardsMessage { get; set; }

        /// <summary>
        /// Called after each backward step so that the pull hint shows the next, larger span. Once
        /// CanFetchBackwards is false, it shows the limit-reached text instead.
        /// </summary>
        private void UpdateReleaseToFetchBackwardsMessage()
        {
            if (Configuration.CanFetchBackwards)
                ReleaseToFetchBackwardsMessage = Configuration.FetchBackwardsDateSpanUnits > 1
                    ? string.Format(TXT.Get("release_to_search_n_months_backwards"), Configuration.FetchBackwardsDateSpanUnits)
                    : string.Format(TXT.Get("release_to_search_n_month_backwards"), Configuration.FetchBackwardsDateSpanUnits);
            else
                ReleaseToFetchBackwardsMessage = TXT.Get("search_backwards_max_reached");
        }

        /// <summary>
        /// Expression-bodied, so every access builds a new command around GetMatchProgramImpl.
        /// Separate accesses therefore do not share execution state.
        /// </summary>
        public ReactiveCommand<Unit, List<List<ListItemModel>>> GetMatchProgram => ReactiveCommand.CreateFromTask((_) => GetMatchProgramImpl());
		public ReactiveCommand<Unit, Unit> FetchForwards { get; private set; }
		public ReactiveCommand<Unit, Unit> FetchBackwards { get; private set; }


        public UnifiedMatchProgramViewModel(UnifiedMatchProgramConfiguration configuration)
        {
            FetchForwards = ReactiveCommand.Create(FetchForwardsImpl);
            FetchBackwards = ReactiveCommand.Create(FetchBackwardsImpl);

            Configuration = configuration;

            // Stadium and user-team programs are not tied to one pool, so the global row, pool and
            // single-row flag are cleared and no earlier pool context carries over.
            if (Configuration.MatchProgramKind == MatchProgramKind.ByStadium || Configuration.MatchProgramKind == MatchProgramKind.UserTeams)
            {
                GlobalApp.Instance.Row = null;
                GlobalApp.Instance.Pool = null;
                GlobalApp.Instance.SinglePooledRow = false;
            }
            
            ViewTitle = "Kampprogram";

            // The window starts today at 23:59:59 and ends FetchForwardDateSpanDays later. With 14
            // days, for example, the end is the same time 14 days on.
            Configuration.FetchStartDateTime = DateTime.Now.Time(23, 59, 59);
            Configuration.FetchEndDateTime = Configuration.FetchStartDateTime.AddDays(Configuration.FetchForwardDateSpanDays);

            // Hands the fetch capabilities and the initial window to the list-refresh setup in the
            // base class.
            ConfigureListRefresh(Configuration.CanFetchForwards, Configuration.CanFetchBackwards, Configuration.FetchStartDateTime, Configuration.FetchEndDateTime, "Hent 14 dage længere frem");
            InitAnalytics();
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // Header tiles are built only when the page is hosted in FlexibleController mode.
            if(PageMode == PageMode.FlexibleController)
                InitPageHeaderItems();
        }
        
        private void InitAnalytics()
        {
            // Sets a tracking segment and path with the matching IDs for each kind. UserTeams and
            // any other kind keep the base defaults.
            switch (Configuration.MatchProgramKind)
            {
                case MatchProgramKind.MyTeams:
                    AnalyticsTrackingSegment = TrackingAppSegment.MH;
                    break;
                case MatchProgramKind.Pool:
                    AnalyticsTrackingSegment = TrackingAppSegment.TU;
                    AnalyticsTrackingSubPath = "PoolMatchProgram";
                    AddAnalyticsTrackingParameter("PoolId", Configuration.PoolID);
                    break;
                case MatchProgramKind.Team:
                    AnalyticsTrackingSegment = TrackingAppSegment.TU;
                    AnalyticsTrackingSubPath = "TeamMatchProgram";
                    AddAnalyticsTrackingParameter("TeamId", Configuration.TeamID);
                    AddAnalyticsTrackingParameter("PoolId", Configuration.PoolID);
                    break;
                case MatchProgramKind.ByStadium:
                    AnalyticsTrackingSegment = TrackingAppSegment.TU;
                    AnalyticsTrackingSubPath = "StadiumMatchProgram";
                    AddAnalyticsTrackingParameter("StadiumId", Configuration.StadiumID);
                    break;
            }
        }

        /// <summary>
        /// The refresh view supplies the new window as (start, end). The load is awaited before
        /// endRefresh runs, so the refresh indicator stays up until the list is rebuilt. endRefresh
        /// may be null.
        /// </summary>
        public override async void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
        {
            Configuration.FetchEndDateTime = dateTimes.Item2;
            Configuration.FetchStartDateTime = dateTimes.Item1;

            await GetMatchProgram.Execute();

            endRefresh?.Invoke();
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);
            // Only match-program tiles count here. Their Data is cast straight to UnifiedMatch, so
            // such a tile with other data would throw.
            if (listItem.TileConfiguration is MatchProgramTileConfiguration configuration)
            {
                var match = (UnifiedMatch)listItem.Data;
                CanShowMatchFact = configuration.CanShowFacts && match.ShowResult;
                SelectedMatch = match;
            }
        }
        
        public override void OnAssociatedViewPause()
        {
            base.OnAssociatedViewPause();
			// Clears the selection on pause so that a resumed view does not act on a stale match.
			SelectedMatch = null;
        }

        protected override void InitPageHeaderItems()
        {
            // Builds a floating title and subtitle header from Configuration, followed by an empty
            // content-header tile.
            var headerItems = new List<TileModel>();

            headerItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = new PageHeaderConfiguration { Title = Configuration.ViewTitle, Summary = Configuration.ViewSubtitle, SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center, LineSpacing = 2, TitleFontSize = 20, TitleFontWeight = AlreTor.BLL.SystemFontWeight.Bold }
            });
            
            headerItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString() });
            
            PageHeaderItems = headerItems;
        }

        /// <summary>
        /// Returns SectionedListItems when Items holds matches. Otherwise it shows an empty state
        /// or an error and returns null. Any exception is caught, clears busy state and shows an
        /// inline error text.
        /// </summary>
        private async Task<List<List<ListItemModel>>> GetMatchProgramImpl()
        {
            try
            {
                // Removes the inline text and descriptor view left from a previous run before
                // loading again.
                RxInteraction.Command.ShowInlineView(null);
                RxInteraction.Command.HideDescriptorView();
                
                List<UnifiedMatch> matchProgramItems = null;

                switch (Configuration.MatchProgramKind)
                {
                    case MatchProgramKind.Pool:
                        {
                            if (_poolMatches.NotNullAndAny())
                            {
                                ShowMatches(_poolMatches, fetchfoward:true, fetchbackwards:false);
                            }
                            else
                            {
                                // IsBusy is raised only around the service call and lowered again
                                // as soon as it returns.
                                IsBusy = true;

                                ServiceResult<MatchProgramDTO> matchProgram = await ServiceAPI.MatchProgram.GetMatchProgramPool(Configuration.PoolID);

                                IsBusy = false;

                                if (matchProgram.Parsed)
                                {
                                    // Each DTO is converted with UnifiedMatch.From.
                                    // ForEachIfNotNull tolerates a null list, leaving an empty
                                    // list that is cached but not reused, because NotNullAndAny is
                                    // false for it.
                                    matchProgramItems = new List<UnifiedMatch>();
                                    matchProgram.ListOrDefault.ForEachIfNotNull(x => matchProgramItems.Add(UnifiedMatch.From(x)));

                                    _poolMatches = matchProgramItems;
                                    ShowMatches(matchProgramItems, fetchfoward:true, fetchbackwards:false);
                                }
                                else
                                {
                                    // Only a timeout, reported through either ParseException or
                                    // Error, clears the list and returns null. Any other failure
                                    // skips straight to the Items check below.
                                    if (matchProgram.ParseException?.Message == "api_result_timeout" || matchProgram.Error?.Message == "api_result_timeout")
                                    {
                                        ShowNoMatches(true);
                                        return null;
                                    }
                                }
                            }

                            break;
                        }
                    case MatchProgramKind.Team:
                        {
                            if (_teamMatches.NotNullAndAny())
                            {
                                ShowMatches(_teamMatches, fetchfoward:true, fetchbackwards:false);
                            }
                            else
                            {
                                IsBusy = true;

                                ServiceResult<MatchProgramDTO> matchProgram = await ServiceAPI.MatchProgram.GetMatchProgramTeam(Configuration.TeamID, Configuration.PoolID);

                                IsBusy = false;

                                if (matchProgram.Parsed)
                                {
                                    matchProgramItems = new List<UnifiedMatch>();
                                    matchProgram.ListOrDefault.ForEachIfNotNull(x => matchProgramItems.Add(UnifiedMatch.From(x)));

                                    _teamMatches = matchProgramItems;
                                    ShowMatches(matchProgramItems, fetchfoward:true, fetchbackwards:false);
                                }
                                else
                                {
                                    // For teams, every failure to parse clears the list and
                                    // returns null.
                                    ShowNoMatches(true);
                                    return null;
                                }
                            }

                            break;
                        }
                    case MatchProgramKind.ByStadium:
                        {
                            // A tick value of 0 is the default DateTime. In that case the stadium
                            // window falls back to today 00:00:00 through 14 days ahead at
                            // 23:59:00.
                            if (Configuration.FetchStartDateTime.Ticks == 0)
                                Configuration.FetchStartDateTime = DateTime.Now.Time(0,0,0);

                            if (Configuration.FetchEndDateTime.Ticks == 0)
                                Configuration.FetchEndDateTime = DateTime.Now.AddDays(14).Time(23, 59, 0);
                            
                            IsBusy = true;

                            // The stadium service is the one called here with the date window,
                            // passed as ticks.
                            ServiceResult<MatchProgramExtendedDTO> matchProgram = await ServiceAPI.MatchProgram
                                .GetMatchProgramStadium(Configuration.StadiumID, Configuration.FetchStartDateTime.Ticks, Configuration.FetchEndDateTime.Ticks);

                            IsBusy = false;

                            if (matchProgram.Parsed)
                            {
                                matchProgramItems = new List<UnifiedMatch>();
                                // A null list leaves matchProgramItems empty, so ShowMatches falls
                                // back to ShowNoMatches.
                                matchProgram.ListOrDefault?.ForEach(x => matchProgramItems.Add(UnifiedMatch.From(x)));

                                // Stadium tiles also show the time and the row or pool, because
                                // matches from many pools are mixed in one list.
                                ShowMatches(matchProgramItems, showTimeAndRowPool:true, fetchfoward:true, fetchbackwards:true);
                            }
                            else
                            {
                                ShowNoMatches(true);
                                return null;
                            }

                            break;
                        }
                    case MatchProgramKind.UserTeams:
                        {
                            if (!userId.HasValue)
                                userId = UserAccount.GetUserId();

                            // Maps Configuration.Scope to the service code: All gives 0, Home
                            // gives 1, Away gives 2. Any other value keeps 0.
                            var scope = 0;
                            switch (Configuration.Scope)
                            {
                                case DataScope.All:
                                    scope = 0;
                                    break;
                                case DataScope.Home:
                                    scope = 1;
                                    break;
                                case DataScope.Away:
                                    scope = 2;
                                    break;
                            }

                            IsBusy = true;

                            var matchProgram = await ServiceAPI.MatchProgram.GetMatchProgramUser(userId.Value, Configuration.FetchStartDateTime.Ticks, Configuration.FetchEndDateTime.Ticks, scope);

                            IsBusy = false;

                            if (matchProgram.Parsed)
                            {
                                matchProgramItems = new List<UnifiedMatch>();
                                matchProgram.ListOrDefault?.ForEach(x => matchProgramItems.Add(UnifiedMatch.From(x)));
                            }

                            break;
                        }
                    // MyTeams and any other kind load nothing and return null.
                    default:
                        IsBusy = false;
                        IsBackwardsLoad = false;
                        return null;
                }

                IsBusy = false;

                // Items holding matches means a list was built, either on this run or on an
                // earlier one, so the existing sections are returned.
                if (Items.NotNullAndAny())
                {
                    IsBackwardsLoad = false;
                    return SectionedListItems;
                }
                
                // When the window starts on a date other than today, both dates are formatted as
                // dd.MM.yyyy. When it starts today, the start is shown as "d.d.": for example
                // "d.d." and then the end date 14 days ahead.
                var message = (Configuration.FetchStartDateTime.Date != DateTime.Now.Date)
                    ? string.Format(TXT.Get("matchprogram_empty_span_date"), Configuration.FetchStartDateTime.ToString("dd.MM.yyyy"), Configuration.FetchEndDateTime.ToString("dd.MM.yyyy"))
                    : string.Format(TXT.Get("matchprogram_empty_span_date"), "d.d.", Configuration.FetchEndDateTime.ToString("dd.MM.yyyy"));

                // With both directions allowed, the gesture view offers forward and backward
                // actions. With forward only, it offers just the forward action. Otherwise a plain
                // inline text is shown.
                if (Configuration.CanFetchBackwards && Configuration.CanFetchForwards)
                    RxInteraction.Command.ShowFromDescriptor(new RxInteractionDescriptor_FetchFwBwGesture
                    {
                        Message = message,
                        ForwardMessage = string.Format(TXT.Get("push_here_to_fetch_n_days_further_ahead"), Configuration.FetchForwardDateSpanDays),
                        ForwardAction = () =>
                        {
                            // Moves the end date forward one span without re-pinning the time,
                            // then reruns the load. An end of 23:59:59 stays at 23:59:59 14 days
                            // later.
                            Configuration.FetchEndDateTime = Configuration.FetchEndDateTime.AddDays(Configuration.FetchForwardDateSpanDays);
                            GetMatchProgram.Execute().Subscribe();
                        },
                        BackwardAction = () => FetchBackwards.Execute().Subscribe()
                    });
                else if (Configuration.CanFetchForwards)
                    RxInteraction.Command.ShowFromDescriptor(new RxInteractionDescriptor_FetchFwBwGesture
                    {
                        Message = message,
                        ForwardMessage = string.Format(TXT.Get("push_here_to_fetch_n_days_further_ahead"), Configuration.FetchForwardDateSpanDays),
                        ForwardAction = () =>
                        {
                            Configuration.FetchEndDateTime = Configuration.FetchEndDateTime.AddDays(Configuration.FetchForwardDateSpanDays);
                            GetMatchProgram.Execute().Subscribe();
                        }
                    });
                else
                    RxInteraction.Command.ShowInlineView("Der er ingen kampe tilgængelige");

                IsBackwardsLoad = false;

                return null;
            }
            catch
            {
                IsBusy = false;
                RxInteraction.Command.ShowInlineView("Øv, der opstod en fejl under indlæsning af kampe!");
                return null;
            }
        }

        private void FetchForwardsImpl()
        {
            // Does nothing when forward fetching is disabled.
            if (!Configuration.CanFetchForwards)
                return;

			IsBackwardsLoad = false;
            // Extends the end by one span and pins it to 23:59:59. Subscribe is what actually
            // starts the command.
            Configuration.FetchEndDateTime = Configuration.FetchEndDateTime.AddDays(Configuration.FetchForwardDateSpanDays).Time(23,59,59);
            GetMatchProgram.Execute().Subscribe();
        }

        private void FetchBackwardsImpl()
        {
            if (Configuration.CanFetchBackwards)
            {
                IsBackwardsLoad = true;

                // The new start is measured back from now, not from the current start, using the
                // span before it grows. The end date stays where it is.
                Configuration.FetchStartDateTime = DateTime.Now.AddMonths(-Configuration.FetchBackwardsDateSpanUnits);

                // Widens the next span from 1 to 3, 6, 12 and then 24 months. A value of 24 or any
                // unlisted value becomes -1 and sends an error message. For example, the first
                // call loads from one month ago and sets the span to 3.
                switch (Configuration.FetchBackwardsDateSpanUnits)
                {
                    case 1:
                        Configuration.FetchBackwardsDateSpanUnits = 3;
                        break;
                    case 3:
                        Configuration.FetchBackwardsDateSpanUnits = 6;
                        break;
                    case 6:
                        Configuration.FetchBackwardsDateSpanUnits = 12;
                        break;
                    case 12:
                        Configuration.FetchBackwardsDateSpanUnits = 24;
                        break;
                    default:
                        Configuration.FetchBackwardsDateSpanUnits = -1;
                        RxMessageBus.SendMessage(MessageType.Error, "OverflowScrolling_MessageType");
                        break;
                }

                this.UpdateReleaseToFetchBackwardsMessage();
                GetMatchProgram.Execute().Subscribe();
            }
        }

        private void ShowMatches(List<UnifiedMatch> matches, bool showTimeAndRowPool = false, bool fetchfoward = false, bool fetchbackwards = false)
        {
            // A null or empty list goes to ShowNoMatches and leaves Items unchanged.
            if (matches.NotNullAndAny())
            {
                Items = matches;

                var identifier = TileIdentifier.MatchProgram;
                // Groups the matches by their MatchDate property into sections titled by month and
                // year.
                var items = ListItemModelFactory.Wrap(matches, "MatchDate", identifier, new ListItemTileConfiguration(identifier) { ShowVisualClickEffect = false },
                                                      new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                // Works on the flattened rows so that every tile gets the same match-program
                // configuration, while only the first row of each section gets a header.
                items.Flatten().With(flat =>
                                     {
                                         flat.ForEach(x =>
                                                      {
                                                          x.TileConfiguration = new MatchProgramTileConfiguration(TileIdentifier.MatchProgram)
                                                                                .SetTrimTileHeightIOS()
                                                                                .SetShowRowPool(showTimeAndRowPool)
                                                                                .SetShowVisualClickEffect(false);

                                                          if (x.Section.IsFirstItem)
                                                          {
                                                              // The section header uses a gray bar with black text
                                                              // and the title of the section.
                                                              x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                                                              {
                                                                  BarColorInfo = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                                                  TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo,
                                                                  Title = x.Section.Title
                                                              };
                                                          }

                                                          x.ShowVisualClickEffect = false;
                                                      });

                                         // The index is computed against Items and applied to the
                                         // flattened rows, so this relies on the rows keeping the
                                         // order of Items.
                                         var selectedMatchIndex = MatchProgramUtils.GetMatchIndex(Items, Configuration.InitialDisplayMatchId);

                                         ListInitialDisplayedItem = flat[selectedMatchIndex];
                                     });

                // Assigned after the row edits, so the view receives the fully configured
                // sections.
                SectionedListItems = items;
            }
            else
            {
                ShowNoMatches();
            }
        }

        private void ShowNoMatches(bool isError = false)
        {
            // When backward fetching is still possible, the text adds a hint to pull down and
            // release to search earlier matches.
            var matchesText = Configuration.CanFetchBackwards ? "Der er ingen kampe \n\nTræk ned og slip et vilkårligt sted på skærmen for at søge efter tidligere kampe" : "Der er ingen kampe";

            // Replaces the whole list with a single no-data description section.
            SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(matchesText);
        }
    }
}
