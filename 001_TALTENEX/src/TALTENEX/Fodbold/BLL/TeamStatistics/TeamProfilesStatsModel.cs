/*
 * Defines two models. The first is a reactive team-profiles stats entry that also carries team,
 * pool, club, person and logo fields. The second is a plain filter option describing a team-role
 * choice, with title, subtitle, role, statistics type, contact person, image and a pre-selection
 * flag.
 */
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.TeamStatistics
{

    [JsonObject]
    public class TeamProfilesStatsModel : IStatsModel
    {
        [Reactive]
        public string ViewTitle { get; set; }


        [Reactive]
        public List<TeamProfilesStatisticsDTO> TeamProfiles { get; set; }

        public int TeamId { get; set; }
        public int PoolId { get; set; }
        public string Club { get; set; }
        public string Person { get; set; }
        public string TeamLogo { get; set; }

        public bool AnyValue
        {
            get
            {
                // Only the TeamProfiles list decides emptiness. TeamId, PoolId and the text fields
                // are ignored.
                return (TeamProfiles.NotNullAndAny());
            }
        }

        public int Index { get; set; }
        public SponsorBannerDTO SponsorBanner { get; set; }
    }

    public class TeamRoleFilterModel
    {
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public TeamRole TeamRole { get; set; }
        public int StatisticsType { get; set; }
        public PersonDTO ContactPerson { get; set; }
        public bool PreSelected { get; set; }
        public string ImageUrl { get; set; }
    }
}
