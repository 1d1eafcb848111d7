/*
 * Holds the shared state of a reactive view model: list content, page header and footer tiles, and
 * a large set of request properties that the bound view watches to open dialogs, pickers and
 * sheets, navigate, scroll or use device features. Most properties store through
 * RaiseAndSetIfChanged or the [Reactive] weaving, so the view is notified only when a new value
 * differs from the stored one. The two list setters do the most work. Each compares old and new
 * lengths through ListRefresh, can append a forward-refresh tile, renumbers items with
 * AlignIndexes, pulses ListItemsUpdated, stores the list and then records where a backward refresh
 * should resume. SectionedListItems also keeps an unfiltered copy and stores a filtered list
 * instead when any section is collapsible.
 */
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Sheets;
using System.Reactive;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using AlreTor.BLL.DataSet;
using static TALTENEX.Fodbold.BLL.ListRefresh.ListRefreshState;
using static System.AppPageManager;
using System.Runtime.CompilerServices;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Payment;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using AlreTor.Analytics.Core;
using static AlreTor.BLL.CurrentPlatform.Sheets.NumericRangePickerView;
using ICalContentType = AlreTor.BLL.ICalContentType;
using FormControlsFootballDialogConfiguration = TALTENEX.Fodbold.BLL.ControlConfiguration.FormControlsFootballDialogConfiguration;

namespace TALTENEX.Fodbold.BLL.ViewModels;

public partial class ViewModelBase : ReactiveViewModelBase
{
    #region Properties

    /// <summary>
    /// Plain auto-property: assigning it raises no change notification, unlike the
    /// RaiseAndSetIfChanged properties further down.
    /// </summary>
    public string PageVisibleSessionID { get; set; }

    public bool IsChildPage { get; set; }

    /// <summary>
    /// Starts as null, so the first assignment of either true or false still differs from it and
    /// raises a notification; _localUserLoggedOut below works the same way.
    /// </summary>
    private bool? _localUserLoggedIn = null;

    public bool? LocalUserLoggedIn
    {
        get => _localUserLoggedIn;
        set => this.RaiseAndSetIfChanged(ref _localUserLoggedIn, value);
    }

    private bool? _localUserLoggedOut = null;

    public bool? LocalUserLoggedOut
    {
        get => _localUserLoggedOut;
        set => this.RaiseAndSetIfChanged(ref _localUserLoggedOut, value);
    }

    private UserContentDTO _userContent;

    public UserContentDTO UserContent
    {
        get => _userContent;
        set => this.RaiseAndSetIfChanged(ref _userContent, value);
    }

    private ColorInfo _replacementBottomGapFillerViewColor;

    //for use in gap filler
    public ColorInfo ReplacementBottomGapFillerViewColor
    {
        get => _replacementBottomGapFillerViewColor;
        set => this.RaiseAndSetIfChanged(ref _replacementBottomGapFillerViewColor, value);
    }

    private List<TileModel> _pageHeaderItems;

    /// <summary>
    /// Replacing the list notifies, but changing it in place does not, and the two derived header
    /// properties near the end are recomputed only when read.
    /// </summary>
    public List<TileModel> PageHeaderItems
    {
        get => _pageHeaderItems;
        set => this.RaiseAndSetIfChanged(ref _pageHeaderItems, value);
    }

    /// <summary>
    /// Unfiltered copy of the last sectioned list that had a collapsible section. Only the
    /// SectionedListItems setter writes it, replacing it each time such a list is set.
    /// </summary>
    private List<List<ListItemModel>> _sectionedListItemsOrigin;

    /// <summary>
    /// Holds what the view is given, which for collapsible lists is the filtered list rather than
    /// the value assigned; protected so derived view models can read it without running the setter.
    /// </summary>
    protected List<List<ListItemModel>> _sectionedListItems;

