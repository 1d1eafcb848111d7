/*
 * A RelativeLayout base for views that set up reactive subscriptions once, drop them on detach,
 * and expose attach and detach hooks, touch feedback and an optional gesture pipeline. Subclasses
 * fill SetupRXBindings and SetupRXValueObservables, which SetupRX runs at most once per instance.
 * They put subscriptions into valueObservables so OnDetachedFromWindow can dispose them. Attach
 * calls are counted and forwarded to the AddedToSuperview hooks. Touches go first to an
 * SSGestureController when InitGestureController has created one, and otherwise to the
 * RelativeLayout default.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI.ActivityIndicator;
using static AlreTor.BLL.SSLib;
using AlreTor.BLL.UI;
using AlreTor.BLL.Geometry;
using _Graphics = Android.Graphics;


namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class ReactiveRelativeLayoutBase : RelativeLayout, ITouchVisualEffectView, IActivityIndicatorHost
    {
        //Touch visual effect view        
        protected RelativeLayout contentLayout;
        protected bool didSetupRX = false;

        private TouchVisualEffect _touchDownVisualEffect;
        public TouchVisualEffect TouchDownVisualEffect
        {
            get => _touchDownVisualEffect;
            // Only RippleSolid keeps a foreground: an existing Foreground is left as it is, and
            // AppResources supplies one only when none is set. Every other value clears
            // Foreground, including one assigned elsewhere.
            set
            {
                _touchDownVisualEffect = value;
                if (_touchDownVisualEffect == TouchVisualEffect.RippleSolid)
                {
                    if (Foreground == null)
                    {
                        Foreground = AppResources.GetTouchTouchVisualEffectDrawable();
                    }
                }
                else
                {
                    Foreground = null;
                }
            }
        }

        public ColorInfo TouchDownVisualEffectColor { get; set; } = null;

        public ColorInfo TouchDownVisualEffectBackgroundColor { get; set; } = null;

        /// <summary>
        /// Subscriptions stored here are disposed and the list emptied on every detach, so anything
        /// added must be re-creatable after the view is attached again.
        /// </summary>
        protected List<IDisposable> valueObservables = new List<IDisposable>();
        protected List<IDisposable> ValueObservables => valueObservables;

               

        public ViewGroup Superview => this.Parent as ViewGroup;


        protected void RaiseDismissRequest(DismissRequestEventArgs e)
        {
            DismissRequest?.Invoke(this, e);
        }

        #region Init





        /// <summary>
        /// Per-instance id counter read by NextControlId and PreviousControlId; two instances hand
        /// out the same ids, so ids are unique only among one view's children.
        /// </summary>
        protected int fvg = 32000;

        public ReactiveRelativeLayoutBase(Context context) : base(context) { }
        public ReactiveRelativeLayoutBase(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ReactiveRelativeLayoutBase(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ReactiveRelativeLayoutBase(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ReactiveRelativeLayoutBase(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        #endregion

        /// <summary>
        /// Disposes each stored subscription, then empties the list. didSetupRX is not reset here,
        /// so a later SetupRX call on the same instance returns early and does not subscribe again.
        /// </summary>
        public void UnsubscribeValueObservables()
        {
            valueObservables.ForEachIfNotNull(x => x.Dispose());
            valueObservables.ClearIfNotNull();
        }

        #region Content

        /// <summary>
        /// The counter grows on every attach and never drops on detach. The parameterless hook runs
        /// only on the first attach and the counted one on each, so attach, detach and attach again
        /// gives AddedToSuperview(), AddedToSuperview(1), then AddedToSuperview(2).
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            _addedToSuperviewCount++;
            if (_addedToSuperviewCount == 1)
            {
                AddedToSuperview();
            }
            AddedToSuperview(_addedToSuperviewCount);
        }

        /// <summary>
        /// Subscriptions are dropped before the RemovedFromSuperview hook runs, so the hook sees an
        /// empty valueObservables.
        /// </summary>
        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            UnsubscribeValueObservables();
            RemovedFromSuperview();
        }

        #endregion

        private int _addedToSuperviewCount = 0;

        /// <summary>
        /// Pre-increments, so the first call returns 32001 and the next returns 32002.
        /// </summary>
        protected int NextControlId()
        {
            fvg++;
            return fvg;
        }

        /// <summary>
        /// Returns one below the counter without changing it: after NextControlId has returned
        /// 32001, this returns 32000.
        /// </summary>
        protected int PreviousControlId()
        {
            return fvg - 1;
        }


        public void Add(View child)
        {
            AddView(child);
        }

        public void AddSubview(View child)
        {
            AddView(child);
        }

        public void AddSubviews(params View[] childViews)
        {
            this.AddViews(childViews);
        }

        public void AddSubviews(List<View> childViews)
        {
            this.AddViews(childViews);
        }

        public void InsertSubview(View child, int atIndex)
        {
            AddView(child, atIndex);
        }


        protected virtual void SetupRXBindings()
        {
        }

        protected virtual void SetupRXValueObservables()
        {
        }

        #region  RX

        /// <summary>
        /// The flag is set only after both setup hooks return, so if one of them throws, the next
        /// call runs both again.
        /// </summary>
        protected virtual void SetupRX()
        {
            if (didSetupRX)
            {
                return;
            }
            SetupRXBindings();
            SetupRXValueObservables();
            didSetupRX = true;
        }

        protected virtual void AddedToSuperview()
        {
        }

        protected virtual void AddedToSuperview(int count)
        {
        }

        protected virtual void RemovedFromSuperview()
        {
        }

        #endregion



        #region ActivityIndicatorHost

        public string ActivityIndicatorHostId { get; set; }
        public Action OnActivitySpinnerShowing { get; set; }
        public Action OnActivitySpinnerFinished { get; set; }

        public virtual void WillFadeOut()
        {
        }

        public virtual void DidFadeOut()
        {
        }

        public virtual void WillFadeIn()
        {
        }

        public virtual void DidFadeIn()
        {
        }

        #endregion

        public event EventHandler<DismissRequestEventArgs> DismissRequest;

        #region Gesture Handling

        public void EnableGestureLayer()
        {
            GestureLayer = new SSGestureController.GestureLayer(Context);
            AddView(GestureLayer);
        }

        /// <summary>
        /// Does nothing when no layer exists; otherwise the layer is removed before disposal and
        /// the reference is cleared, so EnableGestureLayer can create a fresh one.
        /// </summary>
        public void DisableGestureLayer()
        {
            if (GestureLayer != null)
            {
                RemoveView(GestureLayer);
                GestureLayer.Dispose();
                GestureLayer = null;
            }
        }

        public SSGestureController GestureController { get; protected set; } = null;
        public SSGestureController.GestureLayer GestureLayer { get; private set; } = null;

        /// <summary>
        /// The gesture detector sees the event first, and a true result consumes it. A false
        /// result, a missing controller or an exception (which is logged) falls through to the
        /// RelativeLayout handling.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            try
            {
                if (GestureController != null && GestureController.Detector.OnTouchEvent(e))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                ex.WriteToConsole();
            }

            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Gestures are detected only after this has run; each call replaces the previous
        /// controller.
        /// </summary>
        public void InitGestureController()
        {
            GestureController = new SSGestureController(Context);
        }

        #endregion

        #region Activity Indicator

        public void SetActivityInProgress(
            bool activityInProgress,
            bool showIndicator = true,
            ActivityIndicatorAppearance indicatorAppearance = ActivityIndicatorAppearance.SpinnerCenterLabelHidden,
            ColorInfo tintColor = null)
        {
        }

        #endregion
    }
}
