/*
 * Bundles an activity id, its HOTeam and a starting tab index for HOActivityPage. All three are
 * fixed at construction, and the tab index is 0 when the caller omits it.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class HOActivityPageRequest : PageRequest
    {
        public int ActivityId { get; private set; }
        public HOTeamDTO HOTeam { get; private set; }
        public int InitialTabIndex { get; private set; }

        public HOActivityPageRequest(int activityId, HOTeamDTO hoTeam, int initialTabIndex = 0) : base("HOActivityPage")
        {
            this.ActivityId = activityId;
            this.HOTeam = hoTeam;
            this.InitialTabIndex = initialTabIndex;
        }
    }
}
