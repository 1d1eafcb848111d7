// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: a Graph API response, named by the bindings as a parameter.
namespace Com.Facebook
{
    public partial class GraphResponse : Java.Lang.Object
    {
    }
}
