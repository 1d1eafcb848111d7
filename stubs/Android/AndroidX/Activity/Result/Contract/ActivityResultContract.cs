// Plain stand-in (stubs/) for AndroidX: the contract of an activity started for a result, named by the bindings as a result.
namespace AndroidX.Activity.Result.Contract
{
    public abstract partial class ActivityResultContract : Java.Lang.Object
    {
    }

    public sealed partial class ActivityResultContracts
    {
        public sealed partial class StartActivityForResult : ActivityResultContract
        {
        }
    }
}
