/*
 * Handles left-swipes on list rows, mirroring the leading-side callback but requesting
 * ContextualSwipeSide.Trailing actions from the adapter's delegate. Movement flags allow a
 * leftward swipe only for rows that have actions and are not sponsor, refresh-forward or no-data
 * tiles. Each draw frame loads the first action's colour and icon into the base fields, which the
 * base uses to paint the strip on the right. When the swipe completes, the first action is run for
 * the row. Each override repeats the same delegate query independently.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Sponsor;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Data.XamarinItemTouchHelper;
using AlreTor.BLL.DataSet;
using static AlreTor.BLL.SSLib;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
	class ContextualTrailingSwipeCallback : ContextualSwipeCallback
	{
		/// <summary>
		/// Stored because OnSwiped has no RecyclerView parameter and needs the adapter.
		/// </summary>
		RecyclerView recyclerView;

		/// <summary>
		/// HorizontalAlignment.Left maps to ItemTouchHelper.Left in the base, so the strip grows
		/// from the row's right edge.
		/// </summary>
		public ContextualTrailingSwipeCallback(Context context, RecyclerView recyclerView, IItemTouchHelperAdapter adapter) : base(context, adapter, HorizontalAlignment.Left)
		{
			this.recyclerView = recyclerView;
		}

		public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
		{
			try
			{
				// The section index is always 0; the row comes from the holder's layout position.
				var actions = (recyclerView.GetAdapter() as FootballRecyclerViewAdapter).ContextualActionDelegate?.GetContextualSwipeActions(new IndexPath(viewHolder.LayoutPosition, 0), ContextualSwipeSide.Trailing, StyleManager.AppColor.BackgroundRed.ColorInfo);
				// No actions means an early return that skips base.OnChildDraw entirely for this
				// frame.
				if (actions.NullOrEmpty())
				{
					return;
				}

				// Only the first trailing action supplies the colour and icon the base draws.
				backgroundColor = actions.First().BackgroundColor.NativeColor();
				icon = AppResources.GetImageDrawable(actions.First().IconImageResource);
			}
			catch (Exception ex)
			{
				// The failure is logged and drawing continues with the previously stored colour
				// and icon.
				SSLogger.Log(ex);
			}

			base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
		}

		public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
		{
			// Fetched up front, even though tile checks below may reject the row regardless of the
			// result.
			var actions = (recyclerView.GetAdapter() as FootballRecyclerViewAdapter).ContextualActionDelegate?.GetContextualSwipeActions(new IndexPath(viewHolder.LayoutPosition, 0), ContextualSwipeSide.Trailing, StyleManager.AppColor.BackgroundRed.ColorInfo);

			if ((viewHolder as ListCellBase).CellView is SponsorListItemTileView || (viewHolder as ListCellBase).CellView is ListRefreshForwardTileView)
			{
				// Sponsor and refresh-forward tiles get no drag or swipe flags.
				return ItemTouchHelper.Callback.MakeMovementFlags(0, 0);
			}

			if ((viewHolder as ListCellBase).CellView is NoDataDescriptionView)
			{
				return ItemTouchHelper.Callback.MakeMovementFlags(0, 0);
			}

			if (actions.NullOrEmpty())
			{
				return ItemTouchHelper.Callback.MakeMovementFlags(0, 0);
			}

			// Leftward swipe only; dragging stays disabled.
			return ItemTouchHelper.Callback.MakeMovementFlags(0, ItemTouchHelper.Left);
		}

		/// <summary>
		/// Re-queries at completion time and invokes the first action's Action with an index path
		/// built from the layout position.
		/// </summary>
		public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int i)
		{
			(recyclerView.GetAdapter() as FootballRecyclerViewAdapter).ContextualActionDelegate?.GetContextualSwipeActions(new IndexPath(viewHolder.LayoutPosition, 0), ContextualSwipeSide.Trailing, StyleManager.AppColor.BackgroundRed.ColorInfo)
				.First()
				.Action?
				.Invoke(IndexPath.FromRow(viewHolder.LayoutPosition));
		}
	}
}
