/*
 * Draws a rounded search-filter control: a centred red label with a small chevron just to its
 * right, inside a 40-pixel-high box that fills the tile's width. InitTile shows the
 * configuration's preselected filter title. UpdateTile sets a given title in the same font and
 * colour.
 */
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using ZALRAVIKLabel = TALTENEX.Fodbold.Droid.AppUI.Controls.FDK.FDKLabel;

namespace TALTENEX.Fodbold.Droid.AppUI.Statistics.Tiles
{
    public class TeamStatisticsTeamProfilesSearchFilterTileView : ListItemTileView
    {
        ZALRAVIKLabel centerLabel;
        ImageView dropdrownIcon;

        public TeamStatisticsTeamProfilesSearchFilterTileView(Android.Content.Context context, PlayerStatisticTileConfiguration config ) : base(context, config)
        {
            // The tile's own configured colour is transparent, so only the rounded layout below
            // gets a filled background.
            Configuration.TileBackgroundColor = ColorInfo.Transparent;
        }

        protected override void InitTile()
        {
            base.InitTile();

            SSConstraintLayout layout = new SSConstraintLayout(this.Context);
            layout.SetRoundedBackground(StyleManager.AppColor.White.Color, StyleManager.AppColor.BackgroundGray.Color, 1.Px(), 20.Px());
            this.ContentView.AddViewWithId(layout);

            centerLabel = LabelFactory.Create(Context);
            layout.AddViewWithId(centerLabel);

            dropdrownIcon = new ImageView(Context);
            dropdrownIcon.SetResourceImageWithTint("MO_Chevron_Down_36", StyleManager.AppColor.CtaRed.Color);
            layout.AddViewWithId(dropdrownIcon);

            // The chevron's left edge is anchored to the label's right edge, so it follows the
            // text as the wrapped, centred label changes width. Only the label is centred, so the
            // label and chevron together sit slightly right of centre.
            ANLayoutConstraints.Activate
            (
                layout.ConstrainFillWidth(),
                layout.ConstrainHeight(40.Px()),
                layout.ConstrainCenterX(),
                layout.ConstrainCenterY(),

                centerLabel.ConstrainWrap(),
                centerLabel.ConstrainCenter(),

                dropdrownIcon.ConstrainWidth(18.Px()),
                dropdrownIcon.ConstrainHeight(18.Px()),
                dropdrownIcon.Constrain(ConstraintAnchor.Left,     centerLabel, ConstraintAnchor.Right),
                dropdrownIcon.ConstrainCenterY()
            );


            centerLabel.ResetAll();
            // Configuration is cast to PlayerStatisticTileConfiguration to read the preselected
            // title. The constructor accepts only that type.
            centerLabel.AddAttributedText((Configuration as PlayerStatisticTileConfiguration).preSelectedSearchFilterTitled, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
            centerLabel.RenderAttributedText();
        }

        public override void UpdateTile(string title, object data)
        {
            base.UpdateTile(data);

            // These steps run in the same order as in InitTile, so a new title gets the same body
            // font and red colour as the first one.
            centerLabel.ResetAll();
            centerLabel.AddAttributedText(title, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.CtaRed.Color);
            centerLabel.RenderAttributedText();
        }
    }
}
