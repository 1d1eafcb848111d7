// Plain Android stand-in (stubs/): a view group keeps its children in order; a child added to a
// group in a window comes into the window too.
using System.Collections.Generic;
using System.Linq;

namespace Android.Views
{
    public abstract partial class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        protected ViewGroup(Android.Content.Context context) : base(context) { }

        protected ViewGroup(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        public int ChildCount => children.Count;

        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;

        public virtual void AddView(View child)
        {
            children.Add(child);
            if (IsAttachedToWindow)
                child.DispatchAttachedToWindow();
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

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public partial class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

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
}
