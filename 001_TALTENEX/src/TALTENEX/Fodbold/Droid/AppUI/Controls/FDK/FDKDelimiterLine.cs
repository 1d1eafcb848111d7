/*
 * Creates thin horizontal divider lines and attaches them below an anchor view. Two AddBelow
 * overloads lead into the one with an explicit colour. The three-argument overload supplies a side
 * margin of 0. The four-argument one picks black or white from the host's background. The final
 * overload adds the line and positions it according to the host's layout type.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using Color = Android.Graphics.Color;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK
{
    public class FDKDelimiterLine : FrameLayout
    {
        public FDKDelimiterLine(Context context) : base(context)
        {
            // This light grey is only the default. Get replaces it with the requested colour.
            SetBackgroundColor(new Color(231, 231, 231));
        }

        public static int Thickness
        {
            get { return 1.Px(); }
        }

        public static FDKDelimiterLine AddBelow(ViewGroup anchorView, int topSpace, int sideMargin, ViewGroup hostView, Color color)
        {
            // An anchor without an id (Id 0) cannot be referenced for positioning, so nothing is
            // added and null is returned.
            if (anchorView.Id == 0)
            {
                return null;
            }

            FDKDelimiterLine delimiterLine = FDKDelimiterLine.Get(hostView.Context, color);
            hostView.Add(delimiterLine);

            if (hostView is SSConstraintLayout)
            {
                // The line fills the width minus sideMargin, starts topSpace below the anchor's
                // bottom and is 1 px tall. At 0.1 alpha the chosen colour shows only faintly.
                ANLayoutConstraints.Activate(
                    delimiterLine.ConstrainFillWidth(sideMargin),
                    delimiterLine.Constrain(ConstraintAnchor.Top, anchorView, ConstraintAnchor.Bottom, topSpace),
                    delimiterLine.ConstrainHeight(1.Px()),
                    delimiterLine.ConstrainAlpha(0.1f)
                );
            }
            else if (hostView is RelativeLayout)
            {
                // Here the line only gets full width, 1 px height and a Below rule. topSpace,
                // sideMargin and alpha are not applied. Any other host type gets the line with no
                // positioning.
                delimiterLine.SetRelativeLayoutParameters(
                    LP.MatchParent, 1.Px(),
                    new LayoutRuleInfo(LayoutRules.Below, anchorView)
                );
            }

            return delimiterLine;
        }

        public static FDKDelimiterLine AddBelow(ViewGroup anchorView, int topSpace, ViewGroup hostView)
        {
            return AddBelow(anchorView, topSpace, 0, hostView);
        }

        public static FDKDelimiterLine AddBelow(ViewGroup anchorView, int topSpace, int sideMargin, ViewGroup hostView)
        {
            ColorInfo colorInfo = null;
            Android.Graphics.Color backgroundColor = hostView.GetBackgroundColor();
            // A transparent host gets black. Otherwise the choice contrasts with the background: a
            // white host gives black and a dark host gives white.
            if (backgroundColor == TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Transparent.Color)
            {
                colorInfo = ColorInfo.Black;
            }
            else
            {
                colorInfo = backgroundColor.AverageColorIsLight() ? ColorInfo.Black : ColorInfo.White;
            }
            return AddBelow(anchorView, topSpace, sideMargin, hostView, colorInfo.NativeColor());
        }

        /// <summary>
        /// The colour set here replaces the constructor's default grey.
        /// </summary>
        public static FDKDelimiterLine Get(Context context, Color color)
        {
            var delimiterLine = new FDKDelimiterLine(context);
            delimiterLine.SetBackgroundColor(color);
            return delimiterLine;
        }
    }
}
