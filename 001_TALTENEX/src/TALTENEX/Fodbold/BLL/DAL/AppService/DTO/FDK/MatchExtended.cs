/*
 * Extends Match with the details of a single-match view: organiser, dressing rooms, kit colours,
 * TV channel, links, players of the match, referees, persons, team-card type and extra score sets.
 * Every reference member stays null until filled, so views must check the lists and ColorCodeDTO
 * values before use.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Match;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class MatchExtended : Match
	{
		/// <summary>
		/// A string, unlike the int? HomeClubId and AwayClubId inherited from Match.
		/// </summary>
		public string OrganizerClubId { get; set; }
		public string OrganizerName { get; set; }
		public string HomeDressingRoom { get; set; }
		public string AwayDressingRoom { get; set; }
		public string RefDressingRoom { get; set; }
		public ColorCodeDTO HomeShirt { get; set; }
		public ColorCodeDTO HomeShorts { get; set; }
		public ColorCodeDTO HomeSocks { get; set; }
		public ColorCodeDTO AwayShirt { get; set; }
		public ColorCodeDTO AwayShorts { get; set; }
		public ColorCodeDTO AwaySocks { get; set; }
		public string TVChannelName { get; set; }
		public string TVChannelLogoUrl { get; set; }
		public int? GenderId { get; set; }
		public bool HasPosition { get; set; }
		public bool IsCupTournament { get; set; }
		public string ShareLink { get; set; }
		public string ICalUrl { get; set; }
		public string MatchRuleLink { get; set; }
		public bool HasMatchVideo { get; set; }
		public bool RegisterMatchTeamCard { get; set; }
		public bool AllowMatchLiveScore { get; set; }
		
		public PersonDTO HomeTeamMoM { get; set; }
		public PersonDTO AwayTeamMoM { get; set; }

		public List<MatchReferee> MatchRefereeList { get; set; }
		public List<MatchPersonModel> MatchPersonList { get; set; }
		public MatchTeamCardTypeDTO MatchTeamCardType { get; set; }

		/// <summary>
		/// Penalty and live-score results are held apart from the inherited HomeScore and
		/// AwayScore; nothing here merges them.
		/// </summary>
		public int? PenaltyHomeScore { get; set; }
		public int? PenaltyAwayScore { get; set; }

		public int? LiveScoreHomeScore { get; set; }
		public int? LiveScoreAwayScore { get; set; }
	}
}
