using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    /// <summary>
    /// A message the user has sent; Receivers is filled in later from its own call.
    /// </summary>
    public class MessageSentModel
    {
        public int Id { get; set; }
        public string Subject { get; set; }
        public string MessageText { get; set; }
        public DateTime Created { get; set; }
        public bool HasFiles { get; set; }
        public List<MessageFile> MessageFiles { get; set; }
        public List<MessageSentRecieverDTO> Receivers { get; set; }

        public string InboxHeadlineDisplay => Subject;
        public string InboxSummaryDisplay => InboxText.Summary(MessageText);
        public string InboxReceivedDisplay => InboxText.Received(Created);
    }
}
