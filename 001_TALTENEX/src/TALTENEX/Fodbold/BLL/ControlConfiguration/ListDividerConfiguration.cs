/*
 * A list tile that draws a divider line, or an invisible spacer when built through CreateFiller.
 */
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	// MARK: Public
	public class ListDividerConfiguration : ListItemTileConfiguration
	{
		public ListDividerConfiguration(TileIdentifier identifier) : base( identifier ) { }

		public ListDividerConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor) : base( identifier, cellBackgroundColor ) { }

		public ColorInfo LineColor { get; set; }

		public bool IsDashed { get; set; }

		public float LineThickness { get; set; }

		public bool IsFillerItem { get; set; }

		// MARK: Static
		public static ListDividerConfiguration CreateFiller(float size)
		{
			return new ListDividerConfiguration( TileIdentifier.ListDivider )
			{
				IsFillerItem = true,
				LineThickness = size,
				LineColor = ColorInfo.Transparent,
				TileBackgroundColor = ColorInfo.Transparent
			};
		}
	}
}
