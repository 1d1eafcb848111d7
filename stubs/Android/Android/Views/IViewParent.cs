// Plain Android stand-in (stubs/): what holds a view: a view group, or the window's root.
namespace Android.Views
{
    public partial interface IViewParent : Android.Runtime.IJavaObject
    {
        IViewParent Parent { get; }

        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }
}
