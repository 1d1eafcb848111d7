/*
 * A NestedScrollView that creates its own child on first use. The first stacked call creates a
 * LinearLayout (StackView), and the first content call creates an SSConstraintLayout
 * (ContentView). Setting ContentSizeChanged hooks a global-layout listener on that child,
 * preferring ContentView, and the listener reports the child's size only when it differs from the
 * last one seen. OnScrolledToEnd is raised when the scroll offset reaches the bottom. While
 * ScrollStartedInDirection is set, each scroll reports its direction once, and a 150 ms
 * main-looper timer marks it stopped. UpdateBottomFill appends coloured views to the stack so the
 * area below the content takes a colour.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using Android.OS;


namespace AlreTor.BLL.CurrentPlatform.Views
{
    /// <summary>
    /// The nested-scrolling twin of ScrollViewExtended: a NestedScrollView that holds either a
    /// vertical stack of views or a constraint content view, and reports content size, scroll
    /// start and reaching the end.
    /// </summary>
    public class NestedScrollViewExtended : AndroidX.Core.Widget.NestedScrollView, IScrollViewExtended
    {
        private View _bottomFillPaddingReplacement = null;
        private View _bottomFill = null;
        private Action<Size> _contentSizeChangedAction = null;
        /// <summary>
        /// Runs on the main looper; it only carries the delayed scroll-stopped callback.
        /// </summary>
        private Handler _scrollStoppeHandler;

        public LinearLayout StackView { get; private set; } = null;

        public int StackViewSpacing { get; set; } = 0;
        public Orientation StackViewAxis { get; set; } = Orientation.Vertical;
        public GravityFlags StackViewAlignment { get; set; } = GravityFlags.Center;
        public int StackViewStartSpacerSize { get; set; } = 0;

        public int BaseContentOffsetY { get; set; } = 0;

        public SSConstraintLayout ContentView { get; private set; } = null;

        public Action ScrollStarted { get; set; }
        public Action<Direction> ScrollStartedInDirection { get; set; }
        public DateTime LastScrolled { get; set; }

        private int _bottomFillHeight = -1;
        public event EventHandler OnScrolledToEnd;

        public Action<Size> ContentSizeChanged
        {
            get => _contentSizeChangedAction;
            set
            {
                _contentSizeChangedAction = value;
                // Hooks or unhooks at once. When no child exists yet, SetupStackView or
                // SetupContentView hooks it later.
                UpdateContentSizeMeasuring();
            }
        }

        public Size ContentSize { get; set; } = Size.Empty;

        private Size _sizeChangeObserver = Size.Empty;

        /// <summary>Fades the scroll view itself (as a view) to the alpha.</summary>
        public void FadeAlphaTo(float alphaTo) => AndroidViewExtensions.FadeAlphaTo(this, alphaTo);

        public NestedScrollViewExtended(Context context) : base(context)
        {
            _scrollStoppeHandler = new Handler(Android.OS.Looper.MainLooper);
        }

        private void UpdateContentSizeMeasuring()
        {
            // ContentView wins when both children exist.
            var view = (View)ContentView ?? (View)StackView;
            if (view != null)
            {
                if (_contentSizeChangedAction != null)
                {
                    // Assigning a callback again adds the listener again. The size comparison in
                    // MeasureContentSize still reports each new size once.
                    view.ViewTreeObserver.GlobalLayout += MeasureContentSize;
                }
                else
                {
                    view.ViewTreeObserver.GlobalLayout -= MeasureContentSize;
                }
            }
        }

        private void MeasureContentSize(object sender, EventArgs e)
        {
            var view = (View)ContentView ?? (View)StackView;
            var currentOwnSize = view.ActualSize();

            // Example: the first layout at 1080x2400 differs from Size.Empty and is reported. A
            // later layout at 1080x2400 is not.
            if (currentOwnSize.Width != _sizeChangeObserver.Width || currentOwnSize.Height != _sizeChangeObserver.Height)
            {
                _sizeChangeObserver = currentOwnSize;
                ContentSize = new Size(_sizeChangeObserver.Width, _sizeChangeObserver.Height);
                _contentSizeChangedAction?.Invoke(ContentSize);
            }
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            // Goes through the property setter, so the listener is taken off the child's tree
            // observer.
            ContentSizeChanged = null;
        }

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            // Exact match with the largest offset. Example: a child 3000 high in a view 2000 high
            // is at its end when t is 1000. Assumes a child exists.
            if (t == GetChildAt(0).MeasuredHeight - MeasuredHeight)
            {
                OnScrolledToEnd?.Invoke(this, EventArgs.Empty);
            }

            if (ScrollStartedInDirection != null)
            {
                // Each further event pushes the stop timer back. The scroll counts as stopped only
                // after 150 ms with no events.
                if (_isScrolling)
                {
                    _scrollStoppeHandler.RemoveCallbacks(HandleScrollStopped);
                    _scrollStoppeHandler.PostDelayed(HandleScrollStopped, 150);
                }
                else
                {
                    // Direction comes from the first event only. The stop timer is armed here too,
                    // so a single-event scroll is also marked as stopped after 150 ms.
                    HandleScrollStarted(t > oldt ? Direction.Down : Direction.Up);
                    _scrollStoppeHandler.PostDelayed(HandleScrollStopped, 150);
                }
            }
        }

        /// <summary>
        /// True from a scroll's first event until the stop timer fires; only HandleScrollStarted
        /// and HandleScrollStopped change it.
        /// </summary>
        bool _isScrolling = false;
        private void HandleScrollStarted(Direction direction)
        {
            System.SSLogger.Log($"ScrollViewExtended ## Scroll started: {direction}");
            _isScrolling = true;
            ScrollStartedInDirection?.Invoke(direction);
        }

        private void HandleScrollStopped()
        {
            System.SSLogger.Log($"ScrollViewExtended ## Scroll stopped");
            _isScrolling = false;
        }

        public View AddStackedSubview(View view)
        {
            if (StackView == null)
            {
                SetupStackView();
            }
            StackView.AddView(view);
            return view;
        }


        public View AddStackedSubview(View view, int width, int height)
        {
            if (StackView == null)
            {
                SetupStackView();
            }
            StackView.AddView(view);
            // The linear layout parameters are set after the view is added to the stack.
            view.SetLinearLayoutParameters(width, height);
            return view;
        }

        public View InsertStackedSubview(View view, int stackIndex)
        {
            if (StackView == null)
            {
                SetupStackView();
            }

            // An index past the child count adds nothing, yet the view is still returned.
            if(stackIndex <= StackView.ChildCount)
            	StackView.AddView(view, stackIndex);

            return view;
        }

        public FrameLayout AddStackedSpacer(int size)
        {
            if (StackView == null)
            {
                SetupStackView();
            }
            return StackView.AddSpacerView(size);
        }

        public FrameLayout AddStackedSpacer(int size, Android.Graphics.Color color)
        {
            if (StackView == null)
            {
                SetupStackView();
            }
            return StackView.AddSpacerView(size, color);
        }

        public void UpdateBottomFill(Android.Graphics.Color color)
        {
            if (StackView == null)
            {
                // Without a stack there is nothing to append the fill views to.
                return;
            }

            // Stretches the stack to at least the view's height, so the weighted bottom fill has
            // room to grow.
            FillViewport = true;
            if (_bottomFillHeight == -1)
            {
                _bottomFillHeight = PaddingBottom;
            }

            // Moves bottom padding into the stack as a coloured view of the same height. Example:
            // padding 48 becomes a 48-high replacement, and the padding becomes 0. On later calls
            // the padding is 0, so the replacement's stored height is used.
            if (PaddingBottom > 0 || _bottomFillPaddingReplacement != null)
            {
                var replacementHeight = PaddingBottom > 0 ? PaddingBottom : _bottomFillPaddingReplacement.LayoutParameters.Height;
                // Removing and re-adding keeps the replacement after any views stacked since the
                // last call.
                _bottomFillPaddingReplacement?.RemoveFromSuperview();
                _bottomFillPaddingReplacement = _bottomFillPaddingReplacement ?? new View(Context);
                _bottomFillPaddingReplacement.SetBackgroundColor(color);
                _bottomFillPaddingReplacement.SetLinearLayoutParameters(LP.MatchParent, replacementHeight);
                StackView.AddView(_bottomFillPaddingReplacement);

                // Padding is zeroed after being moved, so a later call reuses the replacement at
                // its existing height.
                SetPadding(PaddingLeft, PaddingTop, PaddingRight, 0);
            }
            else if (_bottomFillPaddingReplacement != null && _bottomFillPaddingReplacement.Parent != null)
            {
                _bottomFillPaddingReplacement.RemoveFromSuperview();
                _bottomFillPaddingReplacement.Dispose();
                _bottomFillPaddingReplacement = null;
            }

            if (_bottomFill == null)
            {
                _bottomFill = new View(Context);
            }
            else
            {
                // Removed and re-added so the fill stays the stack's last child.
                _bottomFill?.RemoveFromSuperview();
            }

            _bottomFill.SetBackgroundColor(color);
            // Height 0 with weight 1 lets the fill take whatever height the stack has left below
            // its other children.
            _bottomFill.SetLinearLayoutParameters(LP.MatchParent, 0, 1);
            StackView.AddView(_bottomFill);
        }

        private void SetupStackView()
        {
            // Reads the StackView* properties now. Later changes to them do not reach an existing
            // stack.
            StackView = new LinearLayout(Context);
            StackView.SetGravity(StackViewAlignment);
            StackView.SetSpacing(StackViewSpacing);
            StackView.SetClipChildren(ClipChildren);
            // Cast from the property's Orientation type to the widget's.
            StackView.Orientation = (Android.Widget.Orientation)StackViewAxis;
            StackView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);

            AddView(StackView);

            // StackView is already set here, so AddStackedSpacer does not run the setup again.
            if (StackViewStartSpacerSize > 0)
            {
                AddStackedSpacer(StackViewStartSpacerSize);
            }

            // A callback set before the child existed found no view to hook; it is hooked now.
            if (_contentSizeChangedAction != null)
            {
                UpdateContentSizeMeasuring();
            }
        }

        public void RemoveAllStackedSubviews()
        {
            StackView?.RemoveAllViews();
        }

        public View AddContentSubview(View view)
        {
            if (ContentView == null)
            {
                SetupContentView();
            }
            // Add gives the view a generated id when it has none, as constraints on it need one.
            ContentView.Add(view);
            return view;
        }

        private void SetupContentView()
        {
            ContentView = new SSConstraintLayout(Context);
            ContentView.SetClipChildren(ClipChildren);
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);

            AddView(ContentView);

            if (_contentSizeChangedAction != null)
            {
                UpdateContentSizeMeasuring();
            }
        }

        /// <summary>
        /// The interface's Context is answered with the view's own Context.
        /// </summary>
        Context IScrollViewExtended.Context => Context;
    }
}
