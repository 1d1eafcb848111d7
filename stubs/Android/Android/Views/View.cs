// Plain Android stand-in (stubs/): a view keeps what is set on it and its context. Nothing draws.
using System;

namespace Android.Views
{
    public partial class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) { Context = context; }

        public View(Android.Content.Context context, Android.Util.IAttributeSet attrs) : this(context) { }

        public Android.Content.Context Context { get; }

        public int Id { get; set; }

        /// <summary>Nothing lays out, so a view is as big as its layout params ask in pixels (0 for match or wrap).</summary>
        public int Width => System.Math.Max(0, LayoutParameters?.Width ?? 0);

        public int Height => System.Math.Max(0, LayoutParameters?.Height ?? 0);

        public void GetLocationInWindow(int[] outLocation)
        {
            outLocation[0] = 0;
            outLocation[1] = 0;
        }

        public Java.Lang.Object Tag { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public float Alpha { get; set; } = 1f;

        public float Elevation { get; set; }

        public bool VerticalScrollBarEnabled { get; set; } = true;

        public bool HorizontalScrollBarEnabled { get; set; } = true;

        public bool VerticalFadingEdgeEnabled { get; set; }

        public bool HorizontalFadingEdgeEnabled { get; set; }

        public Android.Graphics.Color BackgroundColor { get; private set; }

        public virtual void SetBackgroundColor(Android.Graphics.Color color) => BackgroundColor = color;

        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>Left to right only here: start is left, end is right.</summary>
        public virtual void SetPaddingRelative(int start, int top, int end, int bottom)
        {
            PaddingLeft = start;
            PaddingTop = top;
            PaddingRight = end;
            PaddingBottom = bottom;
        }

        public bool IsFocused { get; private set; }

        public bool RequestFocus()
        {
            IsFocused = true;
            return true;
        }

        /// <summary>The work waits in the main looper's queue until its time has come.</summary>
        public bool PostDelayed(Action action, long delayMillis)
        {
            Android.OS.Looper.MainLooper.Enqueue(action, delayMillis);
            return true;
        }

        public event EventHandler Click;

        /// <summary>A tap on the view: its click listeners run.</summary>
        public bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public bool IsAttachedToWindow { get; private set; }

        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;

        protected virtual void OnAttachedToWindow() { }

        /// <summary>
        /// Called when the view comes into a window: by the window's root, or by a parent in a
        /// window that the view is added to. A view group passes it on to its children.
        /// </summary>
        public virtual void DispatchAttachedToWindow()
        {
            if (IsAttachedToWindow)
                return;
            IsAttachedToWindow = true;
            OnAttachedToWindow();
            ViewAttachedToWindow?.Invoke(this, new ViewAttachedToWindowEventArgs(this));
        }

        public partial class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }

            public View AttachedView { get; }
        }

        public partial interface IOnClickListener : Android.Runtime.IJavaObject
        {
            void OnClick(View v);
        }
    }
}
