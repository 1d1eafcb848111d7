/*
 * Header fragment whose view is built in code rather than inflated. OnCreateView creates a
 * FrameLayout that fills the width and wraps its content's height, and keeps it in RootLayout so
 * other code can add header content to it. RootLayout stays null until the view is created.
 */
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace AlreTor.BLL.CurrentPlatform.FlexibleScroll
{
    public class FlexibleScrollHeaderFragment : Fragment
    {
        public FrameLayout RootLayout { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var root = new FrameLayout(Activity);
            root.LayoutParameters = new FrameLayout.LayoutParams(LP.MatchParent, LP.WrapContent);

            RootLayout = root;

            return root;
        }
    }
}
