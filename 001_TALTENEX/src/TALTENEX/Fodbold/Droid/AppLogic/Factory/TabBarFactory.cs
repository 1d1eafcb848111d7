/*
 * Creates tab bar menu controls and attaches them to a parent layout. Before the control is
 * created, Add sets a black badge colour and a badge stroke on each configured item model, so
 * CreateTabBar receives the styled items. Each supported parent type adds the control, calls
 * BuildTabBar and sets the size. The order differs by parent: FrameLayout sets layout parameters
 * before building, while the LinearLayout and RelativeLayout branches set them after. Other parent
 * types get an unattached, unbuilt control.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    #region Tab bar
    
    public static class TabBarFactory
    {
        public static SSMenuControl Create(Context context, TabBarConfiguration configuration)
        {
            return SSMenuControl.CreateTabBar(context, configuration);
        }
        
        public static SSMenuControl Add(ViewGroup to, TabBarConfiguration configuration)
        {
            // A null ItemModels list skips the badge styling; the control is still created from
            // the configuration.
            if (configuration.ItemModels != null)
            {
                foreach (var itemModel in configuration.ItemModels)
                {
                    itemModel.BadgeColor = StyleManager.AppColor.FootballBlack.ColorInfo;
                    itemModel.BadgeStroke = true;
                }
            }

            SSMenuControl control = Create(to.Context, configuration);
            
            if (to is FrameLayout frameLayout)
            {
                frameLayout.AddView(control);
                control.SetFrameLayoutParameters(LP.MatchParent, SSMenuControl.DefaultTabBarHeight);
                SSMenuControl.BuildTabBar(control, configuration);
            }
            else if (to is LinearLayout linearLayout)
            {
                linearLayout.AddView(control);
                SSMenuControl.BuildTabBar(control, configuration);
                control.SetLinearLayoutParameters(LP.MatchParent, SSMenuControl.DefaultTabBarHeight);
            }
            else if (to is SSConstraintLayout ssConstraintLayout)
            {
                ssConstraintLayout.AddView(control);
                SSMenuControl.BuildTabBar(control, configuration);
                if (ssConstraintLayout.DefaultConstraintSet != null)
                {                
                    ssConstraintLayout.DefaultConstraintSet.With(cs =>
                    {
                        cs.ConstrainToParent(control, ConstraintAnchor.Left);
                        cs.ConstrainToParent(control, ConstraintAnchor.Right);
                        cs.ConstrainToParent(control, ConstraintAnchor.Top);
                        cs.ConstrainToParent(control, ConstraintAnchor.Bottom);
                        // A width and height of 0 together with the four parent constraints make
                        // the tab bar fill the constraint layout, instead of using
                        // DefaultTabBarHeight as the other branches do.
                        cs.ConstrainWidth(control, 0);
                        cs.ConstrainHeight(control, 0);
                        // ApplyTo is called inside the With callback, and the whole block is
                        // skipped when DefaultConstraintSet is null, which leaves the control
                        // added and built but unconstrained.
                        cs.ApplyTo(ssConstraintLayout);
                    });
                }
            }
            else if (to is RelativeLayout relativeLayout)
            {
                relativeLayout.AddView(control);
                SSMenuControl.BuildTabBar(control, configuration);
                control.SetRelativeLayoutParameters(LP.MatchParent, SSMenuControl.DefaultTabBarHeight);
            }
            
            return control;
        }
    }
    
    #endregion
}
