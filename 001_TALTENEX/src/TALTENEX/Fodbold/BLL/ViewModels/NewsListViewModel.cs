/*
 * Backs a news screen in two modes: a news list that can be filtered by union, and a settings list
 * where each union row toggles a locally stored subscription. GetNewsUnions loads the union list
 * into newsUnionList. In settings mode it then draws checkbox rows. Otherwise it picks a starting
 * union, builds the page header and runs GetNewsList. GetNewsList asks the service for news from
 * the selected union, or from every subscribed union when the personal feed entry is selected, and
 * shows the results as tiles. Tapping a union row in settings saves or deletes its subscription
 * and reruns GetNewsUnions so the checkboxes redraw.
 */
using System;
using Splat;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.Model;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.News;
using AlreTor.BLL.Analytics;
using TALTENEX.Fodbold.BLL.Sponsor;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class NewsListViewModel : ViewModelBase
    {
        #region Private variables
        private List<NewsDTO> newsList;
        /// <summary>
        /// Getters may assign this field directly, without a change notification, when no union has
        /// been chosen yet.
        /// </summary>
        private NewsUnionDTO selectedUnion;
        private NewsDTO selectedNews;
        /// <summary>
        /// Holds whichever value was written last: pipe-joined union codes from GetNewsListImpl,
        /// comma-joined union names, or a single union code from GetUnionDisplayName.
        /// </summary>
        private string unionsTrackString;

        /// <summary>
        /// Stays false when the parameterless constructor is used, which puts the view model in
        /// list mode.
        /// </summary>
        private readonly bool isSettings;
        #endregion

        #region Public Members
        public Action GoToSettingsButtonAction { get; set; }
        /// <summary>
        /// Invoked by the call-to-action button on the no-data tile in ShowTiles. It may be left
        /// null, because the call is null-conditional.
        /// </summary>
        public Action GoToSettings;

        /// <summary>
        /// Reads every stored subscription again on each access. Each access returns a new list, so
        /// several reads within one method each see the store as it is at that moment.
        /// </summary>
        public List<NewsFeedSubscription> LocalSubscriptions
        {
            get
            {
                return NewsFeedSubscription.GetAll().ToList();
            }
        }

        /// <summary>
        /// Reorders the subscriptions to follow picker order and drops any whose UnionId matches no
        /// picker entry. Example: picker codes ["", "a", "b"] and stored subscriptions [b, a] give
        /// [a, b].
        /// </summary>
        public List<NewsFeedSubscription> LocalSubscriptionsOrdered
        {
            get
            {
                var unsorted = LocalSubscriptions;

                List<NewsFeedSubscription> unionsSorted = new();
                if (NewsUnionListPickerValues.NotNullAndAny())
                {
                    NewsUnionListPickerValues.ForEach(x =>
                    {
                        // SingleOrDefault throws if two stored subscriptions share the same
                        // UnionId.
                        var unions = unsorted.SingleOrDefault(y => y.UnionId == x.UrlCode);
                        if (unions != null)
                        {
                            unionsSorted.Add(unions);
                        }
                    });
                }
                else
                {
                    unionsSorted = unsorted;
                }

                return unionsSorted;
            }
        }

        public List<NewsDTO> NewsList { get => newsList; set => this.RaiseAndSetIfChanged(ref newsList, value); }


        /// <summary>
        /// GetNewsUnionsImpl writes this field directly, which raises no change notification. Only
        /// the property setter below raises one.
        /// </summary>
        public List<NewsUnionDTO> newsUnionList;
        /// <summary>
        /// Builds a new list on each read. Index 0 is always a newly created personal feed entry
        /// (Id -1, empty UrlCode), followed by the server unions in the order received.
        /// </summary>
        public List<NewsUnionDTO> NewsUnionListPickerValues
        {
            get
            {
                var newsCombinedList = new List<NewsUnionDTO>();

                NewsUnionDTO trackingType = new NewsUnionDTO
                {
                    Name = "Min nyhedsstrøm",
                    UrlCode = "",
                    Id = -1
                };

                // As a side effect, the first read selects the personal feed entry. Later null
                // checks in SelectedUnion then do not fire unless the field is reset to null.
                if (selectedUnion == null)
                    selectedUnion = trackingType;

                newsCombinedList.Add(trackingType);

                if (newsUnionList != null)
                {
                    newsCombinedList.AddRange(newsUnionList);
                }

                return newsCombinedList;
            }
            set => this.RaiseAndSetIfChanged(ref newsUnionList, value);
        }

        /// <summary>
        /// Falls back to the first picker entry, which is the personal feed entry, when nothing is
        /// selected.
        /// </summary>
        public NewsUnionDTO SelectedUnion
        {
            get
            {
                if (selectedUnion == null)
                {
                    selectedUnion = NewsUnionListPickerValues.FirstOrDefault();
                }

                return selectedUnion;
            }
            set => this.RaiseAndSetIfChanged(ref selectedUnion, value);
        }

        public NewsDTO SelectedNews { get => selectedNews; set => this.RaiseAndSetIfChanged(ref selectedNews, value); }

        /// <summary>
        /// Maps the selection to its position in the picker list, and back again when set. Setting
        /// an index outside the picker list makes the list indexer throw.
        /// </summary>
        public int SelectedUnionIndex
        {
            get
            {
                try
                {
                    var allnewsUnion = new List<NewsUnionDTO>(NewsUnionListPickerValues);
                    var index = allnewsUnion.FindIndex(x => x == SelectedUnion);

                    // A miss (-1) becomes 0, which selects the personal feed. Any exception while
                    // building the index is swallowed and yields 0.
                    if (index == -1)
                    {
                        index++;

                    }

                    return index;
                }
                catch (Exception)
                {
                }
                return 0;
            }
            set
            {
                SelectedUnion = NewsUnionListPickerValues[value];
                // Starts a news reload each time the index is set, even when the same union is
                // chosen again.
                GetNewsList.Execute().Subscribe();
            }
        }

        public string UnionsTrackString { get => unionsTrackString; set => this.RaiseAndSetIfChanged(ref unionsTrackString, value); }
        #endregion

        #region Commands & subscriptions
        public ReactiveCommand<Unit, List<NewsUnionDTO>> GetNewsUnions { get; private set; }
        public ReactiveCommand<Unit, List<NewsDTO>> GetNewsList { get; private set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Starts in list mode. The commands are created before the instance registers itself under
        /// RuntimeID, so other code that finds it through the provider can run them.
        /// </summary>
        public NewsListViewModel()
        {
            ViewTitle = TXT.Get(TXTResourceKey.newslist_viewcaption);

            GetNewsUnions = ReactiveCommand.CreateFromTask(async _ => await GetNewsUnionsImpl());
            GetNewsList = ReactiveCommand.CreateFromTask(async _ => await GetNewsListImpl());

            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.NH;
        }

        /// <summary>
        /// Sets up the same commands as the parameterless constructor. The flag decides which mode
        /// the later steps use and which analytics segment is recorded.
        /// </summary>
        public NewsListViewModel(bool isSettings)
        {
            this.isSettings = isSettings;

            ViewTitle = TXT.Get(TXTResourceKey.newslist_viewcaption);

            GetNewsUnions = ReactiveCommand.CreateFromTask(async _ => await GetNewsUnionsImpl());
            GetNewsList = ReactiveCommand.CreateFromTask(async _ => await GetNewsListImpl());

            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = isSettings ? TrackingAppSegment.NS : TrackingAppSegment.NL;
        }
        #endregion

        #region ViewModel methods
        /// <summary>
        /// Works out which union codes to request, fetches the news and replaces SectionedListItems
        /// with the result. The command itself returns null, so subscribers get nothing from it. A
        /// null service response leaves the current tiles on screen.
        /// </summary>
        async Task<List<NewsDTO>> GetNewsListImpl()
        {
            Command.HideInlineView();

            List<string> selectedUnions = new List<string>();
            // The personal feed entry is recognised by its display name, not by its Id of -1.
            if (SelectedUnion?.Name == "Min nyhedsstrøm")
            {
                // This is the selective newsfeed the user has selected, so we fetch the unions and ask for those
                var subs = LocalSubscriptions.Select(x => x.UnionId).ToArray();
                if (subs.NotNullAndAny())
                    UnionsTrackString = string.Join("|", subs);
                selectedUnions = subs.ToList();
            }
            else
                selectedUnions.Add(SelectedUnion.UrlCode);

            // IsBusy is cleared only after the awaited call returns.
            IsBusy = true;

            var getNewsList = await ServiceAPI.News.GetList(selectedUnions.ToArray());

            IsBusy = false;
            if (getNewsList != null)
            {
                var resultItems = getNewsList.List;
                // Treats each item's incoming UnionName as a union code and replaces it with that
                // union's ShortName. Each call with a non-empty code also overwrites
                // UnionsTrackString with the selected union's code.
                resultItems.ForEach(x => x.UnionName = GetUnionDisplayName(x.UnionName));

                // Each wrapped item carries its news object as Payload, which the loop below casts
                // back to configure a thumbnail tile for it.
                var wrappedItems = ListItemModelFactory.Wrap(
                        (IList<News>)resultItems,
                        TileIdentifier.NewsListItem);

                wrappedItems.ForEach(x =>
                {
                    var data = (News)x.Payload;

                    var tcfg = new NewsItemTileConfiguration(TileIdentifier.NewsListItem)
                    {
                        DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        TitleFontWeight = MontserratFontWeight.Regular,
                        News = data,
                        LeftSideImage = new ImageReference(data.ImageUrl, ImageReference.ReferenceType.RemoteUrl),
                        LeftSideImageInspectionEnabled = true,
                        LeftSideImageInspectionTitle = data.UnionName,
                        LeftSideImageSize = StyleManager.Dimension.Images.NewsThumbnail,
                        LeftSideImageLeftMargin = 20,
                        LeftSideImageShape = Shape2D.Square
                    };

                    x.ShowChevron = true;
                    x.TileConfiguration = tcfg;
                });

                // Runs even when the list is empty, so the no-data tile replaces any earlier
                // results.
                ShowTiles(wrappedItems);
            }
            
            return null;
        }

        /// <summary>
        /// Loads the union list, then continues by mode. A null response changes nothing, while an
        /// empty response is stored as an empty list. newsUnionList is assigned before the header
        /// and the news load run because both read the picker list built from it.
        /// </summary>
        async Task<List<NewsUnionDTO>> GetNewsUnionsImpl()
        {

            IsBusy = true;
            var getNewsUnions = await ServiceAPI.News.GetNewsUnionList();
            IsBusy = false;

            if (getNewsUnions != null)
            {
                newsUnionList = getNewsUnions.NotNullAndAny() ? getNewsUnions : new List<NewsUnionDTO>();

                if (isSettings)
                {
                    ShowUnions();
                }
                else
                {
                    // With no subscriptions, the first server union is selected. Otherwise the
                    // selection is cleared, so the SelectedUnion getter falls back to the personal
                    // feed entry.
                    if(LocalSubscriptions.NullOrEmpty())
                        selectedUnion = newsUnionList.FirstOrDefault();
                    else
                        selectedUnion = null;

                    // Builds the header only on the first successful load. After that,
                    // PageHeaderItems is non-null and the call returns at once.
                    InitPageHeaderNewsItems();

                    GetNewsList.Execute().Subscribe();
                }
                
            }

            return null;
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Puts all results in one section. When there are none, it shows a single no-data section
        /// whose button calls GoToSettings.
        /// </summary>
        void ShowTiles(List<ListItemModel> resultItems)
        {
            List<List<ListItemModel>> sectionedUnions = new();
            if (resultItems.NotNullAndAny())
            {
                sectionedUnions.Add(resultItems);
            }
            else
            {
                sectionedUnions.AddRange(ListItemModelFactory.NoDataDescription.SectionedList(
                    illustration: NoDataIllustration.None,
                    description: "Der er ikke valgt personlig nyhedsstrøm",
                    callToActionButton: new ButtonConfiguration(
                        text: "Gå til indstillinger",
                        colorStyle: ButtonConfiguration.ColorStyle.BlackGhost,
                        size: SizeCategory.Large,
                        action: () =>
                        {
                            GoToSettings?.Invoke();
                        })));
            }

            SectionedListItems = sectionedUnions;
        }

        /// <summary>
        /// Draws one row per server union; the personal feed entry is not included because
        /// newsUnionList is read directly. A row's checkbox is checked when a stored subscription
        /// has a UnionId equal to that union's UrlCode.
        /// </summary>
        void ShowUnions()
        {
            var items = new List<ListItemModel>();

            newsUnionList.ForEach(x =>
            {
                items.Add(new ListItemModel
                {
                    CellIdentifier = $"{TileIdentifier.ListItem}",
                    Title = x.Name,
                    TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                    {
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        TitleFontWeight = MontserratFontWeight.Regular,
                    },
                    Payload = x,
                    RightAccessories = new ListItemAccessoryConfiguration[]
                    {
                        ListItemAccessoryConfiguration.ImageAccessory(
                            new ImageReference(LocalSubscriptions.Find(y => y.UnionId == x.UrlCode) != null ? EmbeddedResourceImageInventory.ImageName.Checkbox_Checked_30 : EmbeddedResourceImageInventory.ImageName.Checkbox_Unchecked_30, ImageReference.ReferenceType.EmbeddedResource),
                            size: 25)
                    }
                });
            });

            FlatListItems = items;
        }

        /// <summary>
        /// Toggles the subscription for one union. If none is stored, it saves a new one stamped
        /// with the current ticks. If one exists, it deletes it locally and asks the service to
        /// delete the union. Rerunning GetNewsUnions refetches the list and redraws the rows with
        /// their new checkbox states.
        /// </summary>
        void AddUnionToTable(NewsUnionDTO data)
        {
            var union = data;
            var localUnion = LocalSubscriptions.Find(x => x.UnionId == union.UrlCode);

            if (localUnion == null)
            {
                NewsFeedSubscription newsUnion = new NewsFeedSubscription();
                newsUnion.UnionId = union.UrlCode;
                newsUnion.TimeAdded = DateTime.Now.Ticks;
                newsUnion.Save();
            }
            else
            {
                // Deletes every stored record with this code, so duplicate subscriptions are
                // removed together.
                LocalSubscriptions.ForEachIfNotNull(x =>
                {
                    if (x.UnionId == union.UrlCode)
                    {
                        x.Delete();
                    }
                });
                var settings = CoreSettings.Get();
                var deviceId = settings.NotificationProviderId;
                ServiceAPI.News.DeleteUnion(union.UrlCode);
            }

            GetNewsUnions.Execute().Subscribe();
        }

        /// <summary>
        /// Builds a floating header whose summary names the current stream and whose button opens
        /// the stream picker, followed by a content header carrying the news-list sponsor banner.
        /// Example: with the personal feed selected, its code is "", so the summary shows the
        /// personal label.
        /// </summary>
        public void InitPageHeaderNewsItems()
        {
            if (PageHeaderItems != null)
                return;

            var pageHeaderItems = new List<TileModel>();

            // A null selection is passed as "", which takes the personal feed branch of
            // GetUnionDisplayName.
            var currentNewsStream = GetUnionDisplayName(SelectedUnion == null ? "" : SelectedUnion.UrlCode);

            var headerCfg = new PageHeaderConfiguration
            {
                Title = TXT.Get(TXTResourceKey.newslist_viewcaption),
                Summary = $"Du ser nyheder for \n{currentNewsStream}",
                SummaryTextAlignment = TextAlignment.Center,
            };

            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = $"{TileIdentifier.BaseFloatingPageHeader}",
                Extras = headerCfg
            });

            pageHeaderItems.Add(new TileModel
            {
                CellIdentifier = $"{TileIdentifier.ContentViewHeader}",
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Sponsor = new SponsorInfo(SponsorBannerType.NewsList)
            });

            ButtonGroupConfiguration btnGrp = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration()
                    .SetText($"{TXT.Get(TXTResourceKey.choose_newsfeed)}")
                    .SetIconBundleResource(EmbeddedResourceImageInventory.ImageName.MO_Calendar_80)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetAction(() =>
                    {
                        PickNewsStream();
                    })
                );

            headerCfg.ChildControlConfigurations.Add(btnGrp);

            PageHeaderItems = pageHeaderItems;
        }

        /// <summary>
        /// Builds the settings header, whose single button requests the notification settings page,
        /// followed by a plain content header. Like the list header, it is built only once.
        /// </summary>
        public void InitPageHeaderNewsSettingsItems()
        {
            if (PageHeaderItems != null)
                return;

            var items = new List<TileModel>();

            var headerCfg = new PageHeaderConfiguration
            {
                Title = "Min nyhedsstrøm",
                Summary = "Vælg din personlige nyhedsstrøm.",
                SummaryTextAlignment = TextAlignment.Center
            };


            ButtonGroupConfiguration btnGrp = new ButtonGroupConfiguration(
                ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                Orientation.Horizontal,
                ButtonGroupConfiguration.Separator.All,
                new ButtonConfiguration()
                    .SetText($"{TXT.Get(TXTResourceKey.notifications)}")
                    .SetIdentifier($"btn_{1}")
                    .SetIconBundleResource(EmbeddedResourceImageInventory.ImageName.Notification_80)
                    .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo)
                    .SetAction(() =>
                    {
                        RequestPage(new UserNotificationSettingsViewModel.UserNotificationSettingsPageRequest());
                    })
                );

            headerCfg.ChildControlConfigurations.Add(btnGrp);

            items.Add(new TileModel
            {
                CellIdentifier = $"{TileIdentifier.BaseFloatingPageHeader}",
                Extras = headerCfg
            });

            items.Add(new TileModel
            {
                CellIdentifier = $"{TileIdentifier.ContentViewHeader}",
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
            });

            PageHeaderItems = items;
        }

        /// <summary>
        /// Returns "" while the picker list is empty. For the code "", it returns the personal
        /// label and joins the names of subscribed unions into UnionsTrackString. For any other
        /// code, it returns the ShortName of the picker entry with that UrlCode.
        /// </summary>
        public string GetUnionDisplayName(string unionCode)
        {
            if (NewsUnionListPickerValues.NullOrEmpty())
                return "";

            if (unionCode == "")
            {
                // SingleOrDefault yields null for a subscription whose union is missing from the
                // picker list, and such subscriptions are skipped.
                var personalStreamUnionCodesUsedForMultipleFetch = LocalSubscriptions.Select(x =>
                        NewsUnionListPickerValues.SingleOrDefault(y =>
                        y.UrlCode == x.UnionId)?.Name).Where(n => n != null).ToArray();

                if (personalStreamUnionCodesUsedForMultipleFetch.NotNullAndAny())
                    UnionsTrackString = string.Join(", ", personalStreamUnionCodesUsedForMultipleFetch);

                return "Min nyhedstrøm";
            }
            else
            {
                UnionsTrackString = SelectedUnion.UrlCode;

                // SingleOrDefault throws if two picker entries share the same UrlCode.
                return NewsUnionListPickerValues.SingleOrDefault(x => x.UrlCode == unionCode).ShortName;
            }
        }

        /// <summary>
        /// Opens a picker sheet with one row per picker entry, including the personal feed. The
        /// current selection is preselected by matching on name, which gives -1 when no name
        /// matches. Choosing a row sets SelectedUnionIndex, and that setter reloads the news.
        /// </summary>
        void PickNewsStream()
        {
            List<PickerSheetListItemModel> items = new List<PickerSheetListItemModel>();
            var buildings = NewsUnionListPickerValues;
            buildings.ForEach(x =>
            {
                items.Add(new PickerSheetListItemModel
                {
                    Title = x.Name,
                    Payload = x,
                    ItemSelected = (a) =>
                    {
                        var itemModel = (PickerSheetListItemModel)a;
                        // Looks up the index again by name in a newly built picker list, so the
                        // first entry with the chosen name wins.
                        SelectedUnionIndex = NewsUnionListPickerValues.FindIndex(y => (itemModel.Payload as NewsUnionDTO).Name == y.Name);
                    }
                });
            });

            RequestPickerSheet(
                TXT.Get(TXTResourceKey.choose_newsfeed),
                items.ToArray(),
                buildings.FindIndex(x => x.Name == selectedUnion?.Name));
        }
        #endregion

        #region Inherited methods
        /// <summary>
        /// Only items whose Data is a union toggle a subscription. Every other item, such as a news
        /// tile, is handled only by the base class.
        /// </summary>
        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            if (listItem.Data is NewsUnionDTO)
            {
                AddUnionToTable((NewsUnionDTO)listItem.Data);
            }
        }
        #endregion
    }
}
