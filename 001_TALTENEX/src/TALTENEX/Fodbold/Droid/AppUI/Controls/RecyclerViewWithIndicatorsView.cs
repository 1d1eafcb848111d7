/*
 * Wraps a horizontal recycler view in a linear layout, with a page indicator decoration when there
 * is more than one item. The constructors only store settings; Build must run before UpdateData,
 * because it creates the recycler view that UpdateData and UpdateIndicator use. When either peek
 * width is positive, Build creates a peeking recycler that reports index changes through
 * OnIndexDidChange, tagged with the per-instance GUID Identifier. Otherwise only item selection is
 * reported.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.UI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using RecyclerView = AlreTor.BLL.CurrentPlatform.Views.RecyclerViewExtended;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls
{
	public class RecyclerViewWithIndicatorsView : LinearLayout
	{
		public string Identifier { get; private set; }
		public int RecyclerViewHeight { get; private set; }
		
		private RecyclerView _recyclerView;
		private int _count;
		private readonly Action<int> _onItemSelected;
		private RecyclerViewPageIndicator _itemDecor;

		private int _startIndex;
		/// <summary>
		/// Counts index-change callbacks so that, with a nonzero start index, the first one can be
		/// dropped.
		/// </summary>
		private int _indexChangeCount = 0;
		private readonly float _peekLeft;
		private readonly float _peekRight;

		public Action<(string Identifier, int Index)> OnIndexDidChange { get; set; }

		public int Count => _count;

		public RecyclerViewWithIndicatorsView(Context context, int count, Action<int> onItemSelected, int recyclerViewHeight) : base(context)
		{
			Identifier = Guid.NewGuid().ToString();
			_count = count;
			_onItemSelected = onItemSelected;
			RecyclerViewHeight = recyclerViewHeight;
		}

		public RecyclerViewWithIndicatorsView(Context context, int count, Action<int> onItemSelected, int recyclerViewHeight, float peekLeft, float peekRight, int startIndex) : base(context)
		{
			Identifier = Guid.NewGuid().ToString();
			
			_count = count;
			_onItemSelected = onItemSelected;
			_peekLeft = peekLeft;
			_peekRight = peekRight;
			_startIndex = startIndex;
			RecyclerViewHeight = recyclerViewHeight;
		}
		
		public void Build()
		{
			SetBackgroundColor(StyleManager.AppColor.BackgroundGray.Color);
		
			if (_peekLeft > 0 || _peekRight > 0)
			{
				_recyclerView = RecyclerViewFactory.CreateHorizontalPeeking(Context, _peekLeft.ToInt(), _peekRight.ToInt(), Screen.Width, (item) =>
				{
					_onItemSelected?.Invoke(item);
				}, (i) =>
				{
					_indexChangeCount++;
					// For example, with _startIndex 3 the first change (count 1) is not forwarded,
					// and the second onward are; with _startIndex 0 every change is forwarded.
					if (_startIndex == 0 || _indexChangeCount > 1)
					{
						OnIndexDidChange?.Invoke((Identifier, i));
					}
				});
				
				// Lets items draw into the horizontal padding set at the end of Build, so
				// neighbouring tiles show at the edges.
				_recyclerView.SetClipToPadding(false);
				
				if (_startIndex > 0)
				{
					_recyclerView.ScrollToPosition(_startIndex);
				}
			}
			else
			{
				_recyclerView = RecyclerViewFactory.CreateHorizontalPeeking(Context, (item) =>
				{
					_onItemSelected?.Invoke(item);
				});
			}

			_recyclerView.NestedScrollingEnabled = false;
			this.Add(_recyclerView);
			_recyclerView.SetLinearLayoutParameters(LP.MatchParent, RecyclerViewHeight);
			_recyclerView.SetPadding(StyleManager.Dimension.TileOuterPadding, 0, StyleManager.Dimension.TileOuterPadding, 0);
		}

		private void UpdateIndicator()
		{
			// The decoration is added once the count exceeds 1 and removed only when it drops
			// below 1, so a count of exactly 1 keeps an existing indicator.
			if (_count > 1 && _itemDecor == null)
			{
				_itemDecor = new RecyclerViewPageIndicator();
				_recyclerView.AddItemDecoration(_itemDecor);
			}
			else if (_count < 1 && _itemDecor != null)
			{
				_recyclerView.RemoveItemDecoration(_itemDecor);
				_itemDecor = null;
			}
		}

		public void UpdateData(List<ListItemModel> items)
		{
			UpdateData(items, true);
		}

		public void UpdateData(List<ListItemModel> items, bool resetPosition)
		{
			var items2 = items;
			// The count is updated before UpdateIndicator runs so the indicator reflects the new
			// items; a null list throws here.
			_count = items2.Count;

			(_recyclerView.Source as FootballRecyclerViewAdapter).With(x =>
			{
				x.Items = items;
				x.NotifyDataSetChanged();
			});

			UpdateIndicator();
			
			_recyclerView.FadeTo(1);
		}
	}
}
