/*
 * Paints a coloured strip and an optional icon in the space a row uncovers while it is swiped, in
 * one direction fixed at construction. Subclasses set the protected backgroundColor and icon
 * before calling OnChildDraw here. That method sizes the strip from dX, draws it, places the icon
 * beside the exposed edge, and then hands off to ItemTouchHelper's default drawing. Unless a
 * subclass overrides OnSwiped, a completed swipe reports the row's layout position through Swiped.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Data.XamarinItemTouchHelper;
using static AlreTor.BLL.SSLib;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
	public class ContextualSwipeCallback : SimpleItemTouchHelperCallback
	{
		/// <summary>
		/// Raised only by this class's OnSwiped, so subclasses that override OnSwiped bypass it.
		/// </summary>
		public Action<int> Swiped { get; set; }

		/// <summary>
		/// One drawable is reused across frames; its colour and bounds are reset on every draw.
		/// </summary>
		readonly ColorDrawable background;
		/// <summary>
		/// The Clear transfer mode makes this paint erase the pixels it covers instead of painting
		/// over them.
		/// </summary>
		readonly Paint clearPaint;
		/// <summary>
		/// Holds ItemTouchHelper.Left or ItemTouchHelper.Right and drives both the movement flags
		/// and the strip and icon geometry.
		/// </summary>
		readonly int swipeDirection;

		protected Color backgroundColor;
		protected Drawable icon;

		public ContextualSwipeCallback(Context context, IItemTouchHelperAdapter adapter, HorizontalAlignment swipeDirection) : base(adapter)
		{
			// Any alignment other than Left, not only Right, yields a rightward swipe.
			this.swipeDirection = swipeDirection == HorizontalAlignment.Left ? ItemTouchHelper.Left : ItemTouchHelper.Right;

			background = new ColorDrawable();
			clearPaint = new();
			clearPaint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.Clear));

		}

		public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
		{
			var itemView = viewHolder.ItemView;
			var itemHeight = itemView.Bottom - itemView.Top;
			background.Color = backgroundColor;

			if (swipeDirection == ItemTouchHelper.Left)
			{
				// A left swipe has negative dX: with Right 1080 and dX -200, the strip spans x 880
				// to 1080.
				background.SetBounds(itemView.Right + dX.ToInt(), itemView.Top, itemView.Right, itemView.Bottom);
			}
			else
			{
				// A right swipe spans x 0 to dX, so with dX 200 it covers 0 to 200; this assumes
				// the row starts at the parent's left edge.
				background.SetBounds(0, itemView.Top, dX.ToInt(), itemView.Bottom);
			}

			background.Draw(c);

			if (icon is not null)
			{
				DrawIconAccessory(c, itemView, itemHeight);
			}

			// The default implementation translates the row by dX and dY, leaving the strip
			// visible in the area the row vacates.
			base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
		}

		public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
		{
			return ItemTouchHelper.Callback.MakeMovementFlags(0, swipeDirection);
		}

		void ClearCanvas(Canvas c, float left, float top, float right, float bottom)
		{
			c.DrawRect(left, top, right, bottom, clearPaint);
		}

		void DrawIconAccessory(Canvas c, View itemView, int itemHeight)
		{
			// Centres the icon vertically: with Top 100, row height 120 and icon height 48, top =
			// 100 + 36 = 136.
			var top = itemView.Top + (itemHeight - icon.IntrinsicHeight) / 2;

			// Half the icon width plus 10.Px(); with a 48-pixel icon and 30 for 10.Px(), the
			// padding is 54.
			var leftPadding = (icon.IntrinsicWidth / 2 + 10.Px());

			// The icon sits near the left edge for right swipes and is mirrored from the row's
			// right edge for left swipes; with padding 54, width 48 and Right 1080, it spans 54 to
			// 102, or 978 to 1026.
			var left = swipeDirection == ItemTouchHelper.Right
				? leftPadding
				: itemView.Right - leftPadding - icon.IntrinsicWidth;

			var right = swipeDirection == ItemTouchHelper.Right
				? left + icon.IntrinsicWidth
				: itemView.Right - leftPadding;

			var bottom = top + icon.IntrinsicHeight;

			icon.SetBounds(left, top, right, bottom);

			icon.Draw(c);
		}

		public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int i)
		{
			Swiped?.Invoke(viewHolder.LayoutPosition);
		}
	}
}
