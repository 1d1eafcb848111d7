/*
 * Extends the composer setting with the team, club, role and activity a message is composed for,
 * plus optional recipient filters by person kind, team group and sign-up status.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Message;
using Newtonsoft.Json;
using System;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;

namespace TALTENEX.Fodbold.BLL.Messaging.MessageCenter
{
    [JsonObject]
    public class MessageCenterComposerConfigurationHO : MessageCenterComposerConfiguration
    {
        public int TeamID { get; set; }
        public Guid ClubGuid { get; set; }
        public int ActivityID { get; set; }
        public TeamRole Role { get; set; }

        /// <summary>
        /// Nullable, so an unset filter is told apart from an explicit false, and the shown
        /// constructors leave all three null.
        /// </summary>
        public bool? FilterSetting_Player { get; set; }
        public bool? FilterSetting_Contact { get; set; }
        public bool? FilterSetting_TeamPerson { get; set; }

        public HOTeamGroupDTO FilterSetting_TeamGroup { get; set; }
        public HOTeamActivitySignUpStatusDTO FilterSetting_SignUpStatus { get; set; }

        /// <summary>
        /// Leaves the mode Undefined through the base constructor and the ids at zero or empty.
        /// </summary>
        public MessageCenterComposerConfigurationHO()
        {
        }

        /// <summary>
        /// Chains with activity id 0, the same value ActivityID holds when left unset.
        /// </summary>
        public MessageCenterComposerConfigurationHO(MessageCenterComposerMode composerMode, int teamID, Guid clubGuid, TeamRole role) :
            this(composerMode, teamID, clubGuid, role, 0)
        {
        }

        public MessageCenterComposerConfigurationHO(MessageCenterComposerMode composerMode, int teamID, Guid clubGuid, TeamRole role, int activityId) :
            base(composerMode)
        {
            this.TeamID = teamID;
            this.ClubGuid = clubGuid;
            this.Role = role;
            this.ActivityID = activityId;

        }
    }
}
