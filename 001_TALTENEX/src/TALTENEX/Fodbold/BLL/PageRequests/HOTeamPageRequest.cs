/*
 * Requests HOTeamPage for an HOTeam and stores the deep-link id as ChildPageIdentifier. The id is
 * empty when omitted.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class HOTeamPageRequest : PageRequest
    {
        public HOTeamDTO HOTeam { get; private set; }

        public HOTeamPageRequest(HOTeamDTO hOTeam, string deepLinkId = "") : base("HOTeamPage")
        {
            this.HOTeam = hOTeam;
            this.ChildPageIdentifier = deepLinkId;
        }
    }
}
