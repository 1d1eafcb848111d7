// Plain Android stand-in (stubs/): java.util.UUID, named by the bindings as a parameter.
namespace Java.Util
{
    public partial class UUID : Java.Lang.Object
    {
    }
}
