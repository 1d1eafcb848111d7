/*
 * A list tile configuration with a fixed ListItemImageView identifier that holds an image
 * reference, a target URL, a fit flag and a height that defaults to 200.UIDimension().
 */
using AlreTor.BLL;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	//---------------------------------------------------------------
	// ListItemImageTileConfiguration
	public class ListItemImageTileConfiguration : ListItemTileConfiguration
	{
	//	=================== P R O P S ===================

		public ImageReference ImageRef{get;set;}
		public float ImageHeight{get;set;}=200.UIDimension();
		public bool FitImage{get;set;}
		public string TargetUrl{get;set;}

		public ListItemImageTileConfiguration():base(BLL.TileIdentifier.ListItemImageView)
		{
			
		}
	}
}