    public List<List<ListItemModel>> SectionedListItems
    {
        get => _sectionedListItems;
        set
        {
            // An empty outer list gives false here and skips the collapsible path. A null value
            // also gives false.
            bool anySectionCollapsible = value is not null && value.Flatten().Exists(x => x.Section is not null && x.Section.Collapsible);
            // CacheListSectionCollapsibleStates runs while _sectionedListItemsOrigin still holds
            // the previous list, and it is skipped for the first collapsible list because no
            // origin exists yet.
            if (anySectionCollapsible && _sectionedListItemsOrigin is not null)
            {
                CacheListSectionCollapsibleStates();
            }

            if (anySectionCollapsible)
            {
                // This is a new outer list over the same inner lists, so the refresh tile appended
                // below to value's last section also shows up in this copy's last section.
                _sectionedListItemsOrigin = new List<List<ListItemModel>>(value);
            }

            // Both flattenings are taken before the refresh tile is appended below, and newList is
            // reused at the end for the start-index lookup.
            var currentList = _sectionedListItems?.Flatten();
            var newList = value?.Flatten();

            // Only a backward refresh compares lengths here, while FlatListItems does it in any
            // direction. The old count leaves out the forward-refresh tile and dividers, so only
            // real rows count. For example, 20 rows plus one refresh tile and two dividers pass
            // 20, against the full flattened length of the new list.
            if (ListRefresh is not null && ListRefresh.OverallEnabled && ListRefresh.Direction == RefreshDirection.Backward)
            {
                if (_sectionedListItems is not null && value is not null) {
                    ListRefresh.InitRefreshHandling(
                        (uint)currentList.Count(x => x.CellIdentifier != TileIdentifier.ListRefreshForwardListItem.ToString() && x.CellIdentifier != TileIdentifier.ListDivider.ToString()),
                        (uint)newList.Count()
                    );
                }
            }

            // When a new list is set, the refresh item is appended to the last section, so it
            // always sits at the bottom. The value passed in is changed. A null or empty outer
            // list gets no refresh item.
            if (ListRefresh is not null && ListRefresh.OverallEnabled && ListRefresh.ForwardEnabled && value is not null && value.Count > 0)
            {
                var identifier = TileIdentifier.ListRefreshForwardListItem;
                var configuration = new Fodbold.BLL.ControlConfiguration.ListItemTileConfiguration(TileIdentifier.ListRefreshForwardListItem);
                // These colors ride in Extras on a ListItemTileConfiguration, while the InfoBox
                // configuration in TileConfiguration makes the tile itself a transparent message
                // cover.
                configuration.TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
                configuration.TitleTextColor = StyleManager.AppColor.CtaRed.ColorInfo;
                value[value.Count - 1].Add(new ListItemModel
                {
                    Title = ListRefresh.ForwardTitle,
                    CellIdentifier = identifier.ToString(),
                    TileConfiguration = new Fodbold.BLL.ControlConfiguration.InfoBoxTileConfiguration(identifier)
                    {
                        IsMessageCoverView = true,
                        TileBackgroundColor = ColorInfo.Transparent
                    },
                    Extras = configuration,
                    IsFetchForwardItem = true
                });
            }

            // Setting true and then false raises two notifications on every assignment, so
            // subscribers can react to the true pulse. Here the pulse fires before the new list is
            // aligned and stored.
            ListItemsUpdated = true;
            ListItemsUpdated = false;

            // AlignIndexes runs on value after the refresh tile is added, so that tile is numbered
            // too. When any section is collapsible, the filtered list is stored instead of value.
            ListItemModel.AlignIndexes(value);
            var filteredList = anySectionCollapsible ? GetSectionCollapsibleFilteredList() : value;
            // Stores and notifies only when the chosen list differs from the stored one, so
            // assigning the same list object again does not notify SectionedListItems subscribers.
            this.RaiseAndSetIfChanged(ref _sectionedListItems, filteredList);

            //cleanup if no item specific identifier has been used
            if (ListRefresh is not null && ListRefresh.ListLengthRefreshDiff > 0 && ListRefresh.ListLengthRefreshDiff < newList?.Count) {
                // ListLengthRefreshDiff is used as a position in the flattened new list. With a
                // diff of 5 and 30 items, item 5 supplies the recalculated backward start
                // IndexPath and Index. A diff of 0, or one at or past the end, leaves the earlier
                // values in place.
                newList[ListRefresh.ListLengthRefreshDiff].With(x => {
                    ListRefresh.ListBackwardRefreshRecalculatedStartIndexPath = x.IndexPath;
                    ListRefresh.ListBackwardRefreshRecalculatedStartIndex = x.Index;
                });
            }
        }
    }

    private List<ListItemModel> _flatListItems;

