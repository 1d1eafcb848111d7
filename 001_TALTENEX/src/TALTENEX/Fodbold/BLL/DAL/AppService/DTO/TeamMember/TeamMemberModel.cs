/*
 * A team member: member Guid, person details, group, an optional shirt number and a nullable
 * selection flag.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember
{
    public class TeamMemberModel
    {
        public Guid MemberId { get; set; }
        public PersonModel Person { get; set; }
        public TeamMemberGroupModel TeamMemberGroup { get; set; }
        public int? ShirtNumber { get; set; }
        public bool? IsSelected { get; set; }
    }
}
