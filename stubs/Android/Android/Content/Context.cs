// Plain Android stand-in (stubs/): the app's context, the root of Application and Activity.
namespace Android.Content
{
    public abstract partial class Context : Java.Lang.Object
    {
        /// <summary>No theme or layout attributes here: the array holds none of the asked values.</summary>
        public Android.Content.Res.TypedArray ObtainStyledAttributes(Android.Util.IAttributeSet set, int[] attrs)
            => new Android.Content.Res.TypedArray(attrs);
        protected Context() { }

        static readonly Android.Content.Res.Resources appResources = new Android.Content.Res.Resources();

        /// <summary>One set of resources for the whole app.</summary>
        public virtual Android.Content.Res.Resources Resources => appResources;

        static readonly ContentResolver contentResolver = new ContentResolver();

        public virtual ContentResolver ContentResolver => contentResolver;

        public virtual string PackageName => "dk.taltenex.fodbold";

        public virtual Context ApplicationContext => Android.App.Application.Context;

        /// <summary>Nothing on the stand-in device opens another app or screen by itself.</summary>
        public virtual void StartActivity(Intent intent) { }

        public string GetString(int resId) => Resources.GetString(resId);

        Android.Content.PM.PackageManager packageManager;

        public virtual Android.Content.PM.PackageManager PackageManager => packageManager ??= new Android.Content.PM.PackageManager.Device(this);

        public virtual Android.Content.Res.Configuration Configuration => Resources.Configuration;

        protected Context(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
}
