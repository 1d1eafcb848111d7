// Plain stand-in (stubs/) for AndroidX: a constraint set keeps the constraints of each view id;
// ApplyTo writes them to the layout's children (their layout params, visibility, alpha,
// rotation and pivot), Clone reads them back.
using System.Collections.Generic;

namespace AndroidX.ConstraintLayout.Widget
{
    public partial class ConstraintSet : Java.Lang.Object
    {
        public const int ParentId = 0;
        public const int Unset = -1;
        public const int MatchConstraint = 0;
        public const int WrapContent = -2;
        public const int MatchConstraintWrap = 1;
        public const int MatchConstraintSpread = 0;
        public const int MatchConstraintPercent = 2;
        public const int HorizontalGuideline = 0;
        public const int VerticalGuideline = 1;
        public const int Visible = 0;
        public const int Invisible = 4;
        public const int Gone = 8;
        public const int Left = 1;
        public const int Right = 2;
        public const int Top = 3;
        public const int Bottom = 4;
        public const int Baseline = 5;
        public const int Start = 6;
        public const int End = 7;

        /// <summary>What the set holds for one view.</summary>
        public sealed partial class Constraint
        {
            /// <summary>Side of the view to (target id, target side, margin).</summary>
            public Dictionary<int, (int TargetId, int TargetSide, int Margin)> Connections { get; } = new Dictionary<int, (int, int, int)>();
            public int Width { get; set; } = WrapContent;
            public int Height { get; set; } = WrapContent;
            public int MinWidth { get; set; }
            public int MinHeight { get; set; }
            public int MaxWidth { get; set; }
            public int MaxHeight { get; set; }
            public int DefaultWidth { get; set; }
            public int DefaultHeight { get; set; }
            public float PercentWidth { get; set; } = 1f;
            public float PercentHeight { get; set; } = 1f;
            public float HorizontalBias { get; set; } = 0.5f;
            public float VerticalBias { get; set; } = 0.5f;
            public string DimensionRatio { get; set; }
            public int? Visibility { get; set; }
            public float? Alpha { get; set; }
            public float? Rotation { get; set; }
            public float? PivotX { get; set; }
            public float? PivotY { get; set; }
            public bool ConstrainedWidth { get; set; }
            public bool ConstrainedHeight { get; set; }
            public int? GuideOrientation { get; set; }
            public float GuidePercent { get; set; } = -1f;
            public int GuideBegin { get; set; } = -1;
        }

        readonly Dictionary<int, Constraint> constraints = new Dictionary<int, Constraint>();

        public ConstraintSet() { }

        /// <summary>The ids the set holds constraints for.</summary>
        public IReadOnlyCollection<int> KnownIds => constraints.Keys;

        public Constraint GetConstraint(int id) => Get(id);

        Constraint Get(int id)
        {
            if (!constraints.TryGetValue(id, out var c))
                constraints[id] = c = new Constraint();
            return c;
        }

        public virtual void Connect(int startId, int startSide, int endId, int endSide) => Connect(startId, startSide, endId, endSide, 0);

        public virtual void Connect(int startId, int startSide, int endId, int endSide, int margin)
        {
            // No side pair is checked, so a left side joined to a top side is kept, where
            // ConstraintSet throws for such a pair. ApplyTo later reads any target side that is
            // not left or start as right, and any that is not top as bottom.
            var c = Get(startId);
            // A side holds one connection; left/start and right/end stand for each other here.
            c.Connections[startSide] = (endId, endSide, margin);
        }

        public virtual void Clear(int viewId) => constraints.Remove(viewId);

        public virtual void Clear(int viewId, int anchor)
        {
            if (constraints.TryGetValue(viewId, out var c))
                c.Connections.Remove(anchor);
        }

        public virtual void ConstrainWidth(int viewId, int width) => Get(viewId).Width = width;

        public virtual void ConstrainHeight(int viewId, int height) => Get(viewId).Height = height;

        public virtual void ConstrainMinWidth(int viewId, int width) => Get(viewId).MinWidth = width;

        public virtual void ConstrainMinHeight(int viewId, int height) => Get(viewId).MinHeight = height;

        public virtual void ConstrainMaxWidth(int viewId, int width) => Get(viewId).MaxWidth = width;

        public virtual void ConstrainMaxHeight(int viewId, int height) => Get(viewId).MaxHeight = height;

        public virtual void ConstrainDefaultWidth(int viewId, int width) => Get(viewId).DefaultWidth = width;

        public virtual void ConstrainDefaultHeight(int viewId, int height) => Get(viewId).DefaultHeight = height;

        public virtual void ConstrainPercentWidth(int viewId, float percent)
        {
            var c = Get(viewId);
            c.PercentWidth = percent;
            c.DefaultWidth = MatchConstraintPercent;
        }

