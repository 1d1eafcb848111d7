/*
 * Builds a section header that shows a right-aligned horizontal row of small white rounded tiles,
 * one per text in the configuration's HeaderItems. The constructor works out the tile height and
 * corner radius first, because both the row constraints and GetItemView use them. It then places
 * the row in the constraint layout and fills it with the tiles that GetItemView builds. Title is
 * only stored and is not read in this file.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Pool.Tiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Drawing;
using AlreTor.BLL.CurrentPlatform.Views;
using static AlreTor.BLL.CurrentPlatform.Screen;

namespace TALTENEX.Fodbold.Droid.AppUI.SectionHeaders
{
    public class PoolPositionRecyclerViewSectionHeaderView : RecyclerViewSectionHeaderView
    {
        #region Fields

        private readonly PoolPositionSectionHeaderConfiguration _configuration;
        private readonly Android.Widget.LinearLayout            _itemsStackView;
        /// <summary>
        /// Tile and row height, taken once from the configured item size through Px(); the row
        /// constraint and every tile share it.
        /// </summary>
        private readonly int                                    _itemSize;
        private readonly float                                  _itemCornerRadius;

        #endregion
        #region Constructors

        public PoolPositionRecyclerViewSectionHeaderView(Context context, PoolPositionSectionHeaderConfiguration configuration) : base(context, configuration)
        {
            _configuration      = configuration;
            _itemSize           = _configuration.ItemSize.Px();
            // A quarter of the configured size, taken from the raw ItemSize rather than the Px()
            // result; for example, an ItemSize of 40 gives a radius of 10.
            _itemCornerRadius   =_configuration.ItemSize / 4f;

            _itemsStackView = new Android.Widget.LinearLayout(this.Context);
            _itemsStackView.Orientation = Android.Widget.Orientation.Horizontal;
            _itemsStackView.SetGravity(Android.Views.GravityFlags.Center);
            // The row gets an id before the constraint set below refers to it, since
            // ConstraintLayout constraints point at views by id.
            AddViewWithId(_itemsStackView);
            
            // Pins the row to the right edge and centers it vertically. Its width wraps its tiles
            // and its height is fixed at _itemSize; ApplyTo commits these constraints to this
            // layout.
            DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainRight(_itemsStackView);
                cs.ConstrainCenterY(_itemsStackView);
                cs.ConstrainWrapWidth(_itemsStackView);
                cs.ConstrainHeight(_itemsStackView, _itemSize);
                cs.ApplyTo(this);
            });

            // Tiles are added in array order, so an empty HeaderItems leaves an empty row. The
            // (int) cast drops any fraction of RightItemsWidthPercent, so 12.5 becomes 12 percent.
            for(int i=0;i<_configuration.HeaderItems.Length;i++)
            {
                var header = _configuration.HeaderItems[i];
                var headerView = GetItemView(header);
                _itemsStackView.Add(headerView);
                headerView.SetLinearLayoutParameters(
                    Width.Percent((int)PoolPositionTileView.RightItemsWidthPercent), 
                    _itemSize);
            }
        }

        #endregion
        #region Properties


        public string? Title { get; set; }

        #endregion
        #region Methods

        /// <summary>
        /// Builds one tile as an outer constraint layout whose size comes from the row's linear
        /// layout parameters. Inside it sits a centered square frame of _itemSize with a rounded
        /// white background, holding a centered SemiBold size-10 black label that fills the frame.
        /// </summary>
        private SSConstraintLayout GetItemView(string text)
        {
            var outerView = new SSConstraintLayout(this.Context);
            var innerView = new Android.Widget.FrameLayout(this.Context);
            innerView.SetRoundedBackground(StyleManager.AppColor.White.Color, _itemCornerRadius);
            outerView.AddViewWithId(innerView);

            var label = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, 10);
            label.Text = text;
            label.Gravity = Android.Views.GravityFlags.Center;
            label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            innerView.Add(label);
            label.FillLayout();

            outerView.DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainSize(innerView, _itemSize);
                cs.ConstrainCenter(innerView);
                cs.ApplyTo(outerView);
            });
            return outerView;
        }
        #endregion
    }
}
