// Plain Android stand-in (stubs/): android.net.Uri, named by the bindings as a parameter.
namespace Android.Net
{
    public partial class Uri : Java.Lang.Object
    {
    }
}
