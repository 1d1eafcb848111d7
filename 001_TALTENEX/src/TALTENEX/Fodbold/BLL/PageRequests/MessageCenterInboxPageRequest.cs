/*
 * Requests the message center inbox page and carries no data beyond the base name.
 */
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class MessageCenterInboxPageRequest : PageRequest
    {
        public MessageCenterInboxPageRequest() : base("MessageCenterInbox")
        {
        }
    }
}
