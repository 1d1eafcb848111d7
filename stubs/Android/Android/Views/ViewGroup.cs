// Plain Android stand-in (stubs/): a view group keeps its children in order; a child added to a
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

        protected ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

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

        public virtual void RemoveAllViews()
        {
            foreach (var child in children.ToArray())
                RemoveView(child);
        }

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

        public DescendantFocusability DescendantFocusability { get; set; }

        public bool DisallowInterceptTouchEvent { get; private set; }

        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) => DisallowInterceptTouchEvent = disallowIntercept;

        IViewParent IViewParent.Parent => Parent;

        public override View FindViewById(int id)
        {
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

        public partial class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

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
