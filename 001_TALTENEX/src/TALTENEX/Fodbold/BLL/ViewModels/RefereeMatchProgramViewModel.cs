/*
 * Shows a referee's own match program for a date window that starts today and spans 14 days. It
 * asks a DTO for the referee's assignments in that window and groups the results into list
 * sections by month. The list-refresh callback and the date range picker both store new dates in
 * _startDate/_endDate and then run the FetchMatchProgram command, so each refresh goes through the
 * same fetch logic. Results arrive later through the DTO's completion or failure event, which
 * clears the busy flag and sets either list items or a no-data message. A header button raises
 * TriggerICal so the view can export the program to a calendar.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Main ViewModel for Match Program for Referee
    /// </summary>
    public class RefereeMatchProgramViewModel : ViewModelBase
    {
        private long userPersonId;

        private DateTime _startDate, _endDate;
        /// <summary>
        /// Holds the last range chosen in the picker sheet. It is applied only when the sheet
        /// closes with a range that differs from the current one. Null means nothing was chosen.
        /// </summary>
        private (DateTime, DateTime)? _pendingDateRange;
        int dateSpanDays;
        int dateSpanUnitsBackwards;

        private List<string> groupHeaders = null;
        private List<List<UnifiedMatch>> matchProgram = null;

        private ErrorInfo dalError;
        private string noResultMessage;

        private int numItems = 0;

        /// <summary>
        /// Counts the fetches started by this instance. Only the first fetch loads the sponsor
        /// banners.
        /// </summary>
        private int fetchCount = 0;

        string dataTransferErrorMessage = string.Format(TXT.Get("data_transfer_error_message_"), TXT.Get("the_matchprogram").ToLower());

        #region Properties -------------------------------------------------------------------------
        public ReactiveCommand<Unit, Unit> FetchMatchProgram { get; private set; }

        public List<List<UnifiedMatch>> MatchProgram
        {
            get => matchProgram;
            set => this.RaiseAndSetIfChanged(ref matchProgram, value);
        }

        public List<string> GroupHeaders
        {
            get => groupHeaders;
            set => this.RaiseAndSetIfChanged(ref groupHeaders, value);
        }

        /// <summary>
        /// Used to notify listeners (View)
        /// </summary>
        bool? _triggerICal = null;
        /// <summary>
        /// The calendar button sets this to true and then back to null. RaiseAndSetIfChanged only
        /// notifies when the value changes, so the reset to null lets every press notify listeners
        /// with true again.
        /// </summary>
        public bool? TriggerICal
        {
            get => _triggerICal;
            set => this.RaiseAndSetIfChanged(ref _triggerICal, value);
        }

        /// <summary>
        /// This is built from the current fields on each read. The page header copies it once, when
        /// InitPageHeaderItems runs.
        /// </summary>
        public string DateIntervalInfoMessage => $"Dit kampprogram for datointervallet{Environment.NewLine}{_startDate:dd-MM-yyyy} til {_endDate:dd-MM-yyyy}";

        public ErrorInfo DalError
        {
            get => dalError;
            set => this.RaiseAndSetIfChanged(ref dalError, value);
        }

        public long PersonID => userPersonId;

        /// <summary>
        /// Like EndDate, this setter writes the field directly and raises no change notification.
        /// </summary>
        public DateTime StartDate
        {
            get => _startDate;
            set => _startDate = value;
        }

        public DateTime EndDate
        {
            get => _endDate;
            set => _endDate = value;
        }

        public int AddedItemsOnBackwardsLoad { get; private set; }

        public List<List<ListItemModel>> SectionedMatchProgram { get; set; }
        #endregion Properties ----------------------------------------------------------------------

        /// <summary>
        /// The initial window runs from now to 14 days ahead. ListRefresh.CustomImplementation
        /// tells the refresh machinery that this class handles refreshes itself, through
        /// OnAssociatedListRefresh.
        /// </summary>
        public RefereeMatchProgramViewModel() : base(suppressSync: true)
        {
            UserAccount user = LocalUser;
            userPersonId = user.PersonId;

            dateSpanDays = 14;

            DateTime dtm = DateTime.Now;
            _startDate = dtm;
            _endDate = _startDate.AddDays(dateSpanDays);
            ViewTitle = TXT.Get("my_matchprogram");

            InitPageHeaderItems();
            // The task this command wraps returns once the request has been sent. The data is
            // applied later, by the event subscription inside FetchMatchProgramImpl.
            FetchMatchProgram = ReactiveCommand.CreateFromTask(_ => FetchMatchProgramImpl());
            GetUserContent();

            ConfigureListRefresh();
            ListRefresh.CustomImplementation = true;

            AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        /// <summary>
        /// Takes the new window from the refresh control, broadcasts a header-update message with a
        /// null payload, and runs the fetch. Because the command finishes as soon as the request is
        /// sent, endRefresh is called before the results are shown.
        /// </summary>
        public override async void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
        {
            RxMessageBus.SendMessage<object>(null, "UpdateRefereeMatchProgramHeader");

            _startDate = dateTimes.Item1;
            _endDate = dateTimes.Item2;

            await FetchMatchProgram.Execute();

            endRefresh?.Invoke();
        }

        protected override void InitPageHeaderItems()
        {
            List<TileModel> headerItems = new List<TileModel>();

            #region PageHeaderControl
            var controlConfig = new PageHeaderConfiguration
            {
                Title = ViewTitle ?? "",
                Summary = DateIntervalInfoMessage ?? "",
                SummaryTextAlignment = TextAlignment.Center
            };
            var btnGroupConfig = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                [
                    new ButtonConfiguration()
                    .SetText("Føj til kalender")
                    .SetIconBundleResource("MO_Calendar_Add_80")
                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                    .SetAction(() =>
                    {
                        // Calendar export needs the user content loaded by GetUserContent. Until
                        // that content exists, the user gets an alert and no trigger is raised.
                        if (UserContent == null)
                        {
                            ShowAlertDialog("Kampprogram til kalender kan ikke bestilles i øjeblikket. Prøv igen senere.", TXT.Info, TXT.Ok);
                            return;
                        }

                        TriggerICal = true;
                        TriggerICal = null;
                    })
                ]);
            btnGroupConfig.Separators = ButtonGroupConfiguration.Separator.All;
            controlConfig.ChildControlConfigurations.Add(btnGroupConfig);

            headerItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = controlConfig
            });
            #endregion PageHeaderControl

            headerItems.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                Sponsor = new Sponsor.SponsorInfo(SponsorBannerType.Referee)
            });

            PageHeaderItems = headerItems;
        }

        private async Task<Unit> FetchMatchProgramImpl()
        {
            // Incremented before the check below, so the first fetch sees 1 and loads the sponsor
            // banners exactly once.
            fetchCount++;

            AlreTor.BLL.RxUI.RxInteraction.Command.HideInlineView();
            IsBusy = true;
            #region Sponsor logo adder
            if (fetchCount == 1) await GetSponsorBannerModels.Execute(new Sponsor.SponsorInfo(SponsorBannerType.Referee));
            #endregion

            DateTimeSpan dts = new DateTimeSpan(_startDate, _endDate);

            #region Subscriptions
            var dto = new RefMatchProgramDTO();
            IDisposable subscription = null;
            // Listens for whichever of the DTO's OnComplete or OnFailure events fires. Handling is
            // moved onto the synchronization context captured here, so the UI-bound properties are
            // set on the caller's thread. The variable is declared first so the handler can
            // dispose its own subscription.
            subscription = Observable.Merge(
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(BaseDTO.OnComplete)),
                    Observable.FromEventPattern<DtoEventArgs>(dto, nameof(BaseDTO.OnFailure)))
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(result =>
                {
                    IsBusy = false;

                    switch (result.EventArgs.EventName)
                    {
                        case "OnComplete":
                            // An empty or null result replaces the list with a no-data section
                            // instead of an empty list.
                            if (dto.ListOutput.NullOrEmpty())
                            {
                                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(string.Format(TXT.Get("fetch_backwards_simple")));
                                break;
                            }

                            // Display texts must be filled in before conversion, because
                            // UnifiedMatch.From reads the formatted DTO entries.
                            dto.ListOutput.ForEach(FormatCellTexts);

                            var myMatchProgram = UnifiedMatch.From(dto.ListOutput);

                            #region Only for preview
                            // Each AddRange doubles the list, so four calls give 16 copies of
                            // every match (2, 4, 8, 16) in dev-debug builds.
                            if (Global.IsDevDebug)
                            {
                                myMatchProgram.AddRange(myMatchProgram);
                                myMatchProgram.AddRange(myMatchProgram);
                                myMatchProgram.AddRange(myMatchProgram);
                                myMatchProgram.AddRange(myMatchProgram);
                            }
                            #endregion

                            // Groups the matches by MatchDate into sections titled by month and
                            // year. Cells show no visual click effect.
                            SetListItems(
                                ListItemModelFactory.Wrap
                                (
                                    myMatchProgram,
                                    nameof(UnifiedMatch.MatchDate),
                                    TileIdentifier.MatchProgramReferee,
                                    new ListItemTileConfiguration(TileIdentifier.MatchProgramReferee) { ShowVisualClickEffect = false },
                                    new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear)
                                )
                            );
                            break;

                        case "OnFailure":
                            // On failure the counters are reset, SectionedMatchProgram becomes a
                            // single empty section, and MatchProgram becomes empty.
                            AddedItemsOnBackwardsLoad = 0;
                            numItems = 0;
                            SectionedMatchProgram = new List<List<ListItemModel>>() { new List<ListItemModel>() };
                            AddNoDataDescriptionItem(TXT.Get("data_transfer_error_message"));
                            MatchProgram = new List<List<UnifiedMatch>>();
                            break;
                    }

                    // Each fetch creates its own DTO and subscription. Disposing after the first
                    // event keeps handlers from earlier fetches from piling up.
                    subscription.Dispose();
                    AddedItemsOnBackwardsLoad = 0;
                    numItems = 0;
                });
            #endregion Subscriptions

            // The subscription must exist before this call so that no completion event is missed.
            dto.GetRefMatchProgram(userPersonId, dts.From, dts.To);

            // Completes at once with Unit, without waiting for either DTO event.
            return await Observable.Return(Unit.Default);
        }

        private void AddNoDataDescriptionItem(string description)
        {
            // Appends to the first section only when SectionedListItems has at least one section;
            // otherwise it does nothing.
            if (SectionedListItems.NotNullAndAny())
                SectionedListItems[0].Add(ListItemModelFactory.NoDataDescription.Item(description));
        }

        private void FormatCellTexts(RefMatchProgramDTO mp)
        {
            IRefereeMatchProgramItem item = null;

            // Starts with every day and text field set to empty, so any field whose try block
            // below throws stays empty instead of keeping an old value.
            mp.DisplayDayName = mp.DisplayDayNumber = mp.DisplayText1 = mp.DisplayText2 = mp.DisplayText3 = mp.DisplayText4 = string.Empty;

            if (mp.IsMatch)
            {
                item = mp.RefereeMatch;

                // Each field is set in its own try block, so missing data on one field does not
                // stop the others. If the item is neither a match nor a round, item stays null,
                // every shared step below throws and is caught, and those texts stay empty.
                try { (item as RefMatchDTO).With(x => mp.DisplayText2 = string.Format("{0} - {1}", x.HomeTeamName, x.AwayTeamName)); } catch (Exception) { }
                try { mp.DisplayText3 = "Kl. " + mp.RefereeMatch.DateTime.ToString("HH:mm"); } catch (Exception) { }
                try { mp.DisplayText4 = mp.RefereeMatch.FieldName.HasVisibleCharacters() ? $"{mp.RefereeMatch.StadiumName}, {mp.RefereeMatch.FieldName}" : mp.RefereeMatch.StadiumName; } catch (Exception) { }
                // The state text is set only when both names are visible, for example "short name
                // (full name)".
                try { if (mp.RefereeMatch.MatchStateName.HasVisibleCharacters() && mp.RefereeMatch.MatchStateShortName.HasVisibleCharacters()) mp.DisplayText5 = mp.RefereeMatch.MatchStateShortName + " (" + mp.RefereeMatch.MatchStateName + ")"; } catch (Exception) { }
            }
            else if (mp.IsRound)
            {
                item = mp.RefereeRound;

                try { (item as RefRoundDTO).With(x => mp.DisplayText2 = x.StadiumName); } catch (Exception) { }
                // The match count chooses the singular text only for exactly 1. A round with 3
                // matches shows "3" followed by the plural text.
                try { (item as RefRoundDTO).With(x => mp.DisplayText3 = $"Kl. {x.TimeFrom} - {x.TimeTo}{Environment.NewLine}{x.NoOfMatches} {(x.NoOfMatches != 1 ? TXT.Get("matches") : TXT.Get("match"))}"); } catch (Exception) { }
                try { mp.DisplayText4 = mp.RefereeRound.FieldName; } catch (Exception) { }
            }

            // This runs for both matches and rounds, using whichever item was picked above.
            try { mp.DisplayText1 = item.RowName +" "+item.PoolName; } catch (Exception) { }
            try { mp.DisplayText6 = item.RefereeRoleName; } catch (Exception) { }
            try { mp.DisplayDayNumber = item.DateTime.Day.ToString(); } catch (Exception) { }
            // DayOfWeek counts from Sunday as 0, so the short Danish day-name array is indexed
            // with Sunday first.
            try { mp.DisplayDayName = Helper.DateHelper.DanishDayNamesShort[(int)item.DateTime.DayOfWeek]; } catch (Exception) { }
        }

        private void PickDateRange()
        {
            // The sheet opens with the current window. The handlers set below decide what happens
            // to the picked values.
            RequestDateRangePickerSheet(_startDate, _endDate);

            OnDateRangePickerSheetValueChanged = dates => _pendingDateRange = dates;
            OnDateRangePickerSheetDismissed = () =>
            {
                // Ticks are compared, so a window identical to the current one does not start a
                // new fetch.
                if (_pendingDateRange != null && (_pendingDateRange.Value.Item1.Ticks != _startDate.Ticks || _pendingDateRange.Value.Item2.Ticks != _endDate.Ticks))
                {
                    RxMessageBus.SendMessage<object>(null, "UpdateRefereeMatchProgramHeader");

                    _startDate = _pendingDateRange.Value.Item1;
                    _endDate = _pendingDateRange.Value.Item2;
                    // Execute returns a cold observable, so Subscribe is what actually starts the
                    // fetch.
                    FetchMatchProgram.Execute().Subscribe();
                }

                // Cleared on every dismissal, so the next opening of the sheet does not reuse an
                // old selection.
                _pendingDateRange = null;
            };
        }
    }
}
