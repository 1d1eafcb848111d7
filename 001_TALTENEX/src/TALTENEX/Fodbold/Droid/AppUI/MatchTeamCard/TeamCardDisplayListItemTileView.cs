/*
 * Renders one row of a team card list from either a TeamCardItemModel or a legacy team card Player
 * DTO. InitTile builds a round number badge and a circular profile image in the same 36 px slot at
 * the left edge, and shifts the text label right to make room. UpdateTile then picks a path by
 * data type. Each path rebuilds the label text, shows the badge or the image, and applies the
 * right-side accessories. Items with ID -100 get a cover message instead.
 */
using Android.Content;
using Android.Views;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.TeamCard;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard
{
    using Player = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.MatchTeamCardDTO.Player;
    public class TeamCardDisplayListItemTileView : ListItemTileView
    {
        private FDKLabel _playerNumberLabel;
        private FDKCircularImageView _officialImage;

        public TeamCardDisplayListItemTileView(Context context, BLL.ControlConfiguration.ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        protected override void InitTile()
        {
            base.InitTile();
            TitleFont = StyleManager.AppFont.ListItemTitle.Font;
            DetailFont = StyleManager.AppFont.Body.Font;

            // The badge is a 36 px square with an 18 px corner radius, which makes it a circle.
            _playerNumberLabel = LabelFactory.Create(Context, BLL.MontserratFontWeight.SemiBold, 16);
            _playerNumberLabel.SetRoundedBackground(StyleManager.AppColor.CtaRed.Color, 18.Px());
            _playerNumberLabel.SetTextColor(StyleManager.AppColor.White.Color);
            _playerNumberLabel.Gravity = GravityFlags.Center;
            ContentView.Add(_playerNumberLabel);
            ANLayoutConstraints.Activate([
                _playerNumberLabel.ConstrainSize(36.Px()),
                _playerNumberLabel.ConstrainLeft(10.Px()),
                _playerNumberLabel.ConstrainCenterY()]);

            // Uses the same constraints as the badge, so the two overlap. For TeamCardItemModel
            // rows the update code makes only one of them visible.
            _officialImage = new FDKCircularImageView(Context, 36.Px(), true, true, null);
            ContentView.Add(_officialImage);
            ANLayoutConstraints.Activate([
                _officialImage.ConstrainSize(36.Px()),
                _officialImage.ConstrainLeft(10.Px()),
                _officialImage.ConstrainCenterY()]);

            // The label starts at 60 px: the 10 px inset plus the 36 px slot leaves a 14 px gap.
            ANLayoutConstraints.Activate([Label.ConstrainLeft(60.Px())]);

            UpdateRightSideChevron(false);
        }

        public override void UpdateTile(object data, BLL.ControlConfiguration.ListItemAccessoryConfiguration[] accessories)
        {
            // The base receives only the data. Accessories are applied inside each path, so data
            // of any other type gets none.
            base.UpdateTile(data);

            // TeamCardItemModel is checked first and returns, so the legacy Player check runs only
            // for other data.
            if (data is TeamCardItemModel item)
            {
                UpdateFromTeamCardItemModel(item, accessories);
                return;
            }

            if (data is Player legacy)
            {
                UpdateFromLegacyMatchTeamCardPlayer(legacy, accessories);
            }
        }

        private void UpdateFromTeamCardItemModel(TeamCardItemModel item, BLL.ControlConfiguration.ListItemAccessoryConfiguration[] accessories)
        {
            // Clears text left over from data previously bound to this tile before anything new is
            // appended.
            Label.ResetAll();

            // An ID of -100 covers the row with a fixed red message and returns before the label
            // is rendered or the accessories are updated.
            if (item.ID == -100)
            {
                ShowMessageCoverView(StyleManager.AppColor.White.Color, new[] { new TextRow
                {
                    Text = "Ingen påsat",
                    TextColor = StyleManager.AppColor.CtaRed.ColorInfo,
                    TextFontWeight = AlreTor.BLL.SystemFontWeight.SemiBold
                } });
                return;
            }

            HideMessageCoverView();
            Label.AddAttributedText(item.Person.FullName, StyleManager.AppFont.ListItemTitle.Font, 17f, StyleManager.AppColor.FootballBlack.Color);

            if (item.IsPlayer)
            {
                // Numbers of zero or below show a dash: 7 gives "7", 0 gives "-".
                _playerNumberLabel.Text = item.Number > 0 ? item.Number.ToString() : "-";
                _playerNumberLabel.Visible();

                var bDate = item.Person.BirthDate;
                // Elite players show day, month and year; all other players show month and year
                // only.
                string birthDateFormat = item.IsElitePlayer ? "dd.MM.yyyy" : "MM-yyyy";
                string birthDateText = bDate.ToString(birthDateFormat);
                Label.AddAttributedNewLine();
                Label.AddAttributedText(birthDateText, StyleManager.AppFont.Body.Font, 14f, StyleManager.AppColor.DarkGray.Color);

                _officialImage.Gone();
            }
            else
            {
                _playerNumberLabel.Gone();
                // Officials get a second line only when the assignment name has visible
                // characters.
                if (item.AssignmentName.HasVisibleCharacters())
                {
                    Label.AddAttributedNewLine();
                    Label.AddAttributedText(item.AssignmentName, SubtitleFont, SubtitleFontSize, StyleManager.AppColor.DarkGray.Color);
                }

                _officialImage.Visible();
                _officialImage.InspectionTitle = item.Person.FullName;
                _officialImage.SetImageReference(new ImageReference(item.ProfileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));
            }

            // Rendering happens once, after all attributed pieces are appended.
            Label.RenderAttributedText();
            UpdateRightAccessories(accessories);
        }

        private void UpdateFromLegacyMatchTeamCardPlayer(Player item, BLL.ControlConfiguration.ListItemAccessoryConfiguration[] accessories)
        {
            Label.ResetAll();

            if (item.ID == -100)
            {
                // Legacy rows with ID -100 show the player's first-name field as the cover
                // message.
                ShowMessageCoverView(StyleManager.AppColor.White.Color, new[] { new TextRow
                {
                    Text = item.PersonFirstName,
                    TextColor = StyleManager.AppColor.CtaRed.ColorInfo,
                    TextFontWeight = AlreTor.BLL.SystemFontWeight.SemiBold
                } });
                return;
            }

            HideMessageCoverView();
            Label.AddAttributedText(item.PersonFullName, StyleManager.AppFont.ListItemTitle.Font, 17f, StyleManager.AppColor.FootballBlack.Color);

            // The legacy path shows the badge without changing the official image's visibility.
            // BringToFront keeps the badge drawn above the image that shares its slot.
            _playerNumberLabel.Text = item.Number > 0 ? item.Number.ToString() : "-";
            _playerNumberLabel.Visible();
            _playerNumberLabel.BringToFront();

            Label.RenderAttributedText();
            UpdateRightAccessories(accessories);
        }
    }
}
