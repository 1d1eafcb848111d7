/*
 * Listens to a GestureDetector's callbacks and raises events only for the gesture kinds enabled by
 * the flags given at construction. A fling counts as a swipe only when its larger axis moved at
 * least 120 and reached a speed of 200 along that axis. The first scroll after each touch-down
 * raises one drag start with its direction, which _dragStarted tracks and OnDown resets. Every
 * handler returns false, so no touch is marked as consumed.
 */
using System;
using Android.Views;

namespace AlreTor.BLL.CurrentPlatform
{
    /// <summary>
    /// Turns the touches a GestureDetector gets into the screen gestures asked for: swipes (a fling
    /// mostly along one axis), the start of a drag (its main direction) and single taps.
    /// </summary>
    public class SSGestureDetector : GestureDetector.SimpleOnGestureListener
    {
        /// <summary>
        /// Flags, so kinds combine: Swipe | SingleTap is 5 and enables both.
        /// </summary>
        [Flags]
        public enum GestureType
        {
            None = 0,
            Swipe = 1,
            Drag = 2,
            SingleTap = 4,
        }

        public enum GestureDirection
        {
            Undefined,
            Left,
            Right,
            Up,
            Down,
        }

        /// <summary>
        /// Thresholds in raw event units (pixels, and pixels per second for velocity), not scaled
        /// by screen density.
        /// </summary>
        private const int SwipeMinDistance = 120;
        private const int SwipeMinVelocity = 200;

        private bool _dragStarted;

        public GestureType Gestures { get; }

        public event Action OnSwipeLeft;
        public event Action OnSwipeRight;
        public event Action OnSwipeUp;
        public event Action OnSwipeDown;
        public event Action<GestureDirection> OnDragStarted;
        public event Action OnSingleTap;

        public SSGestureDetector(GestureType gestures)
        {
            Gestures = gestures;
        }

        public override bool OnDown(MotionEvent e)
        {
            _dragStarted = false;
            return false;
        }

        public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (!Gestures.HasFlag(GestureType.Swipe) || e1 == null || e2 == null)
            {
                return false;
            }
            var dx = e2.GetX() - e1.GetX();
            var dy = e2.GetY() - e1.GetY();
            // The larger displacement picks the axis, and a tie goes to vertical. Example: dx -150
            // and dy 40 with velocityX -300 pass both thresholds and raise OnSwipeLeft.
            if (Math.Abs(dx) > Math.Abs(dy))
            {
                if (Math.Abs(dx) < SwipeMinDistance || Math.Abs(velocityX) < SwipeMinVelocity)
                {
                    return false;
                }
                (dx < 0 ? OnSwipeLeft : OnSwipeRight)?.Invoke();
            }
            else
            {
                if (Math.Abs(dy) < SwipeMinDistance || Math.Abs(velocityY) < SwipeMinVelocity)
                {
                    return false;
                }
                (dy < 0 ? OnSwipeUp : OnSwipeDown)?.Invoke();
            }
            return false;
        }

        public override bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Only the first scroll of a touch reports a drag; later scrolls are ignored until
            // OnDown clears _dragStarted.
            if (!Gestures.HasFlag(GestureType.Drag) || _dragStarted)
            {
                return false;
            }
            _dragStarted = true;
            // distanceX/Y run from the new point back to the old one, so a finger moving up gives a positive distanceY.
            var direction = Math.Abs(distanceX) > Math.Abs(distanceY)
                ? (distanceX > 0 ? GestureDirection.Left : GestureDirection.Right)
                : (distanceY > 0 ? GestureDirection.Up : GestureDirection.Down);
            OnDragStarted?.Invoke(direction);
            return false;
        }

        public override bool OnSingleTapConfirmed(MotionEvent e)
        {
            // A confirmed single tap is reported only once a double tap has been ruled out.
            if (Gestures.HasFlag(GestureType.SingleTap))
            {
                OnSingleTap?.Invoke();
            }
            return false;
        }
    }
}
