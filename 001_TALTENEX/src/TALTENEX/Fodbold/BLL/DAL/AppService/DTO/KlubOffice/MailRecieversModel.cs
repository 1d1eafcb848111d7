using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Who a club office mail can be copied to: persons with their team assignment, and club
    /// assignments.
    /// </summary>
    public class MailRecieversModel
    {
        public List<PersonTeamAssignmentModel> PersonList { get; set; }
        public List<AssignmentModel> ClubAssignmentList { get; set; }
    }
}
