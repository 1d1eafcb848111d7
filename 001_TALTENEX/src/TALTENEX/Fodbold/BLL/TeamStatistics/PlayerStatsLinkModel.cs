/*
 * Stats entry that carries only a title, index and banner. AnyValue is fixed at true, so it never
 * counts as empty.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class PlayerStatsLinkModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }

        public bool AnyValue { get { return true; } }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
