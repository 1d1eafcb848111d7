// Plain stand-in (stubs/) for AndroidX: a recycler view asks its adapter for all of its rows (one
// holder per row, created and bound by the adapter) and holds their views as children; a change
// notice from the adapter rebuilds them, and so does the first layout pass after the adapter is set; a layout pass
// lays the rows out one after another. Nothing scrolls or draws.
using System;
using System.Collections.Generic;

namespace AndroidX.RecyclerView.Widget
{
    public partial class RecyclerView : Android.Views.ViewGroup
    {
        public const int NoPosition = -1;
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;
        public const int Horizontal = 0;
        public const int Vertical = 1;

        readonly List<ViewHolder> holders = new List<ViewHolder>();
        readonly List<ItemDecoration> decorations = new List<ItemDecoration>();
        readonly List<OnScrollListener> scrollListeners = new List<OnScrollListener>();
        Adapter adapter;
        LayoutManager layoutManager;

        public RecyclerView(Android.Content.Context context) : base(context) { }

        public RecyclerView(Android.Content.Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// defStyle is ignored here.
        /// </summary>
        public RecyclerView(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyle) : base(context, attrs) { }

        protected RecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Never set here, so it stays ScrollStateIdle and no listener hears OnScrollStateChanged.
        /// </summary>
        public int ScrollState { get; private set; }

        public bool HasFixedSize { get; set; }

        public void SetHasFixedSize(bool hasFixedSize) => HasFixedSize = hasFixedSize;

        /// <summary>
        /// Starts null here, where AndroidX starts with a DefaultItemAnimator.
        /// </summary>
        ItemAnimator itemAnimator;

        public ItemAnimator GetItemAnimator() => itemAnimator;

        public void SetItemAnimator(ItemAnimator animator) => itemAnimator = animator;

        public IReadOnlyList<ItemDecoration> ItemDecorations => decorations;

        public Adapter GetAdapter() => adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            // The old adapter is only unhooked here, where AndroidX also calls its
            // OnDetachedFromRecyclerView.
            if (this.adapter != null)
                this.adapter.Attached.Remove(this);
            this.adapter = adapter;
            adapter?.Attached.Add(this);
            adapter?.OnAttachedToRecyclerView(this);
            Rebuild();
            // The first layout pass comes after the work now running: it shows the rows the
            // adapter holds by then, notified or not.
            Android.OS.Looper.MainLooper.Enqueue(() => { if (this.adapter == adapter && holders.Count != (adapter?.ItemCount ?? 0)) Rebuild(); }, 0);
        }

        public LayoutManager GetLayoutManager() => layoutManager;

        // The layout pass on the frame after the view comes into a window or asks for a layout: rows
        // that no longer match the adapter's count (items replaced with no notice) are asked again.
        bool layoutPending;

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            RequestLayout();
        }

