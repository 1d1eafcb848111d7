/*
 * Creates a floating SSMenuControl and styles it as a wrapping set of circular CtaRed items on a
 * transparent bar. Add then inserts the menu into the given ViewGroup, choosing the
 * layout-parameter type that matches the parent: FrameLayout, LinearLayout or RelativeLayout. In
 * each of these cases the menu wraps its content in both directions.
 */
using Android.Content;
using Android.Runtime;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class FloatingMenuFactory
    {
        public static SSMenuControl Create(Context context)
        {
            var floatingMenu = SSMenuControl.CreateFloatingMenu(context);
            
            return floatingMenu;
        }

        public static SSMenuControl Add(Android.Views.ViewGroup to)
        {
            var floatingMenu = Create(to.Context);            

            floatingMenu.BarBackgroundColor = ColorInfo.Transparent;
            floatingMenu.ItemBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.CtaRed.ColorInfo;
            // Create on its own sets none of these styling properties; only Add applies them, so
            // callers of Create must style the menu themselves.
            floatingMenu.ItemSize = SSMenuControl.FloatingMenuAdjustedItemSize;
            floatingMenu.Spacing = SSMenuControl.FloatingMenuAdjustedItemSpacing;
            floatingMenu.ItemShape = Shape2D.Circle;
            floatingMenu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Wrap;
            floatingMenu.ViewModel.ViewTitle = "FloatingMenu";

            // The type tests run in order, so a subclass of LinearLayout takes the LinearLayout
            // branch. In each attaching branch the view is added before its layout parameters are
            // set. A parent not covered by the three attaching branches gets the configured menu
            // back without it being added.
            if (to is Android.Widget.FrameLayout frameLayout)
            {
                frameLayout.AddView(floatingMenu);
                floatingMenu.SetFrameLayoutParameters(LP.WrapContent, LP.WrapContent);
            }
            else if (to is Android.Widget.LinearLayout linearLayout)
            {
                linearLayout.AddView(floatingMenu);
                floatingMenu.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent, 0);                
            }            
            else if (to is SSConstraintLayout)
            {
            }
            else if (to is Android.Widget.RelativeLayout relativeLayout)
            {
                relativeLayout.AddView(floatingMenu);
                floatingMenu.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent);
            }

            return floatingMenu;
        }
    }
}
