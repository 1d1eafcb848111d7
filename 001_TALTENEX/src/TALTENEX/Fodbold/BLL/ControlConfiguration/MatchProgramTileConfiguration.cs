/*
 * Settings for match-program tiles, defaulting to TileIdentifier.MatchProgram when no identifier
 * is given. Each Set method assigns one flag and returns this, so calls chain, for example new
 * MatchProgramTileConfiguration().SetShowRowPool(true).SetCanShowLive(false).
 */
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Extensions;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MatchProgramTileConfiguration : ListItemTileConfiguration
	{
		public MatchProgramTileConfiguration () : base (TileIdentifier.MatchProgram)
		{
		}

		public MatchProgramTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public MatchProgramTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor) : base (identifier, cellBackgroundColor)
		{
		}

		public TeamTypes TeamType { get; set; }

		public bool TrimTileHeightIOS { get; set; }

		/// <summary>
		/// Called without an argument, it sets the flag to true.
		/// </summary>
		public MatchProgramTileConfiguration SetTrimTileHeightIOS (bool x = true)
		{
			this.TrimTileHeightIOS = x;
			return this;
		}

		public bool ShowRowPool { get; set; }

		public MatchProgramTileConfiguration SetShowRowPool (bool x)
		{
			this.ShowRowPool = x;

			return this;
		}

		/// <summary>
		/// CanShowLive and CanShowFacts start true, unlike the other flags here, which start false.
		/// </summary>
		public bool CanShowLive { get; set; } = true;

		public bool CanShowFacts { get; set; } = true;

		public MatchProgramTileConfiguration SetCanShowLive (bool x)
		{
			this.CanShowLive = x;

			return this;
		}

		public MatchProgramTileConfiguration SetCanShowFacts (bool x)
		{
			this.CanShowFacts = x;

			return this;
		}


		public bool IsLiveSearchItem { get; set; }
		public MatchProgramTileConfiguration SetIsLiveSearchItem (bool x)
		{
			this.IsLiveSearchItem = x;

			return this;
		}

		public bool IsTeamCardSearchItem { get; set; }

		public MatchProgramTileConfiguration SetIsTeamCardSearchItem (bool x)
		{
			this.IsTeamCardSearchItem = x;

			return this;
		}
	}
}
