/*
 * Settings for a passport membership-clubs tile, supplied as delegates. Per-member functions
 * decide whether resigning is allowed and supply resign request info and a resign date display
 * string. A separate callback fires when withdrawal is requested. All start null.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PassportMembershipClubsTileConfiguration : ListItemTileConfiguration
	{
		public PassportMembershipClubsTileConfiguration (TileIdentifier identifier) : base (identifier)
		{
		}

		public PassportMembershipClubsTileConfiguration (TileIdentifier identifier, ColorInfo cellBackgroundColor)
			: base (identifier, cellBackgroundColor)
		{
		}

		public Func<ClubMemberModel, bool> CanResign { get; set; }
		public Func<ClubMemberModel, string> ResignRequestInfo { get; set; }
		public Func<ClubMemberModel, string> ResignDateTimeDisplay { get; set; }
		public Action DidRequestWithdrawal { get; set; }
	}
}
