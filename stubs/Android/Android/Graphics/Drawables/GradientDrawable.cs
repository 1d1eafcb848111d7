// Plain Android stand-in (stubs/): a shape drawable keeps its shape, colour, corners and stroke.
namespace Android.Graphics.Drawables
{
    public partial class GradientDrawable : Drawable
    {
        public GradientType GradientType { get; private set; } = GradientType.LinearGradient;

        public void SetGradientType(GradientType gradientType) => GradientType = gradientType;

        public float GradientCenterX { get; private set; } = 0.5f;

        public float GradientCenterY { get; private set; } = 0.5f;

        public void SetGradientCenter(float x, float y)
        {
            GradientCenterX = x;
            GradientCenterY = y;
        }

        public GradientDrawable() { }

        public GradientDrawable(Orientation orientation, int[] colors)
        {
            GradientOrientation = orientation;
            Colors = colors;
        }

        public Orientation GradientOrientation { get; set; }

        public void SetOrientation(Orientation orientation) => GradientOrientation = orientation;

        public int[] Colors { get; private set; }

        public ShapeType Shape { get; private set; } = ShapeType.Rectangle;

        public Color Color { get; private set; }

        public float CornerRadius { get; private set; }

        public float[] CornerRadii { get; private set; }

        public int StrokeWidth { get; private set; }

        public Color StrokeColor { get; private set; }

        public void SetShape(ShapeType shape) => Shape = shape;

        public void SetColor(int argb) => Color = new Color(argb);

        /// <summary>
        /// Only the list's default colour is kept, so state changes such as pressed never alter it;
        /// Android keeps the whole list and picks a colour by state.
        /// </summary>
        public void SetColor(Android.Content.Res.ColorStateList colorStateList) => Color = new Color(colorStateList?.DefaultColor ?? 0);

        public void SetColors(int[] colors) => Colors = colors;

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetCornerRadii(float[] radii) => CornerRadii = radii;

        public void SetStroke(int width, Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        /// <summary>
        /// Dash width and gap are dropped, so a dashed stroke is kept as a solid one; Android draws
        /// it dashed.
        /// </summary>
        public void SetStroke(int width, Color color, float dashWidth, float dashGap) => SetStroke(width, color);

        public void SetSize(int width, int height)
        {
            SizeWidth = width;
            SizeHeight = height;
        }

        public int SizeWidth { get; private set; } = -1;

        public int SizeHeight { get; private set; } = -1;

        public override int IntrinsicWidth => SizeWidth;

        public override int IntrinsicHeight => SizeHeight;

        public sealed partial class Orientation : Java.Lang.Enum
        {
            Orientation() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static Orientation TopBottom { get; } = new Orientation();
            public static Orientation BottomTop { get; } = new Orientation();
            public static Orientation LeftRight { get; } = new Orientation();
            public static Orientation RightLeft { get; } = new Orientation();
        }
    }

    public enum ShapeType
    {
        Rectangle = 0,
        Oval = 1,
        Line = 2,
        Ring = 3,
    }
}

namespace Android.Graphics.Drawables
{
    public enum GradientType { LinearGradient = 0, RadialGradient = 1, SweepGradient = 2 }
}
