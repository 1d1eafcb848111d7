/*
 * Requests HOPlayerAbsencePage for one HOTeam. Because the parameterless constructor is private, a
 * team must always be passed.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class HOPlayerAbsencePageRequest : PageRequest
    {
        public HOTeamDTO HOTeam { get; private set; }

        private HOPlayerAbsencePageRequest() : base("HOPlayerAbsencePage")
        {

        }
        public HOPlayerAbsencePageRequest(HOTeamDTO hoTeam) : this()
        {
            this.HOTeam = hoTeam;
        }
    }
}
