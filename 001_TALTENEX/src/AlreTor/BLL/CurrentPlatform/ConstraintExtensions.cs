/*
 * Fluent helpers for Android ConstraintLayout, mostly offered in two forms. The ConstraintSet form
 * writes connections, sizes or view properties into a given set, and many of them then call
 * SetDirtyIfPossible, which sets IsDirty only when the set is an SSConstraintSet. The View form
 * checks the view's direct parent. Only when that parent is an SSConstraintLayout does it edit the
 * parent's DefaultConstraintSet through the matching set form and return an ANLayoutConstraint
 * made from that layout and set; otherwise it returns null. Set forms never apply the set to a
 * layout themselves. ApplyToIfNeeded does that, and only for SSConstraintSet instances, so edits
 * build up in the set until it is applied.
 */
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using Java.Lang;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Charts;
using AlreTor.BLL.Geometry;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// Every helper refers to views through their Id property. A set form therefore throws a
    /// NullReferenceException when given a null view, while a View form returns null for a null
    /// receiver because of its null-conditional Parent check.
    /// </summary>
    public static class ConstraintExtensions
    {
        // Universal

        public static void Constrain(this ConstraintSet set, int view1Id, int view1Side, int view2Id, int view2Side)
        {
            // Connect without a margin keeps the two sides flush. Setting the dirty flag
            // afterwards lets an SSConstraintSet record that it changed; on a plain ConstraintSet
            // that step does nothing.
            set.Connect(view1Id, view1Side, view2Id, view2Side);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Raw-id overload: the sides are already int side constants, so no enum cast is needed.
        /// The margin is the gap ConstraintSet keeps between the two connected sides, in pixels.
        /// </summary>
        public static void Constrain(this ConstraintSet set, int view1Id, int view1Side, int view2Id, int view2Side, int margin)
        {
            set.Connect(view1Id, view1Side, view2Id, view2Side, margin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// ConstraintAnchor values are cast straight to int and used as Connect's side arguments,
        /// so the enum's numbers have to equal the side constants ConstraintSet expects.
        /// </summary>
        public static void Constrain(this ConstraintSet set, View view1, ConstraintAnchor anchor1, View view2, ConstraintAnchor anchor2)
        {
            set.Connect(view1.Id, (int)anchor1, view2.Id, (int)anchor2);
            set.SetDirtyIfPossible();
        }


        /// <summary>
        /// Pattern shared by every View form below. view?.Parent is null for a null view, and the
        /// type test fails for any parent that is not an SSConstraintLayout, including a plain
        /// ConstraintLayout. In both cases the method returns null and no set is touched. The view
        /// must already be added to its SSConstraintLayout, and callers should check the result for
        /// null.
        /// </summary>
        public static ANLayoutConstraint Constrain(this View view, ConstraintAnchor anchor, View otherView, ConstraintAnchor otherViewAnchor)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                // The edit goes into the layout's DefaultConstraintSet. Successive calls on
                // children of the same layout therefore add to one set instead of creating
                // separate ones.
                constraintLayout.DefaultConstraintSet.Constrain(view, anchor, otherView, otherViewAnchor);

                // The result pairs the parent layout with the set that was just edited, so the
                // caller can keep working with that pair.
                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }


        /// <summary>
        /// distance becomes the Connect margin. For example, tying Top to another view's Bottom
        /// with distance 16 leaves a 16-pixel gap between the two edges.
        /// </summary>
        public static void Constrain(this ConstraintSet set, View view1, ConstraintAnchor anchor1, View view2, ConstraintAnchor anchor2, int distance)
        {
            set.Connect(view1.Id, (int)anchor1, view2.Id, (int)anchor2, distance);
            set.SetDirtyIfPossible();
        }


        /// <summary>
        /// Same parent check as the other View forms, with the distance passed through to the set
        /// form above.
        /// </summary>
        public static ANLayoutConstraint Constrain(this View view, ConstraintAnchor anchor, View otherView, ConstraintAnchor otherViewAnchor, int distance)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.Constrain(view, anchor, otherView, otherViewAnchor, distance);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Id-based target, for anchors such as ConstraintSet.ParentId or a guideline id where no
        /// View object is at hand.
        /// </summary>
        public static void Constrain(this ConstraintSet set, View view1, ConstraintAnchor anchor1, int view2Id, ConstraintAnchor anchor2)
        {
            set.Connect(view1.Id, (int)anchor1, view2Id, (int)anchor2);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Lets a caller anchor to the parent or to a guideline by id while still receiving the
        /// layout/set pair.
        /// </summary>
        public static ANLayoutConstraint Constrain(this View view, ConstraintAnchor anchor, int otherViewId, ConstraintAnchor otherViewAnchor)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.Constrain(view, anchor, otherViewId, otherViewAnchor);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }


        /// <summary>
        /// Id-based target with a margin; ConstrainFilled and ConstrainFillWidth use it to attach
        /// sides to ConstraintSet.ParentId with a gap.
        /// </summary>
        public static void Constrain(this ConstraintSet set, View view1, ConstraintAnchor anchor1, int view2Id, ConstraintAnchor anchor2, int margin)
        {
            set.Connect(view1.Id, (int)anchor1, view2Id, (int)anchor2, margin);
            set.SetDirtyIfPossible();
        }


        /// <summary>
        /// Wrapper for the margin variant, returning null when the view's parent is not an
        /// SSConstraintLayout.
        /// </summary>
        public static ANLayoutConstraint Constrain(this View view, ConstraintAnchor anchor, int otherViewId, ConstraintAnchor otherViewAnchor, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.Constrain(view, anchor, otherViewId, otherViewAnchor, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Connects a side to the same side of the parent, such as Left to parent Left. It never
        /// pairs opposite sides, so it pins an edge inside the parent rather than placing the view
        /// outside it.
        /// </summary>
        public static void ConstrainToParent(this ConstraintSet set, View view, ConstraintAnchor anchor)
        {
            set.Connect(view.Id, (int)anchor, ConstraintSet.ParentId, (int)anchor);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Pins one edge of the view to the matching edge of its SSConstraintLayout parent in the
        /// default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainToParent(this View view, ConstraintAnchor anchor)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainToParent(view, anchor);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }


        /// <summary>
        /// With anchor Top and margin 24, the view's top sits 24 pixels below the parent's top.
        /// </summary>
        public static void ConstrainToParent(this ConstraintSet set, View view, ConstraintAnchor anchor, int margin)
        {
            set.Connect(view.Id, (int)anchor, ConstraintSet.ParentId, (int)anchor, margin);
            set.SetDirtyIfPossible();
        }


        /// <summary>
        /// Margin variant of the parent-pinning wrapper; ConstrainLeft, ConstrainRight,
        /// ConstrainTop and ConstrainBottom with a margin end up in the set form above.
        /// </summary>
        public static ANLayoutConstraint ConstrainToParent(this View view, ConstraintAnchor anchor, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainToParent(view, anchor, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }


        /// <summary>
        /// Unlike most set forms, this one reads view.Parent. When the parent is not an
        /// SSConstraintLayout it does nothing at all, not even setting the dirty flag. A null view
        /// throws here because Parent is read without a null check.
        /// </summary>
        public static void ConstrainToGuide(this ConstraintSet set, View view, ConstraintAnchor anchor, int guideline)
        {
            if (view.Parent is SSConstraintLayout)
            {
                // The guideline is addressed by id, and the view's side is tied to the same side
                // of the guideline. A guideline has no thickness, so Left-to-Left puts the view's
                // left edge on the line.
                set.Constrain(view, anchor, guideline, anchor);
                set.SetDirtyIfPossible();
            }
        }

        /// <summary>
        /// The parent check here and the one inside the set form both pass for a child of an
        /// SSConstraintLayout, so the connection is always written when a non-null result is
        /// returned.
        /// </summary>
        public static ANLayoutConstraint ConstrainToGuide(this View view, ConstraintAnchor anchor, int guideline)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainToGuide(view, anchor, guideline);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Same-side guideline connection with a gap. For example, Top with margin 12 puts the
        /// view's top 12 pixels past the guideline.
        /// </summary>
        public static void ConstrainToGuide(this ConstraintSet set, View view, ConstraintAnchor anchor, int guideline, int margin)
        {
            if (view.Parent is SSConstraintLayout)
            {
                set.Constrain(view, anchor, guideline, anchor, margin);
                set.SetDirtyIfPossible();
            }
        }

        /// <summary>
        /// Wrapper for the guideline connection with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainToGuide(this View view, ConstraintAnchor anchor, int guideline, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainToGuide(view, anchor, guideline, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Centers the view on a guideline placed at the given percent of the container along axis.
        /// Both opposite sides are tied to the same zero-thickness guideline, so the default bias
        /// of 0.5 puts the view's middle on the line. With Axis.X and percent 30, the view's
        /// horizontal center lands on the guide the container returns for 30 percent.
        /// </summary>
        public static void ConstrainCenterAtPercent(this ConstraintSet set, View view, Axis axis, int percent)
        {
            if (view.Parent is SSConstraintLayout container)
            {
                // The container supplies the guideline id. This whole block runs only when the
                // view is already a child of an SSConstraintLayout; otherwise the set is left
                // untouched and is not marked dirty.
                int guideline = container.GetGuideAtPercent(axis, percent);
                // Only X and Y add connections. Any other Axis value adds none, but the set is
                // still marked dirty below.
                switch (axis)
                {
                    case Axis.X:
                        set.Constrain(view, ConstraintAnchor.Left, guideline, ConstraintAnchor.Left);
                        set.Constrain(view, ConstraintAnchor.Right, guideline, ConstraintAnchor.Right);
                        break;
                    case Axis.Y:
                        set.Constrain(view, ConstraintAnchor.Top, guideline, ConstraintAnchor.Top);
                        set.Constrain(view, ConstraintAnchor.Bottom, guideline, ConstraintAnchor.Bottom);
                        break;
                }

                set.SetDirtyIfPossible();
            }
        }

        /// <summary>
        /// Wrapper that centers the view on a percent guideline of its own parent, on the axis
        /// given.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterAtPercent(this View view, Axis axis, int percent)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterAtPercent(view, axis, percent);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Shorthand that fixes the axis to X; the dirty flag is set by ConstrainCenterAtPercent.
        /// </summary>
        public static void ConstrainCenterXAtPercent(this ConstraintSet set, View view, int percent)
        {
            set.ConstrainCenterAtPercent(view, Axis.X, percent);
        }

        /// <summary>
        /// Horizontal percent centering through the parent's default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterXAtPercent(this View view, int percent)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterXAtPercent(view, percent);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Shorthand that fixes the axis to Y; the same parent requirement applies, inherited from
        /// ConstrainCenterAtPercent.
        /// </summary>
        public static void ConstrainCenterYAtPercent(this ConstraintSet set, View view, int percent)
        {
            set.ConstrainCenterAtPercent(view, Axis.Y, percent);
        }

        /// <summary>
        /// Vertical percent centering through the parent's default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterYAtPercent(this View view, int percent)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterYAtPercent(view, percent);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Centers on both axes by tying all four sides to the parent. ConstrainCenterX and
        /// ConstrainCenterY each set the dirty flag, so no call is needed here.
        /// </summary>
        public static void ConstrainCenter(this ConstraintSet set, View view)
        {
            set.ConstrainCenterX(view);
            set.ConstrainCenterY(view);
        }

        /// <summary>
        /// Wrapper that centers the view inside its SSConstraintLayout parent on both axes.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenter(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenter(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Ties Left to parent Left and Right to parent Right. With a fixed or wrapped width, the
        /// default bias of 0.5 splits the free space evenly: a 200-wide view in a 1000-wide parent
        /// starts at 400. A MatchConstraint width would stretch across the parent instead.
        /// </summary>
        public static void ConstrainCenterX(this ConstraintSet set, View view)
        {
            set.Connect(view.Id, (int)ConstraintAnchor.Left, ConstraintSet.ParentId, (int)ConstraintAnchor.Left);
            set.Connect(view.Id, (int)ConstraintAnchor.Right, ConstraintSet.ParentId, (int)ConstraintAnchor.Right);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Horizontal centering in the parent through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterX(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterX(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Same centering, but against view2's left and right edges, so view1's horizontal middle
        /// lines up with view2's whatever their widths are.
        /// </summary>
        public static void ConstrainCenterX(this ConstraintSet set, View view1, View view2)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Left, view2.Id, (int)ConstraintAnchor.Left);
            set.Connect(view1.Id, (int)ConstraintAnchor.Right, view2.Id, (int)ConstraintAnchor.Right);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Centers view horizontally on view2; both views are addressed by Id in the parent's
        /// default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterX(this View view, View view2)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterX(view, view2);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Vertical counterpart of ConstrainCenterX: Top to parent Top and Bottom to parent Bottom,
        /// centered by the default bias.
        /// </summary>
        public static void ConstrainCenterY(this ConstraintSet set, View view)
        {
            set.Connect(view.Id, (int)ConstraintAnchor.Top, ConstraintSet.ParentId, (int)ConstraintAnchor.Top);
            set.Connect(view.Id, (int)ConstraintAnchor.Bottom, ConstraintSet.ParentId, (int)ConstraintAnchor.Bottom);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Vertical centering in the parent through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterY(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterY(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Wrapper for vertical centering that uses one margin at both ends.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterY(this View view, int topBottomMargins)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterY(view, topBottomMargins);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Equal top and bottom margins shrink the available span by the same amount at each end,
        /// so the view stays centered. In a 1000-high parent with margin 50, a 200-high view still
        /// has its top at 50 + (900 - 200) / 2 = 400.
        /// </summary>
        public static void ConstrainCenterY(this ConstraintSet set, View view, int topBottomMargins)
        {
            set.Connect(view.Id, (int)ConstraintAnchor.Top, ConstraintSet.ParentId, (int)ConstraintAnchor.Top, topBottomMargins);
            set.Connect(view.Id, (int)ConstraintAnchor.Bottom, ConstraintSet.ParentId, (int)ConstraintAnchor.Bottom, topBottomMargins);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for vertical centering with separate top and bottom margins.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterY(this View view, int topMargin, int bottomMargin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterY(view, topMargin, bottomMargin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Unequal margins shift the center. In a 1000-high parent with topMargin 100 and
        /// bottomMargin 300, the span runs from 100 to 700. A 200-high view at the default bias
        /// then has its top at 100 + (600 - 200) / 2 = 300.
        /// </summary>
        public static void ConstrainCenterY(this ConstraintSet set, View view, int topMargin, int bottomMargin)
        {
            set.Connect(view.Id, (int)ConstraintAnchor.Top, ConstraintSet.ParentId, (int)ConstraintAnchor.Top, topMargin);
            set.Connect(view.Id, (int)ConstraintAnchor.Bottom, ConstraintSet.ParentId, (int)ConstraintAnchor.Bottom, bottomMargin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Ties view1's top and bottom to view2's top and bottom, centering view1 vertically on
        /// view2.
        /// </summary>
        public static void ConstrainCenterY(this ConstraintSet set, View view1, View view2)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Top, view2.Id, (int)ConstraintAnchor.Top);
            set.Connect(view1.Id, (int)ConstraintAnchor.Bottom, view2.Id, (int)ConstraintAnchor.Bottom);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Vertical centering of view on view2 through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainCenterY(this View view, View view2)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainCenterY(view, view2);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Pins only the left edge to the parent. Without a right connection the view keeps its own
        /// width, and its horizontal position comes from this edge alone.
        /// </summary>
        public static void ConstrainLeft(this ConstraintSet set, View view)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Left);
        }

        /// <summary>
        /// Parent-left pin through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainLeft(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainLeft(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Left edge margin pixels inside the parent's left edge.
        /// </summary>
        public static void ConstrainLeft(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Left, margin);
        }

        /// <summary>
        /// Wrapper for the parent-left pin with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainLeft(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainLeft(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Aligns view1's left edge with view2's left edge rather than placing it beside view2;
        /// ConstrainLeftToRight is the side-by-side form.
        /// </summary>
        public static void ConstrainLeft(this ConstraintSet set, View view1, View view2)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Left, view2.Id, (int)ConstraintAnchor.Left);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Left-edge alignment of two views through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainLeft(this View view, View view2)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainLeft(view, view2);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Left-edge alignment with an offset: view1's left sits margin pixels to the right of
        /// view2's left.
        /// </summary>
        public static void ConstrainLeft(this ConstraintSet set, View view1, View view2, int margin)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Left, view2.Id, (int)ConstraintAnchor.Left, margin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for left-edge alignment with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainLeft(this View view, View view2, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainLeft(view, view2, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Pins only the right edge to the parent's right edge.
        /// </summary>
        public static void ConstrainRight(this ConstraintSet set, View view)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Right);
        }

        /// <summary>
        /// Parent-right pin through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainRight(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainRight(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Right edge margin pixels inside the parent's right edge.
        /// </summary>
        public static void ConstrainRight(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Right, margin);
        }

        /// <summary>
        /// Wrapper for the parent-right pin with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainRight(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainRight(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Aligns view1's right edge with view2's right edge.
        /// </summary>
        public static void ConstrainRight(this ConstraintSet set, View view1, View view2)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Right, view2.Id, (int)ConstraintAnchor.Right);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Right-edge alignment of two views through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainRight(this View view, View view2)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainRight(view, view2);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Right-edge alignment with an offset: view1's right sits margin pixels inside view2's
        /// right.
        /// </summary>
        public static void ConstrainRight(this ConstraintSet set, View view1, View view2, int margin)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Right, view2.Id, (int)ConstraintAnchor.Right, margin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for right-edge alignment with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainRight(this View view, View view2, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainRight(view, view2, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Pins only the top edge to the parent's top.
        /// </summary>
        public static void ConstrainTop(this ConstraintSet set, View view)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Top);
        }

        /// <summary>
        /// Parent-top pin through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainTop(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainTop(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Top edge margin pixels below the parent's top.
        /// </summary>
        public static void ConstrainTop(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Top, margin);
        }

        /// <summary>
        /// Wrapper for the parent-top pin with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainTop(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainTop(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Pins only the bottom edge to the parent's bottom.
        /// </summary>
        public static void ConstrainBottom(this ConstraintSet set, View view)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Bottom);
        }

        /// <summary>
        /// Parent-bottom pin through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainBottom(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainBottom(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Bottom edge margin pixels above the parent's bottom.
        /// </summary>
        public static void ConstrainBottom(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainToParent(view, ConstraintAnchor.Bottom, margin);
        }

        /// <summary>
        /// Wrapper for the parent-bottom pin with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainBottom(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainBottom(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Aligns view1's bottom edge with view2's bottom edge.
        /// </summary>
        public static void ConstrainBottom(this ConstraintSet set, View view1, View view2)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Bottom, view2.Id, (int)ConstraintAnchor.Bottom);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Bottom-edge alignment of two views through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainBottom(this View view, View view2)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainBottom(view, view2);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Bottom-edge alignment with an offset between the two bottoms.
        /// </summary>
        public static void ConstrainBottom(this ConstraintSet set, View view1, View view2, int margin)
        {
            set.Connect(view1.Id, (int)ConstraintAnchor.Bottom, view2.Id, (int)ConstraintAnchor.Bottom, margin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for bottom-edge alignment with a margin.
        /// </summary>
        public static ANLayoutConstraint ConstrainBottom(this View view, View view2, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainBottom(view, view2, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stacks view below otherView: view's top edge follows otherView's bottom edge.
        /// </summary>
        public static void ConstrainTopToBottom(this ConstraintSet set, View view, View otherView)
        {
            set.Constrain(view, ConstraintAnchor.Top, otherView, ConstraintAnchor.Bottom);
        }

        /// <summary>
        /// Wrapper for stacking below another view.
        /// </summary>
        public static ANLayoutConstraint ConstrainTopToBottom(this View view, View otherView)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainTopToBottom(view, otherView);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stacks view below otherView, leaving margin pixels between otherView's bottom and view's
        /// top.
        /// </summary>
        public static void ConstrainTopToBottom(this ConstraintSet set, View view, View otherView, int margin)
        {
            set.Constrain(view, ConstraintAnchor.Top, otherView, ConstraintAnchor.Bottom, margin);
        }

        /// <summary>
        /// Wrapper for stacking below another view with a gap.
        /// </summary>
        public static ANLayoutConstraint ConstrainTopToBottom(this View view, View otherView, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainTopToBottom(view, otherView, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Places view above otherView by calling Constrain directly with view's Bottom against
        /// otherView's Top.
        /// </summary>
        public static ANLayoutConstraint ConstrainBottomToTop(this View view, View otherView)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.Constrain(view, ConstraintAnchor.Bottom, otherView, ConstraintAnchor.Top);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Places view above otherView with margin pixels between view's bottom and otherView's
        /// top.
        /// </summary>
        public static void ConstrainBottomToTop(this ConstraintSet set, View view, View otherView, int margin)
        {
            set.Constrain(view, ConstraintAnchor.Bottom, otherView, ConstraintAnchor.Top, margin);
        }

        /// <summary>
        /// Wrapper for placing a view above another with a gap; it also calls Constrain directly.
        /// </summary>
        public static ANLayoutConstraint ConstrainBottomToTop(this View view, View otherView, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.Constrain(view, ConstraintAnchor.Bottom, otherView, ConstraintAnchor.Top, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Places view to the right of otherView: view's left edge follows otherView's right edge.
        /// </summary>
        public static void ConstrainLeftToRight(this ConstraintSet set, View view, View otherView)
        {
            set.Constrain(view, ConstraintAnchor.Left, otherView, ConstraintAnchor.Right);
        }

        /// <summary>
        /// Wrapper for side-by-side placement to the right.
        /// </summary>
        public static ANLayoutConstraint ConstrainLeftToRight(this View view, View otherView)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainLeftToRight(view, otherView);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Right-side placement with margin as the horizontal gap between the two views.
        /// </summary>
        public static void ConstrainLeftToRight(this ConstraintSet set, View view, View otherView, int margin)
        {
            set.Constrain(view, ConstraintAnchor.Left, otherView, ConstraintAnchor.Right, margin);
        }

        /// <summary>
        /// Wrapper for right-side placement with a gap.
        /// </summary>
        public static ANLayoutConstraint ConstrainLeftToRight(this View view, View otherView, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainLeftToRight(view, otherView, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Places view to the left of otherView: view's right edge follows otherView's left edge.
        /// </summary>
        public static void ConstrainRightToLeft(this ConstraintSet set, View view, View otherView)
        {
            set.Constrain(view, ConstraintAnchor.Right, otherView, ConstraintAnchor.Left);
        }

        /// <summary>
        /// Wrapper for side-by-side placement to the left.
        /// </summary>
        public static ANLayoutConstraint ConstrainRightToLeft(this View view, View otherView)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainRightToLeft(view, otherView);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Left-side placement with margin as the gap between view's right and otherView's left.
        /// </summary>
        public static void ConstrainRightToLeft(this ConstraintSet set, View view, View otherView, int margin)
        {
            set.Constrain(view, ConstraintAnchor.Right, otherView, ConstraintAnchor.Left, margin);
        }

        /// <summary>
        /// Wrapper for left-side placement with a gap.
        /// </summary>
        public static ANLayoutConstraint ConstrainRightToLeft(this View view, View otherView, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainRightToLeft(view, otherView, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Inside this extension, set.ConstrainWidth(view.Id, width) has an int first argument. C#
        /// binds it to ConstraintSet's own instance method, because an applicable instance method
        /// takes precedence over extension methods. That is why the many same-named helpers here do
        /// not recurse.
        /// </summary>
        public static void ConstrainWidth(this ConstraintSet set, View view, int width)
        {
            set.ConstrainWidth(view.Id, width);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Fixed-width wrapper; width can also be a special value such as ConstraintSet.WrapContent
        /// or ConstraintSet.MatchConstraint, since it is passed through unchanged.
        /// </summary>
        public static ANLayoutConstraint ConstrainWidth(this View view, int width)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainWidth(view, width);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Height counterpart of ConstrainWidth, binding to ConstraintSet's id-based method in the
        /// same way.
        /// </summary>
        public static void ConstrainHeight(this ConstraintSet set, View view, int height)
        {
            set.ConstrainHeight(view.Id, height);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Fixed-height wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainHeight(this View view, int height)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainHeight(view, height);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Writes the same value to width and height, giving a size-by-size square.
        /// </summary>
        public static void ConstrainSize(this ConstraintSet set, View view, int size)
        {
            set.ConstrainWidth(view.Id, size);
            set.ConstrainHeight(view.Id, size);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Square-size wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainSize(this View view, int size)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainSize(view, size);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Sets width and height independently in one call and marks the set dirty once.
        /// </summary>
        public static void ConstrainSize(this ConstraintSet set, View view, int width, int height)
        {
            set.ConstrainWidth(view.Id, width);
            set.ConstrainHeight(view.Id, height);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for independent width and height.
        /// </summary>
        public static ANLayoutConstraint ConstrainSize(this View view, int width, int height)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainSize(view, width, height);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Reads Width and Height from the Size value and passes both to ConstraintSet's int-based
        /// methods.
        /// </summary>
        public static void ConstrainSize(this ConstraintSet set, View view, Size size)
        {
            set.ConstrainWidth(view.Id, size.Width);
            set.ConstrainHeight(view.Id, size.Height);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper taking a Size value.
        /// </summary>
        public static ANLayoutConstraint ConstrainSize(this View view, Size size)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainSize(view, size);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Centers on both axes and then fixes a square size. The dirty flag is set by
        /// ConstrainCenterX and ConstrainCenterY, which run first, while the two size calls go
        /// straight to ConstraintSet.
        /// </summary>
        public static void ConstrainSizeCentered(this ConstraintSet set, View view, int size)
        {
            set.ConstrainCenterX(view);
            set.ConstrainCenterY(view);
            set.ConstrainWidth(view.Id, size);
            set.ConstrainHeight(view.Id, size);
        }

        /// <summary>
        /// Wrapper for a centered square.
        /// </summary>
        public static ANLayoutConstraint ConstrainSizeCentered(this View view, int size)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainSizeCentered(view, size);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Centered rectangle: the same parent centering, with separate width and height.
        /// </summary>
        public static void ConstrainSizeCentered(this ConstraintSet set, View view, int width, int height)
        {
            set.ConstrainCenterX(view);
            set.ConstrainCenterY(view);
            set.ConstrainWidth(view.Id, width);
            set.ConstrainHeight(view.Id, height);
        }

        /// <summary>
        /// Wrapper for a centered rectangle.
        /// </summary>
        public static ANLayoutConstraint ConstrainSizeCentered(this View view, int width, int height)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainSizeCentered(view, width, height);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Switches the height to WrapContent, so the view's own measured content sets its height.
        /// </summary>
        public static void ConstrainWrapHeight(this ConstraintSet set, View view)
        {
            set.ConstrainHeight(view.Id, ConstraintSet.WrapContent);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrap-height wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainWrapHeight(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainWrapHeight(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Sets the minimum on the View object itself, immediately and outside the set, then has
        /// the set wrap the height. The minimum is not stored in the set, so a clone of this set
        /// does not carry it.
        /// </summary>
        public static void ConstrainHeightGreaterThanOrEqualTo(this ConstraintSet set, View view, int minHeight)
        {
            view.SetMinimumHeight(minHeight);
            set.ConstrainWrapHeight(view);
        }

        /// <summary>
        /// Wrapper for a wrapped height with a minimum kept on the view.
        /// </summary>
        public static ANLayoutConstraint ConstrainHeightGreaterThanOrEqualTo(this View view, int minHeight)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainHeightGreaterThanOrEqualTo(view, minHeight);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Switches the width to WrapContent.
        /// </summary>
        public static void ConstrainWrapWidth(this ConstraintSet set, View view)
        {
            set.ConstrainWidth(view.Id, ConstraintSet.WrapContent);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrap-width wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainWrapWidth(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainWrapWidth(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Width counterpart of ConstrainHeightGreaterThanOrEqualTo: the minimum lives on the view,
        /// and the set only records WrapContent.
        /// </summary>
        public static void ConstrainWidthGreaterThanOrEqualTo(this ConstraintSet set, View view, int minWidth)
        {
            view.SetMinimumWidth(minWidth);
            set.ConstrainWrapWidth(view);
        }

        /// <summary>
        /// Wrapper for a wrapped width with a minimum kept on the view.
        /// </summary>
        public static ANLayoutConstraint ConstrainWidthGreaterThanOrEqualTo(this View view, int minWidth)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainWidthGreaterThanOrEqualTo(view, minWidth);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Wraps both dimensions to content.
        /// </summary>
        public static void ConstrainWrap(this ConstraintSet set, View view)
        {
            set.ConstrainWidth(view.Id, ConstraintSet.WrapContent);
            set.ConstrainHeight(view.Id, ConstraintSet.WrapContent);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper that wraps both dimensions.
        /// </summary>
        public static ANLayoutConstraint ConstrainWrap(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainWrap(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Accepts either a fraction or a percentage: any value above 1 is divided by 100. So 50
        /// becomes 0.5, while 0.5 and exactly 1 pass through unchanged, 1 meaning the full parent
        /// width. A value such as 1.5 is read as 1.5 percent, 0.015.
        /// </summary>
        public static void ConstrainPercentWidth(this ConstraintSet set, View view, float percent)
        {
            if (percent > 1)
                percent = percent / 100f;

            set.ConstrainPercentWidth(view.Id, percent);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for percent width; the same above-1 conversion happens inside the set form.
        /// </summary>
        public static ANLayoutConstraint ConstrainPercentWidth(this View view, float percent)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainPercentWidth(view, percent);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Same fraction-or-percentage handling as ConstrainPercentWidth, applied to height: 25
        /// becomes 0.25.
        /// </summary>
        public static void ConstrainPercentHeight(this ConstraintSet set, View view, float percent)
        {
            if (percent > 1)
                percent = percent / 100f;

            set.ConstrainPercentHeight(view.Id, percent);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for percent height.
        /// </summary>
        public static ANLayoutConstraint ConstrainPercentHeight(this View view, float percent)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainPercentHeight(view, percent);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Passes the minimum width to ConstraintSet.ConstrainMinWidth by id and sets the dirty
        /// flag.
        /// </summary>
        public static void ConstrainMinWidth(this ConstraintSet set, View view, int width)
        {
            set.ConstrainMinWidth(view.Id, width);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Minimum-width wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainMinWidth(this View view, int width)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainMinWidth(view, width);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Passes the maximum width to ConstraintSet.ConstrainMaxWidth by id and sets the dirty
        /// flag.
        /// </summary>
        public static void ConstrainMaxWidth(this ConstraintSet set, View view, int width)
        {
            set.ConstrainMaxWidth(view.Id, width);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Unlike the set form, this View form calls ConstraintSet's id-based ConstrainMaxWidth
        /// directly and then replaces any existing width with WrapContent. The dirty flag is set by
        /// ConstrainWrapWidth.
        /// </summary>
        public static ANLayoutConstraint ConstrainMaxWidth(this View view, int width)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainMaxWidth(view.Id, width);
                constraintLayout.DefaultConstraintSet.ConstrainWrapWidth(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Passes the minimum height to ConstraintSet.ConstrainMinHeight by id and sets the dirty
        /// flag.
        /// </summary>
        public static void ConstrainMinHeight(this ConstraintSet set, View view, int height)
        {
            set.ConstrainMinHeight(view.Id, height);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Minimum-height wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainMinHeight(this View view, int height)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainMinHeight(view, height);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Applies one value as both minimum width and minimum height; each extension call sets the
        /// dirty flag.
        /// </summary>
        public static void ConstrainMinSize(this ConstraintSet set, View view, int squareSize)
        {
            set.ConstrainMinWidth(view, squareSize);
            set.ConstrainMinHeight(view, squareSize);
        }

        /// <summary>
        /// Square-minimum wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainMinSize(this View view, int squareSize)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainMinSize(view, squareSize);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Independent minimum width and height, each through its own extension.
        /// </summary>
        public static void ConstrainMinSize(this ConstraintSet set, View view, int width, int height)
        {
            set.ConstrainMinWidth(view, width);
            set.ConstrainMinHeight(view, height);
        }

        /// <summary>
        /// Wrapper for independent minimums.
        /// </summary>
        public static ANLayoutConstraint ConstrainMinSize(this View view, int width, int height)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainMinSize(view, width, height);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Passes the ratio string unchanged to ConstraintSet's id-based SetDimensionRatio, for
        /// example "16:9".
        /// </summary>
        public static void SetDimensionRatio(this ConstraintSet set, View view, string ratio)
        {
            set.SetDimensionRatio(view.Id, ratio);
        }

        /// <summary>
        /// Ratio wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint SetDimensionRatio(this View view, string ratio)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetDimensionRatio(view, ratio);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Pins all four edges to the parent and sets both dimensions to MatchConstraint, so the
        /// view stretches to the parent's bounds. With fixed sizes the view would instead be
        /// centered between the edges.
        /// </summary>
        public static void ConstrainFilled(this ConstraintSet set, View view)
        {
            set.Constrain(view, ConstraintAnchor.Top, ConstraintSet.ParentId, ConstraintAnchor.Top);
            set.Constrain(view, ConstraintAnchor.Left, ConstraintSet.ParentId, ConstraintAnchor.Left);
            set.Constrain(view, ConstraintAnchor.Right, ConstraintSet.ParentId, ConstraintAnchor.Right);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom);
            // These calls bind to the extension ConstrainWidth(View, int), which sets the dirty
            // flag itself.
            set.ConstrainWidth(view, ConstraintSet.MatchConstraint);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper that makes the view fill its SSConstraintLayout parent.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilled(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFilled(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Uses one margin for all four sides. Margin 8 leaves an 8-pixel border around the view
        /// inside the parent; the Margins overload already marks the set dirty.
        /// </summary>
        public static void ConstrainFilled(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainFilled(view, new Margins(margin, margin, margin, margin));
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for fill with an even border.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilled(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFilled(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Each side uses its own entry of margins. With Top 10 and Bottom 20 in a 500-high parent,
        /// the view is 470 high.
        /// </summary>
        public static void ConstrainFilled(this ConstraintSet set, View view, Margins margins)
        {
            set.Constrain(view, ConstraintAnchor.Top, ConstraintSet.ParentId, ConstraintAnchor.Top, margins.Top);
            set.Constrain(view, ConstraintAnchor.Left, ConstraintSet.ParentId, ConstraintAnchor.Left, margins.Left);
            set.Constrain(view, ConstraintAnchor.Right, ConstraintSet.ParentId, ConstraintAnchor.Right, margins.Right);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom, margins.Bottom);
            set.ConstrainWidth(view, ConstraintSet.MatchConstraint);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for fill with per-side margins.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilled(this View view, Margins margins)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFilled(view, margins);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Fills the parent except that the top follows belowView's bottom. With height set to
        /// MatchConstraint, the view takes the space from belowView's bottom down to the parent's
        /// bottom and spans the full width.
        /// </summary>
        public static void ConstrainFilledBelow(this ConstraintSet set, View view, View belowView)
        {
            set.Constrain(view, ConstraintAnchor.Top, belowView, ConstraintAnchor.Bottom);
            set.Constrain(view, ConstraintAnchor.Left, ConstraintSet.ParentId, ConstraintAnchor.Left);
            set.Constrain(view, ConstraintAnchor.Right, ConstraintSet.ParentId, ConstraintAnchor.Right);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom);
            set.ConstrainWidth(view, ConstraintSet.MatchConstraint);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for filling the space below another view.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilledBelow(this View view, View belowView)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFilledBelow(view, belowView);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// margins.Top is the gap below belowView, while Left, Right and Bottom are insets from the
        /// parent's edges.
        /// </summary>
        public static void ConstrainFilledBelow(this ConstraintSet set, View view, View belowView, Margins margins)
        {
            set.Constrain(view, ConstraintAnchor.Top, belowView, ConstraintAnchor.Bottom, margins.Top);
            set.Constrain(view, ConstraintAnchor.Left, ConstraintSet.ParentId, ConstraintAnchor.Left, margins.Left);
            set.Constrain(view, ConstraintAnchor.Right, ConstraintSet.ParentId, ConstraintAnchor.Right, margins.Right);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom, margins.Bottom);
            set.ConstrainWidth(view, ConstraintSet.MatchConstraint);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for filling below another view with per-side margins.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilledBelow(this View view, View belowView, Margins margins)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFilledBelow(view, belowView, margins);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stretches horizontally between the parent's left and right edges and leaves the vertical
        /// placement untouched.
        /// </summary>
        public static void ConstrainFillWidth(this ConstraintSet set, View view)
        {
            set.Constrain(view, ConstraintAnchor.Left, ConstraintSet.ParentId, ConstraintAnchor.Left);
            set.Constrain(view, ConstraintAnchor.Right, ConstraintSet.ParentId, ConstraintAnchor.Right);
            set.ConstrainWidth(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Full-width wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillWidth(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillWidth(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Both arguments are int, so this binds to the two-margin overload
        /// ConstrainFillWidth(view, int, int) with the same inset on each side.
        /// </summary>
        public static void ConstrainFillWidth(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainFillWidth(view, margin, margin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for full width with an even inset.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillWidth(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillWidth(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Width is the parent's width minus both insets. In a 1000-wide parent with leftMargin 16
        /// and rightMargin 32, the view is 952 wide.
        /// </summary>
        public static void ConstrainFillWidth(this ConstraintSet set, View view, int leftMargin, int rightMargin)
        {
            set.Constrain(view, ConstraintAnchor.Left, ConstraintSet.ParentId, ConstraintAnchor.Left, leftMargin);
            set.Constrain(view, ConstraintAnchor.Right, ConstraintSet.ParentId, ConstraintAnchor.Right, rightMargin);
            set.ConstrainWidth(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for full width with separate insets.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillWidth(this View view, int leftMargin, int rightMargin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillWidth(view, leftMargin, rightMargin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stretches vertically between the parent's top and bottom and leaves the horizontal
        /// placement untouched.
        /// </summary>
        public static void ConstrainFillHeight(this ConstraintSet set, View view)
        {
            set.Constrain(view, ConstraintAnchor.Top, ConstraintSet.ParentId, ConstraintAnchor.Top);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Full-height wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillHeight(this View view)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillHeight(view);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Binds to the two-margin ConstrainFillHeight overload with the same inset at top and
        /// bottom.
        /// </summary>
        public static void ConstrainFillHeight(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainFillHeight(view, margin, margin);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for full height with an even inset.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillHeight(this View view, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillHeight(view, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Height runs from belowView's bottom to the parent's bottom; horizontal constraints are
        /// left as they were.
        /// </summary>
        public static void ConstrainFillHeightBelow(this ConstraintSet set, View view, View belowView)
        {
            set.Constrain(view, ConstraintAnchor.Top, belowView, ConstraintAnchor.Bottom);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for filling the height below another view.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillHeightBelow(this View view, View belowView)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillHeightBelow(view, belowView);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Only the top gap uses margin; the bottom stays flush with the parent's bottom.
        /// </summary>
        public static void ConstrainFillHeightBelow(this ConstraintSet set, View view, View belowView, int margin)
        {
            set.Constrain(view, ConstraintAnchor.Top, belowView, ConstraintAnchor.Bottom, margin);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for filling the height below another view with a top gap.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillHeightBelow(this View view, View belowView, int margin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillHeightBelow(view, belowView, margin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Height is the parent's height minus both insets. In an 800-high parent with topMargin 40
        /// and bottomMargin 60, the view is 700 high.
        /// </summary>
        public static void ConstrainFillHeight(this ConstraintSet set, View view, int topMargin, int bottomMargin)
        {
            set.Constrain(view, ConstraintAnchor.Top, ConstraintSet.ParentId, ConstraintAnchor.Top, topMargin);
            set.Constrain(view, ConstraintAnchor.Bottom, ConstraintSet.ParentId, ConstraintAnchor.Bottom, bottomMargin);
            set.ConstrainHeight(view, ConstraintSet.MatchConstraint);
            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Wrapper for full height with separate insets.
        /// </summary>
        public static ANLayoutConstraint ConstrainFillHeight(this View view, int topMargin, int bottomMargin)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.ConstrainFillHeight(view, topMargin, bottomMargin);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Copies the constraints of source into a new plain ConstraintSet through Clone and leaves
        /// source unchanged. The copy is not an SSConstraintSet, so SetDirtyIfPossible and
        /// ApplyToIfNeeded have no effect on it.
        /// </summary>
        public static ConstraintSet Cloned(this ConstraintSet source)
        {
            var clone = new ConstraintSet();
            clone.Clone(source);
            return clone;
        }

        /// <summary>
        /// Clones into a new SSConstraintSet so the copy still takes part in dirty tracking and
        /// ApplyToIfNeeded. The cast makes the call bind to Clone's ConstraintSet overload.
        /// </summary>
        public static SSConstraintSet Cloned(this SSConstraintSet source)
        {
            var clone = new SSConstraintSet();
            clone.Clone((ConstraintSet)source);
            return clone;
        }

        /// <summary>
        /// Removes the connections of the listed sides for the view with ConstraintSet.Clear(id,
        /// side); dimensions and other properties are kept. With no anchors given, nothing is
        /// cleared, but the set is still marked dirty.
        /// </summary>
        public static void Deactivate(this ConstraintSet set, View view, params ConstraintAnchor[] anchors)
        {
            anchors.ForEach(x =>
            {
                set.Clear(view.Id, (int)x);
            });

            set.SetDirtyIfPossible();
        }

        /// <summary>
        /// Shorthand for marking the set dirty.
        /// </summary>
        public static void SetDirtyIfPossible(this ConstraintSet set)
        {
            set.SetDirtyIfPossible(true);
        }

        /// <summary>
        /// Only an SSConstraintSet carries IsDirty. For a plain ConstraintSet the call does
        /// nothing, and passing false clears the flag.
        /// </summary>
        public static void SetDirtyIfPossible(this ConstraintSet set, bool dirty)
        {
            if (set is SSConstraintSet ssConstraintSet)
            {
                ssConstraintSet.IsDirty = dirty;
            }
        }

        /// <summary>
        /// Applies only SSConstraintSet instances to the layout and ignores plain ConstraintSets.
        /// It does not read IsDirty, so a set is applied whether or not it was marked.
        /// </summary>
        public static void ApplyToIfNeeded(this ConstraintSet set, AndroidX.ConstraintLayout.Widget.ConstraintLayout constraintLayout)
        {
            if (set is SSConstraintSet)
            {
                set.ApplyTo(constraintLayout);
            }
        }

        /// <summary>
        /// Maps ViewStates onto ConstraintSet's visibility ints. Invisible and Gone map to
        /// ConstraintSet.Invisible and ConstraintSet.Gone; every other state leaves vis at 0, which
        /// Android uses for visible.
        /// </summary>
        public static void SetVisibility(this ConstraintSet set, View view, ViewStates visibility)
        {
            int vis = 0;

            if (visibility == ViewStates.Invisible)
                vis = ConstraintSet.Invisible;
            else if (visibility == ViewStates.Gone)
                vis = ConstraintSet.Gone;

            // The int first argument binds to ConstraintSet's own SetVisibility, so this does not
            // call itself.
            set.SetVisibility(view.Id, vis);
        }

        /// <summary>
        /// Visibility is stored in the set, so it reaches the view only when the set is applied to
        /// the layout.
        /// </summary>
        public static ANLayoutConstraint ConstrainVisibility(this View view, ViewStates visibility)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetVisibility(view, visibility);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stores alpha in the set by id, from 0 for transparent to 1 for opaque; it takes effect
        /// when the set is applied.
        /// </summary>
        public static void SetAlpha(this ConstraintSet set, View view, float alpha)
        {
            set.SetAlpha(view.Id, alpha);
        }

        /// <summary>
        /// Alpha wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainAlpha(this View view, float alpha)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetAlpha(view, alpha);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stores the rotation in degrees in the set by id.
        /// </summary>
        public static void SetRotation(this ConstraintSet set, View view, float rotation)
        {
            set.SetRotation(view.Id, rotation);
        }

        /// <summary>
        /// Rotation wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainRotation(this View view, float rotation)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetRotation(view, rotation);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stores the X pivot used for rotation and scale in the set, in the view's own pixel
        /// coordinates.
        /// </summary>
        public static void SetTransformPivotX(this ConstraintSet set, View view, float pivot)
        {
            set.SetTransformPivotX(view.Id, pivot);
        }

        /// <summary>
        /// Pivot X wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainTransformPivotX(this View view, float pivot)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetTransformPivotX(view, pivot);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Stores the Y pivot used for rotation and scale in the set.
        /// </summary>
        public static void SetTransformPivotY(this ConstraintSet set, View view, float pivot)
        {
            set.SetTransformPivotY(view.Id, pivot);
        }

        /// <summary>
        /// Pivot Y wrapper through the default set.
        /// </summary>
        public static ANLayoutConstraint ConstrainTransformPivotY(this View view, float pivot)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetTransformPivotY(view, pivot);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        /// <summary>
        /// Sets both pivot coordinates in one ConstraintSet call.
        /// </summary>
        public static void SetTransformPivot(this ConstraintSet set, View view, float pivotX, float pivotY)
        {
            set.SetTransformPivot(view.Id, pivotX, pivotY);
        }

        /// <summary>
        /// Wrapper that sets both pivot coordinates.
        /// </summary>
        public static ANLayoutConstraint ConstrainTransformPivot(this View view, float pivotX, float pivotY)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                constraintLayout.DefaultConstraintSet.SetTransformPivot(view, pivotX, pivotY);

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

        #region V Use ConstrainFilled requried V

        /// <summary>
        /// The attribute's second argument is true, so any call is a compile error. The body
        /// connects to id 0 and sets the sizes to 0, where ConstrainFilled uses
        /// ConstraintSet.ParentId and ConstraintSet.MatchConstraint, and it never sets the dirty
        /// flag.
        /// </summary>
        [System.Obsolete("Fodbold 1 method - NOT SUPPOSED TO BE IN ALRETOR! Switch to use method 'ConstrainFilled' with same parameters", true)]
        public static void ConstrainFill(this ConstraintSet set, View view)
        {
            set.Constrain(view, ConstraintAnchor.Top, 0, ConstraintAnchor.Top);
            set.Constrain(view, ConstraintAnchor.Left, 0, ConstraintAnchor.Left);
            set.Constrain(view, ConstraintAnchor.Right, 0, ConstraintAnchor.Right);
            set.Constrain(view, ConstraintAnchor.Bottom, 0, ConstraintAnchor.Bottom);
            set.ConstrainWidth(view, 0);
            set.ConstrainHeight(view, 0);
        }

        /// <summary>
        /// Builds the same Margins for all four sides and passes them to the Margins overload
        /// below.
        /// </summary>
        [System.Obsolete("Fodbold 1 method - NOT SUPPOSED TO BE IN ALRETOR! Switch to use method 'ConstrainFilled' with same parameters", true)]
        public static void ConstrainFill(this ConstraintSet set, View view, int margin)
        {
            set.ConstrainFill(view, new Margins(margin, margin, margin, margin));
        }

        /// <summary>
        /// Per-side fill on id 0 with both sizes set to 0; like its siblings it cannot be called
        /// without a compile error.
        /// </summary>
        [System.Obsolete("Fodbold 1 method - NOT SUPPOSED TO BE IN ALRETOR! Switch to use method 'ConstrainFilled' with same parameters", true)]
        public static void ConstrainFill(this ConstraintSet set, View view, Margins margins)
        {
            set.Constrain(view, ConstraintAnchor.Top, 0, ConstraintAnchor.Top, margins.Top);
            set.Constrain(view, ConstraintAnchor.Left, 0, ConstraintAnchor.Left, margins.Left);
            set.Constrain(view, ConstraintAnchor.Right, 0, ConstraintAnchor.Right, margins.Right);
            set.Constrain(view, ConstraintAnchor.Bottom, 0, ConstraintAnchor.Bottom, margins.Bottom);
            set.ConstrainWidth(view, 0);
            set.ConstrainHeight(view, 0);
        }

        #endregion

        /// <summary>
        /// Shortcut for ConstrainFilledBetween with zero margins on both sides.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilledBetween(this View view, View anchorView1, View anchorView2, Axis axis)
        {
            return view.ConstrainFilledBetween(anchorView1, 0, anchorView2, 0, axis);
        }

        /// <summary>
        /// For Axis.X, the view's left follows anchorView1's right and its right follows
        /// anchorView2's left, so anchorView1 is the one on the left. Any other axis value uses the
        /// vertical pair: top below anchorView1, bottom above anchorView2. Only connections are
        /// added here; the view needs a MatchConstraint dimension elsewhere to fill the gap rather
        /// than be centered in it.
        /// </summary>
        public static ANLayoutConstraint ConstrainFilledBetween(this View view, View anchorView1, int margin1, View anchorView2, int margin2, Axis axis)
        {
            if (view?.Parent is SSConstraintLayout constraintLayout)
            {
                if (axis == Axis.X)
                {
                    constraintLayout.DefaultConstraintSet.Constrain(view, ConstraintAnchor.Left, anchorView1, ConstraintAnchor.Right, margin1);
                    constraintLayout.DefaultConstraintSet.Constrain(view, ConstraintAnchor.Right, anchorView2, ConstraintAnchor.Left, margin2);
                }
                else
                {
                    constraintLayout.DefaultConstraintSet.Constrain(view, ConstraintAnchor.Top, anchorView1, ConstraintAnchor.Bottom, margin1);
                    constraintLayout.DefaultConstraintSet.Constrain(view, ConstraintAnchor.Bottom, anchorView2, ConstraintAnchor.Top, margin2);
                }

                return ANLayoutConstraint.Create(constraintLayout, constraintLayout.DefaultConstraintSet);
            }

            return null;
        }

    }
}
