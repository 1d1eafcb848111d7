// Plain Android stand-in (stubs/): what a dialog is to its listeners.
namespace Android.Content
{
    public partial interface IDialogInterface : Android.Runtime.IJavaObject
    {
        void Cancel();

        void Dismiss();
    }
}
