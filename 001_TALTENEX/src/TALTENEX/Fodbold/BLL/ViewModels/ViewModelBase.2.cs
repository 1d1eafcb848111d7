using System;
using System.Collections.Generic;
using System.Reactive;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL.ViewModels;
using AlreTor.BLL.Sheets;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.DataSet;
using AlreTor.BLL;
using AlreTor.Extensions;
using AlreTor.BLL.Media;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Payment;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
  public partial class ViewModelBase : ReactiveViewModelBase
  {
    #region Show platform requests
    /// <summary>
    /// Link to a map service for this service. Setting a new map
    /// request will invoke a platform-specific map-service.
    /// </summary>
    public MapRequestInfo MapRequest
    {
      get => _mapRequest;
      // Like the other request properties, this one only notifies when the value differs from the
      // current one, so assigning the same request instance twice triggers the platform only once.
      set => this.RaiseAndSetIfChanged(ref _mapRequest, value);
    }

    public BrowserRequestInfo BrowserRequest
    {
      get => _browserRequest;
      set => this.RaiseAndSetIfChanged(ref _browserRequest, value);
    }

    public PaymentRequestInfo PaymentSessionRequest
    {
      get => _paymentSessionRequestInfo;
      set => this.RaiseAndSetIfChanged(ref _paymentSessionRequestInfo, value);
    }

    public ShareLocalImageRequestInfo ShareLocalImageRequest
    {
      get => _shareLocalImageRequest;
      set => this.RaiseAndSetIfChanged(ref _shareLocalImageRequest, value);
    }
    #endregion

    #region Show page requests
    public UnifiedMatchProgramConfiguration MatchProgramRequest
    {
      get => _matchProgramRequest;
      set => this.RaiseAndSetIfChanged(ref _matchProgramRequest, value);
    }

    public Tuple<SheetCaptionInfo, PickerSheetListItemModel[], int> PickerSheetRequest
    {
      get => _pickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _pickerSheetRequest, value);
    }

    public Tuple<SheetCaptionInfo, PickerSheetListItemModel[], int[], Action<PickerSheetListItemModel[]>, Action<PickerSheetListItemModel[]>> MultipleSelectionPickerSheetRequest
    {
      get => _multipleSelectionPickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _multipleSelectionPickerSheetRequest, value);
    }

    public Tuple<SheetCaptionInfo, PickerSheetListItemModel[], int[], SearchBarViewModel.SearchBarInteraction, Action<PickerSheetListItemModel[]>, Action<PickerSheetListItemModel[]>> SearchableMultipleSelectionPickerSheetRequest
    {
      get => _searchableMultipleSelectionPickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _searchableMultipleSelectionPickerSheetRequest, value);
    }

    public Tuple<string, PickerSheetListItemModel[], int, SearchBarViewModel.SearchBarInteraction> SearchablePickerSheetRequest
    {
      get => _searchablePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _searchablePickerSheetRequest, value);
    }

    public Tuple<string, PickerSheetListItemModel[], int, InfoBoxViewInteraction> InformativePickerSheetRequest
    {
      get => _informativePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _informativePickerSheetRequest, value);
    }

    public Tuple<DateTime?, DateTime?, InfoBoxViewInteraction> DateRangePickerSheetRequest
    {
      get => _dateRangePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _dateRangePickerSheetRequest, value);
    }

    public Tuple<int, int> YearRangePickerSheetRequest
    {
      get => _yearRangePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _yearRangePickerSheetRequest, value);
    }

    public NumericRangePickerView.RequestConfiguration NumericRangePickerSheetRequest
    {
      get => _numericRangePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _numericRangePickerSheetRequest, value);
    }

    public DateTimePickerSheetRequestInfo DatePickerSheetRequest
    {
      get => _datePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _datePickerSheetRequest, value);
    }

    public DateTimePickerSheetRequestInfo TimePickerSheetRequest
    {
      get => _timePickerSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _timePickerSheetRequest, value);
    }

    public FilterViewConfiguration FilterSheetRequest
    {
      get => _filterSheetRequest;
      set => this.RaiseAndSetIfChanged(ref _filterSheetRequest, value);
    }

    /// <summary>
    /// Used to open the appropriate login page for a given user type. This should
    /// always be used in stead of pushing a new LoginViewModel to the navigation
    /// service, becuase a LoginViewModel instance can have an ancestry from a
    /// wholly different user type (including generic). This would result in the
    /// login page looking wrongly different from the user's perpective. Also,
    /// the AppViewModel.ActiveLoginVM property is used to inject login
    /// functionality etc. to other view models, so it must hold the current
    /// correct type. Use this method in stead.
    /// </summary>
    public LoginViewModel.LoginPageRequest LoginRequest2
    {
      get => _loginPageRequest;
      // Shares its backing field with LoginRequest and LoginRequest1.
      set => this.RaiseAndSetIfChanged(ref _loginPageRequest, value);
    }

    /// <summary>
    /// Used to open the appropriate login page for a given user type. This should
    /// always be used in stead of pushing a new LoginViewModel to the navigation
    /// service, becuase a LoginViewModel instance can have an ancestry from a
    /// wholly different user type (including generic). This would result in the
    /// login page looking wrongly different from the user's perpective. Also,
    /// the AppViewModel.ActiveLoginVM property is used to inject login
    /// functionality etc. to other view models, so it must hold the current
    /// correct type. Use this method in stead.
    /// </summary>
    public LoginViewModel.LoginPageRequest LoginRequest1
    {
      get => _loginPageRequest;
      // Shares its backing field with LoginRequest and LoginRequest2.
      set => this.RaiseAndSetIfChanged(ref _loginPageRequest, value);
    }

    /// <summary>
    /// Used to open the appropriate login page for a given user type. This should
    /// always be used in stead of pushing a new LoginViewModel to the navigation
    /// service, becuase a LoginViewModel instance can have an ancestry from a
    /// wholly different user type (including generic). This would result in the
    /// login page looking wrongly different from the user's perpective. Also,
    /// the AppViewModel.ActiveLoginVM property is used to inject login
    /// functionality etc. to other view models, so it must hold the current
    /// correct type. Use this method in stead.
    /// </summary>
    public LoginViewModel.LoginPageRequest LoginRequest
    {
      // LoginRequest, LoginRequest1 and LoginRequest2 share the same backing field, so setting any
      // one of them changes the value read through all three. Only the property actually assigned
      // raises the change, so a subscriber to another of the names is not notified.
      get => _loginPageRequest;
      set => this.RaiseAndSetIfChanged(ref _loginPageRequest, value);
    }

    /// <summary>
    /// The page to open. The PageRequest has been hosted in the actions part
    /// of ViewModelBase until now, but the host of these properties has been
    /// moved to the AppViewModel because the PageRequest is also used for site
    /// invocations like "Idraetsprofilen" and "lisensindkaldelse".
    /// </summary>
    public AppPageManager.PageRequest PageRequest
    {
      get => _pageRequest;
      // Private setter; callers outside the class cannot assign this directly.
      private set => this.RaiseAndSetIfChanged(ref _pageRequest, value);
    }

    /// <summary>
    /// This is a kind of resuable token to use with the "PageRequest"
    /// property above. Since the "PageRequest" can be an object received
    /// from a model and send to the PageManager, the recieved PageRequest
    /// might be the same as the previously input-set PageRequest. If just
    /// assigning the received PageRequest directly to the "PageRequest"
    /// property (passed to ReactiveUI to relay this invocation to the
    /// platform-specialized PageManager objects), this invocation will
    /// not happen because ReactiveUI ignores the invocation if the new
    /// value equals the old, which it well could do.
    /// Initially the PageRequestOrigin object holds the received PageRequest
    /// and when received, inspect the PageRequestOrigin for a new page request,
    /// and (importantly) nullify it after inspection. This will reset the object
    /// to its default value making it ready for the next page request.
    /// </summary>
    public AppPageManager.PageRequest PageRequestOrigin { get; set; }

    public RecurrenceEditorModel RecurrenceEditor
    {
      get => _recurrenceEditor;
      set => this.RaiseAndSetIfChanged(ref _recurrenceEditor, value);
    }
    #endregion

    #region Platform actions, consider *REFACTORING*
    public (string, string, object[])? InvokeUIMethodRequest
    {
      get => _invokeUIMethodRequest;
      set => this.RaiseAndSetIfChanged(ref _invokeUIMethodRequest, value);
    }


    public Unit? UpdateFloatingMenuUserMenuMainItemRequest
    {
      get => _updateFloatingMenuUserMenuMainItemRequest;
      set => this.RaiseAndSetIfChanged(ref _updateFloatingMenuUserMenuMainItemRequest, value);
    }

    public (SSAction, BasicTransition)? CloseMainMenuRequest
    {
      get => _closeMainMenuRequest;
      set => this.RaiseAndSetIfChanged(ref _closeMainMenuRequest, value);
    }

    public (string, string, string)? AlertFootballDialogRequest
    {
      get => _alertFootballDialogRequest;
      set => this.RaiseAndSetIfChanged(ref _alertFootballDialogRequest, value);
    }

    public (string, string, string, Action<string>)? PromptDialogRequest
    {
      get => _promptDialogRequest;
      set => this.RaiseAndSetIfChanged(ref _promptDialogRequest, value);
    }

    public TextPromptFootballDialogConfiguration TextPromptFootballDialogRequest
    {
      get => _textPromptFootballDialogRequest;
      set => this.RaiseAndSetIfChanged(ref _textPromptFootballDialogRequest, value);
    }

    public FormControlsFootballDialogConfiguration FormControlsFootballDialogRequest
    {
      get => _formControlsFootballDialogRequest;
      set => this.RaiseAndSetIfChanged(ref _formControlsFootballDialogRequest, value);
    }

    public Tuple<int, string> TabBarBadgeValueUpdate
    {
      get => _tabBarBadgeValueUpdate;
      set => this.RaiseAndSetIfChanged(ref _tabBarBadgeValueUpdate, value);
    }

    public (string, ICalContentType)? InvokeIcal
    {
      get => _invokeIcalRequest;
      set => this.RaiseAndSetIfChanged(ref _invokeIcalRequest, value);
    }

    /// <summary>
    /// Activates a browser-invocation with the set URL to the on-line help page.
    /// The page could be different from the current page in the iOS scenario where
    /// the user can change programs. Setting this property to a non null value
    /// will trigger a browser invocation for the on-line help page.
    /// </summary>
    public string InvokeHelpPage
    {
      get => _invokeHelpPage;
      set => this.RaiseAndSetIfChanged(ref _invokeHelpPage, value);
    }

    /// <summary>
    /// Gets the ImageReferences for the images associated with the this ViewModel.
    /// Used by the MainPage to know when to add the FullScreenImageButton (e.g. in
    /// the iOS NavigationBar).
    /// If this list is different from null then the platform will invoke a fullscreen
    /// image sheet - better explained by CurrentPlatform.Pages.FullscreenImageSheetPlatform.
    /// </summary>
    public List<ImageReference> FullscreenImages
    {
      get => _fullscreenImages;
      set => this.RaiseAndSetIfChanged(ref _fullscreenImages, value);
    }

    /// <summary>
    /// Setting this property to a non-null value will trigger a platform page request
    /// to open the ViewFootballTeamCard page with the request's TeamHsNo value.
    /// </summary>
    public TeamCardPageRequest OpenTeamCardRequest
    {
      get => _openTeamCardRequest;
      set => this.RaiseAndSetIfChanged(ref _openTeamCardRequest, value);
    }

    /// <summary>
    /// A request to have a a pager view controller display the given item index
    /// without animation. This value will be reused multiple times, so no unit-object-trick
    /// can be used here: each time a new page is displayed in the pager view controller,
    /// the invoke part must have a new value which is non-zero and different from the
    /// previous value.
    /// </summary>
    public int PagerItemRequest
    {
      get => _pagerItemRequest;
      // RaiseAndSetIfChanged ignores an equal value, so repeating the previous index never reaches
      // the pager.
      set => this.RaiseAndSetIfChanged(ref _pagerItemRequest, value);
    }

    /// <summary>
    /// A request to have a a pager view controller display the given item index
    /// with animation. This value will be reused multiple times, so no unit-object-trick
    /// can be used here: each time a new page is displayed in the pager view controller,
    /// the invoke part must have a new value which is non-zero and different from the
    /// previous value.
    /// </summary>
    public int PagerItemAnimatedRequest
    {
      get => _pagerItemAnimatedRequest;
      // Same rule as PagerItemRequest: a repeated value raises nothing.
      set => this.RaiseAndSetIfChanged(ref _pagerItemAnimatedRequest, value);
    }

    /// <summary>
    /// Nullable bool value representing:
    /// - true: a request to close the current page
    /// - false: a request to close the current modal page
    /// - null: no close required
    /// </summary>
    public bool? CloseViewRequest
    {
      get => _closeViewRequest;
      // Null is the idle value; setting true twice in a row without resetting to null in between
      // raises only once.
      set => this.RaiseAndSetIfChanged(ref _closeViewRequest, value);
    }

    public bool? DismissKeyboardRequest
    {
      get => _dismissKeyboardRequest;
      set => this.RaiseAndSetIfChanged(ref _dismissKeyboardRequest, value);
    }

    public (int, bool)? PopLevelsRequest
    {
      get => _popLevelsRequest;
      set => this.RaiseAndSetIfChanged(ref _popLevelsRequest, value);
    }

    public bool? NavigateToRootRequest
    {
      get => _navigateToRootRequest;
      set => this.RaiseAndSetIfChanged(ref _navigateToRootRequest, value);
    }

    public (NavigationIdentifier id, bool animated)? NavigationIdentifierRequest
    {
      get => _navigationIdentifierRequest;
      set => this.RaiseAndSetIfChanged(ref _navigationIdentifierRequest, value);
    }

    public bool? HideChildPageRequest
    {
      get => _hideChildPageRequest;
      set => this.RaiseAndSetIfChanged(ref _hideChildPageRequest, value);
    }

    public AppPageManager.PageRequest UnhideChildPageRequest
    {
      get => _unhideChildPageRequest;
      set => this.RaiseAndSetIfChanged(ref _unhideChildPageRequest, value);
    }

    public bool? ScrollPageToTopRequest
    {
      get => _scrollPageToTopRequest;
      set => this.RaiseAndSetIfChanged(ref _scrollPageToTopRequest, value);
    }

    public bool? ScrollContentToTopRequest
    {
      get => _scrollContentToTopRequest;
      set => this.RaiseAndSetIfChanged(ref _scrollContentToTopRequest, value);
    }

    public bool? ScrollContentToBottomRequest
    {
      get => _scrollContentToBottomRequest;
      set => this.RaiseAndSetIfChanged(ref _scrollContentToBottomRequest, value);
    }

    public bool? ShowFloatingMenuRequest
    {
      get => _showFloatingMenuRequest;
      set => this.RaiseAndSetIfChanged(ref _showFloatingMenuRequest, value);
    }

    public (string, Action<string>)? ReadDeviceStorageRequest
    {
      get => _readDeviceStorageRequest;
      set => this.RaiseAndSetIfChanged(ref _readDeviceStorageRequest, value);
    }

    public (string, string)? WriteDeviceStorageRequest
    {
      get => _writeDeviceStorageRequest;
      set => this.RaiseAndSetIfChanged(ref _writeDeviceStorageRequest, value);
    }

    public (string, string, int)? WriteLoginInfoToDeviceStorageRequest
    {
      get => _writeLoginInfoToDeviceStorageRequest;
      set => this.RaiseAndSetIfChanged(ref _writeLoginInfoToDeviceStorageRequest, value);
    }

    /// <summary>
    /// Used to show the log view with a certain number of lines from the end with a
    /// certain type mask to limit the number of lines shown. The type-mask is a bitmask
    /// build from the AlreTor.DotNetFramework.Lib.SSLogger.TrackingLevel enumaration
    /// (System.SSTrackingLevel).
    /// </summary>
    public (int, int)? DumpViewStackRequest
    {
      get => _dumpViewStackRequest;
      // The first value is the line count from the end and the second is the type bitmask, per the
      // summary.
      set => this.RaiseAndSetIfChanged(ref _dumpViewStackRequest, value);
    }

    public string OpenRemoteFileRequest
    {
      get => _openRemoteFileRequest;
      set => this.RaiseAndSetIfChanged(ref _openRemoteFileRequest, value);
    }

    public ListViewEditingMode ListViewEditing
    {
      get => _listViewEditing;
      set => this.RaiseAndSetIfChanged(ref _listViewEditing, value);
    }

    /// <summary>
    /// Nullable bool value representing:
    /// - true: Initial approaching the top state of platform scrolling
    /// - false: Initial leaving the top state of platform scrolling
    /// - null: No specific scroll state (default)
    /// </summary>
    /// <remarks>
    /// Is the value of a certain place on the platform screen below or above the top
    /// according to platform scrolling? This can be used to show top bar buttons
    /// in a scrolled view as the top of the view scrolls beyond top of current screen.
    /// </remarks>
    public Nullable<bool> FlexibleScrollApproachingTop
    {
      get => _flexibleScrollApproachingTop;
      set => this.RaiseAndSetIfChanged(ref _flexibleScrollApproachingTop, value);
    }
    public Nullable<bool> FlexibleScrollLeavingTop
    {
      get => _flexibleScrollLeavingTop;
      set => this.RaiseAndSetIfChanged(ref _flexibleScrollLeavingTop, value);
    }

    public Nullable<bool> PageScrollStarted
    {
      get => _pageScrollStarted;
      set => this.RaiseAndSetIfChanged(ref _pageScrollStarted, value);
    }

    /// <summary>
    /// Fody weaves change notification into this auto property, with the same equal-value
    /// suppression as RaiseAndSetIfChanged.
    /// </summary>
    [Reactive] public (ColorInfo, string, Alignment)? LoadingActivityRequest { get; set; }
    #endregion

    #region Layout actions, consider *REFACTORING*
    /// <summary>
    /// Used for manipulation of the two display modes of a list view - backwards index
    /// based, or normal row based.
    /// </summary>
    public ListRefreshState ListRefreshUpdate
    {
      get => _listRefreshState;
      // Separate from ListRefresh: only this property notifies subscribers when a new state is
      // assigned.
      set => this.RaiseAndSetIfChanged(ref _listRefreshState, value);
    }

    public ListRefreshState ListRefresh { get; set; }

    /// <summary>
    /// ListRefresh is a plain auto property and raises no change notification, so these computed
    /// flags do not notify either; both are false while ListRefresh is null.
    /// </summary>
    public bool ListRefreshBackwardEnabled => ListRefresh != null && ListRefresh.BackwardEnabled;
    public bool ListRefreshForwardEnabled => ListRefresh != null && ListRefresh.ForwardEnabled;

    /// <summary>
    /// Used for communication of current selected index path from the platform, to the database
    /// and back. The current active view is not changed, instead the values of the sections
    /// and rows are mapped to a ListItemModel using the SelectedTableViewListItem property.
    /// Setting the SelectedTableViewIndexPath triggers the SelectedTableViewListItem to change,
    /// which triggers the various pages that display the detailed information according to the
    /// changes to the properties of the ListItemModel that was selected.
    /// </summary>
    public IndexPath SelectedListIndexPath
    {
      get => _selectedTableViewIndexPath;
      set
      {
        // The field is stored and change-notified before mapping, so subscribers see the raw index
        // path first; a null value stops here, which lets the reset below re-enter this setter
        // without looping.
        this.RaiseAndSetIfChanged(ref _selectedTableViewIndexPath, value);
        if (value == null)
          return;
        // A section or row outside the current lists throws from the indexer; the catch logs it
        // and shows a debug toast instead of letting the platform's selection callback fail.
        try
        {
          // Is the items list a list of sections holding lists of model items
          if (_sectionedListItems.NotNullAndAny())
          {
            // Map to view model item using indexpath from sectioned list
            SelectedListItem = _sectionedListItems[value.Section][value.Row];
          }
          // Is the item list a simple list of model items
          else if (_flatListItems.NotNullAndAny())
          {
            // Map to view model item using indexpath from simple listed list
            SelectedListItem = _flatListItems[value.Row];
          }
          // Clear (i.e. invoke reset trigger) of selected indexpath and selected item
          SelectedListIndexPath = null;
          // Resetting both values to null after each selection means a repeated tap on the same
          // row is a new change, so ReactiveUI raises the notification again. Subscribers
          // therefore see the item only for the moment between the assignment above and this
          // reset, and must act on it synchronously.
          SelectedListItem = null;
        }
        catch (Exception error)
        {
          // Only the message is logged; after an exception the index path stays set, so a later
          // selection of the same path raises no notification until it is cleared.
          SSLogger.Log("Exception in ViewModelBase.SelectedListIndexPath: " + error.Message);
          ShowDebugToast("[DEBUG] Exception - Check console");
        }
      }
    }

    /// <summary>
    /// One way communication of selected view model (not service) list item. Corresponding
    /// IndexPath is held in the SelectedTableViewIndexPath property.
    /// </summary>
    public ListItemModel SelectedListItem
    {
      get => _selectedListItem;
      // Private setter: the item is only ever derived from SelectedListIndexPath, never set from
      // outside.
      private set => this.RaiseAndSetIfChanged(ref _selectedListItem, value);
    }

    public int SectionHeaderCollapseToggled
    {
      get => _sectionHeaderCollapseToggled;
      set
      {
        // After raising the toggled section, the value is put back to -1, so -1 acts as the idle
        // state and toggling the same section twice in a row still notifies. Setting -1 itself
        // does not recurse.
        this.RaiseAndSetIfChanged(ref _sectionHeaderCollapseToggled, value);
        if (value != -1)
          SectionHeaderCollapseToggled = -1;
      }
    }

    /// <summary>
    /// Used for communication of long pressed index path from the platform, to the database
    /// and back. The current active view is not changed, instead the values of the sections
    /// and rows are mapped to a ListItemModel using the LongPressedListItem property.
    /// Setting the LongPressedListIndexPath triggers the LongPressedListItem to change,
    /// which will invoke the platform to show the associated context menu for this list item.
    /// </summary>
    public IndexPath LongPressedListIndexPath
    {
      get => _longPressedTableViewIndexPath;
      set
      {
        // Same mapping and reset pattern as SelectedListIndexPath, but with no try/catch: an
        // out-of-range index path throws to the caller, and the index path is left set.
        this.RaiseAndSetIfChanged(ref _longPressedTableViewIndexPath, value);
        if (value == null)
          return;
        // Is the items list a list of sections holding lists of model items
        if (_sectionedListItems.NotNullAndAny())
        {
          // Map to view model item using indexpath from sectioned list
          LongPressedListItem = _sectionedListItems[value.Section][value.Row];
        }
        // Is the item list a simple list of model items
        else if (_flatListItems.NotNullAndAny())
        {
          // Map to view model item using indexpath from simple listed list
          LongPressedListItem = _flatListItems[value.Row];
        }
        // Clear (i.e. invoke reset trigger) of long pressed indexpath and long pressed item
        LongPressedListIndexPath = null;
        // Cleared right after mapping so the next long press on the same row raises again;
        // handlers must react synchronously.
        LongPressedListItem = null;
      }
    }

    /// <summary>
    /// One way communication of long pressed view model (not service) list item. Corresponding
    /// IndexPath is held in the LongPressedTableViewIndexPath property.
    /// </summary>
    public ListItemModel LongPressedListItem
    {
      get => _longPressedListItem;
      set => this.RaiseAndSetIfChanged(ref _longPressedListItem, value);
    }

    /// <summary>
    /// Raise and set to index path of a list item that has been deleted in the TALTENEX service-result.
    /// The service-result must be updated to reflect the new situation so the view can request the
    /// new item at the item's index path.
    /// </summary>
    public IndexPath ListItemDeletedInSource
    {
      get => _listItemDeletedInSource;
      set => this.RaiseAndSetIfChanged(ref _listItemDeletedInSource, value);
    }

    /// <summary>
    /// Values set in any function of this ViewModel requesting that the next
    /// view held by this ViewModel has a list element selected by a given
    /// index on instantiation. This can be overridden by the AppViewModel.QueuedListItemIndex
    /// property.
    /// </summary>
    public int? ListInitialItemIndex
    {
      get => _listInitialItemIndex;
      set => this.RaiseAndSetIfChanged(ref _listInitialItemIndex, value);
    }

    /// <summary>
    /// Values set in any function of this ViewModel requesting that the next
    /// view held by this ViewModel has a list element selected by a given
    /// item instance on instantiation. This can be overridden by the
    /// AppViewModel.QueuedListDisplayedItem property.
    /// </summary>
    public ListItemModel ListInitialDisplayedItem
    {
      get => _listInitialDisplayedItem;
      set => this.RaiseAndSetIfChanged(ref _listInitialDisplayedItem, value);
    }

    public float ListInitialScrollOffset
    {
      get => _listInitialScrollOffset;
      set => this.RaiseAndSetIfChanged(ref _listInitialScrollOffset, value);
    }
    #endregion

    #region Model relevant properties
    public TutorialUrlDTO[] TutorialSlides
    {
      get => _tutorialSlides;
      set => this.RaiseAndSetIfChanged(ref _tutorialSlides, value);
    }

    /// <summary>
    /// Woven reactive property; null is the idle value, and true or false only notifies when it
    /// differs from the current value.
    /// </summary>
    [Reactive] public Nullable<bool> PersonValidationDialogRequest { get; set; }
    #endregion
  }
}
