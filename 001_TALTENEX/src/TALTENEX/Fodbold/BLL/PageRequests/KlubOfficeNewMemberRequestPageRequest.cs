/*
 * Requests the new-member request page in one of two ways: from a loaded NewMemberRequestModel, or
 * from just the request id. Both ways also carry the club access model and a sport id.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class KlubOfficeNewMemberRequestPageRequest : PageRequest
    {
        public NewMemberRequestModel RequestModel { get; private set; }
        public ClubAccessModel ClubAccess { get; private set; }
        public int RequestId { get; private set; }
        public int SportId { get; private set; }

        public KlubOfficeNewMemberRequestPageRequest(NewMemberRequestModel requestModel, ClubAccessModel clubAccess, int sportId) : base("KlubOfficeNewMemberRequestPage")
        {
            this.RequestModel = requestModel;
            this.ClubAccess = clubAccess;
            SportId = sportId;
        }

        /// <summary>
        /// Here RequestModel stays null. In the other constructor RequestId stays 0. SportId is set
        /// either way.
        /// </summary>
        public KlubOfficeNewMemberRequestPageRequest(int requestId, ClubAccessModel clubAccess, int sportId) : base("KlubOfficeNewMemberRequestPage")
        {
            this.RequestId = requestId;
            this.ClubAccess = clubAccess;
            SportId = sportId;
        }
    }
}
