/*
 * Data holder for one match in a player's history: match, pool and row ids with archive year, date
 * and row name, both teams with logos and the score, and the player's goals, assists, MOMs and
 * cards.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player
{
	public class PlayerMatchModel
	{
		public int MatchId { get; set; }
		public int PoolId { get; set; }
		public int RowId { get; set; }
		public int ArchiveYear { get; set; }
		public DateTime MatchDate { get; set; }
		public string RowName { get; set; }
		public string HomeTeamName { get; set; }
		public string HomeTeamLogoUrl { get; set; }
		public string AwayTeamName { get; set; }
		public string AwayTeamLogoUrl { get; set; }
		public int HomeResult { get; set; }
		public int AwayResult { get; set; }
		public int Goals { get; set; }
		public int Assists { get; set; }
		public int MOMs { get; set; }
		public int YellowCards { get; set; }
		public int RedCards { get; set; }
	}
}
