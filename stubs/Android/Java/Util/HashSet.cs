// Plain Android stand-in (stubs/): java.util.HashSet, named by the bindings as a result.
namespace Java.Util
{
    public partial class HashSet : Java.Lang.Object
    {
    }
}
