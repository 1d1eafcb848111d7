/*
 * Holds app-wide Android UI state in one lazily created shared instance: the fragment currently
 * presented, and a bottom inset that keeps a floating menu clear of the screen edge.
 */
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Helpers;

namespace TALTENEX.Fodbold.Droid
{
    public class AppGlobal
    {
        private static AppGlobal instance;

        public static int FloatingMenuBottomInset
        {
            get
            {
                // The inset is 140 passed through Px() plus the system navigation bar height, so
                // the menu sits above that bar.
                return 140.Px() + DisplayHelper.SharedInstance.SystemNavigationBarHeight;
            }
        }

        public FragmentBase PresentedFragment { get; set; }

        public static AppGlobal Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new AppGlobal();
                }

                return instance;
            }
        }
    }
}
