/*
 * Page header configuration that carries a person, preselected team type and statistic strings,
 * and a team logo string.
 */
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class TeamStatisticsHeaderConfiguration : PageHeaderConfiguration
    {
		public UnifiedPerson Person { get; set; }
        public string PreSelectedTeamType { get; set; }
        public string PreSelectedStatistik { get; set; }
        public string TeamLogo { get; set; }
    }
}
