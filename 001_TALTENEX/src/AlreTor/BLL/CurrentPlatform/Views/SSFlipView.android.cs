/*
 * Card view that flips between a front and a back child, either horizontally or vertically, using
 * animator resources. Init loads the animator sets for the current direction and builds a gesture
 * detector. Each change to the children calls FindViews to pick front and back by index and reset
 * their camera distance. A confirmed single tap, or a call to FlipTheView, starts the out set on
 * the visible side and the in set on the hidden side, and switches _flipState right away. A
 * listener on the out set then settles visibility and raises OnFlipComplete.
 */
using Android.Animation;
using Android.Content;
using Android.Views;
using AndroidX.Core.View;
using static AlreTor.BLL.SSLib;
using System;

namespace AlreTor.BLL.CurrentPlatform.Views
{
    public class SSFlipView<T1, T2> : SSConstraintLayout where T1 : View where T2 : View
    {
        /// <summary>
        /// Init reads these defaults for every new instance, so changing them affects only views
        /// created afterwards.
        /// </summary>
        public static int DefaultFlipDuration = 700;
        public static int DefaultAutoFlipBackTime = 1000;
        /// <summary>
        /// Field initializers run before any constructor body, so these resource IDs are ready when
        /// Init calls LoadAnimations.
        /// </summary>
        private int _animFlipHorizontalOutId = AppResources.GetAnimResource("efv_animation_horizontal_flip_out");
        private int _animFlipHorizontalInId = AppResources.GetAnimResource("efv_animation_horizontal_flip_in");
        private int _animFlipHorizontalRightOutId = AppResources.GetAnimResource("efv_animation_horizontal_right_out");
        private int _animFlipHorizontalRightInId = AppResources.GetAnimResource("efv_animation_horizontal_right_in");

        private int _animFlipVerticalOutId = AppResources.GetAnimResource("efv_animation_vertical_flip_out");
        private int _animFlipVerticalInId = AppResources.GetAnimResource("efv_animation_vertical_flip_in");
        private int _animFlipVerticalFrontOutId = AppResources.GetAnimResource("efv_animation_vertical_front_out");
        private int _animFlipVerticalFrontInId = AppResources.GetAnimResource("efv_animation_vertical_flip_front_in");

        public enum FlipState
        {
            Front,
            Back
        }

        public enum RectSide
        {
            Left,
            Top,
            Right,
            Bottom
        }

        public T1 Front { get; private set; }
        public T2 Back { get; private set; }

        public int FlippableViewsIndexOffset
        {
            get;
            set;
        }

        /// <summary>
        /// LoadAnimations fills only the pair for the current direction, and the other pair stays
        /// null until the direction switches to it.
        /// </summary>
        private AnimatorSet _animSetRightOut = null;
        private AnimatorSet _animSetLeftIn = null;

        private AnimatorSet _animSetTopOut = null;
        private AnimatorSet _animSetBottomIn = null;

        /// <summary>
        /// Each comparison checks against "horizontal" only, so any other value takes the vertical
        /// branches.
        /// </summary>
        private string _flipType = "horizontal"; // horizontal/vertical
        private string _flipTypeFrom = "left"; // left/top/right/bottom

        private bool _isBackVisible = false;

        private Android.Views.View _cardFrontLayout = null;
        private Android.Views.View _cardBackLayout = null;

        private bool _flipOnTouch = false;
        private int _flipDuration = 100;
        private bool _flipEnabled = false;
        private bool _flipOnceEnabled = false;

        private bool _autoFlipBack = false;
        private int _autoFlipBackTime = 2000;
        private bool _didInit = false;

        public FlipState CurrentFlipState
        {
            get { return _flipState; }
        }

        public event EventHandler<FlipState> OnFlipComplete;

