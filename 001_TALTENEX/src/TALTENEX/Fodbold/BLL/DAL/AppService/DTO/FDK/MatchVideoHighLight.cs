/*
 * Describes one highlight clip with enough match data to show it alone: teams with short names and
 * logos, final score, stadium, row, pool, and the video URL, start, duration, title and subtitle.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class MatchVideoHighLight
	{
		public int MatchId { get; set; }
		public int PoolId { get; set; }
		public DateTime MatchDate { get; set; }
		public string MatchTime { get; set; }
		public string StadiumName { get; set; }
		public string HomeTeamName { get; set; }
		public string HomeTeamShortName { get; set; }
		public string HomeTeamLogoUrl { get; set; }
		public int HomeScore { get; set; }
		public string AwayTeamName { get; set; }
		public string AwayTeamShortName { get; set; }
		public string AwayTeamLogoUrl { get; set; }
		public int AwayScore { get; set; }
		public string RowName { get; set; }
		public string PoolName { get; set; }
		public string VideoUrl { get; set; }
		public int VideoStart { get; set; }
		public int VideoDuration { get; set; }
		/// <summary>
		/// Kept apart from HomeScore and AwayScore; all scores here are plain ints reading 0 when
		/// unset, unlike Match's nullable ones.
		/// </summary>
		public int VideoHomeScore { get; set; }
		public int VideoAwayScore { get; set; }
		public int VideoMinute { get; set; }
		public string VideoTitle { get; set; }
		public string VideoSubTitle { get; set; }
	}
}
