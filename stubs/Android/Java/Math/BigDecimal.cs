// Plain Android stand-in (stubs/): java.math.BigDecimal, named by the bindings as a parameter.
namespace Java.Math
{
    public partial class BigDecimal : Java.Lang.Object
    {
    }
}