        /// <summary>
        /// Besides storing the value, the setter pushes it into the loaded sets by child index, so
        /// it depends on the child order inside the animator resources. For 700 ms, the main child
        /// runs 700 ms and the indexed later child starts after 350 ms. The sets for the current
        /// direction must already be loaded.
        /// </summary>
        public int FlipDuration
        {
            get { return _flipDuration; }
            set
            {
                _flipDuration = value;

                if (_flipType == "horizontal")
                {
                    _animSetRightOut.ChildAnimations[0].SetDuration(_flipDuration);
                    _animSetRightOut.ChildAnimations[1].StartDelay = _flipDuration / 2;

                    _animSetLeftIn.ChildAnimations[1].SetDuration(_flipDuration);
                    _animSetLeftIn.ChildAnimations[2].StartDelay = _flipDuration / 2;

                }
                else
                {
                    _animSetTopOut.ChildAnimations[0].SetDuration(_flipDuration);
                    _animSetTopOut.ChildAnimations[1].StartDelay = _flipDuration / 2;

                    _animSetBottomIn.ChildAnimations[1].SetDuration(_flipDuration);
                    _animSetBottomIn.ChildAnimations[2].StartDelay = _flipDuration / 2;
                }

            }
        }

        /// <summary>
        /// Only the field changes. The SwipeDetector keeps the value it got in Init, while
        /// DispatchTouchEvent, OnTouchEvent and FindViews read the field.
        /// </summary>
        public bool FlipOnTouch
        {
            get { return _flipOnTouch; }
            set
            {
                _flipOnTouch = value;
            }
        }

        /// <summary>
        /// The setter is private; ToggleDirection and ChangeDirection change the direction and then
        /// reload the matching animations.
        /// </summary>
        public Orientation FlipDirection
        {
            get
            {
                return _flipType.ToEnum<Orientation>(true);
            }
            private set
            {
                _flipType = value.ToLowercaseString();
            }
        }

        public RectSide FlipFrom
        {
            get
            {
                return _flipTypeFrom.ToEnum<RectSide>(true);
            }
            private set
            {
                _flipTypeFrom = value.ToLowercaseString();
            }
        }
        private FlipState _flipState = FlipState.Front;

        public SSFlipView(Context context) : base(context)
        {
            Init();
        }

        /// <summary>
        /// Direction and start side are stored before Init so that LoadAnimations picks their
        /// resources.
        /// </summary>
        public SSFlipView(Context context, Orientation direction, RectSide flipFrom) : base(context)
        {
            FlipDirection = direction;
            FlipFrom = flipFrom;

            Init();
        }

        /// <summary>
        /// _flipDuration must be set before LoadAnimations, because LoadAnimations ends by pushing
        /// it into the new sets. Turning off child clipping lets a rotating child draw outside this
        /// view's bounds. _didInit is set last, so ChangeDirection ignores calls until setup has
        /// finished.
        /// </summary>
        void Init()
        {
            _flipOnTouch = true;
            _flipDuration = DefaultFlipDuration;
            _flipEnabled = true;
            _flipOnceEnabled = false;

            _autoFlipBack = false;
            _autoFlipBackTime = DefaultAutoFlipBackTime;

            SetClipChildren(false);
            SetClipToPadding(false);
            LoadAnimations();
            InitGestureDetector();
            _didInit = true;
        }

        /// <summary>
        /// Resolving the children again here covers views added by code or by inflation.
        /// SetupInitializations then hides the back while the card is on its front.
        /// </summary>
        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            FindViews();
            ChangeCameraDistance();
            SetupInitializations();
        }

