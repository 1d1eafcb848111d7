/*
 * Partial tile configuration with one slot per statistics model type: player statistics, team
 * details, match details, position history, formations, goal statistics and team profiles. The
 * constructors set none of them and only forward to ListItemTileConfiguration, so each slot starts
 * null until a caller assigns it.
 */
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.TeamStatistics;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public partial class PlayerStatisticTileConfiguration : ListItemTileConfiguration
	{
		public PlayerStatisticTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public PlayerStatisticTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}

		public PlayerStatisticsStatsModel PlayerStatisticsStatsModel {get; set; }

		public TeamDetailsStatsModel TeamDetailsStatsModel { get; set;  }

		public MatchDetailsStatsModel MatchDetailsStatsModel { get; set; }

		public PositionHistoryStatsModel PositionHistoryStatsModel { get; set; }

		public FormationsStatsModel FormationsStatsModel { get; set; }

		public GoalStatisticsStatsModel GoalStatisticsStatsModel { get; set; }

		public TeamProfilesStatsModel TeamProfilesStatsModel { get; set; }

		/// <summary>The title of the search filter chosen before the tile shows.</summary>
		public string preSelectedSearchFilterTitled { get; set; }
	}
}
