/*
 * Shows the signed-in referee's absences as a list grouped by month and year, with a page header
 * that opens the absence editor. The constructor runs Init without awaiting it. Init creates the
 * fetch command, reads the person id and builds the header and footer, then waits for the referee
 * info. The add button stays blocked until that info has loaded. A "RefereeAbsenceListDirty"
 * message only sets IsDirty; the reload happens on the next OnAssociatedViewResume.
 * FetchAbsenceList formats each returned item's display texts before wrapping the items into
 * sections.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.ErrorHandling;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class RefereeAbsenceViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Stays 0 if no local user existed when Init ran. It is the id sent with GetRefAbsence.
        /// </summary>
        private long userPersonId;
        #endregion

        #region Reactive Property Backing Fields
        private List<List<RefAbsenceDTO>>? _absenceList;
        private List<string>? _groupHeaders;
        private ErrorInfo? _dalError;
        #endregion

        #region ReactiveUI Commands
        public ReactiveCommand<Unit, Unit>? FetchAbsenceListCommand { get; private set; }
        #endregion

        #region Reactive Properties
        public List<List<RefAbsenceDTO>>? AbsenceList
        {
            get { return _absenceList; }
            set { this.RaiseAndSetIfChanged(ref _absenceList, value); }
        }

        public List<string>? GroupHeaders
        {
            get { return _groupHeaders; }
            set { this.RaiseAndSetIfChanged(ref _groupHeaders, value); }
        }

        public ErrorInfo? DalError
        {
            get { return _dalError; }
            set { this.RaiseAndSetIfChanged(ref _dalError, value); }
        }
        #endregion

        #region Public Properties
        public bool IsTALTENEXReferee { get; set; }
        public bool IsRefExaminer { get; set; }
        #endregion

        #region Additional Properties
        /// <summary>
        /// Set at the end of Init, after the referee info request finishes, even when that result
        /// did not parse. In that case both referee flags stay false.
        /// </summary>
        private bool _refInfoLoaded;
        #endregion

        #region Constructors
        public RefereeAbsenceViewModel()
        {
            this.ViewTitle = TXT.Get("absence");
            this.Init();
            // The handler only flags the list; fetching is deferred until the view resumes.
            RxMessageBus.Listen<bool>("RefereeAbsenceListDirty").Subscribe(x =>
            {
                IsDirty = true;
            });
        }
        #endregion

        #region Public Methods
        public override void OnAssociatedViewResume(bool firstResume)
        {
            // A ReactiveCommand's Execute observable does nothing until it is subscribed, hence
            // the empty Subscribe. The flag is cleared right away, so a second resume does not
            // fetch again.
            if (this.IsDirty)
            {
                this.FetchAbsenceListCommand.Execute().Subscribe();
                this.IsDirty = false;
            }
            base.OnAssociatedViewResume(firstResume);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Because Init is async void, the constructor returns once the first await is reached. The
        /// fetch command and the header are created before that point, so they exist as soon as
        /// construction ends.
        /// </summary>
        async void Init()
        {
            this.FetchAbsenceListCommand = ReactiveCommand.Create(FetchAbsenceList);

            var localUser = Auth.AuthorizationUtils.LocalUser;
            if (localUser != null)
            {
                userPersonId = localUser.PersonId;
            }

            InitPageHeaderItems();
            InitPageFooterItems();

            var infoResult = await DAL.AppService.API.ServiceAPI.Referee.GetRefInfo(AuthorizationUtils.LocalPerson.ID);
            // The referee flags change only when the result parsed and holds a single record.
            if (infoResult.Parsed && infoResult.Single != null)
            {
                this.IsTALTENEXReferee = infoResult.Single.IsTALTENEXReferee;
                this.IsRefExaminer = infoResult.Single.IsRefExaminer;
            }

            _refInfoLoaded = true;
            this.AnalyticsTrackingSegment = TrackingAppSegment.DG;
        }

        /// <summary>
        /// Set by the view to open the editor. The header button invokes it only after referee info
        /// has loaded.
        /// </summary>
        public Action AddAbsenceTrigger { get; set; }

        protected override void InitPageHeaderItems()
        {
            // The header is built once; later calls keep the existing items.
            if (this.PageHeaderItems != null)
                return;

            var pageHeaderItems = new List<TileModel>();

            // Person header
            var personPageHeaderConfiguration = new PersonPageHeaderConfiguration
            {
                Person = Auth.AuthorizationUtils.LocalPerson,
                Title = TXT.Get("absence")
            };
            // The person header is the first tile, and the sponsor tile is added after it.
            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.PersonPageHeader.ToString(), Extras = personPageHeaderConfiguration });

            var buttonGroup = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                AlreTor.BLL.Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                  new ButtonConfiguration().SetText("Tilføj fravær").SetIconBundleResource("MO_Calendar_Add_80").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(() =>
              {
                  // Blocks opening the editor until the referee info is loaded, because the editor
                  // needs IsTALTENEXReferee to pick the union.
                  if (!_refInfoLoaded)
                  {
                      ShowAlertDialog("Dommer data er ved at blive hentet. Prøv igen om nogle få sekunder.", TXT.Info, TXT.Ok);
                      return;
                  }
                  this.AddAbsenceTrigger?.Invoke();
              })
              );
            // The button group appears inside the person header tile, not as a tile of its own.
            personPageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroup);

            pageHeaderItems.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), Sponsor = new SponsorInfo(SponsorBannerType.Referee) });

            this.PageHeaderItems = pageHeaderItems;
        }

        private void FetchAbsenceList()
        {
            // The inline view is hidden and the busy flag raised, and busy is cleared on whichever
            // event arrives first.
            RxInteraction.Command.HideInlineView();
            this.IsBusy = true;
            RefAbsenceDTO dto = new RefAbsenceDTO();
            IDisposable subscription = null;
            subscription = Observable.Merge(Observable.FromEventPattern<DtoEventArgs>(dto, "OnComplete"),
                Observable.FromEventPattern<DtoEventArgs>(dto, "OnFailure"))
            .ObserveOn(SynchronizationContext.Current).Subscribe((result) =>
            {
                this.IsBusy = false;
                switch (result.EventArgs.EventName)
                {
                    case "OnComplete":
                        // A null or empty result becomes a single section containing one no-data
                        // message.
                        if (dto.ListOutput.NullOrEmpty())
                        {
                            this.SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("your", "absence_list", "is", "empty"));
                        }
                        else
                        {
                            dto.ListOutput.ForEach(x => FormatCellTexts(x));
                            // Items are grouped into sections by DateFrom, titled by month and
                            // year. Every tile is then given a gray background.
                            var list = ListItemModelFactory.Wrap(dto.ListOutput, nameof(RefAbsenceDTO.DateFrom), TileIdentifier.RefereeAbsenceListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                            list.Flatten().ForEach(x =>
                            {
                                x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.RefereeAbsenceListItem) { CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo };
                            });
                            this.SetListItems(list);
                        }
                        break;
                    case "OnFailure":
                        // On failure the list is replaced by one gray no-data cell carrying the
                        // transfer error text; no dialog is shown.
                        SectionedListItems = new List<List<ListItemModel>> { new List<ListItemModel> { new ListItemModel { CellIdentifier = TileIdentifier.NoDataDescription.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo, Extras = TXT.Get("data_transfer_error_message") } } };
                        break;
                }
                subscription.Dispose();
            });
            // The request starts after the subscription exists, so the completion event is not
            // missed.
            dto.GetRefAbsence(userPersonId);
        }

        /// <summary>
        /// Fills five display slots: start day, start time with a dot separator, end day, end time
        /// and union name. A missing end date or time gives an empty string. Each slot has its own
        /// try block, so an exception in one slot leaves that slot as it was while the others are
        /// still filled.
        /// </summary>
        private void FormatCellTexts(RefAbsenceDTO item)
        {
            item.DisplayTexts.ForEach(x => x = string.Empty);
            try
            {
                item.DisplayTexts[0] = Helper.DateHelper.FormatDataString.ShortDayName_DayOfMonth(item.DateFrom); // Day of month
            }
            catch (Exception ex)
            {
            }
            try
            {
                item.DisplayTexts[1] = (item.TimeFrom != null) ? Helper.DateHelper.FormatTimeSpanString.HH_MM(item.TimeFrom.Value, ".") : ""; // Time from
            }
            catch (Exception ex)
            {
            }
            try
            {

                item.DisplayTexts[2] = (item.DateTo != null) ? Helper.DateHelper.FormatDataString.ShortDayName_DayOfMonth(item.DateTo.Value) : ""; // Day of month
            }
            catch (Exception ex)
            {
            }
            try
            {
                item.DisplayTexts[3] = (item.TimeTo != null) ? Helper.DateHelper.FormatTimeSpanString.HH_MM(item.TimeTo.Value, ".") : ""; // Time to
            }
            catch (Exception ex)
            {
            }
            try
            {
                item.DisplayTexts[4] = item.UnionName; // Union
            }
            catch (Exception ex)
            {
            }
        }
        #endregion
    }
}
