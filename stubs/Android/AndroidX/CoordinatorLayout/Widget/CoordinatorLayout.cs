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

            public int Gravity { get; set; }
        }

        /// <summary>A child's behavior: nothing scrolls here, so its hooks are called by no one but the app.</summary>
        public abstract partial class Behavior : Java.Lang.Object
        {
            protected Behavior() { }

            protected Behavior(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs) { }

            public virtual bool OnStartNestedScroll(CoordinatorLayout coordinatorLayout, Java.Lang.Object child, global::Android.Views.View directTargetChild, global::Android.Views.View target, int axes, int type) => false;
        }
    }
}
