/*
 * Turns chart values into positions on a 0 to 100 scale. The extensions group data points by
 * category title, and SSChartModel holds the chart type, the axis scales and the direction flags.
 */
using System.Linq;

namespace AlreTor.BLL.Charts
{
	public static class SSChartExtensions
	{
		public static System.Collections.Generic.IEnumerable<System.Linq.IGrouping<string, SSChartDataPoint>> CategoryGroupsByTitle(this SSChartDataPoint[] dataPoints)
		{
			// Grouping reads Category.Title, so every point passed in needs a Category.
			return dataPoints.GroupBy(x => x.Category.Title);
		}

		public static SSChartAxisPoint[] DistinctCategoriesByTitle(this SSChartDataPoint[] dataPoints)
		{
			// Takes the Category of the first point in each title group, so points that share a
			// title collapse to one axis point.
			return CategoryGroupsByTitle(dataPoints)
				.Select(x => x.First().Category)
				.ToArray();
		}
	}

	public class SSChartModel
	{
		public Chart ChartType { get; private set; }
		public bool ShowRoundedValues { get; set; } = true;
		public string ChartTitle { get; set; }
		public SSChartAxisPoint[] XAxisScale { get; set; }
		public SSChartAxisPoint[] YAxisScale { get; set; }
		public bool XAxisDescending { get; set; }
		public bool YAxisDescending { get; set; }

		public SSChartModel(Chart chartType)
		{
			ChartType = chartType;
		}

		public static float GetPlotPosition(float pointValue, int scale, Axis axis)
		{
			// Y is inverted to 100 minus the share; for example, value 25 on scale 100 gives 75
			// for Y and 25 for X.
			var percentage = ((pointValue * 100) / scale);

			if (axis == Axis.Y)
			{
				return 100 - percentage;
			}
			else
			{
				return percentage;
			}
		}

		public static float GetPlotPosition(float pointValue, int scale, Axis axis, bool descending)
		{
			var percentage = ((pointValue * 100) / scale);
			var value = 0f;

			// Descending swaps the inversion: value 25 on scale 100 gives 25 for Y and 75 for X.
			if (descending)
			{
				value = axis == Axis.Y ? percentage : 100 - percentage;
			}
			else
			{
				value = axis == Axis.Y ? 100 - percentage : percentage;
			}

			return value;
		}

		public double GetPercentOfXScale(double value)
		{
			// Expresses the value as a percentage of the number of X axis points; for example, 2
			// of 8 points gives 25.
			return (value * 100) / XAxisScale.Length;
		}

		public double GetPercentOfYScale(double value)
		{
			return (value * 100) / YAxisScale.Length;
		}
	}
}
