/*
 * Lets the user reorder a list of items and hands back the new order when the page closes. The
 * adapter holds the same List instance as Items, so drags and swipes made through TouchCallback
 * change Items directly. ViewDidLoad sorts once and builds the title, the summary and the list.
 * ViewWillClose renumbers the priorities and calls OnClose. OnDelete is never set from the page
 * request; it must be assigned directly to enable swiping.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.Sortable;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.UI;
using static System.AppPageManager;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.SortableList;

/// <summary>
/// Shows the items in their Priority order. A long press drags a row to a new place; a swipe to
/// the right deletes it when OnDelete is set. On close OnClose gets the items in the new order,
/// each with Priority set to its position from 1.
/// </summary>
[Page("SortableListPage")]
public class SortableListFragment : FragmentBase
{
    public string Title { get; set; }
    public string Summary { get; set; }
    public List<SortableItem> Items { get; set; } = new();
    public Action<List<SortableItem>> OnClose { get; set; }
    public Action<int> OnDelete { get; set; }

    public SortableListFragment() : base(PageMode.Presented)
    {
        PageBackgroundColor = StyleManager.AppColor.White.Color;
    }

    public SortableListFragment(SortableListPageRequest pageRequest) : this()
    {
        Title = pageRequest.PageTitle;
        Summary = pageRequest.PageSubtitle;
        // A missing list becomes an empty one, so ViewDidLoad and ViewWillClose never see null
        // Items.
        Items = pageRequest.Sortables ?? new();
        OnClose = pageRequest.OnClose;
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // Sorts ascending by Priority, in place. List.Sort is not stable, so items with equal
        // Priority can come out in any order relative to each other.
        Items.Sort((a, b) => a.Priority.CompareTo(b.Priority));

        var stack = new LinearLayout(Context) { Orientation = Orientation.Vertical };
        // Padding on the top and sides only; the list runs to the bottom edge.
        stack.SetPadding(15.Px(), 15.Px(), 15.Px(), 0);
        SafeView.AddView(stack, new ViewGroup.LayoutParams(LP.MatchParent, LP.MatchParent));

        var titleLabel = LabelFactory.Create(Context, MontserratFontWeight.Bold, StyleManager.AppFont.H2.Size, true);
        titleLabel.Text = Title;
        stack.AddView(titleLabel);

        var summaryLabel = LabelFactory.Create(Context, MontserratFontWeight.Regular, StyleManager.AppFont.Body.Size, true);
        summaryLabel.Text = Summary;
        stack.AddView(summaryLabel);
        stack.AddSpacerView(10.Px());

        var recyclerView = new RecyclerView(Context);
        recyclerView.SetLayoutManager(new LinearLayoutManager(Context));
        var adapter = new SortableAdapter(Items);
        recyclerView.SetAdapter(adapter);
        // Height 0 with weight 1 makes the list fill whatever height is left under the title and
        // summary.
        stack.AddView(recyclerView, new LinearLayout.LayoutParams(LP.MatchParent, 0, 1f));

        // Long-press dragging and swiping are both handled by TouchCallback; the adapter only
        // changes the list and announces the change.
        new ItemTouchHelper(new TouchCallback(this, adapter)).AttachToRecyclerView(recyclerView);
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();

        // Positions are written back from 1. Priorities 5, 2 and 9 sort to 2, 5, 9 and are
        // renumbered 1, 2, 3. Items removed by swiping are no longer in the list, so no gaps are
        // left.
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].Priority = i + 1;
        }
        OnClose?.Invoke(Items);
    }

    private class SortableAdapter(List<SortableItem> items) : RecyclerView.Adapter
    {
        public override int ItemCount => items.Count;

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            => new RowHolder(parent.Context);

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            => ((RowHolder)holder).Bind(items[position]);

        /// <summary>
        /// Removing first and then inserting at `to` leaves the item at the target position. Moving
        /// from 0 to 2 in [A, B, C, D] gives [B, C, A, D]. NotifyItemMoved lets the list animate
        /// the move without rebinding every row.
        /// </summary>
        public void Move(int from, int to)
        {
            var item = items[from];
            items.RemoveAt(from);
            items.Insert(to, item);
            NotifyItemMoved(from, to);
        }

        /// <summary>
        /// Removes the item from the shared list, tells the list view, and returns the item so its
        /// Id can be reported.
        /// </summary>
        public SortableItem RemoveAt(int position)
        {
            var item = items[position];
            items.RemoveAt(position);
            NotifyItemRemoved(position);
            return item;
        }
    }

    private class RowHolder : RecyclerView.ViewHolder
    {
        readonly FDKCircularImageView _image;
        readonly FDKLabel _title;
        readonly FDKLabel _details;

        /// <summary>
        /// Builds the row layout here, because the base ViewHolder constructor needs the root view
        /// before the children can be added.
        /// </summary>
        public RowHolder(Context context) : this(new LinearLayout(context) { Orientation = Orientation.Horizontal })
        {
        }

        private RowHolder(LinearLayout row) : base(row)
        {
            var context = row.Context;
            row.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent);
            row.SetGravity(GravityFlags.CenterVertical);
            row.SetPadding(0, 8.Px(), 0, 8.Px());

            _image = new FDKCircularImageView(context, 30.Px(), false, false, null);
            row.AddView(_image);
            row.AddSpacerView(10.Px());

            var texts = new LinearLayout(context) { Orientation = Orientation.Vertical };
            // Width 0 with weight 1 lets the text column take the row's width left over beside the
            // image.
            row.AddView(texts, new LinearLayout.LayoutParams(0, LP.WrapContent, 1f));
            _title = LabelFactory.Create(context, true);
            texts.AddView(_title);
            _details = LabelFactory.Create(context, true);
            texts.AddView(_details);
        }

        public void Bind(SortableItem item)
        {
            _title.Text = item.Title;
            if (item.TitleFontSize > 0)
                _title.SetTextSize(Android.Util.ComplexUnitType.Dip, item.TitleFontSize);

            // Details are shown one per line. A null or empty list hides the label, because a null
            // Count is not greater than 0.
            _details.Text = item.Details != null ? string.Join("\n", item.Details) : "";
            _details.Visibility = item.Details?.Count > 0 ? ViewStates.Visible : ViewStates.Gone;
            if (item.DetailsFontSize > 0)
                _details.SetTextSize(Android.Util.ComplexUnitType.Dip, item.DetailsFontSize);

            // Visibility is set on every bind, so a recycled holder does not keep the last item's
            // image. The image size comes from LeftImageSize, converted to pixels.
            _image.Visibility = item.LeftImage != null ? ViewStates.Visible : ViewStates.Gone;
            _image.LayoutParameters = new LinearLayout.LayoutParams(((int)item.LeftImageSize).Px(), ((int)item.LeftImageSize).Px());
            if (item.LeftImage != null)
                _image.SetImageReference(item.LeftImage);
        }
    }

    private class TouchCallback(SortableListFragment fragment, SortableAdapter adapter) : ItemTouchHelper.Callback
    {
        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            => MakeMovementFlags(ItemTouchHelper.Up | ItemTouchHelper.Down, fragment.OnDelete != null ? ItemTouchHelper.Right : 0);

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target)
        {
            adapter.Move(viewHolder.AdapterPosition, target.AdapterPosition);
            // Returning true accepts the move, so the drag keeps going across rows.
            return true;
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction)
        {
            var item = adapter.RemoveAt(viewHolder.AdapterPosition);
            // The row is removed from the list first, and then OnDelete receives the removed
            // item's Id.
            fragment.OnDelete?.Invoke(item.Id);
        }
    }
}
