using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// Details of a player certificate request. MemberId is null until the player is matched to
    /// a member of the club; QuestionnaireId is set when a questionnaire goes with the request.
    /// </summary>
    public class PlayerCertificateRequestDetailModel
    {
        public int Id { get; set; }
        public Guid? MemberId { get; set; }
        public PersonModel Person { get; set; }
        public DateTime PlayerBirthdate { get; set; }
        public int SportId { get; set; }
        public string ClubName { get; set; }
        public string DepartmentName { get; set; }
        public string PrimaryTeamName { get; set; }
        public string StatusName { get; set; }
        public decimal? DebtorBalance { get; set; }
        public bool IsResigned { get; set; }
        public DateTime? LastPlayedMatch { get; set; }
        public int? QuestionnaireId { get; set; }
    }
}
