using AndroidX.ConstraintLayout.Widget;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// A side of a view in a constraint layout. The values are the constraint set's own side
    /// constants, so an anchor is cast to int where the set wants a side.
    /// </summary>
    public enum ConstraintAnchor
    {
        Left = ConstraintSet.Left,
        Right = ConstraintSet.Right,
        Top = ConstraintSet.Top,
        Bottom = ConstraintSet.Bottom,
        Baseline = ConstraintSet.Baseline,
        Start = ConstraintSet.Start,
        End = ConstraintSet.End,
    }
}
