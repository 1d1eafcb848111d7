// Plain Android stand-in (stubs/): android.app.Fragment (the platform's old fragment), named by the bindings as a parameter.
namespace Android.App
{
    public partial class Fragment : Java.Lang.Object
    {
    }
}
