/*
 * A group inside a team, with Id, name, colour, owning team and club ids, and a nullable selection
 * flag.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember
{
    public class TeamMemberGroupModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ColorModel Color { get; set; }
        public int TeamId { get; set; }
        public Guid ClubId { get; set; }
        public bool? IsSelected { get; set; }
    }
}
