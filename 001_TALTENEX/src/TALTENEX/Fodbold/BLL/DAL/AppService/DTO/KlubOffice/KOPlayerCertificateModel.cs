/*
 * Holds the club's answers when it approves a player certificate request: the member, their
 * amateur and match status, whether membership and team ties end, booking points per row, and the
 * questionnaire answers that KOPlayerCertificateRejectModel also carries.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Approves a player certificate request with the club's answers.
    /// </summary>
    public partial class KOPlayerCertificateModel
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public Guid MemberId { get; set; }
        public bool IsAmateur { get; set; }
        public bool NoMatches { get; set; }
        public DateTime? LastMatchDate { get; set; }
        public bool ResignMember { get; set; }
        public bool RemoveFromTeamAndDepartment { get; set; }
        /// <summary>
        /// Each entry pairs a row name with the player's points in that row, so any number of rows
        /// can be sent.
        /// </summary>
        public KOPlayerCertificateTALTENEXBookingPoint[] TALTENEXBookingPoints { get; set; }
        public QuestionnaireAnswerModel[] QuestionAnswerList { get; set; }

        public int BookingDays { get; set; }
        public string BookingRow { get; set; }
    }

    /// <summary>
    /// Booking points the player has in one row.
    /// </summary>
    public class KOPlayerCertificateTALTENEXBookingPoint
    {
        public int Point { get; set; }
        public string RowName { get; set; }
    }
}
