// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the authentication token, named by the bindings as a parameter.
namespace Com.Facebook
{
    public partial class AuthenticationToken : Java.Lang.Object
    {
    }
}
