// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: a Graph API request, named by the bindings as a result; its Callback is named as a parameter.
namespace Com.Facebook
{
    public partial class GraphRequest : Java.Lang.Object
    {
        public partial interface ICallback : Android.Runtime.IJavaObject
        {
        }
    }
}
