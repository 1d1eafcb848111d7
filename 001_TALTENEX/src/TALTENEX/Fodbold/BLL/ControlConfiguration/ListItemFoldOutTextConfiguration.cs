/*
 * A list tile configuration with a fixed FoldOutTextListItem identifier that holds fold-out state:
 * current, start and end expansion states, an expand flag, web or string content, and a collapsed
 * height.
 */
using AlreTor.BLL;
using AlreTor.BLL.Net;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	//---------------------------------------------------------------
	// ListItemFoldOutTextConfiguration
	public class ListItemFoldOutTextConfiguration : ListItemTileConfiguration
	{
			
		public ExpandableState ExpandedState{get;set;}
		public ExpandableState EndExpandedState{get;set;}
		public ExpandableState StartExpandedState{get;set;}
		public bool CanExpand{get;set;}
		public WebContent WebContent{get;set;}
		public string FoldableString{get;set;}
		public float CollapsedHeight{get;set;}

		public ListItemFoldOutTextConfiguration():base(BLL.TileIdentifier.FoldOutTextListItem)
		{

		}
	}
}
