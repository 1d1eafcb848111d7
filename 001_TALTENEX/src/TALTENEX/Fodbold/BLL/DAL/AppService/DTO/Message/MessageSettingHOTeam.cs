/*
 * A team in the user's message settings, named together with its club.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message
{
    public class MessageSettingHOTeam
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public Guid ClubId { get; set; }
        public string ClubName { get; set; }
    }
}
