// Connects constraint set sides given as anchors rather than the set's int side constants.
using AndroidX.ConstraintLayout.Widget;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet.RefereeIDCard
{
    public static class ConstraintSetAnchorExtensions
    {
        public static void Connect(this ConstraintSet set, int startId, ConstraintAnchor startSide, int endId, ConstraintAnchor endSide)
            => set.Connect(startId, (int)startSide, endId, (int)endSide);

        public static void Connect(this ConstraintSet set, int startId, ConstraintAnchor startSide, int endId, ConstraintAnchor endSide, int margin)
            => set.Connect(startId, (int)startSide, endId, (int)endSide, margin);
    }
}
