/*
 * Represents one chart value with an optional category axis point, a fill colour that defaults to
 * RGB_235, and highlight and hidden flags. Its PercentageStart, PercentageEnd and PercentageSpan
 * fields are written by SSChartDataPointCollection.GetStack.
 */
using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.Charts
{
	public class SSChartDataPoint
	{
		public double Value { get; set; }
		public SSChartAxisPoint Category { get; set; }
		public double PercentageStart { get; set; }
		public double PercentageEnd { get; set; }
		public double PercentageSpan { get; set; }
		public ColorInfo FillColor { get; set; } = ColorInfo.RGB_235;
		public bool Highlight { get; set; }
		public bool Hidden { get; set; }

		public SSChartDataPoint()
		{
		}

		public SSChartDataPoint(double value)
		{
			Value = value;
		}

		public SSChartDataPoint(double value, ColorInfo fillColor)
		{
			Value = value;
			FillColor = fillColor;
		}

		/// <summary>
		/// Builds a new SSChartAxisPoint for the category, so each point made here gets its own
		/// identifier even when titles and indexes match.
		/// </summary>
		public SSChartDataPoint(double value, string categoryTitle, int categoryIndex)
		{
			Value = value;
			Category = new SSChartAxisPoint(categoryTitle, categoryIndex);
		}
		public SSChartDataPoint(double value, string categoryTitle, int categoryIndex, ColorInfo fillColor)
		{
			Value = value;
			Category = new SSChartAxisPoint(categoryTitle, categoryIndex);
			FillColor = fillColor;
		}
	}
}
