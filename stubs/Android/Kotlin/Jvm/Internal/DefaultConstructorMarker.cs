// Plain stand-in (stubs/) for the Kotlin runtime: kotlin.jvm.internal.DefaultConstructorMarker, the marker parameter of Kotlin's synthetic constructors.
namespace Kotlin.Jvm.Internal
{
    public partial class DefaultConstructorMarker : Java.Lang.Object
    {
    }
}
