/*
 * Reactive stats model wrapping a list of table positions over time, with PositionTeams stored
 * beside it as a plain property. AnyValue depends only on whether the history list passes
 * NotNullAndAny.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    [JsonObject]
    public class PositionHistoryStatsModel : IStatsModel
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
        public int PositionTeams { get; set; }
    }
}
