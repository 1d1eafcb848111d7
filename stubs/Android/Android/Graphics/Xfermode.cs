// Plain Android stand-in (stubs/): a paint's transfer mode keeps its blend mode.
namespace Android.Graphics
{
    public partial class Xfermode : Java.Lang.Object
    {
    }

    public partial class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode) { Mode = mode; }

        public PorterDuff.Mode Mode { get; }
    }

    public partial class Paint
    {
        public Xfermode Xfermode { get; private set; }

        public Xfermode SetXfermode(Xfermode xfermode) => Xfermode = xfermode;
    }
}
