// Plain Android stand-in (stubs/): android.util.Pair, named by the bindings as a parameter.
namespace Android.Util
{
    public partial class Pair : Java.Lang.Object
    {
    }
}
