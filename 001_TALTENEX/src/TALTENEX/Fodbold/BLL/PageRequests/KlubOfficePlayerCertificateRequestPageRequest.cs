/*
 * Bundles what the KlubOffice player-certificate request page is opened with: a request model and
 * the club access. It can also carry a preloaded member, request detail and questionnaire answers.
 * The private setters fix all values at construction.
 */
using System.Collections.Generic;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels;
using PlayerCertificateRequestModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PlayerCertificateRequestModel;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class KlubOfficePlayerCertificateRequestPageRequest : PageRequest
    {
        public PlayerCertificateRequestModel RequestModel { get; private set; }
        public ClubAccessModel ClubAccess { get; private set; }
        public int RequestId { get; private set; }
        public PlayerCertificateRequestDetailModel PreloadedRequestDetailModel { get; private set; }
        public MemberModel PreloadedMember { get; private set; }
        public List<QuestionnaireAnswerModel> QuestionnaireAnswers { get; private set; }

        /// <summary>
        /// The short form leaves PreloadedMember, PreloadedRequestDetailModel and
        /// QuestionnaireAnswers null, so any reader of this request must treat them as optional.
        /// </summary>
        public KlubOfficePlayerCertificateRequestPageRequest(PlayerCertificateRequestModel requestModel, ClubAccessModel clubAccess) : base("KlubOfficePlayerCertificateRequestPage")
        {
            RequestModel = requestModel;
            ClubAccess = clubAccess;
        }

        /// <summary>
        /// The long form stores the answer list by reference, not as a copy, so the caller's later
        /// changes to that list show through here.
        /// </summary>
        public KlubOfficePlayerCertificateRequestPageRequest(PlayerCertificateRequestModel requestModel, ClubAccessModel clubAccess, MemberModel preloadedMember, PlayerCertificateRequestDetailModel preloadedRequestDetailModel, List<QuestionnaireAnswerModel> questionnaireAnswers) : base("KlubOfficePlayerCertificateRequestPage")
        {
            RequestModel = requestModel;
            ClubAccess = clubAccess;
            PreloadedMember = preloadedMember;
            PreloadedRequestDetailModel = preloadedRequestDetailModel;
            QuestionnaireAnswers = questionnaireAnswers;
        }
    }
}
