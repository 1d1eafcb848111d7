/*
 * Builds ButtonGroupView instances from a ButtonGroupConfiguration and attaches them to a stacked
 * scroll view or a LinearLayout. Create makes the view and paints it with the configured
 * background colour. Each Add overload then attaches the view, gives it full-width, wrap-height
 * linear layout parameters with equal side margins, and calls Build last. The three-argument
 * LinearLayout overload wraps the plain one with optional top and bottom spacer views, so the
 * group sits between them in the parent's child order.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class ButtonGroupViewFactory
    {
        public static ButtonGroupView Create(Context context, ButtonGroupConfiguration configuration)
        {
            var buttonGroupView = new ButtonGroupView(context, configuration);

            buttonGroupView.SetBackgroundColor(configuration.BackgroundColor.NativeColor());

            return buttonGroupView;
        }

        /// <summary>
        /// Both side margins come from GroupLeftMargin converted with Px(), so the group is inset
        /// by the same amount on each side. Top and bottom margins stay zero; vertical gaps are
        /// added only through the spacer overload.
        /// </summary>
        public static ButtonGroupView Add(IScrollViewExtended to, ButtonGroupConfiguration configuration)
        {
            var buttonGroupView = Create(to.Context, configuration);

            to.AddStackedSubview(buttonGroupView);
                   
            buttonGroupView.SetLinearLayoutParameters(
                LP.MatchParent, 
                LP.WrapContent,
                new AlreTor.BLL.Geometry.Margins(configuration.GroupLeftMargin.Px(), 0, configuration.GroupLeftMargin.Px(), 0));
            buttonGroupView.Build();
          
            return buttonGroupView;
        }

        public static ButtonGroupView Add(Android.Widget.LinearLayout to, ButtonGroupConfiguration configuration)
        {
            var buttonGroupView = Create(to.Context, configuration);
            
            to.Add(buttonGroupView);

            buttonGroupView.SetLinearLayoutParameters(
                LP.MatchParent,
                LP.WrapContent,
                new AlreTor.BLL.Geometry.Margins(configuration.GroupLeftMargin.Px(), 0, configuration.GroupLeftMargin.Px(), 0));
            buttonGroupView.Build();
            
            return buttonGroupView;
        }

        public static ButtonGroupView Add(Android.Widget.LinearLayout to, ButtonGroupConfiguration configuration, bool addSpacersIfNeeded)
        {
            // A spacer is added only when the flag is set and the margin is positive. The margin
            // is truncated to int, so a GroupTopMargin of 12.7 becomes a 12-unit spacer.
            if (addSpacersIfNeeded && configuration.GroupTopMargin > 0)
            {
                to.AddSpacerView((int)configuration.GroupTopMargin);
            }

            var result = Add(to, configuration);

            // The bottom spacer is added after the group, so it follows the group in the layout's
            // child order.
            if (addSpacersIfNeeded && configuration.GroupBottomMargin > 0)
            {
                to.AddSpacerView((int)configuration.GroupBottomMargin);
            }

            return result;
        }
    }
}
