/*
 * An item decoration that paints a solid band of the given height and color directly beneath the
 * last laid-out child. The band is drawn over the list, so it fills the space below short content.
 */
using Android.Graphics;
using AndroidX.RecyclerView.Widget;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class RecyclerViewBottomFiller : RecyclerView.ItemDecoration
    {
        private readonly int _height;
        private readonly Android.Graphics.Color _color;
        private readonly Android.Graphics.Paint _paint;

        public RecyclerViewBottomFiller(int height, Android.Graphics.Color color)
        {
            _height = height;
            _color = color;

            _paint = new Paint();
            _paint.AntiAlias = true;
        }

        public override void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            int left = parent.PaddingLeft;
            int right = parent.Width - parent.PaddingRight;

            int childCount = parent.ChildCount;
            // Every child but the last is skipped, so only the bottom-most attached child gets a
            // band; with no children nothing is drawn.
            for (int i = 0; i < childCount; i++)
            {
                if (i < childCount - 1)
                {
                    continue;
                }
                View child = parent.GetChildAt(i);
                var layoutParams = (RecyclerView.LayoutParams)child.LayoutParameters;

                // The band starts below the child's bottom margin and spans the parent's width
                // minus horizontal padding. For example, child bottom 500, margin 8 and height 200
                // paint y 508 to 708.
                int top = child.Bottom + layoutParams.BottomMargin;
                int bottom = top + _height;

                _paint.Color = _color;
                c.DrawRect(left, top, right, bottom, _paint);
            }
        }
    }
}
