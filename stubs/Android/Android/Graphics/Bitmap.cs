// Plain Android stand-in (stubs/): a bitmap. Nothing draws, so it holds no pixels.
namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
    }
}
