/*
 * A match offered to a referee for selection, with teams, row and stadium plus the absence, access
 * and selection flags and the distance to the stadium.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class RefereeMatchSelect
	{
		public int MatchId { get; set; }
		public int PoolId { get; set; }
		public System.DateTime MatchDate { get; set; }
		public string MatchTime { get; set; }
		public string HomeTeamName { get; set; }
		public string HomeTeamLogoUrl { get; set; }
		public string AwayTeamName { get; set; }
		public string AwayTeamLogoUrl { get; set; }
		public string RowName { get; set; }
		public StadiumModel Stadium { get; set; }
		public bool HasAbsence { get; set; }
		public bool IsAccessible { get; set; }
		public bool IsSelected { get; set; }
		/// <summary>
		/// A double, while RefereeMatchSelectInitial holds its distances as ints.
		/// </summary>
		public double DistanceToStadium { get; set; }
	}
}
