// Plain Android stand-in (stubs/): java.util.Currency, named by the bindings as a parameter.
namespace Java.Util
{
    public partial class Currency : Java.Lang.Object
    {
    }
}
