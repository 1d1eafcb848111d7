/*
 * Backs the screen for one message-center message: a received one (inbox, archive or opened from a
 * notification) or one the user sent. One of three constructors fixes Box and seeds the message or
 * sent message. The view then loads data through the commands (GetMessageById, GetReceivers) and
 * calls InitView to build the list: the message tile first, then one row per attachment. The
 * header and the action buttons read the same _message/_messageSent state, and which buttons
 * appear depends on Box and the read and archived flags. Each server update (read, unread,
 * archive, delete) sets IsBusy around the call, patches the local model from the result and posts
 * "SetMessageCenterBoxDirty" on the message bus so the box lists refresh.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using Command = AlreTor.BLL.RxUI.RxInteraction.Command;
using Splat;

namespace TALTENEX.Fodbold.BLL.ViewModels;

/// <summary>
/// Holds either a received MessageModel or a sent MessageSentModel. Members that branch on Box or
/// on _message being null decide which of the two they read, so the one that is unused stays null.
/// </summary>
public class MessageCenterMessageViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// Kept apart from IsBusy so the view can show progress for the receiver list alone.
    /// </summary>
    private bool _isBusyGettingReceivers;
    /// <summary>
    /// Assigned by GetMessageByIdImpl directly, not through Message, so loading a message raises no
    /// change notification for Message.
    /// </summary>
    private MessageModel _message;
    /// <summary>
    /// Flattened rows with one person and one status each; InitView attaches this list to
    /// _messageSent.
    /// </summary>
    private List<MessageSentRecieverDTO> _receivers;
    private MessageSentModel _messageSent;
    /// <summary>
    /// Null until a delete is tried, then true or false from the server result; any exception gives
    /// false.
    /// </summary>
    private bool? _deleteSuccess;

    #endregion Fields

    #region Properties

    /// <summary>
    /// Taken from the message in the received-message constructor; the sent-message and default
    /// constructors leave it at 0.
    /// </summary>
    public int MessageId { get; set; }

    public MessageModel Message
    {
        get { return _message; }
        set
        {
            this.RaiseAndSetIfChanged(ref _message, value);
        }
    }

    public MessageSentModel MessageSent
    {
        get { return _messageSent; }
        set { this.RaiseAndSetIfChanged(ref _messageSent, value); }
    }

    public List<MessageSentRecieverDTO> Receivers
    {
        get { return _receivers; }
        set { this.RaiseAndSetIfChanged(ref _receivers, value); }
    }

    public bool IsBusyGettingReceivers
    {
        get { return _isBusyGettingReceivers; }
        set { this.RaiseAndSetIfChanged(ref _isBusyGettingReceivers, value); }
    }

    public bool? DeleteSuccess
    {
        get { return _deleteSuccess; }
        set { this.RaiseAndSetIfChanged(ref _deleteSuccess, value); }
    }

    /// <summary>
    /// Set only by the constructors, so it stays fixed for the life of the view model and drives
    /// the branching in InitView and GetDynamicButtonGroups.
    /// </summary>
    public MessageCenterBox Box { get; private set; }

    private bool CanReply
    {
        get
        {
            // Reply needs a received message (inbox or from a notification) whose notification
            // setting id is 10. The null-conditional chain makes a missing message or setting give
            // false rather than throw.
            return (Box == MessageCenterBox.Inbox || Box == MessageCenterBox.FromNotification) && _message?.NotificationSetting?.Id == 10;
        }
    }

    /// <summary>
    /// Callers can turn this off to stop the toast and alert dialogs from the archive command; the
    /// server result is still returned.
    /// </summary>
    public bool SetMessageArchivedResultUserMessageEnabled { get; set; } = true;

    #endregion Properties

    #region Constructors

    public MessageCenterMessageViewModel()
    {
        // Leaves Box, MessageId and both message fields at their defaults; content must come in
        // later, for example through GetMessageById.
        InitViewModel();
    }

    public MessageCenterMessageViewModel(MessageModel message, MessageCenterBox box)
    {
        MessageId = message.Id;
        Box = box;

        InitViewModel();
    }

    public MessageCenterMessageViewModel(MessageSentModel messageSent)
    {
        MessageSent = messageSent;
        // A sent message always gets the Sent box. That box routes InitView, the header and the
        // buttons to _messageSent.
        Box = MessageCenterBox.Sent;

        InitViewModel();
    }

    private void InitViewModel()
    {
        ViewTitle = TXT.Get("message_center");
        AnalyticsTrackingSegment = TrackingAppSegment.BC;

        // Registers this instance under RuntimeID. The tiles built in InitView carry the same id
        // as UnderlyingViewModelProviderId, so they can look this view model up again.
        ViewModelProvider.Instance.Set(RuntimeID, this);
    }

    #endregion Constructors

    #region Commands

    /// <summary>
    /// Each read of this property builds a new command, so two reads give two independent
    /// instances; the buttons below call Execute on a fresh one each time.
    /// </summary>
    public ReactiveCommand<Unit, bool> SetMessageRead
    {
        get
        {
            return ReactiveCommand.CreateFromTask((_) => SetMessageReadImpl());
        }
    }

    public ReactiveCommand<Unit, bool> SetMessageUnread
    {
        get
        {
            return ReactiveCommand.CreateFromTask((_) => SetMessageUnreadImpl());
        }
    }

    public ReactiveCommand<Unit, DBReturnStatus> DeleteMessage
    {
        get
        {
            return ReactiveCommand.CreateFromTask((_) => DeleteMessageImpl());
        }
    }

    public ReactiveCommand<bool, DBReturnStatus> SetMessageArchived
    {
        get
        {
            return ReactiveCommand.CreateFromTask((bool x) => SetMessageArchivedImpl(x));
        }
    }

    /// <summary>
    /// The bool parameter is ignored. The plain and delayed variants differ only in the 500 ms wait
    /// passed to GetReceiversImpl.
    /// </summary>
    public ReactiveCommand<bool, List<MessageSentRecieverDTO>> GetReceivers
    {
        get
        {
            return ReactiveCommand.CreateFromTask((bool _) => GetReceiversImpl(false));
        }
    }

    public ReactiveCommand<bool, List<MessageSentRecieverDTO>> GetReceiversDelayed
    {
        get
        {
            return ReactiveCommand.CreateFromTask((bool _) => GetReceiversImpl(true));
        }
    }

    public ReactiveCommand<int, MessageModel> GetMessageById
    {
        get
        {
            return ReactiveCommand.CreateFromTask((int x) => GetMessageByIdImpl(x));
        }
    }

    /// <summary>
    /// Needs _message to be loaded. A null _message throws inside the try, and the catch turns that
    /// into false.
    /// </summary>
    private async Task<bool> SetMessageReadImpl()
    {
        try
        {
            IsBusy = true;
            var res = await ServiceAPI.MessageCenter.UpdateMessageListIsRead(new List<int> { _message.Id }, isRead: true);

            // The local flag follows the server result, so a failed update leaves the message
            // marked unread even if it was read before.
            _message.IsRead = res.IsSuccess;
            IsBusy = false;

            if (res.IsSuccess)
            {
                // messagecenter should refresh box
                RxMessageBus.SendMessage(MessageCenterBox.Inbox, "SetMessageCenterBoxDirty");
                RxMessageBus.SendMessage(MessageCenterBox.Archived, "SetMessageCenterBoxDirty");

                // Lowers the app badge by one. The "mark unread" button raises it by one again.
                ApplicationBadgeCountChange = -1; // -1 unread message left
            }

            return res.IsSuccess;
        }
        catch
        {
            IsBusy = false;
            return false;
        }
    }

    private async Task<bool> SetMessageUnreadImpl()
    {
        try
        {
            IsBusy = true;
            var res = await ServiceAPI.MessageCenter.UpdateMessageListIsRead(new List<int> { _message.Id }, isRead: false);
            // The inverse of SetMessageReadImpl: success leaves IsRead false, and failure sets it
            // to true.
            _message.IsRead = !res.IsSuccess;

            IsBusy = false;

            if (res.IsSuccess)
            {
                // messagecenter should refresh box
                RxMessageBus.SendMessage(MessageCenterBox.Inbox, "SetMessageCenterBoxDirty");
            }

            return res.IsSuccess;
        }
        catch
        {
            IsBusy = false;
            return false;
        }
    }

    private async Task<DBReturnStatus> SetMessageArchivedImpl(bool archived)
    {
        try
        {
            IsBusy = true;
            var res = await ServiceAPI.MessageCenter.UpdateMessageListArchived(new List<int> { _message.Id }, archived);
            // The local flag takes the requested state only on success. For example,
            // archived=false with success gives IsArchived false, while the same request with
            // failure gives true.
            _message.IsArchived = archived ? res.IsSuccess : !res.IsSuccess;
            IsBusy = false;

            if (res.IsSuccess)
            {
                // messagecenter should refresh box
                RxMessageBus.SendMessage(MessageCenterBox.Inbox, "SetMessageCenterBoxDirty");
                RxMessageBus.SendMessage(MessageCenterBox.Archived, "SetMessageCenterBoxDirty");

                if (SetMessageArchivedResultUserMessageEnabled)
                {
                    // The toast and the error dialog both show the server's own MessageText, and
                    // both are suppressed together by SetMessageArchivedResultUserMessageEnabled.
                    RxInteraction.Command.ShowToast(res.MessageText);
                }
            }
            else if (SetMessageArchivedResultUserMessageEnabled)
            {
                RxInteraction.Command.ShowAlertDialog(res.MessageText, TXT.Get("error"), TXT.Get("ok"));
            }

            return res;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            if (SetMessageArchivedResultUserMessageEnabled)
            {
                RxInteraction.Command.ShowAlertDialog(ex.Message, TXT.Get("error"), TXT.Get("ok"));
            }
            // Exceptions come back as a DBReturnStatus instead of being thrown, so subscribers
            // always get a value.
            return DBReturnStatus.FromException(ex);
        }
    }

    private async Task<DBReturnStatus> DeleteMessageImpl()
    {
        try
        {
            IsBusy = true;
            // Deletes on the server only; the local model is not changed. The view is expected to
            // react to DeleteSuccess.
            var res = await ServiceAPI.MessageCenter.UpdateMessageListDelete(new List<int> { _message.Id }, delete: true);
            IsBusy = false;

            if (res.IsSuccess)
            {
                // messagecenter should refresh box
                RxMessageBus.SendMessage(MessageCenterBox.Inbox, "SetMessageCenterBoxDirty");
                RxMessageBus.SendMessage(MessageCenterBox.Archived, "SetMessageCenterBoxDirty");
            }

            // Set after the dirty messages are sent, so the box lists are already flagged when
            // observers of DeleteSuccess react.
            DeleteSuccess = res.IsSuccess;

            return res;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            DeleteSuccess = false;
            return DBReturnStatus.FromException(ex);
        }
    }

    /// <summary>
    /// Needs _messageSent, so this only works for a view model built from a sent message.
    /// </summary>
    private async Task<List<MessageSentRecieverDTO>> GetReceiversImpl(bool delayed)
    {
        try
        {
            IsBusyGettingReceivers = true;

            if (delayed)
            {
                // The delayed variant waits half a second before asking the server.
                await Task.Delay(500);
            }

            var list = await ServiceAPI.MessageCenter.GetMessageSentRecieverList(_messageSent.Id);
            if (list != null)
            {
                List<MessageSentRecieverDTO> outList = [];

                // Flattens the list into one row per person and status. A person with two status
                // names gives two rows. Entries whose Status is null or empty are dropped.
                list.Where(x => x.Status.NotNullAndAny()).ForEach(x =>
                {
                    x.Status.ForEach(y =>
                    {
                        outList.Add(new MessageSentRecieverDTO
                        {
                            PersonName = x.PersonName,
                            StatusName = y
                        });
                    });
                });

                IsBusyGettingReceivers = false;

                // outList is never null at this point, so the fallback does not change the result.
                Receivers = outList ?? [];

                return outList;
            }

            IsBusyGettingReceivers = false;

            // Reached only when the service returned null, so Receivers becomes an empty list
            // here.
            Receivers = list ?? [];
            return Receivers;
        }
        catch
        {
            IsBusyGettingReceivers = false;
            IsBusy = false;
            // Clears both busy flags, because a failure may happen before either is reset. Callers
            // get null, not an empty list.
            return null;
        }
    }

    public async Task<MessageModel> GetMessageByIdImpl(int id)
    {
        try
        {
            IsBusy = true;
            var message = await ServiceAPI.MessageCenter.GetMessage(id);
            IsBusy = false;

            _message = message;

            // Opening an unread message marks it read as fire-and-forget. The result comes back on
            // the bus and through the badge, not through this method.
            if (!_message.IsRead)
            {
                SetMessageRead.Execute().Subscribe();
            }

            return message;
        }
        catch
        {
            // Both a failed fetch and a null message reach this catch, since `_message.IsRead`
            // throws on null.
            IsBusy = false;
            return null;
        }
    }

    #endregion Commands

    #region Overrides

    public override void OnAssociatedListItemSelected(ListItemModel listItem)
    {
        base.OnAssociatedListItemSelected(listItem);

        // Runs the row's own action. File rows built by GetFiles use this to open the attachment
        // URL.
        listItem.ClickAction?.Invoke();
    }

    public void InitView()
    {
        List<List<ListItemModel>> sectionedListItems = [];

        // Received boxes wrap _message, and the Sent box wraps _messageSent. Each branch ends with
        // the same two sections: the message tile, then attachments if there are any.
        if (Box != MessageCenterBox.Sent)
        {
            var models = new List<MessageModel> { _message };
            var messageSection = ListItemModelFactory.Wrap(models, TileIdentifier.MessageCenterMessage);
            messageSection.ForEach(x =>
            {
                // The tile configuration carries the message, the box and RuntimeID so the tile
                // can call back into this view model. The click effect is off because the message
                // tile itself is not an action.
                x.Extras = new MessageCenterMessageTileConfiguration(TileIdentifier.MessageCenterMessage)
                {
                    Message = _message,
                    Box = Box,
                    UnderlyingViewModelProviderId = RuntimeID,
                    ShowVisualClickEffect = false
                };
            });

            sectionedListItems.Add(messageSection);

            if (_message.MessageFiles.NotNullAndAny())
            {
                var fileSection = GetFiles(_message.MessageFiles);
                sectionedListItems.Add(fileSection);
            }
        }
        else
        {
            List<MessageSentModel> models = [_messageSent];

            // Copies whatever the receiver list holds right now into the sent model. If
            // GetReceivers has not finished, _receivers is still null and that null is what the
            // tile gets.
            _messageSent.Receivers = _receivers;

            var messageSection = ListItemModelFactory.Wrap(models, TileIdentifier.MessageCenterMessage);
            messageSection.ForEach(x =>
            {
                x.Extras = new MessageCenterMessageTileConfiguration(TileIdentifier.MessageCenterMessage)
                {
                    MessageSent = _messageSent,
                    Box = Box,
                    UnderlyingViewModelProviderId = RuntimeID,
                    ShowVisualClickEffect = false
                };
            });

            sectionedListItems.Add(messageSection);

            if (_messageSent.MessageFiles.NotNullAndAny())
            {
                var fileSection = GetFiles(_messageSent.MessageFiles);
                sectionedListItems.Add(fileSection);
            }
        }

        // The list is built locally and assigned once, so observers see one change and no partly
        // built sections.
        SectionedListItems = sectionedListItems;
    }

    /// <summary>
    /// Builds one tappable row per attachment. The icon and subtitle come from the URL's file type.
    /// </summary>
    private List<ListItemModel> GetFiles(List<MessageFile> messageFiles)
    {
        var fileList = new List<ListItemModel>();

        messageFiles.ForEach(file =>
        {
            string iconRef = "FileIcon";
            // A type that matches none of the checks below keeps the generic icon and an empty
            // subtitle.
            string iconText = "";

            if (file.Url.IsImagePath())
            {
                iconRef = "ImageAttachment_80";
                // The subtitle is the upper-cased extension without its dot, so "photo.jpeg" shows
                // "JPEG". PDF files always get the fixed text "PDF" instead.
                iconText = Path.GetExtension(file.Url).TrimStart('.').ToUpper();
            }
            else if (file.Url.IsPdfPath())
            {
                iconRef = "PdfDoc_80";
                iconText = "PDF";
            }
            else if (file.Url.IsExcelPath())
            {
                iconRef = "ExcelDoc_80";
                iconText = Path.GetExtension(file.Url).TrimStart('.').ToUpper();
            }
            else if (file.Url.IsWordPath())
            {
                iconRef = "WordDoc_80";
                iconText = Path.GetExtension(file.Url).TrimStart('.').ToUpper();
            }

            fileList.Add(new ListItemModel
            {
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = true,

                    LeftSideImage = new ImageReference(iconRef, ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.Gray.ColorInfo),
                    LeftSideImageSize = StyleManager.Dimension.Images.BasicListIcon,

                    TitleFontSize = StyleManager.AppFont.Body.Size,
                },
                Title = file.Name,

                Subtitle = iconText,
                ShowChevron = true,

                ClickAction = () => RequestOpenRemoteFile(file.Url),
            });
        });

        return fileList;
    }

    #endregion Overrides

    #region Header 

    protected override void InitPageHeaderItems()
    {
        // Built only once. Later calls keep the first header even if the message changes.
        if (PageHeaderItems != null) { return; }

        var items = new List<TileModel>();

        // Prefers the received message and falls back to the sent one. If both are null, this line
        // throws.
        var title = _message != null ? _message.InboxHeadlineDisplay : _messageSent.InboxHeadlineDisplay;
        var subtitle = _message != null ? _message.InboxReceivedDisplay : _messageSent.InboxReceivedDisplay;
        var headerContent = new DynamicHeaderConfiguration
        {
            Title = title,
            TextRows = new List<TextRow>
            {
                new TextRow(subtitle, (float)StyleManager.AppFont.Body.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo),
            }
        };

        items.Add(new TileModel { CellIdentifier = TileIdentifier.DynamicHeader.ToString(), Extras = headerContent });
        // The second header tile holds the sponsor banner for the message screen.
        items.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), Sponsor = new SponsorInfo(SponsorBannerType.MessageCenter_Message) });

        PageHeaderItems = items;
    }

    #endregion Header

    #region Dynamic buttons

    protected override List<DynamicButtonGroupModel> GetDynamicButtonGroups()
    {
        var buttons = new List<DynamicButtonModel>();

        if (_message != null)
        {
            // HO Message
            if (_message.ItemId > 0)
            {
                if (_message.IsHOCommunicationBoardMessage())
                {
                    // HOCommunicationBoardPost
                    buttons.Add(new DynamicButtonModel(
                        TXT.Get("show_bulletin"),
                        "Comment_80",
                        () => OpenCommunicationBoardPost()));
                }
                else if (_message.IsHOActivityMessage() || _message.NotificationSetting.IsUserMessage())
                {
                    // HOActivity
                    buttons.Add(new DynamicButtonModel(
                        TXT.Get("go_to_activity"),
                        "MO_Calendar_80",
                        () => CheckHOActivity(Message.ItemId.Value, Message.ItemId2.HasVisibleCharacters() ? Message.ItemId2.ToLong(true) : AuthorizationUtils.LocalPerson.ID)));
                }
                else if (_message.IsMatchTeamCardMessage())
                {
                    // Team card
                    buttons.Add(new DynamicButtonModel(
                        TXT.Get("go_to_teamcard"),
                        "TeamCard_80",
                        () => OpenTeamCard()));
                }
                else if (_message.IsExerciseTraining())
                {
                    // ExerciseTraining
                    buttons.Add(new DynamicButtonModel(
                        TXT.Get("go_to_exerciseTraining"),
                        "Practice_80",
                        () => RequestPage(new AppPageManager.PageRequest<int>("ExerciseTrainingItem", _message.ItemId.Value))));
                }
            }
        }

        if (Box == MessageCenterBox.Sent)
        {
            // Receivers
            buttons.Add(new DynamicButtonModel(
                        TXT.Get("receivers"),
                        "LineUp_80",
                        () =>
                        {
                            // The sent box shows receivers through a bus message, not a page
                            // request, so whatever subscribes to this key opens the list.
                            RxMessageBus.SendMessage((object)null, "MessageCenterMessageOpenReceiverList");
                        }));
        }

        if (CanReply)
        {
            // Reply
            buttons.Add(new DynamicButtonModel(
                    TXT.Get("reply"),
                    "Reply_80",
                    Reply));
        }

        // This and the two archive checks read _message without a null check. The Inbox and
        // Archived boxes are assumed to hold a received message.
        if (Box == MessageCenterBox.Inbox && _message.IsRead)
        {
            // Set unread
            buttons.Add(new DynamicButtonModel(
                        TXT.Get("message_center_mark_unread"),
                        "ic_unread_36pt",
                        () =>
                        {
                            SetMessageUnread.Execute().Subscribe();
                            // Raises the badge right away, before the unread call's result is
                            // known.
                            ApplicationBadgeCountChange = 1; // adds one
                        }));
        }

        if (Box == MessageCenterBox.Inbox && !_message.IsArchived)
        {
            // Set archived
            buttons.Add(new DynamicButtonModel(
                        TXT.Get("message_center_save_to_archive"),
                        TXT.Get("message_center_save_to_archive_reason"),
                        "ic_archive_36pt",
                        () =>
                        {
                            SetMessageArchived.Execute(true).Subscribe();
                        }));
        }

        // Only shown when both the box and the flag agree, so a message whose local flag was reset
        // by a failed archive call gets no button.
        if (Box == MessageCenterBox.Archived && _message.IsArchived)
        {
            // Remove from archive
            buttons.Add(new DynamicButtonModel(
                        TXT.Get("message_center_remove_from_archive"),
                        "ic_unarchive_36pt",
                        () =>
                        {
                            SetMessageArchived.Execute(false).Subscribe();
                        }));
        }

        if (
            Box != MessageCenterBox.FromNotification && // Cannot delete notifications via delete api
            Box != MessageCenterBox.Sent) // Cannot delete sent message
        {
            // Delete
            buttons.Add(new DynamicButtonModel(
                TXT.Get("delete", "message"),
                "RecycleBin_80",
                BeginDeleteMessage));
        }

        // Messagesettings
        buttons.Add(new DynamicButtonModel(
                    TXT.Get("messagesettings"),
                    "Settings_80",
                    () =>
                    {
                        RxMessageBus.SendMessage((object)null, "GoToMessageCenterSettingsFromMessage");
                    }));

        // Help
        buttons.Add(new DynamicButtonModel(
                    TXT.Get("help"),
                    "Info_80",
                        () =>
                        {
                            RequestHelpContent("AppMessageCenterMessageGuide");
                        }));

        var groups = new List<DynamicButtonGroupModel>
        {
            new DynamicButtonGroupModel
            {
                Buttons = buttons,
            },
        };

        return groups;
    }

    /// <summary>
    /// async void because it is a button callback. Exceptions here are not returned to a caller.
    /// </summary>
    private async void BeginDeleteMessage()
    {
        var res =
            await AwaitConfirmationDialog(
                TXT.Get("delete_message"),
                Command.YesOption(),
                Command.NoOption());

        if (res.IsPositive())
        {
            // Deletes only after a positive answer. Declining does nothing, and DeleteSuccess
            // stays as it was.
            await DeleteMessage.Execute();
        }
    }

    private void Reply()
    {
        // The reply composer is seeded from Message, so it needs a received message.
        var config = new MessageCenterComposerConfigurationReply(Message);
        var interaction = new MessageCenterComposerViewInteraction
        {
            ComposerConfiguration = config,
        };

        StartViewInteraction(interaction);
    }

    private void OpenTeamCard()
    {
        var pageRequest = new MatchSelectPageRequest(MatchSelectViewModel.SearchContext.MatchTeamCard, Message.ItemId.Value);

        RequestPage(pageRequest);
    }

    private async void OpenCommunicationBoardPost()
    {
        // Resolves the team that owns the board post. A null result, from a missing post or no
        // matching team, shows an alert instead of navigating.
        var team = await GetTeamFromTeamBoardMessage(Message.ItemId.Value);
        if (team != null)
        {
            var pageRequest = new HOTeamPageRequest(team, "TeamBoard");
            RequestPage(pageRequest);
        }
        else
        {
            ShowAlertDialog(TXT.Get("hmm_bulletin_not_available"));
        }
    }

    private async Task<HOTeamDTO> GetTeamFromTeamBoardMessage(int teamBoardMessageId)
    {
        HOTeamDTO hoTeam = null;

        // IsBusy is cleared on both return paths, but this method has no try/catch, so a thrown
        // service call leaves it set.
        IsBusy = true;

        var message = await ServiceAPI.HO.GetTeamBoardMessage(teamBoardMessageId);
        if (message == null)
        {
            IsBusy = false;
            return null;
        }

        var teams = await ServiceAPI.HO.GetHOTeams(AuthorizationUtils.LocalPerson.ID);
        if (teams.NotNullAndAny())
        {
            // A team matches only when both the club GUID and the team id equal the post's values.
            // The first match wins.
            var filtered = teams.Where(x => x.ClubGUID == message.ClubGUID && x.Id == message.TeamId);
            if (filtered.NotNullAndAny())
            {
                hoTeam = filtered.First();
            }
        }

        IsBusy = false;

        return hoTeam;
    }

    private void CheckHOActivity(int activity, long targetPerson)
    {
        IsBusy = true;

        // Runs the access check on a background task without awaiting it. IsBusy is set here and
        // cleared further down the chain.
        _ = Task.Run(() => CheckAccessToActivity(activity, targetPerson));
    }

    private async Task CheckAccessToActivity(int activity, long targetPerson)
    {
        var accessResult = await AccessUtils.HO.GetHOActivityAccess(activity);
        // Passing the activity check leads to a second, team-level check in OpenHOActivity.
        // Failing it offers the activity overview through a dialog.
        if (accessResult.Access)
        {
            OpenHOActivity(activity, targetPerson);
        }
        else
        {
            IsBusy = false;

            ShowConfirmationDialog(
                accessResult.Error,
                TXT.Get("info"),
                new Command { CommandName = TXT.Get("show_activities"), CommandAction = new SSAction(_ => LoadHOMain()) },
                new Command { CommandName = TXT.Get("cancel"), CommandAction = new SSAction(_ => { }) });
        }
    }

    private async void OpenHOActivity(int activity, long targetPerson)
    {
        var accessResult = await AccessUtils.HO.GetTeamActivityAccess(activity, targetPerson);
        // Busy is cleared as soon as the team check returns, before the visit is recorded.
        IsBusy = false;

        if (accessResult.Access)
        {
            // Records a team visit, flagged as coach or not, before the activity page opens.
            await ServiceAPI.HOTeamActivity.InsertTeamVisit(accessResult.TeamDto.Id, accessResult.TeamDto.ClubGUID, accessResult.Role == TeamRole.Coach, targetPerson);

            // The page request takes the coach role as an int: 1 for coach, 0 for any other role.
            var isCoach = accessResult.Role == TeamRole.Coach ? 1 : 0;
            var pageRequest = new HOActivityPageRequest(activity, accessResult.TeamDto, isCoach);
            RequestPage(pageRequest);
        }
        else
        {
            LoadHOMain();
        }
    }

    private void LoadHOMain()
    {
        LoadHOTeams();
    }

    private void LoadHOTeams()
    {
        // Drops the shared HOViewModel and takes a new instance, so the team list is fetched
        // fresh.
        HOViewModel.DeleteInstance();
        var hoViewModel = HOViewModel.Instance;

        hoViewModel.GetTeams(
            () =>
            {
                IsBusy = false;

                // With no teams, the access help page opens. With exactly one team, it is selected
                // on the shared instance and its page opens. With more than one, the team list
                // opens.
                if (hoViewModel.Teams.NullOrEmpty())
                {
                    RequestHelpContent(AccessUtils.HO.GetAccessInfoHelpPageID());
                }
                else if (hoViewModel.Teams.Count == 1)
                {
                    hoViewModel.Team = hoViewModel.Teams.First();
                    hoViewModel.TeamId = hoViewModel.Teams.First().Id;
                    hoViewModel.TeamRole = (TeamRole)hoViewModel.Teams.First().Role;

                    LaunchHOActivitiesViewController();
                }
                else
                {
                    LaunchHOTeamList();
                }
            },
            (ex, description) =>
            {
                IsBusy = false;

                // Any load failure shows a fixed alert and clears busy.
                ShowAlertDialog("Data kunne ikke hentes", "Info", "Luk");
            },
            true);
    }

    private void LaunchHOTeamList()
    {
        var pageRequest = new HOTeamsPageRequest();
        RequestPage(pageRequest);
    }

    private void LaunchHOActivitiesViewController()
    {
        // Reads the team chosen in LoadHOTeams back from the shared HOViewModel.Instance, so that
        // selection must happen first.
        var pageRequest = new HOTeamPageRequest(HOViewModel.Instance.Team, "");
        RequestPage(pageRequest);
    }

    /// <summary>
    /// Wraps the event-based HOTeamActivityDTO call in two callbacks: OnComplete hands
    /// DBReturnOutput to completeAction, and OnFailure hands the exception and description to
    /// failureAction.
    /// </summary>
    private void GetIsActivityCoach(Action<AlreTor.BLL.DAL.Remote.Service.DTO.DBReturnDTO> completeAction, Action<Exception, string> failureAction)
    {
        var dto = new HOTeamActivityDTO();

        dto.OnComplete += (sender, e) => completeAction(dto.DBReturnOutput);
        dto.OnFailure += (sender, e) => failureAction(e.Exception, e.ErrorDescription);

        // The handlers are attached before the call starts, so a completion or failure event
        // during the call is still handled. This line needs _message with a non-null ItemId.
        dto.GetIsActivityCoach(_message.ItemId.Value, AuthorizationUtils.LocalPerson.ID);
    }

    #endregion
}
