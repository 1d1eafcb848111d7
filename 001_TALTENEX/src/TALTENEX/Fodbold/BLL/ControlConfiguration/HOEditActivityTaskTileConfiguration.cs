/*
 * A list tile for editing an activity task: callbacks for task checkboxes, a text count value and
 * a car selection checkbox.
 */
using System;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class HOEditActivityTaskTileConfiguration : ListItemTileConfiguration
	{
		/// <summary>
		/// Receives an int together with the new checkbox state.
		/// </summary>
		public Action<int, bool> TaskCheckboxChanged { get; set; }
		public Action<string> CountValueChanged { get; set; }
		public int? InitialCountValue { get; set; }
		public Action<bool> ShowCarSelectionCheckboxChanged { get; set; }

		public HOEditActivityTaskTileConfiguration( TileIdentifier identifier ) : base( identifier )
		{
		}
	}
}
