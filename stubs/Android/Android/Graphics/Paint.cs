// Plain Android stand-in (stubs/): a paint keeps its settings. Nothing draws, and there are no
// fonts: text is measured as if each character were half the text size wide and one text size high.
namespace Android.Graphics
{
    public partial class Paint : Java.Lang.Object
    {
        public Align TextAlign { get; set; } = Align.Left;

        public void SetColor(Color color) => Color = color;

        public sealed partial class Align : Java.Lang.Enum
        {
            Align() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static Align Left { get; } = new Align();
            public static Align Center { get; } = new Align();
            public static Align Right { get; } = new Align();
        }

        public Cap StrokeCap { get; set; }

        /// <summary>The font's ascent above the baseline (negative), as its metrics give it.</summary>
        public float Ascent() => GetFontMetricsInt().Ascent;

        public float MeasureText(Java.Lang.ICharSequence text, int start, int end) => MeasureText(text?.ToString().Substring(start, end - start));

        public sealed partial class Cap : Java.Lang.Enum
        {
            Cap() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static Cap Butt { get; } = new Cap();
            public static Cap Round { get; } = new Cap();
            public static Cap Square { get; } = new Cap();
        }

        public Paint() { }

        public Paint(PaintFlags flags) { Flags = flags; AntiAlias = flags.HasFlag(PaintFlags.AntiAlias); }

        public PaintFlags Flags { get; set; }

        public bool AntiAlias { get; set; }

        public float TextSize { get; set; } = 12f;

        public Color Color { get; set; }

        public float StrokeWidth { get; set; }

        public Typeface Typeface { get; private set; }

        public Style PaintStyle { get; private set; } = Style.Fill;

        public Typeface SetTypeface(Typeface typeface) => Typeface = typeface;

        public void SetStyle(Style style) => PaintStyle = style;

        /// <summary>
        /// Width is half the text size for each character, whatever the characters or typeface,
        /// while Android measures the font's glyphs.
        /// </summary>
        public float MeasureText(string text) => (text?.Length ?? 0) * TextSize / 2f;

        public void GetTextBounds(string text, int start, int end, Rect bounds)
        {
            bounds.Set(0, 0, (int)System.Math.Ceiling((end - start) * TextSize / 2f), end > start ? (int)System.Math.Ceiling(TextSize) : 0);
        }

        /// <summary>The font's vertical measures for the text size (ascent above the baseline is negative).</summary>
        public FontMetricsInt GetFontMetricsInt()
        {
            var fm = new FontMetricsInt();
            GetFontMetricsInt(fm);
            return fm;
        }

        public int GetFontMetricsInt(FontMetricsInt fmi)
        {
            if (fmi != null)
            {
                // These are fixed shares of the text size (0.8 above the baseline, 0.2 below),
                // where Android reads them from the typeface.
                fmi.Top = fmi.Ascent = -(int)System.Math.Ceiling(TextSize * 0.8f);
                fmi.Bottom = fmi.Descent = (int)System.Math.Ceiling(TextSize * 0.2f);
                fmi.Leading = 0;
            }
            return (int)System.Math.Ceiling(TextSize);
        }

        public partial class FontMetricsInt : Java.Lang.Object
        {
            public int Ascent { get; set; }
            public int Bottom { get; set; }
            public int Descent { get; set; }
            public int Leading { get; set; }
            public int Top { get; set; }
        }

        public sealed partial class Style : Java.Lang.Enum
        {
            Style() : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { }

            public static Style Fill { get; } = new Style();
            public static Style Stroke { get; } = new Style();
            public static Style FillAndStroke { get; } = new Style();
        }
    }

    [System.Flags]
    public enum PaintFlags
    {
        AntiAlias = 1,
        FilterBitmap = 2,
        Dither = 4,
        UnderlineText = 8,
        StrikeThruText = 16,
        FakeBoldText = 32,
    }
}
