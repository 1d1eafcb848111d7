// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the login client, named by the bindings as a result.
namespace Com.Facebook.Login
{
    public partial class LoginClient : Java.Lang.Object
    {
    }
}
