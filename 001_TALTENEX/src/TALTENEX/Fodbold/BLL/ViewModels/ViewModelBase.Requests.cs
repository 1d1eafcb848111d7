using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Maps;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Sheets;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Payment;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using static System.AppPageManager;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ViewModels;

/// <summary>
/// The page's side of the screen: the hooks the screen calls as it lives (start, resume, list
/// taps, sheet results) and the Request methods that ask the screen for something. A request
/// sets its property and puts it straight back to its idle value (null, None or -1), so the
/// screen sees every request once, also the same one twice in a row.
/// </summary>
public partial class ViewModelBase
{
    #region Backing fields of the request properties

    private PaymentRequestInfo _paymentSessionRequestInfo;
    private (string, ICalContentType)? _invokeIcalRequest;
    private int _pagerItemRequest = -1;
    private int _pagerItemAnimatedRequest = -1;
    private ListRefreshState _listRefreshState;
    private int _sectionHeaderCollapseToggled = -1;
    private FilterViewConfiguration _filterSheetRequest;
    private int _applicationBadgeCountChange;

    #endregion

    #region Page state the screen reads and writes

    public PageMode PageMode { get; set; }

    /// <summary>
    /// The screen features this page asks for (e.g. the floating comment composer).
    /// </summary>
    public UIFeature[] AssociatedUIFeatures { get; set; }

    public ViewModelBase ParentViewModel { get; set; }

    public int FlexiblePageIndex { get; set; }

    public string FlexiblePageName { get; set; }

    public IndexPath OverrideListInitialDisplayedIndexPath { get; set; }

    public bool ListInitialDisplayedAtBottom { get; set; }

    public bool AllowNextScrollToListInitialDisplayedItem { get; set; }

    public bool AlwaysShowFloatingMenu { get; set; }

    public ColorInfo BottomContentBackgroundColorOverride { get; set; }

    /// <summary>
    /// What the media picker hands back: a MediaPickerImage, or the image as a base64 string.
    /// </summary>
    public Type RequestedMediaPickerReturnType { get; set; } = typeof(MediaPickerImage);

    [Reactive]
    public bool? UpdateFloatingMenu { get; set; }

    #endregion

    #region Sheet results (set by the page, called by the screen)

    public Action<DateTime> OnDateTimePickerSheetValueChanged { get; set; }

    public Action<bool> OnDateTimePickerSheetDismissed { get; set; }

    public Action<(DateTime, DateTime)> OnDateRangePickerSheetValueChanged { get; set; }

    public Action OnDateRangePickerSheetDismissed { get; set; }

    public Action<(int, int)> OnYearRangePickerSheetValueChanged { get; set; }

    public Action OnYearRangePickerSheetDismissed { get; set; }

    public Action<(int, int)> OnNumericRangePickerSheetValueChanged { get; set; }

    public Action OnNumericRangePickerSheetDismissed { get; set; }

    public Action<(bool valuesChanged, bool wasCancelled)> OnPickerSheetSessionCompleted { get; set; }

    #endregion

    #region Analytics

    /// <summary>
    /// The screen name sent with TrackAnalyticsScreen; null sends nothing.
    /// </summary>
    public virtual string AnalyticsTrackingScreenName => null;

    /// <summary>
    /// Auto tracks the screen when the view starts; Manual pages call TrackAnalyticsScreen
    /// themselves (e.g. on each tab change).
    /// </summary>
    public AnalyticsScreenTrackingModes AnalyticsScreenTrackingMode { get; set; } = AnalyticsScreenTrackingModes.Auto;

    /// <summary>
    /// The app segment the screen is tracked under (its name prefixes the screen name).
    /// </summary>
    public TrackingAppSegment AnalyticsTrackingSegment { get; set; }

    /// <summary>
    /// Appended to the screen name (e.g. the selected tab); empty for none.
    /// </summary>
    public string AnalyticsTrackingSubPath { get; set; }

