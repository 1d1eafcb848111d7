/*
 * Requests the resign-member request page in one of two ways: from a loaded
 * ResignMemberRequestModel, or from just its id. Both ways carry the club access model.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class KlubOfficeResignMemberRequestPageRequest : PageRequest
    {
        public ResignMemberRequestModel RequestModel { get; private set; }
        public ClubAccessModel ClubAccess { get; private set; }
        public int RequestId { get; private set; }

        public KlubOfficeResignMemberRequestPageRequest(ResignMemberRequestModel requestModel, ClubAccessModel clubAccess) : base("KlubOfficeResignMemberRequestPage")
        {
            this.RequestModel = requestModel;
            this.ClubAccess = clubAccess;
        }

        /// <summary>
        /// Here RequestModel stays null. In the other constructor RequestId stays 0.
        /// </summary>
        public KlubOfficeResignMemberRequestPageRequest(int requestId, ClubAccessModel clubAccess) : base("KlubOfficeResignMemberRequestPage")
        {
            this.RequestId = requestId;
            this.ClubAccess = clubAccess;
        }
    }
}