    public List<ListItemModel> FlatListItems
    {
        get => _flatListItems;
        set
        {
            //use before new one set to calculate diff, don't set if null
            if (ListRefresh is not null && ListRefresh.OverallEnabled && _flatListItems is not null && value is not null) {
                // Unlike the sectioned setter, this runs for any refresh direction. value.Count is
                // read before the tile below is added. For example, 12 old rows plus a refresh
                // tile and one divider, against 15 new items, pass 12 and 15.
                ListRefresh.InitRefreshHandling(
                    (uint)_flatListItems.Count(x => x.CellIdentifier != TileIdentifier.ListRefreshForwardListItem.ToString() && x.CellIdentifier != TileIdentifier.ListDivider.ToString()),
                    (uint)value.Count
                );
            }

            // The refresh item is added to the caller's list, so it must not already contain one.
            // When value is null, no refresh item is added.
            if (ListRefresh is not null && ListRefresh.OverallEnabled && ListRefresh.ForwardEnabled && value is not null)
            {
                var identifier = TileIdentifier.ListRefreshForwardListItem;
                var configuration = new Fodbold.BLL.ControlConfiguration.ListItemTileConfiguration(TileIdentifier.ListRefreshForwardListItem);
                configuration.TileBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
                configuration.TitleTextColor = StyleManager.AppColor.CtaRed.ColorInfo;
                // The tile goes at the end of the flat list, after every real item, and has
                // IsFetchForwardItem set so it can be told apart from content rows.
                value.Add(new ListItemModel
                {
                    Title = ListRefresh.ForwardTitle,
                    CellIdentifier = identifier.ToString(),
                    TileConfiguration = new Fodbold.BLL.ControlConfiguration.InfoBoxTileConfiguration(identifier)
                    {
                        IsMessageCoverView = true,
                        TileBackgroundColor = ColorInfo.Transparent
                    },
                    Extras = configuration,
                    IsFetchForwardItem = true
                });
            }

            // Indexes are aligned after the tile is appended, so the tile is numbered as the last
            // item.
            ListItemModel.AlignIndexes(value);

            //needs to be inside FlatListItems potentially, so it is used in list extensions IndexChanged calls
            ListItemsUpdated = true;
            ListItemsUpdated = false;

            // Unlike SectionedListItems, the flat list is stored exactly as given, with no
            // collapsible filtering.
            this.RaiseAndSetIfChanged(ref _flatListItems, value);

            //cleanup if no item specific identifier has been used
            if (ListRefresh is not null && ListRefresh.ListLengthRefreshDiff > 0 && ListRefresh.ListLengthRefreshDiff < value?.Count) {
                // Reads _flatListItems, which now holds value, so the same position rule as in the
                // sectioned setter applies: a diff of 3 with 10 items takes item 3's IndexPath and
                // Index.
                _flatListItems[ListRefresh.ListLengthRefreshDiff].With(x => {
                    ListRefresh.ListBackwardRefreshRecalculatedStartIndexPath = x.IndexPath;
                    ListRefresh.ListBackwardRefreshRecalculatedStartIndex = x.Index;
                });
            }
        }
    }

    private List<ListItemModel> _scrollViewListItems;

    public List<ListItemModel> ScrollViewListItems
    {
        get => _scrollViewListItems;
        set => this.RaiseAndSetIfChanged(ref _scrollViewListItems, value);
    }

    // ( sectionIndex, collapsible state, updated list )
    private (int sectionIndex, ListSectionCollapsibleState collapsibleState, List<List<ListItemModel>> items, bool update)? _listSectionCollapsibleStateChanged = null;

    /// <summary>
    /// Null means no pending change. Value tuples compare member by member, so assigning a tuple
    /// with equal members, including the same list object, raises nothing.
    /// </summary>
    public (int sectionIndex, ListSectionCollapsibleState collapsibleState, List<List<ListItemModel>> items, bool update)? ListSectionCollapsibleStateChanged
    {
        get => _listSectionCollapsibleStateChanged;
        set => this.RaiseAndSetIfChanged(ref _listSectionCollapsibleStateChanged, value);
    }

    /// <summary>
    /// Starts as null, so the true-then-false pulse in the list setters always raises twice, even
    /// on the first assignment.
    /// </summary>
    private bool? _listItemsUpdated = null;

    public bool? ListItemsUpdated
    {
        get => _listItemsUpdated;
        set => this.RaiseAndSetIfChanged(ref _listItemsUpdated, value);
    }

    [Reactive]
    public List<TileModel> PageFooterItems { get; set; }

    /// <summary>
    /// Nullable so that null can stand for no pending count. Setting the same count twice in a row
    /// raises only once.
    /// </summary>
    private int? _applicationBadgeCountSet = null;

    public int? ApplicationBadgeCountSet
    {
        get => _applicationBadgeCountSet;
        set => this.RaiseAndSetIfChanged(ref _applicationBadgeCountSet, value);       
    }

