using Android.Widget;
using AndroidX.Fragment.App;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace AlreTor.BLL.CurrentPlatform.Extensions
{
    public static class FragmentManagerExtensions
    {
        /// <summary>
        /// Gets the top fragment in the backstack, if there are no fragments returns null
        /// </summary>
        /// <returns>The fragment.</returns>
        /// <param name="manager">Manager.</param>
        public static Fragment TopFragment(this FragmentManager manager)
        {
            //See if there are any fragments in the backstack
            var backStackCount = manager.BackStackEntryCount;
            // An empty back stack returns null rather than throwing on index -1.
            if (backStackCount == 0) return null;

            //Find the fragment via it's tag
            var topBackStack = manager.GetBackStackEntryAt(backStackCount - 1).Name;
            // Relies on each back stack entry being named with the same tag as its fragment;
            // otherwise this returns null.
            return manager.FindFragmentByTag(topBackStack);
        }
    }
}
