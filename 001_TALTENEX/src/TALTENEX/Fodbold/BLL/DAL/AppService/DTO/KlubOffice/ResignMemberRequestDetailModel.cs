using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Details of a resign request; the dates and the balance are absent when the club system
    /// does not know them.
    /// </summary>
    public class ResignMemberRequestDetailModel
    {
        public int Id { get; set; }
        public Guid? MemberId { get; set; }
        public int SportId { get; set; }
        public string Remark { get; set; }
        public decimal? DebtorBalance { get; set; }
        public DateTime? LastRegisteredDate { get; set; }
        public DateTime? LastExitDate { get; set; }
        public bool ShowRemoveAssignment { get; set; }
    }
}
