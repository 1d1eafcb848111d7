// Plain Android stand-in (stubs/): the app's context, the root of Application and Activity.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        protected Context() { }

        protected Context(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
