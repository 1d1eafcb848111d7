/*
 * A list tile built around one team object, with a callback for status button presses on a person
 * in a team activity.
 */
using System;
using AlreTor.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using HOTeamActivity = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class HOActivityInfoTileConfiguration : ListItemTileConfiguration
	{
		public HOTeamDTO HOTeam { get; set; }
		/// <summary>
		/// The callback gets the pressed button's configuration and the person it belongs to as one
		/// tuple.
		/// </summary>
		public Action<(StatusButtonConfigurations.Configuration button, HOTeamActivity.TeamActivityPersonModel person)> OnStatusButtonClick { get; set; }

		public HOActivityInfoTileConfiguration( TileIdentifier identifier, HOTeamDTO hoTeam ) : base( identifier )
		{
			HOTeam = hoTeam;
		}
	}
}
