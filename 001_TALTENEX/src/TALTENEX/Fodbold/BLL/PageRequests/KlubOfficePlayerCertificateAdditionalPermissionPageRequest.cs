/*
 * Carries what the KlubOffice additional-permission page is opened with: either an already loaded
 * list model or only its id, plus the club access in both cases. The private setters fix all
 * values at construction.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class KlubOfficePlayerCertificateAdditionalPermissionPageRequest : PageRequest
    {
        public PlayerCertificateAdditionalPermissionModel ListModel { get; private set; }
        public ClubAccessModel ClubAccess { get; private set; }
        public int ModelId { get; private set; }

        public KlubOfficePlayerCertificateAdditionalPermissionPageRequest(PlayerCertificateAdditionalPermissionModel listModel, ClubAccessModel clubAccess) : base("KlubOfficePlayerCertificateAdditionalPermissionPage")
        {
            ListModel = listModel;
            ClubAccess = clubAccess;
        }

        /// <summary>
        /// With this form ListModel stays null, and with the other form ModelId stays 0.
        /// </summary>
        public KlubOfficePlayerCertificateAdditionalPermissionPageRequest(int modelId, ClubAccessModel clubAccess) : base("KlubOfficePlayerCertificateAdditionalPermissionPage")
        {
            ModelId = modelId;
            ClubAccess = clubAccess;
        }
    }
}
