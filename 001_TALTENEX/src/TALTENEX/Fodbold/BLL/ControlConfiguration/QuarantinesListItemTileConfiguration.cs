/*
 * List-item tile configuration for quarantine rows that adds a quarantine scope and a boolean flag
 * to the base tile settings. Both constructors only pass their arguments to the base class.
 */
using AlreTor.BLL;
using AlreTor.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class QuarantinesListItemTileConfiguration : ListItemTileConfiguration
	{
		public QuarantinesViewModel.QuarantineScope QuarantineScope { get; set; }
		public bool IsTALTENEX { get; set; }
		public QuarantinesListItemTileConfiguration(TileIdentifier identifier) : base(identifier) { }
		public QuarantinesListItemTileConfiguration(TileIdentifier identifier, AlreTor.BLL.Drawing.ColorInfo cellBackgroundColor)
			: base(identifier, cellBackgroundColor) { }
	}
}
