// Plain Android stand-in (stubs/): java.lang.ref.WeakReference, named by the bindings as a result.
namespace Java.Lang.Ref
{
    public partial class WeakReference : Java.Lang.Object
    {
    }
}
