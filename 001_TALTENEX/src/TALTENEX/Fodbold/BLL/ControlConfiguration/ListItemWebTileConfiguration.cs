/*
 * Holds settings for a web-content list tile. Both constructors pass TileIdentifier.ListItemWeb.
 * The two-argument constructor sets only Html and BaseUrl, and every other property keeps its
 * initializer until a caller assigns it.
 */
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class ListItemWebTileConfiguration : ListItemTileConfiguration
	{
		/// <summary>
		/// Leaves Html and BaseUrl null.
		/// </summary>
		public ListItemWebTileConfiguration() : base (TileIdentifier.ListItemWeb) { }

		public ListItemWebTileConfiguration (string html, string baseUrl) : base (TileIdentifier.ListItemWeb)
		{
			BaseUrl = baseUrl;
			Html = html;
		}

		public string BaseUrl { get; set; }

		public bool AutoLoad { get; set; }= true;

		public string Html { get; set; }

		public bool AdjustToHtmlDimensions { get; set; }

		public bool OpenLinkExternal { get; set; }

		public string LazyLoadPlaceholderImageResource { get; set; } = "ListItemWebTileLazyLoadPlaceholder";

		public int ResumeDelayMS { get; set; }

		public bool RenderStatic { get; set; } = true;

		public int WebViewInitialHeight { get; set; } = 50;

		/// <summary>
		/// Defaults to int.MaxValue, so the default sets no practical cap on height.
		/// </summary>
		public int WebViewMaxHeight { get; set; } = int.MaxValue;

		public ColorInfo TextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;

		public bool IsVideo { get; set; }

		public SizeFormat VideoAspect { get; set; } = SizeFormat.StandardDisplay_16_9;
	}
}