    public List<AnalyticsTrackingParameter> AnalyticsTrackingParameters { get; } = new List<AnalyticsTrackingParameter>();

    [Reactive]
    public TrackingInfo AnalyticsScreenTrackingInfo { get; set; }

    [Reactive]
    public TrackingInfo AnalyticsEventTrackingInfo { get; set; }

    /// <summary>
    /// A parameter of the same name is replaced.
    /// </summary>
    protected void AddAnalyticsTrackingParameter(string name, object value)
    {
        AnalyticsTrackingParameters.RemoveAll(x => x.Name == name);
        AnalyticsTrackingParameters.Add(new AnalyticsTrackingParameter(name, value?.ToString()));
    }

    protected void RemoveAllAnalyticsTrackingParameters()
    {
        AnalyticsTrackingParameters.Clear();
    }

    protected void TrackAnalyticsScreen()
    {
        if (AnalyticsTrackingScreenName.HasVisibleCharacters())
        {
            string screenName = AnalyticsTrackingSubPath.HasVisibleCharacters()
                ? $"{AnalyticsTrackingScreenName}{TrackingConfig.PathSeparator}{AnalyticsTrackingSubPath}"
                : AnalyticsTrackingScreenName;
            TrackAnalyticsScreen(AnalyticsTrackingSegment == TrackingAppSegment.None
                ? new TrackingInfo(screenName, AnalyticsTrackingParameters.ToArray())
                : new TrackingInfo(AnalyticsTrackingSegment, screenName, AnalyticsTrackingParameters.ToArray()));
        }
    }

    protected void TrackAnalyticsScreen(TrackingInfo trackingInfo)
    {
        AnalyticsScreenTrackingInfo = trackingInfo;
        AnalyticsScreenTrackingInfo = null;
    }

    protected void TrackAnalyticsEvent(string eventName, params AnalyticsTrackingParameter[] parameters)
    {
        AnalyticsEventTrackingInfo = new TrackingInfo { EventName = eventName, Parameters = parameters };
        AnalyticsEventTrackingInfo = null;
    }

    protected void TrackAnalyticsEvent(string eventName, List<AnalyticsTrackingParameter> parameters)
    {
        TrackAnalyticsEvent(eventName, parameters?.ToArray() ?? Array.Empty<AnalyticsTrackingParameter>());
    }

    #endregion

    #region Hooks the screen calls

    /// <summary>
    /// The screen is built: in Auto tracking mode the screen view is tracked; each page builds its
    /// header items when its data allows.
    /// </summary>
    public virtual void OnAssociatedViewStart()
    {
        if (AnalyticsScreenTrackingMode == AnalyticsScreenTrackingModes.Auto)
        {
            TrackAnalyticsScreen();
        }
    }

    public virtual void OnAssociatedViewResume(bool firstResume)
    {
        IsViewVisible = true;
        // The floating comment composer is asked for once the resumed screen answers interactions.
        if (firstResume)
            InitFloatingCommentComposerIfNeeded();
    }

    public virtual void OnAssociatedViewPause()
    {
        IsViewVisible = false;
    }

    /// <summary>
    /// The screen is closed for good: the page's subscriptions are disposed.
    /// </summary>
    public virtual void OnAssociatedViewFinish()
    {
        CleanUp();
    }

    public virtual void OnParentControllerResume(bool firstResume) { }

    public virtual void OnParentControllerPause() { }

    public virtual void OnParentPagerFinish() { }

    public virtual void OnAppDidActivate() { }

    public virtual void OnAppWillDeactivate() { }

    public virtual void OnAppWillMoveToForeground() { }

    public virtual void OnLocalUserLoggedIn(bool success) { }

    public virtual void OnLocalUserLoggedOut(bool success) { }

    public virtual void OnAssociatedListItemSelected(ListItemModel listItem) { }

    public virtual void OnAssociatedListItemLongPressed(ListItemModel listItem) { }

