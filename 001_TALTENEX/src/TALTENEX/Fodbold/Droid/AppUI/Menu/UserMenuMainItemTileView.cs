/*
 * Shows, in a collapsible tile, the shortcut chosen for the floating menu. The constructor gets
 * the shared MyFootballMenuViewModel by the configuration's provider id, chooses the starting
 * expanded or collapsed state and builds the header. InitTile then lays out an info text, a large
 * round icon with the shortcut's title under it, and a small round copy of the icon in the header.
 * The small icon is shown only while the tile is collapsed; OnDidChangeExpandableState switches
 * it, saves the new state in the configuration and notes the first collapse in the view model.
 * UpdateTile fills both icons and the title from the first item of its data list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.MenuControl;
using FDKLabel = TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKLabel;
using ListItemTileView = TALTENEX.Fodbold.Droid.AppUI.CommonTiles.ListItemTileView;

namespace TALTENEX.Fodbold.Droid.AppUI.Menu
{
    /// <summary>
    /// Tile view der viser menuknappen for den nu aktuelle menu i "Min fodbold"-menuen i ovrerfladdersiden
    /// Viser også den valgte menu i en mindre ikon øverst til højre i denne tile view
    /// </summary>
    public class UserMenuMainItemTileView : ListItemTileView
    {
        #region Props
        private SSConstraintLayout? _innerContentView; 
        /// <summary>
        /// The interaction flag read in the constructor and set in OnDidChangeExpandableState lives
        /// on this view model, not on the tile, so a newly built tile sees it too.
        /// </summary>
        private readonly MyFootballMenuViewModel _viewModel;
        private RelativeLayout? _menuItemView;
        private ImageView? _menuItemIconView;
        private FDKLabel? _menuItemLabel;
        private RelativeLayout? _menuItemViewSmall;
        private ImageView? _menuItemIconViewSmall;
        private FDKLabel? _infoLabel;
        #endregion

        public UserMenuMainItemTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            Title = "Min Supergenvej";

            TitleSize = StyleManager.AppFont.H5.Size;
            TextColor = StyleManager.AppColor.CtaRed.Color;

            UpperCasedTitle = true;
            CellViewCornerRadius = 10.Px();

            CollapsibleStack = true;
            CollapsibleStackAnimated = (true, false);
            _viewModel = (MyFootballMenuViewModel)ViewModelProvider.Instance.Get(configuration.UnderlyingViewModelProviderId);
            // Until the user has collapsed the tile once it always starts expanded; after that the
            // state saved in the configuration by OnDidChangeExpandableState is restored.
            CollapsibleInitialState = _viewModel.DidInteractWithUserMenuMainItemSelectionView ? 
                configuration.CurrentExpandableState : AlreTor.BLL.ExpandableState.Expanded;
            
            // The second inset is 60 px plus half the floating menu item size, the same half size
            // that InitTile uses for the small icon in the header.
            BuildHeaderView(20.Px(), 
                            60.Px() + SSMenuControl.FloatingMenuAdjustedItemSize.Percent(50), 
                            15.Px(), 
                            20.Px(), StyleManager.AppColor.Transparent.Color);
            InitTile();
        }

        #region Overrides
        override protected void InitTile()
        {
            // All sizes come from the floating menu item size; for a size of 200 the small box is
            // 100, the small corner radius 50, the large icon image 80 and the small icon image
            // 40.
            var size = SSMenuControl.FloatingMenuAdjustedItemSize;
            var smallItemSize = size.Percent(50);
            var smallIconSize = smallItemSize;
            var iconSize = smallIconSize.Percent(50);
            var iconSizeBig = size.Percent(40);
            
            // -- Det viste ingre indhold
            _innerContentView = new SSConstraintLayout(Context);
            _innerContentView!.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
            // Only the stack gets the large icon, label and info text; the small icon is added to
            // HeaderView further down.
            StackView!.Add(_innerContentView);
            StackView.AddSpacerView(10.Px());

            _menuItemLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 13, GravityFlags.Center);
            _menuItemLabel.SetTextColor(StyleManager.AppColor.CtaRed.Color);
            _menuItemLabel.SetMultiline(true);
            _innerContentView.Add(_menuItemLabel);

            var infoLabelText = "Din Supergenvej i den flydende menu er";
            _infoLabel = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font, true);
            _infoLabel!.SetTextColor(StyleManager.AppColor.CtaRed.Color);
            _infoLabel!.Text = infoLabelText;
            _innerContentView.Add(_infoLabel);

            _menuItemView = new RelativeLayout(Context);
            _menuItemView!.SetRoundedBackground
            (
                StyleManager.AppColor.White.Color, 
                StyleManager.AppColor.CtaRed.Color, 
                2.Px(),
                (float)smallItemSize
            );
            _innerContentView.Add(_menuItemView);

            _menuItemIconView = new ImageView(Context);
            _menuItemIconView!.SetScaleType(ImageView.ScaleType.FitXy);
            _menuItemIconView.SetRelativeLayoutParameters(iconSizeBig, new[] { new LayoutRuleInfo(LayoutRules.CenterInParent) });
            _menuItemView.Add(_menuItemIconView);

            _menuItemViewSmall = new RelativeLayout(Context);
            _menuItemViewSmall!.SetRoundedBackground
            (
                StyleManager.AppColor.White.Color, 
                StyleManager.AppColor.CtaRed.Color, 
                1.Px(),
                (float)iconSize
            );
            HeaderView!.Add(_menuItemViewSmall);

            _menuItemIconViewSmall = new ImageView(Context);
            _menuItemIconViewSmall!.SetScaleType(ImageView.ScaleType.FitXy);
            _menuItemIconViewSmall.SetRelativeLayoutParameters(smallIconSize.Percent(40), new[] { new LayoutRuleInfo(LayoutRules.CenterInParent) });
            _menuItemViewSmall.Add(_menuItemIconViewSmall);

            // The large icon sits at the top, centred over the title label, which is 35 % of the
            // screen width and 20 px from the right with a 6 px gap below the icon. The info text
            // runs from 20 px on the left to 40 px before the icon and is centred on it
            // vertically, and the small icon is centred vertically 50 px from the right.
            ANLayoutConstraints.Activate
            (
                _menuItemLabel!.ConstrainRight(20.Px()),
                _menuItemLabel!.ConstrainWidth(Screen.Width.Percent(35)),
                _menuItemLabel!.ConstrainTopToBottom(_menuItemView, 6.Px()),
                _menuItemLabel!.ConstrainHeightGreaterThanOrEqualTo(0),

                _infoLabel!.ConstrainLeft(20.Px()),
                _infoLabel!.ConstrainRightToLeft(_menuItemView, 40.Px()),
                _infoLabel!.ConstrainCenterY(_menuItemView),
                _infoLabel!.ConstrainHeightGreaterThanOrEqualTo(0),

                _menuItemView!.ConstrainTop(),
                _menuItemView!.ConstrainCenterX(_menuItemLabel),
                _menuItemView!.ConstrainWidth(SSMenuControl.FloatingMenuAdjustedItemSize),
                _menuItemView!.ConstrainHeight(SSMenuControl.FloatingMenuAdjustedItemSize),

                _menuItemViewSmall.ConstrainCenterY(),
                _menuItemViewSmall.ConstrainRight(50.Px()),
                _menuItemViewSmall.ConstrainWidth(smallItemSize),
                _menuItemViewSmall.ConstrainHeight(smallItemSize)
            );
            
            // When the tile starts expanded the large icon is in view, so the small copy is
            // hidden; when it starts collapsed the small copy keeps its default alpha.
            if (CollapsibleInitialState == AlreTor.BLL.ExpandableState.Expanded)
                _menuItemViewSmall.Alpha = 0;

            if (Configuration.BottomAnchoredButtonGroupConfiguration != null)
            {
                InitStackedButtonGroup(Configuration.BottomAnchoredButtonGroupConfiguration);
            }

            DidInitView();
        }

        protected override void OnDidChangeExpandableState(AlreTor.BLL.ExpandableState newState)
        {
            base.OnDidChangeExpandableState(newState);

            // Only the first collapse sets the flag; from then on the constructor uses the saved
            // state instead of forcing the tile open.
            if (newState == AlreTor.BLL.ExpandableState.Collapsed && !_viewModel.DidInteractWithUserMenuMainItemSelectionView)
                _viewModel.DidInteractWithUserMenuMainItemSelectionView = true;

            // Saved in the configuration so that a tile built later from the same configuration
            // starts in this state.
            Configuration.CurrentExpandableState = newState;
            
            // Expanding hides the small icon at once, while collapsing fades it in over 250.
            if (newState == AlreTor.BLL.ExpandableState.Expanded)
                _menuItemViewSmall!.Alpha = 0;
            else
                _menuItemViewSmall!.FadeAlphaTo(1, 250);
        }

        public override void UpdateTile(Object data)
        {
            base.UpdateTile(data);
            // Only the first item is used; an empty list gives null, the type test fails and
            // nothing changes.
            var item = ((List<SSMenuControlItemModel>)data).FirstOrDefault();
            // Items that are not UserMenuMainItemSelectionItemModel are ignored; the icon comes
            // from the base model and the title from AssociatedTitle.
            if (item is UserMenuMainItemSelectionItemModel mi)
            {
                _menuItemIconViewSmall!.SetImageReference(item.IconImageReference);
                _menuItemIconView!.SetImageReference(item.IconImageReference);
                _menuItemLabel!.Text = mi.AssociatedTitle;
            }
        }
        #endregion
    }
}
