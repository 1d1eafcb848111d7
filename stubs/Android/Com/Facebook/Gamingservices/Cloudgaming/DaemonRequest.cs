// Plain stand-in (stubs/) for the social network SDK's gaming services, a class that no binding part holds: a request to the gaming daemon; its Callback is named by the bindings as a parameter.
namespace Com.Facebook.Gamingservices.Cloudgaming
{
    public partial class DaemonRequest : Java.Lang.Object
    {
        public partial interface ICallback : Android.Runtime.IJavaObject
        {
        }
    }
}
