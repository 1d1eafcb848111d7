// Plain Android stand-in (stubs/): a width and height in floats.
namespace Android.Util
{
    public sealed partial class SizeF : Java.Lang.Object
    {
        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; }

        public float Height { get; }
    }
}
