// Plain stand-in (stubs/) for AndroidX Core: drawable tinting, kept on the drawable.
namespace AndroidX.Core.Graphics.Drawable
{
    public static partial class DrawableCompat
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;

        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) => drawable?.SetTint(tint);

        public static void SetTintList(Android.Graphics.Drawables.Drawable drawable, Android.Content.Res.ColorStateList tint) => drawable?.SetTint(tint?.DefaultColor ?? 0);
    }
}
