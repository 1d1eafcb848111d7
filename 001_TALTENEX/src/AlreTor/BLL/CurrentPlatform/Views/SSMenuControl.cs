namespace AlreTor.BLL.CurrentPlatform.Views;

using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;
using ReactiveUI;

/// <summary>
/// The menu control (tab bar, segmented control, floating and grid menus): a layout whose items
/// are the item models of its view model. Build lays one item view per model out in rows (one
/// row, or rows of MaxRowItems for a grid); a tap selects the item and runs its ItemClicked.
/// </summary>
public partial class SSMenuControl : SSConstraintLayout
{
    public static int DefaultTabBarHeight => 56.Px();
    public static int PreferredSegmentedControlHeight => 36.Px();
    public static int FloatingMenuAdjustedItemSize => 56.Px();
    public static int FloatingMenuAdjustedItemSpacing => 10.Px();

    private readonly LinearLayout _rows;
    private IDisposable _itemModelsChanged;

    public SSMenuControl(Context context) : base(context)
    {
        _rows = new LinearLayout(context) { Orientation = Android.Widget.Orientation.Vertical };
        AddViewWithId(_rows);
        _rows.LayoutParameters = new ViewGroup.LayoutParams(LP.MatchParent, LP.WrapContent);
    }

    public SSMenuControlViewModel ViewModel { get; set; } = new SSMenuControlViewModel();

    /// <summary>
    /// While false, item changes are applied without animation.
    /// </summary>
    public bool AnimateChangesEnabled { get; set; } = true;

    public bool IsBuilt { get; private set; }

    public bool IsSegmentedControl => ViewModel.IsSegmentedControl;

    public int SelectedIndex => ViewModel.SelectedIndex;

    public int ItemSize { get; set; } = 48.Px();
    public int Spacing { get; set; }
    public int BarCornerRadius { get; set; }
    public int MaxRowItems { get => ViewModel.MaxRowItems; set => ViewModel.MaxRowItems = value; }
    public GravityFlags FloatingMenuGravity { get; set; } = GravityFlags.Right;
    public Typeface SelectedSegmentTitleFont { get; set; }
    public ColorInfo PreferredSuperviewBackgroundColor { get; set; }
    public ColorInfo SelectedSegmentColor { get => ViewModel.SelectedSegmentColor; set => ViewModel.SelectedSegmentColor = value; }
    public ColorInfo BarBackgroundColor { get => ViewModel.BarBackgroundColor; set => ViewModel.BarBackgroundColor = value; }
    public ColorInfo ItemBackgroundColor { get => ViewModel.ItemBackgroundColor; set => ViewModel.ItemBackgroundColor = value; }
    public Shape2D ItemShape { get => ViewModel.ItemShape; set => ViewModel.ItemShape = value; }
    public SSMenuControlItemsDistributionMode ItemsDistributionMode { get => ViewModel.ItemsDistributionMode; set => ViewModel.ItemsDistributionMode = value; }
    public SSMenuControlTouchReactMode TouchReactMode { get => ViewModel.TouchReactMode; set => ViewModel.TouchReactMode = value; }

    /// <summary>A grid menu shows at least this many columns, placeholders filling a short row.</summary>
    public int MinPlaceholderColumns { get; set; }

    /// <summary>A grid menu keeps its item views when rebuilt, only rebinding them.</summary>
    public bool RecycleGrid { get; set; }

    /// <summary>When false, the item subscriptions stay when the control leaves its parent.</summary>
    public bool UnsubscribeValueObservablesOnRemove { get; set; } = true;

    /// <summary>Called with the grid's height once it is first laid out.</summary>
    public Action<int> OnGridInitialLayedOut { get; set; }

    private Alignment _gridAlignment = Alignment.Center;

    public static SSMenuControl CreateTabBar(Context context, SSMenuControlTabBarConfiguration configuration)
    {
        var control = new SSMenuControl(context);
        control.ViewModel.IsTabBar = true;
        if (configuration?.BarBackgroundColor != null)
        {
            control.BarBackgroundColor = configuration.BarBackgroundColor;
        }
        return control;
    }

    public static void BuildTabBar(SSMenuControl control, SSMenuControlTabBarConfiguration configuration)
    {
        if (configuration?.ItemModels != null)
        {
            foreach (var item in configuration.ItemModels)
            {
                if (item.ItemClicked == null && configuration.ItemClicked != null)
                {
                    item.ItemClicked = configuration.ItemClicked;
                }
                control.AddItem(item);
            }
        }
        control.Build();
    }

    public static SSMenuControl CreateSegmentedControl(Context context)
    {
        var control = new SSMenuControl(context);
        control.ViewModel.IsSegmentedControl = true;
        control.BarCornerRadius = PreferredSegmentedControlHeight / 2;
        control.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Fill;
        return control;
    }

