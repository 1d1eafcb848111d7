/*
 * Pairs a team-card player with its formation entry; the constructors set the player, both or
 * neither, and unset properties stay null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.TeamCard {
	public class TeamCardPlayerInfo {
		public MatchTeamCardDTO.Player Player { get; set; } = default!;
		public MatchTeamCardPlayerFormationDTO PlayerFormation { get; set; } = default!;

		public TeamCardPlayerInfo() { }

		public TeamCardPlayerInfo(MatchTeamCardDTO.Player player) {
			Player = player;
		}

		public TeamCardPlayerInfo(MatchTeamCardDTO.Player player, MatchTeamCardPlayerFormationDTO playerFormation) {
			Player = player;
			PlayerFormation = playerFormation;
		}
	}
}
