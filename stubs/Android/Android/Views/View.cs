// Plain Android stand-in (stubs/): a view keeps what is set on it and its context. Nothing draws.
using System;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        /// <summary>The focused view in this view's tree (this one or a child), or null.</summary>
        public virtual View FindFocus() => IsFocused ? this : null;

        public event EventHandler<KeyEventArgs> KeyPress;

        /// <summary>A key goes to the view's key listeners: true if one took it.</summary>
        public virtual bool DispatchKeyEvent(KeyEvent e)
        {
            // Only KeyPress handlers are asked; with none the key is not taken, and no key
            // callback of the view runs.
            if (KeyPress == null)
                return false;
            var args = new KeyEventArgs(true, e.KeyCode, e);
            KeyPress(this, args);
            return args.Handled;
        }

        public partial class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e)
            {
                Handled = handled;
                KeyCode = keyCode;
                Event = e;
            }

            public bool Handled { get; set; }

            public Keycode KeyCode { get; }

            public KeyEvent Event { get; }
        }

        public StatusBarVisibility SystemUiVisibility { get; set; }

        public bool HasFocus => IsFocused;

        public void ClearFocus() => IsFocused = false;

        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.System;

        public OverScrollMode OverScrollMode { get; set; } = OverScrollMode.IfContentScrolls;

        public View(Android.Content.Context context) { Context = context; }

        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs) : this(context) { }

        public Android.Content.Context Context { get; }

        /// <summary>
        /// Starts at 0 here; an Android view starts at NO_ID, which is -1, so FindViewById(0) finds
        /// a view that was given no id.
        /// </summary>
        public int Id { get; set; }

        /// <summary>The view's size: its bounds from its last layout (0 until it is laid out).</summary>
        public int Width => Right - Left;

        public int Height => Bottom - Top;

        public void GetLocationInWindow(int[] outLocation)
        {
            // Always (0, 0), unlike Android, which gives the view's real position in its window;
            // GetLocationOnScreen gives the same.
            outLocation[0] = 0;
            outLocation[1] = 0;
        }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float Alpha { get; set; } = 1f;

        public float Elevation { get; set; }

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public bool VerticalFadingEdgeEnabled { get; set; }

        public bool HorizontalFadingEdgeEnabled { get; set; }

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public virtual void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>Left to right only here: start is left, end is right.</summary>
        public virtual void SetPaddingRelative(int start, int top, int end, int bottom)
        {
            PaddingLeft = start;
            PaddingTop = top;
            PaddingRight = end;
            PaddingBottom = bottom;
        }

        public bool IsFocused { get; private set; }

        public bool RequestFocus()
        {
            // Always succeeds, without checking Focusable, Enabled or Visibility, leaves other
            // views focused and raises no FocusChange; Android can refuse and moves focus.
            IsFocused = true;
            return true;
        }

        /// <summary>The work waits in the main looper's queue until its time has come.</summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            Android.OS.Looper.MainLooper.Enqueue(action, delayMillis);
            return true;
        }

        public event EventHandler Click;

        /// <summary>A tap on the view: its click listeners run.</summary>
        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            clickListener?.OnClick(this);
            return Click != null || clickListener != null;
        }

        public bool IsAttachedToWindow { get; private set; }

        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        protected virtual void OnAttachedToWindow() { }

        /// <summary>
        /// Called when the view comes into a window: by the window's root, or by a parent in a
        /// window that the view is added to. A view group passes it on to its children.
        /// </summary>
        public virtual void DispatchAttachedToWindow()
        {
            if (IsAttachedToWindow)
                return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
        }

        public partial class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }

            public View AttachedView { get; }
        }

        public partial interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }
    }

    public partial class View
    {
        protected View(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }

        static int nextGeneratedId = 1;

        /// <summary>Ids for views made in code, counting up from 1 as Android's do.</summary>
        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref nextGeneratedId) - 1;

        /// <summary>The group the view was added to (or null).</summary>
        public IViewParent Parent { get; internal set; }

        /// <summary>
        /// Setting it calls no OnVisibilityChanged, unlike Android.
        /// </summary>
        public ViewStates Visibility { get; set; } = ViewStates.Visible;

        public virtual bool Enabled { get; set; } = true;

        public bool Clickable { get; set; }

        public bool LongClickable { get; set; }

        public bool Focusable { get; set; }

        public bool FocusableInTouchMode { get; set; }

        public virtual bool Selected { get; set; }

        public bool Activated { get; set; }

        public string ContentDescription { get; set; }

        public float Rotation { get; set; }

        public float RotationX { get; set; }

        public float RotationY { get; set; }

        public float PivotX { get; set; }

        public float PivotY { get; set; }

        public float ScaleX { get; set; } = 1f;

        public float ScaleY { get; set; } = 1f;

        public float TranslationX { get; set; }

        public float TranslationY { get; set; }

        public float TranslationZ { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }

        public float GetX() => Left + TranslationX;

        public float GetY() => Top + TranslationY;

        public void SetX(float x) => TranslationX = x - Left;

        public void SetY(float y) => TranslationY = y - Top;

        public int ScrollX { get; set; }

        public int ScrollY { get; set; }

        /// <summary>
        /// Calls no OnScrollChanged and raises no ScrollChange, which Android does when the
        /// position changes.
        /// </summary>
        public virtual void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public virtual void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);

        int minimumWidth, minimumHeight;

        public int MinimumWidth { get => minimumWidth; set => SetMinimumWidth(value); }

        public int MinimumHeight { get => minimumHeight; set => SetMinimumHeight(value); }

        public virtual void SetMinimumWidth(int minWidth) => minimumWidth = minWidth;

        public virtual void SetMinimumHeight(int minHeight) => minimumHeight = minHeight;

        int measuredWidth, measuredHeight;

        /// <summary>The size the last measure gave.</summary>
        public int MeasuredWidth => measuredWidth;

        public int MeasuredHeight => measuredHeight;

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            this.measuredWidth = measuredWidth;
            this.measuredHeight = measuredHeight;
        }

        /// <summary>
        /// No check that OnMeasure set a size; Android throws when it did not.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);

        /// <summary>As Android's view: the size the parent gives, or the minimum when unspecified.</summary>
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(GetDefaultSize(MinimumWidth, widthMeasureSpec), GetDefaultSize(MinimumHeight, heightMeasureSpec));

        public static int GetDefaultSize(int size, int measureSpec)
            => MeasureSpec.GetMode(measureSpec) == MeasureSpecMode.Unspecified ? size : MeasureSpec.GetSize(measureSpec);

        /// <summary>The content's size, within what the spec allows: the spec's size when exact, at most it when at-most.</summary>
        public static int ResolveSize(int size, int measureSpec) => MeasureSpec.GetMode(measureSpec) switch
        {
            MeasureSpecMode.Exactly => MeasureSpec.GetSize(measureSpec),
            MeasureSpecMode.AtMost => System.Math.Min(size, MeasureSpec.GetSize(measureSpec)),
            _ => size,
        };

        /// <summary>Gives the view its bounds (in its parent); a new size is told to OnSizeChanged, then the view lays out its children.</summary>
        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            int oldWidth = Width, oldHeight = Height;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            if (Width != oldWidth || Height != oldHeight)
                OnSizeChanged(Width, Height, oldWidth, oldHeight);
            // OnLayout runs on every call, even with unchanged bounds, and LayoutChange is never
            // raised; Android runs OnLayout only on a change or a requested layout.
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }

        protected virtual void OnSizeChanged(int w, int h, int oldw, int oldh) { }

        protected virtual void OnDraw(Android.Graphics.Canvas canvas) { }

        /// <summary>
        /// Only OnDraw runs: no background or foreground is drawn, as it is by Android's Draw.
        /// </summary>
        public virtual void Draw(Android.Graphics.Canvas canvas) => OnDraw(canvas);

        protected virtual void OnFinishInflate() { }

        public virtual void Invalidate() { }

        /// <summary>
        /// Empty, so no layout pass follows; Android schedules one.
        /// </summary>
        public virtual void RequestLayout() { }

        public void ForceLayout() { }

        public void GetHitRect(Android.Graphics.Rect outRect) => outRect.Set(Left, Top, Right, Bottom);

        public TouchDelegate TouchDelegate { get; set; }

        public void BuildDrawingCache(bool autoScale) { }

        /// <summary>Nothing draws: the cache is a blank bitmap of the view's size.</summary>
        public Android.Graphics.Bitmap GetDrawingCache(bool autoScale)
            => Width > 0 && Height > 0 ? Android.Graphics.Bitmap.CreateBitmap(Width, Height, Android.Graphics.Bitmap.Config.Argb8888) : null;

        public void GetDrawingRect(Android.Graphics.Rect outRect) => outRect.Set(ScrollX, ScrollY, ScrollX + Width, ScrollY + Height);

        public void GetLocationOnScreen(int[] outLocation) => GetLocationInWindow(outLocation);

        public bool GetGlobalVisibleRect(Android.Graphics.Rect r)
        {
            // Always the view's own size at (0, 0), not clipped by parents or placed in root
            // coordinates as on Android.
            r.Set(0, 0, Width, Height);
            return IsAttachedToWindow && Visibility == ViewStates.Visible;
        }

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public Android.Graphics.Drawables.Drawable Foreground { get; set; }

        /// <summary>
        /// The resource is never loaded: any id clears the background, while Android loads that
        /// drawable.
        /// </summary>
        public void SetBackgroundResource(int resid) => Background = null;

        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) => Background = d;

        public Android.Content.Res.ColorStateList BackgroundTintList { get; set; }

        public bool ClipToOutline { get; set; }

        public ViewOutlineProvider OutlineProvider { get; set; }

        public bool DrawingCacheEnabled { get; set; }

        public bool HapticFeedbackEnabled { get; set; } = true;

        /// <summary>
        /// Nothing vibrates; the result is just HapticFeedbackEnabled.
        /// </summary>
        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant) => HapticFeedbackEnabled;

        /// <summary>
        /// The flags are ignored, so IgnoreViewSetting does not override HapticFeedbackEnabled as
        /// it does on Android.
        /// </summary>
        public bool PerformHapticFeedback(FeedbackConstants feedbackConstant, FeedbackFlags flags) => HapticFeedbackEnabled;

        public void SetCameraDistance(float distance) => CameraDistance = distance;

        public float CameraDistance { get; private set; }

        public LayoutDirection LayoutDirection { get; set; }

        public TextAlignment TextAlignment { get; set; }

        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        /// <summary>
        /// A new Handler on every read, even when the view is not attached; Android gives null
        /// then.
        /// </summary>
        public Android.OS.Handler Handler => new Android.OS.Handler();

        /// <summary>
        /// Always null, even when attached, unlike Android.
        /// </summary>
        public Android.OS.IBinder WindowToken => null;

        public View RootView
        {
            get
            {
                View v = this;
                while (v.Parent is View p)
                    v = p;
                return v;
            }
        }

        /// <summary>The work waits in the main looper's queue.</summary>
        public bool Post(Action action)
        {
            Android.OS.Looper.MainLooper.Enqueue(action, 0);
            return true;
        }

        public bool RemoveCallbacks(Action action)
        {
            Android.OS.Looper.MainLooper.Remove(action);
            return true;
        }

        ViewPropertyAnimator animator;

        public ViewPropertyAnimator Animate() => animator ??= new ViewPropertyAnimator(this);

        Android.Views.Animations.Animation animation;

        /// <summary>The view's animation; one set here runs when started (Animation.Start).</summary>
        public Android.Views.Animations.Animation Animation
        {
            get => animation;
            set
            {
                animation = value;
                if (value != null)
                    value.Target = this;
            }
        }

        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.StartOn(this);
        }

        public void ClearAnimation()
        {
            Animation?.Cancel();
            Animation = null;
        }

        public void BringToFront() => (Parent as ViewGroup)?.BringChildToFront(this);

        public virtual View FindViewById(int id) => id == Id ? this : null;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        /// <summary>
        /// Tags also match when their ToString results are equal; Android compares with Equals
        /// only.
        /// </summary>
        public virtual View FindViewWithTag(Java.Lang.Object tag) => Equals(Tag, tag) || (Tag != null && tag != null && Tag.ToString() == tag.ToString()) ? this : null;

        public void SetOnClickListener(IOnClickListener l)
        {
            clickListener = l;
            Clickable = true;
        }

        IOnClickListener clickListener;

        IOnLongClickListener longClickListener;

        public void SetOnLongClickListener(IOnLongClickListener l)
        {
            longClickListener = l;
            LongClickable = true;
        }

        IOnTouchListener touchListener;

        public void SetOnTouchListener(IOnTouchListener l) => touchListener = l;

        public event EventHandler<LongClickEventArgs> LongClick;

        public event EventHandler<TouchEventArgs> Touch;

        public event EventHandler<FocusChangeEventArgs> FocusChange;

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public partial class ScrollChangeEventArgs : EventArgs { public int ScrollX { get; set; } public int ScrollY { get; set; } public int OldScrollX { get; set; } public int OldScrollY { get; set; } }

        /// <summary>A long press on the view: its long click listeners run.</summary>
        public bool PerformLongClick()
        {
            var handled = longClickListener?.OnLongClick(this) ?? false;
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return handled || LongClick != null;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            // The touch listener is asked even for a disabled view; Android asks it only when the
            // view is enabled.
            if (touchListener != null && touchListener.OnTouch(this, e))
                return true;
            if (Touch != null)
            {
                var args = new TouchEventArgs(true, e);
                Touch(this, args);
                if (args.Handled)
                    return true;
            }
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // A LongClickable view that is not Clickable returns false here, and TouchDelegate is
            // never consulted; Android takes the touch in both cases.
            if (e?.ActionMasked == MotionEventActions.Up && Enabled && (Clickable || Click != null || clickListener != null))
                return PerformClick();
            return Clickable;
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        protected virtual void OnDetachedFromWindow() { }

        protected virtual void OnVisibilityChanged(View changedView, ViewStates visibility) { }

        protected virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }

        protected virtual bool OverScrollBy(int deltaX, int deltaY, int scrollX, int scrollY, int scrollRangeX, int scrollRangeY, int maxOverScrollX, int maxOverScrollY, bool isTouchEvent) => false;

        public virtual void ComputeScroll() { }

        /// <summary>Called when the view leaves its window: by its parent when removed.</summary>
        public virtual void DispatchDetachedFromWindow()
        {
            if (!IsAttachedToWindow)
                return;
            IsAttachedToWindow = false;
            OnDetachedFromWindow();
            ViewDetachedFromWindow?.Invoke(this, new ViewDetachedFromWindowEventArgs(this));
        }

        public virtual bool NestedScrollingEnabled { get; set; }

        public virtual bool StartNestedScroll(ScrollAxis axes) => false;

        public virtual void StopNestedScroll() { }

        public virtual bool HasNestedScrollingParent => false;

        public virtual bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;

        public virtual bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;

        public virtual bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;

        public virtual bool DispatchNestedPreFling(float velocityX, float velocityY) => false;

        public void SetLayerType(LayerType layerType, Android.Graphics.Paint paint) => LayerType = layerType;

        public LayerType LayerType { get; private set; }

        public void SetForegroundGravity(GravityFlags gravity) { }

        /// <summary>
        /// Always null, even when attached, unlike Android.
        /// </summary>
        public WindowInsets RootWindowInsets => null;

        public partial interface IOnLongClickListener : Android.Runtime.IJavaObject
        {
            bool OnLongClick(View v);
        }

        public partial interface IOnTouchListener : Android.Runtime.IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public partial class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }

            public bool Handled { get; set; }
        }

        public partial class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }

            public MotionEvent Event { get; }
        }

        public partial class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }

            public bool HasFocus { get; }
        }

        public partial class LayoutChangeEventArgs : EventArgs
        {
        }

        public partial class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }

            public View DetachedView { get; }
        }

        public partial class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;

            public static int GetSize(int measureSpec) => measureSpec & 0x3FFFFFFF;

            public static MeasureSpecMode GetMode(int measureSpec) => (MeasureSpecMode)(measureSpec & unchecked((int)0xC0000000));
        }
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = int.MinValue,
    }

    public enum LayerType
    {
        None = 0,
        Software = 1,
        Hardware = 2,
    }

    public enum LayoutDirection
    {
        Ltr = 0,
        Rtl = 1,
        Inherit = 2,
        Locale = 3,
    }

    public enum TextAlignment
    {
        Inherit = 0,
        Gravity = 1,
        TextStart = 2,
        TextEnd = 3,
        Center = 4,
        ViewStart = 5,
        ViewEnd = 6,
    }

    public enum FeedbackConstants
    {
        LongPress = 0,
        VirtualKey = 1,
        KeyboardTap = 3,
        ContextClick = 6,
        ClockTick = 4,
        Confirm = 16,
        Reject = 17,
        TextHandleMove = 9,
        VirtualKeyRelease = 8,
        KeyboardPress = 3,
        KeyboardRelease = 7,
        GestureStart = 12,
        GestureEnd = 13,
    }

    [System.Flags]
    public enum FeedbackFlags
    {
        None = 0,
        IgnoreViewSetting = 1,
        IgnoreGlobalSetting = 2,
    }

    public partial class ViewOutlineProvider : Java.Lang.Object
    {
        public static ViewOutlineProvider Background { get; } = new ViewOutlineProvider();

        public static ViewOutlineProvider Bounds { get; } = new ViewOutlineProvider();

        /// <summary>
        /// Sets nothing: Android's Background and Bounds providers fill the outline from the
        /// background or the view's bounds.
        /// </summary>
        public virtual void GetOutline(View view, Android.Graphics.Outline outline) { }
    }

    /// <summary>Nothing lays out, so its layout listeners are kept and never called.</summary>
    public sealed partial class ViewTreeObserver : Java.Lang.Object
    {
        public event EventHandler GlobalLayout;

        public bool IsAlive => true;

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) { }

        public partial interface IOnGlobalLayoutListener : Android.Runtime.IJavaObject
        {
            void OnGlobalLayout();
        }
    }

    /// <summary>Gives a bigger touch area (in its parent's coordinates) to a view.</summary>
    public partial class TouchDelegate : Java.Lang.Object
    {
        public TouchDelegate(Android.Graphics.Rect bounds, View delegateView)
        {
            Bounds = bounds;
            DelegateView = delegateView;
        }

        public Android.Graphics.Rect Bounds { get; }

        public View DelegateView { get; }
    }

    public sealed partial class WindowInsets : Java.Lang.Object
    {
        /// <summary>The inset types, with Android's bits (as WindowInsetsCompat.Type).</summary>
        public static partial class Type
        {
            public static int Ime() => AndroidX.Core.View.WindowInsetsCompat.Type.Ime();
            public static int SystemBars() => AndroidX.Core.View.WindowInsetsCompat.Type.SystemBars();
            public static int StatusBars() => AndroidX.Core.View.WindowInsetsCompat.Type.StatusBars();
            public static int NavigationBars() => AndroidX.Core.View.WindowInsetsCompat.Type.NavigationBars();
        }
    }
}

namespace Android.Views
{
    public enum OverScrollMode
    {
        Always = 0,
        IfContentScrolls = 1,
        Never = 2
    }
}

namespace Android.Views
{
    public enum StatusBarVisibility
    {
        Visible = 0,
        Hidden = 1
    }
}
