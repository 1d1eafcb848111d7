/*
 * Holds one match as shown in live scores: ids, date and time, and both teams with ids, names,
 * scores and logos. It also holds row and pool names, tile text, the minute and extra minute, a
 * state name and two flags. Unlike the other DTOs it derives from no base class and has no
 * behaviour of its own.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Utilities;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class MatchProgramLiveScoreDTO
    {
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchTime { get; set; }
        public int? HomeTeamId { get; set; }
        public string HomeTeamName { get; set; }
        /// <summary>
        /// Team ids, scores and minutes are nullable, so each can be left unset rather than 0.
        /// </summary>
        public int? HomeScore { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public int? AwayTeamId { get; set; }
        public string AwayTeamName { get; set; }
        public int? AwayScore { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public int RowId { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public string TileText { get; set; }
        public int? Minute { get; set; }
        public int? ExtraMinute { get; set; }
        public string LiveScoreStateName { get; set; }
        public bool IsSeeMoreLiveMatchesTile { get; set; }
        public bool IsLivescoreReporter { get; set; }
    }
}
