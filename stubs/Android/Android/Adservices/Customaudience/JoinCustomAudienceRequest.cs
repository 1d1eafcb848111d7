// Plain Android stand-in (stubs/): android.adservices.customaudience.JoinCustomAudienceRequest, named by the bindings as a parameter.
namespace Android.Adservices.Customaudience
{
    public partial class JoinCustomAudienceRequest : Java.Lang.Object
    {
    }
}
