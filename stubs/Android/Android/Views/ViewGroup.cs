// Plain Android stand-in (stubs/): a view group keeps its children in order (a layout pass measures
// them and places them in its top left corner, unless its kind lays them out otherwise); a child added to a
// group in a window comes into the window too.
using System.Collections.Generic;
using System.Linq;

namespace Android.Views
{
    public abstract partial class ViewGroup : View, IViewParent
    {
        public override View FindFocus()
        {
            if (IsFocused)
                return this;
            foreach (var child in children)
                if (child.FindFocus() is View focused)
                    return focused;
            return null;
        }

        readonly List<View> children = new List<View>();

        protected ViewGroup(Android.Content.Context context) : base(context) { }

        protected ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// defStyleAttr is dropped here, where Android passes it on to View's constructor.
        /// </summary>
        protected ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        /// <summary>
        /// defStyleAttr and defStyleRes are dropped here; Android passes both on to View's
        /// constructor.
        /// </summary>
        protected ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs) { }

        protected ViewGroup(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        /// <summary>A child already in another group is refused, as Android refuses it.</summary>
        public virtual void AddView(View child, int index)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            // As Android does: layout params of another group's kind are turned into this group's kind.
            if (child.LayoutParameters != null && !CheckLayoutParams(child.LayoutParameters))
                child.LayoutParameters = GenerateLayoutParams(child.LayoutParameters);
            if (index < 0 || index > children.Count)
                children.Add(child);
            else
                children.Insert(index, child);
            child.Parent = this;
            if (IsAttachedToWindow)
                child.DispatchAttachedToWindow();
        }

        protected virtual bool CheckLayoutParams(LayoutParams p) => p != null;

