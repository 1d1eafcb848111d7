/*
 * Club member with member and club Guids, nested person details and a decimal DebtorNumber.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember
{
    public class MemberModel
    {
        public Guid MemberId { get; set; }
        public Guid ClubId { get; set; }
        public PersonModel Person { get; set; }
        public decimal DebtorNumber { get; set; }
    }
}
