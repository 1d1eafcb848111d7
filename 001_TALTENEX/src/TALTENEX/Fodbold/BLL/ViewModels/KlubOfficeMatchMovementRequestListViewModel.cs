/*
 * Fetches the match movement requests for one club, shows them as a list of match tiles sectioned
 * by month, and opens a detail page when a tile is tapped. The club access passed to the
 * constructor is required: if it is null, the view closes on start and no header is built.
 * LoadList first awaits the fetch, which stores its result in MatchMovementRequestList, and then
 * BuildList reads that field to fill SectionedListItems, so the fetch must finish before the
 * build. A failed fetch leaves an empty list and sets DidFailLoadingList, and BuildList then shows
 * the failure message instead of the no-data message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using static System.AppPageManager;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Text;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class KlubOfficeMatchMovementRequestListViewModel : KlubOfficeListViewModelBase
    {
        /// <summary>
        /// Backing field for the last fetched list. BuildList reads this field directly rather than
        /// the value that LoadList receives.
        /// </summary>
        private List<MatchMovementRequestModel> _matchMovementRequestList;

        public List<MatchMovementRequestModel> MatchMovementRequestList
        {
            get => _matchMovementRequestList;
            // RaiseAndSetIfChanged stores the value and raises a property change only when the new
            // value differs from the old one.
            set => this.RaiseAndSetIfChanged(ref _matchMovementRequestList, value);
        }

        /// <summary>
        /// Shown as the single no-data row when the list is empty and the last fetch did not fail.
        /// </summary>
        const string NoRequestsMessage = "Ingen anmodninger om kampflytninger at vise";
        private ClubAccessModel _clubAccess;

        public KlubOfficeMatchMovementRequestListViewModel(ClubAccessModel clubAccess)
        {
            _clubAccess = clubAccess;

            AnalyticsTrackingSegment = TrackingAppSegment.KO;
        }

        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();

            // Without club access there is nothing to load, so the view asks to close before any
            // header is built.
            if (_clubAccess == null)
            {
                RequestCloseView();
                return;
            }

            InitPageHeaderItems();
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Only resumes after the first one reload the list here.
            if (firstResume == false)
            {
                LoadList();
            }
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Taps are ignored unless the payload is a UnifiedMatch whose Attachment is a
            // MatchMovementRequestModel, which is how BuildList wraps each request.
            if (listItem.Payload is UnifiedMatch match)
            {
                if (match.Attachment is MatchMovementRequestModel movementRequest)
                {
                    RequestPage(new KlubOfficeMatchMovementRequestPageRequest(movementRequest, _clubAccess));
                }
            }
        }

        protected override void InitPageHeaderItems()
        {
            // The header is built once, and existing PageHeaderItems mean it is already in place.
            if (PageHeaderItems != null || _clubAccess == null)
            {
                return;
            }

            var tileModels = new List<TileModel>();

            var configuration = new PersonPageHeaderConfiguration
            {
                ImageUrl   = _clubAccess.ClubLogoUrl,
                Title      = _clubAccess.ClubName,
                Summary    = ViewSubtitle
            };

            tileModels.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras         = configuration
            });

            tileModels.Add(new TileModel
            {
                CellIdentifier      = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            PageHeaderItems = tileModels;
        }

        /// <summary>
        /// Being async void, callers cannot await it. The returned list is discarded because
        /// BuildList works from the stored field.
        /// </summary>
        public async void LoadList()
        {
            await GetListMatchMovementRequestImpl();
            BuildList();
        }

        private void BuildList()
        {
            void ShowNoData() => SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(NoRequestsMessage);

            if (_matchMovementRequestList.NotNullAndAny())
            {
                // Wraps the requests as UnifiedMatch items in MatchProgram tiles with the click
                // effect off, keyed on MatchDate, with section titles formatted as month and year.
                List<List<ListItemModel>> sections = ListItemModelFactory.Wrap(
                    UnifiedMatch.From(_matchMovementRequestList)
                    , nameof(UnifiedMatch.MatchDate)
                    , TileIdentifier.MatchProgram
                    , new MatchProgramTileConfiguration().SetShowVisualClickEffect(false)
                    , new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

                // Walks every item across all sections and adds a supplementary line showing the
                // request's new playing time. The null-conditional calls skip this step if Wrap or
                // Flatten returns null.
                sections?.Flatten()?.ForEach(x =>
                {
                    // Recovers the source request by comparing each stored request with the item's
                    // attachment using ==.
                    MatchMovementRequestModel sourceRequest = _matchMovementRequestList.Find(y => y == (x.Payload as UnifiedMatch).Attachment);

                    if (sourceRequest != null)
                    {
                        x.SupplementaryText = new[]
                        {
                            new AttributedTextItem
                            {
                                Text = "Nyt spilletidspunkt: " + sourceRequest.MatchDateTime.FormatDayMonthTimeVerboseShort(),
                                TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                                TextSize = 12,
                                FontWeight = SystemFontWeight.Regular
                            }
                        };
                    }
                });

                SectionedListItems = sections;
            }
            else
            {
                // Set by GetListMatchMovementRequestImpl when the service returns null.
                if (DidFailLoadingList)
                {
                    SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(FailedLoadingListMessage);
                }
                else
                {
                    ShowNoData();
                }
            }
        }

        private async Task<List<MatchMovementRequestModel>> GetListMatchMovementRequestImpl()
        {
            // The busy indicator is shown only when no requests are loaded yet. For example, a
            // reload with three requests already listed refreshes without the indicator.
            bool freshLoad = MatchMovementRequestList.NullOrEmpty();

            if (freshLoad)
            {
                IsBusy = true;
            }

            var result = await ServiceAPI.KlubOffice.GetListMatchMovementRequest(_clubAccess.FodaClubId);

            if (freshLoad)
            {
                IsBusy = false;
            }

            if (result != null)
            {
                MatchMovementRequestList = result;
            }
            else
            {
                // A null result is replaced by an empty list so BuildList has something to read,
                // and the failure flag picks the error message.
                MatchMovementRequestList = new List<MatchMovementRequestModel>();

                DidFailLoadingList = true;
            }

            return result;
        }
    }
}
