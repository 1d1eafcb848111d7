// Plain Android stand-in (stubs/): java.lang.Integer, a boxed int, named by the bindings as a map value.
namespace Java.Lang
{
    public partial class Integer : Java.Lang.Object
    {
    }
}