    public static SSMenuControl CreateFloatingMenu(Context context)
    {
        var control = new SSMenuControl(context);
        control.ViewModel.IsFloatingMenu = true;
        control.ItemSize = FloatingMenuAdjustedItemSize;
        control.Spacing = FloatingMenuAdjustedItemSpacing;
        return control;
    }

    public static SSMenuControl CreateGridMenu(Context context, Alignment alignment, int topPadding = 0)
    {
        var control = new SSMenuControl(context);
        control.ViewModel.IsGridMenu = true;
        control._gridAlignment = alignment;
        control.SetPadding(0, topPadding, 0, 0);
        return control;
    }

    public void AddItem(SSMenuControlItemModel item)
    {
        ViewModel.ItemModels.Add(item);
    }

    /// <summary>Replaces all items in one change.</summary>
    public void ReplaceItems(params SSMenuControlItemModel[] items)
    {
        ViewModel.LockUpdates();
        ViewModel.ItemModels.Clear();
        foreach (var item in items)
        {
            ViewModel.ItemModels.Add(item);
        }
        ViewModel.UnlockUpdates();
        if (IsBuilt)
        {
            LayoutItems();
        }
    }

    public void LockUpdates() => ViewModel.LockUpdates();

    public void UnlockUpdates()
    {
        ViewModel.UnlockUpdates();
        if (IsBuilt)
        {
            LayoutItems();
        }
    }

    public void Build()
    {
        if (BarBackgroundColor != null)
        {
            if (BarCornerRadius > 0)
            {
                this.SetRoundedBackground(BarBackgroundColor.NativeColor(), BarCornerRadius);
            }
            else
            {
                SetBackgroundColor(BarBackgroundColor.NativeColor());
            }
        }
        LayoutItems();
        IsBuilt = true;
        _itemModelsChanged ??= ViewModel.ObservableForProperty(vm => vm.ItemModelsChanged)
            .Subscribe(x =>
            {
                if (x.Value == true)
                {
                    LayoutItems();
                }
            });
        if (ViewModel.IsGridMenu && OnGridInitialLayedOut != null)
        {
            Post(() => OnGridInitialLayedOut?.Invoke(GetPresumedGridMenuHeight()));
        }
    }

    private int RowSize
    {
        get
        {
            var count = ViewModel.ItemModels.Count;
            if (ViewModel.IsGridMenu && MaxRowItems > 0)
            {
                return MaxRowItems;
            }
            return Math.Max(count, 1);
        }
    }

    /// <summary>Builds (or rebinds) one item view per item model; the item views live with SSMenuControlItemView.</summary>
    partial void LayoutItems();

    /// <summary>Shows the item at the index as the selected one.</summary>
    partial void ShowSelectedItem(int index);

    partial void UpdateItemBadge(int index, string value);

    partial void MeasureItemHeight(ref int height);

    private void OnItemClicked(int index)
    {
        if (index < 0 || index >= ViewModel.ItemModels.Count)
        {
            return;
        }
        var model = ViewModel.ItemModels[index];
        if (ViewModel.IsTabBar || ViewModel.IsSegmentedControl)
        {
            ViewModel.SelectedIndex = index;
            ShowSelectedItem(index);
        }
        model.ItemClicked?.Invoke(model);
    }

    /// <summary>Sets the badge of the item at the index (empty or null removes it).</summary>
    public void UpdateBadgeValue(int index, string value)
    {
        if (index < 0 || index >= ViewModel.ItemModels.Count)
        {
            return;
        }
        ViewModel.ItemModels[index].BadgeValue = value;
        UpdateItemBadge(index, value);
    }

    /// <summary>The height of the grid once laid out: its rows of items with their spacing, and the top padding.</summary>
    public int GetPresumedGridMenuHeight()
    {
        var count = ViewModel.ItemModels.Count;
        var rows = count == 0 ? 0 : (count + RowSize - 1) / RowSize;
        var itemHeight = ItemSize;
        MeasureItemHeight(ref itemHeight);
        return PaddingTop + rows * itemHeight + Math.Max(rows - 1, 0) * Spacing;
    }

    /// <summary>
    /// Makes the menu visible; animated and delay (milliseconds) only affect how it appears.
    /// </summary>
    public void Show(bool animated = true, int delay = 0)
    {
        Visibility = ViewStates.Visible;
    }

    public void Hide(bool animated = true)
    {
        Visibility = ViewStates.Gone;
    }

    protected override void OnDetachedFromWindow()
    {
        if (UnsubscribeValueObservablesOnRemove)
        {
            _itemModelsChanged?.Dispose();
            _itemModelsChanged = null;
        }
        base.OnDetachedFromWindow();
    }
}
