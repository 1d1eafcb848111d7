// Plain stand-in (stubs/) for AndroidX: a constraint layout; its children's layout params keep the
// constraints set on them, and a layout pass places each child by them (a plain solve, one axis at a time).
using System.Collections.Generic;
using System.Linq;
using Android.Views;

namespace AndroidX.ConstraintLayout.Widget
{
    public partial class ConstraintLayout : Android.Views.ViewGroup
    {
        public ConstraintLayout(Android.Content.Context context) : base(context) { }

        public ConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public ConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public ConstraintLayout(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        protected ConstraintLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        readonly Dictionary<Android.Views.View, (int X, int Y)> placed = new Dictionary<Android.Views.View, (int X, int Y)>();

        /// <summary>
        /// Each child's side goes to the parent's side or to a sibling's (placed first), plus its
        /// margin; held on both sides it sits between them by its bias, and fills the space between
        /// when its size is 0 (match constraint). A guideline sits at its distance or percent. A
        /// side held to the parent's far side counts only once the layout's size is known, so a
        /// wrapped layout is measured, then placed again at the size it got.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            var (width, height) = Solve(widthMeasureSpec, heightMeasureSpec);
            if (MeasureSpec.GetMode(widthMeasureSpec) != MeasureSpecMode.Exactly || MeasureSpec.GetMode(heightMeasureSpec) != MeasureSpecMode.Exactly)
                (width, height) = Solve(MeasureSpec.MakeMeasureSpec(width, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(height, MeasureSpecMode.Exactly));
            SetMeasuredDimension(width, height);
        }

        (int Width, int Height) Solve(int widthMeasureSpec, int heightMeasureSpec)
        {
            placed.Clear();
            var children = LaidOutChildren.ToList();
            var solving = new HashSet<Android.Views.View>();
            bool exactWidth = MeasureSpec.GetMode(widthMeasureSpec) == MeasureSpecMode.Exactly, exactHeight = MeasureSpec.GetMode(heightMeasureSpec) == MeasureSpecMode.Exactly;
            int right = MeasureSpec.GetSize(widthMeasureSpec) - PaddingRight, bottom = MeasureSpec.GetSize(heightMeasureSpec) - PaddingBottom;

            // The position of a side of the target (the parent: 0, or a sibling's id): null when unknown.
            int? Side(int target, bool end, bool horizontal)
            {
                if (target == LayoutParams.Unset)
                    return null;
                if (target == LayoutParams.ParentId)
                    return !end ? (horizontal ? PaddingLeft : PaddingTop) : (horizontal ? (exactWidth ? right : null) : (exactHeight ? bottom : null));
                var sibling = children.FirstOrDefault(c => c.Id == target);
                if (sibling == null || !Place(sibling))
                    return null;
                var at = placed[sibling];
                return horizontal ? at.X + (end ? sibling.MeasuredWidth : 0) : at.Y + (end ? sibling.MeasuredHeight : 0);
            }

            // The spec of one axis: (start anchor, end anchor, margins, size asked, the layout's spec).
            int Spec(int? start, int? end, int margins, int size, int parentSpec, int padding)
            {
                if (size == LayoutParams.MatchConstraint && start.HasValue && end.HasValue)
                    return MeasureSpec.MakeMeasureSpec(System.Math.Max(0, end.Value - start.Value - margins), MeasureSpecMode.Exactly);
                return GetChildMeasureSpec(parentSpec, padding + margins, size == LayoutParams.MatchConstraint ? LayoutParams.WrapContent : size);
            }

            int Position(int? start, int? end, int startMargin, int endMargin, int measured, float bias, int padding)
            {
                if (start.HasValue && end.HasValue)
                    return start.Value + startMargin + (int)((end.Value - endMargin - start.Value - startMargin - measured) * bias);
                if (end.HasValue)
                    return end.Value - endMargin - measured;
                return (start ?? padding) + startMargin;
            }

            bool Place(Android.Views.View child)
            {
                if (placed.ContainsKey(child))
                    return true;
                if (!solving.Add(child))
                    return false;
                var lp = child.LayoutParameters as LayoutParams ?? new LayoutParams(child.LayoutParameters ?? GenerateDefaultLayoutParams());
                if (child is Guideline guide)
                {
                    child.Measure(MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Exactly), MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Exactly));
                    // Guide end and orientation are not consulted, so the same begin or percent
                    // sets both coordinates. ConstraintLayout places a guideline along one axis
                    // only.
                    int Guide(int size) => guide.GuideBegin >= 0 ? guide.GuideBegin : guide.GuidePercent >= 0 ? (int)(size * guide.GuidePercent) : 0;
                    placed[child] = (Guide(exactWidth ? MeasureSpec.GetSize(widthMeasureSpec) : 0), Guide(exactHeight ? MeasureSpec.GetSize(heightMeasureSpec) : 0));
                    return true;
                }
                // Start and end are read as left and right whatever the layout direction, unlike
                // ConstraintLayout, which swaps them in right-to-left layouts. Baseline, dimension
                // ratio, percent, min/max and constrained sizes held in the params are never read
                // here, though ConstraintLayout applies them.
                var left = Side(lp.LeftToLeft, false, true) ?? Side(lp.LeftToRight, true, true) ?? Side(lp.StartToStart, false, true) ?? Side(lp.StartToEnd, true, true);
                var rightSide = Side(lp.RightToRight, true, true) ?? Side(lp.RightToLeft, false, true) ?? Side(lp.EndToEnd, true, true) ?? Side(lp.EndToStart, false, true);
                var top = Side(lp.TopToTop, false, false) ?? Side(lp.TopToBottom, true, false);
                var bottomSide = Side(lp.BottomToBottom, true, false) ?? Side(lp.BottomToTop, false, false);
                child.Measure(Spec(left, rightSide, lp.LeftMargin + lp.RightMargin, lp.Width, widthMeasureSpec, PaddingLeft + PaddingRight),
                    Spec(top, bottomSide, lp.TopMargin + lp.BottomMargin, lp.Height, heightMeasureSpec, PaddingTop + PaddingBottom));
                placed[child] = (Position(left, rightSide, lp.LeftMargin, lp.RightMargin, child.MeasuredWidth, lp.HorizontalBias, PaddingLeft),
                    Position(top, bottomSide, lp.TopMargin, lp.BottomMargin, child.MeasuredHeight, lp.VerticalBias, PaddingTop));
                return true;
            }

            int width = 0, height = 0;
            foreach (var child in children)
            {
                Place(child);
                var m = child.LayoutParameters as MarginLayoutParams;
                width = System.Math.Max(width, placed[child].X + child.MeasuredWidth + (m?.RightMargin ?? 0));
                height = System.Math.Max(height, placed[child].Y + child.MeasuredHeight + (m?.BottomMargin ?? 0));
            }
            return (ResolveSize(System.Math.Max(width + PaddingRight, MinimumWidth), widthMeasureSpec), ResolveSize(System.Math.Max(height + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in LaidOutChildren)
                if (placed.TryGetValue(child, out var at))
                    child.Layout(at.X, at.Y, at.X + child.MeasuredWidth, at.Y + child.MeasuredHeight);
        }

        public new partial class LayoutParams : MarginLayoutParams
        {
            public const int Parent = 0;
            public const int ParentId = 0;
            public const int Unset = -1;
            public const int MatchConstraint = 0;

            public LayoutParams(int width, int height) : base(width, height) { }

            /// <summary>
            /// A null source gives params of 0 by 0 here, where Android's copying constructor
            /// throws.
            /// </summary>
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
