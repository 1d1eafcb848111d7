/*
 * Settings for a Mom list tile: home and away access flags, plus callbacks for a player image
 * click, given a TeamSide, and for a pick, given a pair of strings.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MomListItemTileConfiguration : ListItemTileConfiguration
	{
		public MomListItemTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public MomListItemTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}

		public Action<TeamSide> PlayerImageClicked { get; set; }

		public Action<(string, string)> MomPicked { get; set; }

		public bool AccessHomeMOM { get; set; }

		public bool AccessAwayMOM { get; set; }
	}
}
