// Plain stand-in (stubs/) for the rounded image view library: an image view that keeps its corner radii, border and oval setting.
namespace ImageViews.Rounded
{
    public partial class RoundedImageView : global::Android.Widget.ImageView
    {
        public RoundedImageView(global::Android.Content.Context context) : base(context) { }

        public RoundedImageView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public RoundedImageView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

        protected RoundedImageView(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        readonly float[] radii = new float[4];

        /// <summary>The largest of the four corner radii; setting it sets all four.</summary>
        public float CornerRadius
        {
            get => System.Math.Max(System.Math.Max(radii[0], radii[1]), System.Math.Max(radii[2], radii[3]));
            set => SetCornerRadius(value, value, value, value);
        }

        public void SetCornerRadius(float topLeft, float topRight, float bottomLeft, float bottomRight)
        {
            radii[0] = topLeft;
            radii[1] = topRight;
            radii[2] = bottomLeft;
            radii[3] = bottomRight;
        }

        public int BorderColor { get; set; }

        public float BorderWidth { get; set; }

        public bool IsOval { get; set; }

        public bool MutatesBackground { get; set; }
    }
}
