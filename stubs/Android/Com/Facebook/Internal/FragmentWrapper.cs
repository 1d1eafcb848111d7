// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: wraps a fragment, named by the bindings as a parameter.
namespace Com.Facebook.Internal
{
    public partial class FragmentWrapper : Java.Lang.Object
    {
    }
}
