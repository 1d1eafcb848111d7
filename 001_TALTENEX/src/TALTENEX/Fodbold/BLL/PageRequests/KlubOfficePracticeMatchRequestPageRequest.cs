/*
 * Requests the practice match request page in one of two ways: from a loaded
 * PracticeMatchRequestModel, or from just its id. Both ways carry the club access model.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class KlubOfficePracticeMatchRequestPageRequest : PageRequest
    {
        public PracticeMatchRequestModel RequestModel { get; private set; }
        public ClubAccessModel ClubAccess { get; private set; }
        public int RequestId { get; private set; }

        public KlubOfficePracticeMatchRequestPageRequest(PracticeMatchRequestModel requestModel, ClubAccessModel clubAccess) : base("KlubOfficePracticeMatchRequestPage")
        {
            this.RequestModel = requestModel;
            this.ClubAccess = clubAccess;
        }

        /// <summary>
        /// Here RequestModel stays null. In the other constructor RequestId stays 0.
        /// </summary>
        public KlubOfficePracticeMatchRequestPageRequest(int requestId, ClubAccessModel clubAccess) : base("KlubOfficePracticeMatchRequestPage")
        {
            this.RequestId = requestId;
            this.ClubAccess = clubAccess;
        }
    }
}
