using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice
{
    /// <summary>
    /// A practice match request with every choice of the form, so the form can be filled again.
    /// The referee and settlement types are absent when none was chosen.
    /// </summary>
    public class PracticeMatchRequestDetailModel
    {
        public int ClubUnionId { get; set; }
        public int ClubId { get; set; }
        public int KOTeamId { get; set; }
        public string TeamName { get; set; }
        public int GenderId { get; set; }
        public int DivisionId { get; set; }
        public int OpponentClubUnionId { get; set; }
        public int OpponentClubId { get; set; }
        public string OpponentTeamName { get; set; }
        public int OpponentGenderId { get; set; }
        public int OpponentDivisionId { get; set; }
        public int LevelId { get; set; }
        public int FieldTypeId { get; set; }
        public int? MatchRefereeTypeId { get; set; }
        public int? SettlementTypeId { get; set; }
        public DateTime MatchDateTime { get; set; }
        public int StadiumId { get; set; }
        public string StadiumName { get; set; }
        public int FieldId { get; set; }
        public string Remark { get; set; }
        public PersonModel CreatedBy { get; set; }
        public DateTime Created { get; set; }
    }
}