    public virtual void OnAssociatedListIndexPathSelected(IndexPath indexPath) { }

    public virtual void OnAssociatedListIndexPathLongPressed(IndexPath indexPath) { }

    public virtual void OnAssociatedListFirstRender() { }

    /// <summary>
    /// The base page has nothing more to fetch, so the screen's refresh ends at once.
    /// </summary>
    public virtual void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
    {
        endRefresh?.Invoke();
    }

    public virtual void OnAssociatedListSectionHeaderCollapseToggled(int sectionIndex)
    {
        UpdateListSectionCollapsibleState(sectionIndex);
    }

    public virtual bool? OnAssociatedListCanMoveRow(IndexPath indexPath) => null;

    public virtual void OnAssociatedListRowMoved(ListItemModel Item, IndexPath From, IndexPath To, Action OnSuccess, Action OnFailure)
    {
        OnFailure?.Invoke();
    }

    public virtual void OnAssociatedListRowDelete(ListItemModel Item, IndexPath indexPath, Action<IndexPath> OnSuccess, Action OnFailure)
    {
        OnFailure?.Invoke();
    }

    public virtual void OnAssociatedPageHeaderItemsWasSet() { }

    public virtual void OnAssociatedPageScrollStarted()
    {
        PageScrollStarted = true;
        PageScrollStarted = null;
    }

    public virtual void OnAssociatedViewFlexibleScrollApproachingTop()
    {
        FlexibleScrollApproachingTop = true;
        FlexibleScrollApproachingTop = null;
    }

    public virtual void OnAssociatedViewFlexibleScrollLeavingTop()
    {
        FlexibleScrollLeavingTop = true;
        FlexibleScrollLeavingTop = null;
    }

    /// <summary>
    /// Pages set PageHeaderItems here.
    /// </summary>
    protected virtual void InitPageHeaderItems() { }

    /// <summary>
    /// Pages set ContextMenuItems here.
    /// </summary>
    public virtual void InitContextMenu() { }

    public virtual SponsorInfo GetContentPageSponsorInfo(int pageIndex) => null;

    /// <summary>
    /// Header items are made once: only while PageHeaderItems is still null.
    /// </summary>
    public void InitPageHeadersIfNeeded()
    {
        if (PageHeaderItems == null)
        {
            InitPageHeaderItems();
        }
    }

    #endregion

    #region Requests

    public void RequestHapticFeedback(HapticFeedbackTypes type)
    {
        HapticFeedbackRequest = type;
        HapticFeedbackRequest = HapticFeedbackTypes.None;
    }

    public void RequestPage(PageRequest pageRequest)
    {
        PageRequestOrigin = pageRequest;
        PageRequest = pageRequest;
        PageRequest = null;
    }

    public void RequestPage(string pageName, PagePresentationMode presentationMode = PagePresentationMode.Push)
    {
        RequestPage(new PageRequest(pageName, presentationMode));
    }

    public void RequestCloseView()
    {
        CloseViewRequest = true;
        CloseViewRequest = null;
    }

    public void RequestKeyboardDismissal()
    {
        DismissKeyboardRequest = true;
        DismissKeyboardRequest = null;
    }

    public void RequestPopLevels(int popLevels, bool closeFloatingMenu = false)
    {
        PopLevelsRequest = (popLevels, closeFloatingMenu);
        PopLevelsRequest = null;
    }

    public void RequestNavigateToRoot()
    {
        NavigateToRootRequest = true;
        NavigateToRootRequest = null;
    }

    public void RequestNavigationIdentifier(NavigationIdentifier navigationIdentifier, bool animated = true)
    {
        NavigationIdentifierRequest = (navigationIdentifier, animated);
        NavigationIdentifierRequest = null;
    }

