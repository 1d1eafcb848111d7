/*
 * Builds a section header for a pool-position list. A horizontal LinearLayout is pinned to the
 * right edge and centred vertically. It holds one cell per string in the configuration's
 * HeaderItems, in array order. Each cell is an SSConstraintLayout wrapping a square, rounded,
 * white FrameLayout with a centred label. Every cell gets the screen-width share that
 * PoolPositionTileView defines for its right-hand items.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Pool.Tiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.Droid.AppUI.Pool
{
    public class PoolPositionRecyclerViewSectionHeaderView : TALTENEX.Fodbold.Droid.AppUI.Controls.RecyclerViewSectionHeaderView
    {
        private readonly PoolPositionSectionHeaderConfiguration _configuration;
        private readonly LinearLayout _itemsStackView;
        private readonly int _itemSize;
        private readonly float _itemCornerRadius;

        public PoolPositionRecyclerViewSectionHeaderView(Context context, PoolPositionSectionHeaderConfiguration configuration) : base(context, configuration)
        {
            _configuration = configuration;
            // _itemSize holds ItemSize.Px() and sizes both the strip height and the square cells,
            // while the corner radius below is taken from the raw ItemSize: ItemSize 40 gives a
            // radius of 10f.
            _itemSize = _configuration.ItemSize.Px();
            _itemCornerRadius = (_configuration.ItemSize / 4f);

            _itemsStackView = new LinearLayout(Context);
            _itemsStackView.Orientation = Android.Widget.Orientation.Horizontal;
            _itemsStackView.SetGravity(GravityFlags.Center);
            AddViewWithId(_itemsStackView);

            // The strip is pinned to the right, centred vertically, wraps its width and has a
            // fixed height of _itemSize, so adding cells widens it towards the left.
            DefaultConstraintSet.With(cs =>
            {
                cs.ConstrainRight(_itemsStackView);
                cs.ConstrainCenterY(_itemsStackView);
                cs.ConstrainWrapWidth(_itemsStackView);
                cs.ConstrainHeight(_itemsStackView, _itemSize);
                cs.ApplyTo(this);
            });

            for (var i = 0; i < _configuration.HeaderItems.Length; i++)
            {
                var item = _configuration.HeaderItems[i];
                var itemView = GetItemView(item);
                _itemsStackView.Add(itemView);
                // The cell width uses the same RightItemsWidthPercent constant as
                // PoolPositionTileView, so header cells get the same share of screen width as that
                // tile's right-hand items; the height stays _itemSize.
                itemView.SetLinearLayoutParameters(Screen.Width.Percent((int)PoolPositionTileView.RightItemsWidthPercent), _itemSize);
            }
        }

        public string Title { get; set; }

        private SSConstraintLayout GetItemView(string text)
        {
            var outerView = new SSConstraintLayout(Context);
            var innerView = new FrameLayout(Context);
            innerView.SetRoundedBackground(StyleManager.AppColor.White.Color, _itemCornerRadius);
            outerView.AddViewWithId(innerView);

            var label = LabelFactory.Create(Context, MontserratFontWeight.SemiBold, 10f);
            label.Text = text;
            label.Gravity = GravityFlags.Center;
            label.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            innerView.Add(label);
            label.FillLayout();

            outerView.DefaultConstraintSet.With(cs =>
            {
                // The inner square is exactly _itemSize on each side and centred, so when the
                // outer cell is wider the extra width splits into equal margins on both sides.
                cs.ConstrainSize(innerView, _itemSize);
                cs.ConstrainCenter(innerView);
                cs.ApplyTo(outerView);
            });

            return outerView;
        }
    }
}