    public int ApplicationBadgeCountChange
    {
        get => _applicationBadgeCountChange;
        set => this.RaiseAndSetIfChanged(ref _applicationBadgeCountChange, value);
    }

    /// <summary>
    /// These obsolete forwarders call AuthorizationUtils on every read and raise no change
    /// notifications of their own.
    /// </summary>
    [Obsolete("Use AuthorizationUtils.IsUserLoggedIn method")]
    public bool IsLoggedIn => AuthorizationUtils.IsUserLoggedIn();

    [Obsolete("Use AuthorizationUtils.LocalUser")]
    public UserAccount LocalUser => AuthorizationUtils.LocalUser;

    [Obsolete("Use AuthorizationUtils.LocalPerson")]
    public UnifiedPerson LocalPerson => AuthorizationUtils.LocalPerson;

    [Reactive]
    public HapticFeedbackTypes HapticFeedbackRequest { get; set; }

    public ReactiveCommand<Unit, SharedInformation> GetSharedInformation { get; private set; }

    protected SharedInformation sharedInformation;

    public SharedInformation SharedInformation
    {
        get => sharedInformation;
        set => this.RaiseAndSetIfChanged(ref sharedInformation, value);
    }

    public ReactiveCommand<SponsorInfo, List<SponsorViewModel.SponsorBannerModel>> GetSponsorBannerModels { get; private set; }

    protected List<SponsorViewModel.SponsorBannerModel> sponsorBannerModels;

    public List<SponsorViewModel.SponsorBannerModel> SponsorBannerModels
    {
        get => sponsorBannerModels;
        set => this.RaiseAndSetIfChanged(ref sponsorBannerModels, value);
    }

    protected string PendingCachedListItemsKey;

    /// <summary>
    /// Like the other [Reactive] request properties, this stores with an equality check. Repeating
    /// an identical request therefore raises nothing unless the property is set to a different
    /// value, such as null, in between.
    /// </summary>
    [Reactive]
    public (object source, IndexPath indexPath, IndexPath[] indexPaths, bool animateInsertionOrDeletion)? ListReloadRequest { get; set; }

    [Reactive]
    public bool? ListEnableRequest { get; set; } = null;

    [Reactive]
    public (bool animate, int durationInMillis)? TableViewAnimateUpdatesRequest { get; set; }

    [Reactive]
    public List<ContextMenuViewModel.ItemViewModel> ContextMenuItems { get; set; }

    IndexPath _selectedTableViewIndexPath;
    ListItemModel _selectedListItem;
    IndexPath _longPressedTableViewIndexPath;
    ListItemModel _longPressedListItem;

    bool _isDirty = false;

    public bool IsDirty
    {
        get => _isDirty;
        set
        {
            // The type check also matches any class derived from MainFeedViewModel. The log is
            // written on every assignment, even when the value is unchanged and no notification
            // follows.
            if (this is MainFeedViewModel)
            {
                SSLogger.Log("MainFeedViewModel is so dirty");
            }
            this.RaiseAndSetIfChanged(ref _isDirty, value);
        }
    }

    [Reactive]
    public AlreTor.BLL.ControlConfiguration.SSMenuControlTabBarConfiguration TabBarConfiguration { get; set; }

    private Gender? _selectedGender;
    
    public Gender? SelectedGender
    {
        get => _selectedGender;
        set => this.RaiseAndSetIfChanged(ref _selectedGender, value);
    }

    private FodaGender? _selectedFodaGender;
    
    public FodaGender? SelectedFodaGender
    {
        get => _selectedFodaGender;
        set => this.RaiseAndSetIfChanged(ref _selectedFodaGender, value);
    }

    private UserAccount _localUser;

    private UnifiedPerson _localPerson;

    [Reactive]
    public PhoneDialerRequestInfo SMSSenderRequest { get; set; }

    [Reactive]
    public PhoneDialerRequestInfo PhoneDialerRequest { get; set; }

    [Reactive]
    public EmailSenderRequestInfo EmailSenderRequest { get; set; }

    [Reactive]
    public MapRequestInfo MapRequest { get; set; }

    [Reactive]
    public BrowserRequestInfo BrowserRequest { get; set; }

    [Reactive]
    public PaymentRequestInfo PaymentSessionRequestInfo { get; set; }

    [Reactive]
    public ShareLocalImageRequestInfo ShareLocalImageRequest { get; set; }

