using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.TeamCard {
	public static class TeamCardUtils {
		/// <summary>
		/// Danish text shown when the user may set team cards for both sides and has to pick home
		/// or away.
		/// </summary>
		public const string ChooseSideDialogMessage = "Du har mulighed for at sætte holdkort for begge hold til denne kamp. Vælg hjemmeholdet eller udeholdet.";

		/// <summary>
		/// Get whether, if any, what side of the view the user is managing (Home or Away). Both matches and tournaments provided.
		/// </summary>
		/// <param name="teamCard"></param>
		/// <param name="match"></param>
		/// <returns></returns>
		public static TeamSide GetTeamSide(this MatchTeamCardDTO teamCard, MatchDTO match) {

			// The away side is checked first and needs both team and club to match, so a card
			// matching both sides resolves to Away. match must not be null; a null teamCard gives
			// None.
			if (teamCard != null && match.AwayTeamId.ToInt() == teamCard.TeamId && match.AwayClubId.ToInt() == teamCard.ClubId) {
				return TeamSide.Away;
			}
			else if (teamCard != null && match.HomeTeamId.ToInt() == teamCard.TeamId && match.HomeClubId.ToInt() == teamCard.ClubId) {
				return TeamSide.Home;
			}

			return TeamSide.None;
		}

		/// <summary>
		/// Same rules as the MatchDTO overload, for UnifiedMatch.
		/// </summary>
		public static TeamSide GetTeamSide(this MatchTeamCardDTO teamCard, UnifiedMatch match) {

			if (teamCard != null && match.AwayTeamId.ToInt() == teamCard.TeamId && match.AwayClubId.ToInt() == teamCard.ClubId) {
				return TeamSide.Away;
			}
			else if (teamCard != null && match.HomeTeamId.ToInt() == teamCard.TeamId && match.HomeClubId.ToInt() == teamCard.ClubId) {
				return TeamSide.Home;
			}

			return TeamSide.None;
		}

		/// <summary>
		/// Gets existing player numbers in team card. Filters out player with no number.
		/// </summary>
		/// <param name="teamCard"></param>
		/// <returns></returns>
		public static List<int> GetUsedPlayerNumbers(MatchTeamCardDTO teamCard) {
			List<int> list = new List<int>();
			foreach (var i in teamCard.Players) {
				// Numbers of 0 or less mean "no number" and are never reported as used. Duplicates
				// are kept.
				if (i.Number > 0) {
					list.Add(i.Number);
				}
			}
			return list;
		}

		/// <summary>
		/// Numbers run from 1 to 99. includeNumber stays in the list even when taken, so a player
		/// being edited can keep their own number. For example, with 7 and 10 used and
		/// includeNumber 7, the list is 1..99 without 10.
		/// </summary>
		public static List<int> GetAvailablePlayerNumbers(MatchTeamCardDTO teamCard, int includeNumber) {
			var localNums = GetUsedPlayerNumbers(teamCard);
			List<int> list = new List<int>();
			for (int i = 1; i < 100; i++) {
				if (!localNums.Contains(i) || i == includeNumber) {
					list.Add(i);
				}
			}
			return list;
		}

		/// <summary>
		/// 1 to 99, with every used number left out.
		/// </summary>
		public static List<int> GetAvailablePlayerNumbers(MatchTeamCardDTO teamCard) {
			var localNums = GetUsedPlayerNumbers(teamCard);
			List<int> list = new List<int>();
			for (int i = 1; i < 100; i++) {
				if (!localNums.Contains(i)) {
					list.Add(i);
				}
			}
			return list;
		}

		/// <summary>
		/// Sets whether the match has team cards and whether logged-in user has access and, if one team, which side.
		/// </summary>
		/// <param name="match">Get the match in question.</param>
		/// <returns>Return the host message from the service call.</returns>
		public async static Task<string> UpdateMatchTeamCardAccess(UnifiedMatch match) {
			// LocalPerson must be set, which means a logged-in user is required.
			var s = await ServiceAPI.Match.HasTeamCardAccess(match.MatchId, match.PoolId, TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils.LocalPerson.ID);
			// If there is no single result, the match's team card fields are left as they were and
			// null is returned.
			if (s.SingleOrDefault != null) {
				match.HomeTeamCard = s.Single.HomeTeam;
				match.AwayTeamCard = s.Single.AwayTeam;
				return s.Single.MessageText;
			}
			return null;
		}
	}
}
