/*
 * Reactive stats model for squad averages (height, age, weight) and player count. Each decimal
 * average is paired with a one-decimal display string.
 */
using System.Globalization;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class TeamDetailsStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }

        [Reactive]
        public decimal AvgHeight { get; set; }

        /// <summary>
        /// The invariant culture keeps a period as the separator, so 181.46 displays as "181.5".
        /// The age and weight strings below follow the same rule.
        /// </summary>
        public string AvgHeightDisplay { get { return AvgHeight.ToString("0.0", CultureInfo.InvariantCulture); } }

        [Reactive]
        public decimal AvgAge { get; set; }

        public string AvgAgeDisplay { get { return AvgAge.ToString("0.0", CultureInfo.InvariantCulture); } }

        [Reactive]
        public decimal AvgWeight { get; set; }

        public string AvgWeightDisplay { get { return AvgWeight.ToString("0.0", CultureInfo.InvariantCulture); } }

        [Reactive]
        public int NumberOfPlayers { get; set; }

        public bool AnyValue
        {
            get
            {
                // Any positive average, or a positive player count, marks the model as having
                // data.
                return (AvgHeight > 0M || AvgAge > 0M || AvgWeight > 0M || NumberOfPlayers > 0);
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
