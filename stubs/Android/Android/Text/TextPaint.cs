// Plain Android stand-in (stubs/): text paint and laid-out text. A static layout breaks its text
// into lines by the paint's measure (see Paint) and the width it is given.
namespace Android.Text
{
    public partial class TextPaint : Android.Graphics.Paint
    {
        public float Density { get; set; } = 1f;

        public TextPaint() { }

        public TextPaint(Android.Graphics.PaintFlags flags) : base(flags) { }
    }

    public abstract partial class Layout : Java.Lang.Object
    {
        protected Layout(string text, TextPaint paint, int width, Alignment align, float spacingMult, float spacingAdd)
        {
            Text = text;
            Paint = paint;
            Width = width;
            Align = align;
            SpacingMultiplier = spacingMult;
            SpacingAdd = spacingAdd;
        }

        public string Text { get; }

        public TextPaint Paint { get; }

        public int Width { get; }

        public Alignment Align { get; }

        public float SpacingMultiplier { get; }

        public float SpacingAdd { get; }

        public abstract int LineCount { get; }

        /// <summary>Each line is the text size times the multiplier, plus the added spacing.</summary>
        public int Height => (int)System.Math.Ceiling(LineCount * (Paint.TextSize * SpacingMultiplier + SpacingAdd));

        public sealed partial class Alignment : Java.Lang.Enum
        {
            Alignment() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static Alignment AlignNormal { get; } = new Alignment();
            public static Alignment AlignOpposite { get; } = new Alignment();
            public static Alignment AlignCenter { get; } = new Alignment();
        }
    }

    public partial class StaticLayout : Layout
    {
        public StaticLayout(string source, TextPaint paint, int width, Alignment align, float spacingmult, float spacingadd, bool includepad)
            : base(source, paint, width, align, spacingmult, spacingadd) { }

        /// <summary>The text's width spread over lines of the layout's width; at least one line.</summary>
        public override int LineCount
        {
            get
            {
                var textWidth = Paint.MeasureText(Text);
                return Width <= 0 ? 1 : System.Math.Max(1, (int)System.Math.Ceiling(textWidth / Width));
            }
        }
    }
}
