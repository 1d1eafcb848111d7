/*
 * Parameterless request for HOTeamsPage that carries no data.
 */
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class HOTeamsPageRequest : PageRequest
    {
        public HOTeamsPageRequest() : base("HOTeamsPage")
        {
        }
    }
}
