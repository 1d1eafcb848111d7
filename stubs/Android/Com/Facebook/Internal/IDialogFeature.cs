// Plain stand-in (stubs/) for the social network's SDK, a class that no binding part holds: a feature of a dialog, implemented by the share dialog's features.
namespace Com.Facebook.Internal
{
    public partial interface IDialogFeature : Android.Runtime.IJavaObject
    {
    }
}
