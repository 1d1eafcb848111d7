// Gesture layer of a card view: a touch-catching child that feeds a gesture controller.
using Android.Views;
using AlreTor.BLL.CurrentPlatform.Views;

namespace TALTENEX.Fodbold.Droid.AppUI.CardWallet
{
    public partial class CardViewBase
    {
        public View AddGestureLayer(int index, out SSGestureController controller)
        {
            var gestureController = new SSGestureController(Context);
            var layer = new View(Context) { Id = View.GenerateViewId() };
            layer.Touch += (sender, e) => e.Handled = gestureController.Detector.OnTouchEvent(e.Event);
            AddView(layer, index);
            controller = gestureController;
            return layer;
        }
    }
}
