/*
 * Splits team-card players into starting lineup and reserves, and holds a visibility flag with its
 * text. The two filters are exact complements: a player is a reserve if substitute, substitute
 * keeper or same-day dispensation is set, and starts otherwise, so each player lands in exactly
 * one list, in source order.
 */
using System.Collections.Generic;
using System.Linq;

namespace TALTENEX.Fodbold.BLL.TeamFormation {
	public static class TeamFormationUtils {
		public static List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player> GetStartingLineupPlayers(List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player> source) {
			return source.Where(x => x.IsSubstitue == false && x.IsSubstituteKeeper == false && x.HasDispensationToPlaySameDay == false).ToList();
		}

		public static List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player> GetReserveLineupPlayers(List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player> source) {
			return source.Where(x => x.IsSubstitue || x.IsSubstituteKeeper || x.HasDispensationToPlaySameDay).ToList();
		}
	}

	public class TeamFormationVisibility {
		public bool Visible { get; set; }
		public string Text { get; set; }

		public TeamFormationVisibility(bool visible, string text) {
			Visible = visible;
			Text = text;
		}
	}
}
