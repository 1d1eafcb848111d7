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

    public PaymentRequestInfo PaymentSessionRequest
    {
      get => _paymentSessionRequestInfo;
      set => this.RaiseAndSetIfChanged(ref _paymentSessionRequestInfo, value);
    }

    #endregion

    #region Show page requests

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


    public (string, ICalContentType)? InvokeIcal
    {
      get => _invokeIcalRequest;
      set => this.RaiseAndSetIfChanged(ref _invokeIcalRequest, value);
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

    #endregion

    #region Model relevant properties

    /// <summary>
    /// Woven reactive property; null is the idle value, and true or false only notifies when it
    /// differs from the current value.
    /// </summary>
    [Reactive] public Nullable<bool> PersonValidationDialogRequest { get; set; }
    #endregion
  }
}
