/*
 * Holds one feed task tied to a match, pool and team. It has match date, time and stadium, both
 * teams with logos and optional scores, row and pool names, header, button and content texts, and
 * a club logo.
 */
using Newtonsoft.Json;
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Feed
{
    public partial class Task
    {
        /// <summary>
        /// Declared partial, so more members can be added to this type in other declarations of
        /// Task.
        /// </summary>
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        public int TeamId { get; set; }
        public DateTime MatchDate { get; set; }
        public string MatchTime { get; set; }
        public string StadiumName { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        /// <summary>
        /// Nullable scores let a task for a match not yet played carry no result.
        /// </summary>
        public int? HomeScore { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public int? AwayScore { get; set; }
        public string RowName { get; set; }
        public string PoolName { get; set; }
        public string HeaderText { get; set; }
        public string ButtonText { get; set; }
        /// <summary>
        /// Kept as a raw integer. Unlike Delighter, this type has no property that turns it into an
        /// enum.
        /// </summary>
        public int eTypeId { get; set; }
        public string ContentText { get; set; }
        public string ClubLogoUrl { get; set; }
    }
}
