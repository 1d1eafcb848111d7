/*
 * Video highlight tile bound to TileIdentifier.MatchVideoHighlightListItem, adding only a
 * UnifiedMatch property.
 */
using TALTENEX.Fodbold.BLL.Model;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MatchVideoHighlightListItemTileConfiguration : VideoPlayerListItemTileConfiguration
	{
		public MatchVideoHighlightListItemTileConfiguration () : base (TileIdentifier.MatchVideoHighlightListItem)
		{
		}

		public UnifiedMatch Match { get; set; }
	}
}
