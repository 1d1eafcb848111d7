/*
 * Checks how the goal chart scale is derived from goal counts per minute interval.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.TeamStatistics;
using Xunit;

namespace TALTENEX.Tests.BLL
{
    public class TeamStatisticsTests
    {
        static List<GoalStatisticsDTO> Goals(params int[] intervals) => intervals.Select(x => new GoalStatisticsDTO { MinuteInterval = x }).ToList();

        [Fact]
        public void The_goal_chart_scale_follows_the_busiest_interval_of_either_side()
        {
            var model = new GoalStatisticsStatsModel
            {
                Goals = Goals(1, 1, 3),
                GoalsAgainst = Goals(2, 2, 2, 2, 2, 2, 2),
            };

            // Goals fall in intervals 1, 1 and 3, so the busiest has 2, while all 7 goals against
            // fall in interval 2. The larger count, 7, sets the raw maximum, and the scale rounds
            // it up to 10 with steps of 2.
            Assert.Equal(7, model.MaxRawValue);
            Assert.Equal(10, model.MaxScaleValue);
            Assert.Equal(2, model.ScaleModulusValue);
        }
    }
}
