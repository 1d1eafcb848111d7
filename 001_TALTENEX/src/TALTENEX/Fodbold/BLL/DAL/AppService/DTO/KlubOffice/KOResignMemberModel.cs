/*
 * Carries one resign request approval from the club office: which member, club and sport it
 * concerns, who approves it, the resign date, and what happens to the certificate, department and
 * assignments.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Approves a resign request; ResignDate is sent as DateTime ticks.
    /// </summary>
    public class KOResignMemberModel
    {
        public int Id { get; set; }
        /// <summary>
        /// Member and club are Guids here, while the persons of other models use decimal ids.
        /// </summary>
        public Guid MemberId { get; set; }
        public Guid ClubId { get; set; }
        public int SportId { get; set; }
        public int UserId { get; set; }
        public long ResignDate { get; set; }
        public bool BlockCertificate { get; set; }
        public bool ReleaseCerticate { get; set; }
        public bool RemoveFromDepartment { get; set; }
        public bool RemoveFromAssignment { get; set; }
    }
}
