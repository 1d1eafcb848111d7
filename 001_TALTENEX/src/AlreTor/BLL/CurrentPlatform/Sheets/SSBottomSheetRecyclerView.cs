/*
 * Shows a list of RecyclerViewHolderModel rows in a bottom sheet, lets the user filter it by text
 * and reports a tapped row through ItemSelected. InitView creates the RecyclerView with an empty
 * adapter and sizes it from the items. FillRecyclerView then hands the adapter the full or
 * filtered list and hooks its click handler once. The click handler and the binding share
 * _filteredItems and _initiallySelectedIndex with the sheet: the filter decides which list a
 * tapped position refers to, and the index decides which row shows as selected in single-selection
 * mode. The RecyclerView exists only after InitView, so the other members need Build or a
 * non-deferring constructor to have run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AlreTor.BLL.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform.Helpers;

namespace AlreTor.BLL.CurrentPlatform.Sheets
{
    public class SSBottomSheetRecyclerView : BottomSheetViewBase
    {
        /// <summary>
        /// Called about 100 ms after a tap with the tapped model and its position in the list shown
        /// at that time, which is the filtered list while a search is active.
        /// </summary>
        public Action<(RecyclerViewHolderModel Item, int Index)> ItemSelected { get; set; }

        /// <summary>
        /// Counts the full list, not the filtered one, and gives 0 when no list was given.
        /// </summary>
        public int ItemsCount
        {
            get
            {
                if (_items != null)
                {
                    return _items.Count;
                }
                else
                {
                    return 0;
                }
            }
        }

        private RecyclerView _recyclerView;
        private LinearLayoutManager _recyclerViewLayoutManager;

        private readonly List<RecyclerViewHolderModel> _items;
        private int _renderHeight;
        private List<RecyclerViewHolderModel> _filteredItems;
        private RecyclerViewAdapter _clickHookedAdapter;

        public bool AllowsMultipleSelection { get; set; }
        /// <summary>
        /// Row shown as selected in single-selection mode; a search resets it to -1, which matches
        /// no row, and so does each fill in multiple-selection mode.
        /// </summary>
        private int _initiallySelectedIndex;


        public SSBottomSheetRecyclerView(Context context, List<RecyclerViewHolderModel> items, string title, int selectedIndex) : base(context, title)
        {
            _items = items;
            _initiallySelectedIndex = selectedIndex;
            InitView();
            FillRecyclerView(_items);
        }

        /// <summary>
        /// With autoBuild false nothing is built, and the caller must call Build before using the
        /// sheet. Build also adds row dividers, which the constructors without autoBuild do not.
        /// </summary>
        public SSBottomSheetRecyclerView(Context context, List<RecyclerViewHolderModel> items, string title, int selectedIndex, bool autoBuild) : base(context, title)
        {
            _items = items;
            _initiallySelectedIndex = selectedIndex;

            if (autoBuild)
            {
                Build();
            }
        }

        public SSBottomSheetRecyclerView(Context context, List<RecyclerViewHolderModel> items, SheetCaptionInfo captionInfo, int selectedIndex) : base(context, captionInfo)
        {
            _items = items;
            _initiallySelectedIndex = selectedIndex;
            InitView();
            FillRecyclerView(_items);
        }

        public SSBottomSheetRecyclerView(Context context, List<RecyclerViewHolderModel> items, SheetCaptionInfo captionInfo, int selectedIndex, bool autoBuild) : base(context, captionInfo)
        {
            _items = items;
            _initiallySelectedIndex = selectedIndex;
            if (autoBuild)
            {
                Build();
            }

        }

        public override void Build()
        {
            InitView();
            FillRecyclerView(_items);
            ShowItemDelimiters();
        }

        protected override void InitView()
        {
            base.InitView();


            _renderHeight = CalcRenderHeight();

            _recyclerView = new RecyclerView(Context);
            _recyclerView.SetLayoutManager(_recyclerViewLayoutManager = new LinearLayoutManager(Context));
            ContentView.AddViewWithId(_recyclerView);

            ContentView.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainFillWidth(_recyclerView);

                if (this.FillContentHeight)
                {
                    cs.ConstrainFillHeight(_recyclerView);
                }
                else
                {
                    // Outside fill mode the list takes its estimated height, limited to 85% of the
                    // screen height, so a short list gets a short sheet.
                    cs.ConstrainHeight(_recyclerView, _renderHeight.Clamp(0, Screen.Height.Percent(85)));
                }

                cs.ApplyTo(ContentView);
            });

            // Starts with an empty adapter, and FillRecyclerView supplies the rows. Sheet lets the
            // adapter read the selection mode and the initial index while binding.
            _recyclerView.SetAdapter(new RecyclerViewAdapter(Context, new List<RecyclerViewHolderModel>()) { Sheet = this });
        }

        /// <summary>
        /// Estimates the list height from the status bar height plus 62.Px() for a row whose detail
        /// is longer than 50 characters, 56.Px() for a shorter non-empty detail and 50.Px()
        /// otherwise, capped at the screen height. Example: two plain rows and one with a
        /// 60-character detail give status bar + 50.Px() + 50.Px() + 62.Px().
        /// </summary>
        private int CalcRenderHeight()
        {
            var itemBaseHeight = 50.Px();
            var calcHeight = DisplayHelper.SharedInstance.StatusBarHeight;
            _items?.ForEach(x =>
            {
                if (x.DetailText is not null)
                {
                    if (x.DetailText.Length > 50)
                    {
                        calcHeight += 62.Px();
                    }
                    else if (x.DetailText.Length > 0)
                    {
                        calcHeight += 56.Px();
                    }
                    else
                    {
                        calcHeight += itemBaseHeight;
                    }
                }
                else
                {
                    calcHeight += itemBaseHeight;
                }
            });
            if (calcHeight > Screen.Height)
            {
                calcHeight = Screen.Height;
            }

            return calcHeight;
        }

        /// <summary>
        /// Empty or whitespace-only text removes the filter and shows every item again; any other
        /// text keeps the items whose title or detail contains it, ignoring case.
        /// </summary>
        public override void HandleSearchText(string text)
        {
            if (text.IsNullEmptyOrWhiteSpace())
            {
                _filteredItems = null;
                FillRecyclerView(_items);
                return;
            }
            // Positions in the filtered list differ from those in the full list, so the initial
            // highlight is dropped; clearing the search later does not bring it back.
            _initiallySelectedIndex = -1;
            _filteredItems = _items.Where(x => x.TitleText.NotNullAndContains(text, StringComparison.InvariantCultureIgnoreCase)
                                               || x.DetailText.NotNullAndContains(text, StringComparison.InvariantCultureIgnoreCase)).ToList();
            FillRecyclerView(_filteredItems ?? new List<RecyclerViewHolderModel>());
        }

        public void ShowSelectedItem(int index)
        {
            _recyclerViewLayoutManager.ScrollToPosition(index);
            var adapter = (RecyclerViewAdapter)_recyclerView.GetAdapter();
            adapter.SelectedIndex = index;
            adapter.NotifyDataSetChanged();
        }

        public void ReloadData()
        {
            ((RecyclerViewAdapter)_recyclerView.GetAdapter()).NotifyDataSetChanged();
        }

        private void FillRecyclerView(List<RecyclerViewHolderModel> items)
        {
            var adapter = (RecyclerViewAdapter)_recyclerView.GetAdapter();
            // The handler is added once per adapter, so repeated fills and searches do not stack
            // handlers and one tap runs ItemSelected once.
            if (_clickHookedAdapter != adapter)
            {
            _clickHookedAdapter = adapter;
            // Marks the tapped row and redraws, then reports it after 100 ms on the main thread.
            // The position counts rows of the shown list, so it is looked up in _filteredItems
            // while a filter is active; an exception from the lookup or from the handler is logged
            // and not rethrown.
            adapter.ItemClick += (sender, position) =>
            {
                adapter.SelectedIndex = position;
                adapter.NotifyDataSetChanged();
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    try
                    {
                        if (_filteredItems != null)
                        {
                            ItemSelected?.Invoke((_filteredItems[position], position));
                        }
                        else
                        {
                            ItemSelected?.Invoke((_items[position], position));
                            
                        }

                    }
                    catch (Exception e)
                    {
                        SSLogger.Log($"Exception when picking item in SSBottomSheetRecyclerView: {e}");
                    }


                }, 100);

            };
            }
            // Replacing the adapter's rows is what switches the display between the full and the
            // filtered list.
            adapter.Items = items;
            // In multiple-selection mode the initial index is cleared 250 ms after each fill;
            // binding in that mode reads each item's ShowSelected instead.
            if (this.AllowsMultipleSelection)
            {
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    _initiallySelectedIndex = -1;
                }, 250);
            }

        }

        public void ShowItemDelimiters()
        {
            _recyclerView.AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));
        }

        private class RecyclerViewAdapter : RecyclerViewAdapterBase<RecyclerViewHolderModel>
        {
            private readonly Context context;

            public SSBottomSheetRecyclerView Sheet { get; set; }

            /// <summary>
            /// Set on tap and by ShowSelectedItem; the binding below takes the single-selection
            /// highlight from the sheet's _initiallySelectedIndex, not from this property.
            /// </summary>
            public int SelectedIndex { get; set; } = -1;

            public RecyclerViewAdapter(Context context, List<RecyclerViewHolderModel> items) : base(items)
            {
                this.context = context;
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
            {
                var item = Items[position];

                ((SSBottomSheetRecyclerViewHolder)holder).IsEnabled = item.IsEnabled;

                (holder as SSBottomSheetRecyclerViewHolder).With(vh =>
                {
                    // Rows with visible detail text get a two-line attributed label in the title
                    // and detail fonts; other rows show the title as plain text.
                    if (item.DetailText.HasVisibleCharacters())
                    {
                        vh.Label.ResetAll();
                        vh.Label.AddAttributedText(item.TitleText, vh.TitleFont, vh.TitleFontSize, Android.Graphics.Color.Black);
                        vh.Label.AddAttributedNewLine();
                        vh.Label.AddAttributedText(item.DetailText, vh.DetailFont, vh.DetailFontSize, Android.Graphics.Color.Black);
                        vh.Label.RenderAttributedText();
                    }
                    else
                    {
                        vh.Label.Text = item.TitleText;
                    }


                    if (item.LeftIcon != null)
                    {
                        vh.LeftIconImageView.SetImageReference(item.LeftIcon);
                        // Disabled rows dim the icon to 0.35 alpha instead of using the item's own
                        // LeftIconAlpha.
                        new[] { vh.LeftIconImageView.ConstrainAlpha(vh.IsEnabled ? item.LeftIconAlpha : 0.35f) }.Activate();
                    }
                    else
                    {
                        vh.LeftIconImageView.SetImage(null);
                    }

                    // The icon column shows only when an image ended up set, so a cleared image
                    // hides it.
                    vh.ShowLeftIcon = vh.LeftIconImageView.HasImage();

                    if (Sheet.AllowsMultipleSelection)
                    {
                        vh.ShowSelected = item.ShowSelected;
                    }
                    else
                    {
                        vh.ShowSelected = position == (Sheet._initiallySelectedIndex);
                    }

                    vh.UpdateLayout();
                });
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
            {
                // Each holder gets a new constraint layout and the base adapter's OnClick for its
                // taps.
                return new SSBottomSheetRecyclerViewHolder(new SSConstraintLayout(parent.Context), OnClick);
            }
        }
    }
}
