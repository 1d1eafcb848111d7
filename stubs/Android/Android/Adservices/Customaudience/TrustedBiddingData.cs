// Plain Android stand-in (stubs/): android.adservices.customaudience.TrustedBiddingData, named by the bindings as a parameter.
namespace Android.Adservices.Customaudience
{
    public partial class TrustedBiddingData : Java.Lang.Object
    {
    }
}
