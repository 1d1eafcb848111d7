// Plain Android stand-in (stubs/): ImageDecoder (decoding is the device's: DecodeDrawable gives null).
namespace Android.Graphics
{
    public sealed partial class ImageDecoder : Java.Lang.Object
    {
        public partial class Source : Java.Lang.Object
        {
        }

        public partial class ImageInfo : Java.Lang.Object
        {
            public Android.Util.Size Size { get; set; } = new Android.Util.Size(0, 0);
        }

        public partial interface IOnHeaderDecodedListener
        {
            void OnHeaderDecoded(ImageDecoder decoder, ImageInfo info, Source source);
        }

        public int TargetWidth { get; private set; }

        public int TargetHeight { get; private set; }

        public void SetTargetSize(int width, int height)
        {
            TargetWidth = width;
            TargetHeight = height;
        }

        public static Source CreateSource(Android.Content.ContentResolver resolver, Android.Net.Uri uri) => new Source();

        public static Source CreateSource(byte[] data) => new Source();

        /// <summary>
        /// Gives null without calling the listener, unlike Android, which decodes the image or
        /// throws IOException.
        /// </summary>
        public static Android.Graphics.Drawables.Drawable DecodeDrawable(Source source, IOnHeaderDecodedListener listener) => null;
    }
}