    /// <summary>
    /// Asks the screen to write its view tree to the console, from the view at index and depth
    /// levels down (all levels by default); for debugging.
    /// </summary>
    public void RequestDumpViewStack(int index = 0, int depth = int.MaxValue)
    {
        DumpViewStackRequest = (index, depth);
        DumpViewStackRequest = null;
    }

    public void RequestScrollPageToTop(bool animated = true)
    {
        ScrollPageToTopRequest = animated;
        ScrollPageToTopRequest = null;
    }

    /// <summary>
    /// Logs the user out on the server and here; on success the app goes back to its root page.
    /// </summary>
    public async void RequestLogOut()
    {
        if (await AuthorizationUtils.LogOutUser())
        {
            RequestNavigateToRoot();
        }
    }

    /// <summary>
    /// Checks the stored login against the server; a login the server no longer knows logs the
    /// user out and offers the login page.
    /// </summary>
    protected void PrepareCheckUser()
    {
        AuthorizationUtils.CheckUser(null, () => RequestLoginPage(), RequestNavigateToRoot);
    }

    public void RequestScrollContentToTop()
    {
        ScrollContentToTopRequest = true;
        ScrollContentToTopRequest = null;
    }

    /// <summary>
    /// Same request as the overload above; the view does not tell an animated scroll from a plain one.
    /// </summary>
    public void RequestScrollContentToTop(bool animated) => RequestScrollContentToTop();

    public void RequestShowFloatingMenu()
    {
        ShowFloatingMenuRequest = true;
        ShowFloatingMenuRequest = null;
    }

    public void RequestUpdateFloatingMenuUserMenuMainItem()
    {
        UpdateFloatingMenuUserMenuMainItemRequest = System.Reactive.Unit.Default;
        UpdateFloatingMenuUserMenuMainItemRequest = null;
    }

    public void RequestPagerItem(int index, bool animated = false)
    {
        if (animated)
        {
            PagerItemAnimatedRequest = index;
            PagerItemAnimatedRequest = -1;
        }
        else
        {
            PagerItemRequest = index;
            PagerItemRequest = -1;
        }
    }

    public void RequestListReload()
    {
        ListReloadRequest = (this, null, null, false);
        ListReloadRequest = null;
    }

    public void RequestListEnable(bool enable = true)
    {
        ListEnableRequest = enable;
        ListEnableRequest = null;
    }

    public void RequestTableViewAnimateUpdates(bool animate = true, int durationInMillis = 300)
    {
        TableViewAnimateUpdatesRequest = (animate, durationInMillis);
        TableViewAnimateUpdatesRequest = null;
    }

    public void UpdateTabBarBadgeValue(int index, string value)
    {
        TabBarBadgeValueUpdate = Tuple.Create(index, value);
        TabBarBadgeValueUpdate = null;
    }

    public void RequestBrowser(string url)
    {
        if (!url.HasVisibleCharacters())
        {
            return;
        }
        BrowserRequest = new BrowserRequestInfo(url);
        BrowserRequest = null;
    }

    /// <summary>
    /// The help page of the given key opens in the browser.
    /// </summary>
    public void RequestHelpContent(string helpKey)
    {
        InvokeHelpPage = helpKey;
        InvokeHelpPage = null;
    }

    public void RequestEmailSender(string subject = null, string email = null)
    {
        EmailSenderRequest = new EmailSenderRequestInfo(subject, email);
        EmailSenderRequest = null;
    }

    public void RequestEmailSender(string subject, string messageBody, string recipient)
    {
        EmailSenderRequest = new EmailSenderRequestInfo(subject, messageBody, recipient);
        EmailSenderRequest = null;
    }

    /// <summary>
    /// Numbers without visible characters are left out; with none left nothing is asked.
    /// </summary>
    public void RequestPhoneDialer(params string[] numbers)
    {
        var valid = numbers?.Where(x => x.HasVisibleCharacters()).ToArray();
        if (valid.NullOrEmpty())
        {
            return;
        }
        PhoneDialerRequest = new PhoneDialerRequestInfo(valid);
        PhoneDialerRequest = null;
    }

