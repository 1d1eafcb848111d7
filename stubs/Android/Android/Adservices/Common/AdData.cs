// Plain Android stand-in (stubs/): android.adservices.common.AdData, named by the bindings as a list item.
namespace Android.Adservices.Common
{
    public partial class AdData : Java.Lang.Object
    {
    }
}
