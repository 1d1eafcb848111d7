using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A person's membership of a club (the web API's GetPlayerClubs, JSON). A ResignDateTime
    /// with zero ticks means no resignation has been sent.
    /// </summary>
    public class ClubMemberModel : ClubModel
    {
        public string MemberId { get; set; }
        public DateTime StartDateTime { get; set; }
        public bool AllowMemberResign { get; set; }
        public DateTime ResignDateTime { get; set; }
        public int ResignRequestId { get; set; }
    }
}
