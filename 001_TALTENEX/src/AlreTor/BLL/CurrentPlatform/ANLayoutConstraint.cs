using System.Collections.Generic;
using System.Linq;
using AndroidX.ConstraintLayout.Widget;
using AlreTor.BLL.CurrentPlatform.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// A pending edit of a layout's constraint set: the edit is already in the set, and activating
    /// the handle applies the set to its layout.
    /// </summary>
    public class ANLayoutConstraint
    {
        ANLayoutConstraint(SSConstraintLayout layout, ConstraintSet constraintSet)
        {
            Layout = layout;
            ConstraintSet = constraintSet;
        }

        public SSConstraintLayout Layout { get; }

        public ConstraintSet ConstraintSet { get; }

        public static ANLayoutConstraint Create(SSConstraintLayout layout, ConstraintSet constraintSet)
            => new ANLayoutConstraint(layout, constraintSet);

        /// <summary>Applies the set to the layout (an SSConstraintSet only) and clears its dirty flag.</summary>
        public void Activate()
        {
            ConstraintSet.ApplyToIfNeeded(Layout);
            ConstraintSet.SetDirtyIfPossible(false);
        }

        public static void Activate(params ANLayoutConstraint[] constraints) => ANLayoutConstraints.Activate(constraints);
    }

    public static partial class ANLayoutConstraints
    {
        /// <summary>
        /// Each layout's set is applied once, however many of the constraints belong to it; a null
        /// constraint (its view had no constraint layout parent) is skipped.
        /// </summary>
        public static void Activate(params ANLayoutConstraint[] constraints)
        {
            if (constraints == null)
                return;
            foreach (var constraint in constraints.Where(x => x != null).GroupBy(x => (x.Layout, x.ConstraintSet)).Select(g => g.First()))
                constraint.Activate();
        }

        public static void Activate(this IEnumerable<ANLayoutConstraint> constraints) => Activate(constraints?.ToArray());
    }
}