        public virtual void ConstrainPercentHeight(int viewId, float percent)
        {
            var c = Get(viewId);
            c.PercentHeight = percent;
            c.DefaultHeight = MatchConstraintPercent;
        }

        public virtual void ConstrainedWidth(int viewId, bool constrained) => Get(viewId).ConstrainedWidth = constrained;

        public virtual void ConstrainedHeight(int viewId, bool constrained) => Get(viewId).ConstrainedHeight = constrained;

        public virtual void SetHorizontalBias(int viewId, float bias) => Get(viewId).HorizontalBias = bias;

        public virtual void SetVerticalBias(int viewId, float bias) => Get(viewId).VerticalBias = bias;

        public virtual void SetDimensionRatio(int viewId, string ratio) => Get(viewId).DimensionRatio = ratio;

        public virtual void SetVisibility(int viewId, int visibility) => Get(viewId).Visibility = visibility;

        public virtual void SetAlpha(int viewId, float alpha) => Get(viewId).Alpha = alpha;

        public virtual void SetRotation(int viewId, float rotation) => Get(viewId).Rotation = rotation;

        public virtual void SetTransformPivotX(int viewId, float transformPivotX) => Get(viewId).PivotX = transformPivotX;

        public virtual void SetTransformPivotY(int viewId, float transformPivotY) => Get(viewId).PivotY = transformPivotY;

        public virtual void SetTransformPivot(int viewId, float transformPivotX, float transformPivotY)
        {
            var c = Get(viewId);
            c.PivotX = transformPivotX;
            c.PivotY = transformPivotY;
        }

        /// <summary>Makes the id a guideline of the given orientation.</summary>
        public virtual void Create(int guidelineId, int orientation) => Get(guidelineId).GuideOrientation = orientation;

        public virtual void SetGuidelinePercent(int guidelineId, float ratio)
        {
            var c = Get(guidelineId);
            c.GuidePercent = ratio;
            c.GuideBegin = -1;
        }

        public virtual void SetGuidelineBegin(int guidelineId, int margin)
        {
            var c = Get(guidelineId);
            c.GuideBegin = margin;
            c.GuidePercent = -1f;
        }

        public virtual void CenterHorizontally(int viewId, int toView)
        {
            // Bias is left as it stands, while ConstraintSet's centering also sets it to 0.5.
            Connect(viewId, Left, toView, toView == ParentId ? Left : Left);
            Connect(viewId, Right, toView, toView == ParentId ? Right : Right);
        }

        public virtual void CenterVertically(int viewId, int toView)
        {
            Connect(viewId, Top, toView, Top);
            Connect(viewId, Bottom, toView, Bottom);
        }

        /// <summary>Takes the constraints of the layout's children, as their layout params hold them.</summary>
        public virtual void Clone(ConstraintLayout constraintLayout)
        {
            constraints.Clear();
            for (int i = 0; i < constraintLayout.ChildCount; i++)
            {
                var child = constraintLayout.GetChildAt(i);
                // A child with no id is kept under -1 here, where ConstraintSet throws because
                // every child needs an id.
                var c = Get(child.Id);
                c.Visibility = (int)child.Visibility;
                c.Alpha = child.Alpha;
                if (child.LayoutParameters is ConstraintLayout.LayoutParams lp)
                {
                    c.Width = lp.Width;
                    c.Height = lp.Height;
                    void Read(int side, int id, int targetSide, int margin)
                    {
                        if (id != ConstraintLayout.LayoutParams.Unset)
                            c.Connections[side] = (id, targetSide, margin);
                    }
                    // Only left, right, top and bottom links are read, together with sizes, bias
                    // and ratio. Start, end and baseline links, min and max sizes, rotation,
                    // pivots and guideline settings stay at their defaults, where ConstraintSet
                    // copies them from the layout.
                    Read(Left, lp.LeftToLeft, Left, lp.LeftMargin);
                    Read(Left, lp.LeftToRight, Right, lp.LeftMargin);
                    Read(Right, lp.RightToLeft, Left, lp.RightMargin);
                    Read(Right, lp.RightToRight, Right, lp.RightMargin);
                    Read(Top, lp.TopToTop, Top, lp.TopMargin);
                    Read(Top, lp.TopToBottom, Bottom, lp.TopMargin);
                    Read(Bottom, lp.BottomToTop, Top, lp.BottomMargin);
                    Read(Bottom, lp.BottomToBottom, Bottom, lp.BottomMargin);
                    c.HorizontalBias = lp.HorizontalBias;
                    c.VerticalBias = lp.VerticalBias;
                    c.DimensionRatio = lp.DimensionRatio;
                }
                else if (child.LayoutParameters != null)
                {
                    c.Width = child.LayoutParameters.Width;
                    c.Height = child.LayoutParameters.Height;
                }
            }
        }

