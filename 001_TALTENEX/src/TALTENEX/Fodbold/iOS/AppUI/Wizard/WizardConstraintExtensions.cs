// Activates layout constraints named from a view or chained on a first constraint.
using System.Linq;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.iOS.AppUI.Wizard
{
    public static class WizardConstraintExtensions
    {
        public static void Activate(this View view, params ANLayoutConstraint[] constraints)
            => ANLayoutConstraints.Activate(constraints);

        public static void Activate(this ANLayoutConstraint constraint, params ANLayoutConstraint[] more)
            => ANLayoutConstraints.Activate(more.Prepend(constraint).ToArray());
    }
}
