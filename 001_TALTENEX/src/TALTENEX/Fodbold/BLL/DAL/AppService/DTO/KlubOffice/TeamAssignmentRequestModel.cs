using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A request for a team assignment; IsApproved is null while it is undecided, and
    /// DefaultClubAssignmentId is the club assignment proposed for approval.
    /// </summary>
    public class TeamAssignmentRequestModel
    {
        public int Id { get; set; }
        public PersonModel Person { get; set; }
        public PersonModel CreatedByPerson { get; set; }
        public string TeamName { get; set; }
        public string TeamAssignmentName { get; set; }
        public int? DefaultClubAssignmentId { get; set; }
        public bool DisableClubAssignment { get; set; }
        public string Remark { get; set; }
        public bool? IsApproved { get; set; }
        public DateTime Created { get; set; }
    }
}