    [Reactive]
    public UnifiedMatchProgramConfiguration MatchProgramRequest { get; set; }

    /// <summary>
    /// System.Tuple compares its items with Equals, so the array item counts as changed only when a
    /// different array instance is passed.
    /// </summary>
    [Reactive]
    public Tuple<SheetCaptionInfo, PickerSheetListItemModel[], int> PickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<string, PickerSheetListItemModel[], int, SearchBarViewModel.SearchBarInteraction> SearchablePickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<SheetCaptionInfo, PickerSheetListItemModel[], int[], Action<PickerSheetListItemModel[]>, Action<PickerSheetListItemModel[]>> MultipleSelectionPickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<SheetCaptionInfo, PickerSheetListItemModel[], int[], SearchBarViewModel.SearchBarInteraction, Action<PickerSheetListItemModel[]>, Action<PickerSheetListItemModel[]>> SearchableMultipleSelectionPickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<string, PickerSheetListItemModel[], int, InfoBoxViewInteraction> InformativePickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<DateTime?, DateTime?, InfoBoxViewInteraction> DateRangePickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<int, int> YearRangePickerSheetRequest { get; set; }

    [Reactive]
    public RequestConfiguration NumericRangePickerSheetRequest { get; set; }

    [Reactive]
    public DateTimePickerSheetRequestInfo DatePickerSheetRequest { get; set; }

    [Reactive]
    public DateTimePickerSheetRequestInfo TimePickerSheetRequest { get; set; }

    [Reactive]
    public Tuple<int, string> TabBarBadgeValueUpdate { get; set; }

    /// <summary>
    /// Setting true twice raises only once. A second close request needs the value to change first,
    /// for example to null or false.
    /// </summary>
    [Reactive]
    public bool? CloseViewRequest { get; set; }

    [Reactive]
    public bool? DismissKeyboardRequest { get; set; }

    [Reactive]
    public (int popLevels, bool closeFloatingMenu)? PopLevelsRequest { get; set; }

    [Reactive]
    public bool? NavigateToRootRequest { get; set; }

    [Reactive]
    public (NavigationIdentifier navigationIdentifier, bool animated)? NavigationIdentifierRequest { get; set; }

    [Reactive]
    public bool? HideChildPageRequest { get; set; }

    private PageRequest _unhideChildPageRequest;

    public PageRequest UnhideChildPageRequest
    {
        get => _unhideChildPageRequest;
        set => this.RaiseAndSetIfChanged(ref _unhideChildPageRequest, value);
    }

    [Reactive]
    public bool? ScrollPageToTopRequest { get; set; }

    [Reactive]
    public bool? ScrollContentToTopRequest { get; set; }

    [Reactive]
    public bool? ScrollContentToBottomRequest { get; set; }

    [Reactive]
    public bool? ShowFloatingMenuRequest { get; set; }

    private PageRequest _pageRequest;

    public PageRequest PageRequest
    {
        get => _pageRequest;
        set => this.RaiseAndSetIfChanged(ref _pageRequest, value);
    }

    private (string uiClassName, string methodName, object[] arguments)? _invokeUIMethodRequest;

    public (string uiClassName, string methodName, object[] arguments)? InvokeUIMethodRequest
    {
        get => _invokeUIMethodRequest;
        set => this.RaiseAndSetIfChanged(ref _invokeUIMethodRequest, value);
    }

    [Reactive]
    public (string header, string message, string topButtonCaption)? AlertFootballDialogRequest { get; set; }

    [Reactive]
    public (string header, string message, string promptValue, Action<string> resultAction)? PromptDialogRequest { get; set; }

    [Reactive]
    public TextPromptFootballDialogConfiguration TextPromptFootballDialogRequest { get; set; }

    [Reactive]
    public FormControlsFootballDialogConfiguration FormControlsFootballDialogRequest { get; set; }

    [Reactive]
    public (string iCalendarContent, ICalContentType contentType)? InvokeIcalRequest { get; set; }

    [Reactive]
    public string InvokeHelpPage { get; set; }

    [Reactive]
    public (string key, string value)? WriteDeviceStorageRequest { get; set; }

    [Reactive]
    public (string key, Action<string> resultAction)? ReadDeviceStorageRequest { get; set; }

    [Reactive]
    public (string token, string deviceModel, int deviceOS)? WriteLoginInfoToDeviceStorageRequest { get; set; }

    [Reactive]
    public (int index, int depth)? DumpViewStackRequest { get; set; }

    ListViewEditingMode _listViewEditing = ListViewEditingMode.None;

