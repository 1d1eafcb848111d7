/*
 * Settings for a match info tile holding a UnifiedMatch, a RefMatchInfoDTO and an optional action
 * button group, all null until assigned.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class MatchInfoTileConfiguration : ListItemTileConfiguration
	{
		public MatchInfoTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		// Alt efter kald, injiceres forskellige properties
		public ButtonGroupConfiguration ActionButtonGroup { get; set; }

		public UnifiedMatch Match { get; set; }

		public RefMatchInfoDTO MatchInfo { get; set;  }
	}
}
