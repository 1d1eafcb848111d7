// Plain stand-in (stubs/) for AndroidX: a constraint layout; its children's layout params keep the
// constraints set on them. Nothing measures or lays out.
namespace AndroidX.ConstraintLayout.Widget
{
    public partial class ConstraintLayout : Android.Views.ViewGroup
    {
        public ConstraintLayout(Android.Content.Context context) : base(context) { }

        public ConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public ConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ConstraintLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public const int Parent = 0;
            public const int ParentId = 0;
            public const int Unset = -1;
            public const int MatchConstraint = 0;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source?.Width ?? 0, source?.Height ?? 0) { }

            public int LeftToLeft { get; set; } = Unset;
            public int LeftToRight { get; set; } = Unset;
            public int RightToLeft { get; set; } = Unset;
            public int RightToRight { get; set; } = Unset;
            public int TopToTop { get; set; } = Unset;
            public int TopToBottom { get; set; } = Unset;
            public int BottomToTop { get; set; } = Unset;
            public int BottomToBottom { get; set; } = Unset;
            public int BaselineToBaseline { get; set; } = Unset;
            public int StartToStart { get; set; } = Unset;
            public int StartToEnd { get; set; } = Unset;
            public int EndToStart { get; set; } = Unset;
            public int EndToEnd { get; set; } = Unset;

            public float HorizontalBias { get; set; } = 0.5f;
            public float VerticalBias { get; set; } = 0.5f;
            public string DimensionRatio { get; set; }
            public float MatchConstraintPercentWidth { get; set; } = 1f;
            public float MatchConstraintPercentHeight { get; set; } = 1f;
            public int MatchConstraintMinWidth { get; set; }
            public int MatchConstraintMinHeight { get; set; }
            public int MatchConstraintMaxWidth { get; set; }
            public int MatchConstraintMaxHeight { get; set; }
            public bool ConstrainedWidth { get; set; }
            public bool ConstrainedHeight { get; set; }
        }
    }
}
