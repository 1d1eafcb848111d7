// Plain stand-in (stubs/) for AndroidX AppCompat: drawables by resource id. No drawable resources
// are read here: a drawable is an empty colour drawable.
namespace AndroidX.AppCompat.Content.Res
{
    public partial class AppCompatResources : Java.Lang.Object
    {
        public static Android.Graphics.Drawables.Drawable GetDrawable(Android.Content.Context context, int resId) => new Android.Graphics.Drawables.ColorDrawable();
    }
}
