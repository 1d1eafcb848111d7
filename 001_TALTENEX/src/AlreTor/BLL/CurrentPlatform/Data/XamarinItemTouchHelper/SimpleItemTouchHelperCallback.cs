// The touch helper's callback that hands row drags and swipes to an IItemTouchHelperAdapter.
using AndroidX.RecyclerView.Widget;

namespace AlreTor.BLL.CurrentPlatform.Data.XamarinItemTouchHelper
{
    public class SimpleItemTouchHelperCallback : ItemTouchHelper.Callback
    {
        readonly IItemTouchHelperAdapter _adapter;
        /// <summary>
        /// Both flags start false, so rows can neither be swiped nor dragged until the setters
        /// enable them.
        /// </summary>
        bool _itemViewSwipeEnabled;
        bool _longPressDragEnabled;

        public SimpleItemTouchHelperCallback(IItemTouchHelperAdapter adapter)
        {
            // The adapter receives every move and dismiss this callback sees.
            _adapter = adapter;
        }

        public void SetItemViewSwipeEnabled(bool enabled) => _itemViewSwipeEnabled = enabled;

        public void SetLongPressDragEnabled(bool enabled) => _longPressDragEnabled = enabled;

        public virtual bool IsItemViewSwipeEnabled => _itemViewSwipeEnabled;

        public virtual bool IsLongPressDragEnabled => _longPressDragEnabled;

        /// <summary>Up and down drags and sideways swipes, each only when enabled.</summary>
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            // With drag on and swipe off the flags are Up|Down and 0: rows reorder vertically but
            // cannot be swiped away.
            int dragFlags = _longPressDragEnabled ? ItemTouchHelper.Up | ItemTouchHelper.Down : 0;
            int swipeFlags = _itemViewSwipeEnabled ? ItemTouchHelper.Start | ItemTouchHelper.End : 0;
            // Packs both flag sets into the single int the helper reads.
            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        /// <summary>
        /// Passes both rows' adapter positions; the adapter's answer tells the helper whether the
        /// move took place.
        /// </summary>
        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
            => _adapter.OnItemMove(viewHolder.AdapterPosition, target.AdapterPosition);

        /// <summary>
        /// Left or Start swipes map to Left; every other direction, End included, maps to Right.
        /// </summary>
        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
            => _adapter.OnItemDismiss(viewHolder.AdapterPosition,
                direction == ItemTouchHelper.Left || direction == ItemTouchHelper.Start ? HorizontalDirection.Left : HorizontalDirection.Right);
    }
}
