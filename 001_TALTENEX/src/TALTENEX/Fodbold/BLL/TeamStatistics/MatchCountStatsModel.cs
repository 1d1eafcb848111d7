/*
 * Reactive stats model holding a team's match count and its wins, draws and losses. AnyValue is
 * true when any of these four counts is positive, so an all-zero record counts as empty.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class MatchCountStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }

        [Reactive]
        public int Matches { get; set; }

        [Reactive]
        public int Wons { get; set; }

        [Reactive]
        public int Draws { get; set; }

        [Reactive]
        public int Losses { get; set; }

        public bool AnyValue
        {
            get
            {
                return (Matches > 0 || Wons > 0 || Draws > 0 || Losses > 0);
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
