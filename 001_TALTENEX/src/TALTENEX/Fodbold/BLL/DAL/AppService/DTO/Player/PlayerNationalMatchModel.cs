/*
 * Holds one match as plain settable properties with no parsing or checks: the date, both teams
 * with logo and result, the player's goals and cards, and the team type, match type and stadium
 * names.
 */
using System;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player
{
    /// <summary>
    /// A national team match the player played, with the player's own goals and cards.
    /// </summary>
    public class PlayerNationalMatchModel
    {
        /// <summary>
        /// Not nullable, so a new instance that is never assigned a date keeps DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime MatchDate { get; set; }
        public string HomeTeamName { get; set; }
        public string HomeTeamLogoUrl { get; set; }
        public int HomeResult { get; set; }
        public string AwayTeamName { get; set; }
        public string AwayTeamLogoUrl { get; set; }
        public int AwayResult { get; set; }
        public int NumberOfGoals { get; set; }
        public int NumberOfYellowCards { get; set; }
        public int NumberOfRedCards { get; set; }
        public string TeamTypeName { get; set; }
        public string MatchTypeName { get; set; }
        public string StadiumName { get; set; }
    }
}
