/*
 * Loads a club's practice match requests from the KlubOffice service, drops incomplete records,
 * and shows the rest as list items grouped into month sections, each with a level and request-date
 * caption. The view lifecycle drives it: starting the view builds the header tiles, and every
 * resume after the first reloads the list. The date-range picker sheet holds the chosen range in a
 * pending field. Only when the session ends uncancelled with changed values is the range stored
 * and the list fetched again. Selecting an item opens a detail page for the request attached to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using AlreTor.BLL;
using AlreTor.BLL.Text;
using AlreTor.BLL.Utilities;
using ReactiveUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficePracticeMatchRequestListViewModel : KlubOfficeListViewModelBase
    {

        #region Properties

        private List<PracticeMatchRequestModel> _practiceMatchRequestList;
        public List<PracticeMatchRequestModel> PracticeMatchRequestList
        {
            get => _practiceMatchRequestList;
            // Change notification is raised only when a different list reference is assigned, so
            // bindings update on each new list from the service rather than on edits made inside
            // the list.
            set => this.RaiseAndSetIfChanged(ref _practiceMatchRequestList, value);
        }
        #endregion

        #region Constructor

        public KlubOfficePracticeMatchRequestListViewModel(ClubAccessModel clubAccess)
        {
            _clubAccess = clubAccess;
            AnalyticsTrackingSegment = TALTENEX.Fodbold.BLL.TrackingAppSegment.KO;
        }
        #endregion

        #region KOListViewModelBase

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            InitPageHeaderItems();
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // The first resume loads nothing; every later resume refetches, so returning to the
            // view shows current data.
            if (!firstResume)
            {
                LoadList();
            }
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // A page opens only when the item's payload is a UnifiedMatch whose attachment is a
            // PracticeMatchRequestModel; any other item is ignored here.
            if (listItem.Payload is UnifiedMatch match && match.Attachment is PracticeMatchRequestModel request)
            {
                RequestPage(new KlubOfficePracticeMatchRequestPageRequest(request, _clubAccess));
            }
        }

        protected override void InitPageHeaderItems()
        {
            // Once PageHeaderItems is set, later calls keep the existing header instead of
            // rebuilding it.
            if (PageHeaderItems == null)
            {
                var headerItems = new List<TileModel>();

                var tournamentHeaderExtras = new PersonPageHeaderConfiguration
                {
                    ImageUrl = _clubAccess.ClubLogoUrl,
                    Title = _clubAccess.ClubName,
                    Summary = ViewSubtitle
                };

                headerItems.Add(new TileModel
                {
                    CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                    Extras = tournamentHeaderExtras
                });

                headerItems.Add(new TileModel
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                });

                PageHeaderItems = headerItems;
            }
        }

        private const string NoRequestsMessage = "Ingen anmodninger om træningskampe at vise";
        private readonly ClubAccessModel _clubAccess;
        private DateTime _dateFrom;
        private DateTime _dateTo;

        public async void LoadList()
        {
            {
                // The fetch runs only for a local user with a positive UserID; otherwise BuildList
                // works with whatever list is already held.
                if (AuthorizationUtils.LocalUser.UserID > 0)
                {
                    await GetListPracticeMatchRequestImpl();
                }

                // In dev debug mode, an empty or missing result is replaced by three dummy
                // requests so the list has rows to show.
                if (Global.IsDevDebug && PracticeMatchRequestList.NullOrEmpty())
                {
                    PracticeMatchRequestList = ObjectUtils.GetDummyObjects<PracticeMatchRequestModel>(3);
                }

                BuildList();
            }
        }

        /// <summary>
        /// Picks one of three outcomes: rows when requests exist, the failure message when the last
        /// fetch failed, and otherwise the no-requests message.
        /// </summary>
        private void BuildList()
        {
            if (PracticeMatchRequestList.NotNullAndAny())
            {
                var unifiedMatches = UnifiedMatch.From(PracticeMatchRequestList, _clubAccess.ClubName);

                var sectionedListItems = ListItemModelFactory.Wrap(
                    unifiedMatches,
                    nameof(UnifiedMatch.MatchDate),
                    TileIdentifier.MatchProgram,
                    new MatchProgramTileConfiguration().SetShowVisualClickEffect(false),
                    new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                sectionedListItems?.Flatten()?.ForEach(x =>
                {
                    // Each flattened row is matched back to its source request by comparing it
                    // with the UnifiedMatch attachment, so the caption comes from the same request
                    // the row was built from.
                    var request = PracticeMatchRequestList.Find(y => y == (x.Payload as UnifiedMatch).Attachment);
                    if (request != null)
                    {
                        // A caption appears only when the level name has visible characters;
                        // otherwise it is null and no caption is shown. For a level "A" the
                        // caption reads "Niveau: A", a line break, then "Anmodningsdato: "
                        // followed by the creation date in semibold, formatted with "-".
                        x.SupplementaryText = request.LevelName.HasVisibleCharacters()
                            ? new[]
                            {
                            new AttributedTextItem
                            {
                                Text = $"Niveau: {request.LevelName}",
                                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                                TextSize = 12,
                                FontWeight = SystemFontWeight.Regular
                            },
                            AttributedTextItem.Newline,
                            new AttributedTextItem
                            {
                                Text = "Anmodningsdato: ",
                                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                                TextSize = 12,
                                FontWeight = SystemFontWeight.Regular
                            },
                            new AttributedTextItem
                            {
                                Text = request.Created.FormatDateDDMMYYYY("-"),
                                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                                TextSize = 12,
                                FontWeight = SystemFontWeight.SemiBold
                            }
                            }
                            : null;
                    }
                });

                SectionedListItems = sectionedListItems;
            }
            else if (DidFailLoadingList)
            {
                // DidFailLoadingList is set only in the fetch when the service returns null.
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(FailedLoadingListMessage);
            }
            else
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(NoRequestsMessage);
            }
        }
        #endregion

        #region Filter Search

        public void BeginFilterList()
        {
            // Ticks of 0 means the field still holds default(DateTime), that is, no range has been
            // applied yet. The picker then opens from today's midnight to the same day next month.
            DateTime dateFrom = (_dateFrom.Ticks > 0) ? _dateFrom : DateTime.Now.Midnight();
            DateTime dateTo = (_dateTo.Ticks > 0) ? _dateTo : dateFrom.AddMonths(1);

            // Android gets a short hint; other platforms get the full explanation that the search
            // is made on the request date.
            RequestDateRangePickerSheet(dateFrom, dateTo, new InfoBoxViewInteraction($"{(Global.AppPlatform.IsAndroid() ? "Søg på ANMODNINGSDATO" : "Her har du mulighed for at afgrænse søgningen indenfor et datområde. Søgningen foretages på baggrund af ANMODNINGSDATOEN.")}"));

            OnDateRangePickerSheetValueChanged = dates =>
            {
                // Picker changes are only buffered here; nothing is fetched until the session
                // completes.
                _pendingDateChanges = (dates.Item1, dates.Item2);
            };

            OnPickerSheetSessionCompleted = (x) =>
            {
                if (!x.wasCancelled && x.valuesChanged && _pendingDateChanges.HasValue)
                {
                    ApplyListFilter(_pendingDateChanges.Value.StartDate, _pendingDateChanges.Value.EndDate);
                }
                // The buffer is cleared on every completion, so values from a cancelled session
                // cannot carry over into the next one.
                _pendingDateChanges = null;
            };
        }
        private (DateTime StartDate, DateTime EndDate)? _pendingDateChanges;

        private async void ApplyListFilter(DateTime startDate, DateTime endDate)
        {
            // The range is stored before the fetch because GetListPracticeMatchRequestImpl reads
            // _dateFrom and _dateTo.
            _dateFrom = startDate;
            _dateTo = endDate;

            await GetListPracticeMatchRequestImpl();
            BuildList();
        }
        #endregion

        #region Service API

        private async Task<List<PracticeMatchRequestModel>> GetListPracticeMatchRequestImpl()
        {
            // The busy indicator shows only when no list is held yet, so a refresh or a filter
            // change over existing rows does not show it.
            bool freshLoad = PracticeMatchRequestList.NullOrEmpty();

            if (freshLoad)
            {
                IsBusy = true;
            }

            // Until a filter is applied, both dates are default(DateTime) and are passed to the
            // service unchanged.
            List<PracticeMatchRequestModel> practiceMatchRequestList = await ServiceAPI.KlubOffice.GetListPracticeMatchRequest(_clubAccess.FodaClubId, _dateFrom, _dateTo);

            if (freshLoad)
            {
                IsBusy = false;
            }

            if (practiceMatchRequestList != null)
            {
                // Only requests with a positive Id, set Created and MatchDateTime values, and a
                // visible opponent team name are kept.
                PracticeMatchRequestList = practiceMatchRequestList.Where(x => x.Id > 0
                                                    && x.Created.Ticks > 0
                                                    && x.MatchDateTime.Ticks > 0
                                                    && x.OpponentTeamName.HasVisibleCharacters()).ToList();
            }
            else
            {
                // A null result counts as a failure: the list becomes empty and the flag makes
                // BuildList show the failure message.
                PracticeMatchRequestList = new List<PracticeMatchRequestModel>();
                DidFailLoadingList = true;
            }

            // The unfiltered service result is returned, not the filtered
            // PracticeMatchRequestList; the callers in this class do not use the return value.
            return practiceMatchRequestList;
        }
        #endregion
    }
}
