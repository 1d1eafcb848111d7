/*
 * Shows a grid menu of icon items inside a list tile, three items per row, and fades the tile in
 * once the grid has first been laid out. The constructor styles the title and header and then
 * calls InitTile, which builds the menu only once. UpdateTile fills the menu from a list of item
 * models. On the first fill it builds, fills and shows the menu. On later fills it clears the
 * existing items and adds the new ones, with view-model updates locked and change animation turned
 * off during the swap.
 */
using System.Collections.Generic;
using Android.Content;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

public class IconMenuTileView : ListItemTileView
{
    private SSMenuControl _menu;

    public IconMenuTileView(Context context, string title, ListItemTileConfiguration configuration) : base(context, configuration)
    {
        Title = title;
        TitleSize = StyleManager.AppFont.H5.Size;
        TextColor = StyleManager.AppColor.FootballBlack.Color;
        UpperCasedTitle = true;
        CellViewCornerRadius = 10.Px();
        // The tile starts fully transparent, and the OnGridInitialLayedOut callback set in
        // InitMenu fades it to 1.
        Alpha = 0;
        BuildHeaderView(20.Px(), 20.Px(), 15.Px(), 20.Px(), StyleManager.AppColor.Transparent.Color);
        InitTile();
    }

    protected override void InitTile()
    {
        // Repeated InitTile calls return here once a menu exists, so a second menu is never
        // stacked into StackView.
        if (_menu is not null) return;
        Alpha = 0;
        InitMenu();
    }

    private void InitMenu()
    {
        _menu = SSMenuControl.CreateGridMenu(Context, Alignment.Center, 0);
        _menu.BarBackgroundColor = ColorInfo.Transparent;
        _menu.ItemBackgroundColor = ColorInfo.Transparent;
        // Each item is a third of the screen width minus 40; on a 1080-pixel-wide screen this
        // gives 1080 / 3 - 40 = 320.
        _menu.ItemSize = Screen.Width / 3 - 40;
        _menu.ItemShape = Shape2D.Rect;
        _menu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Fill;
        _menu.TouchReactMode = SSMenuControlTouchReactMode.Icon;
        _menu.MaxRowItems = 3;
        _menu.Id = NextControlId();
        _menu.UnsubscribeValueObservablesOnRemove = false;

        _menu.RecycleGrid = true;
        _menu.UnsubscribeValueObservablesOnRemove = false;
        StackView.Add(_menu);
        _menu.SetLinearLayoutParameters();
        StackView.AddSpacerView(15.Px());

        SetBackgroundColor(Configuration.TileBackgroundColor.NativeColor());

        _menu.ViewModel.ViewTitle = "UserMenuAllItems";

        // The fade-in waits for the first grid layout, so the tile stays invisible until items
        // have positions.
        _menu.OnGridInitialLayedOut = _ =>
        {
            this.FadeAlphaTo(1);
        };

        if (Configuration.BottomAnchoredButtonGroupConfiguration is not null)
        {
            InitStackedButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration);
        }
    }

    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);

        if (_menu is null) return;

        // data must be a List<SSMenuControlItemModel>; any other type makes this cast throw
        // InvalidCastException.
        var items = (List<SSMenuControlItemModel>)data;

        if (items.NullOrEmpty()) return;

        // Updates are locked and animation is disabled so the whole item swap is applied as one
        // change. Both are restored in reverse order at the end.
        _menu.ViewModel.LockUpdates();
        _menu.AnimateChangesEnabled = false;

        // Existing item models mean the menu was already built and shown, so only its items are
        // replaced. Otherwise this is the first fill, which builds, adds and then shows the menu.
        if (_menu.ViewModel.ItemModels.Count > 0)
        {
            _menu.ViewModel.ItemModels.Clear();
            items?.ForEach(x => { _menu.AddItem(x); });
        }
        else
        {
            _menu.Build();
            items?.ForEach(x => { _menu.AddItem(x); });
            _menu.Show(false, 0);
        }

        _menu.AnimateChangesEnabled = true;
        _menu.ViewModel.UnlockUpdates();
    }
}
