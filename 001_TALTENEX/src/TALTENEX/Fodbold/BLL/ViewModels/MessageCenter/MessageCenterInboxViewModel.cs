/*
 * Backs the message inbox list. It loads the local person's messages for a date window, starting
 * at the last three months up to now, into MessageList. It then groups them into month-year
 * sections, and each tile keeps its checked state from SelectedSelectorItemIdList. The read,
 * archive and delete commands act on the selected ids and reload the list after a successful
 * response. Reloads happen on first resume, on the next resume after an Inbox dirty message
 * arrives on the bus, and on each pull; a backward pull widens the window 14 days further into the
 * past. RefreshList drives a reload: UpdateTiles runs the fetch command, publishes the unread
 * badge count and rebuilds SectionedListItems.
 */
using ReactiveUI;

using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using System.Reactive.Subjects;

using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;

public class MessageCenterInboxViewModel : ViewModelBase
{
    #region Properties
    private List<MessageModel> _messageList;
    /// <summary>
    /// The setter raises a property change only when the new list differs from the current one.
    /// </summary>
    public List<MessageModel> MessageList { get => _messageList; set => this.RaiseAndSetIfChanged(ref _messageList, value); }

    /// <summary>
    /// The ids of these settings are sent as the notification filter of each fetch; while this is
    /// null, an empty id list is sent.
    /// </summary>
    private List<NotificationSetting> _notificationSettings;
    public List<NotificationSetting> NotificationSettings { get => _notificationSettings; set => this.RaiseAndSetIfChanged(ref _notificationSettings, value); }

    /// <summary>
    /// End of the fetch window; the constructor sets it to the current time, and each dirty resume
    /// or pull moves it to the current time again.
    /// </summary>
    private DateTime _dateTo;
    public DateTime DateTo { get => _dateTo; set => this.RaiseAndSetIfChanged(ref _dateTo, value); }

    /// <summary>
    /// Start of the fetch window; it only moves, 14 days at a time, toward the past on a backward
    /// pull.
    /// </summary>
    private DateTime _dateFrom;
    public DateTime DateFrom { get => _dateFrom; set => this.RaiseAndSetIfChanged(ref _dateFrom, value); }

    #endregion

    #region Commands

    /// <summary>
    /// Each read of this property builds a new command around GetMessageInboxListImpl.
    /// </summary>
    public ReactiveCommand<Unit, List<MessageModel>> GetMessageInboxList
    {
        get 
        {
            return ReactiveCommand.CreateFromTask(_ => GetMessageInboxListImpl());;
        }
    }

    /// <summary>
    /// Returns the fetched list, or null when the call throws, in which case an alert is shown; a
    /// null response leaves MessageList as it was.
    /// </summary>
    async Task<List<MessageModel>> GetMessageInboxListImpl()
    {
        try
        {
            // The throttle is started before the request and awaited after it, so a fast response
            // still waits on the throttle before the list is replaced.
            Throttle throttler = Throttle.Initialize(500);

            List<int> notificationIds = new List<int>();

            _notificationSettings?.ForEach(x =>
            {
                notificationIds.Add(x.Id);
            });

            List<MessageModel> response = await ServiceAPI.MessageCenter.GetMessageInboxList(AuthorizationUtils.LocalPerson.ID, notificationIds, _dateFrom, _dateTo);

            await throttler.Finalize();
            
            if (response != null)
            {
                // ToList copies the response into a new list before it is assigned, so the
                // property gets a different reference and raises its change notification.
                MessageList = response.ToList();
            }

            return response;
        }
        catch
        {
            ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
            return null;
        }
    }


    /// <summary>
    /// The bool parameter is the read state written to every selected message.
    /// </summary>
    public ReactiveCommand<bool, DBReturnStatus> UpdateMessageListIsRead
    {
        get 
        {
            return ReactiveCommand.CreateFromTask<bool, DBReturnStatus>(UpdateMessageListIsReadImpl);;
        }
    }

