// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: handles a share result, named by the bindings as a result.
namespace Com.Facebook.Share.Internal
{
    public abstract partial class ResultProcessor : Java.Lang.Object
    {
    }
}
