/*
 * Lookup lists for the practice-match form: clubs, teams, unions, settlement types and row
 * tournaments; each array is null until filled.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class PracticeMatchInit
	{
		public ClubModel[] ClubList { get; set; }
		public KOTeam[] TeamList { get; set; }
		public UnionModel[] UnionList { get; set; }
		public RefereeSettlementType[] RefereeSettlementTypeList { get; set; }
		public RowTournament[] RowTournamentList { get; set; }
	}
}
