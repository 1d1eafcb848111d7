using Android.Graphics;

namespace AlreTor.BLL.CurrentPlatform.Graphics
{
    /// <summary>
    /// Told the size of an image before it is decoded: with a preferred width the image is decoded
    /// at that width, its height scaled to keep the aspect ratio; without one at its own size.
    /// </summary>
    public class ImageHeaderDecodedListener : Java.Lang.Object, ImageDecoder.IOnHeaderDecodedListener
    {
        readonly int preferredWidth;

        public ImageHeaderDecodedListener() : this(0) { }

        public ImageHeaderDecodedListener(int preferredWidth)
        {
            this.preferredWidth = preferredWidth;
        }

        public void OnHeaderDecoded(ImageDecoder decoder, ImageDecoder.ImageInfo info, ImageDecoder.Source source)
        {
            var size = info.Size;
            if (preferredWidth <= 0 || size.Width <= 0)
                return;
            decoder.SetTargetSize(preferredWidth, (int)((long)size.Height * preferredWidth / size.Width));
        }
    }
}
