/*
 * Turns an array of item models into a horizontal strip of equal-width tabs, with a colored marker
 * bar along the bottom that slides under the selected tab. The constructors only store colors and
 * models, and nothing is drawn until Build runs. Build creates one SSTabStripItemView per model
 * and numbers each model's Index, then selects the first item after a short delay. Taps and
 * SelectItem both reach HandleItemSelected through the item views' callback. It raises
 * ItemSelected and then moves the marker via UpdateSelectedItemVisuals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace AlreTor.BLL.CurrentPlatform.Views
{
	public class SSTabStrip : ReactiveRelativeLayoutBase
	{
		SSTabStripItemModel[] itemModels;
		LinearLayout itemsContainer;
		List<SSTabStripItemView> itemViews = new List<SSTabStripItemView>();
		Typeface textFont;
		Color textColor = Color.Black;
		/// <summary>
		/// Written only by the SelectedIndex setter; selection through taps or SelectItem leaves it
		/// unchanged.
		/// </summary>
		uint selectedIndex;
		Color backgroundColor = Color.White;
		Color indicatorColor = Color.Gray;
		FrameLayout marker;

		public int MarkerHeight { get; set; } = 3.Pixels();

		public float ItemUnselectedAlpha { get; set; } = 0.35f;

		public Action<SSTabStripItemModel> ItemSelected { get; set; }

		public uint SelectedIndex
		{
			get { return selectedIndex; }
			set { HandleSelectedIndexChanged(value); }
		}

		public int BarHeight => 48.Pixels();

		/// <summary>
		/// Null when no models were given; otherwise indexes itemModels with SelectedIndex.
		/// </summary>
		public SSTabStripItemModel SelectedItem => itemModels?[(int)SelectedIndex];

		public Typeface TextFont
		{
			get
			{
				return textFont;
			}
			set
			{
				textFont = value;
			}
		}

		public SSTabStrip(Context context, Color textColor, Color backgroundColor, Color indicatorColor, params SSTabStripItemModel[] items) : base(context)
		{
			this.textColor = textColor;
			this.backgroundColor = backgroundColor;
			this.indicatorColor = indicatorColor;
			this.itemModels = items;
		}

		public SSTabStrip(Context context, Typeface textFont, Color textColor, Color backgroundColor, Color indicatorColor, params SSTabStripItemModel[] items) : base(context)
		{
			this.textFont = textFont;
			this.textColor = textColor;
			this.backgroundColor = backgroundColor;
			this.indicatorColor = indicatorColor;
			this.itemModels = items;
		}

		public SSTabStrip(Context context) : base(context)
		{
		}

		public SSTabStrip(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public SSTabStrip(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
		{
		}

		public SSTabStrip(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
		}

		protected override void AddedToSuperview()
		{
		}

		public void Build()
		{
			this.Elevation = 1.Pixels();

			this.SetBackgroundColor(backgroundColor);

			itemsContainer = new LinearLayout(Context);
			itemsContainer.Orientation = Android.Widget.Orientation.Horizontal;
			// Each item gets weight 1 against a sum equal to the item count, so every tab gets an
			// equal share of the width, for example a quarter each with four items.
			itemsContainer.WeightSum = itemModels.Length;
			itemsContainer.SetRelativeLayoutParameters(LP.MatchParent, LP.MatchParent);
			this.AddView(itemsContainer);

			int index = 0;
			itemModels?.ForEach(x =>
			{
				// This Index is what HandleItemSelected later uses to find the view and place the
				// marker.
				x.Index = index;

				var itemView = new SSTabStripItemView(Context, this, HandleItemSelected);
				itemView.Id = NextControlId();
				itemView.Model = x;
				// The bottom margin of MarkerHeight keeps tab content clear of the marker drawn
				// along the bottom edge.
				itemView.SetLinearLayoutParameters(0, LP.MatchParent, 1f, new AlreTor.BLL.Geometry.Margins(0, 0, 0, MarkerHeight));
				itemsContainer.AddView(itemView);
				itemViews.Add(itemView);
				index++;
			});

			marker = new FrameLayout(Context);
			marker.SetBackgroundColor(indicatorColor);
			this.AddView(marker);
			// Starts full width; UpdateSelectedItemVisuals sets its left margin and width on each
			// selection.
			marker.SetRelativeLayoutParameters(LP.MatchParent, MarkerHeight, new LayoutRuleInfo(LayoutRules.AlignParentBottom));

			// Posted to the main looper after 100 ms because the marker math reads item widths,
			// which are zero until the items are laid out.
			new Handler(Android.OS.Looper.MainLooper).PostDelayed(() =>
			{
				HandleItemSelected(itemModels.First());
			}, 100);
		}

		/// <summary>
		/// Shared callback for taps and Select(): the external handler runs first, then the visuals
		/// follow the model's Index.
		/// </summary>
		void HandleItemSelected(SSTabStripItemModel itemModel)
		{
			ItemSelected?.Invoke(itemModel);

			UpdateSelectedItemVisuals(itemModel.Index);
		}

		void HandleSelectedIndexChanged(uint index)
		{
			selectedIndex = index;
		}

		/// <summary>
		/// Goes through the item's Select, so ItemSelected fires and the visuals update, then
		/// updates them once more with the same index.
		/// </summary>
		public void SelectItem(int index)
		{
			if (index <= itemViews.Count - 1)
			{
				itemViews[index].Select();
			}

			UpdateSelectedItemVisuals(index);
		}

		public void SetItemEnabled(int index, bool enabled)
		{
			if (index <= itemViews.Count - 1)
			{
				itemViews[index].Enabled = enabled;
				// Only the item's look follows; the marker stays under the selected tab.
				itemViews[index].SetItemAlpha(enabled ? 100 : ItemUnselectedAlpha);
				itemViews[index].SetAlpha(enabled ? 100 : 0.25f);
			}
		}

		/// <summary>
		/// Restyles only the item at index. A disabled item gets the dimmed label and the marker
		/// stays put. An enabled one gets full label alpha and the marker beneath it: items 270 px
		/// wide at index 2 give a left margin of 540 and a width of 270.
		/// </summary>
		void UpdateSelectedItemVisuals(int index)
		{
			if (itemViews.Count > 0)
			{
				itemViews[index].With(x =>
				{
					if (!x.Enabled)
					{
						x.SetItemAlpha(ItemUnselectedAlpha);

						return;
					}
					else
					{
						x.SetItemAlpha(100);
					}
					RelativeLayout.LayoutParams layoutParams = (RelativeLayout.LayoutParams)marker.LayoutParameters;
					layoutParams.LeftMargin = x.Width * index;
					layoutParams.Width = x.Width;
					marker.LayoutParameters = layoutParams;
					marker.Invalidate();
				});

				// The whole item's alpha follows Enabled, 0.25 when disabled, whether or not the
				// lambda returned early.
				if (itemViews[index].Enabled)
				{
					itemViews[index].SetAlpha(100);
				}
				else
				{
					itemViews[index].SetAlpha(0.25f);
				}
			}
		}
	}
}
