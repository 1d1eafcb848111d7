// Plain Android stand-in (stubs/): colour filters keep their colour and blend mode.
namespace Android.Graphics
{
    public partial class PorterDuff : Java.Lang.Object
    {
        public enum Mode
        {
            Clear, Src, Dst, SrcOver, DstOver, SrcIn, DstIn, SrcOut, DstOut, SrcAtop, DstAtop, Xor, Darken, Lighten, Multiply, Screen, Add, Overlay
        }
    }

    public partial class ColorFilter : Java.Lang.Object
    {
    }

    public partial class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode)
        {
            Color = color;
            Mode = mode;
        }

        public Color Color { get; }

        public PorterDuff.Mode Mode { get; }
    }

    public partial class Canvas : Java.Lang.Object
    {
        /// <summary>The size of the bitmap drawn into (0 without one).</summary>
        public int Width => Bitmap?.Width ?? 0;

        public int Height => Bitmap?.Height ?? 0;

        public void DrawRoundRect(RectF rect, float rx, float ry, Paint paint) { }

        int saveCount;

        /// <summary>Nothing draws: the canvas keeps only its save depth.</summary>
        public int Save() => ++saveCount;

        /// <summary>
        /// Restoring more often than saving is ignored here, while Android throws
        /// IllegalStateException.
        /// </summary>
        public void Restore() { if (saveCount > 0) saveCount--; }

        /// <summary>
        /// The canvas keeps no transform, so this has no effect on later calls, unlike Android,
        /// where it shifts what is drawn next.
        /// </summary>
        public void Translate(float dx, float dy) { }

        public void DrawPath(Path path, Paint paint) { }

        public void DrawText(Java.Lang.ICharSequence text, int start, int end, float x, float y, Paint paint) { }

        public void DrawText(string text, float x, float y, Paint paint) { }

        public void DrawRect(float left, float top, float right, float bottom, Paint paint) { }

        public void DrawCircle(float cx, float cy, float radius, Paint paint) { }

        public Canvas() { }

        public Canvas(Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }

        /// <summary>Fills the canvas's bitmap with the colour.</summary>
        public void DrawColor(Color color)
        {
            if (Bitmap == null)
                return;
            for (int y = 0; y < Bitmap.Height; y++)
                for (int x = 0; x < Bitmap.Width; x++)
                    Bitmap.SetPixel(x, y, color.ToArgb());
        }
    }
}
