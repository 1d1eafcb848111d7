using System;
using AlreTor.BLL;
using AlreTor.BLL.Messaging;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	//---------------------------------------------------------------
	// ListItemCheckboxTileConfiguration
	public class ListItemCheckboxTileConfiguration : ListItemTileConfiguration
	{
	//	=================== P R O P S ===================

		public string Text{get;set;}
		/// <summary>
		/// Applies the starting checked state.
		/// </summary>
		public bool InitiallyChecked{get;set;}

		public bool IsToggleSwitch{get;set;}
		/// <summary>
		/// Receives the new checked state and an int, passed by the caller raising the change.
		/// </summary>
		public Action<bool,int> CheckedChanged{get;set;}
		

		//	=================== C O N S T R U C T O R S / I N I T S ===================
		

		public ListItemCheckboxTileConfiguration(TileIdentifier identifier):base(identifier)
		{
			
		}
	}
}
