/*
 * Drives the app's front page: it loads the person's activities, referee matches, live matches and
 * a series of feed sections from the service API, turns each into ListItemModel tiles, and stores
 * them in FeedContent slots that the view reads through GetFeedContents. GetAllDataImpl is the one
 * load path; it runs when the view resumes and when the login state changes, and each run
 * increments _dataVersion. Activity tiles pass through a tag filter whose selection is edited in a
 * picker sheet, committed on submit and persisted as comma-joined payload strings. Several
 * nullable bool properties are set to a value and straight back to null to signal the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.Notification;
using AlreTor.BLL.Text;
using AlreTor.BLL.Utilities;
using Task = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed.Task;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// In the constructor it registers itself with ViewModelProvider under its RuntimeID, so tiles
    /// that carry UnderlyingViewModelProviderId can reach this instance.
    /// </summary>
    public class MainFeedViewModel : ViewModelBase
    {
        /// <summary>
        /// Used as the tracked screen name and as the page name when InitUXCamPageSession creates
        /// the page-session analytics event.
        /// </summary>
        public override string AnalyticsTrackingScreenName => "Frontpage";

        /// <summary>
        /// GetFeedItems replaces each of the section lists below as a whole on every load.
        /// RaiseAndSetIfChanged compares references, so a new list instance always raises a change
        /// notification, even when its contents are the same.
        /// </summary>
        private List<SystemMessageDTO> _systemMessages;
        public List<SystemMessageDTO> SystemMessages
        {
            get => _systemMessages;
            set => this.RaiseAndSetIfChanged(ref _systemMessages, value);
        }

        private List<ActivityList> _personActivities;
        public List<ActivityList> PersonActivities
        {
            get => _personActivities;
            set => this.RaiseAndSetIfChanged(ref _personActivities, value);
        }

        private List<MatchProgramLiveScoreDTO> _liveMatches;
        public List<MatchProgramLiveScoreDTO> LiveMatches
        {
            get => _liveMatches;
            set => this.RaiseAndSetIfChanged(ref _liveMatches, value);
        }

        private List<Task> _preTasks;
        public List<Task> PreTasks
        {
            get => _preTasks;
            set => this.RaiseAndSetIfChanged(ref _preTasks, value);
        }

        private List<Task> _postTasks;
        public List<Task> PostTasks
        {
            get => _postTasks;
            set => this.RaiseAndSetIfChanged(ref _postTasks, value);
        }

        private List<FavoriteMatch> _feedFavoriteMatches;
        public List<FavoriteMatch> FeedFavoriteMatches
        {
            get => _feedFavoriteMatches;
            set => this.RaiseAndSetIfChanged(ref _feedFavoriteMatches, value);
        }

        private List<ImageTile> _feedKlubOfficeAssignments;
        public List<ImageTile> FeedKlubOfficeAssignments
        {
            get => _feedKlubOfficeAssignments;
            set => this.RaiseAndSetIfChanged(ref _feedKlubOfficeAssignments, value);
        }

        private List<NationalTeamMatch> _feedNationalTeamMatches;
        public List<NationalTeamMatch> FeedNationalTeamMatches
        {
            get => _feedNationalTeamMatches;
            set => this.RaiseAndSetIfChanged(ref _feedNationalTeamMatches, value);
        }

        private List<News> _feedNews;
        public List<News> FeedNews
        {
            get => _feedNews;
            set => this.RaiseAndSetIfChanged(ref _feedNews, value);
        }

        private List<Tuple<MatchVideoHighLight, VideoReference>> _matchVideoHighlights;
        public List<Tuple<MatchVideoHighLight, VideoReference>> MatchVideoHighlights
        {
            get => _matchVideoHighlights;
            set => this.RaiseAndSetIfChanged(ref _matchVideoHighlights, value);
        }

        private List<Delighter> _feedDelighters;
        public List<Delighter> FeedDelighters
        {
            get => _feedDelighters;
            set => this.RaiseAndSetIfChanged(ref _feedDelighters, value);
        }

        private List<BirthDay> _birthdays;
        public List<BirthDay> FeedBirthdays
        {
            get => _birthdays;
            set => this.RaiseAndSetIfChanged(ref _birthdays, value);
        }

        /// <summary>
        /// Cache of teams that is filled lazily on a KampKlar tile tap. The cache is refetched only
        /// while it is null or empty, so later taps reuse the first non-empty result.
        /// </summary>
        private List<HOTeamDTO> _hoTeams;
        private List<UnifiedMatch> _refMatches;
        public List<UnifiedMatch> RefMatches
        {
            get => _refMatches;
            set => this.RaiseAndSetIfChanged(ref _refMatches, value);
        }

        /// <summary>
        /// Counts GetAllDataImpl runs, and the first run makes it 1. The value 1 triggers the list
        /// position reset, the restore of stored filters in LoadFilters and the identity check. Its
        /// parity drives the test back-off in GetFeedItems.
        /// </summary>
        private int _dataVersion;
        /// <summary>
        /// OnAssociatedViewResume writes the field directly, without change notification, so the
        /// next load skips the busy indicator. GetAllDataImpl clears it through IsReload at the end
        /// of a run.
        /// </summary>
        private bool _isReload;
        public bool IsReload
        {
            get => _isReload;
            set => this.RaiseAndSetIfChanged(ref _isReload, value);
        }

        /// <summary>
        /// Unread message count shown to the view. Only GetUnreadMessageCount sets it, and it is 0
        /// for logged-out users.
        /// </summary>
        private int messageCount;
        public int MessageCount
        {
            get => messageCount;
            set => this.RaiseAndSetIfChanged(ref messageCount, value);
        }

        /// <summary>
        /// Three-state load marker. GetFeedItems sets it to null at the start, to true on success
        /// (the test back-off path included) and to false when the outer step throws. Only a true
        /// assignment raises OnFeedItemsLoaded, and it does so on every such assignment, after the
        /// change notification has been sent.
        /// </summary>
        private bool? _feedItemsLoaded;
        public bool? FeedItemsLoaded
        {
            get => _feedItemsLoaded;
            set
            {
                this.RaiseAndSetIfChanged(ref _feedItemsLoaded, value);
                if (value == true)
                    OnFeedItemsLoaded?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Works as a signal, not as state. Writers set a bool and then null at once, so each write
        /// is a change that observers see. Because the value rests at null, the next pulse raises
        /// again even when it carries the same bool.
        /// </summary>
        private bool? _updateMainFeedHeader;
        public bool? UpdateMainFeedHeader
        {
            get => _updateMainFeedHeader;
            set => this.RaiseAndSetIfChanged(ref _updateMainFeedHeader, value);
        }

        /// <summary>
        /// Rebuilt from GetFilteredActivities on every read, so a read also pulses FilterIsActive
        /// and may clear _selectedFilters. Image-link activities become clickable image tiles. The
        /// two-string tuple placeholder becomes a no-items tile whose payload is the tuple itself.
        /// All other activities become plain activity tiles whose payload is the whole
        /// ActivityList.
        /// </summary>
        public List<ListItemModel> PersonActivityListItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                GetFilteredActivities().ForEach(x =>
                {
                    if (x.Activity is ImageLinkDTO imageLinkDTO)
                    {
                        listItems.Add(
                            new ListItemModel()
                            {
                                CellIdentifier = TileIdentifier.ListItemImageView.ToString(),
                                Payload = x,
                                TileConfiguration = new ListItemImageTileConfiguration()
                                {
                                    TileIdentifier = TileIdentifier.ListItemImageView,
                                    IsPersonActivityFrontpageItem = true,
                                    ShowVisualClickEffect = true
                                }
                            }
                        );
                    }
                    else if (x.Activity is ITuple messageTuple && messageTuple.Length == 2 && messageTuple[0] is string && messageTuple[1] is string)
                    {
                        listItems.Add(
                            new ListItemModel()
                            {
                                CellIdentifier = TileIdentifier.FeedPersonActivityNoItems.ToString(),
                                Payload = x.Activity,
                                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedPersonActivityNoItems)
                                {
                                    IsPersonActivityFrontpageItem = true,
                                    ShowVisualClickEffect = false
                                }
                            }
                        );
                    }
                    else
                    {
                        listItems.Add(
                            new ListItemModel()
                            {
                                CellIdentifier = TileIdentifier.FeedPersonActivityItem.ToString(),
                                Payload = x,
                                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedPersonActivityItem)
                                {
                                    IsPersonActivityFrontpageItem = true,
                                    ShowVisualClickEffect = false
                                }
                            }
                        );
                    }
                });

                return listItems;
            }
        }

        /// <summary>
        /// One tile per live match, including the trailing see-more entry that GetLiveMatches
        /// appends. Returns an empty list while LiveMatches is null.
        /// </summary>
        public List<ListItemModel> LiveMatchListItemsModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                LiveMatches?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedLiveMatch.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedLiveMatch)
                            { 
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        /// <summary>
        /// Pre tasks and post tasks share the FeedTaskListItemTileView cell. They differ only in
        /// their source list and in the FeedContent slot that UpdateFeedContent puts them in.
        /// </summary>
        private List<ListItemModel> PreTasksListItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _preTasks?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedTaskListItemTileView.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedTaskListItemTileView)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        private List<ListItemModel> PostTasksListItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _postTasks?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedTaskListItemTileView.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedTaskListItemTileView)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        /// <summary>
        /// Index into the favourite-match tile list, counting the leading related-content tile. It
        /// is written whenever FeedFavoriteMatchesItemModels is read while there are matches.
        /// </summary>
        private int _feedFavoriteMatchesFocusIndex;
        public int FeedFavoriteMatchesFocusIndex
        {
            get => _feedFavoriteMatchesFocusIndex;
            set => this.RaiseAndSetIfChanged(ref _feedFavoriteMatchesFocusIndex, value);
        }

        /// <summary>
        /// Places the favourite matches between two related-content tiles that deep-link to the
        /// favourites page: latest results before the matches, match program after them. It builds
        /// all of this only when at least one match exists. Reading the property also sets
        /// FeedFavoriteMatchesFocusIndex, so the index is refreshed each time GetFeedItems
        /// evaluates it.
        /// </summary>
        private List<ListItemModel> FeedFavoriteMatchesItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();
                if (_feedFavoriteMatches.NotNullAndAny())
                {
                    listItems.Add(new ListItemModel() {
                        CellIdentifier = TileIdentifier.FeedFavoriteRelatedContentListItemTileView.ToString(),
                        Payload = new RelatedContentListItemModel()
                        {
                            BackgroundImageRef = "Huddle_TileBackground_BW",
                            DeepLinkUrl = "https://web.football.example/fodboldapp?page=Favorites&subpath=tab:MatchProgram&recentResultsOffset=3",
                            ContentDescription = new AttributedTextItem[]
                                {
                                    new AttributedTextItem {
                                        Text = TXT.Get("go_to_favorites_latest_results"),
                                        TextColor = StyleManager.AppColor.White.ColorInfo,
                                        TextSize = (float)StyleManager.AppFont.Body.Size,
                                        FontWeight = AlreTor.BLL.SystemFontWeight.Regular
                                    }
                                }
                        },
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedFavoriteRelatedContentListItemTileView) {
                            TileBackgroundColor = StyleManager.AppColor.ForestGreen.ColorInfo,
                            ShowVisualClickEffect = true,
                            UnderlyingViewModelProviderId = RuntimeID
                        }
                    });

                    _feedFavoriteMatches.ForEach(x =>
                    {
                        listItems.Add(
                            new ListItemModel()
                            { 
                                CellIdentifier = TileIdentifier.FeedFavoriteMatchListItemTileView.ToString(),
                                Payload = x,
                                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedFavoriteMatchListItemTileView)
                                {
                                    ShowVisualClickEffect = true,
                                    UnderlyingViewModelProviderId = RuntimeID
                                }
                            }
                        );
                    });

                    listItems.Add(new ListItemModel() {
                        CellIdentifier = TileIdentifier.FeedFavoriteRelatedContentListItemTileView.ToString(),
                        Payload = new RelatedContentListItemModel()
                        {
                            BackgroundImageRef = "Kick_TileBackground_BW",
                            DeepLinkUrl = "https://web.football.example/fodboldapp?page=Favorites&subpath=tab:MatchProgram",
                            ContentDescription = new AttributedTextItem[]
                                {
                                    new AttributedTextItem {
                                        Text = TXT.Get("go_to_favorites_match_program"),
                                        TextColor = StyleManager.AppColor.White.ColorInfo,
                                        TextSize = (float)StyleManager.AppFont.Body.Size,
                                        FontWeight = AlreTor.BLL.SystemFontWeight.Regular
                                    }
                                }
                        },
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedFavoriteRelatedContentListItemTileView) {
                            TileBackgroundColor = StyleManager.AppColor.ForestGreen.ColorInfo,
                            ShowVisualClickEffect = true,
                            UnderlyingViewModelProviderId = RuntimeID
                        }
                    });

                    // The index counts the leading tile. With matches A, B and C and B focused,
                    // the list is [lead, A, B, C, trail] and the index is 2. With no focused
                    // match, focusMatch is null, no tile payload equals null, and the index falls
                    // back to 0.
                    FavoriteMatch focusMatch = _feedFavoriteMatches.FirstOrDefault(x => x.HasFocus);
                    var item = listItems.FirstOrDefault(item => item.Payload == focusMatch);
                    this.FeedFavoriteMatchesFocusIndex = item != null ? listItems.IndexOf(item) : 0;
                }
                return listItems;
            }
        }

        /// <summary>
        /// Each assignment becomes a full-width image tile. The same remote image reference, with a
        /// bundled background image as fallback, is built twice: once as the payload and once in
        /// the configuration.
        /// </summary>
        private List<ListItemModel> FeedKlubOfficeAssignmentsItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                // ImageHeight scales with the screen width minus both outer paddings. With a
                // screen width of 400 and padding 16 the base is 368, and times 0.3194 that gives
                // about 117.5 before ToInt.
                _feedKlubOfficeAssignments?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.ListItemImageView.ToString(),
                            Payload = new ImageReference(
                                x.ImageUrl,
                                AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl,
                                "StadiumView_TileBackground_BW"
                            ),
                            TileConfiguration = new ListItemImageTileConfiguration()
                            {
                                IsFeedListItem = true,
                                ImageRef = new ImageReference(
                                    x.ImageUrl,
                                    AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl,
                                    "StadiumView_TileBackground_BW"
                                ),
                                FitImage = true,
                                ImageHeight = ((AlreTor.BLL.CurrentPlatform.Screen.Width - (2 * StyleManager.Dimension.TileOuterPadding)) * 0.3194).ToInt(),
                                TargetUrl = x.DeepLinkUrl,
                                ShowVisualClickEffect = true,
                                TileBackgroundColor = StyleManager.AppColor.Transparent.ColorInfo
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        private List<ListItemModel> FeedNewsItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _feedNews?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedNewsListItem.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedNewsListItem)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        /// <summary>
        /// Each highlight tuple becomes a video tile with square corners and a vertical button
        /// group holding one ghost button. GetFeedItems assigns _matchVideoHighlights a freshly
        /// created list with nothing added, so on the shown load path this returns no tiles, and
        /// GetFeedContents leaves the slot out.
        /// </summary>
        private List<ListItemModel> FeedMatchVideoHighlights
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _matchVideoHighlights?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.MatchVideoHighlightListItem.ToString(),
                            CellBackgroundColor = ColorInfo.FromColorString("F6F6F6"),
                            Payload = x,
                            TileConfiguration = new MatchVideoHighlightListItemTileConfiguration()
                            {
                                IsMainFeedItem = true,
                                PlayerBackgroundColor = ColorInfo.FromColorString("F6F6F6"),
                                RoundedCorners = false,
                                BorderRadius = 0,
                                ShowVisualClickEffect = false,
                                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                                UnderlyingViewModelProviderId = RuntimeID,
                                BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(
                                    ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                    AlreTor.BLL.Orientation.Vertical)
                                {
                                    ButtonConfigurations = new ButtonConfiguration()
                                        .SetText($"Se alle highlights her")
                                        .SetStyle(ButtonConfiguration.ColorStyle.BlackGhost)
                                        .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                        .SetUnderlyingViewModelProviderId(this.RuntimeID)
                                        .SetButtonAction(new Action<IndexPath>(ip => { }))
                                        .ToNewArray()
                                }
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        private List<ListItemModel> FeedDelightersItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _feedDelighters?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedDelighterListItemTileView.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedDelighterListItemTileView)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        private List<ListItemModel> FeedNationalTeamMatchesItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _feedNationalTeamMatches?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedNationalTeamMatchListItemTileView.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedNationalTeamMatchListItemTileView)
                            {
                                ShowVisualClickEffect = true,
                                UnderlyingViewModelProviderId = RuntimeID
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        private List<ListItemModel> FeedBirthdaysItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _birthdays?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.FeedBirthdaysListItemTileView.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.FeedBirthdaysListItemTileView)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        /// <summary>
        /// The cell identifier here is TileIdentifier.None. The slot for system messages carries
        /// its own TileIdentifier, set in InitFeedContentDictionary.
        /// </summary>
        private List<ListItemModel> SystemMessageListItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                _systemMessages?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.None.ToString(),
                            Payload = x,
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.None)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        /// <summary>
        /// Reads the inherited PageGoogleAds list, which GetFeedItems sets from the page-ads
        /// request for "FrontPage".
        /// </summary>
        private List<ListItemModel> PageGoogleAdsListItemModels
        {
            get
            {
                var listItems = new List<ListItemModel>();

                PageGoogleAds?.ForEach(x =>
                {
                    listItems.Add(
                        new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.GoogleAds.ToString(),
                            Payload = x,
                            TileConfiguration = new GoogleAdsListItemTileConfiguration(TileIdentifier.GoogleAds)
                            {
                                ShowVisualClickEffect = false
                            }
                        }
                    );
                });

                return listItems;
            }
        }

        /// <summary>
        /// Tag sets offered in the filter picker, rebuilt from PersonActivities by LoadFilters on
        /// each activity load. Each tag's payload is its group prefix followed by an id, which is
        /// how selected tags are matched and sorted back into their groups.
        /// </summary>
        private List<TagModel> _personFilters = new List<TagModel>();
        private List<TagModel> _teamFilters = new List<TagModel>();
        private List<TagModel> _typeFilters = new List<TagModel>();
        private List<TagModel> _activityTypeFilters = new List<TagModel>();
        private List<TagModel> _signUpStatusFilters = new List<TagModel>();

        /// <summary>
        /// When this is true at the start of a load, the page scrolls to the top instead of showing
        /// the floating menu, list positions reset, and the header pulse carries true.
        /// GetAllDataImpl clears it after the feed has loaded.
        /// </summary>
        public bool IsReloadByHomeButton { get; set; }
        /// <summary>
        /// GetAllDataImpl only ever raises this to true (on the first load or a home-button
        /// reload), and a successful iOS login raises it too. Nothing in this class lowers it.
        /// </summary>
        public bool ResetFeedListPositionsOnReload { get; set; }

        /// <summary>
        /// GetFilteredActivities pulses this to true or false and straight back to null, or sets it
        /// to null when there are no activities.
        /// </summary>
        private bool? _filterIsActive;
        public bool? FilterIsActive
        {
            get => _filterIsActive;
            set => this.RaiseAndSetIfChanged(ref _filterIsActive, value);
        }

        /// <summary>
        /// Registration comes first so tiles built later can resolve this view model by RuntimeID.
        /// The feed-content dictionary must exist before any UpdateFeedContent or GetFeedContents
        /// call, because both index it by key.
        /// </summary>
        public MainFeedViewModel()
        {
            GlobalApp.MainFeedViewModelProviderID = RuntimeID;
            ViewModelProvider.Instance.Set(RuntimeID, this);

            UpdateViewTitle();
            
            InitFeedContentDictionary();
            Subscribe_LocalUserLoggedIn();
            Subscribe_LocalUserLoggedOut();
        }

        public MainFeedViewModel(Type associatedViewType) : this()
        {
            AssociatedViewType = associatedViewType;
        }

        /// <summary>
        /// Raised from the FeedItemsLoaded setter on every true assignment, after the property
        /// change notification.
        /// </summary>
        public event EventHandler OnFeedItemsLoaded;

        /// <summary>
        /// Each read builds a new ReactiveCommand, so callers use Execute().Subscribe(). Execute
        /// returns a cold observable, so the subscription is what starts the task. Separate reads
        /// give separate commands, so the command itself does not serialize overlapping loads.
        /// </summary>
        public ReactiveCommand<Unit, Unit> GetAllData => ReactiveCommand.CreateFromTask(GetAllDataImpl);

        /// <summary>
        /// Like GetAllData, this builds a new command on every read; the count it produces is also
        /// written to MessageCount.
        /// </summary>
        public ReactiveCommand<Unit, int> GetMessageCount => ReactiveCommand.CreateFromTask(GetUnreadMessageCount);

        /// <summary>
        /// Only resumes after the first one reload data, and they write _isReload directly so no
        /// busy spinner shows during that reload. A new analytics page session starts on every
        /// resume, the first one included.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (firstResume == false)
            {
                _isReload = true;
                GetAllData.Execute().Subscribe();
            }

            InitUXCamPageSession();
        }

        /// <summary>
        /// After a successful iOS login, the next load resets list positions. Every outcome,
        /// success or not, then refreshes the title and reloads.
        /// </summary>
        public override void OnLocalUserLoggedIn(bool success)
        {
            base.OnLocalUserLoggedIn(success);

            if (success && AlreTor.BLL.Global.AppPlatform.IsIOS())
                ResetFeedListPositionsOnReload = true;

            OnLocalUserLoginStateChanged();
        }

        /// <summary>
        /// A successful logout reloads as if from the home button (scroll to top, reset positions).
        /// OnLocalUserLoginStateChanged then starts another load for every outcome.
        /// </summary>
        public override void OnLocalUserLoggedOut(bool success)
        {
            base.OnLocalUserLoggedOut(success);

            if (success)
            {
                IsReloadByHomeButton = true;

                IsDirty = true;

                GetAllData.Execute().Subscribe();
            }

            OnLocalUserLoginStateChanged();
        }

        /// <summary>
        /// The title is updated before the reload so it reflects the new login state, and IsDirty
        /// is set before the command runs.
        /// </summary>
        private void OnLocalUserLoginStateChanged()
        {
            UpdateViewTitle(reload: true);

            IsDirty = true;

            GetAllData.Execute().Subscribe();
        }

        /// <summary>
        /// Builds two fixed header tiles: the main feed header, which finds this view model through
        /// UnderlyingViewModelProviderId, and a gray content-header placeholder. GetAllDataImpl
        /// calls this when PageHeaderItems is null, and LoadFilters calls it again on the first
        /// load so the header is rebuilt after stored filters are restored.
        /// </summary>
        protected override void InitPageHeaderItems()
        {
            List<TileModel> items = new List<TileModel>();

            // Header
            items.Add(
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.MainFeedHeader.ToString(),
                    Extras = new MainFeedHeaderConfiguration()
                    {
                        TitleTextColor = StyleManager.AppColor.White.ColorInfo,
                        SpaceBelow = 0,
                        UnderlyingViewModelProviderId = this.RuntimeID,
                    }
                });

            // ContentViewHeader Placeholder
            items.Add(
                new TileModel()
                {
                    CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
                });

            PageHeaderItems = items;
        }

        /// <summary>
        /// Being async void, this method returns no task, so exceptions from its awaited calls
        /// never reach the caller. Live matches are routed first. The see-more entry opens
        /// live-match search, a reporter match opens the livescore report page, and any other match
        /// opens the match page on its MatchFact child page. All other payloads are handled by
        /// type.
        /// </summary>
        public override async void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            if (listItem.Payload is MatchProgramLiveScoreDTO liveMatch)
            {
                if (liveMatch.IsSeeMoreLiveMatchesTile)
                {
                    SearchPageRequest pageRequest = new SearchPageRequest(SearchViewModel.SearchContext.LiveMatch);
                    RequestPage(pageRequest);
                }
                else if (liveMatch.IsLivescoreReporter)
                {
                    MatchEventReportPageRequest pageRequest = new MatchEventReportPageRequest(
                        match: UnifiedMatch.From(liveMatch),
                        reportType: MatchEventReportType.Livescore,
                        isCoachReport: liveMatch.IsLivescoreReporter == false);
                    RequestPage(pageRequest);
                }
                else
                {
                    MatchPageRequest pageRequest = new MatchPageRequest(liveMatch.MatchId, liveMatch.PoolId);
                    pageRequest.ChildPageIdentifier = "MatchFact";
                    RequestPage(pageRequest);
                }
            }
            else
            {
                switch (listItem.Payload)
                {
                    case ActivityList activityList:
                        switch (activityList.Type)
                        {
                            case ActivityType.Kamp:
                                var match = (MatchActivity)activityList.Activity;
                                var pageRequest1 = new MatchPageRequest(match.MatchId, match.PoolId);
                                RequestPage(pageRequest1);
                                break;
                            case ActivityType.KampKlar:
                                // Teams are fetched only when the cache is null or empty. The
                                // spinner is dismissed only after the fetch and the throttler's
                                // Finalize have both been awaited. If the fetch still yields
                                // nothing, an alert says KampKlar teams are unavailable and the
                                // tap ends there.
                                if (_hoTeams.NullOrEmpty())
                                {
                                    var throttler = AlreTor.BLL.Timing.Throttle.Initialize(900);
                                    ShowHudSpinner("Tjekker KampKlar hold...");
                                    _hoTeams = await GetHOTeams();
                                    await throttler.Finalize();
                                    DismissHud();

                                    if (_hoTeams.NullOrEmpty())
                                    {
                                        ShowAlertDialog(
                                            "KampKlar hold er ikke tilgængelige i øjeblikket. Prøv igen om et øjeblik.",
                                            TXT.Info, TXT.Ok);
                                        return;
                                    }
                                }

                                var teamActivity = (TeamActivity)activityList.Activity;

                                HOTeamDTO team;
                                // Contact-person activities must also match the contact's ID, so
                                // the team chosen is the one tied to that contact. Other roles
                                // match on team ID and role only. When no team matches, an error
                                // alert is shown.
                                if (teamActivity.Role == HOTeamDTO.TeamRole.ContactPerson)
                                {
                                    team = _hoTeams.FirstOrDefault(t =>
                                        t.Id == teamActivity.TeamId && 
                                        t.Role == teamActivity.Role &&
                                        t.ContactPerson.ID == teamActivity.PersonContactId);
                                }
                                else
                                {
                                    team = _hoTeams.FirstOrDefault(t =>
                                        t.Id == teamActivity.TeamId && 
                                        t.Role == teamActivity.Role);
                                }

                                if (team != null)
                                {
                                    bool isCoach = teamActivity.Role == HOTeamDTO.TeamRole.Coach;
                                    bool isContactPerson = teamActivity.Role == HOTeamDTO.TeamRole.ContactPerson;

                                    // The visit is logged for the local person, or, for a
                                    // contact-person activity that has a contact ID, for that
                                    // contact. The logging call is awaited before the page opens.
                                    // pageVariation is 1 for coaches and 0 for everyone else.
                                    var personId = (decimal)AuthorizationUtils.LocalPerson.ID;
                                    if (isContactPerson && teamActivity.PersonContactId != null)
                                        personId = teamActivity.PersonContactId.Value;

                                    await ServiceAPI.HOTeamActivity.InsertTeamVisit(teamActivity.TeamId, teamActivity.ClubId, isCoach, personId);

                                    int pageVariation = isCoach ? 1 : 0;
                                    var hoPageRequest = new HOActivityPageRequest(teamActivity.Id, team, pageVariation);
                                    RequestPage(hoPageRequest);
                                }
                                else
                                {
                                    ShowAlertDialog("Der skete desværre en fejl i hentning af aktiviteten.");
                                }

                                break;
                            case ActivityType.Dommerkamp:
                                var refereeMatch = (RefereeMatchActivity)activityList.Activity;
                                // Looks up the tapped match by ID in RefMatches, which
                                // GetRefMatches built from the referee activities of the last
                                // load. A missing match or a non-positive ID shows an error alert
                                // instead of opening the page.
                                UnifiedMatch unifiedMatch = RefMatches.FirstOrDefault(x => x.MatchId == refereeMatch.Match.MatchId);
                                if (unifiedMatch != null && unifiedMatch.MatchId > 0)
                                {
                                    var pageRequest3 = new RefereeMatchPageRequest(unifiedMatch);
                                    RequestPage(pageRequest3);
                                }
                                else
                                {
                                    ShowAlertDialog("Der skete desværre en fejl i hentning af kampen.");
                                }

                                break;
                            case ActivityType.Dommerstævne:
                                ShowAlertDialog("Det er ikke muligt at se yderligere information om stævnet");
                                break;
                            case ActivityType.KlubAktivitet:
                                var klubAktivitet = (ClubActivity)activityList.Activity;
                                PersonDTO personContact = null;
                                // A contact PersonDTO is passed only when the activity names a
                                // positive contact ID; otherwise the page request gets null.
                                if (klubAktivitet.PersonContactId.HasValue && klubAktivitet.PersonContactId > 0)
                                {
                                    personContact = new PersonDTO()
                                    {
                                        ID = (long)klubAktivitet.PersonContactId,
                                        FirstName = klubAktivitet.PersonContactName,
                                        ImageUrl = klubAktivitet.PersonContactProfileImageUrl
                                    };
                                }

                                var pageRequest = new ClubActivityPageRequest(klubAktivitet.Id, personContact);
                                RequestPage(pageRequest);
                                break;
                            case ActivityType.Info:
                                // Only image links whose URL is an app deep link are acted on;
                                // they are handed to the notification center. Any other info
                                // activity does nothing on tap.
                                if (activityList.Activity is ImageLinkDTO infoLinkActivity)
                                {
                                    if (infoLinkActivity.DeepLinkUrl.IsAppDeepLink())
                                    {
                                        SSNotificationCenter.Current.AddDeepLink(infoLinkActivity.DeepLinkUrl, true);
                                    }
                                }
                                break;
                        }

                        break;

                    case News news:
                        ShowToast("News");
                        break;
                }
            }
        }

        /// <summary>
        /// Uses only the first space-separated word of FirstName, so a FirstName of "A B" gives
        /// "Velkommen A". Logged-out users get plain "Velkommen".
        /// </summary>
        private void UpdateViewTitle(bool reload = false)
        {
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                ViewTitle = "Velkommen " +
                            AuthorizationUtils.LocalPerson.FirstName.Split(' ').FirstOrDefault();
            }
            else
            {
                ViewTitle = "Velkommen";
            }
        }

        /// <summary>
        /// Holds the page-visible session ID that was current when the count was last requested.
        /// </summary>
        private string _messageCountSessionID;
        /// <summary>
        /// Returns 0 for logged-out users and on any exception. MessageCount is updated only on the
        /// path that does not throw.
        /// </summary>
        private async Task<int> GetUnreadMessageCount()
        {
            try
            {
                int messageCount = 0;
                if (AuthorizationUtils.IsUserLoggedIn())
                {
                    _messageCountSessionID = PageVisibleSessionID;
                    var result = await ServiceAPI.MessageCenter.GetUnReadMessageCount((decimal)AuthorizationUtils.LocalPerson.ID);
                    messageCount = result.Single;
                }

                this.MessageCount = messageCount;
                return messageCount;
            }
            catch
            {
                // in case of errors ...
                return 0;
            }
        }

        /// <summary>
        /// The steps run in a fixed order. Activities load first because GetRefMatches reads
        /// PersonActivities and LoadFilters runs inside that call. The header items must exist
        /// before feed items are pushed. IsBusy is cleared before the feed sections load, so the
        /// spinner covers only the activity part. Any exception ends the run quietly and leaves
        /// flags such as IsReloadByHomeButton as they were.
        /// </summary>
        private async Task<Unit> GetAllDataImpl()
        {
            try
            {
                // The counter is incremented first so every later check in this run sees the new
                // value. For example, the first run makes it 1, so ResetFeedListPositionsOnReload
                // becomes true even without the home button.
                ++_dataVersion;
                if (!this.ResetFeedListPositionsOnReload)
                    this.ResetFeedListPositionsOnReload = IsReloadByHomeButton || (_dataVersion == 1);

                if (!_isReload)
                {
                    IsBusy = true;
                }

                if (IsReloadByHomeButton)
                {
                    RequestScrollPageToTop(true);
                }
                else
                {
                    RequestShowFloatingMenu();
                }

                await GetPersonActivityList();

                await GetRefMatches();

                await GetLiveMatches();

                if (PageHeaderItems == null)
                    InitPageHeaderItems();

                IsBusy = false;

                await GetFeedItems();

                // This pulse carries true on a home-button reload and false otherwise. It then
                // goes back to null, so the next load's assignment is always a change.
                UpdateMainFeedHeader = IsReloadByHomeButton; // In order to reload MainFeedHeader TileConfiguration
                UpdateMainFeedHeader = null;

                IsReload = false;
                IsReloadByHomeButton = false;

                // The message count and the identity check run only for logged-in users, and the
                // check runs only on the first load.
                if (AuthorizationUtils.IsUserLoggedIn())
                {
                    await GetUnreadMessageCount();

                    // Add check identity mechanism post view initialization
                    if (_dataVersion == 1)
                        this.PrepareCheckUser();
                }
            }
            catch
            {
                // in case of errors ...
            }

            return Unit.Default;
        }

        /// <summary>
        /// Runs for any login state, using LocalPerson.ID. When the result is not parsed,
        /// PersonActivities becomes an empty list. When anything throws, including a cast of a
        /// KampKlar activity, the method returns null without touching PersonActivities or calling
        /// LoadFilters. It returns result.List, while the property gets ListOrDefault.
        /// </summary>
        private async Task<List<ActivityList>> GetPersonActivityList()
        {
            try
            {
                var result = await ServiceAPI.PersonActivity.GetList((decimal)AuthorizationUtils.LocalPerson.ID);
                if (result.Parsed)
                {
                    var activities = result.ListOrDefault;

                    // Indikationer på at personen er både træner og spiller på flere hold i klubben. Disse two er grundlag for at der skal vælges om træner eller spiller
                    // Sker kun for KampKlar aktiviteter
                    // Hvis der kommer flere aktivitetstyper på adgang til HO, skal denne logik opdateres

                    var kampKlarTeamActivities = activities.Where(x => x.Type == ActivityType.KampKlar).Select(x => (TeamActivity)x.Activity).ToList();
                    var hasCoachActivity = false;
                    var hasPlayerActivity = false;
                    var hasTwoTeamAssignmentNames = false;
                    var teamAssignmentName = "";

                    // teamAssignmentName remembers the last non-blank name, and any later name
                    // that differs sets the two-names flag. For example, the names "U13", blank,
                    // "U14" set it at "U14", while "U13", "U13" do not.
                    foreach (var teamActivity in kampKlarTeamActivities)
                    {
                        if (teamActivity.Role == HOTeamDTO.TeamRole.Coach)
                            hasCoachActivity = true;

                        if (teamActivity.Role == HOTeamDTO.TeamRole.Player)
                            hasPlayerActivity = true;

                        if (teamActivity.TeamAssignmentName.HasVisibleCharacters())
                        {
                            if (teamAssignmentName.HasVisibleCharacters() && teamActivity.TeamAssignmentName != teamAssignmentName)
                                hasTwoTeamAssignmentNames = true;
                            
                            teamAssignmentName = teamActivity.TeamAssignmentName;
                        }
                    }

                    // && binds tighter than ||, so names are shown when the person is both coach
                    // and player, or when two different assignment names occur. The flag is then
                    // set on every activity, not only on KampKlar ones.
                    if (hasCoachActivity && hasPlayerActivity || hasTwoTeamAssignmentNames)
                    {
                        activities.ForEach(x => x.ShowTeamAssignmentName = true);
                    }

                    this.PersonActivities = activities;
                }
                else
                {
                    this.PersonActivities = new List<ActivityList>();
                }

                LoadFilters();

                return result.List;
            }
            catch
            {
                return null;
            }
        }

        private async Task<List<MatchProgramLiveScoreDTO>> GetLiveMatches()
        { 
            try
            {
                var result = await ServiceAPI.MatchProgram.GetMatchProgramLiveScoreUser(AuthorizationUtils.LocalUser.UserID);
                // The see-more entry is appended only when there is at least one real match, so an
                // empty result gives an empty list with no see-more tile. This request uses
                // LocalUser.UserID, not the person ID.
                if (result.Parsed && result.List.Count > 0)
                {
                    var list = result.List;

                    // Add element that represents indication of more to come and a possibility for visualizing the list of available matches
                    list.Add(new MatchProgramLiveScoreDTO() { IsSeeMoreLiveMatchesTile = true });
                    LiveMatches = list;
                }
                else
                {
                    LiveMatches = new List<MatchProgramLiveScoreDTO>();
                }

                return this.LiveMatches;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches each feed section in turn, awaiting one request before starting the next. It
        /// then assigns the results to the bindable properties and pushes the built tiles into the
        /// FeedContent slots. It always returns null; callers go by FeedItemsLoaded instead.
        /// </summary>
        private async Task<List<ListItemModel>> GetFeedItems()
        {
            FeedItemsLoaded = null;
            try
            {
                // Begin special case logic to mimic frontpage load-backoff
                if (GlobalApp.MainFeedDataTestActive_P13177 && _dataVersion.IsOdd())
                {
                    // With the test flag on, odd loads (the 1st, 3rd, and so on) blank the
                    // sections and return before any UpdateFeedContent call, so the slots keep the
                    // tiles from the previous load. Even loads take the normal path.
                    this.PreTasks = null;
                    this.FeedFavoriteMatches = null;
                    this.FeedKlubOfficeAssignments = null;
                    this.FeedNationalTeamMatches = null;
                    this.FeedNews = null;
                    this.FeedDelighters = null;
                    this.FeedBirthdays = null;
                    this.PostTasks = null;

                    FeedItemsLoaded = true;
                    return null;
                } // End special case logic

                var systemMessagesResult =
                    await ServiceAPI.Feed.GetListSystemMessage(AlreTor.BLL.Global.AppPlatform);
                var preTasksResult = await ServiceAPI.Feed.GetListPreTask();
                var favoriteMatchesResult = await ServiceAPI.Feed.GetListFavoriteMatches();
                var klubOfficeAssignmentsResult = await ServiceAPI.Feed.GetListTask();
                var nationalTeamMatchesResult = await ServiceAPI.Feed.GetListNationalTeamMatches();
                var feedNewsResult = await ServiceAPI.News.GetFeedList();
                var delightersResult = await ServiceAPI.Feed.GetListDelighters();
                var birthDaysResult = await ServiceAPI.Feed.GetListBirthdays();
                var postTasks = await ServiceAPI.Feed.GetListPostTask();
                List<PageAdsModel> pageGoogleAdsResult = await ServiceAPI.Page.GetListPageAds("FrontPage");

                DebugUtils.GetMatchVideoHighLight();

                var matchVideoHighlights = new List<Tuple<MatchVideoHighLight, VideoReference>>();

                try
                {
                    // Delighters and tasks are kept only when their eTypeId is a defined enum
                    // value, so types this code does not know are dropped. If this block throws,
                    // the catch assigns every section unfiltered and leaves MatchVideoHighlights
                    // and PageGoogleAds at their previous values.
                    List<Delighter> delighters = delightersResult.ListOrDefault.FindAll(x => Enum.IsDefined(typeof(DelighterType), x.eTypeId));
                    List<Task> preTasks = preTasksResult.ListOrDefault.FindAll(x => Enum.IsDefined(typeof(TaskType), x.eTypeId));
                    List<Task> postTask = postTasks.ListOrDefault.FindAll(x => Enum.IsDefined(typeof(TaskType), x.eTypeId));

                    this.SystemMessages = systemMessagesResult.ListOrDefault;
                    this.PreTasks = preTasks;
                    this.FeedFavoriteMatches = favoriteMatchesResult.ListOrDefault;
                    this.FeedKlubOfficeAssignments = klubOfficeAssignmentsResult.ListOrDefault;
                    this.FeedNationalTeamMatches = nationalTeamMatchesResult.ListOrDefault;
                    this.FeedNews = feedNewsResult.ListOrDefault;
                    this.MatchVideoHighlights = matchVideoHighlights;
                    this.FeedDelighters = delighters;
                    this.FeedBirthdays = birthDaysResult.ListOrDefault;
                    this.PostTasks = postTask;
                    this.PageGoogleAds = pageGoogleAdsResult;

                    FeedItemsLoaded = true;
                }
                catch (Exception)
                {
                    SSLogger.Log("Der skete en fejl ved filtrering af forside tiles");

                    this.SystemMessages = systemMessagesResult.ListOrDefault;
                    this.PreTasks = preTasksResult.ListOrDefault;
                    this.FeedFavoriteMatches = favoriteMatchesResult.ListOrDefault;
                    this.FeedKlubOfficeAssignments = klubOfficeAssignmentsResult.ListOrDefault;
                    this.FeedNationalTeamMatches = nationalTeamMatchesResult.ListOrDefault;
                    this.FeedNews = feedNewsResult.ListOrDefault;
                    this.FeedDelighters = delightersResult.ListOrDefault;
                    this.FeedBirthdays = birthDaysResult.ListOrDefault;
                    this.PostTasks = postTasks.ListOrDefault;

                    FeedItemsLoaded = true;
                }

                // Each tile getter is evaluated here, so the tiles reflect the properties just
                // set. Slot lookups use the login state at this moment, and UpdateFeedContent
                // skips any section that is absent from that state's list.
                UpdateFeedContent(FeedContent.FeedContentType.SystemMessage, this.SystemMessageListItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.PreTasks, this.PreTasksListItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.FavoriteMatches, this.FeedFavoriteMatchesItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.KlubOfficeAssignments, this.FeedKlubOfficeAssignmentsItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.NationalTeamMatches, this.FeedNationalTeamMatchesItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.News, this.FeedNewsItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.MatchVideoHighlight, this.FeedMatchVideoHighlights);
                UpdateFeedContent(FeedContent.FeedContentType.Delighters, this.FeedDelightersItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.Birthdays, this.FeedBirthdaysItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.PostTasks, this.PostTasksListItemModels);
                UpdateFeedContent(FeedContent.FeedContentType.GoogleAd, this.PageGoogleAdsListItemModels);
            }
            catch
            {
                // in case of errors ...
                FeedItemsLoaded = false;
            }

            return null;
        }

        /// <summary>
        /// Stores the result in _hoTeams as well as returning it, and an empty or null response
        /// becomes an empty list. An exception clears IsBusy and returns null, which the caller's
        /// NullOrEmpty check treats the same as no teams.
        /// </summary>
        private async Task<List<HOTeamDTO>> GetHOTeams()
        {
            try
            {
                var result = await ServiceAPI.HO.GetHOTeams(AuthorizationUtils.LocalPerson.ID);
                if (result.NotNullAndAny())
                    _hoTeams = result;
                else
                    _hoTeams = new List<HOTeamDTO>();

                return _hoTeams;
            }
            catch
            {
                IsBusy = false;
                return null;
            }
        }

        /// <summary>
        /// The requested date range runs from the earliest to the latest referee-match activity
        /// after sorting by ActivityDateTime; with a single activity, both ends are the same
        /// moment. A failed request becomes a failed result, which sets RefMatches to an empty
        /// list. With no referee activities at all, RefMatches keeps its previous value.
        /// </summary>
        private async Task<Unit> GetRefMatches()
        {
            var refActivities = PersonActivities?.Where(x => x.Type == ActivityType.Dommerkamp).OrderBy(x => x.ActivityDateTime).ToList();
            if (refActivities.NotNullAndAny())
            {
                var timespan = new DateTimeSpan(refActivities.First().ActivityDateTime, refActivities.Last().ActivityDateTime);
                ServiceResult<RefMatchProgramDTO> result;
                try
                {
                    result = await ServiceAPI.Referee.GetRefMatchProgram(AuthorizationUtils.LocalPerson.ID, timespan.From, timespan.To);
                }
                catch (Exception ex)
                {
                    // A failed request counts as a failed parse, so the rest of the feed still loads.
                    result = new ServiceResult<RefMatchProgramDTO>(ex);
                }
                if (result.Parsed == false || result.List.NullOrEmpty())
                {
                    RefMatches = new List<UnifiedMatch>();
                }
                else
                {
                    RefMatches = UnifiedMatch.From(result.List);
                }

                // IsBusy is cleared on both paths.
                IsBusy = false;

                return Unit.Default;
            }

            IsBusy = false;

            return Unit.Default;
        }

        /// <summary>
        /// Entries appear in this order: profile, passport (dev builds only), message settings,
        /// notifications, logout (dev builds only). Each entry's action only requests navigation or
        /// logout.
        /// </summary>
        public void PresentSettingsMenuPicker()
        {
            List<PickerSheetListItemModel> settingsSheetConfigurations = new List<PickerSheetListItemModel>();

            settingsSheetConfigurations.Add(
                new PickerSheetListItemModel()
                {
                    Title = TXT.Get("profile"),
                    LeftSideImage =
                        new ImageReference("MO_Person_80",
                            ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.TaltenexRed.ColorInfo),
                    LeftIconAlpha = 0.85f,
                    ItemSelected = item =>
                    {
                        RequestNavigationIdentifier(NavigationIdentifier.ProfilePage);
                    }
                }
            );

            if (AlreTor.BLL.Global.IsDev)
            {
                settingsSheetConfigurations.Add(
                    new PickerSheetListItemModel()
                    {
                        Title = TXT.PassportTitle,
                        Subtitle = "BEMÆRK: Vises kun i testversioner, men kan så let som ingenting åbnes op for ALLE's glæde og gavn!",
                        LeftSideImage =
                            new ImageReference("Passport_80",
                                ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.TaltenexRed.ColorInfo),
                        LeftIconAlpha = 0.85f,
                        ItemSelected = item =>
                        {
                            RequestNavigationIdentifier(NavigationIdentifier.PassportPage);
                        }
                    }
                );
            }

            settingsSheetConfigurations.AddMany(new PickerSheetListItemModel[]
            {
                new PickerSheetListItemModel()
                {
                    Title = TXT.Get("messagesettings"),
                    LeftSideImage =
                        new ImageReference("MessageSettings_80",
                            ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.TaltenexRed.ColorInfo),
                    LeftIconAlpha = 0.85f,
                    ItemSelected = item =>
                    {
                        RequestNavigationIdentifier(NavigationIdentifier.MessageCenterSettings);
                    }
                },
                new PickerSheetListItemModel()
                {
                    Title = TXT.Get("notifications"),
                    LeftSideImage =
                        new ImageReference("Notification_80",
                            ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.TaltenexRed.ColorInfo),
                    LeftIconAlpha = 0.85f,
                    ItemSelected = item =>
                    {
                        RequestNavigationIdentifier(NavigationIdentifier.Notifications);
                    }
                }
            });

            if (AlreTor.BLL.Global.IsDev)
            {
                settingsSheetConfigurations.Add(
                    new PickerSheetListItemModel()
                    {
                        Title = TXT.Get("logout"),
                        Subtitle = "BEMÆRK: Vises kun i testversioner",
                        LeftSideImage =
                            new ImageReference("Logout_80",
                                ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.TaltenexRed.ColorInfo),
                        LeftIconAlpha = 0.85f,
                        ItemSelected = item =>
                        {
                            RequestLogOut();
                        }
                    }
                );
            }

            RequestPickerSheet(TXT.Get("settings"), settingsSheetConfigurations.ToArray());
        }

        /// <summary>
        /// Builds an info-box tile with placeholder body text on a white tile over the gray
        /// background.
        /// </summary>
        private ListItemModel DummyInfoTile()
        {
            return new ListItemModel()
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Payload = TXT.LoremIpsum,
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                {
                    AlignLabelAccordingToLeftSideAccessories = true,
                    ShowVisualClickEffect = false,
                    TileBackgroundColor = StyleManager.AppColor.White.ColorInfo,
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    DetailTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                    DetailFontSize = StyleManager.AppFont.Body.Size,
                    DetailFontWeight = MontserratFontWeight.Regular
                }
            };
        }

        /// <summary>
        /// Works in a pair with GetNewestVersionTileConfiguration: this method supplies the cell
        /// and its text payload, and that one supplies the red warning styling and a single large
        /// primary button.
        /// </summary>
        public TileModel GetNewestVersionTileModel(string text)
        {
            return new TileModel()
            {
                Title = "",
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                Payload = text
            };
        }

        /// <summary>
        /// The button callback ignores its IndexPath and forwards to btnAction, so a null btnAction
        /// leaves the button without effect.
        /// </summary>
        public InfoBoxTileConfiguration GetNewestVersionTileConfiguration(Action btnAction, string btnText)
        {
            return new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            {
                AlignBaseStackViewUnderLabel = false,
                ShowVisualClickEffect = false,
                TileBackgroundColor = StyleManager.AppColor.TaltenexRed.ColorInfo,
                IsHtml = false,
                LeftSideImage = new ImageReference("SSHud_Warning", ImageReference.ReferenceType.EmbeddedResource, ColorInfo.White),
                DetailTextColor = StyleManager.AppColor.White.ColorInfo,
                DetailFontSize = 15f,
                DetailFontWeight = MontserratFontWeight.Bold,
                ExtraTopMargin = 25,
                LabelLeftMargin = 10,
                LeftSideImageSize = 40.Px(),
                ActionButtonConfigurations = new ButtonConfiguration[]
                {
                    new ButtonConfiguration()
                        .SetText(btnText)
                        .SetSize(SizeCategory.Large)
                        .SetStyle(ButtonConfiguration.ColorStyle.Primary)
                        .SetButtonAction(ip =>
                        {
                            btnAction?.Invoke();
                        })
                },
                UnderlyingViewModelProviderId = this.RuntimeID
            };
        }

        /// <summary>
        /// A null, empty or whitespace link shows the missing-link alert instead of opening a
        /// browser.
        /// </summary>
        public void OpenAssociatedLink(string associatedLink)
        {
            if (associatedLink.IsNullEmptyOrWhiteSpace())
                ShowAlertDialog(TXT.Get("missing_link"));
            else
                BrowserUtils.LaunchBrowser(associatedLink);
        }

        /// <summary>
        /// Two slot lists keyed "loggedIn" and "loggedOut". A section that appears in both uses the
        /// same FeedContent instance, and list order defines slot order.
        /// </summary>
        private Dictionary<string, List<FeedContent>> _feedContentItems;

        private void InitFeedContentDictionary()
        {
            FeedContent systemMessagesFeedContent = new FeedContent(FeedContent.FeedContentType.SystemMessage, TileIdentifier.InfoBoxTileView);
            FeedContent preTasksFeedContent = new FeedContent(FeedContent.FeedContentType.PreTasks, TileIdentifier.FeedTaskListItemTileView);
            FeedContent favoriteMatchesFeedContent = new FeedContent(FeedContent.FeedContentType.FavoriteMatches, TileIdentifier.FeedFavoriteMatchListItemTileView);
            FeedContent klubOfficeAssignmentFeedContent = new FeedContent(FeedContent.FeedContentType.KlubOfficeAssignments, TileIdentifier.ListItemImageView);
            FeedContent nationalTeamMatchFeedContent = new FeedContent(FeedContent.FeedContentType.NationalTeamMatches, TileIdentifier.FeedNationalTeamMatchListItemTileView);
            FeedContent newsFeedContent = new FeedContent(FeedContent.FeedContentType.News, TileIdentifier.FeedNewsListItem);
            FeedContent matchVideoHighlightFeedContent = new FeedContent(FeedContent.FeedContentType.MatchVideoHighlight, TileIdentifier.MatchVideoHighlightListItem);
            FeedContent bannerFeedContent = new FeedContent(FeedContent.FeedContentType.Banner);
            FeedContent delightersFeedContent = new FeedContent(FeedContent.FeedContentType.Delighters, TileIdentifier.FeedDelighterListItemTileView);
            FeedContent birthdaysFeedContent = new FeedContent(FeedContent.FeedContentType.Birthdays, TileIdentifier.FeedBirthdaysListItemTileView);
            FeedContent postTasksFeedContent = new FeedContent(FeedContent.FeedContentType.PostTasks, TileIdentifier.FeedTaskListItemTileView);
            FeedContent toolBoxFeedContent = new FeedContent(FeedContent.FeedContentType.Toolbox);
            FeedContent googleAdFeedContent = new FeedContent(FeedContent.FeedContentType.GoogleAd, TileIdentifier.GoogleAds);

            // Because instances are shared, setting ListItemModels for News while logged in also
            // changes what the logged-out list holds. Banner and Toolbox never receive tiles in
            // this class but are still shown, since RequireListItemModels is false for them.
            _feedContentItems = new Dictionary<string, List<FeedContent>>()
            {
                { "loggedIn", new List<FeedContent>()
                    {
                        systemMessagesFeedContent,
                        preTasksFeedContent,
                        favoriteMatchesFeedContent,
                        klubOfficeAssignmentFeedContent,
                        newsFeedContent,
                        googleAdFeedContent,
                        nationalTeamMatchFeedContent,
                        matchVideoHighlightFeedContent,
                        bannerFeedContent,
                        delightersFeedContent,
                        birthdaysFeedContent,
                        postTasksFeedContent,
                        toolBoxFeedContent
                    }
                },
                { "loggedOut", new List<FeedContent>()
                    {
                        systemMessagesFeedContent,
                        delightersFeedContent, 
                        newsFeedContent,
                        googleAdFeedContent,
                        nationalTeamMatchFeedContent,
                        bannerFeedContent,
                        toolBoxFeedContent
                    }
                }
            };
        }

        /// <summary>
        /// Returns the active list's slots that have a slot index and either have tiles or do not
        /// need them, ordered by slot. Slot indexes are refreshed only inside GetFeedContentItem,
        /// so they reflect the login state at the last UpdateFeedContent call. Before the first
        /// call every index is the int default 0.
        /// </summary>
        public FeedContent[] GetFeedContents()
        {
            bool loggedIn = AuthorizationUtils.IsUserLoggedIn(AuthorizationUtils.LocalUser);
            List<FeedContent> feedContents = _feedContentItems[loggedIn ? "loggedIn" : "loggedOut"];

            return feedContents
                        .Where(x => x.SlotIndex > -1 &&
                                   (x.ListItemModels.NotNullAndAny() || x.RequireListItemModels == false))
                        .OrderBy(x => x.SlotIndex).ToArray();
        }

        /// <summary>
        /// Renumbers the slots for the current state on every call, then picks the single slot of
        /// the given type from the active list. A type missing from that list gives null.
        /// loggedInFeedContents holds the active list, whatever the state.
        /// </summary>
        public FeedContent GetFeedContentItem(FeedContent.FeedContentType contentType)
        {
            List<FeedContent> loggedInFeedContents;
            List<FeedContent> loggedOutFeedContents;
            bool loggedIn = AuthorizationUtils.IsUserLoggedIn(AuthorizationUtils.LocalUser);

            UpdateFeedContentSlotIndexes(loggedIn);

            if (loggedIn)
            {
                loggedInFeedContents = _feedContentItems["loggedIn"];
                loggedOutFeedContents = _feedContentItems["loggedOut"];
            }
            else
            {
                loggedInFeedContents = _feedContentItems["loggedOut"];
                loggedOutFeedContents = _feedContentItems["loggedIn"];
            }

            var loggedInContentItem = loggedInFeedContents
                .SingleOrDefault(x => x.ContentType == contentType);

            return loggedInContentItem;
        }

        /// <summary>
        /// Resets both lists to -1 first, because shared instances would otherwise keep numbers
        /// from the other state, then numbers the active list from 0. When logged out, system
        /// messages get 0, delighters 1, news 2, ads 3, national-team matches 4, banner 5 and
        /// toolbox 6, while logged-in-only slots such as pre tasks stay at -1.
        /// </summary>
        private void UpdateFeedContentSlotIndexes(bool loggedIn)
        {
            var allItems = new List<FeedContent>();

            _feedContentItems["loggedIn"].ForEach(x => x.SlotIndex = -1);
            _feedContentItems["loggedOut"].ForEach(x => x.SlotIndex = -1);
            int slotIndex = -1;

            if (loggedIn)
                _feedContentItems["loggedIn"].ForEach(x => x.SlotIndex = ++slotIndex);
            else
                _feedContentItems["loggedOut"].ForEach(x => x.SlotIndex = ++slotIndex);
        }

        /// <summary>
        /// Any exception gives null and leaves the slot unchanged. A null result can also mean that
        /// the type is not shown for the current login state.
        /// </summary>
        public FeedContent UpdateFeedContent(FeedContent.FeedContentType contentType, List<ListItemModel> data)
        {
            try
            {
                FeedContent contentItem = GetFeedContentItem(contentType);
                if (contentItem != null)
                    contentItem.ListItemModels = data;

                return contentItem;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// One feed section's slot, holding its type, its tiles and its position; a SlotIndex of -1
        /// keeps it out of GetFeedContents.
        /// </summary>
        public class FeedContent
        {
            public enum FeedContentType
            {
                SystemMessage,
                PreTasks,
                FavoriteMatches,
                KlubOfficeAssignments,
                News,
                Banner,
                Delighters,
                NationalTeamMatches,
                Birthdays,
                PostTasks,
                Toolbox,
                MatchVideoHighlight,
                GoogleAd
            }

            /// <summary>
            /// ContentType is fixed when the slot is constructed, while ListItemModels and
            /// SlotIndex change on each load and renumbering.
            /// </summary>
            public FeedContentType ContentType { get; private set; }
            public List<ListItemModel> ListItemModels { get; set; }
            public string ViewId { get; set; }
            public int SlotIndex { get; set; }
            public TileIdentifier TileIdentifier { get; set; }

            /// <summary>
            /// Banner and Toolbox are shown even without tiles; every other type needs at least one
            /// tile.
            /// </summary>
            public bool RequireListItemModels
            {
                get
                {
                    if (this.ContentType == FeedContentType.Banner ||
                        this.ContentType == FeedContentType.Toolbox) 
                        return false;
                    return true;
                }
            }
            

            public FeedContent(FeedContentType contentType)
                : this(contentType, TileIdentifier.None)
            {
            }

            public FeedContent(FeedContentType contentType, TileIdentifier tileIdentifier)
            {
                ContentType = contentType;
                TileIdentifier = tileIdentifier;
            }
        }

        #region PersonActivity filtering

        /// <summary>
        /// Every filter tag payload is one of these two-letter prefixes followed by its id; person
        /// ID 4711, for example, gives "pe4711". UpdateEnabledFilters strips a prefix by skipping
        /// two characters, so the prefixes must stay two letters long.
        /// </summary>
        private const string PersonFilterPrefix = "pe";
        private const string TeamFilterPrefix = "te";
        private const string TypeFilterPrefix = "ty";
        private const string ActivityTypeFilterPrefix = "ac";
        private const string SignUpTypeFilterPrefix = "si";

        // Due to the presentation layer using custom virtual methods we have to track the association between
        // newly selected tag items in the z-index and this viewmodel; as such we use _pickerSheetSelectedFilters to 
        // temporarily hold the newly selected tags, just as the current realmodel stuff resides in _selectedFilters
        private TagModel[] _selectedFilters;
        private TagModel[] _pickerSheetSelectedFilters;

        private TagModel[] SelectedPersonFilters => _selectedFilters?.Where(x => IsPersonFilter(x)).ToArray() ?? Array.Empty<TagModel>();
        /// <summary>
        /// Replace removes every occurrence of the prefix before parsing, not only the leading one,
        /// so "pe4711" gives 4711.
        /// </summary>
        private long[] SelectedPersonFilterIds => SelectedPersonFilters.Select(x => x.Payload.ToString().Replace(PersonFilterPrefix, "").ToLong()).ToArray();

        private TagModel[] SelectedTeamFilters => _selectedFilters?.Where(x => IsTeamFilter(x)).ToArray() ?? Array.Empty<TagModel>();
        private int[] SelectedTeamFilterIds => SelectedTeamFilters.Select(x => x.Payload.ToString().Replace(TeamFilterPrefix, "").ToInt()).ToArray();

        /// <summary>
        /// Type tags are parsed in GetFilteredActivities instead of here, because one type tag can
        /// carry two ids.
        /// </summary>
        private TagModel[] SelectedTypeFilters => _selectedFilters?.Where(x => IsTypeFilter(x)).ToArray() ?? Array.Empty<TagModel>();

        private TagModel[] SelectedActivityTypeFilters => _selectedFilters?.Where(x => IsActivityTypeFilter(x)).ToArray() ?? Array.Empty<TagModel>();
        private int[] SelectedActivityTypeFilterIds => SelectedActivityTypeFilters.Select(x => x.Payload.ToString().Replace(ActivityTypeFilterPrefix, "").ToInt()).ToArray();

        private TagModel[] SelectedSignUpStatusFilters => _selectedFilters?.Where(x => IsSignUpStatusFilter(x)).ToArray() ?? Array.Empty<TagModel>();
        private int[] SelectedSignUpStatusFilterIds => SelectedSignUpStatusFilters.Select(x => x.Payload.ToString().Replace(SignUpTypeFilterPrefix, "").ToInt()).ToArray();

        /// <summary>
        /// With no activities, it clears the selection and returns an empty list. With no
        /// selection, it returns PersonActivities itself. Otherwise it splits activities into
        /// KampKlar, club, referee and info groups, narrows each group by the selected tags and
        /// recombines them by SortingIndex. Kamp-type activities fall into none of these groups, so
        /// they are left out once any filter is selected.
        /// </summary>
        private List<ActivityList> GetFilteredActivities()
        {
            if (PersonActivities.NullOrEmpty())
            {
                FilterIsActive = null;
                _selectedFilters = null;

                return new List<ActivityList>();
            }

            if (_selectedFilters.NullOrEmpty())
            {
                FilterIsActive = false;
                FilterIsActive = null;

                return this.PersonActivities;
            }

            FilterIsActive = true;
            FilterIsActive = null;

            var klubKampKlar = PersonActivities.Where(x => x.Type == ActivityType.KampKlar);
            var klubAktiviteter = PersonActivities.Where(x => x.Type == ActivityType.KlubAktivitet);
            var dommerAktiviteter = PersonActivities.Where(x => x.Type == ActivityType.Dommerkamp || x.Type == ActivityType.Dommerstævne);
            var infoAktiviteter = PersonActivities.Where(x => x.Type == ActivityType.Info);

            // Person filtering
            if (SelectedPersonFilterIds.NotNullAndAny())
            {
                long[] filters = SelectedPersonFilterIds;
                
                // A KampKlar or club activity passes when its contact ID is selected, or when it
                // has no contact and the local person is selected.
                klubKampKlar = klubKampKlar
                    .Where(x => (x.Activity as TeamActivity).PersonContactId.HasValue && 
                                    filters.Contains((long)(x.Activity as TeamActivity).PersonContactId.Value) ||
                                !(x.Activity as TeamActivity).PersonContactId.HasValue && 
                                    filters.Contains(AuthorizationUtils.LocalPerson.ID))
                    .ToList();

                klubAktiviteter = klubAktiviteter
                    .Where(x => (x.Activity as ClubActivity).PersonContactId.HasValue && 
                                    filters.Contains((long)(x.Activity as ClubActivity).PersonContactId.Value) ||
                                !(x.Activity as ClubActivity).PersonContactId.HasValue && 
                                    filters.Contains(AuthorizationUtils.LocalPerson.ID))
                    .ToList();

                // Because dommerstævne and kampe does not have a connection to a specific person
                // Show them only if LoggedIn person is selected as "Person"
                if (filters.Contains(AuthorizationUtils.LocalPerson.ID) == false)
                {
                    // Fjern alle dommermatcher fra listen
                    dommerAktiviteter = Array.Empty<ActivityList>();
                }
            }

            // Team filtering
            if (SelectedTeamFilterIds.NotNullAndAny())
            {
                int[] filters = SelectedTeamFilterIds;
                // The team filter narrows only KampKlar activities; club, referee and info
                // activities pass unchanged.
                klubKampKlar = klubKampKlar.Where(x => filters.Contains((x.Activity as TeamActivity).TeamId)).ToList();
            }

            // ActivityList type filtering
            if (SelectedTypeFilters.NotNullAndAny())
            {
                var filters = new List<int>();
                // One type tag may hold several ids. If, say, Dommerkamp were 3 and Dommerstævne
                // 4, the payload "ty3,ty4" loses every "ty" to become "3,4", and the split adds 3
                // and 4. Info activities are not narrowed by type.
                var selectedTags = SelectedTypeFilters.Select(x => x.Payload.ToString().Replace(TypeFilterPrefix, "")).ToArray();
                selectedTags?.ForEach(x => x.Split(",")?.ForEach(y => filters.Add(y.ToInt())));

                klubKampKlar = klubKampKlar.Where(x => filters.Contains(x.eType)).ToList();
                klubAktiviteter = klubAktiviteter.Where(x => filters.Contains(x.eType)).ToList();
                dommerAktiviteter = dommerAktiviteter.Where(x => filters.Contains(x.eType)).ToList();
            }

            // TeamActivityType filtering
            if (SelectedActivityTypeFilterIds.NotNullAndAny())
            {
                int[] filters = SelectedActivityTypeFilterIds;
                klubKampKlar = klubKampKlar.Where(x => filters.Contains((x.Activity as TeamActivity).TypeId)).ToList();
            }

            // TeamActivity signup status filtering
            if (SelectedSignUpStatusFilterIds.NotNullAndAny())
            {
                int[] filters = SelectedSignUpStatusFilterIds;

                // Unanswered KampKlar activities whose selection is not hidden are marked on the
                // activity objects themselves with status 0, "Ikke svaret" (not answered), so that
                // tag can match them. Activities with a hidden selection pass only for coaches.
                klubKampKlar?.ForEach(x =>
                {
                    if ((x.Activity as TeamActivity).SignupStatusId.HasValue == false &&
                        (x.Activity as TeamActivity).HideSelection == false)
                    {
                        (x.Activity as TeamActivity).SignupStatusId = 0;
                        (x.Activity as TeamActivity).SignupStatusName = "Ikke svaret";
                    }
                });

                klubKampKlar = klubKampKlar
                    .Where(x => (x.Activity as TeamActivity).SignupStatusId.HasValue &&
                                ((x.Activity as TeamActivity).HideSelection == false || 
                                 (x.Activity as TeamActivity).Role == HOTeamDTO.TeamRole.Coach) &&
                                filters.Contains((x.Activity as TeamActivity).SignupStatusId.Value))
                    .ToList();

                // If filtered by Ikke svaret, then check also for ClubActivity IsIdle property
                // Then investage if user has marked double signup status with new concept "Afbud"
                klubAktiviteter = klubAktiviteter.Where(x =>
                    (filters.Contains(0) && (x.Activity as ClubActivity).HasSignedUp == false) ||
                    (filters.Contains(2) && (x.Activity as ClubActivity).HasSignedUp == true)
                ).ToList();
            }

            var tmp = new List<ActivityList>();

            // The order is important
            tmp.AddRange(klubKampKlar);
            tmp.AddRange(klubAktiviteter);
            tmp.AddRange(dommerAktiviteter);
            tmp.AddRange(infoAktiviteter);
            
            // OrderBy is stable, so the group order above decides the order only among items with
            // equal SortingIndex.
            tmp = tmp.OrderBy(x => x.SortingIndex).ToList();
            
            if (tmp.Count == 0)
            {
                // When filtering leaves nothing, a single placeholder activity holding a title and
                // hint string pair is returned. PersonActivityListItemModels recognises it by that
                // two-string tuple shape.
                var item = new ActivityList()
                {
                    Activity = ("Ingen aktiviteter at vise", "Bemærk, filtrering er aktiv og kan påvirke hvilke aktiviteter der vises."),
                    ActivityDateTime = DateTime.Now,
                    eType = 99
                };

                tmp.Add(item);
            }

            return tmp;
        }

        /// <summary>
        /// Rebuilds all five tag lists from PersonActivities on every activity load, so tags for
        /// people, teams or types that no longer occur disappear. _selectedFilters is changed only
        /// on the first load.
        /// </summary>
        private void LoadFilters()
        {
            _personFilters = new List<TagModel>();
            _teamFilters = new List<TagModel>();
            _typeFilters = new List<TagModel>();
            _activityTypeFilters = new List<TagModel>();
            _signUpStatusFilters = new List<TagModel>();

            if (PersonActivities.NotNullAndAny())
            {
                var klubKampKlar = PersonActivities.Where(x => x.Type == ActivityType.KampKlar).Select(x => (TeamActivity)x.Activity);
                var klubAktiviteter = PersonActivities.Where(x => x.Type == ActivityType.KlubAktivitet).Select(x => (ClubActivity)x.Activity);

                // Contact persons from KampKlar and club activities are merged and deduplicated on
                // ID and name together, using anonymous-type equality. The same ID with two
                // different names therefore yields two tags.
                var personsFromKampKlar = klubKampKlar.Where(x => x.PersonContactId.HasValue).Select(x => new
                {
                    PersonContactId = x.PersonContactId.Value,
                    PersonContactName = x.PersonContactName
                }).ToList();

                personsFromKampKlar.AddRange(klubAktiviteter
                    .Where(x => x.PersonContactId.HasValue)
                    .Select(x => new
                    {
                        PersonContactId = x.PersonContactId.Value,
                        PersonContactName = x.PersonContactName
                    }));

                personsFromKampKlar = personsFromKampKlar.Distinct().ToList();
                if (personsFromKampKlar.NotNullAndAny())
                {
                    // The local person gets a tag only when some activity is their own: any Kamp
                    // or referee activity, or any KampKlar or club activity without a contact ID.
                    // The local person's tag uses the full FirstName, while contact tags use the
                    // first word of the name.
                    var anyPersonContactMatches =
                        PersonActivities.Where(x => x.Type == ActivityType.Kamp ||
                                                    x.Type == ActivityType.Dommerkamp ||
                                                    x.Type == ActivityType.Dommerstævne).NotNullAndAny() ||
                        klubKampKlar.Where(x => !x.PersonContactId.HasValue).NotNullAndAny() ||
                        klubAktiviteter.Where(x => !x.PersonContactId.HasValue).NotNullAndAny();

                    if (anyPersonContactMatches)
                    {
                        _personFilters.Add(new TagModel(AuthorizationUtils.LocalPerson.FirstName, true,
                            PersonFilterPrefix + AuthorizationUtils.LocalPerson.ID.ToString()));
                    }
                    
                    personsFromKampKlar.ForEach(x =>
                    {
                        _personFilters.Add(new TagModel(x.PersonContactName.FirstWord(), true,
                            PersonFilterPrefix + ((long)x.PersonContactId).ToString()));
                    });
                }

                var teamIds = klubKampKlar.
                    Select(x => new { TeamId = x.TeamId, TeamName = x.TeamName }).
                    Distinct().ToList();

                // Team tags are created only when more than one distinct pair of team ID and team
                // name exists.
                if (teamIds.Count > 1)
                {
                    teamIds.ForEach(x =>
                    {
                        _teamFilters.Add(new TagModel(x.TeamName, true, TeamFilterPrefix + x.TeamId.ToString()));
                    });
                }

                var typeIds = PersonActivities.
                    Select(x => x.eType).
                    Distinct().ToList();

                // Dommerstævne is folded into Dommerkamp, so both share one "Dommer" tag whose key
                // lists both ids. After the removal, the Dommerstævne case in the switch below
                // never occurs.
                if (typeIds.Contains((int)ActivityType.Dommerstævne))
                {
                    // If dommerstævne exists, then add it as cobination of dommerkampe and stævne
                    typeIds.Remove((int)ActivityType.Dommerstævne);

                    if (typeIds.Contains((int)ActivityType.Dommerkamp) == false)
                        typeIds.Add((int)ActivityType.Dommerkamp);
                }

                // Types are visited in ascending numeric order, which fixes the tag order; any
                // type without a case in the switch, such as Info, gets no tag.
                typeIds.OrderBy(x => x).ForEach(x =>
                {
                    ActivityType type = x.ToEnum<ActivityType>();

                    switch (type)
                    {
                        case ActivityType.Kamp:
                            _typeFilters.Add(new TagModel($"Favorit hold", true, TypeFilterPrefix + x.ToString()));
                            break;
                        case ActivityType.KampKlar:
                            _typeFilters.Add(new TagModel("KampKlar", true,
                                TypeFilterPrefix + x.ToString()));
                            break;
                        case ActivityType.Dommerkamp:
                            var key = $"{TypeFilterPrefix}{((int)ActivityType.Dommerkamp).ToString()},ty{((int)ActivityType.Dommerstævne).ToString()}";
                            _typeFilters.Add(new TagModel("Dommer", true, key));
                            break;
                        case ActivityType.Dommerstævne:
                            // Ignore, because this one was concatenated with Dommerkampe above
                            break;
                        case ActivityType.KlubAktivitet:
                            _typeFilters.Add(new TagModel("Klubaktivitet", true,
                                TypeFilterPrefix + x.ToString()));
                            break;
                    }
                });

                // Filter by ActivityType
                klubKampKlar.
                    Select(x => new { TypeId = x.TypeId }).
                    Distinct().
                    OrderBy(x => x.TypeId).
                    ForEach(x =>
                    {
                        // One tag per distinct KampKlar TypeId, labelled with that enum value's
                        // display name.
                        TeamActivityType type = x.TypeId.ToEnum<TeamActivityType>();
                        _activityTypeFilters.Add(new TagModel(
                            type.DisplayName(),
                            true, 
                            ActivityTypeFilterPrefix + x.TypeId.ToString()));
                    });


                // Filter by SignUpStatus on viewpage
                klubKampKlar.
                    ForEach(x =>
                    {
                        // Applies the same status-0 marking as GetFilteredActivities, so the "Ikke
                        // svaret" tag is offered even before any filter is applied.
                        if (x.SignupStatusId.HasValue == false && 
                            x.HideSelection == false)
                        {
                            x.SignupStatusId = 0;
                            x.SignupStatusName = "Ikke svaret";
                        }
                    });


                // DistinctBy keeps the first name seen for each status id, and the tags are then
                // ordered by status id.
                klubKampKlar.
                    Where(x => x.SignupStatusId.HasValue).
                    Select(x => new { SignupStatusId = x.SignupStatusId, SignupStatusName = x.SignupStatusName }).
                    DistinctBy(x => x.SignupStatusId).
                    OrderBy(x => x.SignupStatusId).
                    ForEach(x =>
                    {
                        _signUpStatusFilters.Add(new TagModel(x.SignupStatusName, true, SignUpTypeFilterPrefix + x.SignupStatusId.ToString()));
                    });
            }

            if (this._dataVersion == 1)
            {
                // Brutal business logic med en fejl hvor Person og Hold filter navne i _selectedFilters ikke har opdateret sine values
                // Vi skal fjerne de payloads der er fordi man har logget ind, logget ud, logget ind og vi skal teste om person aktiviteterne matcher storage til _personFilters og _teamFilters

                List<string> storagePayloads = StorageUtils.GetStoredFilterPayloads();
                // A stored payload survives only if a freshly built tag carries the same payload,
                // so tags for people or teams that are no longer present are dropped. Survivors
                // are recreated as tags with null text, because selection matching compares only
                // payload strings.
                var selectedFilters = new List<TagModel>();

                storagePayloads?.ForEach(x =>
                {
                    var personFiltersPayloads = _personFilters.Select(filter => filter.Payload.ToString());
                    var teamFilterPayloads = _teamFilters.Select(filter => filter.Payload.ToString());
                    var typeFilterPayloads = _typeFilters.Select(filter => filter.Payload.ToString());
                    var activityTypeFilterPayloads = _activityTypeFilters.Select(filter => filter.Payload.ToString());
                    var signUpStatusFilterPayloads = _signUpStatusFilters.Select(filter => filter.Payload.ToString());

                    if (personFiltersPayloads.Contains(x) ||
                        teamFilterPayloads.Contains(x) ||
                        typeFilterPayloads.Contains(x) ||
                        activityTypeFilterPayloads.Contains(x) ||
                        signUpStatusFilterPayloads.Contains(x))
                    {
                        selectedFilters.Add(new TagModel(null, true, x));
                    }
                });

                _selectedFilters = selectedFilters.ToArray();
                // Rebuilt here so the header reflects the restored selection.
                InitPageHeaderItems();
            }
        }

        /// <summary>
        /// Editing starts from a reference to the committed selection. HandleSelectedFiltersChanged
        /// replaces the working reference, and only HandleFilterSheetSubmit copies it back into
        /// _selectedFilters.
        /// </summary>
        public void OpenFilterPicker()
        {
            this._pickerSheetSelectedFilters = this._selectedFilters;

            UpdateFilters();
            UpdateEnabledFilters();
        }

        /// <summary>
        /// Builds one tag cloud for each group that has more than one tag, marks as selected the
        /// tags whose payload string appears in the working selection, and requests the filter
        /// sheet with change and submit callbacks. A group with a single tag is not offered at all.
        /// </summary>
        public void UpdateFilters()
        {
            TagModel[] GetSelectedTags(List<TagModel> filters)
            {
                var selectedTags = new List<TagModel>();
                filters.ForEach(x =>
                {
                    // This runs only after OpenFilterPicker or a selection change has assigned the
                    // picker selection. If it is still null, no tag is selected.
                    if (_pickerSheetSelectedFilters?
                            .Exists(y => y.Payload.ToString() == x.Payload.ToString()) == true)
                        selectedTags.Add(x);
                });

                return selectedTags.ToArray();
            }

            var tagCloudConfigurations = new List<TagCloudConfiguration>();

            if (_personFilters.Count > 1)
            {
                tagCloudConfigurations.Add(
                    new TagCloudConfiguration("Person", _personFilters.ToArray())
                    {
                        SelectedTags = GetSelectedTags(_personFilters)
                    });
            }

            if (_teamFilters.Count > 1)
            {
                tagCloudConfigurations.Add(
                    new TagCloudConfiguration("Hold", _teamFilters.ToArray())
                    {
                        SelectedTags = GetSelectedTags(_teamFilters)
                    });
            }

            if (_typeFilters.Count > 1)
            {
                tagCloudConfigurations.Add(
                    new TagCloudConfiguration("Type", _typeFilters.ToArray())
                    {
                        SelectedTags = GetSelectedTags(_typeFilters)
                    });
            }

            if (_activityTypeFilters.Count > 1)
            {
                tagCloudConfigurations.Add(
                    new TagCloudConfiguration("Aktivitetstype", _activityTypeFilters.ToArray())
                    {
                        SelectedTags = GetSelectedTags(_activityTypeFilters)
                    });
            }

            if (_signUpStatusFilters.Count > 1)
            {
                tagCloudConfigurations.Add(
                    new TagCloudConfiguration("Tilmelding", _signUpStatusFilters.ToArray())
                    {
                        SelectedTags = GetSelectedTags(_signUpStatusFilters)
                    });
            }

            var configuration = new FilterViewConfiguration("Rediger filtre", HandleSelectedFiltersChanged, tagCloudConfigurations.ToArray())
            {
                ShowButtons = true,
                SubmitButtonClicked = HandleFilterSheetSubmit
            };

            RequestFilterSheet(configuration);
        }

        /// <summary>
        /// The sheet is rebuilt only when team tags exist, after first recomputing which team tags
        /// are enabled for the selected persons. Otherwise the new selection is only stored.
        /// </summary>
        private void HandleSelectedFiltersChanged(TagModel[] tags)
        {
            _pickerSheetSelectedFilters = tags;

            if (_teamFilters.NotNullAndAny())
            {
                UpdateEnabledFilters();
                UpdateFilters();
            }
        }

        /// <summary>
        /// Team tags are enabled only for teams on which a selected person has a KampKlar activity,
        /// using the same contact-or-local-person rule as the person filter. With no person
        /// selected, every team tag is enabled. The team id is read past the prefix, so "te57"[2..]
        /// gives "57".
        /// </summary>
        private void UpdateEnabledFilters()
        {
            var selectedTags = _pickerSheetSelectedFilters?
                .Where(x => IsPersonFilter(x)).ToArray() 
                ?? Array.Empty<TagModel>();

            var personIds = selectedTags
                .Select(x => x.Payload.ToString().Replace(PersonFilterPrefix, "").ToLong()).ToArray();

            if (personIds.NotNullAndAny())
            {
                TeamActivity[] teamActivities = PersonActivities
                    .Where(x => x.Type == ActivityType.KampKlar)
                    .Select(x => x.Activity as TeamActivity).ToArray();

                var teamIds = new List<int>();
                teamActivities?.ForEach(x =>
                {
                    if (x.TeamId > 0 && 
                        ((x.PersonContactId.HasValue && personIds.Contains((long)x.PersonContactId.Value)) ||
                         (x.PersonContactId.HasValue == false && personIds.Contains(AuthorizationUtils.LocalPerson.ID))))
                    {
                        teamIds.Add(x.TeamId);
                    }
                });

                int[] filteredTeamIds = teamIds.Distinct().ToArray();

                _teamFilters.ForEach(x =>
                {
                    x.IsEnabled = filteredTeamIds.Contains(x.Payload.ToString()[2..].ToInt());
                });
            }
            else
            {
                _teamFilters.ForEach(x =>
                {
                    x.IsEnabled = true;
                });
            }
        }

        /// <summary>
        /// Commits the working selection, pulses the header to false and back to null so it
        /// redraws, and then persists the payloads.
        /// </summary>
        private void HandleFilterSheetSubmit()
        {
            _selectedFilters = _pickerSheetSelectedFilters;

            UpdateMainFeedHeader = false;
            UpdateMainFeedHeader = null;

            StorageUtils.UpdateStoredFilterPayloads(_selectedFilters);
        }

        /// <summary>
        /// A payload that is not a string never counts as a filter in any group.
        /// </summary>
        private static bool IsPersonFilter(TagModel tagModel) =>
            tagModel.Payload is string value && value.StartsWith(PersonFilterPrefix);

        private static bool IsTeamFilter(TagModel tagModel) =>
            tagModel.Payload is string value && value.StartsWith(TeamFilterPrefix);

        private static bool IsTypeFilter(TagModel tagModel) =>
            tagModel.Payload is string value && value.StartsWith(TypeFilterPrefix);

        private static bool IsActivityTypeFilter(TagModel tagModel) =>
            tagModel.Payload is string value && value.StartsWith(ActivityTypeFilterPrefix);

        private static bool IsSignUpStatusFilter(TagModel tagModel) =>
            tagModel.Payload is string value && value.StartsWith(SignUpTypeFilterPrefix);

        // This section of code logic should adhere to the internal logic encapsulated in UpdateFilters
        // Any updates to one should be updated here as well! 
        private static class StorageUtils
        {
            /// <summary>
            /// Returns an empty list when nothing is stored. Empty entries are removed, so a stored
            /// "pe1,,te2" yields "pe1" and "te2".
            /// </summary>
            public static List<string> GetStoredFilterPayloads()
            {
                var selectedFilters = CoreSettings.GetSelectedFrontpagePersonActivityFilters();
                if (selectedFilters == null)
                {
                    return new List<string>();
                }

                var filters = selectedFilters
                    .Split(",", StringSplitOptions.RemoveEmptyEntries).ToList();

                return filters;
            }

            /// <summary>
            /// Null clears the stored value; otherwise the payload strings are joined with commas,
            /// for example "pe1,te2".
            /// </summary>
            public static void UpdateStoredFilterPayloads(TagModel[] tags)
            {
                if (tags == null)
                {
                    CoreSettings.SetSelectedFrontpagePersonActivityFilters(null);
                }
                else
                {
                    string s = String.Join(",", tags.Select(x => x.Payload.ToString()));
                    CoreSettings.SetSelectedFrontpagePersonActivityFilters(s);
                }
            }

            public static void ClearFilterPayloads()
            {
                UpdateStoredFilterPayloads(null);
            }
        }
        #endregion

        /// <summary>
        /// Each call replaces the page-session analytics event, starts both scroll properties at 0
        /// and records the user's roles.
        /// </summary>
        public void InitUXCamPageSession()
        {
            SSLogger.Log("UXCam ## Init MainFeed page session");

            UXCamPageSessionEvent = TALTENEX.Fodbold.BLL.Utils.UXCamEvent.CreatePageSession(this.AnalyticsTrackingScreenName);
            UXCamPageSessionEvent.SetProperty("vertical_scroll", 0);
            UXCamPageSessionEvent.SetProperty("horizontal_scroll", 0);
            UXCamPageSessionEvent.SetProperty("roles", TALTENEX.Fodbold.BLL.Utils.UXCamUtils.GetRoles());
        }

        /// <summary>
        /// Records vertical scrolling once per session, using a marker id in the event's attachment
        /// list to block repeats. Nothing is recorded when there is no session or when the
        /// attachment is not a List&lt;string&gt;.
        /// </summary>
        public void RecordUXCamVerticalScroll()
        {
            if (this.UXCamPageSessionEvent != null)
            {
                var collectedIds = (this.UXCamPageSessionEvent.Attachment as List<string>)!;
                if (collectedIds != null && !collectedIds.Contains("_feed_vscroll_"))
                {
                    collectedIds.Add("_feed_vscroll_");

                    this.UXCamPageSessionEvent.SetProperty("vertical_scroll", 1);
                    SSLogger.Log("UXCam ## Recorded vertical_scroll");
                }
            }
        }

        /// <summary>
        /// horizontal_scroll counts the distinct collections scrolled, and each collectionId adds 1
        /// once per session. Scrolling A, A, then B gives 2.
        /// </summary>
        public void RecordUXCamHorizontalScroll(string collectionId)
        {
            if (this.UXCamPageSessionEvent != null)
            {
                var collectedIds = (this.UXCamPageSessionEvent.Attachment as List<string>)!;
                if (collectedIds != null && !collectedIds.Contains(collectionId))
                {
                    collectedIds.Add(collectionId);

                    this.UXCamPageSessionEvent.IncrementIntProperty("horizontal_scroll", 1);
                    SSLogger.Log("UXCam ## Recorded horizontal_scroll");
                }
            }
        }
    }
}
