/*
 * Carries a person id, a Guid club id, an int team id and an optional existing HOTeamAbsence for
 * HOPlayerAbsenceEditPage. All four stay settable after construction.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using System;
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class HOPlayerAbsenceEditPageRequest : PageRequest
    {
        public long PersonId { get; set; }
        public Guid ClubId { get; set; }
        public int TeamId { get; set; }
        public HOTeamAbsenceDTO HOTeamAbsence { get; set; }

        /// <summary>
        /// Private, so every instance is built through the public constructor, which requires all
        /// three ids.
        /// </summary>
        private HOPlayerAbsenceEditPageRequest() : base("HOPlayerAbsenceEditPage")
        {

        }
        public HOPlayerAbsenceEditPageRequest(long personId, Guid clubId, int teamId, HOTeamAbsenceDTO hoTeamAbsence = null) : this()
        {
            this.PersonId = personId;
            this.ClubId = clubId;
            this.TeamId = teamId;
            // Stays null when the caller omits the absence argument.
            this.HOTeamAbsence = hoTeamAbsence;
        }
    }
}
