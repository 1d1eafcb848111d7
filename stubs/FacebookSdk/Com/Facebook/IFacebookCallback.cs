// Plain stand-in (stubs/) for the social network SDK's FacebookCallback (part 006 holds its
// invoker only): what a login, share or dialog reports back. It names FacebookException (part 007).
using Android.Runtime;

namespace Com.Facebook
{
    public partial interface IFacebookCallback : IJavaObject
    {
        void OnCancel();

        void OnError(FacebookException error);

        void OnSuccess(Java.Lang.Object result);
    }
}
