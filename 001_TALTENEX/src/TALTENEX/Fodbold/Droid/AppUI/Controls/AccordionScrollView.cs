/*
 * Shows an accordion list whose rows come from an AccordionViewModel's Items, where each row
 * expands into a three-column grid menu of that row's sub items. A factory or the numbered
 * constructor picks a style, builds a scroll view (plus a header in some styles), and then calls
 * SetupRX. Changes to Items rebuild every row through FillView. A grid tap is mapped back to its
 * sub DataItem and stored on the view model, and the subscriptions then raise OnSubItemSelected or
 * OnSubItemLongPressed. ItemSource builds each expanded grid and answers the scroll and sibling
 * questions asked while a row expands.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using Android.Content;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.RecyclerView.Widget;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.MenuControl;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

/// <summary>
/// Exposes AccordionViewModel to ReactiveUI; the untyped ViewModel setter casts, so assigning any
/// other type throws InvalidCastException.
/// </summary>
public class AccordionScrollView : AccordionView, ReactiveUI.IViewFor<TALTENEX.Fodbold.BLL.ViewModels.AccordionViewModel>
{
    /// <summary>
    /// Value 2 selects the red style, which has a rounded header and a one-unit leading spacer; any
    /// other value, including the default 0, gives the light layout.
    /// </summary>
    private int _accordionNumber;
    private ScrollViewExtended _scrollView;
    public TALTENEX.Fodbold.BLL.ViewModels.AccordionViewModel ViewModel { get; set; }
    object ReactiveUI.IViewFor.ViewModel { get { return this.ViewModel; } set { this.ViewModel = (TALTENEX.Fodbold.BLL.ViewModels.AccordionViewModel)value; } }

    public ScrollViewExtended ScrollView => _scrollView;

    /// <summary>
    /// Raised from the view-model subscriptions, not directly from the grid callbacks.
    /// </summary>
    public event EventHandler<DataItem> OnSubItemSelected;
	public event EventHandler<DataItem> OnSubItemLongPressed;
	public event EventHandler OnDidFill;

    /// <summary>
    /// Does not call FillView; rows appear once the subscription sees a non-null Items value.
    /// </summary>
    public static AccordionScrollView CreateRedWithPadding(Context context)
    {
        var view = new AccordionScrollView(context)
        {
            ListColor = StyleManager.AppColor.TaltenexRed.ColorInfo,
            ViewModel = {
                CellColor = StyleManager.AppColor.DeepRed.ColorInfo,
                CellExpandedColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                CellTextColor = StyleManager.AppColor.White.ColorInfo,
                CellExpandedTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            },
            CellTintColor = StyleManager.AppColor.White.ColorInfo,
            CellCornerRadius = StyleManager.CornerRadius.CardView,
            CellSpacing = 5,
            CellPadding = new Margins(20.Px(), 0, 20.Px(), 0),
        };
        // Set before InitView because InitView and FillView branch on it.
        view._accordionNumber = 2;
        view.InitView();
        return view;
    }
    public static AccordionScrollView CreateLightFullWidth(Context context)
    {
        // Defaults the header corner radius to 20.Px().
        return CreateLightFullWidth(context, 20.Px());
    }
    public static AccordionScrollView CreateLightFullWidth(Context context, int cornerRadius)
    {
        var view = new AccordionScrollView(context)
        {
            ListColor = StyleManager.AppColor.White.ColorInfo,
            ViewModel = {
                CellColor = StyleManager.AppColor.White.ColorInfo,
                CellExpandedColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                CellTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                CellExpandedTextColor = StyleManager.AppColor.TaltenexRed.ColorInfo,
            },
            CellTintColor = StyleManager.AppColor.FootballBlack.ColorInfo,
            CellCornerRadius = 0,
            CellSpacing = 0,
            CellPadding = Margins.Empty,
            CellTitleFont = StyleManager.AppFont.Regular(),
            CellTitleFontSize = StyleManager.AppFont.ListItemTitle.Size,
            CellExpandedTitleFont = StyleManager.AppFont.Medium(),
            CellExpandedTitleFontSize = StyleManager.AppFont.ListItemTitle.Size,
        };
        // Uses its own setup, so _accordionNumber stays 0 and FillView adds no leading spacer.
        view.InitViewNoPadding(cornerRadius);
        return view;
    }

    public AccordionScrollView(Context context) : base(context)
    {
        ViewModel = new TALTENEX.Fodbold.BLL.ViewModels.AccordionViewModel();
    }

    /// <summary>
    /// Unlike the factories, this styles, builds and fills in one step, so ViewModel.Items must
    /// already be usable here.
    /// </summary>
    public AccordionScrollView(Context context, int accordionNumber) : base(context)
    {
        ViewModel = new TALTENEX.Fodbold.BLL.ViewModels.AccordionViewModel();
        _accordionNumber = accordionNumber;
        if (_accordionNumber == 2) {
            ListColor = StyleManager.AppColor.TaltenexRed.ColorInfo;
            ViewModel.CellColor = StyleManager.AppColor.DeepRed.ColorInfo;
            ViewModel.CellExpandedColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
            ViewModel.CellTextColor = StyleManager.AppColor.White.ColorInfo;
            ViewModel.CellExpandedTextColor = StyleManager.AppColor.FootballBlack.ColorInfo;
            CellTintColor = StyleManager.AppColor.White.ColorInfo;
            CellCornerRadius = StyleManager.CornerRadius.CardView;
            CellSpacing = 5;
            CellPadding = new Margins(20.Px(), 0, 20.Px(), 0);
        } else {
            ListColor = StyleManager.AppColor.White.ColorInfo;
            ViewModel.CellColor = StyleManager.AppColor.White.ColorInfo;
            ViewModel.CellExpandedColor = StyleManager.AppColor.White.ColorInfo;
            ViewModel.CellTextColor = StyleManager.AppColor.FootballBlack.ColorInfo;
            ViewModel.CellExpandedTextColor = StyleManager.AppColor.FootballBlack.ColorInfo;
            CellTintColor = StyleManager.AppColor.FootballBlack.ColorInfo;
            CellCornerRadius = 0;
            CellSpacing = 0;
            CellPadding = Margins.Empty;
        }
        InitView();
        FillView();
    }

    /// <summary>
    /// SkipWhile only drops nulls before the first real value; later nulls still pass.
    /// LongPressedItem uses WhereNotNull, which drops every null.
    /// </summary>
    protected override void SetupRXValueObservables() {
        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Items).SkipWhile(x => x == null).ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe((DataItem[] x) => {
            FillView();
        }));
        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.SelectedItem).SkipWhile(x => x == null).ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe((DataItem x) => {
            OnSubItemSelected?.Invoke(this, x);
        }));
        ValueObservables.Add(ViewModel.WhenAnyValue(vm => vm.LongPressedItem).WhereNotNull().ObserveOn(System.Threading.SynchronizationContext.Current).Subscribe((DataItem x) => {
            OnSubItemLongPressed?.Invoke(this, x);
        }));
    }
	
    private void InitView()
    {
        // The red style stacks the scroll view under a header whose top corners are rounded to
        // 20.Px() in ListColor. The other style fills the view with a transparent scroll view
        // 10.Px() from the top.
        if (_accordionNumber == 2) {
        var listHeader = new ContentViewHeader(Context);
        AddViewWithId(listHeader);
        AndroidViewExtensions.SetRoundedBackground(listHeader, ListColor.NativeColor(), 20.Px(), 20.Px(), 0, 0);

        _scrollView = new ScrollViewExtended(Context);
        _scrollView.SetBackgroundColor(ListColor.NativeColor());
        AddViewWithId(_scrollView);

        DefaultConstraintSet.With(cs => {
            cs.ConstrainFilledBelow(_scrollView, listHeader);
        });
        } else {
            _scrollView = new ScrollViewExtended(Context);
            _scrollView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            AddViewWithId(_scrollView);

            DefaultConstraintSet.With(cs => {
                cs.ConstrainFilled(_scrollView, new Margins(0, 10.Px(), 0, 0));
            });
        }
        
        // Kept last so that _scrollView exists before anything subscribed here calls FillView.
        SetupRX();
    }
    private void InitViewNoPadding(int cornerRadius)
    {
        var listHeader = new ContentViewHeader(Context);
        listHeader.BackgroundColor = StyleManager.AppColor.White.Color;
        listHeader.CornerRadius = cornerRadius;
        AddViewWithId(listHeader);

        _scrollView = new ScrollViewExtended(Context);
        _scrollView.SetBackgroundColor(ListColor.NativeColor());
        AddViewWithId(_scrollView);

        DefaultConstraintSet.With(cs => {
            cs.ConstrainFilled(_scrollView, new Margins(0, 10.Px(), 0, 0));
        });
        
        SetupRX();
    }

    /// <summary>
    /// Rebuilds from scratch, so existing rows and their expanded state are discarded each time
    /// Items changes.
    /// </summary>
    private void FillView()
    {
        (_scrollView.StackView as ViewGroup)?.RemoveAllViews();

        if(_accordionNumber == 2) {
            _scrollView.AddStackedSpacer(1);
        }

        // Each cell copies the view model's four colours into its own view model, so colour
        // changes made after a fill reach only cells built later.
        ViewModel.Items.ForEach(x => {

            var accordionItem = new AccordionItemView(Context);
            // Placeholder text; UpdateTile below receives the real item.
            accordionItem.Label.Text = "AccordionItem";

            accordionItem.ViewModel.CellColor = ViewModel.CellColor;
            accordionItem.ViewModel.CellExpandedColor = ViewModel.CellExpandedColor;
            accordionItem.ViewModel.CellTextColor = ViewModel.CellTextColor;
            accordionItem.ViewModel.CellExpandedTextColor = ViewModel.CellExpandedTextColor;

            accordionItem.SetBackgroundColor(ViewModel.CellColor.NativeColor());
            accordionItem.SetTintColor(CellTintColor.NativeColor());
            accordionItem.SetButtonLayoutMode(AccordionItemView.ButtonLayoutMode.Wide);
            accordionItem.SetButtonAlignment(AccordionItemView.ButtonAlignment.Top);
            accordionItem.SetTitleFont(CellTitleFont);
            accordionItem.SetExpandedTitleFont(CellExpandedTitleFont);
            accordionItem.SetCustomSeparatorColor(CellCustomSeparatorColor);
            accordionItem.SetCustomSeparatorThickness(CellCustomSeparatorThickness);

            accordionItem.Source = new ItemSource(this);
            // Each cell gets its own ItemSource, which decides how _scrollView scrolls as that
            // cell expands.
            accordionItem.WillExpand += (s, e) => {
                accordionItem.Source.HandleItemExpanding(_scrollView, e);
            };
            _scrollView.AddStackedSubview(accordionItem);

            // The spacer follows every cell, the last one included; a spacing of 0 adds none.
            if (CellSpacing > 0) {
                _scrollView.AddStackedSpacer(CellSpacing); 
            }
            
            // Only horizontal padding is applied; the vertical gap comes from the spacers.
            accordionItem.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(CellPadding.Left, 0, CellPadding.Right, 0));

            accordionItem.UpdateTile(x);
        });
        OnDidFill?.Invoke(this, EventArgs.Empty);
    }

    public void CollapseAll() {
        _scrollView.StackView.Children().Where(x => x is AccordionItemView).ForEach(x => {
            (x as AccordionItemView).Collapse();
        });
    }

	/// <summary>
	/// Each top-level item's Data holds a DataItem[] of sub items. The first sub item whose
	/// Identifier equals the tapped menu item's ParentDataItemIdentifier wins; with no match
	/// SelectedItem becomes null.
	/// </summary>
	private void HandleItemSelected(SSMenuControlItemModel item) {
        DataItem hit = null;
        ViewModel.Items.ForEach(x => {
            ((DataItem[])x.Data).ForEach(y => {
                if (hit == null && y.Identifier == item.ParentDataItemIdentifier) {
                    hit = y;
                }
            });
        });
        ViewModel.SelectedItem = hit;
    }
	private void HandleItemLongPressed(SSMenuControlItemModel item) {
        DataItem hit = null;
        ViewModel.Items.ForEach(x => {
            ((DataItem[])x.Data).ForEach(y => {
                if (hit == null && y.Identifier == item.ParentDataItemIdentifier) {
                    hit = y;
                }
            });
        });
        ViewModel.LongPressedItem = hit;
    }

    /// <summary>
    /// Answers the expansion questions AccordionItemView asks for one cell, using the owning view's
    /// state.
    /// </summary>
    class ItemSource : AccordionItemSource
    {
        readonly AccordionScrollView _controller;
        public ItemSource(AccordionScrollView controller)
        {
            _controller = controller;
        }

        public override SSConstraintLayout GetExpandableContentView(Context context, DataItem[] data, int topPadding)
        {
            // Three items per row, each a third of Screen.Width less 40.Px(), with at least three
            // placeholder columns.
            var menu = SSMenuControl.CreateGridMenu(context, Alignment.Top, topPadding);
            menu.BarBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
            menu.ItemBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo;
            menu.ItemSize = Screen.Width / 3 - 40.Px();
            menu.MinPlaceholderColumns = 3;
            menu.ItemShape = Shape2D.Rect;
            menu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Fill;
            menu.TouchReactMode = SSMenuControlTouchReactMode.Icon;
            menu.MaxRowItems = 3;
            menu.AnimateChangesEnabled = false;
            // Items are added between LockUpdates and Build/UnlockUpdates so that the grid lays
            // out once rather than per item.
            menu.LockUpdates();
            data.ForEach(x => {
                var item = (SSMenuControlItemModel)x.Data;
                // Tags each menu model with its sub DataItem's Identifier; HandleItemSelected and
                // HandleItemLongPressed rely on this to find the DataItem again.
                item.ParentDataItemIdentifier = x.Identifier;
                menu.AddItem(item);
                item.ItemClicked = y => {_controller.HandleItemSelected(y); };
                item.ItemLongPressed = y => {_controller.HandleItemLongPressed(y); };
            });
            menu.Build();
            menu.UnlockUpdates();
            return menu;
        }
        public override bool ShouldScrollToTop(IndexPath indexPath)
        {
            // True for the first six rows (0–5).
            return indexPath.Row < 6;
        }
        public override bool ShouldScrollToBottom(IndexPath indexPath)
        {
            // With 10 items this means Length − 4 = 6, so rows 7, 8 and 9 return true. In lists of
            // fewer than seven items some rows can satisfy both this and ShouldScrollToTop.
            return indexPath.Row > _controller.ViewModel.Items.Length - 4;
        }
        /// <summary>
        /// Ignores indexPath and checks every cell, the asking one included.
        /// </summary>
        public override bool IsAnySiblingExpanded(IndexPath indexPath)
        {
            bool any = false;
            _controller._scrollView.StackView.Children().ForEach(x => {
                // ForEach cannot break, so once a match is found the remaining children are
                // skipped here.
                if (any) {
                    return;
                }
                if (x is AccordionItemView view && view.ViewModel.Model != null) {
                    if (view.ViewModel.Model.ExpandableState == AlreTor.BLL.ExpandableState.Expanded) {
                        any = true;
                    }
                }
            });
            return any;
        }
    }
}
