/*
 * Renders a club activity as a list row tile with a date column, time, title, details and a
 * person-and-status row. InitTile builds the view tree and its constraints once, using ShowPerson
 * from the tile configuration to show or hide the person image and name. UpdateTile is called with
 * a ClubActivityDTO and refills every label, so the same tile can show different activities. By
 * default the person row shows the local user. An activity's contact person with a positive ID
 * replaces that.
 */
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.Auth;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Controls;

using ReactiveUI;

using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

using Android.Runtime;
using Orientation = Android.Widget.Orientation;
using StringExtensions = AlreTor.BLL.StringExtensions;


namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles
{
    public class ClubActivitiesListItemTileView : ListItemTileView
    {
        FDKLabel _timeLabel;
        FDKLabel _titleLabel;
        FDKLabel _detailsLabel;

        SSConstraintLayout _bottomView;
        FDKCircularImageView _personImage;
        FDKLabel _nameLabel;
        StatusLabel _statusLabel;

        /// <summary>
        /// The touch-down visual effect is turned off, so a press gives no highlight.
        /// </summary>
        public ClubActivitiesListItemTileView(Context context, ClubActivitiesTileConfiguration configuration) : base(context, configuration) {
            TouchDownVisualEffect = TouchVisualEffect.None;
        }

        /// <summary>
        /// Runs once per tile to build views; per-activity values are set only in UpdateTile.
        /// </summary>
        protected override void InitTile() {
            base.InitTile();


            var configuration = (ClubActivitiesTileConfiguration)Configuration;

            // TILE VIEW ORGANIZATION:
            // [View]
            // |--[LinLayout]
            // |--|--_timeLabel
            // |--|--_titleLabel
            // |--|--_detailsLabel
            // |--|--|--Text 1: Organizer
            // |--|--|--Text 2: Subscription Date
            // |--|--_personImage + _nameLabel + _statusLabel

            // [LinearLayout] with Spacing
            var stack = new LinearLayout(Context);
            stack.Orientation = Orientation.Vertical;
            // The 10 px spacing separates each child added to the stack.
            stack.SetSpacing(10.Px());
            ContentView.AddViewWithId(stack);

            // [Time] Label
            _timeLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size,
                Android.Views.GravityFlags.Right);
            _timeLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            stack.AddSubview(_timeLabel);
            _timeLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // [Title] Label
            _titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, true);
            _titleLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            stack.AddSubview(_titleLabel);
            _titleLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // [Details] Label
            _detailsLabel = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, true);
            _detailsLabel.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
            stack.AddSubview(_detailsLabel);
            _detailsLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // [BottomView]
            _bottomView = new SSConstraintLayout(Context);
            stack.AddSubview(_bottomView);
            _bottomView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);


            // [PersonImage]
            _personImage = new FDKCircularImageView(
                Context, StyleManager.Dimension.Images.PersonList, true, true, "");
            _personImage.SetScaleType(ImageView.ScaleType.CenterCrop);
            _bottomView.AddViewWithId(_personImage);
            // ShowPerson is fixed per configuration, so the visibility is set here and not per
            // activity.
            _personImage.VisibleOrGone(configuration.ShowPerson);

            // [NameLabel]
            _nameLabel = LabelFactory.Create(
                Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.GroupTitleSmall.Size, false);
            _bottomView.AddViewWithId(_nameLabel);
            _nameLabel.VisibleOrGone(configuration.ShowPerson);

            // [StatusLabel]
            _statusLabel = new StatusLabel(Context);
            _statusLabel.Build();
            _bottomView.AddViewWithId(_statusLabel);

            // BOTTOM VIEW LAYOUT
            stack.AddSpacerView(10.Px());
            // The stack is placed 10 px from the top, fills the width minus the tile side margin
            // and wraps its height. In the bottom row, the image sits at the left, the status
            // label at the right, and the name fills the space between them with 10 px gaps.
            new ANLayoutConstraint[] {

                stack.ConstrainTop(10.Px()),
                stack.ConstrainFillWidth(StyleManager.Dimension.TileTitleSideMargin),
                stack.ConstrainWrapHeight(),

                _personImage.ConstrainCenterY(),
                _personImage.ConstrainLeft(),
                _personImage.ConstrainSize(_personImage.Size),
                _personImage.ConstrainVisibility
                    (configuration.ShowPerson ? ViewStates.Visible : ViewStates.Gone),

                _nameLabel.ConstrainCenterY(),
                _nameLabel.Constrain(
                    ConstraintAnchor.Left, _personImage, ConstraintAnchor.Right, 10.Px()),
                _nameLabel.Constrain(
                    ConstraintAnchor.Right, _statusLabel, ConstraintAnchor.Left, 10.Px()),
                    _nameLabel.ConstrainVisibility(configuration.ShowPerson ? ViewStates.Visible : ViewStates.Gone),

                _statusLabel.ConstrainCenterY(),
                _statusLabel.ConstrainRight(),
                _statusLabel.ConstrainWrap()

            }.Activate();
        }

        /// <summary>
        /// Any data that is not a ClubActivityDTO fails the cast with InvalidCastException.
        /// </summary>
        public override void UpdateTile(object data) {
            base.UpdateTile(data);

            var activity = (ClubActivityDTO)(data);

            // Update left side date
            UpdateDateView(
                DateHelper.DanishDayNamesShort[(int)activity.StartDate.DayOfWeek],
                activity.StartDate.Day.ToString()
            );

            // [Time] Label
            _timeLabel.Text = activity.TimeDisplayList;

            // [Title] Label
            _titleLabel.Text = activity.Name;

            // [Details] Label
            _detailsLabel.ResetAll();
            _detailsLabel.AddAttributedText("Arrangør: " + activity.ClubName,
                StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size,
                StyleManager.AppColor.FootballBlack.Color);

            // display subscription date
            if (StringExtensions.HasVisibleCharacters(activity.SubscriptionDateDisplay))
            {
                _detailsLabel.AddAttributedNewLine();
                _detailsLabel.AddAttributedText($"Tilmeldingsfrist: {activity.SubscriptionDate.Value.FormatDayMonthYearVerbose(true)}",
                       StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size,
                        StyleManager.AppColor.FootballBlack.Color);
            }
            _detailsLabel.RenderAttributedText();

            // The local user's name and profile image are the default; a contact person with ID 0
            // or below keeps them.
            var name = TXT.Get("me2");
            var image = AuthorizationUtils.LocalUser.ProfileImage;
            if (activity.ContactPerson != null && activity.ContactPerson.ID > 0)
            {
                // Only the first word of the contact person's full name is shown.
                name = StringExtensions.FirstWord(activity.ContactPerson.FullName);
                image = activity.ContactPerson.ImageUrl;
            }

            // [PersonImage]
            _personImage.SetImageReference(new ImageReference(image,
                ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));
            _personImage.InspectionTitle = name;

            // [NameLabel]
            _nameLabel.ResetAll();
            _nameLabel.AddAttributedText(name, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size, TextColor);
            _nameLabel.RenderAttributedText();

            // [StatusLabel]
            _statusLabel.SetActivityPersonStatus
                (activity.HasSignedUp ? HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed : HOTeamActivitySignUpStatusDTO.StatusKind.Undefined);
        }
    }
}
