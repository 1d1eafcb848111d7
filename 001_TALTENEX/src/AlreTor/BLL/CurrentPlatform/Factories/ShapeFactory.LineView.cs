/*
 * Makes a line view: the solid constructor fills the whole view with the colour, the dashed one
 * draws a line shape whose stroke is the height thick. Both only record the requested size in
 * LineWidth and LineHeight; neither sizes the view.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
    public static partial class ShapeFactory
    {
        /// <summary>
        /// A horizontal line of the given size and colour, solid or dashed (dash and gap lengths in pixels).
        /// </summary>
        public class LineView : View
        {
            public int LineWidth { get; }
            public int LineHeight { get; }

            public LineView(Context context, int width, int height, Color color) : base(context)
            {
                LineWidth = width;
                LineHeight = height;
                SetBackgroundColor(color);
            }

            public LineView(Context context, int width, int height, int dashLength, int gapLength, Color color) : base(context)
            {
                LineWidth = width;
                LineHeight = height;
                var drawable = new GradientDrawable();
                drawable.SetShape(ShapeType.Line);
                // For example, height 2, dash 6 and gap 4 give 2 px thick strokes, 6 px long and 4
                // px apart.
                drawable.SetStroke(height, color, dashLength, gapLength);
                Background = drawable;
            }
        }
    }
}
