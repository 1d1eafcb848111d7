// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: the callback manager that hands activity results to the SDK's callbacks.
namespace Com.Facebook
{
    public partial interface ICallbackManager : Android.Runtime.IJavaObject
    {
        bool OnActivityResult(int requestCode, int resultCode, Android.Content.Intent data);
    }
}
