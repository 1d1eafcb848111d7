/*
 * Settings for a match-event minute tile: an initial minute plus callbacks for text changes and
 * submission, both null until a caller assigns them.
 */
using System;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MatchEventMinuteTileConfiguration : ListItemTileConfiguration
	{
		public MatchEventMinuteTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public MatchEventMinuteTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}

		public Action<string> TextChanged { get; set; }

		public Action Submit { get; set; }

		public int InitialMinute { get; set; }
	}
}
