/*
 * Stats entry built like the position-history model, holding a PositionStatisticsDTO list whose
 * NotNullAndAny result alone decides AnyValue. It has no PositionTeams property.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class SponsorStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }


        [Reactive]
        public List<PositionStatisticsDTO> PositionHistory { get; set; }

        public bool AnyValue
        {
            get
            {
                return (PositionHistory.NotNullAndAny());
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
