using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.TeamStatistics;
using TALTENEX.Fodbold.BLL.ViewModels;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    // In the backend collection: the view model's own sponsor request must not reach another test's server.
    [Collection("Backend")]
    public class TeamStatisticsTests
    {
        /// <summary>
        /// Builds one goal per given interval, so repeating a value stacks goals in that interval.
        /// </summary>
        static List<GoalStatisticsDTO> Goals(params int[] intervals) => intervals.Select(x => new GoalStatisticsDTO { MinuteInterval = x }).ToList();

        [Fact]
        public void The_goal_chart_scale_follows_the_busiest_interval_of_either_side()
        {
            // Goals peak at 2 in interval 1 and goals against at 7 in interval 2. The larger
            // side's 7 sets the raw maximum, shown on a scale topped at 10.
            var model = new GoalStatisticsStatsModel
            {
                Goals = Goals(1, 1, 3),
                GoalsAgainst = Goals(2, 2, 2, 2, 2, 2, 2),
            };

            Assert.Equal(7, model.MaxRawValue);
            Assert.Equal(10, model.MaxScaleValue);
            Assert.Equal(2, model.ScaleModulusValue);
        }

        [Fact]
        public void The_player_roles_share_name_is_the_player_of_the_loaded_statistics()
        {
            // A team the person plays on selects the player role.
            var vm = new TeamStatisticsViewModel { SelectedTeam = new() { Payload = new PersonTeamsStatisticsDTO { IsPlayer = true } } };
            vm.TeamStatistics = new TeamStatisticsDTO(System.Xml.Linq.XElement.Parse("<TeamStatistics><PlayerStatistic><Person><ID>7</ID><FirstName>Jonas</FirstName><LastName>Bech</LastName></Person><Matches>3</Matches></PlayerStatistic></TeamStatistics>"));
            // BuildStatsModels is private, so reflection calls it to build the models from the
            // statistics set above.
            typeof(TeamStatisticsViewModel).GetMethod("BuildStatsModels", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(vm, null);

            // The name joins the FirstName and LastName of the single player statistic in the XML.
            Assert.Equal("Jonas Bech", vm.ShareFilterPersonName);
        }
    }
}
