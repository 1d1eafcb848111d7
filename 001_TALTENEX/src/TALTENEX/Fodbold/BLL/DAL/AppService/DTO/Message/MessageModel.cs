using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// A received message of the message center. ItemId (and ItemId2, e.g. a person id as text)
    /// point at what the message is about, such as an activity or a team card.
    /// </summary>
    public class MessageModel
    {
        public int Id { get; set; }
        public string Subject { get; set; }
        public string MessageText { get; set; }
        public DateTime Created { get; set; }
        public bool IsRead { get; set; }
        public bool IsArchived { get; set; }
        public bool HasFiles { get; set; }
        public List<MessageFile> MessageFiles { get; set; }
        public string IconImageUrl { get; set; }
        public PersonDTO SentFrom { get; set; }
        public string SentFromSystemName { get; set; }
        public NotificationSetting NotificationSetting { get; set; }
        public int? ItemId { get; set; }
        public string ItemId2 { get; set; }

        /// <summary>
        /// A user message (notification setting 10) from a known person shows that person's name;
        /// every other message shows the system sender name.
        /// </summary>
        public string SenderDisplay =>
            NotificationSetting?.Id == 10 && SentFrom != null && SentFrom.ID > 0
                ? SentFrom.FullName
                : SentFromSystemName;

        public string SenderInitialsDisplay => InboxText.Initials(SenderDisplay);

        /// <summary>
        /// "Category - Name" of the notification setting, or the part that is there; null without
        /// either.
        /// </summary>
        public string CategoryNameDisplay
        {
            get
            {
                string r = null;
                if (!string.IsNullOrWhiteSpace(NotificationSetting?.CategoryName))
                    r = NotificationSetting.CategoryName;
                if (!string.IsNullOrWhiteSpace(NotificationSetting?.Name))
                    r = r != null ? r + " - " + NotificationSetting.Name : NotificationSetting.Name;
                return r;
            }
        }

        public string InboxHeadlineDisplay => Subject;
        public string InboxSummaryDisplay => InboxText.Summary(MessageText);
        public string InboxReceivedDisplay => InboxText.Received(Created);
    }
}
