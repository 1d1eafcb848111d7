/*
 * Exercises the constraint-layout helpers on real Android views. It covers constraints made by the
 * Constrain methods, Activate moving them onto child layout parameters, named constraint sets,
 * percent guidelines, AlignLayout and the layout factory. Each test builds a fresh
 * SSConstraintLayout, adds children with AddViewWithId and reads the resulting
 * ConstraintLayout.LayoutParams. Constrain calls first record into the layout's default set, so
 * the order is create, then Activate, then inspect.
 */
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Charts;
using AlreTor.BLL.Geometry;
using Xunit;

namespace TALTENEX.Tests.CurrentPlatform
{
    public class ConstraintLayoutTests
    {
        static readonly Android.Content.Context Context = Android.App.Application.Context;

        [Fact]
        public void Constraints_wait_in_the_default_set_until_activated_then_land_on_the_child()
        {
            var layout = new SSConstraintLayout(Context);
            var title = new TextView(Context);
            var body = new TextView(Context);
            layout.AddViewWithId(title);
            layout.AddViewWithId(body);

            // Both constraints are only recorded for now. The child keeps no layout parameters,
            // and the default set stays dirty until Activate applies it.
            var top = title.ConstrainTop(8);
            var below = body.ConstrainTopToBottom(title, 4);
            Assert.Null(title.LayoutParameters);
            Assert.True(layout.DefaultConstraintSet.IsDirty);

            // Activate applies all three together. Afterwards the title sits 8 below the parent's
            // top, and the body sits 4 below the title's bottom, stretched between the parent's
            // left and right edges. The set is then clean again.
            ANLayoutConstraints.Activate(top, below, body.ConstrainFillWidth());

            var titleLp = (ConstraintLayout.LayoutParams)title.LayoutParameters;
            Assert.Equal((ConstraintSet.ParentId, 8), (titleLp.TopToTop, titleLp.TopMargin));
            var bodyLp = (ConstraintLayout.LayoutParams)body.LayoutParameters;
            Assert.Equal((title.Id, 4), (bodyLp.TopToBottom, bodyLp.TopMargin));
            Assert.Equal((ConstraintSet.ParentId, ConstraintSet.ParentId, ConstraintSet.MatchConstraint), (bodyLp.LeftToLeft, bodyLp.RightToRight, bodyLp.Width));
            Assert.False(layout.DefaultConstraintSet.IsDirty);
        }

        [Fact]
        public void The_layout_factory_fills_a_relative_layout_with_a_content_layout_of_the_type_asked_for()
        {
            // The generic argument picks the content layout type. Asking for ConstraintLayout is
            // expected to yield the SSConstraintLayout subclass.
            var (relative, linear) = TALTENEX.Fodbold.Droid.AppLogic.Factory.LayoutFactory.CreateRelativeLayout<LinearLayout>(Context);
            var (_, constraint) = TALTENEX.Fodbold.Droid.AppLogic.Factory.LayoutFactory.CreateRelativeLayout<ConstraintLayout>(Context);

            Assert.IsType<LinearLayout>(linear);
            Assert.Same(relative, linear.Parent);
            Assert.IsType<SSConstraintLayout>(constraint);
        }

        [Fact]
        public void A_view_outside_a_constraint_layout_gets_no_constraint()
        {
            var frame = new FrameLayout(Context);
            var view = new View(Context);
            frame.AddView(view);

            // Outside a constraint layout the call returns null and leaves the view's parameters
            // untouched.
            Assert.Null(view.ConstrainTop(8));
            Assert.Null(view.LayoutParameters);
        }

        [Fact]
        public void Align_layout_in_a_constraint_layout_adds_one_constraint_per_flag_and_sizes_the_view()
        {
            var layout = new SSConstraintLayout(Context);
            var view = new View(Context);
            layout.AddViewWithId(view);

            // Only the Right and Bottom flags produce constraints. Of the margins (0, 0, 5, 6),
            // the third and fourth land as right 5 and bottom 6, while the left edge stays unset.
            // AlignLayout applies at once, with no Activate call.
            Assert.True(view.AlignLayout(Alignment.Right | Alignment.Bottom, new Size(40, 20), new Margins(0, 0, 5, 6)));

            var lp = (ConstraintLayout.LayoutParams)view.LayoutParameters;
            Assert.Equal((ConstraintSet.ParentId, 5, ConstraintSet.ParentId, 6), (lp.RightToRight, lp.RightMargin, lp.BottomToBottom, lp.BottomMargin));
            Assert.Equal((40, 20), (lp.Width, lp.Height));
            Assert.Equal(ConstraintLayout.LayoutParams.Unset, lp.LeftToLeft);
        }

        [Fact]
        public void A_named_set_applies_its_own_constraints_and_becomes_the_current_set()
        {
            var layout = new SSConstraintLayout(Context);
            var view = new View(Context);
            layout.AddViewWithId(view);
            // The named set starts empty and is filled after it is added, through the layout's
            // lookup by name.
            layout.AddConstraintSet(new SSConstraintSet(), "hidden");
            layout.GetConstraintSet("hidden").SetVisibility(view, ViewStates.Gone);

            // Applying by name both changes the view and records the name as the current set.
            layout.ApplyConstraintSet("hidden");

            Assert.Equal(ViewStates.Gone, view.Visibility);
            Assert.Equal("hidden", layout.CurrentConstraintSet);
        }

        [Fact]
        public void Centering_at_a_percent_pins_both_edges_to_one_guide_at_that_percent()
        {
            var layout = new SSConstraintLayout(Context);
            var view = new View(Context);
            layout.AddViewWithId(view);

            // Both horizontal edges tie to one guideline, so the view centres on it. 30 becomes a
            // GuidePercent of 0.3, and GetXGuideAtPercent(30) must find that same guideline id.
            ANLayoutConstraints.Activate(view.ConstrainCenterXAtPercent(30));

            var lp = (ConstraintLayout.LayoutParams)view.LayoutParameters;
            Assert.Equal(lp.LeftToLeft, lp.RightToRight);
            Assert.Equal(0.3f, layout.GetGuideline(lp.LeftToLeft).GuidePercent, 3);
            Assert.Equal(lp.LeftToLeft, layout.GetXGuideAtPercent(30));
        }

        [Fact]
        public void Centering_at_a_percent_on_an_axis_pins_both_edges_to_one_guide_at_that_percent()
        {
            var layout = new SSConstraintLayout(Context);
            var view = new View(Context);
            layout.AddViewWithId(view);

            // The axis form on Y works the same way with the top and bottom edges: 40 becomes a
            // guideline at 0.4.
            ANLayoutConstraints.Activate(view.ConstrainCenterAtPercent(Axis.Y, 40));

            var lp = (ConstraintLayout.LayoutParams)view.LayoutParameters;
            Assert.Equal(lp.TopToTop, lp.BottomToBottom);
            Assert.Equal(0.4f, layout.GetGuideline(lp.TopToTop).GuidePercent, 3);
        }
    }
}
