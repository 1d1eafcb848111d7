// Plain Android stand-in (stubs/): java.lang.Double, a boxed double, named by the bindings as a parameter.
namespace Java.Lang
{
    public partial class Double : Java.Lang.Object
    {
    }
}
