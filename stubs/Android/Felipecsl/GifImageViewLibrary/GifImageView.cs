// Plain stand-in (stubs/) for the GIF image view library: an image view that keeps the GIF bytes set on it and whether it is animating (nothing draws).
namespace Felipecsl.GifImageViewLibrary
{
    public partial class GifImageView : global::Android.Widget.ImageView
    {
        public GifImageView(global::Android.Content.Context context) : base(context) { }

        public GifImageView(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public byte[] Bytes { get; private set; }

        public bool IsAnimating { get; private set; }

        public void SetBytes(byte[] bytes) => Bytes = bytes;

        public void StartAnimation() => IsAnimating = Bytes != null;

        public void StopAnimation() => IsAnimating = false;
    }
}