        public override void RequestLayout()
        {
            base.RequestLayout();
            if (layoutPending)
                return;
            layoutPending = true;
            Post(() =>
            {
                layoutPending = false;
                if (adapter != null && adapter.ItemCount != holders.Count)
                    Rebuild();
            });
        }

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            // The old manager keeps this list as its RecyclerView, where AndroidX detaches it and
            // asks for a layout.
            layoutManager = layout;
            if (layout != null)
                layout.RecyclerView = this;
        }

        // Adding or removing a decoration asks for a layout, as on Android.
        public void AddItemDecoration(ItemDecoration decor)
        {
            decorations.Add(decor);
            RequestLayout();
        }

        public void RemoveItemDecoration(ItemDecoration decor)
        {
            decorations.Remove(decor);
            RequestLayout();
        }

        public void AddOnScrollListener(OnScrollListener listener) => scrollListeners.Add(listener);

        public void RemoveOnScrollListener(OnScrollListener listener) => scrollListeners.Remove(listener);

        public void ClearOnScrollListeners() => scrollListeners.Clear();

        public event EventHandler<ScrollEventArgs> ScrollChange;

        public virtual void OnScrollStateChanged(int state) { }

        public virtual void OnScrolled(int dx, int dy) { }

        /// <summary>Moves to the row: nothing scrolls, so this tells the scroll listeners the row is reached at once.</summary>
        public virtual void ScrollToPosition(int position)
        {
            if (adapter == null || position < 0 || position >= adapter.ItemCount)
                return;
            ReportScroll(0, 0);
        }

        public virtual void SmoothScrollToPosition(int position) => ScrollToPosition(position);

        /// <summary>Nothing animates: the scroll happens at once.</summary>
        public void SmoothScrollBy(int dx, int dy) => ScrollBy(dx, dy);

        /// <summary>
        /// Both values are reported as given, where AndroidX scrolls only along axes the layout
        /// manager can scroll and reports what was consumed.
        /// </summary>
        public override void ScrollBy(int x, int y)
        {
            base.ScrollBy(x, y);
            ReportScroll(x, y);
        }

        void ReportScroll(int dx, int dy)
        {
            OnScrolled(dx, dy);
            // Listeners hear in the order they were added, where AndroidX calls them from the last
            // added back.
            foreach (var l in scrollListeners.ToArray())
                l.OnScrolled(this, dx, dy);
            ScrollChange?.Invoke(this, new ScrollEventArgs(dx, dy));
        }

        public ViewHolder FindViewHolderForAdapterPosition(int position)
            => position >= 0 && position < holders.Count ? holders[position] : null;

        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);

        public int GetChildAdapterPosition(Android.Views.View child) => holders.FindIndex(h => h.ItemView == child);

        public int GetChildLayoutPosition(Android.Views.View child) => GetChildAdapterPosition(child);

        /// <summary>
        /// A view that is not a row gives null here, where AndroidX throws for a view with another
        /// parent.
        /// </summary>
        public ViewHolder GetChildViewHolder(Android.Views.View child) => holders.Find(h => h.ItemView == child);

        /// <summary>
        /// A layout pass lays out the rows the adapter has by then (rows given before the first layout
        /// show without a notify; a pager's own list keeps its pages), one after another along the
        /// list: as a layout manager measures them, a row that matches the list along it takes the
        /// list's size, any other is as long as it wants (the list scrolls).
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            if (adapter != null && adapter.ItemCount != holders.Count && Parent is not AndroidX.ViewPager2.Widget.ViewPager2)
                Rebuild();
            var horizontal = layoutManager?.CanScrollHorizontally() == true;
            int along = 0, across = 0;
            foreach (var child in LaidOutChildren)
            {
                var lp = child.LayoutParameters ?? GenerateDefaultLayoutParams();
                var m = lp as MarginLayoutParams;
                var free = MeasureSpec.MakeMeasureSpec(0, Android.Views.MeasureSpecMode.Unspecified);
                if (horizontal)
                    MeasureChildWithMargins(child, lp.Width == LayoutParams.MatchParent ? widthMeasureSpec : free, 0, heightMeasureSpec, 0);
                else
                    MeasureChildWithMargins(child, widthMeasureSpec, 0, lp.Height == LayoutParams.MatchParent ? heightMeasureSpec : free, 0);
                int width = child.MeasuredWidth + (m?.LeftMargin ?? 0) + (m?.RightMargin ?? 0), height = child.MeasuredHeight + (m?.TopMargin ?? 0) + (m?.BottomMargin ?? 0);
                along += horizontal ? width : height;
                across = System.Math.Max(across, horizontal ? height : width);
            }
            SetMeasuredDimension(ResolveSize(System.Math.Max((horizontal ? along : across) + PaddingLeft + PaddingRight, MinimumWidth), widthMeasureSpec),
                ResolveSize(System.Math.Max((horizontal ? across : along) + PaddingTop + PaddingBottom, MinimumHeight), heightMeasureSpec));
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b) => LayoutInLine(layoutManager?.CanScrollHorizontally() != true);

        /// <summary>The rows again from the adapter: each row's holder is created and bound anew.</summary>
        internal void Rebuild()
        {
            foreach (var holder in holders)
            {
                holder.Position = NoPosition;
                RemoveView(holder.ItemView);
                // Called for every old row, whether the list is in a window or not; holders are
                // dropped rather than pooled, so OnViewRecycled is never called and each row gets
                // a new holder.
                adapter?.OnViewDetachedFromWindow(holder);
            }
            holders.Clear();
            if (adapter == null)
                return;
            for (int position = 0; position < adapter.ItemCount; position++)
            {
                var viewType = adapter.GetItemViewType(position);
                var holder = adapter.OnCreateViewHolder(this, viewType);
                holder.ItemViewType = viewType;
                holder.Position = position;
                adapter.OnBindViewHolder(holder, position);
                holders.Add(holder);
                if (!(holder.ItemView.LayoutParameters is LayoutParams lp))
                    holder.ItemView.LayoutParameters = lp = holder.ItemView.LayoutParameters == null
                        ? new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent)
                        : new LayoutParams(holder.ItemView.LayoutParameters);
                lp.Holder = holder;
                if (holder.ItemView.Parent is Android.Views.ViewGroup oldParent)
                    oldParent.RemoveView(holder.ItemView);
                AddView(holder.ItemView);
                if (IsAttachedToWindow)
                    adapter.OnViewAttachedToWindow(holder);
            }
        }

        /// <summary>One row again from the adapter: its holder is bound anew.</summary>
        internal void RebindItem(int position)
        {
            if (adapter == null || position < 0 || position >= holders.Count)
                return;
            // Rebinds through the two-argument overload, so no payload reaches the three-argument
            // one.
            adapter.OnBindViewHolder(holders[position], position);
        }

        public partial class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(int dx, int dy)
            {
                Dx = dx;
                Dy = dy;
            }

            public int Dx { get; }

            public int Dy { get; }
        }

        public abstract partial class Adapter : Java.Lang.Object
        {
            public virtual bool OnFailedToRecycleView(Java.Lang.Object holder) => false;

            public virtual void OnViewAttachedToWindow(Java.Lang.Object holder) { }

            public virtual void OnViewDetachedFromWindow(Java.Lang.Object holder) { }

            internal readonly List<RecyclerView> Attached = new List<RecyclerView>();

            protected Adapter() { }

            protected Adapter(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => NoPosition;

            public bool HasStableIds { get; set; }

            public abstract ViewHolder OnCreateViewHolder(Android.Views.ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView) { }

            public virtual void OnViewRecycled(Java.Lang.Object holder) { }

            public void NotifyDataSetChanged()
            {
                foreach (var rv in Attached.ToArray())
                    rv.Rebuild();
            }

            public void NotifyItemChanged(int position)
            {
                foreach (var rv in Attached.ToArray())
                    rv.RebindItem(position);
            }

            /// <summary>
            /// The payload is dropped here.
            /// </summary>
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemChanged(position);

            /// <summary>
            /// Every range, insert, remove or move notice rebuilds all rows here, not only the ones
            /// named.
            /// </summary>
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemInserted(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeInserted(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemRemoved(int position) => NotifyDataSetChanged();

            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => NotifyDataSetChanged();

            public void NotifyItemMoved(int fromPosition, int toPosition) => NotifyDataSetChanged();
        }

        public abstract partial class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(Android.Views.View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            public Android.Views.View ItemView { get; }

            internal int Position { get; set; } = NoPosition;

            /// <summary>
            /// All positions are the one index here, where AndroidX can report different ones while
            /// updates are pending.
            /// </summary>
            public int AdapterPosition => Position;

            public int BindingAdapterPosition => Position;

            public int AbsoluteAdapterPosition => Position;

            public int LayoutPosition => Position;

            public int ItemViewType { get; internal set; }

            public bool IsRecyclable { get; private set; } = true;

            /// <summary>
            /// A plain flag here, where AndroidX counts the calls so that each false needs a
            /// matching true.
            /// </summary>
            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
        }

        public abstract partial class LayoutManager : Java.Lang.Object
        {
            public int GetPosition(Android.Views.View view) => RecyclerView?.GetChildLayoutPosition(view) ?? NoPosition;

            /// <summary>Nothing scrolls here, so there is no scroll position to keep.</summary>
            public virtual Android.OS.IParcelable OnSaveInstanceState() => null;

            public virtual void OnRestoreInstanceState(Android.OS.IParcelable state) { }

            public RecyclerView RecyclerView { get; internal set; }

            public int ChildCount => RecyclerView?.ChildCount ?? 0;

            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;

            public Android.Views.View GetChildAt(int index) => RecyclerView?.GetChildAt(index);

            public virtual Android.Views.View FindViewByPosition(int position)
                => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;

            public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollToPosition(position);

            public virtual void SmoothScrollToPosition(RecyclerView recyclerView, State state, int position) => recyclerView?.ScrollToPosition(position);

            public virtual bool CanScrollVertically() => false;

            public virtual bool CanScrollHorizontally() => false;
        }

        public partial class LayoutParams : MarginLayoutParams
        {
            internal ViewHolder Holder { get; set; }

            public int ViewAdapterPosition => Holder?.AdapterPosition ?? NoPosition;

            public LayoutParams(int width, int height) : base(width, height) { }

            public LayoutParams(Android.Views.ViewGroup.LayoutParams source) : base(source) { }
        }

        public partial class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        public abstract partial class ItemDecoration : Java.Lang.Object
        {
            public virtual void GetItemOffsets(Android.Graphics.Rect outRect, Android.Views.View view, RecyclerView parent, State state) { }

            public virtual void OnDraw(Android.Graphics.Canvas c, RecyclerView parent, State state) { }

            public virtual void OnDrawOver(Android.Graphics.Canvas c, RecyclerView parent, State state) { }
        }

        public abstract partial class ItemAnimator : Java.Lang.Object
        {
        }

        public abstract partial class OnFlingListener : Java.Lang.Object
        {
            public abstract bool OnFling(int velocityX, int velocityY);
        }

        public abstract partial class OnScrollListener : Java.Lang.Object
        {
            public virtual void OnScrollStateChanged(RecyclerView recyclerView, int newState) { }

            public virtual void OnScrolled(RecyclerView recyclerView, int dx, int dy) { }
        }
    }

    public partial class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Android.Content.Context context) : this(context, Vertical, false) { }

        public LinearLayoutManager(Android.Content.Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public int Orientation { get; set; }

        public bool ReverseLayout { get; set; }

        public bool StackFromEnd { get; set; }

        public override bool CanScrollVertically() => Orientation == Vertical;

        public override bool CanScrollHorizontally() => Orientation == Horizontal;

        /// <summary>Nothing scrolls: the first row is the first shown (NoPosition without rows).</summary>
        public int FindFirstVisibleItemPosition() => ItemCount > 0 ? 0 : RecyclerView.NoPosition;

        public int FindFirstCompletelyVisibleItemPosition() => FindFirstVisibleItemPosition();

        public int FindLastVisibleItemPosition() => ItemCount - 1;

        public int FindLastCompletelyVisibleItemPosition() => ItemCount - 1;

        public void ScrollToPositionWithOffset(int position, int offset) => ScrollToPosition(position);
    }

    public partial class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Android.Content.Context context, int spanCount) : base(context)
        {
            SpanCount = spanCount;
        }

        public GridLayoutManager(Android.Content.Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        /// <summary>
        /// OnMeasure stacks every row one after another, so SpanCount has no effect on the measured
        /// size.
        /// </summary>
        public int SpanCount { get; set; }
    }

    public partial class StaggeredGridLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public StaggeredGridLayoutManager(int spanCount, int orientation)
        {
            SpanCount = spanCount;
            Orientation = orientation;
        }

        public int SpanCount { get; set; }

        /// <summary>
        /// CanScrollVertically and CanScrollHorizontally are not overridden, so both stay false
        /// whatever the orientation, and OnMeasure treats the list as vertical.
        /// </summary>
        public int Orientation { get; set; }
    }

    public partial class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        /// <summary>
        /// Nothing is drawn and no offset is given, where AndroidX draws the theme's list divider;
        /// an orientation other than 0 or 1 is kept here, though AndroidX throws.
        /// </summary>
        public DividerItemDecoration(Android.Content.Context context, int orientation)
        {
            Orientation = orientation;
        }

        public int Orientation { get; }
    }
}
