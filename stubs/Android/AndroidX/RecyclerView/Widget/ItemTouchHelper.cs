// Plain stand-in (stubs/) for AndroidX's recycler view helpers: swipe and drag (the callback is kept and asked when a row is swiped),
// snapping (nothing scrolls by flinging here, so a snap is asked for by no one but the app) and orientation measures of laid-out rows.
namespace AndroidX.RecyclerView.Widget
{
    public partial class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        public ItemTouchHelper(Callback callback) { TouchCallback = callback; }

        public Callback TouchCallback { get; }

        public RecyclerView RecyclerView { get; private set; }

        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            // Attaching to the same list again removes and re-adds the decoration here, where
            // AndroidX returns at once in that case.
            RecyclerView?.RemoveItemDecoration(this);
            RecyclerView = recyclerView;
            recyclerView?.AddItemDecoration(this);
        }

        /// <summary>A swipe of the row in the given direction, as a finger would make it: the callback hears of it if it allows that direction.</summary>
        public bool Swipe(RecyclerView.ViewHolder viewHolder, int direction)
        {
            int flags = TouchCallback.GetMovementFlags(RecyclerView, viewHolder);
            // Start and End are not turned into Left or Right for the layout direction as AndroidX
            // does, so only the exact bits match.
            if ((((flags >> 8) & 0xff) & direction) == 0)
                return false;
            TouchCallback.OnSwiped(viewHolder, direction);
            return true;
        }

        public abstract partial class Callback : Java.Lang.Object
        {
            public static int MakeMovementFlags(int dragFlags, int swipeFlags)
                => MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);

            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder) { }

            public virtual void OnChildDraw(global::Android.Graphics.Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive) { }
        }
    }

    public abstract partial class SnapHelper : RecyclerView.OnFlingListener
    {
        public RecyclerView RecyclerView { get; private set; }

        public virtual void AttachToRecyclerView(RecyclerView recyclerView) => RecyclerView = recyclerView;

        public abstract int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, global::Android.Views.View targetView);

        public abstract global::Android.Views.View FindSnapView(RecyclerView.LayoutManager layoutManager);

        public abstract int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY);

        /// <summary>
        /// Always false here, where AndroidX snaps and returns true when the fling is fast enough
        /// and a target position is found.
        /// </summary>
        public override bool OnFling(int velocityX, int velocityY) => false;
    }

    public partial class PagerSnapHelper : SnapHelper
    {
        /// <summary>
        /// Always zero on both axes here, where AndroidX gives the distance that centres the view.
        /// </summary>
        public override int[] CalculateDistanceToFinalSnap(RecyclerView.LayoutManager layoutManager, global::Android.Views.View targetView) => new int[2];

        public override global::Android.Views.View FindSnapView(RecyclerView.LayoutManager layoutManager)
            => layoutManager is LinearLayoutManager l ? layoutManager.FindViewByPosition(l.FindFirstVisibleItemPosition()) : null;

        public override int FindTargetSnapPosition(RecyclerView.LayoutManager layoutManager, int velocityX, int velocityY)
            => layoutManager is LinearLayoutManager l ? l.FindFirstVisibleItemPosition() : RecyclerView.NoPosition;
    }

    /// <summary>Edges and sizes of laid-out rows along one axis: nothing lays out here, so each is the view's own size from 0.</summary>
    public abstract partial class OrientationHelper : Java.Lang.Object
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        readonly bool horizontal;

        OrientationHelper(RecyclerView.LayoutManager layoutManager, bool horizontal) { LayoutManager = layoutManager; this.horizontal = horizontal; }

        sealed class Helper : OrientationHelper
        {
            public Helper(RecyclerView.LayoutManager layoutManager, bool horizontal) : base(layoutManager, horizontal) { }
        }

        public RecyclerView.LayoutManager LayoutManager { get; }

        public static OrientationHelper CreateHorizontalHelper(RecyclerView.LayoutManager layoutManager) => new Helper(layoutManager, true);

        public static OrientationHelper CreateVerticalHelper(RecyclerView.LayoutManager layoutManager) => new Helper(layoutManager, false);

        public int StartAfterPadding => 0;

        /// <summary>
        /// The whole width or height here, where AndroidX subtracts the padding.
        /// </summary>
        public int TotalSpace => LayoutManager?.RecyclerView is RecyclerView r ? (horizontal ? r.Width : r.Height) : 0;

        public int GetDecoratedStart(global::Android.Views.View view) => 0;

        public int GetDecoratedEnd(global::Android.Views.View view) => GetDecoratedMeasurement(view);

        public int GetDecoratedMeasurement(global::Android.Views.View view) => view == null ? 0 : (horizontal ? view.Width : view.Height);
    }
}
