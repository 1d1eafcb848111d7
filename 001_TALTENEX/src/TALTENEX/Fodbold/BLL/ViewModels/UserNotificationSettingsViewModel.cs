/*
 * Drives a notification-settings page that shows either news-union toggles or favorite-team
 * toggles, chosen once by the NotificationContext passed in. GetData runs the command for that
 * context. The command fills OrderNews or OrderTeams from the services only while that list is
 * empty, then turns the cached DTOs into checkbox tiles and hands them to ShowTiles, which sets
 * SectionedListItems. Selecting a tile flips a flag on its DTO, copies the new state to matching
 * DTOs, calls GetData to redraw from the cache, and sends the DTO to HandleOrderChanged to store
 * the change on the server. InitPageHeaderItems creates both button groups, so
 * GetCurrentButtonGroup returns a list holding null until it has run.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using static AlreTor.BLL.Platform;
using ReactiveUI;
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class UserNotificationSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Request that names the target page for this view model by its page key.
        /// </summary>
        public class UserNotificationSettingsPageRequest : PageRequest
        {
            public UserNotificationSettingsPageRequest() : base("UserNotificationSettingsPage") { }
        }

        /// <summary>
        /// Captured once in the constructor and passed to every service call, so a change of local
        /// user needs a new instance.
        /// </summary>
        readonly int _userId, _deviceId;

        /// <summary>
        /// Fixed for the instance; it chooses which command GetData runs, which placeholder
        /// ShowTiles uses and whether the switch-change message is handled.
        /// </summary>
        NotificationContext _notificationContext;

        ButtonGroupConfiguration _newsButtonGroupConfiguration;
        ButtonGroupConfiguration _favoritesButtonGroupConfiguration;

        /// <summary>
        /// Read only while the header is first built: 0 attaches the news button group to the
        /// header, and any other value attaches the favorites group.
        /// </summary>
        public int InitialPageIndex { get; set; }

        /// <summary>
        /// Cached news rows; while it is null or empty, the next GetOrderNews call fetches again.
        /// </summary>
        List<OrderNewsDTO> _orderNews;
        public List<OrderNewsDTO> OrderNews
        {
            get => _orderNews;
            set => this.RaiseAndSetIfChanged(ref _orderNews, value);
        }

        /// <summary>
        /// One inner list per favorite team, each holding five rows that all refer to the same team
        /// and pool.
        /// </summary>
        List<List<OrderTeamDTO>> _orderTeams;
        public List<List<OrderTeamDTO>> OrderTeams
        {
            get => _orderTeams;
            set => this.RaiseAndSetIfChanged(ref _orderTeams, value);
        }

        /// <summary>
        /// Set to true by the news button's action; nothing in this class reads it or resets it.
        /// </summary>
        bool? _goToNewsSettings;
        public bool? GoToNewsSettings
        {
            get => _goToNewsSettings;
            set => this.RaiseAndSetIfChanged(ref _goToNewsSettings, value);
        }

        bool? _goToFavorites;
        public bool? GoToFavorites
        {
            get => _goToFavorites;
            set => this.RaiseAndSetIfChanged(ref _goToFavorites, value);
        }
        /// <summary>
        /// Page 0 maps to the news group and any other page to the favorites group, which matches
        /// the 0 and 1 used by the tab bar items.
        /// </summary>
        public List<IControlConfiguration> GetCurrentButtonGroup(int page)
        {
            return new List<IControlConfiguration>()
            {
                page == 0 ? _newsButtonGroupConfiguration : _favoritesButtonGroupConfiguration
            };
        }

        /// <summary>
        /// All three commands are created in the constructor. Execute only runs them when the
        /// returned observable is subscribed to, which is why every caller appends Subscribe().
        /// </summary>
        public ReactiveCommand<Unit, List<OrderNewsDTO>> GetOrderNews { get; private set; }
        public ReactiveCommand<Unit, List<List<OrderTeamDTO>>> GetOrderTeams { get; private set; }
        public ReactiveCommand<object, bool> HandleOrderChanged { get; private set; }

        /// <summary>
        /// The deepLink parameter is accepted but is not used in the body.
        /// </summary>
        public UserNotificationSettingsViewModel(NotificationContext context, string deepLink = "")
        {
            _notificationContext = context;

            GetOrderNews = ReactiveCommand.CreateFromTask(_ => GetOrderNewsImpl());
            GetOrderTeams = ReactiveCommand.CreateFromTask(_ => GetOrderTeamsImpl());
            HandleOrderChanged = ReactiveCommand.CreateFromTask<object, bool>(x => HandleOrderChangedImpl(x));

            // AuthorizationUtils.LocalUser has to be set before construction, because its UserID
            // is read here.
            _userId = AuthorizationUtils.LocalUser.UserID;
            _deviceId = Lib.AppResources.GetDeviceID();
            ViewTitle = TXT.Get("notifications");

            // Only the news context listens to the tile switch message. The handler passes the
            // sender together with the new checked state to HandleOrderChanged.
            if (_notificationContext == NotificationContext.News)
            {
                valueObservables.Add(RxMessageBus
                     .Listen<(object Sender, bool IsChecked)>("UserNotficationSettingsTileViewSwitchChanged")
                     .Subscribe((val) =>
                     {
                         HandleOrderChanged.Execute((val.Sender, val.IsChecked)).Subscribe();
                     })
                     );
            }

            AnalyticsTrackingSegment = TrackingAppSegment.IS;
            // The analytics sub-path follows the context, and any context other than News or
            // MyTeams gets an empty string.
            AnalyticsTrackingSubPath = context switch
            {
                NotificationContext.News => "News",
                NotificationContext.MyTeams => "Favorites",
                _ => ""
            };
        }

        /// <summary>
        /// Builds a floating header with a summary, a two-item tab bar and a content header, and
        /// creates both button groups as a side effect.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            base.InitPageHeaderItems();

            // Returns early if the base call or an earlier call has already set PageHeaderItems.
            // In that case the button-group fields keep whatever values they had.
            if (PageHeaderItems != null) return;
            var list = new List<TileModel>();

            var PageHeader = new PageHeaderConfiguration()
            {
                Title = "Notifikationer",
                Summary = "Vælg dine personlige notifikationer her.",
                SummaryTextAlignment = AlreTor.BLL.TextAlignment.Center
            };

            list.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = PageHeader
            });

            // The two tab items call RequestPagerItem with 0 and 1, which are the page numbers
            // GetCurrentButtonGroup expects.
            list.Add(new TileModel
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = new TabBarConfiguration(
                    new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                        .SetTitle("Nyheder")
                        .SetTitleFont(Lib.AppResources.GetTabBarFont())
                        .SetTitleColor(AlreTor.BLL.Drawing.ColorInfo.White)
                        .SetIcon(new ImageReference("News_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                        .SetItemClicked(_ => RequestPagerItem(0)),
                    new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                        .SetTitle(TXT.Get("my_favorites"))
                        .SetIcon(new ImageReference("MO_Team_80", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                        .SetTitleFont(Lib.AppResources.GetTabBarFont())
                        .SetTitleColor(ColorInfo.White)
                        .SetItemClicked(_ => RequestPagerItem(1))
                    )
            });
            // The action only sets GoToNewsSettings, so any navigation has to be handled by
            // whoever observes that property.
            _newsButtonGroupConfiguration
                = new ButtonGroupConfiguration(
                    ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    AlreTor.BLL.Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.All,
                    new ButtonConfiguration()
                        .SetText("Nyhedsstrøm indstillinger")
                        .SetIdentifier("btn_1")
                        .SetIconBundleResource("Settings_80")
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(() => GoToNewsSettings = true));

            _favoritesButtonGroupConfiguration = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                AlreTor.BLL.Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                 new ButtonConfiguration()
                        .SetText("Favoritter")
                        .SetIdentifier("btn_1")
                        .SetIconBundleResource("MO_Team_80")
                        .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                        .SetAction(() => GoToFavorites = true));
            // Only one of the two groups goes into the header, picked by InitialPageIndex, so that
            // value must be set before the header is built.
            PageHeader
            .ChildControlConfigurations
                .Add(InitialPageIndex == 0 ? _newsButtonGroupConfiguration : _favoritesButtonGroupConfiguration);

            list.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });

            PageHeaderItems = list;
        }

        /// <summary>
        /// Handles a tap on a checkbox row by inspecting its Payload. News and team DTOs are
        /// handled, and any other payload falls through with only the base call.
        /// </summary>
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            object obj = listItem.Payload;
            if (obj is OrderNewsDTO news)
            {
                // Flips the news flag in place. The same object sits in OrderNews, so the cache
                // already holds the new value.
                news.IsNotification = !news.IsNotification;

                // Every cached entry with the same Union gets the same flag, so duplicates of a
                // union never show different checkboxes.
                OrderNews.Where(x => x.Union == news.Union).ForEach(n => n.IsNotification = news.IsNotification);

                // OrderNews is not empty at this point, so GetData does not fetch again; it only
                // rebuilds the tiles to show the new checkbox image.
                GetData();

                HandleOrderChanged.Execute(news).Subscribe();
            }
            else
            {
                obj = listItem.Payload;
                if (obj is OrderTeamDTO team)
                {
                    // LinkedProperty names the one bool this row shows (Changes, Start, Result,
                    // Livescore or IsPool), and only that property is inverted.
                    bool isChecked = team.GetPropertyValue<bool>(team.LinkedProperty);
                    team.SetInstancePropertyValue(team.LinkedProperty, !isChecked);

                    // Each team appears as five separate row objects. For example, toggling the
                    // Start row of team 7 in pool 3 copies all five flags from that row to every
                    // row with Team 7 and Pool 3, so the rows stay in step.
                    OrderTeams?.Flatten().Where(x => x.Pool == team.Pool && x.Team == team.Team).ForEach(t =>
                    {
                        t.Changes = team.Changes;
                        t.Start = team.Start;
                        t.Result = team.Result;
                        t.Livescore = team.Livescore;
                        t.IsPool = team.IsPool;
                    });
                    GetData();

                    // The toggled row now carries all five flags, so the update sends the team's
                    // complete settings and not only the changed one.
                    HandleOrderChanged.Execute(team).Subscribe();
                }

            }
        }

        /// <summary>
        /// Builds the news list by joining three sources. The local NewsFeedSubscription records
        /// decide which unions appear, GlobalApp's union info supplies names and sort order, and
        /// the server's orders supply each checkbox state. Any exception returns null and leaves
        /// the tiles unchanged.
        /// </summary>
        async Task<List<OrderNewsDTO>> GetOrderNewsImpl()
        {
            try
            {
                // Fetches only while the cache is empty. If nothing qualifies, the result is
                // stored as an empty list, so every later GetData call fetches again.
                if (OrderNews.NullOrEmpty())
                {
                    List<OrderNewsDTO> result = null;

                    List<OrderNewsDTO> orders = await ServiceAPI.UserNotification.GetUserNotificationNews(_userId);

                    NewsListViewModel viewModel = new();

                    List<NewsFeedSubscription> subscriptions = NewsFeedSubscription.GetAll().ToList();
                    List<NewsUnionDTO> unions = await ServiceAPI.News.GetNewsUnionList();

                    if (subscriptions.NotNullAndAny())
                    {
                        result = new List<OrderNewsDTO>();

                        foreach (var subscription in subscriptions)
                        {
                            // SingleOrDefault throws when two info entries share an Id, and the
                            // catch then turns that into a null result. Subscriptions with no info
                            // entry are skipped.
                            var unionInfo = GlobalApp.Instance.NewsUnionInfoList.SingleOrDefault
                                            (x => x.Id == subscription.UnionId);
                            if (unionInfo == null)
                                continue;

                            var unionName = unionInfo?.DisplayName;

                            //Angiv om TALTENEX-nyheder er lokale eller ej
                            if (subscription.UnionId == "landsholdsklubben")
                            {
                                unionName = $"Nyheder fra {unionName}";
                            }
                            else
                            {
                                unionName = unionInfo.IsLocal ? $"Nyheder fra TALTENEX {unionInfo.DisplayName}" : $"{unionInfo.DisplayName} (landshold m.m.)";
                            }

                            OrderNewsDTO subscribed = new OrderNewsDTO
                            {
                                Union = subscription.UnionId,   //OBS: UnionId = urlCode som benyttes i usernotificationNews!
                                DisplayName = unionName,
                                Sort = unionInfo.Sort
                            };
                            // A subscription is listed only when the service's union list has an
                            // entry whose UrlCode equals the subscription's UnionId.
                            var union = unions.Where(x => x.UrlCode == subscription.UnionId).FirstOrDefault();
                            if (union != null)
                            {
                                Console.WriteLine("");

                                var order = orders.Where(o => o.Union == union.UrlCode).FirstOrDefault();

                                // The checkbox is on if any server order for this union has
                                // IsNotification set, so duplicate orders cannot switch it off.
                                subscribed.IsNotification = orders.Exists(x => x.Union == subscribed.Union && x.IsNotification);

                                result.Add(subscribed);
                            }
                        }
                    }
                    if (result.NotNullAndAny())
                    {
                        // Sorts ascending by the Sort value taken from the union info.
                        result = result.OrderBy(x => x.Sort).ToList();
                    }


                    OrderNews = result ?? new List<OrderNewsDTO>();
                }

                var tiles = new List<ListItemModel>();

                // One row per cached entry, with the checkbox image picked from IsNotification.
                // Both the row and its accessory carry the DTO as payload, and
                // OnAssociatedListItemSelected reads that payload back.
                OrderNews.ForEach(x =>
                {
                    var isNotificationImage = x.IsNotification ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;

                    tiles.Add(new ListItemModel()
                    {
                        Payload = x,
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            UnderlyingViewModelProviderId =
                            RuntimeID,
                            TitleFontSize = StyleManager.AppFont.Body.Size,
                            TitleFontWeight = MontserratFontWeight.Regular,
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            IgnoreTitle = true,
                        },
                        Title = x.DisplayName,
                        ShowVisualClickEffect = false,
                        ShowChevron = false,
                        RightAccessories = new ListItemAccessoryConfiguration[]
                        {
                                    ListItemAccessoryConfiguration.ImageAccessory("checkbox",
                                        new(isNotificationImage, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                                        .SetPayload(x)
                        },
                    });
                });

                var resultItems = new List<List<ListItemModel>>();

                // An empty list adds no section, so ShowTiles receives nothing and applies its
                // news-context rule.
                if (tiles.Count > 0)
                {
                    resultItems.Add(tiles);
                }

                ShowTiles(resultItems);

                return OrderNews;
            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// For each favorite team from the service, builds a group of five rows, one for each
        /// notification flag. Each row starts from the server's order for the same team and pool,
        /// or from a new DTO when no order exists. Any exception returns null and leaves the tiles
        /// unchanged.
        /// </summary>
        async Task<List<List<OrderTeamDTO>>> GetOrderTeamsImpl()
        {
            try
            {
                if (OrderTeams.NullOrEmpty())
                {
                    List<UserTeamDTO> teams = await ServiceAPI.UserTeam.GetUserTeamList(_userId);
                    List<OrderTeamDTO> orders;
                    // Notification orders are requested only when the user has favorite teams.
                    // Otherwise the cache becomes an empty list, and the next call fetches again.
                    if (teams.NotNullAndAny())
                    {
                        orders = await ServiceAPI.UserNotification.GetUserNotificationTeams(_userId);

                        var grouped = new List<List<OrderTeamDTO>>();

                        teams.ForEach(x =>
                        {
                            // An order matches a team only when both the team id and the pool id
                            // are equal.
                            var order = orders.Where(y => y.Team == x.TeamId && y.Pool == x.PoolId).FirstOrDefault();

                            List<OrderTeamDTO> group = new List<OrderTeamDTO>();

                            // Every row gets its own object, either from Copy or new. If all five
                            // rows shared one object, each With call would overwrite the
                            // DisplayName and LinkedProperty set by the one before it.
                            group.Add(order == null ? new OrderTeamDTO() { Team = x.TeamId, Pool = x.PoolId } : order.Copy());
                            group.Last().With(y =>
                            {
                                y.DisplayName = "Kampændring";
                                y.LinkedProperty = nameof(y.Changes);
                                // Only the first row is marked first and only the fifth row is
                                // marked last. The three rows between them have both markers
                                // false.
                                y.IsFirstInGroup = true;
                                y.IsLastInGroup = false;

                                y.RefreshDtoID();
                            });
                            group.Add(order == null ? new OrderTeamDTO() { Team = x.TeamId, Pool = x.PoolId } : order.Copy());
                            group.Last().With(y =>
                            {
                                y.DisplayName = "Kampstart";
                                y.LinkedProperty = nameof(y.Start);
                                y.IsFirstInGroup = false;
                                y.IsLastInGroup = false;
                                y.RefreshDtoID();
                            });
                            group.Add(order == null ? new OrderTeamDTO() { Team = x.TeamId, Pool = x.PoolId } : order.Copy());
                            group.Last().With(y =>
                            {
                                y.DisplayName = "Slutresultat";
                                y.LinkedProperty = nameof(y.Result);
                                y.IsFirstInGroup = false;
                                y.IsLastInGroup = false;
                                y.RefreshDtoID();
                            });
                            group.Add(order == null ? new OrderTeamDTO() { Team = x.TeamId, Pool = x.PoolId } : order.Copy());
                            group.Last().With(y =>
                            {
                                y.DisplayName = "Livescore og video fra kampen";
                                y.LinkedProperty = nameof(y.Livescore);
                                y.IsFirstInGroup = false;
                                y.IsLastInGroup = false;
                                y.RefreshDtoID();
                            });
                            group.Add(order == null ? new OrderTeamDTO() { Team = x.TeamId, Pool = x.PoolId } : order.Copy());
                            group.Last().With(y =>
                            {
                                y.DisplayName = "Gælder for hele puljen";
                                y.LinkedProperty = nameof(y.IsPool);
                                y.IsFirstInGroup = false;
                                y.IsLastInGroup = true;
                                y.RefreshDtoID();
                            });

                            // All five rows get the same section title. For example, TeamName
                            // "Team A", RowName "U15" and PoolName "Pool 2" give "Team A, U15
                            // (Pool 2)". A null RowName with a blank PoolName gives "Team A, ".
                            group.ForEach(y =>
                            {
                                var title = x.RowName ?? "";

                                title += x.PoolName.HasVisibleCharacters() ? " (" + x.PoolName + ")" : "";

                                y.SectionTitle = x.TeamName + ", " + title;
                            });

                            grouped.Add(group);
                        });

                        OrderTeams = grouped;
                    }
                    else
                    {
                        OrderTeams = new List<List<OrderTeamDTO>>();
                    }
                }

                List<List<ListItemModel>> result = null;
                // The flattened rows are wrapped into sectioned list items, with "SectionTitle"
                // passed as the property name to section on.
                result = ListItemModelFactory.Wrap<OrderTeamDTO, string>(OrderTeams.Flatten(), "SectionTitle", TileIdentifier.ListItem);

                result.Flatten().ForEach(x =>
                {
                    var item = (OrderTeamDTO)x.Payload;
                    // The checkbox shows the current value of the row's linked flag, read through
                    // the property named in LinkedProperty.
                    var isChecked = item.GetPropertyValue<bool>(item.LinkedProperty);
                    string checkedImage = isChecked ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;

                    x.Payload = item;
                    x.Title = item.DisplayName;
                    x.TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        UnderlyingViewModelProviderId = RuntimeID,
                        TitleFontSize = StyleManager.AppFont.Body.Size
                        ,
                        TitleFontWeight = MontserratFontWeight.Regular,

                    };
                    x.ShowVisualClickEffect = false;
                    x.ShowChevron = false;
                    // Unlike the news list, team sections show a header, using the row's
                    // SectionTitle.
                    x.SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                    {
                        IgnoreTitle = false,
                        Title = item.SectionTitle,
                        TextSize = 14,
                        FontWeight = MontserratFontWeight.SemiBold
                    };


                    x.RightAccessories = new ListItemAccessoryConfiguration[]
                  {
                                ListItemAccessoryConfiguration.ImageAccessory("checkbox",
                                    new(checkedImage, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource))
                                    .SetPayload(x)
                  };
                });
                ShowTiles(result);

                return OrderTeams;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Sends one change to the server, picking the update call by the runtime type of the
        /// argument. It returns true after the call completes. Any other type, or any exception
        /// from the service, gives false.
        /// </summary>
        async Task<bool> HandleOrderChangedImpl(object order)
        {
            try
            {
                if (order is OrderNewsDTO o)
                {
                    await ServiceAPI.UserNotification.UpdateUserNotificationNews(_userId, _deviceId, o.Union, o.IsNotification);
                }
                else
                {
                    if (order is OrderTeamDTO t)
                    {
                        await ServiceAPI.UserNotification.UpdateUserNotificationTeam(_userId, _deviceId, t.Team, t.Pool, t.Changes, t.Result, t.Start, t.IsPool, t.Livescore);
                    }
                    else
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A context other than News or MyTeams loads nothing.
        /// </summary>
        public void GetData()
        {

            switch (_notificationContext)
            {
                case NotificationContext.News:
                    GetOrderNews.Execute().Subscribe();
                    break;
                case NotificationContext.MyTeams:
                    GetOrderTeams.Execute().Subscribe();
                    break;
            }
        }

        /// <summary>
        /// A non-empty result always replaces the list. When the result is empty, MyTeams shows the
        /// no-favorites message, and News shows its placeholder only if no items are shown yet;
        /// otherwise News keeps the current list. Any other context gets an empty list.
        /// </summary>
        void ShowTiles(List<List<ListItemModel>> resultItems)
        {
            var items = new List<List<ListItemModel>>();

            if (resultItems.NotNullAndAny())
            {
                items.AddRange(resultItems);
            }
            else if (_notificationContext == NotificationContext.MyTeams) //favorites
            {
                items.AddRange(ListItemModelFactory.NoDataDescription.SectionedList(TXT.NoFavoriteTeamsMessage));
            }
            else if (_notificationContext == NotificationContext.News)
            {
                if (SectionedListItems == null || SectionedListItems.Count < 1)
                    items.AddRange(ListItemModelFactory.NoDataDescription.SectionedList("Der er ikke valgt nyhedsstrøm"));
                else return;
            }
            SectionedListItems = items;
        }
    }
}
