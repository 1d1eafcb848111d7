// Plain Android stand-in (stubs/): android.adservices.common.AdSelectionSignals, named by the bindings as a parameter.
namespace Android.Adservices.Common
{
    public partial class AdSelectionSignals : Java.Lang.Object
    {
    }
}
