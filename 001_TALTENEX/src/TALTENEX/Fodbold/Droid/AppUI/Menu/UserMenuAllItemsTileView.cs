/*
 * Shows all "Min fodbold" menu items as a grid of at most three per row inside a tile of the flat
 * list. The constructor sets up the header, makes the tile invisible and builds the grid menu
 * once. The tile fades in when the grid has finished its first layout. UpdateTile takes a list of
 * SSMenuControlItemModel and rebuilds the grid's items while updates are locked; tapping an item
 * converts its navigation value to a NavigationIdentifier and asks the current page's view model
 * to navigate there.
 */
using System.Collections.Generic;
using Android.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.Droid.AppUI.Menu
{
    /// <summary>
    /// Viser "alle"-menupunkter for "Min fodbold"-menuen i fladdersiden
    /// </summary>
    public class UserMenuAllItemsTileView : ListItemTileView
    {
        /// <summary>
        /// Stays null until InitMenu runs, and serves as the marker that the menu is built;
        /// UpdateTile does nothing while it is null.
        /// </summary>
        private SSMenuControl? _menu;

        public UserMenuAllItemsTileView(Context context, string title, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            Title = title;
            TitleSize = StyleManager.AppFont.H5.Size;
            TextColor = StyleManager.AppColor.FootballBlack.Color;
            UpperCasedTitle = true;
            CellViewCornerRadius = 10.Px();
            this.Alpha = 0;
            BuildHeaderView(20.Px(), 20.Px(), 15.Px(), 20.Px(), StyleManager.AppColor.Transparent.Color);
            InitTile();
        }

        #region Overrides
        override protected void InitTile()
        {
            // The null check makes repeated calls harmless: only the first one adds a menu to the
            // stack.
            if (_menu == null)
            {
                Alpha = 0;
                InitMenu();
            }
        }
        #endregion

        #region Privates
        private void InitMenu()
        {
            _menu = SSMenuControl.CreateGridMenu(Context, Alignment.Center, 0);
            _menu.BarBackgroundColor = ColorInfo.Transparent;
            _menu.ItemBackgroundColor = ColorInfo.Transparent;
            // A third of the screen width minus 40; for a width of 1080 that is 360 − 40 = 320 per
            // item.
            _menu.ItemSize = (Screen.Width / 3) - 40;
            _menu.ItemShape = Shape2D.Rect;
            _menu.ItemsDistributionMode = SSMenuControlItemsDistributionMode.Fill;
            _menu.TouchReactMode = SSMenuControlTouchReactMode.Icon;
            _menu.MaxRowItems = 3;
            _menu.Id = NextControlId();
            _menu.UnsubscribeValueObservablesOnRemove = false;
            _menu.RecycleGrid = true;
            _menu.UnsubscribeValueObservablesOnRemove = false;

            StackView!.Add(_menu);
            _menu.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            StackView.AddSpacerView(15.Px());
            SetBackgroundColor(Configuration.TileBackgroundColor.NativeColor());
            _menu.ViewModel.ViewTitle = "UserMenuAllItems";
            // The tile has been invisible since the constructor; it becomes visible only after the
            // grid's first layout, so half-built rows are not shown.
            _menu.OnGridInitialLayedOut = x =>
            {
                this.FadeAlphaTo(1);
            };

            if (Configuration.BottomAnchoredButtonGroupConfiguration != null)
            {
                InitStackedButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration);
            }
        }
        #endregion

        #region Publics
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            if (_menu == null)
                return;

            // Data of any other type throws InvalidCastException; a null or empty list returns
            // below and keeps the current items.
            List<SSMenuControlItemModel> items = (List<SSMenuControlItemModel>)data;

            if (items.NullOrEmpty()) return;

            _menu.ViewModel.LockUpdates();
            // With no current page view model the ?. makes a tap do nothing; the updates stay
            // locked until the toolbox is rebuilt.
            MenuUtils.BuildToolBox(_menu, items, nav => AppResources.GetCurrentPageViewModel()?.RequestNavigationIdentifier(nav.ToEnum<NavigationIdentifier>()), null);
            _menu.ViewModel.UnlockUpdates();
        }
        #endregion
    }
}
