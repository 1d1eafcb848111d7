/*
 * Reactive stats model for a team's match details: table position out of PositionTeams, penalties,
 * clean sheets, goals for and against, average goals per match, and yellow and red cards.
 */
using System.Globalization;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class MatchDetailsStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }

        [Reactive]
        public int Position { get; set; }

        [Reactive]
        public int PositionTeams { get; set; }

        [Reactive]
        public int Penalty { get; set; }

        [Reactive]
        public int CleanSheets { get; set; }

        [Reactive]
        public int Goals { get; set; }

        [Reactive]
        public int GoalsAgainst { get; set; }

        [Reactive]
        public decimal AvgGoalsPerMatch { get; set; }

        /// <summary>
        /// Formats with one decimal in the invariant culture, so the separator is a period whatever
        /// the device locale. For example, an average of 2.46 displays as "2.5".
        /// </summary>
        public string AvgGoalsPerMatchDisplay { get { return AvgGoalsPerMatch.ToString("0.0", CultureInfo.InvariantCulture); } }

        [Reactive]
        public int YellowCards { get; set; }

        [Reactive]
        public int RedCards { get; set; }

        public bool IsGoalsAndCards { get; set; }

        public bool AnyValue
        {
            get
            {
                // One positive field is enough to count as having data. Zero or negative values in
                // every field, including the average, mean the model is empty.
                return (Position > 0 || PositionTeams > 0 || Penalty > 0
                    || CleanSheets > 0 || Goals > 0 || GoalsAgainst > 0 || AvgGoalsPerMatch > 0M
                    || YellowCards > 0 || RedCards > 0);
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
