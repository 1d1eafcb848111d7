// Plain Android stand-in (stubs/): the app's context, the root of Application and Activity.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        /// <summary>No theme or layout attributes here: the array holds none of the asked values.</summary>
        public Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs)
            => new Android.Content.Res.TypedArray(attrs);
        protected Context() { }

        protected Context(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
