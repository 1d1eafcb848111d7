/*
 * A list tile that shows a localized "description" heading above an activity's description
 * rendered as HTML. InitTile creates the two labels and stacks them with constraints, with the
 * bottom pinned to the tile padding so the tile's height follows the text. UpdateTile fills the
 * labels from the ClubActivityDTO it is given and then calls the base update.
 */
using Android.Content;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.PageMode;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DataSet;
using Android.Views;
using Android.Util;
using AndroidX.ConstraintLayout.Widget;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles
{
    public class ClubActivitiesDescriptionTileView : ListItemTileView
    {
        /// <summary>
        /// Taken from the configuration at construction, while UpdateTile reads its text from the
        /// data argument.
        /// </summary>
        readonly BLL.DAL.AppService.DTO.ClubActivityDTO clubActivity;

        FDKLabel _titleLabel;
        FDKLabel _descriptionText;

        public ClubActivitiesDescriptionTileView(Context context, ClubActivitiesTileConfiguration configuration)
            : base(context, configuration)
        {
            TouchDownVisualEffect = TouchVisualEffect.None;
            clubActivity = configuration.Activity;
        }

        protected override void InitTile()
        {
            _titleLabel = LabelFactory.Create(Context, true);
            ContentView.Add(_titleLabel);

            _descriptionText = new FDKLabel(Context);
            ContentView.Add(_descriptionText);

            // Chains title then description vertically with equal side margins. The bottom
            // constraint on the description closes the chain so wrapped text sets the tile height.
            ANLayoutConstraints.Activate(
                _titleLabel.ConstrainTop(StyleManager.Dimension.TileTitleTopMargin),
                _titleLabel.ConstrainLeft(StyleManager.Dimension.TileTitleSideMargin),
                _titleLabel.ConstrainRight(StyleManager.Dimension.TileTitleSideMargin),
                _titleLabel.ConstrainWrapHeight(),

                _descriptionText.ConstrainTopToBottom(_titleLabel, StyleManager.Dimension.TileTitleTopMargin),
                _descriptionText.ConstrainLeft(StyleManager.Dimension.TileTitleSideMargin),
                _descriptionText.ConstrainRight(StyleManager.Dimension.TileTitleSideMargin),
                _descriptionText.ConstrainWrapHeight(),
                _descriptionText.ConstrainBottom(StyleManager.Dimension.TileOuterPadding));

        }


        public override void UpdateTile(object data)
        {
            // The cast throws if the data is not a ClubActivityDTO.
            BLL.DAL.AppService.DTO.ClubActivityDTO item = (BLL.DAL.AppService.DTO.ClubActivityDTO)data;


            _titleLabel.Text = BLL.TXT.Get("description");
            // Assigned through HtmlText so that markup in the description is rendered rather than
            // shown as raw text.
            _descriptionText.HtmlText = item.Description;

            ANLayoutConstraints.Activate(_descriptionText.ConstrainWrapHeight());

            // The base update runs after the labels are filled.
            base.UpdateTile(data);
        }

    }
}
