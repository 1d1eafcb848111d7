// Plain stand-in (stubs/) for AndroidX: starts an activity for a result, named by the bindings as a parameter.
namespace AndroidX.Activity.Result
{
    public abstract partial class ActivityResultLauncher : Java.Lang.Object
    {
    }
}