    public ListViewEditingMode ListViewEditing
    {
        get => _listViewEditing;
        set => this.RaiseAndSetIfChanged(ref _listViewEditing, value);
    }

    [Reactive]
    public string OpenRemoteFileRequest { get; set; }

    [Reactive]
    public IndexPath ListItemDeletedInSource { get; set; }

    [Reactive]
    public int? ListInitialItemIndex { get; set; }

    [Reactive]
    public ListItemModel ListInitialDisplayedItem { get; set; }

    [Reactive]
    public float ListInitialScrollOffset { get; set; }

    [Reactive]
    public TutorialUrlDTO[] TutorialSlides { get; set; }

    [Reactive]
    public bool? FlexibleScrollApproachingTop { get; set; }

    [Reactive]
    public bool? FlexibleScrollLeavingTop { get; set; }

    [Reactive]
    public bool? PageScrollStarted { get; set; }

    private LoginViewModel.LoginPageRequest _loginPageRequest;

    public LoginViewModel.LoginPageRequest LoginPageRequest
    {
        get => _loginPageRequest;
        set => this.RaiseAndSetIfChanged(ref _loginPageRequest, value);
    }

    private TeamCardPageRequest _openTeamCardRequest;

    public TeamCardPageRequest OpenTeamCardRequest
    {
        get => _openTeamCardRequest;
        set => this.RaiseAndSetIfChanged(ref _openTeamCardRequest, value);
    }

    private string _viewSummary;

    //for debug purpose only
    public string ViewSummary
    {
        get => _viewSummary;
        set => this.RaiseAndSetIfChanged(ref _viewSummary, value);
    }
    
    /// <summary>
    /// Builds a new list on every read from the header tiles whose Extras is null or not a
    /// PageHeaderConfiguration. Returns null when PageHeaderItems is null.
    /// </summary>
    public List<TileModel> NonPageHeaderConfigurationItems => PageHeaderItems?.Where(x => x.Extras == null || !(x.Extras is PageHeaderConfiguration)).ToList();

    /// <summary>
    /// Returns the first header tile whose CellIdentifier equals the ContentViewHeader name, or
    /// null when none matches or PageHeaderItems is null.
    /// </summary>
    public TileModel ContentViewHeaderConfigurationItem => PageHeaderItems?.FirstOrDefault(x => x.CellIdentifier == TileIdentifier.ContentViewHeader.ToString());

    /// <summary>
    /// Static, so one value is shared by every instance of this class and of all derived view
    /// models.
    /// </summary>
    private static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Menu s_userMenuMainItem;

    /// <summary>
    /// Static counter starting at 0 and shared across all instances, like the menu item above.
    /// </summary>
    private static int s_userMenuMainItemSetCount = 0;

    [Reactive]
    public Unit? UpdateFloatingMenuUserMenuMainItemRequest { get; set; }

    [Reactive]
    public (SSAction onCloseSelectedMainItemAction, BasicTransition transition)? CloseMainMenuRequest { get; set; }

    /// <summary>
    /// Plain auto-properties like this and the three below raise no change notification, so a view
    /// sees new values only when it reads them again.
    /// </summary>
    public (ColorInfo barColor, string badge, Alignment badgeAlign)? WidgetButtonConfiguration { get; set; }

    public bool TabBarTransparent { get; set; }

    public bool? WidgetTransparent { get; set; }

    public bool? WidgetSlideOutRight { get; set; }

    private List<ImageReference> _fullscreenImages;

    public List<ImageReference> FullscreenImages
    {
        get => _fullscreenImages;
        set => this.RaiseAndSetIfChanged(ref _fullscreenImages, value);
    }

    public bool? TabBarButtonConfiguration { get; set; }

    #endregion

    #region Private and Protected Properties

    private RecurrenceEditorModel _recurrenceEditor;

    private TrackingInfo _primaryTrackingInfo = null;

    private TrackingInfo _secondaryTrackingInfo = null;

    private bool? _primaryFlag = null;

    private bool? _secondaryFlag = null;

    private CommentStreamViewModel.AddCommentViewInteraction _floatingCommentComposerViewInteraction;

    private List<(string title, bool visibilityState, ListSectionCollapsibleState collapsibleState)> _cachedSectionCollapsibleStates;

    private (ColorInfo color, string title, Alignment alignment)? _widgetButtonConfiguration;
    private bool? _widgetTransparent;
    private bool? _widgetSlideOutRight;
    #endregion
}
