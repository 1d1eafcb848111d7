// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: one call to the social network's app, named by the bindings as a parameter.
namespace Com.Facebook.Internal
{
    public partial class AppCall : Java.Lang.Object
    {
    }
}
