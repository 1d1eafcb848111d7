/*
 * Describes a favourite match for display in a feed: match and pool ids, date and time text, row
 * and pool names, both teams with logos and scores, and a focus flag.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public class FavoriteMatch
    {
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchTime { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        /// <summary>
        /// HomeScore and AwayScore are nullable, so a match without a score can be held apart from
        /// one with a 0 score.
        /// </summary>
        public int? HomeScore { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public int? AwayScore { get; set; }
        public bool HasFocus { get; set; }
    }
}
