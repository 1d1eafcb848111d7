// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the error of a Graph API request, named by the bindings as a parameter.
namespace Com.Facebook
{
    public partial class FacebookRequestError : Java.Lang.Object
    {
    }
}
