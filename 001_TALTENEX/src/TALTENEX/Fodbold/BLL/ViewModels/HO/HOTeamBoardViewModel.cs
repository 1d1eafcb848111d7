/*
 * Shows a team's board either as the message list or, when isShowingMessage is true, as one
 * message followed by its comments; the mode is fixed at construction. On the first resume,
 * LoadData picks the matching loader and fills SectionedListItems, with IsBusy set around it. Each
 * row is a TeamBoardMessageModel tile carrying this instance's RuntimeID, and taps reach
 * OnAssociatedListItemSelected. There, an accessory press recorded by
 * SetListItemAccessoryViewPressed makes the next tap do nothing. GetTeamBoardNewMessagesCount
 * works on its own: it fetches the list and counts the new messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using ReactiveUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    /// <summary>
    /// A team's board: the list of messages, or (isShowingMessage) one message with its comments.
    /// Tapping a message in the list sets SelectedMessage and SelectedMessageId, which the board
    /// page follows to open the message page.
    /// </summary>
    public class HOTeamBoardViewModel : ViewModelBase
    {
        private readonly bool _isShowingMessage;
        private int _selectedMessageId;
        private TeamBoardMessageModel _accessoryPressedModel;

        public HOTeamDTO HOTeam { get; }

        public PersonDTO HOPerson { get; }

        public List<TeamBoardMessageDTO> Messages { get; private set; }

        public TeamBoardMessageDTO SelectedMessage { get; private set; }

        public int SelectedMessageId
        {
            get => _selectedMessageId;
            set => this.RaiseAndSetIfChanged(ref _selectedMessageId, value);
        }

        /// <summary>
        /// How many of the team's messages are new to the person; 0 when they cannot be fetched.
        /// </summary>
        public ReactiveCommand<Unit, int> GetTeamBoardNewMessagesCount { get; }

        public HOTeamBoardViewModel(HOTeamDTO hoTeam, PersonDTO hoPerson, bool isShowingMessage)
        {
            HOTeam = hoTeam;
            HOPerson = hoPerson;
            _isShowingMessage = isShowingMessage;

            GetTeamBoardNewMessagesCount = ReactiveCommand.CreateFromTask(async () =>
            {
                // A missing person is sent as id 0, and a null list counts as 0 new messages.
                var messages = await ServiceAPI.HO.GetTeamBoardMessages(HOTeam.Id, HOPerson?.ID ?? 0);
                return messages?.Count(m => m.IsNew) ?? 0;
            });

            // The message tiles reach this instance through UnderlyingViewModelProviderId.
            ViewModelProvider.Instance.Set(RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);

            // Loaded only once, after the base class has handled the resume.
            if (firstResume)
                LoadData();
        }

        /// <summary>
        /// The tile's attachment was pressed: the row tap that follows does not open the message.
        /// </summary>
        public void SetListItemAccessoryViewPressed(TeamBoardMessageModel messageModel)
        {
            _accessoryPressedModel = messageModel;
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            var model = listItem?.Payload as TeamBoardMessageModel;

            // The flag covers one tap only: it is cleared here, so the next tap on the same row
            // opens the message.
            if (model != null && model == _accessoryPressedModel)
            {
                _accessoryPressedModel = null;
                return;
            }

            // In message mode, on a comment row, or on a model without a message, a tap selects
            // nothing.
            if (_isShowingMessage || model?.Message == null || model.Comment != null)
                return;

            // SelectedMessage is set first because only SelectedMessageId raises a change; whoever
            // follows the id then reads the matching message.
            SelectedMessage = model.Message;
            SelectedMessageId = model.Message.Id;
        }

        /// <summary>
        /// The caller does not wait for this async void method; IsBusy marks the load as in
        /// progress.
        /// </summary>
        private async void LoadData()
        {
            IsBusy = true;

            if (_isShowingMessage)
                await LoadMessage();
            else
                await LoadMessages();

            IsBusy = false;
        }

        private async Task LoadMessages()
        {
            Messages = await ServiceAPI.HO.GetTeamBoardMessages(HOTeam.Id, HOPerson?.ID ?? 0);

            // Null means the fetch failed and shows the error text; an empty list shows the
            // no-messages text instead.
            if (Messages == null)
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("error"));
                return;
            }

            if (!Messages.Any())
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der er ingen beskeder på opslagstavlen");
                return;
            }

            SectionedListItems = new List<List<ListItemModel>>
            {
                Messages.Select(m => CreateItem(new TeamBoardMessageModel(m), false)).ToList()
            };
        }

        private async Task LoadMessage()
        {
            // When the fetch by id gives null, the message already held in SelectedMessage is
            // shown instead; the error text appears only when both are null.
            var message = await ServiceAPI.HO.GetTeamBoardMessage(SelectedMessageId) ?? SelectedMessage;

            if (message == null)
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList(TXT.Get("error"));
                return;
            }

            SelectedMessage = message;

            var items = new List<ListItemModel> { CreateItem(new TeamBoardMessageModel(message), false) };
            var comments = await ServiceAPI.HO.GetTeamBoardMessageComments(message.Id) ?? new List<TeamBoardMessageCommentDTO>();

            // Only the final comment is flagged, so its tile can be drawn differently from the
            // others.
            if (comments.Any())
                comments.Last().IsLastComment = true;

            // The message row comes first, and all comments follow in the same section, built with
            // isComment true.
            items.AddRange(comments.Select(c => CreateItem(new TeamBoardMessageModel(message, c), true)));

            SectionedListItems = new List<List<ListItemModel>> { items };
        }

        private ListItemModel CreateItem(TeamBoardMessageModel model, bool isComment)
        {
            // The same configuration object serves as both TileConfiguration and Extras; RuntimeID
            // lets the tile fetch this instance from ViewModelProvider.
            var config = new TeamBoardMessageTileConfiguration(TileIdentifier.TeamBoardMessageListItem)
            {
                IsComment = isComment,
                IsShowingMessage = _isShowingMessage,
                UnderlyingViewModelProviderId = RuntimeID
            };

            return new ListItemModel
            {
                CellIdentifier = TileIdentifier.TeamBoardMessageListItem.ToString(),
                TileConfiguration = config,
                Extras = config,
                Payload = model
            };
        }
    }
}
