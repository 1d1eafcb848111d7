/*
 * Draws a sort selector: a rounded box of fixed height spanning the tile, with red text in its
 * centre and a red down chevron beside that text. The constructor makes the tile background
 * transparent, so only the rounded box shows. InitTile lays out the views with constraints and
 * shows the configuration's InitialText. UpdateTile(title, data) then replaces that text with the
 * current title.
 */
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.AppUI.CommonTiles
{
    public class ListItemSortingTileView : ListItemTileView
    {
        private FDKLabel centerLabel;
        private ImageView dropdrownIcon;

        public ListItemSortingTileView(Android.Content.Context context, ListItemSortingTileConfiguration config) : base(context, config)
        {
            // This writes onto the configuration object that was passed in, after the base
            // constructor has run.
            Configuration.TileBackgroundColor = ColorInfo.Transparent;
        }

        protected override void InitTile()
        {
            base.InitTile();

            var wrapperView = new SSConstraintLayout(Context);
            wrapperView.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.BackgroundGray.Color, 1.Px(), 20.Px());
            ContentView.AddViewWithId(wrapperView);

            centerLabel = LabelFactory.Create(Context);
            wrapperView.AddViewWithId(centerLabel);

            dropdrownIcon = new ImageView(Context);
            dropdrownIcon.SetResourceImageWithTint("MO_Chevron_Down_36", StyleManager.AppColor.CtaRed.Color);
            wrapperView.AddViewWithId(dropdrownIcon);

            // Only the label is centred, and the chevron is pinned to the label's right edge. The
            // text therefore stays in the middle of the box with the icon outside that centre, and
            // a longer title pushes the icon further right.
            ANLayoutConstraints.Activate(
                // MainView
                wrapperView.ConstrainFillWidth(),
                wrapperView.ConstrainHeight(40.Px()),
                wrapperView.ConstrainCenterX(),
                wrapperView.ConstrainCenterY(),
                // Inner elements
                centerLabel.ConstrainWrap(),
                centerLabel.ConstrainCenter(),
                dropdrownIcon.ConstrainWidth(18.Px()),
                dropdrownIcon.ConstrainHeight(18.Px()),
                dropdrownIcon.Constrain(ConstraintAnchor.Left, centerLabel, ConstraintAnchor.Right),
                dropdrownIcon.ConstrainCenterY()
                );

            // ResetAll clears any earlier attributed text, the new run is added, and
            // RenderAttributedText applies it; UpdateTile repeats the same three steps.
            centerLabel.ResetAll();
            centerLabel.AddAttributedText((Configuration as ListItemSortingTileConfiguration).InitialText, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
            centerLabel.RenderAttributedText();
        }

        public override void UpdateTile(string title, object data)
        {
            base.UpdateTile(data);

            // The title passed here replaces InitialText on every update, while data goes only to
            // the base update.
            centerLabel.ResetAll();
            centerLabel.AddAttributedText(title, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
            centerLabel.RenderAttributedText();
        }
    }
}
