// The app's font lookup reached through the maker's resource delegate (SSLib.AppResources).
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL
{
    public static class AppResourceDelegateFontExtensions
    {
        public static Android.Graphics.Typeface GetFont(this AppResourceDelegate resources, MontserratFontWeight weight)
        {
            var appResources = resources as FodboldAppResourceDelegate ?? Lib.AppResources;
            return appResources?.GetFont(weight);
        }
    }
}
