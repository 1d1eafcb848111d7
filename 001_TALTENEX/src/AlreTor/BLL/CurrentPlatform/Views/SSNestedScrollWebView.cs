using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Webkit;
using AndroidX.Core.View;

namespace AlreTor.BLL.CurrentPlatform.Views
{

    /**
     * WebView that is nested scroll parent and works like a typical NestedScrollView.
     * <p>
     * Nested scrolling is enabled by default.
     * Nested scrolling functions delegates to
     * {@link android.support.v4.view.NestedScrollingChildHelper NestedScrollingChildHelper}.
     * This class also takes care of nested scrolling in Lollipop via touch event override.
     * </p>
    */
    public class SSNestedScrollWebView : SSWebView, INestedScrollingChild
    {

        /// <summary>
        /// Child side of nested scrolling. Each drag step is offered to the parent before the
        /// WebView scrolls itself, and again after it.
        /// </summary>
        private int mLastMotionY;
        private int[] mScrollOffset = new int[2];
        private int[] mScrollConsumed = new int[2];
        private int mNestedYOffset;

        NestedScrollingChildHelper mChildHelper;

        public SSNestedScrollWebView(Context context) : base(context)
        {
            Init();
        }

        private void Init()
        {
            mChildHelper = new NestedScrollingChildHelper(this);
            NestedScrollingEnabled = true;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            bool result = false;

            // Copy of the event; the parent offsets go to the event itself. The copy is recycled
            // only on Move, so copies from other actions are not returned to the pool.
            MotionEvent trackedEvent = MotionEvent.Obtain(e);
            MotionEventActions actionMasked = (MotionEventActions)MotionEventCompat.GetActionMasked(e);
            // A new gesture starts with no accumulated parent shift.
            if (actionMasked == MotionEventActions.Down)
            {
                //Reset nested offset
                mNestedYOffset = 0;
            }

            int eventY = (int)e.GetY();

            // The incoming event is shifted by how far the parents have already moved this view,
            // so WebView sees steady coordinates.
            e.OffsetLocation(0, mNestedYOffset);

            switch (actionMasked)
            {
                case MotionEventActions.Down:
                    mLastMotionY = eventY;
                    //When starting gesture, tell parents we want to handle it.
                    StartNestedScroll(ScrollAxis.Vertical);
                    result = base.OnTouchEvent(e);
                    break;
                case MotionEventActions.Move:
                    // Positive deltaY means the finger moved up, which asks to scroll the content
                    // down.
                    int deltaY = mLastMotionY - eventY;

                    //Pre Scroll (LOLLIPOP) delegates to NestedScrollingChildHelper
                    if (DispatchNestedPreScroll(0, deltaY, mScrollConsumed, mScrollOffset))
                    {
                        // The parent consumed part of the drag first, so only the remainder is
                        // left for the WebView.
                        deltaY -= mScrollConsumed[1];
                        e.OffsetLocation(0, mScrollOffset[1]);
                        mNestedYOffset += mScrollOffset[1];
                    }

                    // Tracking subtracts the window shift so the next delta is not inflated by the
                    // view's own movement.
                    mLastMotionY = eventY - mScrollOffset[1];

                    int oldY = ScrollY;
                    // Scroll position cannot go below 0. For example, ScrollY 10 and deltaY -30
                    // gives newScrollY 0, consumed -10 and unconsumed -20 for the parent.
                    int newScrollY = Math.Max(0, oldY + deltaY);
                    int dyConsumed = newScrollY - oldY;
                    int dyUnconsumed = deltaY - dyConsumed;

                    //Post Scroll (LOLLIPOP) delegates to NestedScrollingChildHelper
                    if (DispatchNestedScroll(0, dyConsumed, 0, dyUnconsumed, mScrollOffset))
                    {
                        mLastMotionY -= mScrollOffset[1];
                        e.OffsetLocation(0, mScrollOffset[1]);
                        mNestedYOffset += mScrollOffset[1];
                    }

                    result = base.OnTouchEvent(e);

                    trackedEvent.Recycle();
                    break;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                // Secondary pointers end nested scrolling, so multi-touch does not keep the parent
                // scrolling.
                case MotionEventActions.PointerDown:
                case MotionEventActions.PointerUp:
                    //Stop NestedScroll (LOLLIPOP) delegates to NestedScrollingChildHelper
                    StopNestedScroll();
                    result = base.OnTouchEvent(e);
                    break;

            }

            return result;
        }

        // --------- Nested scroll implementation ------------


        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool NestedScrollingEnabled
        {

            get
            {
                return mChildHelper.NestedScrollingEnabled;
            }
            set
            {
                mChildHelper.NestedScrollingEnabled = value;
            }
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool StartNestedScroll(ScrollAxis axes)
        {
            return mChildHelper.StartNestedScroll((int)axes);
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override void StopNestedScroll()
        {
            mChildHelper.StopNestedScroll();
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool HasNestedScrollingParent
        {
            get
            {
                return mChildHelper.HasNestedScrollingParent;
            }
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow)
        {
            return mChildHelper.DispatchNestedScroll(dxConsumed, dyConsumed, dxUnconsumed, dyUnconsumed, offsetInWindow);
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow)
        {
            return mChildHelper.DispatchNestedPreScroll(dx, dy, consumed, offsetInWindow);
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool DispatchNestedFling(float velocityX, float velocityY, bool consumed)
        {
            return mChildHelper.DispatchNestedFling(velocityX, velocityY, consumed);
        }

        /// <summary>
        /// LOLLIPOP
        /// </summary>
        public override bool DispatchNestedPreFling(float velocityX, float velocityY)
        {
            return mChildHelper.DispatchNestedPreFling(velocityX, velocityY);
        }
    }
}
