// Looks up the app's images and fonts by name or weight through the resource delegates set in App.
using Android.Graphics;
using Android.Graphics.Drawables;
using TALTENEX.Fodbold.BLL;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class ResourceExtensions
    {
        /// <summary>
        /// The drawable resource with this name, or null when there is none.
        /// </summary>
        public static Drawable GetImageDrawable(this string resName)
        {
            return AlreTor.BLL.SSLib.AppResources?.GetImageDrawable(resName);
        }

        public static Typeface GetFont(this MontserratFontWeight weight)
        {
            return TALTENEX.Fodbold.BLL.Lib.AppResources?.GetFont(weight);
        }
    }
}
