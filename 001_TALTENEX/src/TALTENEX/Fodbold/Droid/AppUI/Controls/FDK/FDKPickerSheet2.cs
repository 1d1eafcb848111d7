/*
 * Bottom sheet that lists items in a RecyclerView, highlights the chosen row and reports its index
 * through a callback. The constructors store the items and the callback, create a default
 * FDKPickerSheetDelegate and run InitView. InitView sizes the list for a clamped number of rows
 * and installs a private adapter. Rows are created and bound through Delegate, so replacing it
 * changes how rows look; the default builds a white row with a red rounded marker behind a
 * centered label. A tap is handled by the adapter's ItemClick handler, which marks the row and
 * then invokes the callback with its position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls.FDK
{
    public class FDKPickerSheet2 : BottomSheetViewBase
    {
        private RecyclerView recyclerView;
        private LinearLayoutManager recyclerViewLayoutManager;

        /// <summary>
        /// The adapter reads Sheet.Delegate every time it creates or binds a row, so a replacement
        /// set after construction applies to rows built or rebound later.
        /// </summary>
        public FDKPickerSheetDelegate Delegate { get; set; }
        /// <summary>
        /// Used only to size the list; a row's real height comes from its view.
        /// </summary>
        public int EstimatedRowHeight { get; set; } = AlreTor.BLL.CurrentPlatform.NumberExtensions.Px(60);
        /// <summary>
        /// InitView reads the minimum and maximum once during construction. An object initializer
        /// runs after the constructor, so setting them there does not change the list height.
        /// </summary>
        public int MinimumNumberOfRowsDisplayed { get; set; } = 1;
        public int MaximumNumberOfRowsDisplayed { get; set; } = 6;

        /// <summary>
        /// The array constructor copies into a new list. The list constructor keeps the caller's
        /// list, so later changes to it appear after ReloadData.
        /// </summary>
        List<FDKPickerSheetAdapterItem> items = new List<FDKPickerSheetAdapterItem>();
        private Action<int> selected;

        public FDKPickerSheet2(Context context, string title, FDKPickerSheetAdapterItem[] items, Action<int> selected) : base(context, title)
        {
            this.items = items.ToList();
            this.selected = selected;
            this.Delegate = new FDKPickerSheetDelegate();
            InitView();
        }

        public FDKPickerSheet2(Context context, string title, List<FDKPickerSheetAdapterItem> items, Action<int> selected) : base(context, title)
        {
            this.items = items;
            this.selected = selected;
            this.Delegate = new FDKPickerSheetDelegate();
            InitView();
        }

        protected override void InitView()
        {
            titleSize = SheetTitleSize.Small;
            
            base.InitView();

            recyclerView = new RecyclerView(Context);
            recyclerView.SetLayoutManager(recyclerViewLayoutManager = new LinearLayoutManager(Context));
            ContentView.AddView(recyclerView);
            // The height is EstimatedRowHeight times the item count, clamped between
            // MinimumNumberOfRowsDisplayed and MaximumNumberOfRowsDisplayed, plus 10.Px(). For
            // example, 0 items still reserve 1 row, 3 items reserve 3, and 10 items reserve 6 and
            // scroll.
            recyclerView.SetRelativeLayoutParameters(LP.MatchParent, EstimatedRowHeight * items.Count.Clamp(MinimumNumberOfRowsDisplayed, MaximumNumberOfRowsDisplayed) + 10.Px());
            // The adapter starts empty and holds this sheet so it can reach Delegate;
            // FillRecyclerView supplies the real items.
            recyclerView.SetAdapter(new RecyclerViewAdapter(Context, new List<FDKPickerSheetAdapterItem>()) { Sheet = this });
            FillRecyclerView();
        }

        /// <summary>
        /// Scrolls to the row and marks it without invoking the selection callback.
        /// </summary>
        public void ShowSelectedItem(int index)
        {
            recyclerViewLayoutManager.ScrollToPosition(index);
            RecyclerViewAdapter adapter = (RecyclerViewAdapter) recyclerView.GetAdapter();
            adapter.SelectedIndex = index;
            adapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Rebinds every row, for example after the shared item list has changed.
        /// </summary>
        public void ReloadData()
        {
            RecyclerViewAdapter adapter = (RecyclerViewAdapter)recyclerView.GetAdapter();
            adapter.NotifyDataSetChanged();
        }

        private void FillRecyclerView()
        {
            RecyclerViewAdapter adapter = (RecyclerViewAdapter) recyclerView.GetAdapter();
            adapter.ItemClick += (sender, position) =>
            {
                // The tapped row is highlighted at once. The callback runs 100 ms later on the
                // main thread, after the rebind request has been made.
                adapter.SelectedIndex = position;
                adapter.NotifyDataSetChanged();

                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    this.selected?.Invoke(position);
                }, 100);
            };
            // The item list is assigned after the click handler is attached.
            adapter.Items = items;
        }

        public void ShowItemDelimiters()
        {
            recyclerView.AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));
        }

        private class RecyclerViewAdapter : RecyclerViewAdapterBase<FDKPickerSheetAdapterItem>
        {
            private readonly Context context;

            public FDKPickerSheet2 Sheet { get; set; }
            /// <summary>
            /// A value of -1 means no row is selected, since no position equals it.
            /// </summary>
            public int SelectedIndex { get; set; } = -1;

            public RecyclerViewAdapter(Context context, List<FDKPickerSheetAdapterItem> items) : base(items)
            {
                this.context = context;
            }

            public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder,
                int position)
            {
                FDKPickerSheetAdapterItem item = Items[position];
                // The holder is cast to FDKPickerSheetRecyclerViewHolder, so a delegate's
                // CreateRecyclerViewHolder must return that type or a subclass. The adapter item
                // itself is passed, not its Data.
                Sheet.Delegate.BindViewHolder((FDKPickerSheetRecyclerViewHolder) holder, item, SelectedIndex == position);
            }

            public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent,
                int viewType)
            {
                // The base adapter's OnClick is passed as the row's click listener.
                return Sheet.Delegate.CreateRecyclerViewHolder(context, OnClick);
            }
        }
    }

    /// <summary>
    /// Holds virtual hooks for building and binding rows; subclasses override them to change the
    /// row views or text.
    /// </summary>
    public class FDKPickerSheetDelegate
    {
        public virtual FDKPickerSheetRecyclerViewHolderViewBase GetRecyclerViewHolderView(Context context)
        {
            return new FDKPickerSheetRecyclerViewHolderViewBase(context);
        }

        /// <summary>
        /// Wraps the view from GetRecyclerViewHolderView, so overriding only that method changes
        /// the row view and keeps the click wiring.
        /// </summary>
        public virtual AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder CreateRecyclerViewHolder(Context context,
            Action<int> clickListener)
        {
            return new FDKPickerSheetRecyclerViewHolder(GetRecyclerViewHolderView(context), clickListener);
        }

        /// <summary>
        /// The data argument is the adapter item itself, not its Data value. The default row
        /// unwraps the item and shows its Data.
        /// </summary>
        public virtual void BindViewHolder(FDKPickerSheetRecyclerViewHolder holder, object data, bool selected)
        {
            if (data is FDKPickerSheetAdapterItem adapterItem && adapterItem.Data != null)
            {
                data = adapterItem.Data;
            }

            // Strings are shown as they are, and anything else shows its type name in brackets.
            // For example, int Data shows [Int32], and an item with null Data shows
            // [FDKPickerSheetAdapterItem].
            if (data is string)
            {
                string strData = (string)data;
                holder.Label.Text = strData;
            }
            else
            {
                holder.Label.Text = "[" + data.GetType().Name + "]";
            }

            // Both branches set the visibility because a recycled holder keeps the state of the
            // row it showed before.
            if (selected)
            {
                holder.Marker.Visibility = ViewStates.Visible;
            }
            else
            {
                holder.Marker.Visibility = ViewStates.Gone;
            }
        }
    }

    public class FDKPickerSheetAdapterItem
    {
        public object Data { get; set; }

        public FDKPickerSheetAdapterItem()
        {
        }

        public FDKPickerSheetAdapterItem(object data)
        {
            this.Data = data;
        }
    }

    public class FDKPickerSheetRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder
    {
        /// <summary>
        /// Both accessors assume ItemView is an FDKPickerSheetRecyclerViewHolderViewBase, which is
        /// what the default delegate creates.
        /// </summary>
        public Android.Widget.FrameLayout Marker => (this.ItemView as FDKPickerSheetRecyclerViewHolderViewBase).SelectionMarker;
        public FDKLabel Label => (this.ItemView as FDKPickerSheetRecyclerViewHolderViewBase).Label;

        public FDKPickerSheetRecyclerViewHolder(FDKPickerSheetRecyclerViewHolderViewBase view, Action<int> listener) :
            base(view)
        {
            // AdapterPosition is read at tap time, so the listener gets the row's current position
            // even after the holder has been rebound.
            view.Click += (sender, e) => { listener(this.AdapterPosition); };
        }
    }

    public class FDKPickerSheetRecyclerViewHolderViewBase : RelativeLayout
    {
        private int controlId;

        public Android.Widget.FrameLayout SelectionMarker { get; private set; }

        public FDKLabel Label { get; private set; }

        public FDKPickerSheetRecyclerViewHolderViewBase(Context context) : base(context)
        {
            this.SetBackgroundColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.White.Color);

            // The row height is fixed and does not depend on the sheet's EstimatedRowHeight.
            this.SetRelativeLayoutParameters(LP.MatchParent, AlreTor.BLL.CurrentPlatform.NumberExtensions.Pixels(60));

            SelectionMarker = new Android.Widget.FrameLayout(context){Id = NextControlId()};
            SelectionMarker.Background =
                ShapeFactory.RoundedRect.CreateDrawable(
                    TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.CtaRed.Color, 24.Px());
            // The marker fills the row, inset by 8 at the sides and 3 at the top and bottom,
            // forming a rounded red shape behind the text.
            SelectionMarker.SetRelativeLayoutParameters(
                LP.MatchParent, LP.MatchParent,
                new Margins(8.Pixels(), 3.Pixels(), 8.Pixels(), 3.Pixels()));
            this.AddView(SelectionMarker);

            Label = new FDKLabel(context, MontserratFontWeight.Regular, 14f) {Id = NextControlId()};
            Label.SetTextColor(TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.Black.Color);
            Label.Gravity = GravityFlags.Center;
            Label.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent);
            // Added after the marker, so the label draws on top of it.
            this.AddView(Label);
        }

        #region Protected Properties

        protected int ControlId => this.controlId;

        #endregion

        #region Protected Functions

        /// <summary>
        /// Ids count up from 1 for each row view, so the marker gets 1 and the label gets 2.
        /// </summary>
        protected int NextControlId()
        {
            this.controlId += 1;
            return this.controlId;
        }

        #endregion
    }
}