    public void RequestSMSComposer(params string[] numbers)
    {
        var valid = numbers?.Where(x => x.HasVisibleCharacters()).ToArray();
        if (valid.NullOrEmpty())
        {
            return;
        }
        SMSSenderRequest = new PhoneDialerRequestInfo(valid);
        SMSSenderRequest = null;
    }

    public void RequestMap(MapModel map)
    {
        MapRequest = new MapRequestInfo(map);
        MapRequest = null;
    }

    public void RequestIcal(string iCalendarContent, ICalContentType contentType)
    {
        InvokeIcal = (iCalendarContent, contentType);
        InvokeIcal = null;
    }

    public void RequestPaymentSession(PaymentRequestInfo paymentRequestInfo)
    {
        PaymentSessionRequest = paymentRequestInfo;
        PaymentSessionRequest = null;
    }

    public void RequestShareLocalImage(string filePath, string dialogTitle = null)
    {
        ShareLocalImageRequest = new ShareLocalImageRequestInfo(filePath, dialogTitle);
        ShareLocalImageRequest = null;
    }

    public void RequestOpenRemoteFile(string url)
    {
        OpenRemoteFileRequest = url;
        OpenRemoteFileRequest = null;
    }

    public void RequestFullscreenImages(List<ImageReference> images)
    {
        FullscreenImages = images;
        FullscreenImages = null;
    }

    public void RequestMatchProgram(UnifiedMatchProgramConfiguration configuration)
    {
        MatchProgramRequest = configuration;
        MatchProgramRequest = null;
    }

    public void RequestOpenTeamCard(TeamCardPageRequest request)
    {
        OpenTeamCardRequest = request;
        OpenTeamCardRequest = null;
    }

    public void RequestWriteLoginInfoToDeviceStorage(string token, string deviceModel, int deviceOS)
    {
        WriteLoginInfoToDeviceStorageRequest = (token, deviceModel, deviceOS);
        WriteLoginInfoToDeviceStorageRequest = null;
    }

    public void RequestAlertFootballDialog(string message, string header, string topButtonCaption)
    {
        AlertFootballDialogRequest = (header, message, topButtonCaption);
        AlertFootballDialogRequest = null;
    }

    public void RequestTextPromptFootballDialog(TextPromptFootballDialogConfiguration configuration)
    {
        TextPromptFootballDialogRequest = configuration;
        TextPromptFootballDialogRequest = null;
    }

    public void RequestFormControlsFootballDialog(FormControlsFootballDialogConfiguration configuration)
    {
        FormControlsFootballDialogRequest = configuration;
        FormControlsFootballDialogRequest = null;
    }

    public void RequestFilterSheet(FilterViewConfiguration configuration)
    {
        FilterSheetRequest = configuration;
        FilterSheetRequest = null;
    }

    /// <summary>
    /// The screen shows the interaction's view and hands its answers back through it.
    /// </summary>
    public void StartViewInteraction(RxViewInteractionConfiguration viewInteraction)
    {
        // The resumed screen gets it as a descriptor interaction (BeginRxViewInteraction).
        RxViewInteraction.Start(viewInteraction);
    }

    #endregion

    #region Sheet requests

    public void RequestPickerSheet(SheetCaptionInfo caption, PickerSheetListItemModel[] items, int selectedIndex = -1)
    {
        PickerSheetRequest = Tuple.Create(caption, items, selectedIndex);
        PickerSheetRequest = null;
    }

    public void RequestPickerSheet(string title, PickerSheetListItemModel[] items, int initiallySelectedIndex = -1)
    {
        RequestPickerSheet(new SheetCaptionInfo { Title = title }, items, initiallySelectedIndex);
    }

