/*
 * Requests one message center message, identified solely by its integer message id.
 */
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class MessageCenterMessagePageRequest : PageRequest
    {
        public int MessageId { get; set; }

        public MessageCenterMessagePageRequest(int messageId) : base("MessageCenterMessage")
        {
            MessageId = messageId;
        }
    }
}
