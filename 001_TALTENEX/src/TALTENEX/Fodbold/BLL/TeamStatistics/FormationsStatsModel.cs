/*
 * Reactive stats model for formation results, with win, draw and loss counts for a named formation
 * that can nest further formation models as sub-models. AnyValue tells whether there is anything
 * to show.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{
    public class FormationsStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }

        [Reactive]
        public FormationsStatsModel[] SubModels { get; set; }

        [Reactive]
        public string Name { get; set; }

        [Reactive]
        public int Wons { get; set; }

        [Reactive]
        public int Draws { get; set; }

        [Reactive]
        public int Losses { get; set; }

        [Reactive]
        public int Priority { get; set; }

        public bool AnyValue
        {
            get
            {
                // When SubModels passes NotNullAndAny, the result is true without looking at any
                // sub-model's counts. Otherwise it is true only if Wons, Draws or Losses is
                // positive.
                if (SubModels.NotNullAndAny())
                    return true;
                else
                    return (Wons > 0 || Draws > 0 || Losses > 0);
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }
}
