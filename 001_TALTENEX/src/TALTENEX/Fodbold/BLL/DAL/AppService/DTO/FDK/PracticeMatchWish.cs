/*
 * A practice-match wish as shown back: date with a TimeSpan time of day, teams, stadium, approval
 * flag and an info title and text.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class PracticeMatchWish
	{
		public DateTime MatchDate { get; set; }
		public TimeSpan MatchTime { get; set; }
		public string HomeTeamName { get; set; }
		public string AwayTeamName { get; set; }
		public string StadiumName { get; set; }
		public bool IsApproved { get; set; }
		public string InfoTitle { get; set; }
		public string InfoText { get; set; }
	}
}
