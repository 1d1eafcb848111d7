// Plain stand-in (stubs/) for AndroidX's preference manager: the default preferences of a context are its package's shared preferences.
namespace AndroidX.Preference
{
    public partial class PreferenceManager : Java.Lang.Object
    {
        public static global::Android.Content.ISharedPreferences GetDefaultSharedPreferences(global::Android.Content.Context context)
            => global::Android.Content.SharedPreferences.Get((context?.PackageName ?? "app") + "_preferences");
    }
}