    /// <summary>
    /// With an info text the sheet shows it in a box above the choices; without one this is a
    /// plain picker sheet.
    /// </summary>
    public void RequestPickerSheet(string title, PickerSheetListItemModel[] items, string infoText, int selectedIndex = -1)
    {
        if (!infoText.HasVisibleCharacters())
        {
            RequestPickerSheet(title, items, selectedIndex);
            return;
        }
        InformativePickerSheetRequest = Tuple.Create(title, items, selectedIndex, new InfoBoxViewInteraction(infoText));
        InformativePickerSheetRequest = null;
    }

    public void RequestMultipleSelectionPickerSheet(SheetCaptionInfo caption, PickerSheetListItemModel[] items, int[] selectedIndexes, Action<PickerSheetListItemModel[]> onApply, Action<PickerSheetListItemModel[]> onChange = null)
    {
        MultipleSelectionPickerSheetRequest = Tuple.Create(caption, items, selectedIndexes, onApply, onChange);
        MultipleSelectionPickerSheetRequest = null;
    }

    public void RequestDatePickerSheet(DateTime initialDateTime)
    {
        RequestDatePickerSheet(TXT.PickDate, initialDateTime);
    }

    public void RequestDatePickerSheet(string title, DateTime initialDateTime)
    {
        DatePickerSheetRequest = new DateTimePickerSheetRequestInfo(title, initialDateTime);
        DatePickerSheetRequest = null;
    }

    public void RequestTimePickerSheet(DateTime initialDateTime)
    {
        RequestTimePickerSheet(TXT.PickTime, initialDateTime);
    }

    public void RequestTimePickerSheet(string title, DateTime initialDateTime)
    {
        TimePickerSheetRequest = new DateTimePickerSheetRequestInfo(title, initialDateTime);
        TimePickerSheetRequest = null;
    }

    public void RequestDateRangePickerSheet(DateTime? initialStart, DateTime? initialEnd, InfoBoxViewInteraction info = null)
    {
        DateRangePickerSheetRequest = Tuple.Create(initialStart, initialEnd, info);
        DateRangePickerSheetRequest = null;
    }

    public void RequestYearRangePickerSheet(int initialStartYear, int initialEndYear)
    {
        YearRangePickerSheetRequest = Tuple.Create(initialStartYear, initialEndYear);
        YearRangePickerSheetRequest = null;
    }

    public void RequestNumericRangePickerSheet(string rangeStartTitle, string rangeEndTitle, int[] rangeStartItems, int[] rangeEndItems, int initialStart, int initialEnd, string closeButtonTitle, bool addNotChosenItem = false)
    {
        NumericRangePickerSheetRequest = new AlreTor.BLL.CurrentPlatform.Sheets.NumericRangePickerView.RequestConfiguration(rangeStartTitle, rangeEndTitle, rangeStartItems, rangeEndItems, initialStart, initialEnd, closeButtonTitle, addNotChosenItem);
        NumericRangePickerSheetRequest = null;
    }

    #endregion

    #region Constructors

    public ViewModelBase()
    {
        CreateBaseCommands();
    }

    public ViewModelBase(object viewContext) : base(viewContext)
    {
        CreateBaseCommands();
    }

    /// <summary>
    /// fetchUserContent tells whether the page loads the user's own content (teams, favourites).
    /// </summary>
    public ViewModelBase(bool fetchUserContent)
    {
        FetchUserContent = fetchUserContent;
        CreateBaseCommands();
    }

    /// <summary>
    /// The commands wrap the Impl methods, which also assign the bindable properties.
    /// </summary>
    void CreateBaseCommands()
    {
        GetSharedInformation = ReactiveCommand.CreateFromTask((System.Reactive.Unit _) => GetSharedInformationImpl());
        GetSponsorBannerModels = ReactiveCommand.CreateFromTask((Sponsor.SponsorInfo x) => GetSponsorBannerModelsImpl(x));
    }

    protected async Task<List<Legacy.SponsorViewModel.SponsorBannerModel>> GetSponsorBannerModelsImpl(Sponsor.SponsorInfo sponsorInfo)
    {
        return SponsorBannerModels = await Sponsor.SponsorInfo.GetSponsorModels(sponsorInfo);
    }

