/*
 * Drives a club activity screen that runs in one of three roles: an info instance, an order-lines
 * instance, or a controller instance (neither flag set) that owns the page header and tab bar.
 * Data is loaded through two reactive commands whose implementations call the club office service
 * and turn the results into list items or header tiles. Failures are caught and published through
 * the two exception properties instead of faulting the commands. The instances coordinate through
 * the message bus: order-line loads broadcast the total price to the controller, and a completed
 * payment broadcasts a dirty flag so the order-lines instance reloads on its next resume.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using ReactiveUI;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.ClubActivities
{
    /// <summary>
    /// Klubaktivitet og orderlines
    /// </summary>
    public class ClubActivityViewModel : ViewModelBase
    {
        /// <summary>
        /// Tab kinds for the header tab bar; their order in _tabFlags decides the tab index each
        /// gets.
        /// </summary>
        public enum TabFlag
        {
            Info,
            Orders
        }

        public const string OrderCompleteMessage = "Ordren blev fuldført!";
        /// <summary>
        /// Filled identically by both constructors with Info then Orders, so the Info tab gets
        /// index 0 and the Orders tab gets index 1.
        /// </summary>
        private readonly List<TabFlag> _tabFlags;
        /// <summary>
        /// Fixed at construction and used for every service call, even after ClubActivity is
        /// replaced by a reloaded copy.
        /// </summary>
        readonly int _clubActivityId;
        /// <summary>
        /// Read directly by InitPageHeaderItems and ShowInfoTiles. It stays null after the id-only
        /// constructor until GetActivityImpl succeeds.
        /// </summary>
        ClubActivityDTO _clubActivity;
        
        /// <summary>
        /// Den seneste hentede klubaktivitet
        /// </summary>
        public ClubActivityDTO ClubActivity
        {
            get => _clubActivity;
            set => this.RaiseAndSetIfChanged(ref _clubActivity, value);
        }

        /// <summary>
        /// Set to an empty list when the service returns null, so bindings see a non-null list
        /// after a failed fetch.
        /// </summary>
        List<ClubActivityOrderLineDTO> _clubActivityOrderLines;

        /// <summary>
        /// Seneste sæt af orderlines for klubaktiviteten
        /// </summary>
        public List<ClubActivityOrderLineDTO> ClubActivityOrderLines
        {
            get => _clubActivityOrderLines;
            set => this.RaiseAndSetIfChanged(ref _clubActivityOrderLines, value);
        }
        /// <summary>
        /// Updated from local loads and, for the controller, from the
        /// "ClubActivityOrdersTotalPrice" bus message.
        /// </summary>
        decimal? _totalPrice;
        Exception _thrownExceptionGetOrderLines;
        Exception _thrownExceptionGetActivity;

        /// <summary>
        /// Den seneste beregnede totalpris baseret på den seneste visning af orderlines
        /// </summary>
        public decimal? TotalPrice
        {
            get => _totalPrice;
            set => this.RaiseAndSetIfChanged(ref _totalPrice, value);
        }
        /// <summary>
        /// Holds the last failure of GetOrderLinesImpl, including a ServiceNullResponseException
        /// when the service returns null.
        /// </summary>
        public Exception ThrownExceptionGetOrderLines
        {
            get => _thrownExceptionGetOrderLines;
            set
            {
                this.RaiseAndSetIfChanged(ref this._thrownExceptionGetOrderLines, value);
                Console.WriteLine($"BaseReactiveViewModel.ThrownException was set");
            }
        }
        /// <summary>
        /// Holds the last failure of GetActivityImpl, including a ServiceNullResponseException when
        /// the service returns null.
        /// </summary>
        public Exception ThrownExceptionGetActivity
        {
            get => _thrownExceptionGetActivity;
            set
            {
                this.RaiseAndSetIfChanged(ref this._thrownExceptionGetActivity, value);
                Console.WriteLine($"BaseReactiveViewModel.ThrownException was set");
            }
        }

        /// <summary>
        /// Person whose activity and orderlines are shown instead of the current person
        /// </summary>
        public PersonDTO HOPlayerPerson { get; set; }
        /// <summary>
        /// Fallback logo copied onto a fetched activity whose ClubLogo is null or empty.
        /// </summary>
        public string PreSuppliedClubLogo { get; set; }

        #region RXUI_BindableProperties
        /// <summary>
        /// Signals a request to begin payment
        /// </summary>
        [ReactiveUI.Fody.Helpers.Reactive]
        public bool? BeginPaymentRequest { get; set; } = null;
        #endregion
        #region RX_Commands
        /// <summary>
        /// Executing runs GetActivityImpl. The cancellation token is not passed on, and because
        /// errors are caught inside, the command yields null rather than an error on failure.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.ClubActivityDTO> GetActivity => ReactiveCommand.CreateFromTask(cancellationToken => GetActivityImpl());
        #endregion
        #region RX_Commands
        /// <summary>
        /// Executing runs GetOrderLinesImpl. Like GetActivity, it yields null on failure, and the
        /// failure is stored in ThrownExceptionGetOrderLines.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, List<ClubActivityOrderLineDTO>> GetOrderLines => ReactiveCommand.CreateFromTask(cancellationToken => GetOrderLinesImpl());
        #endregion

        /// <summary>
        /// True when neither role flag is set. Both constructors leave the flags false, so an
        /// instance is the controller unless a caller sets IsInfo or IsOrderLines afterwards.
        /// </summary>
        public bool IsController => !IsInfo && !IsOrderLines;

        /// <summary>
        /// Indicate that the instances should show info items
        /// </summary>
        public bool IsInfo { get; set; } = false;

        /// <summary>
        /// Indicate that the instances should show orderlines associated with the ClubActivity
        /// </summary>
        public bool IsOrderLines { get; set; } = false;

        /// <summary>
        /// Instantiate a ViewModel
        /// </summary>
        /// <param name="clubActivity"></param>
        /// <param name="isInfo">If _true_ the ViewModel should show info about the ClubActivity, otherwise _false_ and the ViewModel should show orderlines for the ClubActivity</param>
        public ClubActivityViewModel(ClubActivityDTO clubActivity, bool isInfo = true, PersonDTO contactPerson = null)
        {
            // The activity passed in is shown immediately, which lets an info instance call
            // ShowInfoTiles without a fetch. isInfo only selects the analytics sub-path; it does
            // not set IsInfo.
            _tabFlags = new List<TabFlag>
            {
                TabFlag.Info,
                TabFlag.Orders
            };
            _clubActivity = clubActivity;
            _clubActivityId = clubActivity.Id;
            HOPlayerPerson = contactPerson;
            ViewTitle = "Klubaktivitet";
            // Registers this instance under RuntimeID; the button and contact tile configurations
            // later refer back to it through that same id.
            ViewModelProvider.Instance.Set(RuntimeID, this);
            AnalyticsTrackingSegment = TrackingAppSegment.KA;
            AnalyticsTrackingSubPath = isInfo ? "ClubActivityInfo" : "ClubActivityOrderLine";
            AddAnalyticsTrackingParameter("Id", _clubActivityId);
        }
        /// <summary>
        /// Instantiate a ViewModel when the clubActivityId is known
        /// </summary>
        /// <param name="clubActivityId"></param>
        public ClubActivityViewModel(int clubActivityId, PersonDTO contactPerson = null)
        {
            // Leaves _clubActivity null, so the activity must be fetched with GetActivity before
            // header or info tiles can be built from it.
            _tabFlags = new List<TabFlag>
            {
                TabFlag.Info,
                TabFlag.Orders
            };
            _clubActivityId = clubActivityId;
            HOPlayerPerson = contactPerson;
            ViewTitle = "Klubaktivitet";
            AnalyticsTrackingSegment = TrackingAppSegment.KA;
            AddAnalyticsTrackingParameter("Id", _clubActivityId);
            ViewModelProvider.Instance.Set(RuntimeID, this);
        }

        /// <summary>
        /// Fetches the activity as seen by the current person, optionally on behalf of
        /// HOPlayerPerson. On success it stores the activity and builds the page header; on null or
        /// an exception it records the failure and returns null.
        /// </summary>
        async System.Threading.Tasks.Task<ClubActivityDTO> GetActivityImpl()
        {
            try {
                IsBusy = true;
                ClubActivityDTO clubActivity;
                // The third argument is HOPlayerPerson's ID when one is given, otherwise 0.
                if (HOPlayerPerson != null) {
                    clubActivity = await ServiceAPI.ClubOffice.GetClubActivityPerson(AppResources.GetCurrentPersonID(), _clubActivityId, HOPlayerPerson.ID);
                } else {
                    clubActivity = await ServiceAPI.ClubOffice.GetClubActivityPerson(AppResources.GetCurrentPersonID(), _clubActivityId, 0);
                }
                // IsBusy is cleared before the result is inspected, so the busy state ends even
                // when a null response is turned into an error below.
                IsDirty = false;
                IsBusy = false;

                if (clubActivity != null) {
                    if (clubActivity.ClubLogo.NullOrEmpty()) {
                        clubActivity.ClubLogo = PreSuppliedClubLogo;
                    }
                    ClubActivity = clubActivity;
                    // Runs after ClubActivity is assigned because the header reads _clubActivity;
                    // it only builds the header the first time.
                    InitPageHeaderItems();
                } else {
                    ThrownExceptionGetActivity = new AlreTor.BLL.DAL.Remote.Service.ServiceNullResponseException();
                }
                return clubActivity;
            } catch (Exception e) {
                IsBusy = false;
                ThrownExceptionGetActivity = e;
                return null;
            }
        }
        /// <summary>
        /// Fetches the order lines, fills in missing quantities, computes and broadcasts the total,
        /// then wraps the lines into sectioned list items styled as text rows and shows them.
        /// </summary>
        async System.Threading.Tasks.Task<List<ClubActivityOrderLineDTO>> GetOrderLinesImpl()
        {
            try {
                IsBusy = true;
                // Uses HOPlayerPerson's ID only when it is set and non-zero; otherwise it uses the
                // current person, e.g. an HOPlayerPerson with ID 0 falls back to the current
                // person.
                List<ClubActivityOrderLineDTO> orderLines = await ServiceAPI.ClubOffice.GetClubActivityOrderLinePersonList(HOPlayerPerson != null && HOPlayerPerson.ID != 0 ? HOPlayerPerson.ID : AppResources.GetCurrentPersonID(), _clubActivityId);
                IsDirty = false;
                IsBusy = false;

                if (orderLines != null) {
                    // An empty list skips the quantity fix-up and the total, so TotalPrice keeps
                    // its previous value and no bus message is sent.
                    if (orderLines.Any()) {
                        orderLines.ForEach(x => {
                            // A line with no quantity whose total equals its unit price is taken
                            // as one item, e.g. Price 150, TotalPrice 150 gives Quantity 1. With
                            // TotalPrice 300 the quantity stays null.
                            if (! x.Quantity.HasValue && x.Price > 0 && x.TotalPrice == x.Price) {
                                x.Quantity = 1;
                            }
                        });
                        // Sum of every line's TotalPrice, e.g. lines of 150 and 300 give 450. The
                        // controller instance listens for this message to update its own
                        // TotalPrice.
                        TotalPrice = (decimal?)orderLines.Sum(x =>x.TotalPrice);
                        RxMessageBus.SendMessage(TotalPrice, "ClubActivityOrdersTotalPrice");
                    }

                    ClubActivityOrderLines = orderLines;
                    // Groups the lines into sections keyed on Created, with month-and-year section
                    // titles; each ListItemModel carries its order line as Payload.
                    var list = ListItemModelFactory.Wrap(ClubActivityOrderLines, nameof(ClubActivityOrderLineDTO.Created), TileIdentifier.TextRowListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                    list.Flatten().ForEach(x => {
                        var orderLine = (ClubActivityOrderLineDTO)x.Payload;
                        TextRow[] subtotal = null;
                        // Fee lines get no right-hand rows; other lines show the unit price and,
                        // when it applies, a subtotal.
                        if (!orderLine.IsFee) {
                            var rows = new List<TextRow> {
                                new TextRow(!orderLine.IsFee ? $"Pris: kr. {orderLine.Price}" : "")
                                {
                                    TextFontWeight = SystemFontWeight.Bold, 
                                    TextSize = StyleManager.AppFont.BodySmall.Size, 
                                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo
                                }
                            };
                            // A subtotal row is added only when more than one item was ordered and
                            // the total exceeds the unit price, e.g. Quantity 2, Price 100,
                            // TotalPrice 200 shows "Subtotal: kr. 200".
                            if (orderLine.Quantity > 1 && orderLine.TotalPrice > orderLine.Price) {
                                rows.Add(new TextRow($"Subtotal: kr. {orderLine.TotalPrice}")
                                {
                                    TextFontWeight = SystemFontWeight.Bold,
                                    TextSize = StyleManager.AppFont.BodySmall.Size,
                                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo
                                });
                            }
                            subtotal = rows.ToArray();
                        }
                        x.Extras = new ListItemTileConfiguration(TileIdentifier.TextRowListItem)
                        {
                            TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                            TitleFontSize = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.Body.Size,
                            TitleFontWeight = MontserratFontWeight.Bold,
                            SubtitleFontSize = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppFont.BodySmall.Size,
                            SubtitleFontWeight = MontserratFontWeight.Regular,
                            DateViewTextColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.FootballBlack.ColorInfo,
                            ShowVisualClickEffect = false,
                            RenderLeftSideDateView = true,
                            LeftTextRows =  new TextRow[] {
                                new TextRow(TXT.Get("amount") + " : " + orderLine.Quantity)
                                {
                                    TextFontWeight = SystemFontWeight.Regular,
                                    TextSize = StyleManager.AppFont.BodySmall.Size,
                                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo
                                }
                            },
                            RightTextRows = subtotal,
                            ColumnWeights = (0.35f, 0.65f),
                            LeftSideDate = orderLine.Created
                        };
                        x.Title = orderLine.Text;
                        // Only the first item of each section carries the section header
                        // configuration, so each month heading appears once.
                        if (x.Section.IsFirstItem) {
                            x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                            {
                                BarColorInfo = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                TextColorInfo = StyleManager.AppColor.FootballBlack.ColorInfo,
                                Title = x.Section.Title
                            };
                        }
                    });

                    // An empty wrapped result makes ShowOrders show the no-orders placeholder
                    // instead.
                    ShowOrders(list);
                } else {
                    // A null response does not call ShowOrders, so the previously shown sections
                    // stay as they were.
                    ClubActivityOrderLines = new List<ClubActivityOrderLineDTO>();
                    ThrownExceptionGetOrderLines = new AlreTor.BLL.DAL.Remote.Service.ServiceNullResponseException();
                }
                return orderLines;
            } catch (Exception e) {
                IsBusy = false;
                ThrownExceptionGetOrderLines = e;
                return null;
            }
        }
        /// <summary>
        /// Subscribes according to role: the order-lines instance takes its dirty flag from payment
        /// completion, and the controller takes the total price from order-line loads.
        /// </summary>
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
            if (IsOrderLines) {
                valueObservables.Add(RxMessageBus.Listen<bool>("ClubActivityOrderLinesDirty").Subscribe(x => { IsDirty = x; }));
            }
            if (IsController) {
                valueObservables.Add(RxMessageBus.Listen<decimal?>("ClubActivityOrdersTotalPrice").Subscribe(x => { TotalPrice = x; }));
            }
        }

        /// <summary>
        /// On the first resume the controller loads order lines first and then the activity, which
        /// builds the header. The info instance builds its tiles from the activity it already
        /// holds. The order-lines instance loads on the first resume and again whenever a dirty
        /// message has arrived, because a successful load resets IsDirty.
        /// </summary>
        public override async void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (IsController && firstResume) {
                await GetOrderLines.Execute();
                await GetActivity.Execute();
            } else if (IsInfo && firstResume) {
                ShowInfoTiles();
            } else if (IsOrderLines && (firstResume || IsDirty)) {
                await GetOrderLines.Execute();
            }
        }

        /// <summary>
        /// Builds the floating header, the tab bar and the sponsor content header once. Later calls
        /// return early, so the header reflects the first activity loaded. Requires _clubActivity
        /// to be set.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            if (PageHeaderItems != null) { return; }

            var items = new List<TileModel>();
            var headerConfiguration = new PageHeaderConfiguration()
            {
                Title = _clubActivity.Name,
                Summary = _clubActivity.HeaderText,
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
            };
            items.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = headerConfiguration
            });

            var tabBarConfiguration = new TabBarConfiguration();
            List<SSMenuControlItemModel> tabBarItemModels = new List<SSMenuControlItemModel>();
            int tabIndex = 0;
            // tabIndex is incremented after every flag, so each tab's index path matches its
            // position in _tabFlags.
            _tabFlags.ForEach(flag => {
                switch (flag) {
                    case TabFlag.Info:
                        tabBarItemModels.Add(
                            new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(new
                                    ImageReference("MO_Info_80", ImageReference.ReferenceType.EmbeddedResource))
                                .SetTitle(TXT.Get("info"))
                                .SetTitleFont(AppResources.GetTabBarFont())
                                .SetVerticalSpacing(5)
                                .SetItemClicked(item => {
                                    // The closure captures tabBarConfiguration before ItemModels
                                    // is assigned; the click is forwarded to it at click time.
                                    tabBarConfiguration.ItemClicked(item);
                                }));
                        break;

                    case TabFlag.Orders:
                        tabBarItemModels.Add(
                            new SSMenuControlItemModel()
                                .SetIndexPath(tabIndex)
                                .SetIcon(new ImageReference("Shopping_Basket_80",
                                    ImageReference.ReferenceType.EmbeddedResource))
                                .SetTitle(TXT.Get("orders"))
                                .SetTitleFont(AppResources.GetTabBarFont())
                                .SetVerticalSpacing(5)
                                .SetItemClicked(item => {
                                    tabBarConfiguration.ItemClicked(item);
                                }));
                        break;
                }

                tabIndex++;
            });

            tabBarConfiguration.ItemModels = tabBarItemModels.ToArray();
            items.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });
            items.Add(new TileModel()
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.ClubActivityInfo)
            });
            PageHeaderItems = items;
        }
        /// <summary>
        /// Shows the given sections, or a single "Ingen ordrer at vise" placeholder section when
        /// the input is null or empty.
        /// </summary>
        void ShowOrders(List<List<ListItemModel>> resultItems)
        {
            var sectionedLists = new List<List<ListItemModel>>();
            if (resultItems.NotNullAndAny()) {
                sectionedLists.AddRange(resultItems);
            } else {
                sectionedLists.AddRange(ListItemModelFactory.NoDataDescription.SectionedList("Ingen ordrer at vise", StyleManager.AppColor.BackgroundGray.ColorInfo));
            }    
            SectionedListItems = sectionedLists;
        }
        /// <summary>
        /// Builds the info list in a fixed order: an optional contact-person info box, the activity
        /// tile, an optional responsible-person tile, then the description tile. Requires
        /// _clubActivity to be non-null.
        /// </summary>
        public void ShowInfoTiles()
        {
            ListItemModel contactPersonPhoneView = null;
            // The info box appears only when the activity's contact person passes IsValid.
            if (_clubActivity.ContactPerson.IsValid()) {
                contactPersonPhoneView = new ListItemModel() {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = TXT.Get("contact_person_for") + _clubActivity.ContactPerson.FullName,
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                };
            }

            var buttonAction = new ButtonConfiguration[] {
                new ButtonConfiguration()
                .SetText("Find vej")
                .SetIconBundleResource("Maps_80")
                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                .SetUnderlyingViewModelProviderId(RuntimeID)
                .SetButtonAction((_) => {
                    // The location's "<br>" separators become commas for the map lookup, e.g.
                    // "A<br>B" becomes "A,B".
                    RequestMap(new MapModel() {
                        LocationName = _clubActivity.Location.Replace("<br>", ",")
                    });
                })
            };

            var clubActivity = new ListItemModel() {
                CellIdentifier = TileIdentifier.ClubActivityInfo.ToString(),
                TileConfiguration = new ClubActivitiesTileConfiguration(TileIdentifier.ClubActivityInfo) {
                    Activity = ClubActivity,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    ActionButtonConfigurations = _clubActivity.ShowMap ? buttonAction : null,
                    UnderlyingViewModelProviderId = RuntimeID
                },
                Payload = _clubActivity
            };

            ListItemModel responsiblePersonListItem = null;
            // The responsible person is wrapped in a MatchContactDTO so the shared contact tile
            // factory can render it with phone and email actions.
            if (_clubActivity.ResponsiblePerson.IsValid()) {
                var contactPersonDetail = new MatchContactDTO() {
                    Person = _clubActivity.ResponsiblePerson
                };
                responsiblePersonListItem = new ListItemModel()
                {
                    CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ContactPersonListItem) { ShowVisualClickEffect = false },
                    Payload = contactPersonDetail,
                    Index = 1
                };
                // Replaces the placeholder configuration set just above with one that has a
                // phone-dialer callback and an email callback for the responsible person.
                responsiblePersonListItem.TileConfiguration = ContactPersonListItemTileConfiguration.Create(responsiblePersonListItem, contactPersonDetail, RuntimeID,
                    indexPath => {
                        if (contactPersonDetail != null) {
                            RequestPhoneDialer(contactPersonDetail.PhoneNumbers());
                        }
                    },
                    indexPath => {
                        if (contactPersonDetail != null) {
                            RequestEmailSender(null, contactPersonDetail.Person.Email);
                        }
                    });
                var contactPersonTextDetail = responsiblePersonListItem.Payload as MatchContactDTO;
                responsiblePersonListItem.Title = TXT.Get("contact_person");
                var personNameRows = new List<TextRow>();
                // The name row is added only when the full name has visible characters; otherwise
                // TextDetails is an empty array.
                if (contactPersonTextDetail.Person.FullName.HasVisibleCharacters()) {
                    personNameRows.Add(new TextRow(contactPersonTextDetail.Person.FullName));
                }
                responsiblePersonListItem.TextDetails = personNameRows.ToArray();
            }

            var clubActivityDescription = new ListItemModel() {
                CellIdentifier = TileIdentifier.ClubActivityDescription.ToString(),
                TileConfiguration = new ClubActivitiesTileConfiguration(TileIdentifier.ClubActivityDescription) {
                    Activity = ClubActivity,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                },
                Payload = _clubActivity
            };

            FlatListItems = new List<ListItemModel>();
            if (contactPersonPhoneView != null) {
                FlatListItems.Add(contactPersonPhoneView);
            }
            FlatListItems.Add(clubActivity);
            if (responsiblePersonListItem != null) {
                FlatListItems.Add(responsiblePersonListItem);
            }
            FlatListItems.Add(clubActivityDescription);
        }

        /// <summary>
        /// Always offers a help entry; in dev-debug builds it also adds an entry that pops two
        /// navigation levels.
        /// </summary>
        public override void InitContextMenu()
        {
            base.InitContextMenu();
            var items = new List<ContextMenuViewModel.ItemViewModel>() {
                new ContextMenuViewModel.ItemViewModel() {
                    Title = TXT.Get("help"),
                    Icon = IconType.Help_Outline,
                    SelectAction = () => {
                        RequestHelpContent("AppClubActivityGuide");
                    }
                }
            };
            if (Global.IsDevDebug) {
                items.Add(new ContextMenuViewModel.ItemViewModel() {
                    Title = "Test pop 2 sider tilbage",
                    Icon = IconType.WhiteDash,
                    SelectAction = () => {
                        RequestPopLevels(2, true);
                    }
                });
            }

            ContextMenuItems = items;
        }

        /// <summary>
        /// Publicly triggered -- relays the request via BeginPaymentRequest
        /// </summary>
        public void BeginPayment() 
        {
            // Setting true and then null makes each call raise a change to true that observers can
            // react to, and leaves the property reset so the next call raises again.
            BeginPaymentRequest = true;
            BeginPaymentRequest = null;
        }

        /// <summary>
        /// Publicly available -- reloads the activity, marks the orderlines dirty and proceeds
        /// </summary>
        /// <param name="delayed"></param>
        /// <param name="proceed"></param>
        public async void HandlePaymentCompleted(bool delayed, Action proceed)
        {
            // An optional 750 ms pause runs before the reload when delayed is true.
            if (delayed) {
                await System.Threading.Tasks.Task.Delay(750);
            }
            // Reloads the activity first, then broadcasts the dirty flag so the order-lines
            // instance refetches on its next resume, and finally runs the optional continuation.
            await GetActivity.Execute();
            RxMessageBus.SendMessage(true, "ClubActivityOrderLinesDirty");
            proceed?.Invoke();
        }
    }
}
