// The sides a wallet card connects its views by; the values are the constraint set's side constants.
using AndroidX.ConstraintLayout.Widget;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public enum ConstraintAnchorType
    {
        Left = ConstraintSet.Left,
        Right = ConstraintSet.Right,
        Top = ConstraintSet.Top,
        Bottom = ConstraintSet.Bottom
    }

    public enum ConstraintSetSide
    {
        Left = ConstraintSet.Left,
        Right = ConstraintSet.Right,
        Top = ConstraintSet.Top,
        Bottom = ConstraintSet.Bottom
    }

    public enum ConstraintAlignment
    {
        Left = ConstraintSet.Left,
        Right = ConstraintSet.Right,
        Top = ConstraintSet.Top,
        Bottom = ConstraintSet.Bottom
    }
}
