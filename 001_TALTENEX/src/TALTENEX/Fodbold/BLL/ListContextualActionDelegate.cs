/*
 * Base delegate for a list's contextual swipe actions. Both overloads return null by default;
 * subclasses override them to supply configurations for an index path and swipe side, the second
 * also receiving a background color.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL
{
	public class ListContextualActionDelegate
	{
		public virtual ListContextualSwipeActionConfiguration[] GetContextualSwipeActions(IndexPath indexPath, ContextualSwipeSide side)
		{
			return null;
		}

		public virtual ListContextualSwipeActionConfiguration[] GetContextualSwipeActions(IndexPath indexPath, ContextualSwipeSide side, ColorInfo backgroundColor)
		{
			return null;
		}
	}
}
