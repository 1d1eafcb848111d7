/*
 * An item decoration that gives every item the same fixed left, top, right and bottom offsets, in
 * pixels.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class RecyclerViewSpacer : RecyclerView.ItemDecoration
    {
        private readonly int left;
        private readonly int right;
        private readonly int bottom;
        private readonly int top;

        public RecyclerViewSpacer(int left, int top, int right, int bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public override void GetItemOffsets(Android.Graphics.Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);

            // Offsets of neighbouring items add up, so with top 8 and bottom 8, two stacked items
            // end up 16 apart.
            outRect.Left = left;
            outRect.Right = right;
            outRect.Bottom = bottom;
            outRect.Top = top;
        }
    }
}
