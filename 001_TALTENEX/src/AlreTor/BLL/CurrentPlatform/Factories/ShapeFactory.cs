using System.Linq;
using Android.Graphics;
using Android.Graphics.Drawables;
using AlreTor.BLL.CurrentPlatform.Drawing;

namespace AlreTor.BLL.CurrentPlatform.Factories
{
    /// <summary>
    /// Background shapes: rounded rectangles (a fill, an optional border, equal or per-corner radii,
    /// or a gradient fill) and the transparent spacer that linear layouts use as divider.
    /// </summary>
    public static partial class ShapeFactory
    {
        public static class RoundedRect
        {
            public static GradientDrawable CreateDrawable(Color color, float radius)
            {
                var drawable = new GradientDrawable();
                drawable.SetShape(ShapeType.Rectangle);
                drawable.SetColor(color.ToArgb());
                drawable.SetCornerRadius(radius);
                return drawable;
            }

            /// <summary>The radii go clockwise from the top left corner.</summary>
            public static GradientDrawable CreateDrawable(Color color, float topLeft, float topRight, float bottomRight, float bottomLeft)
            {
                var drawable = new GradientDrawable();
                drawable.SetShape(ShapeType.Rectangle);
                drawable.SetColor(color.ToArgb());
                drawable.SetCornerRadii(new[] { topLeft, topLeft, topRight, topRight, bottomRight, bottomRight, bottomLeft, bottomLeft });
                return drawable;
            }

            public static GradientDrawable CreateDrawable(Color color, Color borderColor, int borderWidth, float radius)
            {
                var drawable = CreateDrawable(color, radius);
                drawable.SetStroke(borderWidth, borderColor);
                return drawable;
            }

            /// <summary>The library's rectangle drawable with a fill, a border (rounded to whole pixels) and equal radii.</summary>
            public static SSRectangleDrawable CreateSSDrawable(Color color, Color borderColor, float borderWidth, float radius)
            {
                var drawable = new SSRectangleDrawable(color, (int)System.Math.Round(radius));
                drawable.SetStroke((int)System.Math.Round(borderWidth), borderColor);
                return drawable;
            }

            /// <summary>A gradient through the colours, in the drawable's default (top to bottom) direction.</summary>
            public static SSRectangleDrawable CreateSSGradientDrawable(Color[] colors, Color borderColor, int borderWidth, float radius)
            {
                var drawable = new SSRectangleDrawable();
                drawable.SetColors(colors.Select(x => x.ToArgb()).ToArray());
                drawable.SetCornerRadius((int)System.Math.Round(radius));
                drawable.SetStroke(borderWidth, borderColor);
                return drawable;
            }
        }

        public static class Divider
        {
            /// <summary>A transparent square of the spacing, which a linear layout puts between its children.</summary>
            public static GradientDrawable CreateDrawable(int spacing)
            {
                var drawable = new GradientDrawable();
                drawable.SetShape(ShapeType.Rectangle);
                drawable.SetColor(Color.Transparent.ToArgb());
                drawable.SetSize(spacing, spacing);
                return drawable;
            }
        }
    }
}
