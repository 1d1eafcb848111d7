using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    /// <summary>
    /// A person on a team's list of mail receivers (the club office's PersonList, JSON); picked
    /// as copy recipients of a club office mail.
    /// </summary>
    public class PersonTeamAssignmentModel
    {
        public PersonDTOPerson Person { get; set; }
    }
}
