/*
 * Backs the sent-messages list, which is paged by count rather than by date. Each fetch asks the
 * service for the newest _sentMessagesFetched messages of the local person and replaces
 * MessageList on a non-null response. UpdateTiles then rebuilds the month-year sections. The list
 * is fetched on first resume and on the next resume after a Sent dirty message arrives on the bus.
 * A forward pull raises the count by one bundle before refetching the whole list, and a backward
 * pull refetches with the same count.
 */
using ReactiveUI;

using System.Reactive;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.Timing;

namespace TALTENEX.Fodbold.BLL.ViewModels.MessageCenter;

public class MessageCenterSentViewModel : ViewModelBase
{
    #region Properties
    private List<MessageSentModel> _messageList;
    public List<MessageSentModel> MessageList { get => _messageList; set => this.RaiseAndSetIfChanged(ref _messageList, value); }

    /// <summary>
    /// Total number of messages requested per fetch: it starts at 20 and grows by the bundle size
    /// on each forward pull, so 20, 40, 60 and so on; it is never reduced.
    /// </summary>
    private int _sentMessagesFetched = 20;
    private int _fetchBundleSize = 20;

    #endregion

    #region Commands

    /// <summary>
    /// Each read of this property builds a new command around GetMessageSentListImpl.
    /// </summary>
    public ReactiveCommand<Unit, List<MessageSentModel>> GetMessageSentList
    {
        get 
        {
            return ReactiveCommand.CreateFromTask(_ => GetMessageSentListImpl());;
        }
    }

    /// <summary>
    /// The spinner covers the request and the throttle wait. If the call throws, the spinner is
    /// dismissed, an alert is shown and null is returned without rebuilding the tiles.
    /// </summary>
    async Task<List<MessageSentModel>> GetMessageSentListImpl()
    {
        try
        {
            ShowHudSpinner();

            Throttle throttler = Throttle.Initialize(500);

            List<MessageSentModel> response = await ServiceAPI.MessageCenter.GetMessageSentList(AuthorizationUtils.LocalPerson.ID, _sentMessagesFetched);
            
            await throttler.Finalize();

            DismissHud();
            if (response != null)
            {
                MessageList = response.ToList();
            }

            // The tiles are rebuilt even when the response is null, which uses the previous
            // MessageList.
            UpdateTiles();
            return response;
        }
        catch
        {
            DismissHud();
            ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
            return null;
        }
    }
    #endregion

    #region Constructor
    public MessageCenterSentViewModel()
    {
        ConfigureListRefresh(true, true);
        ListRefresh.ForwardTitle = TXT.Get("fetch_more");
        ListRefresh.BackwardTitle = "Slip for at opdatere";
        
        // Only a Sent value marks this view model dirty; the fetch waits for the next resume.
        valueObservables.Add(RxMessageBus.Listen<MessageCenterBox>("SetMessageCenterBoxDirty").Subscribe(x =>
        {
            if (x == MessageCenterBox.Sent)
            {
                IsDirty = true;
            }
        }));
        
        AnalyticsTrackingSegment = TrackingAppSegment.BC;
    }
    #endregion

    #region Lifecycle events
    public override void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);

        if (firstResume)
        {
            // A ReactiveUI command does not run until its Execute observable is subscribed or
            // awaited, so Subscribe here is what starts the fetch.
            GetMessageSentList.Execute().Subscribe();
        }

        if (IsDirty)
        {
            IsDirty = false;
            GetMessageSentList.Execute().Subscribe();
        }
    }

    /// <summary>
    /// Here the fetch is awaited, so the pull indicator ends only after the list and tiles are
    /// updated. The date pair is not used for paging.
    /// </summary>
    public override async void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
    {
        if (direction == ListRefreshState.RefreshDirection.Forward)
        {
            // With the default values, a first forward pull raises the request from 20 to 40
            // messages.
            _sentMessagesFetched += _fetchBundleSize;
        }

        await GetMessageSentList.Execute();
        endRefresh?.Invoke();
        
    }
    #endregion

    #region Methods
    /// <summary>
    /// Builds month-year sections from the messages' Created dates. These tiles get no selectors,
    /// so the sent list has no selection, or shows a dedicated empty-state text when there are no
    /// messages.
    /// </summary>
    private void UpdateTiles()
    {
        if (MessageList.NullOrEmpty())
        {
            SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("message_empty_inbox_sent"));
        }
        else
        {
            List<List<ListItemModel>> listItems = ListItemModelFactory.Wrap(MessageList, nameof(MessageSentModel.Created), TileIdentifier.MessageCenterListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
            listItems.Flatten().ForEach(x =>
            {
                x.Extras = new ListItemTileConfiguration(TileIdentifier.MessageCenterListItem)
                {
                    ShowVisualClickEffect = false,
                    RenderLeftSideDateView = true
                };
            });
            SectionedListItems = listItems;
        }
    }
    #endregion

}
