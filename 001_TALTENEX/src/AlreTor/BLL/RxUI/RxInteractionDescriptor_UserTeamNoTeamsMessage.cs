/*
 * A descriptor giving the alignment and margins for a no-teams message.
 */
using AlreTor.BLL.Geometry;

namespace AlreTor.BLL.RxUI
{
	public class RxInteractionDescriptor_UserTeamNoTeamsMessage : RxInteraction.InteractionDescriptor
	{
		public Alignment Alignment { get; set; }
		public Margins Margins { get; set; }
	}
}
