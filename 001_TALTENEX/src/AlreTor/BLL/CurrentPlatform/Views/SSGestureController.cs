/*
 * Turns Android gesture-detector callbacks into plain callbacks carrying touch coordinates: touch
 * down, tap, long press, vertical swipe direction and drag offsets. Detector is built with this
 * instance as its listener, so the gestures it recognises come back through the methods below.
 * OnDown records the start point that OnScroll later subtracts from the current finger position.
 * Each bool callback returns true, so each gesture is reported as handled.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using AndroidX.Core.View;
using System;
using System.Drawing;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class SSGestureController : Java.Lang.Object, GestureDetector.IOnGestureListener
    {
        public GestureDetectorCompat Detector { get; private set; }

        public SSGestureController(Context context) {
            Detector = new GestureDetectorCompat(context, this);
        }

        private PointF dragInitialPosition;
        private PointF dragCurrentPosition;

        public Action<(PointF start, PointF drag)> OnDragged { get; set; }

        public Action<Direction> OnSwiped { get; set; }

        public Action<PointF> OnTouchedDown { get; set; }

        public Action<PointF> LongPressed { get; set; }

        public Action<PointF> OnTapped { get; set; }

        public bool OnDown(MotionEvent e) {
            // The start point is stored for the whole gesture and reset on the next down, so every
            // drag offset in OnScroll is measured from here.
            dragInitialPosition = new PointF(e.GetX(), e.GetY());
            dragCurrentPosition = new PointF(dragInitialPosition.X, dragInitialPosition.Y);
            OnTouchedDown?.Invoke(dragInitialPosition);
            return true;
        }

        /// <summary>
        /// Only the vertical velocity is used. Positive Y points down the screen, so a positive
        /// value means a downward swipe. A purely horizontal fling with velocityY of 0 raises no
        /// callback but still returns true.
        /// </summary>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY) {
            if (velocityY > 0) {
                OnSwiped?.Invoke(Direction.Down);
            }
            else if (velocityY < 0) {
                OnSwiped?.Invoke(Direction.Up);
            }

            return true;
        }

        public void OnLongPress(MotionEvent e) {
            LongPressed?.Invoke(new PointF(e.GetX(), e.GetY()));
        }

        /// <summary>
        /// The tuple item named start carries the scroll step distance the detector passes in, not
        /// a position. The drag item is the running offset from the down point. For example, a down
        /// at (100,200) and a move to (130,180) gives drag (30,-20).
        /// </summary>
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY) {
            var distance = new PointF(distanceX, distanceY);

            dragCurrentPosition = new PointF(e2.GetX(), e2.GetY());
            var drag = new PointF(dragCurrentPosition.X - dragInitialPosition.X, dragCurrentPosition.Y - dragInitialPosition.Y);
            OnDragged?.Invoke((distance, drag));
            return true;
        }

        public void OnShowPress(MotionEvent e) {

        }

        public bool OnSingleTapUp(MotionEvent e) {
            OnTapped?.Invoke(new PointF(e.GetX(), e.GetY()));
            return true;
        }

        public class GestureLayer : ReactiveRelativeLayoutBase
        {
            public GestureLayer(Context context) : base(context) {
                InitGestureController();
            }

            protected override void AddedToSuperview() {
                this.FillLayout();
            }
        }
    }
}
