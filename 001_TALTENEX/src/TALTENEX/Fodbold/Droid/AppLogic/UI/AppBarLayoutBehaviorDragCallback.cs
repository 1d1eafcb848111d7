/*
 * Supplies an AppBarLayout drag callback whose CanDrag answer follows the settable DragEnabled
 * flag, which defaults to true.
 */
using Google.Android.Material.AppBar;
using AndroidX.CoordinatorLayout.Widget;


namespace TALTENEX.Fodbold.Droid.AppLogic.UI
{
	public class AppBarLayoutBehaviorDragCallback : AppBarLayout.Behavior.DragCallback
	{
		public override bool CanDrag(Java.Lang.Object @object)
		{
			return this.DragEnabled;
		}

		public bool DragEnabled { get; set; } = true;
	}
}
