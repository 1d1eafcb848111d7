/*
 * Handles right-swipes on list rows by asking the adapter's contextual action delegate for the
 * leading-side actions of the row at that layout position. GetMovementFlags enables a rightward
 * swipe only when actions exist and the cell is not a sponsor, refresh-forward or no-data tile. On
 * each draw frame the first action's colour and icon are copied into the base class's protected
 * fields, and the base then paints the revealed strip. When the swipe completes, the first
 * action's callback runs with the row's index path. The same query is repeated in all three
 * overrides, so the delegate's answer for a row should stay stable between them.
 */
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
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
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using static AlreTor.BLL.SSLib;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
	class ContextualLeadingSwipeCallback : ContextualSwipeCallback
	{
		/// <summary>
		/// Kept from the constructor for OnSwiped, which receives no RecyclerView argument.
		/// </summary>
		RecyclerView recyclerView;

		/// <summary>
		/// HorizontalAlignment.Right makes the base store ItemTouchHelper.Right, so its strip is
		/// drawn from the left edge out to the finger.
		/// </summary>
		public ContextualLeadingSwipeCallback(Context context, RecyclerView recyclerView, IItemTouchHelperAdapter adapter) : base(context, adapter, HorizontalAlignment.Right)
		{
			this.recyclerView = recyclerView;
		}

		public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
		{
			try
			{
				// The row's layout position becomes the first index of the path, with the second
				// fixed at 0.
				var actions = (recyclerView.GetAdapter() as FootballRecyclerViewAdapter).ContextualActionDelegate?.GetContextualSwipeActions(new IndexPath(viewHolder.LayoutPosition, 0), ContextualSwipeSide.Leading, StyleManager.AppColor.BackgroundRed.ColorInfo);
				// With no actions this returns before base.OnChildDraw, so neither the strip nor
				// the default row drawing runs for this frame.
				if (actions.NullOrEmpty())
				{
					return;
				}

				// Only the first action is shown; its colour and icon overwrite whatever values
				// the previous frame or row left in the shared base fields.
				backgroundColor = actions.First().BackgroundColor.NativeColor();
				icon = AppResources.GetImageDrawable(actions.First().IconImageResource);
			}
			catch (Exception ex)
			{
				// The exception is logged and swallowed, so drawing still goes ahead with the
				// colour and icon stored earlier.
				SSLogger.Log(ex);
			}

			base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
		}

		/// <summary>
		/// Queries the actions again at swipe time and invokes only the first one's Action, passing
		/// IndexPath.FromRow of the layout position.
		/// </summary>
		public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int i)
		{
			(recyclerView.GetAdapter() as FootballRecyclerViewAdapter).ContextualActionDelegate?.GetContextualSwipeActions(new IndexPath(viewHolder.LayoutPosition, 0), ContextualSwipeSide.Leading, StyleManager.AppColor.BackgroundRed.ColorInfo)
				.First()
				.Action?
				.Invoke(IndexPath.FromRow(viewHolder.LayoutPosition));
		}

		/// <summary>
		/// Actions are fetched before the tile checks, so the delegate is consulted even for rows
		/// that are then refused.
		/// </summary>
		public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
		{
			var actions = (recyclerView.GetAdapter() as FootballRecyclerViewAdapter).ContextualActionDelegate?.GetContextualSwipeActions(new IndexPath(viewHolder.LayoutPosition, 0), ContextualSwipeSide.Leading, StyleManager.AppColor.BackgroundRed.ColorInfo);

			if ((viewHolder as ListCellBase).CellView is SponsorListItemTileView || (viewHolder as ListCellBase).CellView is ListRefreshForwardTileView)
			{
				// Zero drag and zero swipe flags make ItemTouchHelper ignore the gesture on these
				// tiles.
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

			// Dragging stays off and only a rightward swipe is allowed.
			return ItemTouchHelper.Callback.MakeMovementFlags(0, ItemTouchHelper.Right);
		}
	}
}
