// Resolves the app's resource names to resource ids.
using Android.App;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    public static class AppResourceUtils
    {
        /// <summary>
        /// The id of the drawable with this name, or 0 when there is none.
        /// </summary>
        public static int ToDrawableId(string name)
        {
            return Application.Context.GetDrawableResourceIdentifier(name);
        }
    }
}
