/*
 * Backs a message composer screen. It loads candidate receivers and, for HO configurations,
 * message templates through ServiceAPI, tracks which receivers the user has picked, and sends the
 * subject and HTML body as a new message, an HO message or a reply, depending on Configuration.
 * Four ReactiveCommands wrap the async Impl methods, which set busy flags, store results in
 * reactive properties and turn exceptions into empty, null or failure results. SelectedRecipients
 * is the shared selection: the add and remove methods change it and then refresh the counter text.
 * Selections can also pass between instances over MessageBus, with one listening and another
 * dispatching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Messaging.MessageCenter;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    /// <summary>
    /// Derived view models supply the configuration and may override receiver loading and sending.
    /// The other operations are fixed here.
    /// </summary>
    public abstract class MessageCenterSearchRecipientsViewModelBase
        : ViewModelBase
    {
        /// <summary>
        /// Holds the body that SendMessageImpl sends. Its property raises no change notification,
        /// unlike the [Reactive] properties.
        /// </summary>
        string composeMessageHtmlText;

        public MessageCenterComposerConfiguration Configuration
        {
            get;
            protected set;
        }

        /// <summary>
        /// Not reactive, and used without null checks by the selection and send methods, so it must
        /// be a list from construction on. ListenForDispatchedMessageReceivers can replace it with
        /// another list.
        /// </summary>
        public List<MessageReceiverDTO> SelectedRecipients
        {
            get;
            set;
        }

        [Reactive]
        public string Name
        {
            get;
            set;
        }

        [Reactive]
        public List<MessageReceiverDTO> MessageReceivers
        {
            get;
            set;
        }

        [Reactive]
        public List<TeamActivityTemplateTextDTO> MessageTemplates
        {
            get;
            set;
        }

        [Reactive]
        public TeamActivityTemplateTextDTO MessageTemplate
        {
            get;
            set;
        }

        [Reactive]
        public string MessageTemplateRawText
        {
            get;
            set;
        }

        [Reactive]
        public bool IsBusyGettingMessageReceiverList
        {
            get;
            set;
        }

        [Reactive]
        public bool IsBusySendingMessage
        {
            get;
            set;
        }

        [Reactive]
        public string ComposeSubject
        {
            get;
            set;
        }

        [Reactive]
        public string ComposeMessageText
        {
            get;
            set;
        }

        [Reactive]
        public string ComposeMessageReplyText
        {
            get;
            set;
        }

        /// <summary>
        /// Pulsed true then false after a successful send, so observers see a transition on each
        /// send rather than a value that stays set.
        /// </summary>
        [Reactive]
        public bool? ComposerRequestDismissal
        {
            get;
            set;
        }

        [Reactive]
        public bool AllRecipientsSelected
        {
            get;
            set;
        }

        [Reactive]
        public int NumRecipientsSelected
        {
            get;
            set;
        }

        [Reactive]
        public string NumRecipientsSelectedDisplayText
        {
            get;
            set;
        }

        /// <summary>
        /// Pulsed true then false each time a dispatched selection arrives, so every dispatch shows
        /// up as a change.
        /// </summary>
        [Reactive]
        public bool? UpdatedDispatchedMessageReceivers
        {
            get;
            set;
        }

        /// <summary>
        /// Decides the HO template path, the HO send call and the Player field that SendMessageImpl
        /// fills in for contact persons.
        /// </summary>
        public bool IsHOConfiguration 
            => Configuration is MessageCenterComposerConfigurationHO;

        public string ComposeMessageHtmlText
        {
            get => composeMessageHtmlText;
            set
            {
                composeMessageHtmlText = value;
            }
        }

        public ReactiveCommand<Unit, List<MessageReceiverDTO>> GetMessageReceiverList
        {
            get;
            private set;
        }

        public ReactiveCommand<Unit, List<TeamActivityTemplateTextDTO>> GetHOMessageTemplateList
        {
            get;
            private set;
        }

        public ReactiveCommand<int, TeamActivityTemplateTextDTO> GetHOMessageTemplate
        {
            get;
            private set;
        }

        public ReactiveCommand<Unit, DBReturnDTO> SendMessage
        {
            get;
            private set;
        }

        /// <summary>
        /// Stores the inputs before creating the commands, because every Impl reads Configuration
        /// or SelectedRecipients when it runs.
        /// </summary>
        protected MessageCenterSearchRecipientsViewModelBase(
            MessageCenterComposerConfiguration configuration,
            List<MessageReceiverDTO> selectedRecipients)
        {
            Configuration = configuration;
            SelectedRecipients = selectedRecipients;

            GetMessageReceiverList = ReactiveCommand.CreateFromTask(
                (_) => GetMessageReceiverListImpl()
            );

            GetHOMessageTemplateList = ReactiveCommand.CreateFromTask(
                (_) => GetHOMessageTemplateListImpl()
            );

            GetHOMessageTemplate = ReactiveCommand.CreateFromTask(
                (int x) => GetHOMessageTemplateImpl(x)
            );

            SendMessage = ReactiveCommand.CreateFromTask(
                (_) => SendMessageImpl()
            );
        }

        /// <summary>
        /// Searches receivers by the current Name. The busy flag and the bus message are cleared on
        /// both the success and the exception path, so a failed call never leaves the UI stuck in a
        /// busy state.
        /// </summary>
        protected virtual async Task<List<MessageReceiverDTO>> GetMessageReceiverListImpl()
        {
            try
            {
                IsBusyGettingMessageReceiverList = true;
                RxMessageBus.SendMessage(true, "MessageCenterSearchRecipients_IsBusyGettingMessageReceiverList");

                var receiverList = await ServiceAPI.MessageCenter.GetMessageReceiverList(Name);
                IsBusyGettingMessageReceiverList = false;
                RxMessageBus.SendMessage(false, "MessageCenterSearchRecipients_IsBusyGettingMessageReceiverList");

                // A null or empty result leaves the previous MessageReceivers in place instead of
                // clearing it. The dev-only alert appears only when Global.IsDevDebug is set.
                if (receiverList.NotNullAndAny())
                {
                    MessageReceivers = receiverList;
                }
                else if (Global.IsDevDebug)
                {
                    RxInteraction.Command.ShowAlertDialog("Ingen modtagere fundet", TXT.Get("info"));
                }

                // Recomputes the select-all flag and the counter against whatever list is now
                // current, kept or replaced.
                UpdateAllRecipientsSelected();
                UpdateNumRecipientsCounter();

                // Returns an empty list instead of null when no receivers have ever been loaded.
                return MessageReceivers
                    ?? new List<MessageReceiverDTO>();
            }
            catch
            {
                // Mirrors the success path's busy reset and returns an empty list, so subscribers
                // never receive an exception.
                IsBusyGettingMessageReceiverList = false;
                RxMessageBus.SendMessage(false, "MessageCenterSearchRecipients_IsBusyGettingMessageReceiverList");
                return new List<MessageReceiverDTO>();
            }
        }

        /// <summary>
        /// Loads the templates for the HO configuration's team and club. It returns null for non-HO
        /// configurations or on exception.
        /// </summary>
        async Task<List<TeamActivityTemplateTextDTO>> GetHOMessageTemplateListImpl()
        {
            try
            {
                if (Configuration is not MessageCenterComposerConfigurationHO configurationHO)
                {
                    return null;
                }

                var templates = await ServiceAPI.HO.GetHOMessageTemplateList(
                    configurationHO.TeamID,
                    configurationHO.ClubGuid
                );

                if (templates.NotNullAndAny())
                {
                    MessageTemplates = templates;
                }
                else if (Global.IsDevDebug)
                {
                    RxInteraction.Command.ShowAlertDialog("GetHOMessageTemplateList", TXT.Get("error"));
                }

                // When the service returned nothing, this is the previously loaded list, which may
                // be null.
                return MessageTemplates;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The index points into MessageTemplates itself, not into the picker list from
        /// GetMessageTemplatePickerValues, which has a placeholder at position 0. A picker index of
        /// 3, for example, matches MessageTemplates[2].
        /// </summary>
        async Task<TeamActivityTemplateTextDTO> GetHOMessageTemplateImpl(int index)
        {
            try
            {
                if (Configuration is not MessageCenterComposerConfigurationHO configurationHO)
                {
                    return null;
                }

                // An index out of range, or a null MessageTemplates, throws here and falls into
                // the catch, which returns null.
                var tpl = MessageTemplates[index];

                IsBusy = true;

                var ret = await ServiceAPI.HO.GetHOMessageTemplate(
                    tpl.Id,
                    tpl.IsStandard,
                    configurationHO.TeamID,
                    configurationHO.ClubGuid,
                    configurationHO.ActivityID
                );

                IsBusy = false;

                if (ret != null)
                {
                    // A fetched template fills both the raw text and the subject. This overwrites
                    // any subject the user has already typed.
                    MessageTemplate = ret;
                    MessageTemplateRawText = MessageTemplate.Text;
                    ComposeSubject = MessageTemplate.Subject;
                }
                else
                {
                    // A null response also clears the previously chosen template, so
                    // GetMessageTemplatePickerValues then preselects the placeholder.
                    MessageTemplate = null;

                    if (Global.IsDevDebug)
                    {
                        RxInteraction.Command.ShowAlertDialog("GetHOMessageTemplate", TXT.Get("error"));
                    }
                }

                return MessageTemplate;
            }
            catch
            {
                // Resets IsBusy, because an exception after it was set would otherwise leave it
                // true.
                IsBusy = false;
                return null;
            }
        }

        /// <summary>
        /// Builds one send model per distinct person from SelectedRecipients, then picks the reply,
        /// HO or plain insert call. It reports the outcome in a dialog and returns the service
        /// result, or a failure result built from any exception.
        /// </summary>
        protected virtual async Task<DBReturnDTO> SendMessageImpl()
        {
            try
            {
                IsBusySendingMessage = true;

                var recipients = new List<MessageReceiverSendModel>();

                SelectedRecipients.ForEach(x =>
                {
                    // Removes duplicates by person ID. Two selected entries for person 42, say,
                    // for example as two roles, produce a single send model.
                    if (recipients.Find(y => y.Person == x.Person.ID) is null)
                    {
                        var receiverSendModel = new MessageReceiverSendModel
                        {
                            Person = x.Person.ID,
                        };

                        // For HO contact persons, the first related person ID is sent as Player.
                        // Later related IDs are not sent.
                        if (IsHOConfiguration
                            && x.Role == HOTeamDTO.TeamRole.ContactPerson
                            && x.RelationPersonId.NotNullAndAny())
                        {
                            receiverSendModel.Player = x.RelationPersonId.First();
                        }

                        recipients.Add(receiverSendModel);
                    }
                });

                UserAccount.ReadUserAndPerson(out var userId, out var personId);

                // Adds a fixed 750 ms pause before the service call, while IsBusySendingMessage is
                // already true.
                await Task.Delay(750);

                DBReturnDTO result;

                // Reply mode casts Configuration to the reply type and sends only to the first
                // recipient. An empty recipient list throws here, and the catch returns a failure
                // result.
                if (Configuration.ComposerMode == MessageCenterComposerMode.Reply)
                {
                    var activityID = 0;
                    var configurationReply = (MessageCenterComposerConfigurationReply)Configuration;

                    // The original message's ItemId is used as the HO activity only when it is
                    // positive and the message is an HO activity message. Otherwise 0 is sent.
                    if (configurationReply.OriginalMessage.ItemId is > 0 and var itemId
                        && configurationReply.OriginalMessage.IsHOActivityMessage())
                    {
                        activityID = itemId;
                    }

                    result = await ServiceAPI.MessageCenter.InsertMessageReply(
                        receiver: recipients.First(),
                        subject: ComposeSubject,
                        messageText: ComposeMessageHtmlText,
                        originMessageId: configurationReply.OriginalMessage.Id,
                        createdByUserID: userId,
                        createdByPersonID: personId,
                        hoActivity: activityID
                    );
                }
                else
                {
                    if (IsHOConfiguration)
                    {
                        // The cast cannot yield null here, because IsHOConfiguration has just
                        // confirmed the configuration type.
                        result = await ServiceAPI.MessageCenter.InsertMessageHO(
                            receivers: recipients,
                            subject: ComposeSubject,
                            messageText: ComposeMessageHtmlText,
                            createdByUserID: userId,
                            createdByPersonID: personId,
                            hoActivity: (Configuration as MessageCenterComposerConfigurationHO).ActivityID
                        );
                    }
                    else
                    {
                        result = await ServiceAPI.MessageCenter.InsertMessage(
                            receivers: recipients,
                            subject: ComposeSubject,
                            messageText: ComposeMessageHtmlText,
                            createdByUserID: userId,
                            createdByPersonID: personId
                        );
                    }
                }

                IsBusySendingMessage = false;

                // A failure only shows the message and keeps the composer open. A success first
                // waits for the user to close the info dialog.
                if (!result.IsSuccess)
                {
                    RxInteraction.Command.ShowAlertDialog(result.Message, TXT.Get("error"), TXT.Get("ok"));
                }
                else
                {
                    await RxInteraction.Command.AwaitAlertDialog(result.Message, TXT.Get("info"), TXT.Get("ok"));

                    // Dismissal is requested only after the dialog is closed, then reset, so the
                    // next successful send pulses it again.
                    ComposerRequestDismissal = true;
                    ComposerRequestDismissal = false;
                }

                return result;
            }
            catch (Exception ex)
            {
                // Clears the busy flag, which the success path clears before the dialog and which
                // would otherwise stay set after an exception.
                IsBusySendingMessage = false;
                return DBReturnDTO.FromException(ex);
            }
        }

        /// <summary>
        /// Copies MessageTemplates and puts a placeholder with Id -1 in front. The source list is
        /// left unchanged.
        /// </summary>
        public List<TeamActivityTemplateTextDTO> GetMessageTemplatePickerValues(out int selectedIndex)
        {
            var pickerValues = new List<TeamActivityTemplateTextDTO>(MessageTemplates);

            pickerValues.Insert(0, new TeamActivityTemplateTextDTO
            {
                Id = -1,
                Name = TXT.Get("not_chosen"),
            });

            if (MessageTemplate == null)
            {
                selectedIndex = 0;
            }
            else
            {
                // Matches by Id. If the current template is no longer in the list, FindIndex
                // yields -1, not 0.
                selectedIndex = pickerValues.FindIndex(x => x.Id == MessageTemplate.Id);
            }

            return pickerValues;
        }

        /// <summary>
        /// Adds without a duplicate check and leaves AllRecipientsSelected unchanged. Only the
        /// counter is refreshed.
        /// </summary>
        public void AddSelectedRecipient(MessageReceiverDTO receiver)
        {
            SelectedRecipients.Add(receiver);
            UpdateNumRecipientsCounter();
        }

        public void RemoveSelectedRecipient(string rid)
        {
            // Matches by ReceiverID. SingleOrDefault throws if two selected entries share the same
            // rid.
            var recipient = SelectedRecipients.SingleOrDefault(x => x.ReceiverID == rid);

            if (recipient != null)
            {
                SelectedRecipients.Remove(recipient);
                // Removing any one recipient means the full set is no longer selected.
                AllRecipientsSelected = false;
            }

            UpdateNumRecipientsCounter();
        }

        /// <summary>
        /// Marks every loaded receiver selected and adds only those whose ReceiverID is not already
        /// in SelectedRecipients. Calling it twice adds nothing new.
        /// </summary>
        public void AddAllRecipients()
        {
            MessageReceivers?.ForEach(x =>
            {
                x.IsSelected = true;

                if (!SelectedRecipients.Exists(y => y.ReceiverID == x.ReceiverID))
                {
                    SelectedRecipients.Add(x);
                }
            });

            UpdateAllRecipientsSelected();
            UpdateNumRecipientsCounter();
        }

        /// <summary>
        /// Clears both the per-receiver IsSelected flags and the selection list, keeping the two
        /// consistent.
        /// </summary>
        public void RemoveAllRecipients()
        {
            MessageReceivers?.ForEach(x =>
            {
                x.IsSelected = false;
            });

            SelectedRecipients.Clear();

            AllRecipientsSelected = false;
            UpdateNumRecipientsCounter();
        }

        /// <summary>
        /// The display text has three forms: one for 0, one for exactly 1, and one for any other
        /// count with the number inserted, such as 5.
        /// </summary>
        protected void UpdateNumRecipientsCounter()
        {
            NumRecipientsSelected = SelectedRecipients.Count;

            if (NumRecipientsSelected == 0)
            {
                NumRecipientsSelectedDisplayText = "Ingen modtagere er valgte";
            }
            else if (NumRecipientsSelected == 1)
            {
                NumRecipientsSelectedDisplayText = "1 modtager er valgt";
            }
            else
            {
                NumRecipientsSelectedDisplayText = $"{NumRecipientsSelected} modtagere er valgte";
            }
        }

        /// <summary>
        /// Sets AllRecipientsSelected from whether any loaded receiver is still unselected. A null
        /// MessageReceivers leaves the flag unchanged.
        /// </summary>
        protected void UpdateAllRecipientsSelected()
        {
            if (MessageReceivers == null)
            {
                return;
            }

            var notSelected = MessageReceivers.Where(x => !x.IsSelected);

            AllRecipientsSelected = notSelected.NullOrEmpty();
        }

        /// <summary>
        /// The subscription is kept in valueObservables. Each call adds another subscription to the
        /// same message contract.
        /// </summary>
        public void ListenForDispatchedMessageReceivers()
        {
            valueObservables.Add(
                MessageBus.Current
                    .Listen<List<MessageReceiverDTO>>("MessageReceiversDispatched")
                    .Subscribe(x =>
                    {
                        SelectedRecipients = x;
                        UpdatedDispatchedMessageReceivers = true;
                        UpdatedDispatchedMessageReceivers = false;
                    })
            );
        }

        /// <summary>
        /// Refreshes each recipient's ReceiverID before sending, so listeners that match on
        /// ReceiverID see current values.
        /// </summary>
        public void DispatchMessageReceivers()
        {
            SelectedRecipients.ForEach(x =>
            {
                x.UpdateReceiverID();
            });

            // Sends the SelectedRecipients list itself under the contract that
            // ListenForDispatchedMessageReceivers listens on.
            MessageBus.Current.SendMessage(SelectedRecipients, "MessageReceiversDispatched");
        }

        public string GetNotificationSettingTypesText(long personId)
        {
            // Looks up the loaded receiver whose person has this ID. Entries without a Person are
            // skipped rather than dereferenced.
            var receiver = MessageReceivers.FirstOrDefault(x =>
                (x.Person != null) && (x.Person.ID == personId));

            if (receiver == null)
            {
                return "";
            }

            // Joins the types with ", ". Types A, B and C, for example, give "A, B, C". A receiver
            // with no types gives an empty string, the same as an unknown person.
            if (receiver.NotificationSettingTypes.NotNullAndAny())
            {
                var notificationSettingTypesStr = "";

                receiver.NotificationSettingTypes.ForEach(x =>
                {
                    notificationSettingTypesStr += x;

                    if (x != receiver.NotificationSettingTypes.Last())
                    {
                        notificationSettingTypesStr += ", ";
                    }
                });

                return notificationSettingTypesStr;
            }

            return "";
        }

        /// <summary>
        /// Builds a full HTML page whose editable div with id editor holds bodyContent. The
        /// stylesheets and script are given as relative file names, resolved against the page's
        /// base location.
        /// </summary>
        public string GetAlreTorRteEditorHtml(string bodyContent = "")
        {
            var returnStr = ""
                + "<!DOCTYPE html>"
                + "<html>"
                + "<head>"
                + "<meta name=\"viewport\" content=\"user-scalable=no\">"
                + "<meta http-equiv=\"Content-Type\" content=\"text/html; charset=UTF-8\">"
                + "<link rel=\"stylesheet\" type=\"text/css\" href=\"normalize.css\">"
                + "<link rel=\"stylesheet\" type=\"text/css\" href=\"style.css\">"
                + "</head>"
                + "<body>"
                + "<div id=\"editor\" contenteditable=\"true\">";

            var closeStr = "</div>";
            // The script tag follows the editor div, so the div is already parsed when the script
            // runs.
            closeStr += "<script type=\"text/javascript\" src=\"rich_editor.js\"></script>";
            closeStr += "</body></html>";

            // bodyContent is inserted as-is, without escaping, so it is read as HTML markup.
            returnStr += bodyContent + closeStr;

            return returnStr;
        }
    }
}
