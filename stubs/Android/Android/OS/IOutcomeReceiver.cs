// Plain Android stand-in (stubs/): android.os.OutcomeReceiver, named by the bindings as a parameter.
namespace Android.OS
{
    public partial interface IOutcomeReceiver : Android.Runtime.IJavaObject
    {
    }
}