    /// <summary>
    /// With no selection it returns null and makes no call. A null response shows the default error
    /// and returns a FromNullResponse status, and a failed status shows the server's message. Only
    /// success reloads the list, keeping the current selection.
    /// </summary>
    async Task<DBReturnStatus> UpdateMessageListIsReadImpl(bool isRead)
    {
        try
        {
            if (SelectedSelectorItemIdList.NullOrEmpty())
            {
                return null;
            }

            DBReturnStatus response = await ServiceAPI.MessageCenter.UpdateMessageListIsRead(SelectedSelectorItemIdList, isRead);

            if (response == null)
            {
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, TXT.Error, TXT.Close);
            }
            else
            {
                // RefreshList is async void, so the status is returned before the reload finishes.
                RefreshList();
            }
    
            return response;
        }
        catch
        {
            ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
            return null;
        }
    }


    /// <summary>
    /// The bool parameter is the archived state written to every selected message.
    /// </summary>
    public ReactiveCommand<bool, DBReturnStatus> UpdateMessageListArchived
    {
        get 
        {
            return ReactiveCommand.CreateFromTask<bool, DBReturnStatus>(UpdateMessageListArchivedImpl);;
        }
    }

    async Task<DBReturnStatus> UpdateMessageListArchivedImpl(bool archived)
    {
        try
        {
            if (SelectedSelectorItemIdList.NullOrEmpty())
            {
                return null;
            }

            DBReturnStatus response = await ServiceAPI.MessageCenter.UpdateMessageListArchived(SelectedSelectorItemIdList, archived);

            if (response == null)
            {
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, TXT.Error, TXT.Close);
            }
            else
            {
                // The selection is cleared before the reload, so every rebuilt tile starts
                // unchecked.
                RefreshList(true);
            }
    
            return response;
        }
        catch
        {
            ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
            return null;
        }
    }

    /// <summary>
    /// The command takes no parameter; the delete flag is always sent as true.
    /// </summary>
    public ReactiveCommand<Unit, DBReturnStatus> UpdateMessageListDelete
    {
        get 
        {
            return ReactiveCommand.CreateFromTask<DBReturnStatus>(UpdateMessageListDeleteImpl);
        }
    }

    async Task<DBReturnStatus> UpdateMessageListDeleteImpl()
    {
        try
        {
            if (SelectedSelectorItemIdList.NullOrEmpty())
            {
                return null;
            }

            DBReturnStatus response = await ServiceAPI.MessageCenter.UpdateMessageListDelete(SelectedSelectorItemIdList, true);

            if (response == null)
            {
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, TXT.Error, TXT.Close);
            }
            else
            {
                RefreshList(true);
            }
    
            return response;
        }
        catch
        {
            ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
            return null;
        }
    }

    #endregion

    #region Constructor
    public MessageCenterInboxViewModel()
    {
        // Define the date interval
        _dateFrom = DateTime.Now.AddMonths(-3);
        _dateTo = DateTime.Now;

        // The window end is moved to the current time on each pull or dirty refresh, so messages
        // arriving later appear once the list is refreshed; a filter's end date is kept until then.
        ConfigureListRefresh(true, true);
        // The forward and backward pull titles are shown by the list refresh control; the list is
        // ordered newest first.
        ListRefresh.ForwardTitle = "Hent 14 dage længere tilbage";
        ListRefresh.BackwardTitle = "Slip for at opdatere";
        ListRefresh.ListOrder = SortOrder.Descending;

        // Only an Inbox value marks this view model dirty; the reload itself waits for the next
        // resume.
        valueObservables.Add(RxMessageBus.Listen<MessageCenterBox>("SetMessageCenterBoxDirty").Subscribe(x =>
        {
            if (x == MessageCenterBox.Inbox)
            {
                IsDirty = true;
            }
        }));

        AnalyticsTrackingSegment = TrackingAppSegment.BC;
    }
    #endregion

    #region Lifecycle events
    
    /// <summary>
    /// On a first resume that is also dirty, both branches run, so the list is reloaded twice.
    /// </summary>
    public override void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);
        if (firstResume)
        {
            RefreshList();
        }

        if (IsDirty)
        {
            IsDirty = false;
            _dateTo = DateTime.Now;
            RefreshList();
        }
    }
    
    /// <summary>
    /// A backward pull moves the window start 14 days earlier, so a 3-month window becomes 3 months
    /// plus 14 days. Every pull moves the end to the current time and reloads the list.
    /// </summary>
    public override void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
    {
        // Pulling is ignored while selecting, so the list is not rebuilt under the user's
        // selection; only the pull indicator is ended.
        if (IsSelectorVisible)
        {
            endRefresh?.Invoke();
            return;
        }

        if (direction == ListRefreshState.RefreshDirection.Backward)
        {
            _dateFrom = _dateFrom.AddDays(-14);
        }

        _dateTo = DateTime.Now;
        RefreshList();
        // The pull indicator ends as soon as the reload has started, not when it completes,
        // because RefreshList is not awaited.
        endRefresh?.Invoke();
    }
    #endregion

    #region Methods

    private async Task UpdateTiles()
    {
        // Awaiting the command's execution runs the fetch, which replaces MessageList when the
        // response is not null.
        await GetMessageInboxList.Execute();

        // The unread count is fetched on its own, after the list, and sent on the message bus
        // under the navigation bar badge contract.
        var response = await ServiceAPI.MessageCenter.GetUnReadMessageCount(AuthorizationUtils.LocalPerson.ID);
        MessageBus.Current.SendMessage(response.Single, "SetNavigationBarMessageCenterButtonBadge");

        if (MessageList.NullOrEmpty())
        {
            SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("message_empty_inbox"));
        }
        else
        {
            // Messages are grouped by their Created date into sections titled by month and year.
            List<List<ListItemModel>> listItems = ListItemModelFactory.Wrap(MessageList, nameof(MessageModel.Created), TileIdentifier.MessageCenterListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));

            listItems.Flatten().ForEach(x =>
            {
                MessageModel message = x.Payload as MessageModel;

                // Each tile's selector uses the message id and stays checked if that id is still
                // selected; a null selection list leaves every tile unchecked.
                x.ListSelector = new SelectorModel(message.Id, SelectedSelectorItemIdList?.Contains(message.Id) ?? false);

                x.Extras = new ListItemTileConfiguration(TileIdentifier.MessageCenterListItem)
                {
                    ShowVisualClickEffect = false,
                    RenderLeftSideDateView = true
                };
            });


            SectionedListItems = listItems;
        }
    }

    /// <summary>
    /// Shows the spinner, clears the selection when asked and rebuilds the tiles. It then asks the
    /// view to reload and signals the floating menu before dismissing the spinner.
    /// </summary>
    public async void RefreshList(bool emptySelectedItems = false)
    {
        ShowHudSpinner();
        if (emptySelectedItems)
        {
            SelectedSelectorItemIdList = new List<int>();
        }
        await UpdateTiles();
        RequestListReload();
        // Setting the value to true and then back to null leaves it null between refreshes, so
        // every refresh sets it from null to true again.
        UpdateFloatingMenu = true;
        UpdateFloatingMenu = null;
        DismissHud();
    }

    #endregion
}
