/*
 * Shows a searchable pick list page. Its items come either from a list with a title and selected
 * index, or from a SheetBroker that also sets multiple selection and gets SelectedItems back when
 * the dialog is dismissed. When there are items, ViewDidLoad builds a search bar above a
 * RecyclerView; otherwise it shows a no-data view. Search text filters _items by title or detail
 * text into _filteredItems, and one adapter shows whichever list applies. A row tap marks the row,
 * then about 100 ms later reports the item and its position through ItemSelected.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Helpers;
using AlreTor.BLL.CurrentPlatform.Sheets;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Sheets;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.SelectableList
{
	public class SearchFilterPickerListFragment : EditPageFragmentBase
	{
		#region Properties
		private SearchBarView _searchBar { get; set; }

		private LinearLayoutManagerExtended _recyclerViewLayoutManager { get; set; }
		/// <summary>
		/// Holds the full list from the constructor; filtering never changes it, so clearing the
		/// search brings every row back.
		/// </summary>
		private List<RecyclerViewHolderModel> _items { get; set; }
		/// <summary>
		/// Null while no filter is active; otherwise it holds the rows on screen, which the tap
		/// handler indexes by position.
		/// </summary>
		private List<RecyclerViewHolderModel> _filteredItems { get; set; }
		private string _title { get; set; }
		/// <summary>
		/// This is the row that gets the selected mark when multiple selection is off. It is set to
		/// -1 once the list has been shown with it, and again whenever a filter is applied,
		/// because the positions then no longer match the full list.
		/// </summary>
		private int _initiallySelectedIndex { get; set; }
		/// <summary>
		/// Only the SheetBroker constructor sets this. With the list constructor it stays false, so
		/// rows take their mark from _initiallySelectedIndex.
		/// </summary>
		private bool _allowsMultipleSelection { get; set; }
		/// <summary>
		/// Makes FillRecyclerView attach the ItemClick handler once, however many times the list is
		/// refilled.
		/// </summary>
		private bool _itemClickAttached { get; set; }
		/// <summary>
		/// Gets the tapped item and its position in the list on screen at the time, which is not
		/// the position in _items while a filter is active.
		/// </summary>
		public Action<(RecyclerViewHolderModel, int)> ItemSelected { get; set; }
		#endregion

		public SearchFilterPickerListFragment(List<RecyclerViewHolderModel> items, string title, int selectedIndex) : base(title)
		{
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

			StatusBarStyle = VisualAppearance.Light;

            StretchPageHeaderTitleLabelFullWidth = true;
            TitleFontWeight = SystemFontWeight.Light;
            TitleFontSize = 15F;
            PageHeaderTitleLabelVerticalPadding = 6.Px();

			UIFeatures = new[] { UIFeature.FlatListView };

			_items = items;
			_title = title;
            _initiallySelectedIndex = selectedIndex;
        }

        /// <summary>
        /// The title falls back to an empty string when the broker has no caption info.
        /// </summary>
        public SearchFilterPickerListFragment(SheetBroker sheetBroker) : base(sheetBroker?.CaptionInfo?.Title ?? string.Empty)
        {
			PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
			BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

			StatusBarStyle = VisualAppearance.Light;

			StretchPageHeaderTitleLabelFullWidth = true;
			TitleFontWeight = SystemFontWeight.Light;
			TitleFontSize = 15F;
			PageHeaderTitleLabelVerticalPadding = 6.Px();

			UIFeatures = new[] { UIFeature.FlatListView };

			_items = sheetBroker.SourceItems.ToList();
			_title = sheetBroker?.CaptionInfo?.Title ?? string.Empty;
			_initiallySelectedIndex = sheetBroker.InitiallyFocusedIndex;
			_allowsMultipleSelection = sheetBroker.AllowsMultipleSelection;

			// On dismissal, the broker's callback receives its own SelectedItems collection.
			OnDialogDismissed += (s, e) =>
			{
				sheetBroker.SheetDismissed?.Invoke(sheetBroker.SelectedItems);
			};
		}

		public override void ViewDidLoad()
		{
			base.ViewDidLoad();

			SetDefaultNavigationBarButtons();

			InitView();
			SetupRX();
		}

		private void InitView()
		{
			// With a null or empty list, only the no-data view is built, and _searchBar and
			// RecyclerView are not created.
			if (_items.NotNullAndAny())
			{
				InitSearchBar();
				InitRecyclerView();
			}
			else
			{
				ShowNoData();
			}
		}

		private void InitSearchBar()
		{
			_searchBar = new SearchBarView(Context, SizeCategory.Normal, TXT.Search, true);
			_searchBar.SetBackgroundColor(StyleManager.AppColor.FromRGBA(26, 26, 26, 0.2F).ToColor());
			_searchBar.TextColor = StyleManager.AppColor.FootballBlack.ColorInfo;
			_searchBar.HintTextColor = StyleManager.AppColor.DarkGray.ColorInfo;
			_searchBar.TextFont = StyleManager.AppFont.Body.Font;
			_searchBar.HintTextFont = StyleManager.AppFont.Body.Font;


			// These tune the view model, but this page wires up only the unthrottled
			// OnSearchStringChanged below, so filtering runs on each change.
			_searchBar.ViewModel.MinSearchStringLength = 2;
			_searchBar.ViewModel.SetThrottleDuration(1500);

			_searchBar.SetIcon(Resource.Drawable.ic_magnifier, StyleManager.AppColor.LightGray.Color);

			// A corner radius of half the bar's height gives a pill shape; a 40 px bar gets a 20
			// px radius.
			_searchBar.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.LightGray.Color, (int)_searchBar.ActualHeight / 2);

			SafeView.Add(_searchBar);
			ANLayoutConstraint.Activate
			(
				_searchBar.ConstrainTopToBottom(PageHeader),
				_searchBar.ConstrainFillWidth(StyleManager.Dimension.FormControlSideMargin),
				_searchBar.ConstrainHeight(_searchBar.ActualHeight.ToInt())
			);

			_searchBar.ViewModel.OnSearchStringChanged = HandleSearchText;
		}

		/// <summary>
		/// Because this is async void, it runs as far as the await and then returns, so ViewDidLoad
		/// finishes while the delay is still running.
		/// </summary>
		private async void InitRecyclerView()
		{
			RecyclerView = new RecyclerViewExtended(Context);
			RecyclerView.SetLayoutManager(_recyclerViewLayoutManager = new LinearLayoutManagerExtended(Context));
			RecyclerView.SetBackgroundColor(BottomContentBackgroundColor);
			// The adapter starts empty, and FillRecyclerView supplies the rows. Controller lets
			// the adapter read _allowsMultipleSelection and _initiallySelectedIndex when binding.
			RecyclerView.SetAdapter(new RecyclerViewAdapter(Context, [])
			{
				Controller = this
			});
			RecyclerView.AddItemDecoration(new DividerItemDecoration(Context, (int)Orientation.Vertical));
			SafeView.Add(RecyclerView);
			ANLayoutConstraint.Activate
			(
				RecyclerView.ConstrainFilledBelow(_searchBar)
			);

            FillRecyclerView(_items);
            RecyclerView.ScrollToRow(_initiallySelectedIndex);

            // Waits before giving the search bar focus, most likely so the screen has finished
            // showing before the keyboard appears. The rows are bound by then, so the initial
            // row has its mark before the index is reset.
            await Task.Delay(750);
            _initiallySelectedIndex = -1;
			_searchBar.BecomeFirstResponder();
		}

        private void ShowNoData()
        {
            var noDataView = new NoDataDescriptionView(Context);

            SafeView.Add(noDataView);
            ANLayoutConstraint.Activate
            (
                noDataView.ConstrainTopToBottom(PageHeader),
                noDataView.ConstrainFillWidth(),
				noDataView.ConstrainWrapHeight()
            );
        }

		private void HandleSearchText(string text)
		{
			// Empty or whitespace-only text removes the filter, so taps index _items again.
			// _initiallySelectedIndex is left unchanged.
			if (text.IsNullEmptyOrWhiteSpace())
			{
				_filteredItems = null;
				FillRecyclerView(_items);
				return;
			}

            _initiallySelectedIndex = -1;
            // Matching is a case-insensitive substring test on the title or detail text, and a
            // null text never matches. For example, "fc" matches a title "FC Midt".
            _filteredItems = _items.Where(x => x.TitleText.NotNullAndContains(text, StringComparison.InvariantCultureIgnoreCase) || x.DetailText.NotNullAndContains(text, StringComparison.InvariantCultureIgnoreCase))?.ToList();
            FillRecyclerView(_filteredItems ?? []);
		}

		private void SelectItem()
		{

		}

		private void ShowSelectedItem(int index)
		{
			// Scrolls the given row into view and stores it as the adapter's SelectedIndex before
			// all rows are rebound.
			_recyclerViewLayoutManager.ScrollToPosition(index);

			var adapter = (RecyclerViewAdapter)RecyclerView.GetAdapter();
			adapter.SelectedIndex = index;
			adapter.NotifyDataSetChanged();
		}

		/// <summary>
		/// Rebinds every row without changing which items are shown.
		/// </summary>
		public void ReloadData()
		{
			var adapter = (RecyclerViewAdapter)RecyclerView.GetAdapter();
			adapter.NotifyDataSetChanged();
		}

		private void FillRecyclerView(List<RecyclerViewHolderModel> items)
		{
			var adapter = (RecyclerViewAdapter)RecyclerView.GetAdapter();
			if (!_itemClickAttached)
			{
				_itemClickAttached = true;
				adapter.ItemClick += (s, position) =>
				{
					adapter.SelectedIndex = position;
					adapter.NotifyDataSetChanged();

					// ItemSelected runs on the main looper 100 ms after the tap, once the notify
					// call has been made.
					var handler = new Handler(Looper.MainLooper);
					handler.PostDelayed(() =>
					{
						try
						{
							// The position indexes the list on screen when the callback runs. For
							// example, tapping row 0 while filtered reports _filteredItems[0], not
							// _items[0].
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
							// Any exception, such as an index outside the list, is logged and not
							// rethrown, and ItemSelected is not called.
							SSLogger.Log($"Exception when picking item in SSBottomSheetRecyclerView: {e}");
						}
					}, 100);
				};
			}
			adapter.Items = items;
		}

		private class RecyclerViewAdapter(Context context, List<RecyclerViewHolderModel> items) : RecyclerViewAdapterBase<RecyclerViewHolderModel>(items)
		{
			private readonly Context context = context;

			public SearchFilterPickerListFragment Controller { get; set; }

			/// <summary>
			/// A value of -1 means that no row is selected.
			/// </summary>
			public int SelectedIndex { get; set; } = -1;

			public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
			{
				var item = Items[position];

				((SSBottomSheetRecyclerViewHolder)holder).IsEnabled = item.IsEnabled;

				(holder as SSBottomSheetRecyclerViewHolder).With(vh =>
				{
                    // Rows whose detail text has visible characters get a two-line attributed
                    // label with the title and then the detail; other rows show only the title as
                    // plain text.
                    if (item.DetailText.HasVisibleCharacters())
                    {
                        vh.Label.ResetAll();
                        vh.Label.AddAttributedText(item.TitleText, vh.TitleFont, vh.TitleFontSize, StyleManager.AppColor.Black.Color);
                        vh.Label.AddAttributedNewLine();
                        vh.Label.AddAttributedText(item.DetailText, vh.DetailFont, vh.DetailFontSize, StyleManager.AppColor.Black.Color);
                        vh.Label.RenderAttributedText();
                    }
                    else
					{
						vh.Label.Text = item.TitleText;
					}
					if (item.LeftIcon != null)
					{
						vh.LeftIconImageView.SetImageReference(item.LeftIcon);
						ANLayoutConstraint.Activate
						(
							vh.LeftIconImageView.ConstrainAlpha(vh.IsEnabled ? item.LeftIconAlpha : 0.35F)
						);
					}
					else
					{
						// Clearing the image keeps a recycled holder from showing an earlier row's
						// icon, and ShowLeftIcon then follows whether an image is present.
						vh.LeftIconImageView.SetImage((Android.Net.Uri)(null));
					}
					vh.ShowLeftIcon = vh.LeftIconImageView.HasImage();

					if (Controller._allowsMultipleSelection)
					{
						// In multiple selection, each row's mark comes from the item's own
						// ShowSelected flag.
						vh.ShowSelected = item.ShowSelected;
					}
                    else
					{
						// In single selection, the mark follows _initiallySelectedIndex, which is
						// -1 once the first fill has been shown or after any filter. From then on
						// no row is marked this way.
						vh.ShowSelected = position == Controller._initiallySelectedIndex;
					}

					vh.UpdateLayout();
				});
			}

			public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
			{
				// Each holder gets the base adapter's OnClick handler.
				return new SSBottomSheetRecyclerViewHolder(new SSConstraintLayout(parent.Context), OnClick);
			}
		}

	}
}
