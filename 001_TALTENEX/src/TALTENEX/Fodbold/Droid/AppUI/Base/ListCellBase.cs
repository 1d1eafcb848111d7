using System;
using System.Linq;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Base
{
    using Android.Animation;
    using Android.Graphics;
    using Android.Views;
    using Android.Views.Animations;
    using AndroidX.ConstraintLayout.Widget;
    using TALTENEX.Fodbold.BLL.ControlConfiguration;
    using AlreTor.BLL;
    using AlreTor.BLL.CurrentPlatform;
    using AlreTor.BLL.CurrentPlatform.Utilities;
    using AlreTor.BLL.CurrentPlatform.Views;
	using CommonTiles;
	using Newtonsoft.Json;
	using NumberExtensions = AlreTor.BLL.CurrentPlatform.NumberExtensions;

    public interface ICellBase
    {
		void SetCellView(Android.Views.ViewGroup view, System.Action complete = null);
		void UpdateCellView(Android.Views.ViewGroup cellView, ListItemTileConfiguration tileConfig);
		void SetCellView(Android.Views.ViewGroup view, int sideMargins, System.Action complete = null);

        // General
        Android.Views.ViewGroup CellView { get; set; }
    }

    /// <summary>
    /// RecyclerView holder that wraps one tile or other view inside MainView. It applies margins,
    /// grouped padding, rounded corners and click wiring when CellView is set.
    /// </summary>
    public class ListCellBase : BaseConstraintLayoutRecyclerViewHolder, ICellBase
    {
		Android.Views.ViewGroup _cellView;
		int _sideMargins;

		#region Public Properties

		public static int EstimatedHeight = NumberExtensions.Px(100); 

		public Android.Views.ViewGroup CellView
		{
			get
			{
				return _cellView;
			}
			set
			{
				// Only the first assignment has any effect, so a recycled holder keeps its
				// original cell view. Later changes must go through UpdateCellView.
				if (_cellView == null)
				{
					_cellView = value;

					if (ShouldHandleClickOnMainView())
					{
						_cellView.Click += (s, e) => {
							MainView.PerformClick();
						};
					}

					if (_cellView is ListItemTileView tileView)
					{
						if (tileView.Configuration != null && tileView.Configuration.IgnoreSideMargins)
						{
							// Remove the left and right margins to make list items extend to the sides, but keep the top and bottom margins
							tileView.CellPadding = new Margins(0, tileView.CellPadding.Top, 0, tileView.CellPadding.Bottom);
						}
					}

					if (_cellView is TileViewBase tileViewBase)
					{
                        // Update background color of main view to ensure cell is rendered with underlying background color
						MainView.SetBackgroundColor(tileViewBase.UnderlyingCellBackgroundColor);

						if (tileViewBase.ApplyCellViewCornerRadius)
						{
							// Apply corner radius to the visible content view. This needs to be applied after the layout of the content view. Set to 0 if not needed.
							tileViewBase.ContentViewCornerRadius = tileViewBase.CellViewCornerRadius;

							var bgColor = tileViewBase.GetNullableBackgroundColor();
							if (bgColor.HasValue)
							{
								// Make background of cell view transparent (so it doesn't disturb the rounded corners)
								tileViewBase.TransparentBackgroundColor();

								// Let the visible content view show the cell background, if the background color is set
								tileViewBase.ContentView?.SetRoundedBackground(bgColor.Value, tileViewBase.CellViewCornerRadius);
							}
						}

						// If we have cell grouping style set, add extra top or bottom margins to ensure the UITableView grouping look (based on the CellSpacing property)
						if (tileViewBase is ListItemTileView ulv &&
							ulv.Configuration != null && ulv.Configuration.CellGroupStyle != CellGroupStyle.None)
						{
							// Grouped cells lose their spacing and get only outer padding, so
							// consecutive Top, Middle and Bottom cells join into one block with a
							// 20px side inset. An unset padding defaults to 10px.
							var top = ulv.Configuration.CellGroupStyleTopPadding.HasValue ? ulv.Configuration.CellGroupStyleTopPadding.Value.Px() : 10.Px();
							var bottom = ulv.Configuration.CellGroupStyleBottomPadding.HasValue ? ulv.Configuration.CellGroupStyleBottomPadding.Value.Px() : 10.Px();

							switch (ulv.Configuration.CellGroupStyle)
							{
								case CellGroupStyle.Top:
									ulv.CellPadding = new Margins(20.Px(), top, 20.Px(), 0);
									ulv.CellSpacing = 0;
									break;
								case CellGroupStyle.Middle:
									ulv.CellPadding = new Margins(20.Px(), 0, 20.Px(), 0);
									ulv.CellSpacing = 0;
									break;
								case CellGroupStyle.Bottom:
                                    // changing from 10 top, because the addtional grouping margin space
									ulv.CellPadding = new Margins(20.Px(), 0, 20.Px(), bottom);
									ulv.CellSpacing = 0;
									break;
							}
						}
                        
                        if (MainView is SSConstraintLayout mainSSView)
						{
							mainSSView.AddViewWithId(_cellView);

							// The MainView holds the content of the RecyclerView cell, so it's a bit special
							// when it comes to constraints. We here in code define the constraint for this 
							// special view, as this view is custom created and in this case NOT part of the 
							// layout as subcomponent of the main view itself (which we don't want to tamper with).
							// We further need to make the cell view and the main view wrap content (and not fill
							// the screen width/height) to ensure the tableview gets resized in accordance with the
							// metadata for each individual cell.
							mainSSView.DefaultConstraintSet?.With(cs => 
							{
								// Half the spacing goes above and half below, so two neighbouring
								// cells together are separated by the full CellSpacing. For
								// example, spacing 10 with top padding 4 gives a top margin of 5 +
								// 4 = 9.
								var topMargin = tileViewBase.CellSpacing / 2 + tileViewBase.CellPadding.Top;
								var bottomMargin = tileViewBase.CellSpacing / 2 + tileViewBase.CellPadding.Bottom;
								cs.ConstrainToParent(_cellView, ConstraintAnchor.Top, topMargin);
								cs.ConstrainToParent(_cellView, ConstraintAnchor.Bottom, bottomMargin);
								cs.ConstrainToParent(_cellView, ConstraintAnchor.Left, tileViewBase.CellPadding.Left);
								cs.ConstrainToParent(_cellView, ConstraintAnchor.Right, tileViewBase.CellPadding.Right);
								cs.ConstrainWrapHeight(_cellView);
								cs.ConstrainWrapHeight(MainView);
							});

							mainSSView.ApplyDefaultConstraintSet();
						}
						else
						{
							((ViewGroup)MainView).AddView(_cellView);
						}

						// ShouldHandleClickOnMainView always returns false in this class, so
						// clicks and long presses are always taken from the tile's ContentView.
						// The IsEnabled check is made when the click happens, not when the handler
						// is attached.
						if (!ShouldHandleClickOnMainView())
						{
							// The content view should also be influenced by the touch animation effect. Make sure to set the value after
							// the content view been initially loaded (i.e. in the cellView's OnLoad() method)
							tileViewBase.ContentView.TouchDownVisualEffect = TouchVisualEffect.RippleSolid;

							tileViewBase.ContentView.Click += (s, e) =>
							{
								if (IsEnabled)
								{
									ClickListener(AdapterPosition);
								}
							};
							tileViewBase.ContentView.LongClick += (s, e) =>
							{
								if (IsEnabled)
								{
									LongPressed(AdapterPosition);
								}
							};
						}

						if (_cellView is ListItemTileView listItemTileView)
						{
							listItemTileView.OnSectionHeaderFoldToggled = (int index) => 
							{
								if (OnSectionHeaderCollapseToggled != null)
								{
									OnSectionHeaderCollapseToggled(index);
								}
							};
						}
					}

					else
					{
						// Let the SSView wrap the content in order to set the margins
						if (MainView is SSConstraintLayout mainSSView)
						{
							mainSSView.AddViewWithId(_cellView);

							mainSSView.DefaultConstraintSet?.With(cs =>
							{
								if (_cellView is SSMenuControl)
								{
									// Menu controls get a 5px gap above and below. Other views are
									// pinned only to the top edge, and their height sets the cell
									// height.
									cs.ConstrainToParent(_cellView, ConstraintAnchor.Top, margin: 10.Px() / 2);
									cs.ConstrainToParent(_cellView, ConstraintAnchor.Bottom, margin: 10.Px() / 2);
								}
								else
								{
									cs.ConstrainToParent(_cellView, ConstraintAnchor.Top);
								}

								cs.ConstrainFillWidth(_cellView, _sideMargins);

								cs.ConstrainWrapHeight(_cellView);

								cs.ConstrainWrapHeight(MainView);
							});

							mainSSView.ApplyDefaultConstraintSet();
						}
						else
						{
							((ViewGroup)MainView).AddView(_cellView);
						}
					}
				}
			}
		}
		public System.Action OnCellViewClicked { get; set; }
		public System.Action<int> OnSectionHeaderCollapseToggled { get; set; }

		#endregion

		public ListCellBase(SSConstraintLayout mainView, System.Action<int> clickListener)
			: base(mainView, clickListener)
		{
			// The SSView wrapping the content view needs to wrap its content (allow height for insets/margins) and cover the whole width (so the recyclerview cells will fadeInOutEvent across the whole screen width)
			mainView.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent);
		}

		public ListCellBase(SSConstraintLayout mainView, System.Action<int> clickListener, System.Action<int> longPressListener)
			: base(mainView, clickListener, longPressListener)
		{
			// The SSView wrapping the content view needs to wrap its content (allow height for insets/margins) and cover the whole width (so the recyclerview cells will fadeInOutEvent across the whole screen width)
			mainView.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent);
		}

        #region ICellBase

		public void SetCellView(Android.Views.ViewGroup view)
		{
			SetCellView(view, null);
		}

		public void SetCellView(Android.Views.ViewGroup view, System.Action complete = null)
		{
			CellView = view;
			complete?.Invoke();
		}

		public void SetCellView(Android.Views.ViewGroup view, int sideMargins, System.Action complete = null)
		{
			_sideMargins = sideMargins;
			CellView = view;
			complete?.Invoke();
		}

		/// <summary>
		/// Re-applies the configuration to a reused tile. It resets the padding and then rebuilds
		/// the grouped or plain spacing. Only the top and bottom constraints are replaced, so the
		/// side margins set when the view was first added stay as they were.
		/// </summary>
		public void UpdateCellView(Android.Views.ViewGroup cellView, ListItemTileConfiguration tileConfig)
		{
			if (cellView is TileViewBase ulv)
			{
				// The padding is cleared first so that no grouped padding from the tile's previous
				// configuration is carried over.
				ulv.CellPadding = null;
				if (ulv is ListItemTileView listItemTile)
				{
					listItemTile.Configuration = tileConfig;

					if (listItemTile.Configuration.CellGroupStyle != CellGroupStyle.None)
					{
						var top = tileConfig.CellGroupStyleTopPadding.HasValue ? tileConfig.CellGroupStyleTopPadding.Value.Px() : 10.Px();
						var bottom = tileConfig.CellGroupStyleBottomPadding.HasValue ? tileConfig.CellGroupStyleBottomPadding.Value.Px() : 10.Px();

						switch (listItemTile.Configuration.CellGroupStyle)
						{
							case CellGroupStyle.Top:
								listItemTile.CellPadding = new Margins(20.Px(), top, 20.Px(), 0);
								listItemTile.CellSpacing = 0;
								break;
							case CellGroupStyle.Middle:
								listItemTile.CellPadding = new Margins(20.Px(), 0, 20.Px(), 0);
								listItemTile.CellSpacing = 0;
								break;
							case CellGroupStyle.Bottom:
								listItemTile.CellPadding = new Margins(20.Px(), 0, 20.Px(), bottom);
								listItemTile.CellSpacing = 0;
								break;
						}
					}
					else
					{
						// Ungrouped cells get 10px spacing, which is split 5 above and 5 below,
						// plus a 20px side inset.
						listItemTile.CellSpacing = 10.Px();
						listItemTile.CellPadding = new Margins(20.Px(), 0, 20.Px(), 0);
					}

					var topMargin = listItemTile.CellSpacing / 2 + listItemTile.CellPadding.Top;
					var bottomMargin = listItemTile.CellSpacing / 2 + listItemTile.CellPadding.Bottom;

					if (MainView is SSConstraintLayout mainSSView)
					{
						mainSSView.DefaultConstraintSet?.With(cs =>
						{
							// The old top and bottom anchors are removed before new ones are
							// added, so margins from the previous configuration do not stack with
							// the new ones.
							cs.Deactivate(listItemTile, ConstraintAnchor.Top);
							cs.Deactivate(listItemTile, ConstraintAnchor.Bottom);

							cs.ConstrainToParent(listItemTile, ConstraintAnchor.Top, topMargin);
							cs.ConstrainToParent(listItemTile, ConstraintAnchor.Bottom, bottomMargin);
						});

						// Updating the tileView w. updated inset values
						mainSSView.ApplyDefaultConstraintSet();
					}
				}
			}
		}

		#endregion

		protected override bool ShouldHandleClickOnMainView()
		{
			//This override was added to solve some animation problems with the Tile menu, where the animation would move main view up above the menu items.
			return false;
		}
	}
}