    public bool FetchUserContent { get; }

    #endregion

    #region List layout

    /// <summary>
    /// The height the list expects of one row, in pixels; 0 when the screen does not estimate it.
    /// </summary>
    public float EstimatedListItemsHeight { get; set; }

    #endregion

    #region List selectors

    /// <summary>
    /// Whether the list rows show their selectors (check marks for picking several rows).
    /// </summary>
    [Reactive]
    public bool IsSelectorVisible { get; set; }

    /// <summary>
    /// The ids of the rows picked with the selectors.
    /// </summary>
    public List<int> SelectedSelectorItemIdList { get; set; } = new List<int>();

    #endregion

    #region The screen, page ads and analytics session

    /// <summary>
    /// The type of the screen that shows this view model; the screen sets it.
    /// </summary>
    public Type AssociatedViewType { get; set; }

    public string AssociatedViewTypeName => AssociatedViewType?.Name ?? string.Empty;

    /// <summary>
    /// The ad slots the service lists for this page.
    /// </summary>
    public List<PageAdsModel> PageGoogleAds { get; set; }

    /// <summary>
    /// The analytics session event of the page while it is shown; null when none runs.
    /// </summary>
    public TALTENEX.Fodbold.BLL.Utils.UXCamEvent UXCamPageSessionEvent { get; set; }

