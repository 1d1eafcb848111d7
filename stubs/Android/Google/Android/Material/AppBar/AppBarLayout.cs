// Plain stand-in (stubs/) for Material's app bar: a vertical layout that keeps its offset listeners and tells them of each offset set on it.
using System.Collections.Generic;
using AndroidX.CoordinatorLayout.Widget;

namespace Google.Android.Material.AppBar
{
    public partial class AppBarLayout : global::Android.Widget.LinearLayout
    {
        readonly List<IOnOffsetChangedListener> offsetListeners = new List<IOnOffsetChangedListener>();

        public AppBarLayout(global::Android.Content.Context context) : base(context) { }

        public AppBarLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public int TotalScrollRange { get; set; }

        public bool Expanded { get; private set; } = true;

        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) => offsetListeners.Add(listener);

        public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) => offsetListeners.Remove(listener);

        public void SetExpanded(bool expanded) => SetExpanded(expanded, false);

        public void SetExpanded(bool expanded, bool animate)
        {
            Expanded = expanded;
            int offset = expanded ? 0 : -TotalScrollRange;
            foreach (var l in offsetListeners.ToArray())
                l.OnOffsetChanged(this, offset);
        }

        public partial interface IOnOffsetChangedListener : global::Android.Runtime.IJavaObject
        {
            void OnOffsetChanged(AppBarLayout appBarLayout, int verticalOffset);
        }

        public new partial class LayoutParams : global::Android.Widget.LinearLayout.LayoutParams
        {
            public const int ScrollFlagNoScroll = 0;
            public const int ScrollFlagScroll = 1;
            public const int ScrollFlagExitUntilCollapsed = 2;
            public const int ScrollFlagEnterAlways = 4;
            public const int ScrollFlagEnterAlwaysCollapsed = 8;
            public const int ScrollFlagSnap = 16;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(global::Android.Views.ViewGroup.LayoutParams source) : base(source) { }

            public int ScrollFlags { get; set; }
        }

        public partial class Behavior : CoordinatorLayout.Behavior
        {
            public Behavior() { }

            public Behavior(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

            DragCallback dragCallback;

            public void SetDragCallback(DragCallback callback) => dragCallback = callback;

            public int TopAndBottomOffset { get; set; }

            public abstract partial class DragCallback : Java.Lang.Object
            {
                public abstract bool CanDrag(Java.Lang.Object appBarLayout);
            }
        }

        public partial class ScrollingViewBehavior : CoordinatorLayout.Behavior
        {
            public ScrollingViewBehavior() { }

            public ScrollingViewBehavior(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        }
    }

    public partial class CollapsingToolbarLayout : global::Android.Widget.FrameLayout
    {
        public int ScrimVisibleHeightTrigger { get; set; }

        public global::Android.Graphics.Color ContentScrimColor { get; private set; }

        public void SetContentScrimColor(global::Android.Graphics.Color color) => ContentScrimColor = color;

        public CollapsingToolbarLayout(global::Android.Content.Context context) : base(context) { }

        public CollapsingToolbarLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public string Title { get; set; }

        public bool TitleEnabled { get; set; } = true;

        public new partial class LayoutParams : global::Android.Widget.FrameLayout.LayoutParams
        {
            public const int CollapseModeOff = 0;
            public const int CollapseModePin = 1;
            public const int CollapseModeParallax = 2;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(global::Android.Views.ViewGroup.LayoutParams source) : base(source) { }

            public int CollapseMode { get; set; }
        }
    }

    public partial class MaterialToolbar : global::AndroidX.AppCompat.Widget.Toolbar
    {
        public MaterialToolbar(global::Android.Content.Context context) : base(context) { }

        public MaterialToolbar(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context) { }
    }
}
