/*
 * Carries one fixture as listed: date plus a separate text time, pool and row, both teams with
 * ids, names, scores and logos, state, stadium, field and live-score status, plus club ids and
 * club Guids. Nullable ints stay null until known, so a match without a result has null scores
 * rather than 0.
 */
using System;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Match;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class Match
	{
		public int Id { get; set; }
		public DateTime MatchDate { get; set; }
		/// <summary>
		/// The time travels as text, apart from MatchDate.
		/// </summary>
		public string MatchTime { get; set; }
		public int PoolId { get; set; }
		public string PoolName { get; set; }
		public int RowId { get; set; }
		public string RowName { get; set; }
		public int? Round { get; set; }
		public int? HomeTeamId { get; set; }
		public string HomeTeamName { get; set; }
		public int? HomeScore { get; set; }
		public string HomeTeamLogoUrl { get; set; }
		public int? AwayTeamId { get; set; }
		public string AwayTeamName { get; set; }
		public int? AwayScore { get; set; }
		public string AwayTeamLogoUrl { get; set; }
		public int? MatchStateId { get; set; }
		public string MatchStateName { get; set; }
		public string MatchStateShortName { get; set; }
		public StadiumModel Stadium { get; set; }
		public string FieldName { get; set; }
		public int? LiveScoreStatusId { get; set; }
		/// <summary>
		/// ShowResult and HasResult are independent flags; nothing here ties them to each other or
		/// to the scores.
		/// </summary>
		public bool ShowResult { get; set; }
		public bool HasResult { get; set; }
		public Guid HomeTeamClubGuid { get; set; }
		public Guid AwayTeamClubGuid { get; set; }
		public int? HomeClubId { get; set; }
		public int? AwayClubId { get; set; }
		public int? HomeTeamCoopType { get; set; }
		public int? AwayTeamCoopType { get; set; }
	}
}
