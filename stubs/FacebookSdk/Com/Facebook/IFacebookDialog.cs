// Plain stand-in (stubs/) for the social network SDK's FacebookDialog (part 006 holds its invoker
// and its base class): a dialog that shows content and reports to a FacebookCallback.
using Android.Runtime;
using AndroidX.Activity.Result.Contract;

namespace Com.Facebook
{
    public partial interface IFacebookDialog : IJavaObject
    {
        bool CanShow(Java.Lang.Object content);

        void Show(Java.Lang.Object content);

        void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback);

        void RegisterCallback(ICallbackManager callbackManager, IFacebookCallback callback, int requestCode);

        ActivityResultContract CreateActivityResultContractForShowingDialog(ICallbackManager callbackManager);
    }
}
