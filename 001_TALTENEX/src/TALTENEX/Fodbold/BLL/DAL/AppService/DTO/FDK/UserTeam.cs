/*
 * One team linked to a user, with an optional ordering Priority, club, row, pool, season, cup and
 * archived flags.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class UserTeam
    {
        public int Id { get; set; }
        public int? Priority { get; set; }
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public int PoolId { get; set; }
        public int ClubId { get; set; }
        public string ClubName { get; set; }
        public string ClubImageUrl { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public string TournamentSeason { get; set; }
        public bool IsCupTournament { get; set; }
        public bool IsArchived { get; set; }
        /// <summary>
        /// Both live-score ids are nullable; null means none is given.
        /// </summary>
        public int? LiveScoreMatchId { get; set; }
        public int? LiveScorePoolId { get; set; }
    }
}
