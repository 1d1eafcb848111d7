/*
 * Message text aimed at the home team, the away team or both, chosen by the two flags.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class MatchAssignment
	{
		public bool HomeTeam { get; set; }
		public bool AwayTeam { get; set; }
		public string MessageText { get; set; }
	}
}
