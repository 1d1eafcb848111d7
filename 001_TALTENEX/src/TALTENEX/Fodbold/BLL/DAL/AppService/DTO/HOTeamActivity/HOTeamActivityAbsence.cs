// The body of TeamActivity/InsertAbsence and UpdateAbsence: one person's absence from a team.
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity
{
    public class HOTeamActivityAbsence
    {
        /// <summary>
        /// The absence to update; 0 for a new one.
        /// </summary>
        public int Id { get; set; }

        public int TeamId { get; set; }

        public Guid ClubId { get; set; }

        public decimal PersonId { get; set; }

        /// <summary>
        /// Start and end as the service's long date values.
        /// </summary>
        public long StartDate { get; set; }

        public long EndDate { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// The user who registers the absence.
        /// </summary>
        public int UserId { get; set; }

        public int? AbsenceSignOffTypeId { get; set; }
    }
}
