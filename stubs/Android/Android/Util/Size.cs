// Plain Android stand-in (stubs/): android.util.Size.
namespace Android.Util
{
    public sealed partial class Size : Java.Lang.Object
    {
        /// <summary>
        /// Lacks the platform's value equality: two sizes with equal width and height are not Equal
        /// here.
        /// </summary>
        public Size(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }
}
