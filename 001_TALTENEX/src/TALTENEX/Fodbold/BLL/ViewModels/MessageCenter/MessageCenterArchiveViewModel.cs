/*
 * Shows the signed-in person's archived messages as a selectable list grouped by month and year,
 * and lets the selected messages be archived, unarchived or deleted. RefreshList is the one reload
 * path. It can clear the selection, then it runs the fetch command, turns MessageList into tiles
 * and asks the view to redraw. A reload runs on the first resume, on a resume after the message
 * bus marks the archived box dirty, after each successful archive or delete, and on every pull in
 * either direction. A forward pull raises the requested message count rather than asking for a
 * next page, so the whole list is fetched again each time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Timing;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.BLL.ViewModels.MessageCenter
{
    public class MessageCenterArchiveViewModel : ViewModelBase
    {
        private List<MessageModel> _messageList;
        public List<MessageModel> MessageList
        {
            get => _messageList;
            set => this.RaiseAndSetIfChanged(ref _messageList, value);
        }

        /// <summary>
        /// The property is expression-bodied, so each read builds a new command around the fetch.
        /// UpdateTiles executes the instance it has just read.
        /// </summary>
        public ReactiveCommand<Unit, List<MessageModel>> GetMessageArchiveList =>
            ReactiveCommand.CreateFromTask((_) => GetMessageArchiveListImpl());

        /// <summary>
        /// The bool argument is passed on as the archived flag for every selected message. Like the
        /// other commands, each read creates a new instance.
        /// </summary>
        public ReactiveCommand<bool, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus> UpdateMessageListArchived =>
            ReactiveCommand.CreateFromTask<bool, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus>(UpdateMessageListArchivedImpl);

        public ReactiveCommand<Unit, TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.DBReturnStatus> UpdateMessageListDelete =>
            ReactiveCommand.CreateFromTask(UpdateMessageListDeleteImpl);

        /// <summary>
        /// This is how many archived messages each fetch asks for. It starts at 20, grows by
        /// _fetchBundleSize on each forward pull (20, 40, 60, …) and never shrinks.
        /// </summary>
        private int _archivedMessagesFetched = 20;
        private int _fetchBundleSize = 20;


        public MessageCenterArchiveViewModel()
        {
            this.ConfigureListRefresh(true, true);
            this.ListRefresh.ForwardTitle = TXT.Get("fetch_more");
            this.ListRefresh.BackwardTitle = "Slip for at opdatere";

            // Only a signal for the Archived box marks this model dirty. The reload itself waits
            // for the next OnAssociatedViewResume.
            this.valueObservables.Add(RxMessageBus.Listen<MessageCenterBox>("SetMessageCenterBoxDirty")
                .Subscribe(x =>
                {
                    if (x == MessageCenterBox.Archived)
                    {
                        this.IsDirty = true;
                    }
                }));
            
            this.AnalyticsTrackingSegment = TrackingAppSegment.BC;
        }

        private async Task<List<MessageModel>> GetMessageArchiveListImpl()
        {
            try
            {
                var throttler = Throttle.Initialize(500);

                // The request always asks for the first _archivedMessagesFetched messages, so a
                // larger count returns the earlier messages again along with the new ones.
                var response = await ServiceAPI.MessageCenter.GetMessageArchiveList(AuthorizationUtils.LocalPerson.ID, _archivedMessagesFetched);
                await throttler.Finalize();

                // A null response leaves MessageList as it was, so UpdateTiles redraws the
                // previous messages rather than the empty state.
                if (response != null)
                {
                    MessageList = response.ToList();
                }

                return response;
            }
            catch
            {
                // Any exception shows a generic alert and yields null. MessageList is also left
                // unchanged in this case.
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return null;
            }
        }

        private async Task<DBReturnStatus> UpdateMessageListArchivedImpl(bool archived)
        {
            try
            {
                // With nothing selected, the method returns null without calling the service or
                // showing an alert.
                if (SelectedSelectorItemIdList.NullOrEmpty())
                {
                    return null;
                }

                var response = await ServiceAPI.MessageCenter.UpdateMessageListArchived(SelectedSelectorItemIdList, archived);

                if (response == null)
                {
                    ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                    // The caller gets a status from DBReturnStatus.FromNullResponse rather than
                    // null, after a generic alert.
                    return DBReturnStatus.FromNullResponse();
                }
                else if (!response.IsSuccess)
                {
                    // A failed status keeps both the selection and the list as they are, and shows
                    // the message text returned by the server.
                    ShowAlertDialog(response.MessageText, TXT.Error, TXT.Close);
                }
                else
                {
                    // On success the list reloads with the selection cleared, so IDs of messages
                    // that were just changed do not stay selected.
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

        private async Task<DBReturnStatus> UpdateMessageListDeleteImpl()
        {
            try
            {
                if (SelectedSelectorItemIdList.NullOrEmpty())
                {
                    return null;
                }

                // This follows the same flow as UpdateMessageListArchivedImpl, but sends the
                // selected IDs with a fixed true flag.
                var response = await ServiceAPI.MessageCenter.UpdateMessageListDelete(SelectedSelectorItemIdList, true);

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

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            if (firstResume)
            {
                RefreshList();
            }

            // The dirty flag is cleared before the reload, so a bus signal that arrives during the
            // reload marks the list dirty again.
            if (IsDirty)
            {
                IsDirty = false;
                RefreshList();
            }

        }

        public override void OnAssociatedListRefresh((DateTime, DateTime) dateTimes, ListRefreshState.RefreshDirection direction, Action endRefresh)
        {
            // A backward pull keeps the count and only fetches again. A forward pull adds one
            // bundle, for example 20 becomes 40.
            if (direction == ListRefreshState.RefreshDirection.Forward)
            {
                _archivedMessagesFetched += _fetchBundleSize;
            }

            RefreshList();

            // RefreshList is async void and is not awaited, so endRefresh runs as soon as
            // RefreshList first yields, usually before the new list has arrived.
            endRefresh?.Invoke();
        }

        
        private async Task UpdateTiles()
        {
            await this.GetMessageArchiveList.Execute();

            // This covers both an empty fetch result and a MessageList that has never been set.
            if (MessageList.NullOrEmpty())
            {
                this.SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("message_empty_inbox_archived"));
            }
            else
            {
                // Messages are grouped by their Created date into sections titled by month and
                // year.
                var items = MessageList.Wrap<MessageModel, DateTime>("Created", TileIdentifier.MessageCenterListItem, new ListItemModelFactory.WrappingDataSource<DateTime>(ListItemModelFactory.WrappingDataSource.SectionTitleDateTimeFormatting.MonthYear));
                items.Flatten().ForEach(x =>
                {
                    MessageModel originalModel = x.Payload as MessageModel;
                    // Rebuilt tiles stay checked for any message whose Id is still in
                    // SelectedSelectorItemIdList. A null list counts as nothing selected.
                    x.ListSelector = new SelectorModel(originalModel.Id, this.SelectedSelectorItemIdList?.Contains(originalModel.Id) ?? false);
                    x.Extras = new ListItemTileConfiguration(TileIdentifier.MessageCenterListItem)
                                   {
                                       ShowVisualClickEffect = false,
                                       RenderLeftSideDateView = true
                                   };
                });

                this.SectionedListItems = items;
            }
        }

        public async void RefreshList(bool emptySelectedItems = false)
        {
            this.ShowHudSpinner();

            if (emptySelectedItems)
            {
                // The selection is cleared before UpdateTiles, so every rebuilt selector starts
                // unchecked.
                this.SelectedSelectorItemIdList = new List<int>();
            }

            await UpdateTiles();

            this.RequestListReload();

            // The value is set to true and then straight back to null, which signals a
            // floating-menu update once on each refresh.
            this.UpdateFloatingMenu = true;
            this.UpdateFloatingMenu = null;

            this.DismissHud();
        }
    }
}
