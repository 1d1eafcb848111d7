/*
 * Shows a tile with a centred title and subtitle inside a white box on a transparent background.
 * InitTile builds the views and their constraints once, and UpdateTile later fills the two labels
 * from a pair of strings. The box is a fixed 190 pixels high. The text block wraps its content and
 * is centred vertically, so longer text grows the block about the box's middle.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using ZALRAVIKLabel = TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKLabel;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Utilities;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    public class PersonActivityNoItemsTileView : ListItemTileView
    {
        SSConstraintLayout _view;
        SSConstraintLayout _textView;
        ZALRAVIKLabel _titleLabel;
        ZALRAVIKLabel _subtitleLabel;

        public PersonActivityNoItemsTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
            // Pressing the tile gives no visual feedback.
            TouchDownVisualEffect = TouchVisualEffect.None;
        }

        protected override void InitTile()
        {
            base.InitTile();
            this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            this.ContentView.SetBackgroundColor(StyleManager.AppColor.White.Color);
            
            _view = new SSConstraintLayout(Context);
            this.ContentView.AddViewWithId(_view);

            // This inner layout holds both labels, so they are centred as one block rather than
            // each on its own.
            _textView = new SSConstraintLayout(Context);
            _view.AddViewWithId(_textView);

            _titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemTitle.Font, StyleManager.AppFont.ListItemTitle.Size, GravityFlags.CenterHorizontal, true);
            _textView.AddViewWithId(_titleLabel);

            _subtitleLabel = LabelFactory.Create(Context, StyleManager.AppFont.ListItemSubtitle.Font, StyleManager.AppFont.ListItemSubtitle.Size, GravityFlags.CenterHorizontal, true);
            _textView.AddViewWithId(_subtitleLabel);

            // Every view is added to its parent above before these constraints are activated. The
            // constraints tie each view to its parent, and the subtitle to the title.
            ANLayoutConstraints.Activate
            (
                _view.ConstrainTop(10.Px()),
                _view.ConstrainFillWidth(10.Px()),
                _view.ConstrainHeight(190.Px()),

                _textView.ConstrainFillWidth(),
                _textView.ConstrainWrapHeight(),
                _textView.ConstrainCenterY(),

                _titleLabel.ConstrainFillWidth(),
                _titleLabel.ConstrainWrapHeight(),

                _subtitleLabel.ConstrainTopToBottom(_titleLabel, 10.Px()),
                _subtitleLabel.ConstrainFillWidth(),
                _subtitleLabel.ConstrainWrapHeight()
            );

        }

        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // The positional pattern matches any two-element tuple whose items are both non-null
            // strings. Any other data, or a pair with a null item, leaves the labels showing their
            // previous text.
            if (data is (string title, string subtitle))
            {
                var valueTuple = (title, subtitle);
                _titleLabel.Text = valueTuple.Item1;
                _subtitleLabel.Text = valueTuple.Item2;
            }
        }
    }
}
