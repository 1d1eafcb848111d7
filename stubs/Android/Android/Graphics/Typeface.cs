// Plain Android stand-in (stubs/): a font face. Nothing draws, so a typeface is only a handle.
namespace Android.Graphics
{
    public partial class Typeface : Java.Lang.Object
    {
    }
}
