// Plain Android stand-in (stubs/): android.os.IBinder, named by the bindings as a parameter.
namespace Android.OS
{
    public partial interface IBinder : Android.Runtime.IJavaObject
    {
    }
}
