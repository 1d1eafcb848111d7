// Plain stand-in (stubs/) for AndroidX's coordinator layout: a view group whose children's layout params may carry a behavior.
namespace AndroidX.CoordinatorLayout.Widget
{
    public partial class CoordinatorLayout : global::Android.Views.ViewGroup
    {
        public CoordinatorLayout(global::Android.Content.Context context) : base(context) { }

        public CoordinatorLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public CoordinatorLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(global::Android.Views.ViewGroup.LayoutParams source) : base(source) { }

            public Behavior Behavior { get; set; }

            public global::Android.Views.GravityFlags Gravity { get; set; }

            public int AnchorId { get; set; } = -1;
        }

        /// <summary>A child's behavior: nothing scrolls here, so its hooks are called by no one but the app.</summary>
        public abstract partial class Behavior : Java.Lang.Object
        {
            protected Behavior() { }

            protected Behavior(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) { }

            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, global::Android.Views.View directTargetChild, global::Android.Views.View target, int axes, int type) => false;

            public virtual void OnNestedPreScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, global::Android.Views.View target, int dx, int dy, int[] consumed, int type) { }

            public virtual void OnNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, global::Android.Views.View target, int dxConsumed, int dyConsumed, int dxUnconsumed, int dyUnconsumed, int type, int[] consumed) { }

            public virtual void OnStopNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, global::Android.Views.View target, int type) { }

            public virtual bool LayoutDependsOn(CoordinatorLayout parent, Java.Lang.Object child, global::Android.Views.View dependency) => false;

            public virtual bool OnDependentViewChanged(CoordinatorLayout parent, Java.Lang.Object child, global::Android.Views.View dependency) => false;
        }
    }
}
