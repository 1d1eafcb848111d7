/*
 * A list tile for an activity task: callbacks for a button, a count value given as text and a
 * selection checkbox, plus their initial values.
 */
using System;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class HOActivityTaskTileConfiguration : ListItemTileConfiguration
	{
		public Action<bool> ButtonClicked { get; set; }
		public Action<string> CountValueChanged { get; set; }
		/// <summary>
		/// Nullable, so null means no starting count is given.
		/// </summary>
		public int? InitialCountValue { get; set; }
		public Action<bool> ShowSelectionCheckboxChanged { get; set; }
		public bool InitialOpenForCarSelection { get; set; }

		public HOActivityTaskTileConfiguration( TileIdentifier identifier) : base( identifier )
		{
		}
	}
}