    /// <summary>
    /// Opens the result report of a match. The match is read with the user's view of it; with a
    /// score the report opens straight away, filled in with it, otherwise the service checks the
    /// match first and the screen opens the report, asks for confirmation or tells why it cannot be
    /// reported. onOpening runs once the match is read, before the report opens.
    /// </summary>
    public async void BeginOpenMatchReport(int matchId, Action onOpening = null, (int homeScore, int awayScore, int homePenaltyScore, int awayPenaltyScore)? score = null)
    {
        IsBusy = true;
        try
        {
            var matchResult = await TALTENEX.Fodbold.BLL.DAL.AppService.API.ServiceAPI.Match.GetMatchWithPerson(matchId, TALTENEX.Fodbold.BLL.DAL.SQLite.Entities.UserAccount.GetPersonId());
            var matchDTO = matchResult?.SingleOrDefault;
            if (matchDTO == null)
            {
                RxInteraction.Command.ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Info);
                return;
            }

            var match = UnifiedMatch.From(matchDTO);
            onOpening?.Invoke();
            if (score.HasValue)
            {
                InvokeUIMethod("AppLogic.Utils.NavigationUtils", "OpenMatchResultReport", match, score.Value);
                return;
            }

            var matchCheck = await TALTENEX.Fodbold.BLL.Utils.MatchUtils.GetMatchCheck(matchId);
            InvokeUIMethod("AppLogic.Utils.NavigationUtils", "EvaluateMatchCheck", matchCheck, match);
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Asks the screen to call a UI method given by its class and method name.
    /// </summary>
    public void InvokeUIMethod(string uiClassName, string methodName, params object[] arguments)
    {
        InvokeUIMethodRequest = (uiClassName, methodName, arguments);
        InvokeUIMethodRequest = null;
    }

    #endregion

    /// <summary>Fetches the shared information and keeps it in <see cref="SharedInformation"/>.</summary>
    protected async Task<SharedInformation> GetSharedInformationImpl()
    {
        return SharedInformation = await SharedInformation.Get();
    }

    /// <summary>A dialog text input; the text is reported through onChanged, or else onTextInputSubmit.</summary>
    protected TextInputConfiguration CreateTextInputConfiguration(string identifier, string dialogTitle, string initialText, string placeholder,
        bool required = false, bool isEnabled = true, Action<string>? onChanged = null, Action<string>? onTextInputSubmit = null)
    {
        return CreateTextInputConfiguration(identifier, dialogTitle, initialText, placeholder, false, false, onChanged ?? onTextInputSubmit);
    }

    /// <summary>A form dialog with two buttons.</summary>
    public void RequestFormControlsFootballDialog(string title, string message, SSAction leadingAction, SSAction trailingAction, IControlConfiguration[] formControlConfigurations)
    {
        RequestFormControlsFootballDialog(new FormControlsFootballDialogConfiguration
        {
            Title = title, Message = message, Button1Action = leadingAction, Button2Action = trailingAction, ControlConfigurations = formControlConfigurations
        });
    }

    /// <summary>A form dialog driven through a view interaction.</summary>
    public void RequestFormControlsFootballDialog(string title, string message, FootballDialogFormControlsViewInteraction viewInteraction, IControlConfiguration[] controlConfigurations)
    {
        RequestFormControlsFootballDialog(new FormControlsFootballDialogConfiguration
        {
            Title = title, Message = message, ViewInteraction = viewInteraction, ControlConfigurations = controlConfigurations
        });
    }

    /// <summary>Opens the team card of a match, optionally on its contacts or formation tab.</summary>
    public void RequestOpenTeamCard(TALTENEX.Fodbold.BLL.Model.UnifiedMatch match, bool deepLinkContacts, bool deepLinkFormation, int hoActivityId)
    {
        RequestOpenTeamCard(new TALTENEX.Fodbold.BLL.PageRequests.TeamCardPageRequest(match)
        {
            DeepLinkContacts = deepLinkContacts, DeepLinkFormation = deepLinkFormation, HOActivityId = hoActivityId
        });
    }

    /// <summary>Text inputs in columns with the given spacing between a column and a separator.</summary>
    protected MultiColumnTextInputConfiguration CreateMultiColumnTextInputConfiguration(string identifier, TextInputConfiguration[] textInputs, float[] weights, float separatorInnerSpacing)
    {
        return CreateMultiColumnTextInputConfiguration(identifier, textInputs, weights, null, separatorInnerSpacing, false);
    }

    public void RequestTextPromptFootballDialog(string title, string textPromptLabelText, bool enableEmailAuthCompat, TextPromptOutputRequirements outputRequirements, SSAction leadingAction, SSAction trailingAction)
        => RequestTextPromptFootballDialog(new TextPromptFootballDialogConfiguration { Title = title, Message = textPromptLabelText, OutputRequirements = outputRequirements ?? TextPromptOutputRequirements.None(), Button1Action = leadingAction, Button2Action = trailingAction });

    public void RequestTextPromptFootballDialog(string title, string text, bool isMandatory, TextPromptOutputRequirements outputRequirements, params SSAction[] actions)
        => RequestTextPromptFootballDialog(new TextPromptFootballDialogConfiguration { Title = title, Message = text, Modal = isMandatory, OutputRequirements = outputRequirements ?? TextPromptOutputRequirements.None(), Button1Action = actions.ElementAtOrDefault(0), Button2Action = actions.ElementAtOrDefault(1) });

    protected TALTENEX.Fodbold.BLL.ControlConfiguration.MultiColumnTextInputConfiguration CreateMultiColumnTextInputConfiguration(string identifier, TALTENEX.Fodbold.BLL.ControlConfiguration.TextInputConfiguration[] textInputs, float[] weights, string[] separators)
        => CreateMultiColumnTextInputConfiguration(identifier, textInputs, weights, separators, 0, true);

    public ViewModelBase(bool suppressSync, bool customListRefresh = true) : this()
    {
        SuppressSync = suppressSync;
    }

    public bool SuppressSync { get; }


    public bool AnimateListUpdates { get; set; }

    public Action OnRequestedViewClosed { get; set; }

    public void RequestTimePickerSheet(DateTimePickerSheetRequestInfo requestInfo)
    {
        TimePickerSheetRequest = requestInfo;
        TimePickerSheetRequest = null;
    }
}
