/*
 * Creates ContentViewHeader views, either as plain coloured bars or with a centred title, and
 * attaches the plain form to a stacked scroll view or a LinearLayout. The titled Create picks a
 * readable text colour from the background. It then edits the header's default constraint set so
 * the title is vertically centred at a fixed height. Both Add overloads attach the header first,
 * then give it full width, wrap-content height and a minimum height of 25.Px().
 */
using Android.Content;
using Android.Graphics;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppLogic.Factory
{
    public static class ContentViewHeaderFactory
    {
        public static ContentViewHeader Create(Context context, Color backgroundColor)
        {
            return new ContentViewHeader(context)
            {
                BackgroundColor = backgroundColor
            };
        }

        public static ContentViewHeader Create(Context context, Color backgroundColor, string titleText)
        {

            var header = new ContentViewHeader(context);
            header.BackgroundColor = backgroundColor;
            // The text colour follows the background: a background whose average colour is dark
            // gets white text, and any other background gets the app's FootballBlack.
            header.TitleLabel.SetTextColor(backgroundColor.AverageColorIsDark() ? StyleManager.AppColor.White.Color : StyleManager.AppColor.FootballBlack.Color);
            header.TitleLabel.SetFont(MontserratFontWeight.Regular, 12f);
            header.TitleLabel.Gravity = Android.Views.GravityFlags.Center;
            header.TitleLabel.Text = titleText;

            // Dropping the title's top anchor leaves the vertical-centre constraint to position
            // it, and DefaultHeight fixes its height. ApplyTo runs last so the edited set is
            // applied to the header.
            header.DefaultConstraintSet.With(cs =>
            {
                cs.Deactivate(header.TitleLabel, ConstraintAnchor.Top);
                cs.ConstrainCenterY(header);
                cs.ConstrainHeight(header.TitleLabel, ContentViewHeader.DefaultHeight);
                cs.ApplyTo(header);
            });


            return header;
        }

        public static ContentViewHeader Add(IScrollViewExtended to, Color backgroundColor)
        {
            var header = Create(to.Context, backgroundColor);

            to.AddStackedSubview(header);

            header.SetLinearLayoutParameters(
                LP.MatchParent, LP.WrapContent);
            // With wrap-content height, a header with no content could measure zero; the minimum
            // keeps it at least 25.Px() tall.
            header.SetMinimumHeight(25.Px());
            return header;
        }

        public static ContentViewHeader Add(Android.Widget.LinearLayout to, Color backgroundColor)
        {
            var header = Create(to.Context, backgroundColor);

            to.Add(header);

            header.SetLinearLayoutParameters(
                LP.MatchParent, LP.WrapContent);
            header.SetMinimumHeight(25.Px());
            return header;
        }
    }
}
