// The sides a ConstraintSet connects views by.
using AndroidX.ConstraintLayout.Widget;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils
{
    /// <summary>
    /// The ConstraintSet side constants under this helper's own names, as compile-time constants
    /// usable in switch cases.
    /// </summary>
    public static class ViewHelper
    {
        public const int ViewLeft = ConstraintSet.Left;
        public const int ViewRight = ConstraintSet.Right;
        public const int ViewTop = ConstraintSet.Top;
        public const int ViewBottom = ConstraintSet.Bottom;
    }
}
