/*
 * Holds one team member row in an activity's participant list. It has the person, team person id,
 * member group, their activity sign-up, and absence, warning and invite states with texts. The
 * section fields (index, title, first and last flags, first coach) let a list view draw headers
 * and group bounds without working them out itself.
 */
using Newtonsoft.Json;

using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class TeamActivityTeamMemberPersonModel
    {
        public PersonModel Person { get; set; }
        /// <summary>
        /// Nullable, so a person not linked to a team person record can still appear.
        /// </summary>
        public int? TeamPersonId { get; set; }
        public TeamMemberGroupModel TeamMemberGroup { get; set; }
        public TeamActivityPersonModel TeamActivityPerson { get; set; }
        public bool HasAbsence { get; set; }
        public bool ShowWarning { get; set; }
        public string WarningText { get; set; }
        public bool IsInvited { get; set; }
        public string IsInvitedText { get; set; }
        /// <summary>
        /// These flags are stored values, not computed from list position, so whoever builds the
        /// list must set them in line with SectionIndex.
        /// </summary>
        public bool IsFirstCoachInCollection { get; set; }
        public bool IsFirstInSection { get; set; }
        public bool IsLastInSection { get; set; }
        public int SectionIndex { get; set; }
        public string SectionTitle { get; set; }
    }
}