        protected virtual LayoutParams GenerateLayoutParams(LayoutParams p) => p;

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, index);
        }

        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);

        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void RemoveView(View view)
        {
            if (view == null || !children.Remove(view))
                return;
            view.Parent = null;
            view.DispatchDetachedFromWindow();
        }

        public virtual void RemoveViewAt(int index) => RemoveView(GetChildAt(index));

        public virtual void RemoveViews(int start, int count)
        {
            foreach (var child in children.GetRange(start, count))
                RemoveView(child);
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in children.ToArray())
                RemoveView(child);
        }

        /// <summary>
        /// This does the same as RemoveAllViews here. Android's version skips the layout request
        /// and redraw that RemoveAllViews makes.
        /// </summary>
        public virtual void RemoveAllViewsInLayout() => RemoveAllViews();

        public int IndexOfChild(View child) => children.IndexOf(child);

        public void BringChildToFront(View child)
        {
            if (children.Remove(child))
                children.Add(child);
        }

        public bool ClipChildren { get; private set; } = true;

        public void SetClipChildren(bool clipChildren) => ClipChildren = clipChildren;

        public bool ClipToPadding { get; set; } = true;

        public void SetClipToPadding(bool clipToPadding) => ClipToPadding = clipToPadding;

        /// <summary>
        /// This starts at 0, which is no member of the enum; Android starts a group at
        /// BeforeDescendants.
        /// </summary>
        public DescendantFocusability DescendantFocusability { get; set; }

        public bool DisallowInterceptTouchEvent { get; private set; }

        /// <summary>
        /// This is only stored here; Android also passes the request up to the parent.
        /// </summary>
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => DisallowInterceptTouchEvent = disallowIntercept;

        IViewParent IViewParent.Parent => Parent;

        public override View FindViewById(int id)
        {
            // An id of -1 (NO_ID) is not turned away here, while Android's FindViewById gives null
            // for it.
            if (id == Id)
                return this;
            foreach (var child in children)
            {
                var found = child.FindViewById(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public override View FindViewWithTag(Java.Lang.Object tag)
        {
            var self = base.FindViewWithTag(tag);
            if (self != null)
                return self;
            foreach (var child in children)
            {
                var found = child.FindViewWithTag(tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>A touch goes to the children, topmost first, until one handles it; then to the group.</summary>
        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Every visible child is offered the touch wherever it lies, and OnInterceptTouchEvent
            // is asked even after RequestDisallowInterceptTouchEvent(true). Android offers a touch
            // only to children under its point and skips the intercept while it is disallowed.
            if (!OnInterceptTouchEvent(e))
                foreach (var child in Enumerable.Reverse(children.ToArray()))
                    if (child.Visibility == ViewStates.Visible && child.DispatchTouchEvent(e))
                        return true;
            return base.DispatchTouchEvent(e);
        }

        public override void DispatchDetachedFromWindow()
        {
            foreach (var child in children.ToArray())
                child.DispatchDetachedFromWindow();
            base.DispatchDetachedFromWindow();
        }

        public override void DispatchAttachedToWindow()
        {
            base.DispatchAttachedToWindow();
            foreach (var child in children.ToArray())
                child.DispatchAttachedToWindow();
        }

        /// <summary>As Android's: the spec a child gets from its parent's spec, the parent's padding (and space used) and the child's layout size.</summary>
        public static int GetChildMeasureSpec(int spec, int padding, int childDimension)
        {
            var mode = MeasureSpec.GetMode(spec);
            var size = System.Math.Max(0, MeasureSpec.GetSize(spec) - padding);
            if (childDimension >= 0)
                return MeasureSpec.MakeMeasureSpec(childDimension, MeasureSpecMode.Exactly);
            if (mode == MeasureSpecMode.Unspecified)
                return MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified);
            return MeasureSpec.MakeMeasureSpec(size, childDimension == LayoutParams.MatchParent ? mode : MeasureSpecMode.AtMost);
        }

        /// <summary>The size a child without layout params takes in this group.</summary>
        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);

        /// <summary>Measures the child within this group's specs, less the padding, its margins and the space already used.</summary>
        protected void MeasureChildWithMargins(View child, int parentWidthMeasureSpec, int widthUsed, int parentHeightMeasureSpec, int heightUsed)
        {
            var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
            var m = lp as MarginLayoutParams;
            child.Measure(
                GetChildMeasureSpec(parentWidthMeasureSpec, PaddingLeft + PaddingRight + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0) + widthUsed, lp.Width),
                GetChildMeasureSpec(parentHeightMeasureSpec, PaddingTop + PaddingBottom + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0) + heightUsed, lp.Height));
        }

        /// <summary>The children that take space (not gone).</summary>
        protected IEnumerable<View> LaidOutChildren => children.Where(c => c.Visibility != ViewStates.Gone).ToList();

        /// <summary>A plain group stacks its children in its top left corner (as a frame layout): wrapped, it is as big as its biggest child.</summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int width = 0, height = 0;
            foreach (var child in LaidOutChildren)
            {
                MeasureChildWithMargins(child, widthMeasureSpec, 0, heightMeasureSpec, 0);
                var m = child.LayoutParameters as MarginLayoutParams;
                width = System.Math.Max(width, child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0));
                height = System.Math.Max(height, child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0));
            }
            SetMeasuredDimension(ResolveSize(System.Math.Max(width + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                ResolveSize(System.Math.Max(height + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        /// <summary>
        /// Android's ViewGroup leaves OnLayout abstract. Here a plain group puts every child in its
        /// top left corner, inside its padding and the child's margins, whatever the child's
        /// gravity.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            foreach (var child in LaidOutChildren)
            {
                var m = child.LayoutParameters as MarginLayoutParams;
                int left = PaddingLeft + (m?.LeftMargin ?? 0), top = PaddingTop + (m?.TopMargin ?? 0);
                child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
            }
        }

        /// <summary>Lays the children out one after the other, down or across, each with its margins.</summary>
        protected void LayoutInLine(bool vertical)
        {
            int x = PaddingLeft, y = PaddingTop;
            foreach (var child in LaidOutChildren)
            {
                var m = child.LayoutParameters as MarginLayoutParams;
                int left = x + (m?.LeftMargin ?? 0), top = y + (m?.TopMargin ?? 0);
                child.Layout(left, top, left + child.MeasuredWidth, top + child.MeasuredHeight);
                if (vertical)
                    y = top + child.MeasuredHeight + (m?.BottomMargin ?? 0);
                else
                    x = left + child.MeasuredWidth + (m?.RightMargin ?? 0);
            }
        }

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            /// <summary>
            /// A null source gives a 0 by 0 size here; Android's constructor throws on null.
            /// </summary>
            public LayoutParams(LayoutParams source) : this(source?.Width ?? 0, source?.Height ?? 0) { }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }

            /// <summary>
            /// Start and end stand for left and right here, whatever the layout direction. Android
            /// keeps them apart and resolves them for right-to-left layouts.
            /// </summary>
            public int MarginStart { get => LeftMargin; set => LeftMargin = value; }
            public int MarginEnd { get => RightMargin; set => RightMargin = value; }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public enum DescendantFocusability
    {
        BeforeDescendants = 131072,
        AfterDescendants = 262144,
        BlockDescendants = 393216,
    }
}
