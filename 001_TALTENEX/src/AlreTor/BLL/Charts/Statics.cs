/*
 * Holds the shared chart colours: black at 0.2 alpha for inactive elements, plus positive,
 * neutral, negative and warning colours built from RGB values.
 */
using AlreTor.BLL.Drawing;

namespace AlreTor.BLL.Charts
{
	public static class Statics
	{
		public static class Colors
		{
			public static ColorInfo InactiveChartElement = ColorInfo.Black;
			public static float InactiveChartElementAlpha = 0.2f;

			public static ColorInfo PositiveColor = ColorInfo.FromRGB(167, 210, 80);
			public static ColorInfo NeutralColor = ColorInfo.FromRGB(48, 68, 85);
			public static ColorInfo NegativeColor = ColorInfo.FromRGB(233, 59, 63);
			public static ColorInfo WarningColor = ColorInfo.FromRGB(235, 221, 96);
		}
	}
}
