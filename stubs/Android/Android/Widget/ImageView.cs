// Plain Android stand-in (stubs/): an image view keeps the image (resource, drawable or bitmap),
// scale type and colour filter set on it.
namespace Android.Widget
{
    public partial class ImageView : Android.Views.View
    {
        public int ImageAlpha { get; set; } = 255;

        /// <summary>
        /// This is only kept: measuring never uses it, where Android's ImageView keeps the image's
        /// aspect ratio when it is set.
        /// </summary>
        public bool AdjustViewBounds { get; private set; }

        public void SetAdjustViewBounds(bool adjustViewBounds) => AdjustViewBounds = adjustViewBounds;

        public void SetColorFilter(Android.Graphics.Color color) => ColorFilter = new Android.Graphics.PorterDuffColorFilter(color, Android.Graphics.PorterDuff.Mode.SrcAtop);

        public ImageView(Android.Content.Context context) : base(context) { }

        public ImageView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// defStyleAttr is dropped here, where Android passes it on to View's constructor.
        /// </summary>
        public ImageView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        protected ImageView(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ImageResource { get; private set; }

        public Android.Graphics.Drawables.Drawable Drawable { get; private set; }

        public Android.Graphics.ColorFilter ColorFilter { get; private set; }

        ScaleType scaleType = ScaleType.FitCenter;

        /// <summary>
        /// No drawable is loaded from the resource here, so the image measures as empty; Android
        /// loads and shows it.
        /// </summary>
        public virtual void SetImageResource(int resId)
        {
            ImageResource = resId;
            Drawable = null;
        }

        public virtual void SetImageDrawable(Android.Graphics.Drawables.Drawable drawable)
        {
            Drawable = drawable;
            ImageResource = 0;
        }

        /// <summary>A bitmap is kept as a bitmap drawable, as Android does.</summary>
        public virtual void SetImageBitmap(Android.Graphics.Bitmap bm)
            => SetImageDrawable(bm == null ? null : new Android.Graphics.Drawables.BitmapDrawable(Context?.Resources, bm));

        /// <summary>The image's own size (none without a drawable that has one), within what the spec allows.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(
                ResolveSize(System.Math.Max(System.Math.Max(0, Drawable?.IntrinsicWidth ?? 0) + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                ResolveSize(System.Math.Max(System.Math.Max(0, Drawable?.IntrinsicHeight ?? 0) + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));

        public ScaleType GetScaleType() => scaleType;

        public void SetScaleType(ScaleType scaleType) => this.scaleType = scaleType;

        public void SetColorFilter(Android.Graphics.Color color, Android.Graphics.PorterDuff.Mode mode)
            => ColorFilter = new Android.Graphics.PorterDuffColorFilter(color, mode);

        public void SetColorFilter(Android.Graphics.ColorFilter cf) => ColorFilter = cf;

        public void ClearColorFilter() => ColorFilter = null;

        public sealed partial class ScaleType : Java.Lang.Enum
        {
            ScaleType(string name) : base(System.IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer) { this.name = name; }

            readonly string name;

            public override string ToString() => name;

            public static ScaleType Center { get; } = new ScaleType("CENTER");
            public static ScaleType CenterCrop { get; } = new ScaleType("CENTER_CROP");
            public static ScaleType CenterInside { get; } = new ScaleType("CENTER_INSIDE");
            public static ScaleType FitCenter { get; } = new ScaleType("FIT_CENTER");
            public static ScaleType FitEnd { get; } = new ScaleType("FIT_END");
            public static ScaleType FitStart { get; } = new ScaleType("FIT_START");
            public static ScaleType FitXy { get; } = new ScaleType("FIT_XY");
            public static ScaleType Matrix { get; } = new ScaleType("MATRIX");
        }
    }
}
