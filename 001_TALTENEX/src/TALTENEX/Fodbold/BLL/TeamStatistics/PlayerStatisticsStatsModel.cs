/*
 * Reactive stats model for one player: the person plus matches, goals, assists, substitutions in
 * and out, and yellow and red cards.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class PlayerStatisticsStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }


        [Reactive]
        public PersonDTO Person { get; set; }

        [Reactive]
        public int Matches { get; set; }

        [Reactive]
        public int Goals { get; set; }

        [Reactive]
        public int Assists { get; set; }

        [Reactive]
        public int SubstitutionIn { get; set; }

        [Reactive]
        public int SubstitutionOut { get; set; }

        [Reactive]
        public int YellowCards { get; set; }

        [Reactive]
        public int RedCards { get; set; }

        public bool IsGoalsAndCards { get; set; }

        public bool AnyValue
        {
            get
            {
                // Depends only on Person. A null Person makes the lifted comparison false, and a
                // person with ID 0 or less counts as empty even when goals, matches or cards are
                // non-zero.
                return (Person?.ID > 0);
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
