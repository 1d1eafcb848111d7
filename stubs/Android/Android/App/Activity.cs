// Plain Android stand-in (stubs/): an activity, a screen of the app.
namespace Android.App
{
    public partial class Activity : Android.Content.Context
    {
        public Activity() { }

        protected Activity(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
