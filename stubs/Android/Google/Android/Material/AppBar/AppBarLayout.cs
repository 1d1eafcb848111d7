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

        /// <summary>
        /// Set by hand here; Material computes it from the bar's scrollable children.
        /// </summary>
        public int TotalScrollRange { get; set; }

        public bool Expanded { get; private set; } = true;

        public void AddOnOffsetChangedListener(IOnOffsetChangedListener listener) => offsetListeners.Add(listener);

        public void RemoveOnOffsetChangedListener(IOnOffsetChangedListener listener) => offsetListeners.Remove(listener);

        public void SetExpanded(bool expanded) => SetExpanded(expanded, false);

        /// <summary>
        /// The animate flag is ignored and listeners hear only the final offset, at once, unlike
        /// Material, which can animate and reports offsets as the bar moves.
        /// </summary>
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

        public partial class Behavior : CoordinatorLayout.Behavior
        {
            public Behavior() { }

            public Behavior(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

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

    }

    public partial class MaterialToolbar : global::AndroidX.AppCompat.Widget.Toolbar
    {
        public MaterialToolbar(global::Android.Content.Context context) : base(context) { }

        /// <summary>
        /// The attributes are dropped here, unlike Material, which applies them.
        /// </summary>
        public MaterialToolbar(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context) { }
    }
}
