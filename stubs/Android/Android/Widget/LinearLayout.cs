// Plain Android stand-in (stubs/): a linear layout keeps its orientation and lays its children out one after another.
using System.Linq;

namespace Android.Widget
{
    public partial class LinearLayout : Android.Views.ViewGroup
    {
        public LinearLayout(Android.Content.Context context) : base(context) { }

        public LinearLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public LinearLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public LinearLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public LinearLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public Orientation Orientation { get; set; }

        /// <summary>
        /// This gravity, the children's own gravity and the dividers are only kept. Children are
        /// laid one after another from the top left, where Android's LinearLayout places them by
        /// gravity and draws the dividers.
        /// </summary>
        public Android.Views.GravityFlags Gravity { get; private set; }

        public void SetGravity(Android.Views.GravityFlags gravity) => Gravity = gravity;

        const Android.Views.GravityFlags HorizontalGravityMask = (Android.Views.GravityFlags)0x800007;

        public void SetHorizontalGravity(Android.Views.GravityFlags horizontalGravity)
            => Gravity = (Gravity & ~HorizontalGravityMask) | (horizontalGravity & HorizontalGravityMask);

        public ShowDividers ShowDividers { get; set; }

        public Android.Graphics.Drawables.Drawable DividerDrawable { get; private set; }

        public void SetDividerDrawable(Android.Graphics.Drawables.Drawable divider) => DividerDrawable = divider;

        /// <summary>
        /// This starts at 0 here, where Android starts it at -1; either way, a value not above 0
        /// means the weights are summed.
        /// </summary>
        public float WeightSum { get; set; }

        /// <summary>
        /// This is only kept; the stub never aligns children on their baselines, as Android does in
        /// a horizontal layout.
        /// </summary>
        public bool BaselineAligned { get; set; } = true;

        bool Vertical => Orientation == Orientation.Vertical;

        protected override Android.Views.ViewGroup.LayoutParams GenerateDefaultLayoutParams()
            => new LayoutParams(Vertical ? LayoutParams.MatchParent : LayoutParams.WrapContent, LayoutParams.WrapContent);

        /// <summary>
        /// The children one after another along the orientation: each takes what it asks, then the
        /// space left (when the layout's size is set) is shared by weight.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var children = LaidOutChildren.ToList();
            int along = 0, across = 0;
            foreach (var child in children)
            {
                MeasureChildWithMargins(child, widthMeasureSpec, Vertical ? 0 : along, heightMeasureSpec, Vertical ? along : 0);
                along += Along(child);
            }
            var spec = Vertical ? heightMeasureSpec : widthMeasureSpec;
            var weightSum = WeightSum > 0 ? WeightSum : children.Sum(c => (c.LayoutParameters as LayoutParams)?.Weight ?? 0);
            if (weightSum > 0 && MeasureSpec.GetMode(spec) != Android.Views.MeasureSpecMode.Unspecified)
            {
                var left = MeasureSpec.GetSize(spec) - (Vertical ? PaddingTop + PaddingBottom : PaddingLeft + PaddingRight) - along;
                along = 0;
                foreach (var child in children)
                {
                    if ((child.LayoutParameters as LayoutParams)?.Weight is float weight && weight > 0)
                    {
                        var share = System.Math.Max(0, (Vertical ? child.MeasuredHeight : child.MeasuredWidth) + (int)(left * weight / weightSum));
                        var exactly = MeasureSpec.MakeMeasureSpec(share, Android.Views.MeasureSpecMode.Exactly);
                        var m = (LayoutParams)child.LayoutParameters;
                        if (Vertical)
                            child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight + m.LeftMargin + m.RightMargin, m.Width), exactly);
                        else
                            child.Measure(exactly, GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom + m.TopMargin + m.BottomMargin, m.Height));
                    }
                    along += Along(child);
                }
            }
            foreach (var child in children)
            {
                var m = child.LayoutParameters as MarginLayoutParams;
                across = System.Math.Max(across, Vertical ? child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) : child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0));
            }
            int width = Vertical ? across : along, height = Vertical ? along : across;
            SetMeasuredDimension(ResolveSize(System.Math.Max(width + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                ResolveSize(System.Math.Max(height + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        int Along(Android.Views.View child)
        {
            var m = child.LayoutParameters as MarginLayoutParams;
            return Vertical ? child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) : child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0);
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutInLine(Vertical);

        public new partial class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(int width, int height, float weight) : base(width, height) { Weight = weight; }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source) { }

            public float Weight { get; set; }

            public Android.Views.GravityFlags Gravity { get; set; } = (Android.Views.GravityFlags)(-1);
        }
    }

    [System.Flags]
    public enum ShowDividers
    {
        None = 0,
        Beginning = 1,
        Middle = 2,
        End = 4,
    }
}
