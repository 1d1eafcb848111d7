/*
 * Shows one news item. A constructor takes either an already known News plus the union list, or
 * just a news guid, optionally flagged as opened from a notification. FetchNewsAsync then loads
 * the union list if it is missing, fetches the item by guid or by the News's DBUID, and stores it
 * in both News and NewsWithContent. Setting NewsWithContent tracks the screen and events, because
 * screen tracking is manual here. Items without a content URL get their HTML built by PrepareHtml.
 * The header, tile list and context menu are built from the loaded item, and both share entries
 * call RequestShareItem.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using ReactiveUI;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class NewsViewModel : ViewModelBase
    {
        private string _newsGuid;
        private bool _fromNotification;

        /// <summary>
        /// Set by the owner to perform sharing. While it is null, the share button and the menu
        /// item do nothing.
        /// </summary>
        public Action RequestShareItem;

        public List<NewsUnionDTO> NewsUnionList { get; private set; }
        public ReactiveCommand<Unit, bool> FetchNewsAsync { get; private set; }
        public int ScreenWidth { get; set; }
        public bool FromNotification => _fromNotification;

        News news;
        NewsItem newsWithContent;

        string html;

        public News News
        {
            get { return news; }
            set { this.RaiseAndSetIfChanged(ref news, value); }
        } 
        /// <summary>
        /// The setter records analytics before storing the value. It sets the segment, adds the id
        /// and URL parameters, and tracks the screen. It sends events only for a non-blank DBUID or
        /// headline. Any exception there, including reading Id on a null value, is written to the
        /// console, and the value is still stored.
        /// </summary>
        public NewsItem NewsWithContent
        {
            get { return newsWithContent; }
            set 
            {
                try
                {
                    AnalyticsTrackingSegment = TrackingAppSegment.NH;
                    AddAnalyticsTrackingParameter("NewsId", value.Id);
                    AddAnalyticsTrackingParameter("NewsUrl", value.ContentUrl);

                    TrackAnalyticsScreen();
                    if (value.DBUID.HasVisibleCharacters())
                        TrackAnalyticsEvent("NewsView", new AnalyticsTrackingParameter("NewsTaltenexId", value.DBUID));
                    if (value.Headline.HasVisibleCharacters())
                        TrackAnalyticsEvent("NewsHeadline", new AnalyticsTrackingParameter("Headline", value.Headline));
                }
                catch (Exception ex)
                {
                    ex.WriteToConsole(false);
                }

                this.RaiseAndSetIfChanged(ref newsWithContent, value); 
            }
        }

        public string Html { get { return html; } set { this.RaiseAndSetIfChanged(ref html, value); } }

        /// <summary>
        /// Used when the item is already known. No guid is set, so FetchNewsAsync fetches the item
        /// by its DBUID.
        /// </summary>
        public NewsViewModel(News news, List<NewsUnionDTO> unions) : base(false)
        {
            this.News = news;
            this.NewsUnionList = unions;

            ViewTitle = TXT.Get("newsitem_viewcaption");

            FetchNewsAsync = ReactiveCommand.CreateFromTask(_ => FetchNewsAsyncImpl());

            // Screen tracking is manual, so the screen is tracked from the NewsWithContent setter
            // once the item and its parameters are known.
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }
        public NewsViewModel(string newsGuid) : base(false)
        {
            _newsGuid = newsGuid;

            ViewTitle = TXT.Get("newsitem_viewcaption");

            FetchNewsAsync = ReactiveCommand.CreateFromTask(_ => FetchNewsAsyncImpl());

            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }
        /// <summary>
        /// The notification flag is only exposed through FromNotification. Loading works as with
        /// the guid-only constructor.
        /// </summary>
        public NewsViewModel(string newsGuid, bool fromNotification) : base(false)
        {
            _newsGuid = newsGuid;
            _fromNotification = fromNotification;

            ViewTitle = TXT.Get("newsitem_viewcaption");

            FetchNewsAsync = ReactiveCommand.CreateFromTask(_ => FetchNewsAsyncImpl());

            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
        }

        async Task<bool> FetchNewsAsyncImpl()
        {
            // Returns true only when the reply parsed and the tiles were built. A null reply
            // clears News and shows an error view whose retry runs the command again. A reply that
            // did not parse returns false with no error view.
            IsBusy = true;

            //Ensure that unions are set
            if (NewsUnionList.NullOrEmpty())
            {
                // The union list is needed by the tile configuration and for union names in the
                // HTML, so it is fetched when no constructor supplied one. If that call returns
                // null, the list stays as it was.
                var newsUnionProxy = new ServiceProxy<string>("GetNewsUnionList");
                var newsUnionResponse = await newsUnionProxy.Post(new PostPayload());
                if (newsUnionResponse != null)
                    NewsUnionList = new List<NewsUnionDTO>(NewsUnionDTO.ParseList(newsUnionResponse).List);
            }

            var request = new PostPayload();

            // A blank guid means the News constructor was used, so that item's DBUID is the key.
            // Otherwise the given guid is wrapped in curly brackets before the request.
            var response = await ServiceAPI.News.Get(_newsGuid.IsNullEmptyOrWhiteSpace() ? News.DBUID.ToString() : _newsGuid.CurlyBracketized().ToString());

            IsBusy = false;

            Exception ex = null;
            if (response != null)
            {
                if (response.Parsed)
                {
                    // Both properties get the same item, so the header, which reads News, and the
                    // tiles, which read NewsWithContent, describe the same reply.
                    News = NewsWithContent = response.Single;

                    // Only items without a content URL are rendered from their inline content.
                    // Items with a URL get a share button in the header instead.
                    if (NewsWithContent.ContentUrl.IsNullEmptyOrWhiteSpace())
                    {

                        PrepareHtml();
                    }

                    InitTileModels();

                    return true;
                }
            }
            else
                ex = new ServiceNullResponseException();

            if (ex != null)
            {
                News = null;

                RxInteraction.Command.ShowInlineView(TXT.Get("data_transfer_error_message"), MessageType.Error, new RxInteraction.Command() 
                { 
                    CommandName = TXT.Get("retry"), 
                    CommandAction = new SSAction(x => FetchNewsAsync.Execute().Subscribe())
                });
            }

            return false;
        }

        /// <summary>
        /// Needs News and NewsWithContent to be loaded. It builds once and returns early on later
        /// calls.
        /// </summary>
        public void InitPageHeaderNewsItems()
        {
            if (PageHeaderItems != null)
                return;

            // The title font shrinks as the headline grows. The arms are checked from the top, so
            // 80 characters pick H5, 50 pick H4, and 40 or fewer pick H2.
            var items = new List<TileModel>();

            //Header

            float titleSize = News.Headline.Length switch
            {
                > 75 => StyleManager.AppFont.H5.Size,
                > 40 => StyleManager.AppFont.H4.Size,
                _ => StyleManager.AppFont.H2.Size,
            };

            // A missing publish date gives an empty summary line instead of a date.
            var pageHeaderConfiguration = new PageHeaderConfiguration
            {
                Title = News.Headline,
                TitleFontSize = titleSize,
                Summary = News.PublishDate is null ? "" : string.Format("{0}", News.PublishDate.Value.FormatDayMonthYearVerbose()),
                SummaryTextAlignment = TextAlignment.Center,
                LineSpacing = 2f
            };
            items.Add(new TileModel { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageHeaderConfiguration });
            items.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.White.ColorInfo, Sponsor = new Sponsor.SponsorInfo(SponsorBannerType.NewsItem) });

            // The share button is added only for items with a content URL, as a child of the page
            // header configuration.
            if (NewsWithContent.ContentUrl.HasVisibleCharacters())
            {
                var buttonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                    new ButtonConfiguration().SetText(TXT.Get("share")).SetIconBundleResource("Share_48").SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(() => RequestShareItem?.Invoke()));

                pageHeaderConfiguration.ChildControlConfigurations.Add(buttonGroupConfiguration);
            }

            PageHeaderItems = items;
        }
        public void InitTileModels()
        {
            //Sections

            var tileModels = new List<List<ListItemModel>>();

            // One section holding a single tile that receives the loaded item and the union list.
            var webShareTileConfiguration = new NewsItemTileConfiguration(TileIdentifier.NewsItemListItem)
            {
                News = NewsWithContent,
                Unions = NewsUnionList,
            };

            var nListItemModel = new ListItemModel
            {
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                CellIdentifier = TileIdentifier.NewsItemListItem.ToString(),
                TileConfiguration = webShareTileConfiguration,
            };

            tileModels.Add(new List<ListItemModel>() { nListItemModel });

            SectionedListItems = tileModels;
        }

        public override void InitContextMenu()
        {
            var actionArray = new List<ContextMenuViewModel.ItemViewModel>()
            { 
                new ContextMenuViewModel.ItemViewModel
                {
                    Title = TXT.Get("share", "the_news_item"),
                    Icon = IconType.Share,
                    SelectAction = ()=> RequestShareItem?.Invoke()
                }                 
            };

            ContextMenuItems = actionArray;
        }
        public string GetUnionDisplayName()
        {
            return GetUnionDisplayName(News.UnionId.ToString());
        }
        /// <summary>
        /// Matches unions by UrlCode. SingleOrDefault throws if two unions share the code.
        /// </summary>
        public string GetUnionDisplayName(string unionCode)
        {
            var union = NewsUnionList.SingleOrDefault(x => x.UrlCode == unionCode);

            // For the "taltenex" code only the first word of the name is shown. The union is never
            // null-checked here, so an unknown code throws when Name is read.
            if (unionCode == "taltenex")
                return union.Name.Split(' ').First();

            return union.Name;
        }

        /// <summary>
        /// Builds Html from the inline content. Empty content shows an error view instead. Content
        /// without an html tag is wrapped in a full page, and a viewport meta tag is inserted right
        /// after head. When the item's union is known, a bar with the union name and date is
        /// inserted right after the page div. Any exception leaves Html as the raw content.
        /// </summary>
        void PrepareHtml()
        {
            try
            {
                //Do not display empty content
                if (IsContentEmpty())
                {
                    RxInteraction.Command.ShowInlineView("Intet indhold", MessageType.Error);
                    IsBusy = false;
                    return;
                }


                // A fragment with no html tag is wrapped in a page with an empty head, so the head
                // lookup below finds a position.
                var content = NewsWithContent.Content;

                if (!content.Contains("<html>"))
                    content = string.Format("<html><head></head><body>{0}</body></html>", content);

                //Get index of head to add viewport configuration.
                var index = content.IndexOf("<head>", StringComparison.Ordinal);

                // 6 is the length of the head opening tag, so the meta tag lands directly after
                // it. With head at index 20, the split is at 26.
                content = string.Format("{0}{1}{2}", content.Substring(0, index + 6), "<meta name='viewport' content='width=device-width,initial-scale=1.0,maximum-scale=10.0'/>", content.Substring(index + 6));

                var union = NewsUnionList.SingleOrDefault(x => x.UrlCode == News.UnionId.ToString());

                if (union is not null)
                {
                    //Insert union name and publish date
                    if (content.Contains("<div id=\"page\">"))
                    {
                        // 15 is the length of the page div opening tag, quotes included, so the
                        // bar goes inside the div, ahead of its content.
                        var indexToInsert = content.IndexOf("<div id=\"page\">", StringComparison.Ordinal);
                        // PublishDate.Value throws when the date is missing, and the catch then
                        // turns the result into the raw content.
                        var unionTag = string.Format("<div style=\"color:rgb(196,22,28); float:left; margin-top:10px; font-size:12px;\">{0}</div><div style=\"color:rgb(153,153,153); float:right; margin-top:10px; margin-right:5px; font-size: 12px;\">{1}</div></br><hr style=\"width:100%; height:1px; border-width:0; margin-top:10px; color:rgb(224,224,224); background-color:rgb(224,224,224);\" />", GetUnionDisplayName(union.UrlCode), News.PublishDate.Value.GetNewsListItemDateString());
                        content = string.Format("{0}{1}{2}", content.Substring(0, indexToInsert + 15), unionTag, content.Substring(indexToInsert + 15));
                    }

                }

                SSLogger.Log(content);

                Html = content;

            }
            catch
            {
                // Fallback is the unmodified content, without the viewport tag or the union bar.
                Html = NewsWithContent.Content;
            }

        }

        bool IsContentEmpty()
        {
            if (NewsWithContent.Content.IsNullEmptyOrWhiteSpace())
                return true;

            // Also counts as empty the exact page that holds nothing but an empty page div.
            if (NewsWithContent.Content == "<html><head></head><body><div id=\"page\"></div></body></html>")
                return true;

            return false;
        }
    }
}
