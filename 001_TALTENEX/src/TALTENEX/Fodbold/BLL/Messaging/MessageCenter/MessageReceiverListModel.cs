/*
 * Wraps a message receiver for a list, with flags for a relation to another person, the last
 * related entry and a forced divider.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using Newtonsoft.Json;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;

namespace TALTENEX.Fodbold.BLL.Messaging.MessageCenter
{
    public class MessageReceiverListModel
    {
        public MessageReceiverDTO Receiver { get; set; }
        public bool HasRelations { get; set; }
        /// <summary>
        /// Only the two-argument constructor sets this, so it stays false for the other
        /// constructors.
        /// </summary>
        public bool IsRelated { get; private set; }
        public long RelatedToPerson { get; set; }
        public bool IsLastRelated { get; set; }
        public bool ForceShowDivider { get; set; }

        public MessageReceiverListModel()
        {
        }

        public MessageReceiverListModel(MessageReceiverDTO receiver)
        {
            this.Receiver = receiver;
        }

        public MessageReceiverListModel(MessageReceiverDTO receiver, long relatedToPerson)
        {
            this.Receiver = receiver;
            this.RelatedToPerson = relatedToPerson;
            // Any positive id marks the entry related. For example, 42 gives true, while 0 or a
            // negative id leaves it false, though RelatedToPerson still stores that value.
            this.IsRelated = relatedToPerson > 0;
        }
    }
}
