/*
 * Carries a practice-match request between a club team and an opponent, with both sides' gender
 * and division, level, field type, referee and settlement choices, stadium and field, remark and
 * contact details.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class PracticeMatch
	{
		public int Id { get; set; }
		public int ClubId { get; set; }
		public string TeamName { get; set; }
		public int? KOTeamId { get; set; }
		public int GenderId { get; set; }
		public int DivisionId { get; set; }
		public int OpponentClubId { get; set; }
		public string OpponentTeamName { get; set; }
		public int OpponentGenderId { get; set; }
		public int OpponentDivisionId { get; set; }
		public string OpponentEmail { get; set; }
		public decimal? OpponentPersonId { get; set; }
		public int LevelId { get; set; }
		public int FieldTypeId { get; set; }
		public int? MatchRefereeTypeId { get; set; }
		public int? SettlementTypeId { get; set; }
		/// <summary>
		/// Date and time travel as one long here, not as the DateTime plus text time used by Match.
		/// </summary>
		public long MatchDateTime { get; set; }
		public int StadiumId { get; set; }
		public int? FieldId { get; set; }
		public string Remark { get; set; }
		public int UserId { get; set; }
		public string ContactEmail { get; set; }
	}
}
