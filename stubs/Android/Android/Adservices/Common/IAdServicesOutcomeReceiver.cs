// Plain Android stand-in (stubs/): android.adservices.common.AdServicesOutcomeReceiver, named by the bindings as a parameter.
namespace Android.Adservices.Common
{
    public partial interface IAdServicesOutcomeReceiver : Android.Runtime.IJavaObject
    {
    }
}
