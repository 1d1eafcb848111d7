// Plain Android stand-in (stubs/): a drawable keeps its bounds, alpha and tint; nothing draws.
namespace Android.Graphics.Drawables
{
    public abstract partial class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect();

        public virtual int IntrinsicWidth => -1;

        public virtual int IntrinsicHeight => -1;

        public virtual int Alpha { get; set; } = 255;

        public void SetAlpha(int alpha) => Alpha = alpha;

        public ColorFilter ColorFilter { get; private set; }

        public void SetBounds(int left, int top, int right, int bottom) => Bounds = new Rect(left, top, right, bottom);

        public virtual void SetColorFilter(ColorFilter colorFilter) => ColorFilter = colorFilter;

        public void SetColorFilter(Color color, PorterDuff.Mode mode) => ColorFilter = new PorterDuffColorFilter(color, mode);

        public void ClearColorFilter() => ColorFilter = null;

        /// <summary>
        /// Draws nothing for any drawable here, where Android's colour and bitmap drawables paint
        /// onto the canvas.
        /// </summary>
        public virtual void Draw(Canvas canvas) { }

        public Drawable Mutate() => this;

        public int? Tint { get; private set; }

        public virtual void SetTint(int tintColor) => Tint = tintColor;
    }

    /// <summary>A drawable of one colour.</summary>
    public partial class ColorDrawable : Drawable
    {
        public ColorDrawable() { }

        public ColorDrawable(Color color) { Color = color; }

        public Color Color { get; set; }
    }

    /// <summary>A drawable of a bitmap.</summary>
    public partial class BitmapDrawable : Drawable
    {
        /// <summary>
        /// res is ignored, so the intrinsic size is the bitmap's own, not scaled by resource
        /// density as on Android.
        /// </summary>
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }

        public Bitmap Bitmap { get; }

        public override int IntrinsicWidth => Bitmap?.Width ?? -1;

        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
    }
}

namespace Android.Graphics.Drawables
{
    /// <summary>An animated image (GIF/WebP); nothing animates here: it only keeps whether it runs.</summary>
    public partial class AnimatedImageDrawable : Drawable
    {
        public bool IsRunning { get; private set; }

        public void Start() => IsRunning = true;

        public void Stop() => IsRunning = false;
    }
}