        public virtual void Clone(ConstraintSet set)
        {
            constraints.Clear();
            foreach (var pair in set.constraints)
            {
                var c = Get(pair.Key);
                foreach (var connection in pair.Value.Connections)
                    c.Connections[connection.Key] = connection.Value;
                c.Width = pair.Value.Width;
                c.Height = pair.Value.Height;
                c.MinWidth = pair.Value.MinWidth;
                c.MinHeight = pair.Value.MinHeight;
                c.MaxWidth = pair.Value.MaxWidth;
                c.MaxHeight = pair.Value.MaxHeight;
                c.DefaultWidth = pair.Value.DefaultWidth;
                c.DefaultHeight = pair.Value.DefaultHeight;
                c.PercentWidth = pair.Value.PercentWidth;
                c.PercentHeight = pair.Value.PercentHeight;
                c.HorizontalBias = pair.Value.HorizontalBias;
                c.VerticalBias = pair.Value.VerticalBias;
                c.DimensionRatio = pair.Value.DimensionRatio;
                c.Visibility = pair.Value.Visibility;
                c.Alpha = pair.Value.Alpha;
                c.Rotation = pair.Value.Rotation;
                c.PivotX = pair.Value.PivotX;
                c.PivotY = pair.Value.PivotY;
                c.ConstrainedWidth = pair.Value.ConstrainedWidth;
                c.ConstrainedHeight = pair.Value.ConstrainedHeight;
                c.GuideOrientation = pair.Value.GuideOrientation;
                c.GuidePercent = pair.Value.GuidePercent;
                c.GuideBegin = pair.Value.GuideBegin;
            }
        }

        /// <summary>Writes the set to the layout's children that it holds constraints for.</summary>
        public virtual void ApplyTo(ConstraintLayout constraintLayout)
        {
            // Only existing children are written. ConstraintSet also adds a Guideline view for a
            // created guideline id that has no child, which this stub never does.
            for (int i = 0; i < constraintLayout.ChildCount; i++)
            {
                var child = constraintLayout.GetChildAt(i);
                if (!constraints.TryGetValue(child.Id, out var c))
                    continue;
                var lp = new ConstraintLayout.LayoutParams(c.Width, c.Height);
                foreach (var connection in c.Connections)
                {
                    var (targetId, targetSide, margin) = connection.Value;
                    switch (connection.Key)
                    {
                        case Left:
                        case Start:
                            if (targetSide == Left || targetSide == Start) lp.LeftToLeft = targetId; else lp.LeftToRight = targetId;
                            lp.LeftMargin = margin;
                            break;
                        case Right:
                        case End:
                            if (targetSide == Left || targetSide == Start) lp.RightToLeft = targetId; else lp.RightToRight = targetId;
                            lp.RightMargin = margin;
                            break;
                        case Top:
                            if (targetSide == Top) lp.TopToTop = targetId; else lp.TopToBottom = targetId;
                            lp.TopMargin = margin;
                            break;
                        case Bottom:
                            if (targetSide == Top) lp.BottomToTop = targetId; else lp.BottomToBottom = targetId;
                            lp.BottomMargin = margin;
                            break;
                        case Baseline:
                            lp.BaselineToBaseline = targetId;
                            break;
                    }
                }
                // DefaultWidth, DefaultHeight and GuideOrientation never reach the child here,
                // though ConstraintSet writes them too.
                lp.HorizontalBias = c.HorizontalBias;
                lp.VerticalBias = c.VerticalBias;
                lp.DimensionRatio = c.DimensionRatio;
                lp.MatchConstraintPercentWidth = c.PercentWidth;
                lp.MatchConstraintPercentHeight = c.PercentHeight;
                lp.MatchConstraintMinWidth = c.MinWidth;
                lp.MatchConstraintMinHeight = c.MinHeight;
                lp.MatchConstraintMaxWidth = c.MaxWidth;
                lp.MatchConstraintMaxHeight = c.MaxHeight;
                lp.ConstrainedWidth = c.ConstrainedWidth;
                lp.ConstrainedHeight = c.ConstrainedHeight;
                child.LayoutParameters = lp;
                if (c.Visibility.HasValue)
                    child.Visibility = (Android.Views.ViewStates)c.Visibility.Value;
                if (c.Alpha.HasValue)
                    child.Alpha = c.Alpha.Value;
                if (c.Rotation.HasValue)
                    child.Rotation = c.Rotation.Value;
                if (c.PivotX.HasValue)
                    child.PivotX = c.PivotX.Value;
                if (c.PivotY.HasValue)
                    child.PivotY = c.PivotY.Value;
                if (child is Guideline guideline)
                {
                    if (c.GuidePercent >= 0)
                        guideline.SetGuidelinePercent(c.GuidePercent);
                    else if (c.GuideBegin >= 0)
                        guideline.SetGuidelineBegin(c.GuideBegin);
                }
            }
        }
    }
}
