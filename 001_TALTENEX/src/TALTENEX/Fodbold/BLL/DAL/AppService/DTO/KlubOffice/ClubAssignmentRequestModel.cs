using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A person's request for a club assignment; IsApproved is null while it is undecided.
    /// </summary>
    public class ClubAssignmentRequestModel
    {
        public int Id { get; set; }
        public PersonModel Person { get; set; }
        public int ClubAssignmentId { get; set; }
        public string ClubAssignmentName { get; set; }
        public string Remark { get; set; }
        public bool? IsApproved { get; set; }
        public DateTime Created { get; set; }
    }
}
