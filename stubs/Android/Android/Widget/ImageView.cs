// Plain Android stand-in (stubs/): an image view keeps the image resource set on it.
namespace Android.Widget
{
    public partial class ImageView : Android.Views.View
    {
        public ImageView(Android.Content.Context context) : base(context) { }

        public int ImageResource { get; private set; }

        public void SetImageResource(int resId) => ImageResource = resId;
    }
}
