/*
 * Drives a club-activity screen where one view-model class takes one of three roles, chosen by the
 * IsInfo and IsOrderLines flags: a controller that hosts the header and tab bar, an info tab, or
 * an order-lines tab. Commands fetch the activity and order lines from the club-office service,
 * build list tiles from the results, and store failures in exception properties. Instances
 * exchange data through RxMessageBus: the order-lines fetch publishes the summed price to the
 * controller, and a completed payment publishes a dirty flag that makes the order-lines tab
 * refetch. Role flags must be set before the view starts.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Maps;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.ViewModels.ClubOffice
{
    public class ClubActivityViewModel:ViewModelBase
    {
		public const string OrderCompleteMessage = "Ordren blev fuldført!";
		/// <summary>
		/// Tab order for the header's tab bar; each entry becomes one tab whose index is its
		/// position here, so Info is tab 0 and Orders is tab 1.
		/// </summary>
		private readonly List<TabFlag> _tabFlags;
		#region fields
		private readonly int userId;
		private readonly long personId;
		private readonly int  clubActivityId;
		private ClubActivityDTO clubActivity;
		private List<ClubActivityOrderLineDTO> clubActivityOrderLines;
		private decimal? totalPrice;
		private Exception thrownExceptionGetOrderLines;
		private Exception thrownExceptionGetActivity;
		#endregion fields
		#region public static readonly members
		public const string NoOrdersMessageText="Der er ingen ordrer til denne klubaktivitet.";
		#endregion public static readonly members
		
		#region public properties
		public ClubActivityDTO ClubActivity
		{
			get => clubActivity;
			set => this.RaiseAndSetIfChanged(ref clubActivity,value);
		}
		public List<ClubActivityOrderLineDTO> ClubActivityOrderLines
		{
			get => clubActivityOrderLines;
			set => this.RaiseAndSetIfChanged(ref clubActivityOrderLines,value);
		}
		public decimal? TotalPrice
		{
			get => totalPrice;
			set => this.RaiseAndSetIfChanged(ref totalPrice,value);
		}
        /// <summary>
        /// Set by GetOrderLinesImpl when the service throws or returns null, so the view can react
        /// to the failure while the command itself completes with null.
        /// </summary>
        public Exception ThrownExceptionGetOrderLines 
        { 
            get { return thrownExceptionGetOrderLines; }
            set { 
                    this.RaiseAndSetIfChanged(ref thrownExceptionGetOrderLines, value);
                    Console.WriteLine("BaseReactiveViewModel.ThrownException was set");
                }
        }
        /// <summary>
        /// Plays the same role for GetActivityImpl; a null activity from the service is reported as
        /// a ServiceNullResponseException.
        /// </summary>
        public Exception ThrownExceptionGetActivity 
        { 
            get { return thrownExceptionGetActivity; }
            set { 
                    this.RaiseAndSetIfChanged(ref thrownExceptionGetActivity, value);
                    Console.WriteLine("BaseReactiveViewModel.ThrownException was set");
                }
        }
		/// <summary>
		/// When set, both fetches are made on behalf of this person; see the two Impl methods for
		/// where its id is passed.
		/// </summary>
		public PersonDTO HOPlayerPerson { get;set; }
		/// <summary>
		/// The tab titles and analytics page names are listed in the same order as _tabFlags.
		/// </summary>
		public string[] ClubActivityTabBarTitles;
		public string[] AnalyticsPageNames;
		/// <summary>
		/// Used as the club logo when the fetched activity comes back without one.
		/// </summary>
		public string PreSuppliedClubLogo { get; set; }
		/// <summary>
		/// Raised as a one-shot signal by BeginPayment: observers see true, and the value then
		/// returns to null.
		/// </summary>
		[Reactive]
		public bool? BeginPaymentRequest { get; set; } = null;
		/// <summary>
		/// An instance with neither role flag set acts as the controller.
		/// </summary>
		public bool IsController => !IsInfo && !IsOrderLines;
		public bool IsInfo { get; set; }
		public bool IsOrderLines { get; set; }

		public enum TabFlag
		{
			Info,
			Orders
		}
		#endregion public properties
		
		#region public readonly properties
		public ReactiveCommand<Unit, ClubActivityDTO> GetActivity { get; private set; }
		public ReactiveCommand<Unit, List<ClubActivityOrderLineDTO>> GetOrderLines { get; private set; }
		#endregion publie readonly properites
		
		#region public methods
		/// <summary>
		/// Builds the view model from an already loaded activity, so the info tiles can be shown
		/// without a fetch; clubActivity must not be null because its Id is read here.
		/// </summary>
		public ClubActivityViewModel(ClubActivityDTO clubActivity)
        {
			_tabFlags = new List<TabFlag> {
				TabFlag.Info,
				TabFlag.Orders
			};
			ClubActivityTabBarTitles = new[] { "Info", "Ordrer" };
			AnalyticsPageNames = new[] { "ClubActivityInfo", "ClubActivityOrderLine" };
			this.clubActivity=clubActivity;
            this.clubActivityId = clubActivity.Id;
            this.ViewTitle = "Klubaktivitet";
			// Both commands wrap Impl methods that catch their own exceptions and return null on
			// failure, so awaiting Execute does not throw for service errors.
			this.GetActivity = ReactiveCommand.CreateFromTask((_) => GetActivityImpl());
			this.GetOrderLines = ReactiveCommand.CreateFromTask((_) => GetOrderLinesImpl());
            // Registers this instance under its RuntimeID, the same id the tiles below carry as
            // UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

			AnalyticsTrackingSegment = TrackingAppSegment.KA;
			AddAnalyticsTrackingParameter("Id", clubActivity.Id);
		}
		/// <summary>
		/// Builds the view model from an id only. ClubActivity stays null until GetActivity runs,
		/// so the header and the info tiles, which both read it, must wait for that fetch. When
		/// contactPerson is given, it becomes HOPlayerPerson.
		/// </summary>
		public ClubActivityViewModel(int clubActivityId,PersonDTO contactPerson=null)
		{
			_tabFlags = new List<TabFlag>
			{
				TabFlag.Info,
				TabFlag.Orders
			};
			ClubActivityTabBarTitles=new [] { "Info","Ordrer" };
			AnalyticsPageNames = new[] { "ClubActivityInfo", "ClubActivityOrderLine" };
			this.clubActivityId=clubActivityId;
			this.HOPlayerPerson = contactPerson;
			this.ViewTitle="Klubaktivitet";
			this.GetActivity = ReactiveCommand.CreateFromTask((_) => GetActivityImpl());
			this.GetOrderLines=ReactiveCommand.CreateFromTask((_)=>GetOrderLinesImpl());
            ViewModelProvider.Instance.Set(this.RuntimeID, this);

			AnalyticsTrackingSegment = TrackingAppSegment.KA;
			AddAnalyticsTrackingParameter("Id", clubActivityId);
		}
        public override void OnAssociatedViewStart()
        {
            base.OnAssociatedViewStart();
			// The order-lines tab stores the dirty flag sent by HandlePaymentCompleted;
			// OnAssociatedViewResume then refetches while IsDirty is true.
			if (IsOrderLines)
			{
				// used to trigger refresh
				valueObservables.Add(RxMessageBus.Listen<bool>("ClubActivityOrderLinesDirty")
							.Subscribe(x => { this.IsDirty = x; }));
			}
			// The controller mirrors the total that GetOrderLinesImpl publishes, so a total
			// computed by the order-lines instance also reaches it.
			if (IsController)
			{
				valueObservables.Add(RxMessageBus.Listen<decimal?>("ClubActivityOrdersTotalPrice")
					.Subscribe(x => { TotalPrice = x; }));
			}
			
		}

		public override async void OnAssociatedViewResume(bool firstResume)
		{
			base.OnAssociatedViewResume(firstResume);
			// On its first resume the controller fetches order lines before the activity, and the
			// activity fetch then builds the page header; later resumes fetch nothing for the
			// controller.
			if (IsController && firstResume)
			{
				await this.GetOrderLines.Execute();
				await this.GetActivity.Execute();
			}
			else if (IsInfo && firstResume)
			{
				// The info tab builds its tiles from the activity it already holds, without a
				// fetch.
				ShowInfoTiles();
			} else if (IsOrderLines && (firstResume || this.IsDirty )) 
			{
				// The order-lines tab refetches when first shown and whenever it has been flagged
				// dirty; the fetch then clears IsDirty.
				await this.GetOrderLines.Execute();
			}
		}

		protected override void InitPageHeaderItems()
		{
			// The header is built only once, so later activity fetches keep the title and summary
			// from the first build.
			if (PageHeaderItems!=null)
				return;
			List<TileModel> items = new List<TileModel>();

            var headerConfig = new PageHeaderConfiguration
            {
                Title = clubActivity.Name,
                Summary = clubActivity.HeaderText,
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
            };

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = headerConfig
            });

            var tabBarCellConfig = new TabBarConfiguration();


            var tabBarItemModels = new List<SSMenuControlItemModel>();

            var tabIndex = 0;

            // tabIndex is incremented for every flag, so each tab's index path equals its position
            // in _tabFlags.
            _tabFlags.ForEach(flag =>
            {
                switch (flag)
                {
                    case TabFlag.Info:
                        // Clicks are forwarded to the shared tab-bar configuration, which is
                        // created before the items so that these lambdas can capture it.
                        tabBarItemModels.Add(new SSMenuControlItemModel()
                            .SetIndexPath(tabIndex)
                            .SetIcon(new ImageReference("MO_Info_80", ImageReference.ReferenceType.EmbeddedResource))
                            .SetTitle(TXT.Get($"info"))
                            .SetTitleFont(AppResources.GetTabBarFont())
                            .SetVerticalSpacing(5)
                            .SetItemClicked(item => { tabBarCellConfig.ItemClicked(item); }));
                        break;
                    case TabFlag.Orders:
                        tabBarItemModels.Add(new SSMenuControlItemModel()

                            .SetIndexPath(tabIndex)
                            .SetIcon(new ImageReference("Shopping_Basket_80", ImageReference.ReferenceType.EmbeddedResource))
                            .SetTitle(TXT.Get($"orders"))
                            .SetTitleFont(AppResources.GetTabBarFont())
                            .SetVerticalSpacing(5)
                            .SetItemClicked(item => { tabBarCellConfig.ItemClicked(item); }));

                        break;
                }
                tabIndex++;
            });

            tabBarCellConfig.ItemModels = tabBarItemModels.ToArray();

            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarCellConfig
            });

            // The third header tile is the content header carrying the ClubActivityInfo sponsor
            // banner.
            items.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.ClubActivityInfo)
            }); 

            PageHeaderItems = items;
		}

		/// <summary>
		/// Sets the flag and resets it at once, so each call gives subscribers a fresh true even if
		/// an earlier request was never handled.
		/// </summary>
		public void BeginPayment()
		{
			BeginPaymentRequest = true;
			BeginPaymentRequest=null;
		}

		/// <summary>
		/// Reloads the activity after a payment, then marks the order-lines tab dirty through the
		/// message bus so it refetches when shown, and only then calls proceed; when delayed is
		/// set, it first waits 750 ms.
		/// </summary>
		public async void  HandlePaymentCompleted(bool delayed, Action proceed)
		{
			// the optional delay gives the backend time to process the potential stripe payment
			if (delayed)
			{
				await Task.Delay(750);
			}

			await this.GetActivity.Execute();
			RxMessageBus.SendMessage(true, "ClubActivityOrderLinesDirty"); // flag as dirty for later, when orderslist tab is shown
			proceed?.Invoke();
		}

		#endregion public methods

		#region private methods
		/// <summary>
		/// Fetches the activity for the current person; the third argument is HOPlayerPerson's id,
		/// or 0 when there is none.
		/// </summary>
		private async Task<ClubActivityDTO> GetActivityImpl()
        {
            try
            {
                IsBusy = true;
                
                ClubActivityDTO activity;
                    
                    if (HOPlayerPerson != null)
                    {
                        activity = await ServiceAPI.ClubOffice.GetClubActivityPerson(AppResources.GetCurrentPersonID(), this.clubActivityId,
                            HOPlayerPerson.ID);
                            
                    }
                    else
                    {
                        activity = await ServiceAPI.ClubOffice.GetClubActivityPerson(AppResources.GetCurrentPersonID(), this.clubActivityId, 0);
                            
                    }
                
                // IsDirty and IsBusy are cleared as soon as the call returns and before the result
                // is checked, so a null result still ends the busy state.
                this.IsDirty = false;
				IsBusy = false;

                if (activity != null)
                {
                    // Applies the fallback logo: an activity with an empty ClubLogo gets
                    // PreSuppliedClubLogo, which may itself be null.
                    if (activity.ClubLogo.NullOrEmpty())
                    {
                        activity.ClubLogo = this.PreSuppliedClubLogo;
                    }
                  
                    ClubActivity = activity;
                    // Runs after ClubActivity is assigned because the header reads its Name and
                    // HeaderText.
                    InitPageHeaderItems();
                }
                else
                {
                    ThrownExceptionGetActivity = new AlreTor.BLL.DAL.Remote.Service.ServiceNullResponseException();
                }
                return activity;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ThrownExceptionGetActivity = ex;
            }
            // Reached only after an exception, so the command completes with null instead of
            // faulting.
            return null;
        }
        
        private async Task<List<ClubActivityOrderLineDTO>> GetOrderLinesImpl()
        {
            try
            {
                IsBusy = true;
                
                // Unlike GetActivityImpl, the first argument here is HOPlayerPerson's id when one
                // is set, and the current person's id otherwise.
                var orderLines = await ServiceAPI.ClubOffice.GetClubActivityOrderLinePersonList(HOPlayerPerson!=null? 	HOPlayerPerson.ID:AppResources.GetCurrentPersonID(), clubActivityId);
				this.IsDirty = false;
                IsBusy = false;

                if (orderLines != null)
                {
					// The total is computed and published only when lines exist; an empty list
					// leaves TotalPrice at its previous value.
					if (orderLines.Any())
					{
						orderLines.ForEach(x =>
						{
							// A line with no quantity whose total equals a positive price is shown
							// as one unit. For example, Price 120, TotalPrice 120 and Quantity
							// null give Quantity 1, while a line with Price 0 keeps a null
							// quantity.
							if (!x.Quantity.HasValue && x.Price > 0 && x.TotalPrice == x.Price)
							{
								// for display purposes
								x.Quantity = 1;
							}
						});

					    // Sum over decimal? skips null totals, so totals of 120, null and 300 give
					    // 420. The value is also published so that the controller instance can
					    // show it.
					    TotalPrice = orderLines.Sum(x => x.TotalPrice);
						RxMessageBus.SendMessage(TotalPrice,"ClubActivityOrdersTotalPrice");
                    }
                    ClubActivityOrderLines = orderLines;

                    // Groups the lines into sections on their Created date, with month-and-year
                    // section titles; each line becomes a TextRowListItem model whose payload is
                    // the DTO.
                    var gridItems = ListItemModelFactory.Wrap(ClubActivityOrderLines, nameof(ClubActivityOrderLineDTO.Created),
                        TileIdentifier.TextRowListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource. SectionTitleDateTimeFormatting.MonthYear));

					ListExtensions.Flatten(gridItems).ForEach(x =>
					{
						var clubActivityOrderLine = (ClubActivityOrderLineDTO)x.Payload;
						TextRow[]? rightRows = null;
						// Fee lines get no right-hand rows. Other lines show the unit price, and a
						// subtotal when more than one unit was ordered and the total exceeds the
						// price; for example, 3 units at 50 with a total of 150 adds "Subtotal:
						// kr. 150".
						if (!clubActivityOrderLine.IsFee)
						{
                            var rows=new List<TextRow>
							{
								new TextRow(clubActivityOrderLine.IsFee?"":$"Pris: kr. {clubActivityOrderLine.Price}")
								{
									TextFontWeight = AlreTor.BLL.SystemFontWeight.Bold,
									TextSize = StyleManager.AppFont.BodySmall.Size,
									TextColor = StyleManager.AppColor.DarkGray.ColorInfo
								}
                            };
							if (clubActivityOrderLine.Quantity>1 && clubActivityOrderLine.TotalPrice> clubActivityOrderLine.Price)
								rows.Add(new TextRow($"Subtotal: kr. {clubActivityOrderLine.TotalPrice}")
								{
									TextFontWeight = AlreTor.BLL.SystemFontWeight.Bold,
									TextSize = StyleManager.AppFont.BodySmall.Size,
									TextColor = StyleManager.AppColor.DarkGray.ColorInfo
								});
                            rightRows = rows.ToArray();
						}
						// The left side shows the Created date and the quantity, the right side
						// shows the price rows, and ColumnWeights splits the width 35/65 between
						// them.
						x.Extras = new ListItemTileConfiguration(TileIdentifier.TextRowListItem)
						{
							TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,
							TitleFontSize = StyleManager.AppFont.Body.Size,
							TitleFontWeight = MontserratFontWeight.Bold,
							SubtitleFontSize = StyleManager.AppFont.BodySmall.Size,
							SubtitleFontWeight = MontserratFontWeight.Regular,
							DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
							ShowVisualClickEffect = false,
                            RenderLeftSideDateView = true,
                            LeftTextRows = new[]
                            {
                                new TextRow(TXT.Get("amount") + " : " +clubActivityOrderLine.Quantity)
                                {
                                    TextFontWeight = AlreTor.BLL.SystemFontWeight.Regular,
                                    TextSize = StyleManager.AppFont.BodySmall.Size,
                                    TextColor = StyleManager.AppColor.DarkGray.ColorInfo
                                }
                            },
							RightTextRows = rightRows,
							ColumnWeights = (0.35f, 0.65f),
                            LeftSideDate = clubActivityOrderLine.Created
                        };
						x.Title = clubActivityOrderLine.Text;
						

						// Only the first item of each section carries the header bar with the
						// section title.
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
					// An empty list also reaches ShowOrders, which then shows the no-orders
					// placeholder.
					ShowOrders(gridItems);
                }
                else
                {
                    // A null response is treated as no lines plus a recorded error, and no list is
                    // built in this case.
                    ClubActivityOrderLines = new List<ClubActivityOrderLineDTO>();
                    ThrownExceptionGetOrderLines = new AlreTor.BLL.DAL.Remote.Service.ServiceNullResponseException();
                }

                return orderLines;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                ThrownExceptionGetOrderLines = ex;
            }

            return null;
        }

        /// <summary>
        /// Replaces SectionedListItems with the given sections, or with a single placeholder
        /// section when there are none.
        /// </summary>
        private void ShowOrders(List<List<ListItemModel>> resultItems)
        {
            var itemSections = new List<List<ListItemModel>>();

            if (resultItems.NotNullAndAny())
            {
                itemSections.AddRange(resultItems);
            }
            else
            {
                itemSections.AddRange(
                    ListItemModelFactory.NoDataDescription.SectionedList("Ingen ordrer at vise", StyleManager.AppColor.BackgroundGray.ColorInfo)
                );
            }

            SectionedListItems = itemSections;
        }
		
		/// <summary>
		/// Builds the info tab's tiles in a fixed order: an optional info box naming the contact
		/// person, the activity tile, an optional responsible-person tile, then the description. It
		/// reads the clubActivity field, so an activity must already be loaded.
		/// </summary>
		public void ShowInfoTiles()
		{
            ListItemModel? infoBoxTile = null;

            if (clubActivity.ContactPerson.IsValid())
            {
                infoBoxTile = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = TXT.Get($"contact_person_for") +clubActivity.ContactPerson.FullName,
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    {
                        AlignLabelAccordingToLeftSideAccessories = false,
                        ShowVisualClickEffect = false,
                        UnderlyingViewModelProviderId = RuntimeID,
                        TileBackgroundColor = StyleManager.AppColor.LightGray.ColorInfo,
                        IconImageVerticalAlignment = AlreTor.BLL.Alignment.VCenter,
                        DetailTextColor = StyleManager.AppColor.DarkGray.ColorInfo,
                        DetailFontSize = StyleManager.AppFont.Body.Size,
                        DetailFontWeight = MontserratFontWeight.Light,
                        LeftSideImage = new ImageReference("Info_80", ImageReference.ReferenceType.EmbeddedResource),
                        LeftSideImageSize = StyleManager.Dimension.Images.InfoBoxIcon,
                    }
                };
            }

            var mapActionButtonConfig = new[]
                        {
                            new ButtonConfiguration()
                                .SetText("Find vej")
                                .SetIconBundleResource("Maps_80")
                                .SetIconSize(TALTENEX.Fodbold.BLL.ControlConfiguration.ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
								.SetUnderlyingViewModelProviderId(RuntimeID)
								
								.SetButtonAction((ip)=>{
									// The location's "<br>" separators are replaced with commas to
									// form a single-line place name for the map request.
									RequestMap(new MapModel(){LocationName=clubActivity.Location.Replace("<br>", ",")});
								})
                        };
			// The map button is attached only when the activity's ShowMap is true.
			ListItemModel activityTile = new ListItemModel
            {
                CellIdentifier = TileIdentifier.ClubActivityInfo.ToString(),
                TileConfiguration = new ClubActivitiesTileConfiguration(TileIdentifier.ClubActivityInfo)
                {
                    Activity=ClubActivity,
                    CellBackgroundColor =  StyleManager.AppColor.BackgroundGray.ColorInfo,
                    ActionButtonConfigurations = clubActivity.ShowMap ? mapActionButtonConfig : null,
                    UnderlyingViewModelProviderId = RuntimeID
                },
                Payload = clubActivity
            };

            ListItemModel? contactPersonTile = null;

            if (clubActivity.ResponsiblePerson.IsValid())
            {
                var contactPersonDetail = new MatchContactDTO()
                {
                    Person = clubActivity.ResponsiblePerson
                };

                contactPersonTile = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.ContactPersonListItem.ToString(),
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ContactPersonListItem) { ShowVisualClickEffect = false },
                    Payload = contactPersonDetail,
                    Index = 1
                };

                // Replaces the plain configuration set just above. The factory receives the tile
                // itself, plus handlers that open the phone dialer with the person's numbers and
                // an email sender to the person's address.
                contactPersonTile.TileConfiguration = ContactPersonListItemTileConfiguration.Create(contactPersonTile, contactPersonDetail, this.RuntimeID,
                indexPath =>
                {
                    if (contactPersonDetail != null)
                    {
                        RequestPhoneDialer(contactPersonDetail.PhoneNumbers());
                    }
                },
                indexPath =>
                {
                    if (contactPersonDetail != null)
                    {
                        RequestEmailSender(null, contactPersonDetail.Person.Email);
                    }
                });

                MatchContactDTO contactPerson = (MatchContactDTO)contactPersonTile.Payload;
                contactPersonTile.Title = TXT.Get("contact_person");
                var textDetails = new List<TextRow>();

                // The name row is added only when the name has visible characters, so the tile may
                // carry an empty detail list.
                if (contactPerson.Person.FullName.HasVisibleCharacters())
                {
                    textDetails.Add(new TextRow(contactPerson.Person.FullName));
                }

                contactPersonTile.TextDetails = textDetails.ToArray();
            }

            ListItemModel descriptionTile = new ListItemModel
			{
                CellIdentifier = TileIdentifier.ClubActivityDescription.ToString(),
				TileConfiguration = new ClubActivitiesTileConfiguration(TileIdentifier.ClubActivityDescription)
                {
                    Activity=ClubActivity,
					CellBackgroundColor =  StyleManager.AppColor.BackgroundGray.ColorInfo
                },
                Payload = clubActivity
            };

            this.FlatListItems = new List<ListItemModel>();
            if (infoBoxTile != null)
                this.FlatListItems.Add(infoBoxTile);
            
            this.FlatListItems.Add(activityTile);

            if (contactPersonTile != null)
                this.FlatListItems.Add(contactPersonTile);
            
            this.FlatListItems.Add(descriptionTile);
		}
		
		public override void InitContextMenu()
        {
            base.InitContextMenu();
            // The help entry is always present; in dev-debug builds a second entry pops two
            // navigation levels for testing.
            var itemViewModels = new List<ContextMenuViewModel.ItemViewModel>
				{
					new()
					{
						Title = TXT.Get("help"), Icon = IconType.Help_Outline, SelectAction = () => { RequestHelpContent("AppClubActivityGuide"); }
					}
				};
			if(Global.IsDevDebug)
			{
				itemViewModels.Add(new ContextMenuViewModel.ItemViewModel
				{
					Title = $"Test pop 2 sider tilbage", Icon = IconType.WhiteDash,
					SelectAction = () =>
					{
						RequestPopLevels(2, true);
					}
				});
			}
            ContextMenuItems = itemViewModels;
        }

		#endregion private methods
	}
}