        /// <summary>
        /// Children declared in XML exist only after inflation, so front and back are resolved here
        /// as well.
        /// </summary>
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            FindViews();
            ChangeCameraDistance();
            SetupInitializations();
        }

        #region Methods

        public void ToggleDirection()
        {
            if (FlipDirection == Orientation.Horizontal)
            {
                FlipDirection = Orientation.Vertical;
            }
            else
            {
                FlipDirection = Orientation.Horizontal;
            }
            LoadAnimations();
        }

        public void ChangeDirection(Orientation direction)
        {
            if (!_didInit)
            {
                return;
            }

            FlipDirection = direction;
            LoadAnimations();
        }

        /// <summary>
        /// Every AddView overload re-resolves front and back and sets camera distance, so a newly
        /// added child joins the flip.
        /// </summary>
        public override void AddView(View child)
        {
            base.AddView(child);
            FindViews();
            ChangeCameraDistance();
        }

        public override void AddView(View child, int index)
        {
            base.AddView(child, index);
            FindViews();
            ChangeCameraDistance();
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams param)
        {
            base.AddView(child, index, param);
            FindViews();
            ChangeCameraDistance();
        }

        /// <summary>
        /// Camera distance is not recalculated here. With one child left, FindViews resets the
        /// state to Front, and with none it keeps the old state.
        /// </summary>
        public override void RemoveView(View view)
        {
            base.RemoveView(view);
            FindViews();
        }

        public override void RemoveAllViewsInLayout()
        {
            base.RemoveAllViewsInLayout();
            _flipState = FlipState.Front; //we should reset state when removing child
            FindViews();
        }

        /// <summary>
        /// With one child, that child is the front and the state returns to Front. With two or
        /// more, the child at FlippableViewsIndexOffset is the back and the next one is the front.
        /// For example, with offset 0, child 0 is the back and child 1 the front, so the
        /// later-added view shows first.
        /// </summary>
        private void FindViews()
        {
            _cardBackLayout = null;
            _cardFrontLayout = null;

            if (ChildCount < 1)
            {
                return;
            }
            else if (ChildCount < 2)
            {
                _flipState = FlipState.Front;
                _cardFrontLayout = GetChildAt(FlippableViewsIndexOffset);
            }
            else if (ChildCount >= 2)
            {
                _cardFrontLayout = GetChildAt(FlippableViewsIndexOffset + 1);
                _cardBackLayout = GetChildAt(FlippableViewsIndexOffset + 0);
            }

            //This setting is used to make sure that FlipView always show only front.
            if (!FlipOnTouch)
            {
                _cardFrontLayout.Visible();

                if (_cardBackLayout != null)
                {
                    _cardBackLayout.Gone();
                }
            }
        }

        /// <summary>
        /// While on the front side, the back is removed from layout so that only the front shows
        /// before any flip.
        /// </summary>
        private void SetupInitializations()
        {
            if (_cardBackLayout != null && _flipState == FlipState.Front)
            {
                _cardBackLayout.Visibility = ViewStates.Gone;
            }
        }

        private GestureDetectorCompat _gestureDetector = null;

        /// <summary>
        /// OnDown returns true only when both flags are on, which claims the gesture so the later
        /// events, and the confirmed single tap that triggers the flip, reach this detector. Both
        /// flags are copies taken at construction.
        /// </summary>
        class SwipeDetector : GestureDetector.SimpleOnGestureListener
        {
            private Action<MotionEvent> onSingleTapConfirmedAction { get; set; }
            private bool isEnabled = false;
            private bool flipOnTouch = false;


            public SwipeDetector(bool isEnabled, bool flipOnTouch, Action<MotionEvent> onSingleTapConfirmedAction) : base()
            {
                this.isEnabled = isEnabled;
                this.flipOnTouch = flipOnTouch;
                this.onSingleTapConfirmedAction = onSingleTapConfirmedAction;
            }

            public override bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
            {
                return false;
            }

            public override bool OnSingleTapConfirmed(MotionEvent e)
            {
                if (isEnabled && flipOnTouch)
                {
                    onSingleTapConfirmedAction?.Invoke(e);
                }
                return base.OnSingleTapConfirmed(e);
            }

            public override bool OnDown(MotionEvent e)
            {
                if (isEnabled && flipOnTouch)
                {
                    return true;
                }
                return base.OnDown(e);
            }
        }

        private void InitGestureDetector()
        {
            // Enabled and _flipOnTouch are passed as their values at this moment.
            _gestureDetector = new GestureDetectorCompat(Context, new SwipeDetector(Enabled, _flipOnTouch, (x) =>
            {
                FlipTheView();
            }));
        }

        /// <summary>
        /// Each call inflates new AnimatorSet instances and attaches a fresh listener, and it
        /// throws if the cast result is null.
        /// </summary>
        private void LoadAnimations()
        {
            if (_flipType == "horizontal")
            {
                if (_flipTypeFrom == "left")
                {
                    _animSetRightOut = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipHorizontalOutId);
                    _animSetLeftIn = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipHorizontalInId);
                }
                else
                {
                    _animSetRightOut = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipHorizontalRightOutId);
                    _animSetLeftIn = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipHorizontalRightInId);
                }

                if (_animSetRightOut == null || _animSetLeftIn == null)
                {
                    throw new Exception("No Animations Found! Please set Flip in and Flip out animation Ids.");
                }

                _animSetRightOut.RemoveAllListeners();
                // FlipTheView sets _flipState to the side being turned to when it starts the sets,
                // so this callback shows that side, hides the other, and reports it through
                // OnFlipComplete.
                _animSetRightOut.AddListener(new Animation.AnimatorListener(animator =>
                {
                    if (_flipState == FlipState.Front)
                    {
                        _cardBackLayout.Gone();

                        _cardFrontLayout.Visible();
                        OnFlipComplete?.Invoke(this, FlipState.Front);
                    }
                    else
                    {
                        _cardBackLayout.Visible();

                        _cardFrontLayout.Gone();
                        OnFlipComplete?.Invoke(this, FlipState.Back);
                    }
                }));
            }
            else
            {
                if (_flipTypeFrom == "front")
                {
                    _animSetTopOut = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipVerticalFrontOutId);
                    _animSetBottomIn = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipVerticalFrontInId);
                }
                else
                {
                    _animSetTopOut = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipVerticalOutId);
                    _animSetBottomIn = (AnimatorSet)AnimatorInflater.LoadAnimator(Context, _animFlipVerticalInId);
                }

                if (_animSetTopOut == null || _animSetBottomIn == null)
                {
                    throw new Exception("No Animations Found! Please set Flip in and Flip out animation Ids.");
                }

                _animSetTopOut.RemoveAllListeners();
                _animSetTopOut.AddListener(new Animation.AnimatorListener(animator =>
                {
                    if (_flipState == FlipState.Front)
                    {
                        _cardBackLayout.Gone();

                        _cardFrontLayout.Visible();
                        OnFlipComplete?.Invoke(this, FlipState.Front);
                    }
                    else
                    {
                        _cardBackLayout.Visible();

                        _cardFrontLayout.Gone();
                        OnFlipComplete?.Invoke(this, FlipState.Back);
                    }
                }));
            }

            // The newly inflated sets carry their resource durations, so the current duration is
            // reapplied through the setter.
            FlipDuration = _flipDuration;
        }

        /// <summary>
        /// A larger camera distance reduces perspective stretching while a child rotates; the value
        /// scales with density, so a density of 2 gives 16000.
        /// </summary>
        private void ChangeCameraDistance()
        {
            var distance = 8000;

            var scale = Resources.DisplayMetrics.Density * distance;
            if (_cardFrontLayout != null)
            {
                _cardFrontLayout.SetCameraDistance(scale);
            }
            if (_cardBackLayout != null)
            {
                _cardBackLayout.SetCameraDistance(scale);
            }
        }

        /// <summary>
        /// Returns without flipping when flipping is disabled, when there are fewer than two
        /// children, when flip-once is on and the back is already showing, or while either set is
        /// still running.
        /// </summary>
        public void FlipTheView()
        {
            //State Check
            if (!_flipEnabled || ChildCount < 2)
            {
                return;
            }
            if (_flipOnceEnabled && _flipState == FlipState.Back)
            {
                return;
            }

            if (_flipType == "horizontal")
            {
                //Still Animation Running Check
                if (_animSetRightOut.IsRunning || _animSetLeftIn.IsRunning)
                {
                    return;
                }

                // Both sides must be visible so that the outgoing side and the incoming side can
                // animate at the same time.
                _cardBackLayout.Visible();
                _cardFrontLayout.Visible();

                // The out set always targets the side now showing and the in set the other one.
                // The state switches right after starting, so CurrentFlipState reports the
                // destination during the animation.
                if (_flipState == FlipState.Front)
                {
                    _animSetRightOut.SetTarget(_cardFrontLayout);
                    _animSetLeftIn.SetTarget(_cardBackLayout);
                    _animSetRightOut.Start();
                    _animSetLeftIn.Start();
                    _isBackVisible = true;
                    _flipState = FlipState.Back;
                }
                else
                {
                    _animSetRightOut.SetTarget(_cardBackLayout);
                    _animSetLeftIn.SetTarget(_cardFrontLayout);
                    _animSetRightOut.Start();
                    _animSetLeftIn.Start();
                    _isBackVisible = false;
                    _flipState = FlipState.Front;
                }
            }
            else
            {
                //Still Animation Running Check
                if (_animSetTopOut.IsRunning || _animSetBottomIn.IsRunning)
                {
                    return;
                }

                _cardBackLayout.Visible();
                _cardFrontLayout.Visible();

                if (_flipState == FlipState.Front)
                {
                    _animSetTopOut.SetTarget(_cardFrontLayout);
                    _animSetBottomIn.SetTarget(_cardBackLayout);
                    _animSetTopOut.Start();
                    _animSetBottomIn.Start();
                    _isBackVisible = true;
                    _flipState = FlipState.Back;
                }
                else
                {
                    _animSetTopOut.SetTarget(_cardBackLayout);
                    _animSetBottomIn.SetTarget(_cardFrontLayout);
                    _animSetTopOut.Start();
                    _animSetBottomIn.Start();
                    _isBackVisible = false;
                    _flipState = FlipState.Front;
                }
            }
        }

        /// <summary>
        /// Unlike the parameterless overload, this one flips even when _flipEnabled is false, but
        /// it still respects flip-once and running animations.
        /// </summary>
        public void FlipTheView(bool animated)
        {
            //State Check
            if (ChildCount < 2)
            {
                return;
            }

            if (_flipType == "horizontal")
            {
                if (!animated)
                {
                    // Setting the duration on a whole AnimatorSet applies it to all its children.
                    // After the flip, the sets get _flipDuration as one duration for every child.
                    _animSetLeftIn.SetDuration(0);
                    _animSetRightOut.SetDuration(0);

                    // _flipEnabled is forced on only for this call and then restored, so a
                    // disabled view can still be flipped from code.
                    var oldFlipEnabled = _flipEnabled;
                    _flipEnabled = true;
                    FlipTheView();
                    _animSetLeftIn.SetDuration(_flipDuration);
                    _animSetRightOut.SetDuration(_flipDuration);
                    _flipEnabled = oldFlipEnabled;
                }
                else
                {
                    FlipTheView();
                }
            }
            else
            {
                if (!animated)
                {
                    _animSetBottomIn.SetDuration(0);
                    _animSetTopOut.SetDuration(0);

                    var oldFlipEnabled = _flipEnabled;
                    _flipEnabled = true;
                    FlipTheView();
                    _animSetBottomIn.SetDuration(_flipDuration);
                    _animSetTopOut.SetDuration(_flipDuration);
                    _flipEnabled = oldFlipEnabled;
                }
                else
                {
                    FlipTheView();
                }
            }
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var result = false;
            
            // While flip on touch is on, every touch goes to the detector and is not dispatched
            // to the children. Java exceptions are rethrown wrapped.
            try
            {
                if (_flipOnTouch && _gestureDetector != null)
                {
                    result = _gestureDetector.OnTouchEvent(e);
                }
                else
                {
                    result = base.DispatchTouchEvent(e);
                }
            }
            catch (Java.Lang.Throwable exception)
            {
                throw new Java.Lang.IllegalStateException("Error in dispatchTouchEvent: ",  exception);
            }

            return result;
        }

        /// <summary>
        /// Unlike DispatchTouchEvent, this path also requires the view to be enabled before handing
        /// the event to the detector.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            if (Enabled && _flipOnTouch && _gestureDetector != null)
            {
                return _gestureDetector.OnTouchEvent(e);
            }

            return base.OnTouchEvent(e);
        }

        #endregion
    }
}
