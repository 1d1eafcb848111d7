// Plain Android stand-in (stubs/): android.adservices.common.AdTechIdentifier, named by the bindings as a parameter.
namespace Android.Adservices.Common
{
    public partial class AdTechIdentifier : Java.Lang.Object
    {
    }
}
