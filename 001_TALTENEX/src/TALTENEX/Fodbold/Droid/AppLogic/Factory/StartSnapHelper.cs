/*
 * Snaps a horizontal list so the chosen item's start lines up with the list's start padding,
 * instead of centring it as the base pager helper does. FindSnapView keeps the first visible item
 * if at least half of it still shows and otherwise moves to the next one. It returns null once the
 * last item is fully visible, so no snap happens at the end. CalculateDistanceToFinalSnap turns
 * the chosen view into a horizontal scroll distance, and GetSnapPosition reports that view's
 * adapter position.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using static AlreTor.BLL.SSLib;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
	public class StartSnapHelper : PagerSnapHelper
	{
		OrientationHelper verticalHelper;
		OrientationHelper horizontalHelper;
		public int CurrentIndex { get; set; }

		public override int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, View targetView)
		{
			int[] result = new int[2];
			// Only the x distance is ever set; the y slot stays 0.
			if (layoutManager.CanScrollHorizontally())
			{
				result[0] = DistanceToStart(targetView, OrientationHelper.CreateHorizontalHelper(layoutManager));
			}
			else
			{
				result[0] = 0;
			}
			return result;
		}

		public override View FindSnapView(RecyclerView.LayoutManager layoutManager)
		{
			return GetStartView(layoutManager, OrientationHelper.CreateHorizontalHelper(layoutManager));
		}

		int DistanceToStart(View targetView, OrientationHelper helper)
		{
			// A decorated start of 40 with a start padding of 16 gives a scroll of 24.
			return helper.GetDecoratedStart(targetView) - helper.StartAfterPadding;
		}

		View GetStartView(RecyclerView.LayoutManager layoutManager, OrientationHelper helper)
		{
			// The layout manager must be a LinearLayoutManager, otherwise the cast throws
			// InvalidCastException.
			var linearLayoutManager = ((LinearLayoutManager)layoutManager);
			var firstVisibleItemPosition = linearLayoutManager.FindFirstVisibleItemPosition();
			var isLastItem = (linearLayoutManager.FindLastCompletelyVisibleItemPosition() == linearLayoutManager.ItemCount - 1);
			if (firstVisibleItemPosition == RecyclerView.NoPosition || isLastItem)
			{
				return null;
			}

			var child = layoutManager.FindViewByPosition(firstVisibleItemPosition);
			// A 300-wide item whose end is at 160 is kept; an end at 120 moves the snap to the
			// next item.
			if (helper.GetDecoratedEnd(child) >= (helper.GetDecoratedMeasurement(child) / 2) && helper.GetDecoratedEnd(child) > 0)
			{
				return child;
			}

			return layoutManager.FindViewByPosition(firstVisibleItemPosition + 1);
		}

		OrientationHelper GetVerticalHelper(RecyclerView.LayoutManager layoutManager)
		{
			if (verticalHelper == null)
			{
				verticalHelper = OrientationHelper.CreateVerticalHelper(layoutManager);
			}
			return verticalHelper;
		}

		OrientationHelper GetHorizontalHelper(RecyclerView.LayoutManager layoutManager)
		{
			if (horizontalHelper == null)
			{
				horizontalHelper = OrientationHelper.CreateHorizontalHelper(layoutManager);
			}
			return horizontalHelper;
		}

		public int GetSnapPosition(RecyclerView.LayoutManager layoutManager)
		{
			var mSnapView = FindSnapView(layoutManager);

			if (mSnapView != null)
				return layoutManager.GetPosition(mSnapView);

			// Returned when FindSnapView finds nothing, including when the last item is fully
			// visible.
			return RecyclerView.NoPosition;
		}
	}
}
