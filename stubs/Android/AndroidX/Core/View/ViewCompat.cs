// Plain stand-in (stubs/) for AndroidX Core's view helpers: a gesture detector, the nested
// scrolling helper (no parent takes part here: nothing is consumed), and window inset control
// (keeps what is set).
namespace AndroidX.Core.View
{
    public partial class GestureDetectorCompat : Java.Lang.Object
    {
        readonly Android.Views.GestureDetector detector;

        public GestureDetectorCompat(Android.Content.Context context, Android.Views.GestureDetector.IOnGestureListener listener)
        {
            detector = new Android.Views.GestureDetector(context, listener);
        }

        public bool OnTouchEvent(Android.Views.MotionEvent e) => detector.OnTouchEvent(e);

        /// <summary>
        /// Only kept on this object and never handed to the wrapped detector, so long presses are
        /// still reported; AndroidX passes the setting to its detector.
        /// </summary>
        public bool IsLongpressEnabled { get; set; } = true;
    }

    public partial interface INestedScrollingChild : Android.Runtime.IJavaObject
    {
        bool NestedScrollingEnabled { get; set; }

        bool StartNestedScroll(Android.Views.ScrollAxis axes);

        void StopNestedScroll();

        bool HasNestedScrollingParent { get; }

        bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow);

        bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow);

        bool DispatchNestedFling(float velocityX, float velocityY, bool consumed);

        bool DispatchNestedPreFling(float velocityX, float velocityY);
    }

    public partial class NestedScrollingChildHelper : Java.Lang.Object
    {
        public NestedScrollingChildHelper(Android.Views.View view) { View = view; }

        public Android.Views.View View { get; }

        public bool NestedScrollingEnabled { get; set; }

        public bool HasNestedScrollingParent => false;

        public bool StartNestedScroll(int axes) => false;

        public void StopNestedScroll() { }

        public bool DispatchNestedScroll(int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int[] offsetInWindow) => false;

        public bool DispatchNestedPreScroll(int dx, int dy, int[] consumed, int[] offsetInWindow) => false;

        public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;

        public bool DispatchNestedPreFling(float velocityX, float velocityY) => false;
    }

    public partial interface IOnApplyWindowInsetsListener : Android.Runtime.IJavaObject
    {
        WindowInsetsCompat OnApplyWindowInsets(Android.Views.View v, WindowInsetsCompat insets);
    }

    public static partial class WindowCompat
    {
        public static void SetDecorFitsSystemWindows(Android.Views.Window window, bool decorFitsSystemWindows) => window.DecorFitsSystemWindows = decorFitsSystemWindows;
    }

    public partial class WindowInsetsControllerCompat : Java.Lang.Object
    {
        readonly Android.Views.Window window;

        public WindowInsetsControllerCompat(Android.Views.Window window, Android.Views.View view) { this.window = window; }

        public bool AppearanceLightStatusBars
        {
            get => window.LightStatusBars;
            set => window.LightStatusBars = value;
        }

        /// <summary>
        /// Only kept on this object and never passed to the window, unlike the status-bar flag
        /// above; AndroidX applies it to the window's navigation bars.
        /// </summary>
        public bool AppearanceLightNavigationBars { get; set; }
    }

    public static partial class ViewCompat
    {
        public const int ScrollAxisNone = 0;
        public const int ScrollAxisHorizontal = 1;
        public const int ScrollAxisVertical = 2;

        public static int GenerateViewId() => Android.Views.View.GenerateViewId();

        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, IOnApplyWindowInsetsListener> insetsListeners = new System.Runtime.CompilerServices.ConditionalWeakTable<Android.Views.View, IOnApplyWindowInsetsListener>();

        /// <summary>The listener is kept on the view and hears the window's insets (all zero here) after the current UI work.</summary>
        public static void SetOnApplyWindowInsetsListener(Android.Views.View view, IOnApplyWindowInsetsListener listener)
        {
            insetsListeners.AddOrUpdate(view, listener);
            if (listener != null)
                Android.OS.Looper.MainLooper.Enqueue(() =>
                {
                    if (insetsListeners.TryGetValue(view, out var current) && current == listener)
                        listener.OnApplyWindowInsets(view, WindowInsetsCompat.ToWindowInsetsCompat(null));
                }, 0);
        }

        public static void SetElevation(Android.Views.View view, float elevation) => view.Elevation = elevation;
    }
}
