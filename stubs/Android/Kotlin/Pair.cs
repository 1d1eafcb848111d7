// Plain stand-in (stubs/) for the Kotlin runtime: kotlin.Pair, named by the bindings as a list item.
namespace Kotlin
{
    public partial class Pair : Java.Lang.Object
    {
    }
}
