// Plain Android stand-in (stubs/): there are no image decoders here, so nothing decodes (null).
namespace Android.Graphics
{
    public partial class BitmapFactory : Java.Lang.Object
    {
        /// <summary>
        /// Every decode gives null, even for a valid image that Android would decode.
        /// </summary>
        public static Bitmap DecodeFile(string pathName) => null;

        public static Bitmap DecodeFile(string pathName, Options opts) => null;

        public static Bitmap DecodeStream(System.IO.Stream stream) => null;

        public static System.Threading.Tasks.Task<Bitmap> DecodeFileAsync(string pathName, Options opts) => System.Threading.Tasks.Task.FromResult<Bitmap>(null);

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => null;

        public partial class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }

            public int InSampleSize { get; set; }

            public int OutWidth { get; set; }

            public int OutHeight { get; set; }
        }
    }
}
