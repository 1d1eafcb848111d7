// Plain Android stand-in (stubs/): a gesture detector hands a down event to its listener; the
// listener's other steps are the caller's (nothing tracks moves here).
namespace Android.Views
{
    public partial class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;

        public GestureDetector(Android.Content.Context context, IOnGestureListener listener) { this.listener = listener; }

        public bool OnTouchEvent(MotionEvent e)
        {
            if (e?.ActionMasked == MotionEventActions.Down)
                return listener?.OnDown(e) ?? false;
            // Every up event counts as a tap here; Android calls OnSingleTapUp only when the
            // finger stayed in place and no long press or scroll began.
            if (e?.ActionMasked == MotionEventActions.Up)
                return listener?.OnSingleTapUp(e) ?? false;
            return false;
        }

        public partial interface IOnGestureListener : Android.Runtime.IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public partial class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) => false;
            public virtual void OnLongPress(MotionEvent e) { }
            public virtual bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) => false;
            public virtual void OnShowPress(MotionEvent e) { }
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnSingleTapConfirmed(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
        }
    }
}
