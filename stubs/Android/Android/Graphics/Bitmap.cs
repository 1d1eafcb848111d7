// Plain Android stand-in (stubs/): a bitmap, named by the bindings as a parameter.
namespace Android.Graphics
{
    public partial class Bitmap : Java.Lang.Object
    {
    }
}
