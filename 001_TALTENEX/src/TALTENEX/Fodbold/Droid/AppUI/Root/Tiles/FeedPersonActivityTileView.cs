/*
 * Builds and fills one feed tile that shows a person's activity, such as a referee assignment, a
 * match, a team activity or a club activity. InitTile creates a fixed tree of labels, logos and
 * image views once, and wires them together with constraints. UpdateTile then runs on every bind:
 * it calls ResetView to clear what the last binding left visible, casts the activity to its
 * concrete type by ActivityType, and fills only the rows that type uses. The helper methods flip
 * visibility and swap constraints in place, so a bind always relies on ResetView having run first.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using static TALTENEX.Fodbold.Droid.App;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using ReactiveUI;
using Resource = TALTENEX.Fodbold.Droid.Resource;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using AndroidX.Core.Content;
using TextAlignment = AlreTor.BLL.TextAlignment;
using Axis = AlreTor.BLL.Charts.Axis;
using static TALTENEX.Fodbold.BLL.Auth.AuthorizationUtils;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Root.Tiles
{
    /// <summary>
    /// A list tile whose views are created once and rebound many times, so every UpdateTile must
    /// undo layout changes made by the previous one.
    /// </summary>
    public class FeedPersonActivityTileView : ListItemTileView
    {
        /// <summary>
        /// Holds the title and subtitle rows. Its height toggles between 30 px with one row and 60
        /// px with both rows, through ResetView and ShowSubtitleAndImages.
        /// </summary>
        private SSConstraintLayout _innerContentView;
        private SSConstraintLayout _titleView;
        private SSConstraintLayout _subtitleView;
        /// <summary>
        /// The person and status strip at the bottom of the tile. UpdateTile sets its height to 0
        /// for the referee and match cases, and to 40 px for the two cases that show a person.
        /// </summary>
        private SSConstraintLayout _bottomView;
        /// <summary>
        /// The type label and the date label share the 25 px top bar: the type label on the left
        /// and the date label on the right.
        /// </summary>
        private FDKLabel _typeLabel;
        private FDKLabel titleDateLabel;
        private FDKLabel _titleLabel;
        private FDKLabel _subtitleLabel;
        /// <summary>
        /// Four detail lines stacked vertically. ResetView hides and empties all four, and each
        /// activity case shows only the lines it fills.
        /// </summary>
        private FDKLabel _detailsLine1Label;
        private FDKLabel _detailsLine2Label;
        private FDKLabel _detailsLine3Label;
        private FDKLabel _detailsLine4Label;
        private FDKLabel _nameLabel;
        private FDKLabel _nameDetailsLabel;
        private TeamLogoView _titleImageView;
        /// <summary>
        /// The right-side icon beside the title rows, used for the referee type icon in the referee
        /// cases.
        /// </summary>
        private TeamLogoView _refereeIconView;
        private TeamLogoView _subtitleImageView;
        private FDKCircularImageView _personImage;
        /// <summary>
        /// Shows the person's sign-up status. Its visibility is set through a constraint rather
        /// than directly, and the name container's right edge depends on whether it is shown.
        /// </summary>
        private StatusLabel _statusLabel;
        private LinearLayout _detailsStackView;
        private LinearLayout _nameContainer;

        /// <summary>
        /// Font and size for the regular-weight text in the date label. They are read once per tile
        /// instance, when the field initializers run.
        /// </summary>
        readonly Typeface DetailRegularFont = AppResources.GetFont(MontserratFontWeight.Regular);
        readonly float DetailRegularFontSize = StyleManager.AppFont.ListItemSubtitle.Size;

        /// <summary>
        /// Nothing is built here; the child views are created in InitTile.
        /// </summary>
        public FeedPersonActivityTileView(Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {

        }

        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();
            // Gives the content a full-width, fixed 200 px tall frame with 20 px of left padding
            // and 10 px on the other sides.
            ContentView.SetRelativeLayoutParameters(LP.MatchParent, 200f.Px());
            ContentView.SetPadding(20.Px(), 10.Px(), 10.Px(), 10.Px());
        }

        /// <summary>
        /// Creates every child view once and activates the base constraints. UpdateTile later only
        /// changes text, images, visibility and a few constraints, so any new view must be added
        /// here before it can be bound.
        /// </summary>
        protected override void InitTile()
        {
            base.InitTile();
            SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            // Clipping is turned off, so children may draw outside this view's bounds.
            SetClipChildren(false);

            // Without a configuration, UnderlyingCellBackgroundColor keeps whatever value it
            // already had.
            if (Configuration != null)
                UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();

            // The top bar holds the type label and the date label. Its height is fixed to 25 px
            // below.
            var topView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(topView);

            _typeLabel = LabelFactory.Create(Context, false);
            topView.AddViewWithId(_typeLabel);
            // Adds a vertical guide at 60 % of the top bar's width.
            topView.AddGuideAtPercent(Axis.X, 60, "title_dateGuide");

            titleDateLabel = LabelFactory.Create(Context, false);
            titleDateLabel.Gravity = GravityFlags.CenterVertical;
            topView.AddViewWithId(titleDateLabel);

            _innerContentView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_innerContentView);

            _titleView = new SSConstraintLayout(Context);
            _innerContentView.AddViewWithId(_titleView);

            // Both logo views start out showing the embedded club-logo placeholder, so a team row
            // has an image before any remote logo is set.
            _titleImageView = new TeamLogoView(Context, 20.Px(), false);
            _titleImageView.ImageView.SetImageReference(new ImageReference(StyleManager.String.Image.ClubLogoDummy, ImageReference.ReferenceType.EmbeddedResource));
            _titleView.AddViewWithId(_titleImageView);

            _titleLabel = LabelFactory.Create(Context, StyleManager.AppFont.GroupTitle.Font, StyleManager.AppFont.GroupTitle.Size, false);
            _titleLabel.SetTextColor(TextColor);
            _titleView.AddViewWithId(_titleLabel);
            _titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right, 10.Px());

            // Added with Add rather than AddViewWithId. Its visible state during binds is driven
            // by the inner ImageView, which ResetView hides and ShowRightSideImage shows.
            _refereeIconView = new TeamLogoView(Context, 30.Px(), false)
            { Visibility = ViewStates.Visible };
            ContentView.Add(_refereeIconView);

            _subtitleView = new SSConstraintLayout(Context);
            _innerContentView.AddViewWithId(_subtitleView);

            _subtitleImageView = new TeamLogoView(Context, 20.Px(), false);
            _subtitleImageView.ImageView.SetImageReference(new ImageReference(StyleManager.String.Image.ClubLogoDummy, ImageReference.ReferenceType.EmbeddedResource));
            _subtitleView.AddViewWithId(_subtitleImageView);

            _subtitleLabel = LabelFactory.Create(Context, StyleManager.AppFont.GroupTitle.Font, StyleManager.AppFont.GroupTitle.Size, false);
            _subtitleLabel.SetTextColor(TextColor);
            _subtitleView.AddViewWithId(_subtitleLabel);

            // A vertical stack with 2 px spacing, so hidden detail lines take no room and the
            // visible ones close up.
            _detailsStackView = new LinearLayout(Context);
            _detailsStackView.Orientation = Orientation.Vertical;
            _detailsStackView.SetSpacing(2.Px());
            ContentView.AddViewWithId(_detailsStackView);

            // The first detail line is semibold, and lines two to four use the regular BodySmall
            // font, all at the same size.
            _detailsLine1Label = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size, false);
            _detailsStackView.Add(_detailsLine1Label);
            _detailsLine1Label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _detailsLine2Label = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, false);
            _detailsStackView.Add(_detailsLine2Label);
            _detailsLine2Label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _detailsLine3Label = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, false);
            _detailsStackView.Add(_detailsLine3Label);
            _detailsLine3Label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _detailsLine4Label = LabelFactory.Create(Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, false);
            _detailsStackView.Add(_detailsLine4Label);
            _detailsLine4Label.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _bottomView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_bottomView);

            // The person image starts with the embedded profile placeholder and is cropped to fill
            // its 30 × 30 px circle.
            _personImage = new FDKCircularImageView(Context, StyleManager.Dimension.Images.BasicListIcon);
            _personImage.SetImageReference(new ImageReference(StyleManager.String.Image.ProfileImageDummy, ImageReference.ReferenceType.EmbeddedResource));
            _personImage.SetScaleType(ImageView.ScaleType.CenterCrop);
            _bottomView.AddViewWithId(_personImage);

            _nameContainer = new LinearLayout(Context);
            _nameContainer.Orientation = Orientation.Vertical;
            // Name and name-details are stacked with no gap between them.
            _nameContainer.SetSpacing(0);
            _bottomView.AddViewWithId(_nameContainer);

            _nameLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size, false);
            _nameLabel.SetTextColor(TextColor);
            _nameContainer.Add(_nameLabel);
            _nameLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            _nameDetailsLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, false);
            _nameDetailsLabel.SetTextColor(TextColor);
            _nameContainer.Add(_nameDetailsLabel);
            _nameDetailsLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

            // Build is called before the status label joins the layout.
            _statusLabel = new StatusLabel(Context);
            _statusLabel.Build();
            _bottomView.Add(_statusLabel);

            // Lays out the tile from top to bottom. The 25 px top bar comes first. The inner
            // content sits 2 px below it and ends at the referee icon. The detail stack sits 2 px
            // below the inner content at full width. The 40 px bottom bar is pinned to the bottom
            // edge. In the bottom bar, the image is on the left, the status label wraps on the
            // right, and the name container stretches between them with 10 px gaps.
            ANLayoutConstraints.Activate(
                    topView.ConstrainFillWidth(),
                    topView.ConstrainTop(),
                    topView.ConstrainHeight(25.Px()),
                    _typeLabel.ConstrainLeft(),
                    _typeLabel.Constrain(ConstraintAnchor.Right, titleDateLabel, ConstraintAnchor.Left),
                    _typeLabel.ConstrainCenterYAtPercent(50),
                    _typeLabel.ConstrainHeight(35.Px()),
                    titleDateLabel.ConstrainRight(10.Px()),
                    titleDateLabel.ConstrainCenterYAtPercent(50),
                    titleDateLabel.ConstrainHeight(35.Px()),
                    titleDateLabel.ConstrainWrapWidth(),

                    _innerContentView.ConstrainTopToBottom(topView, 2.Px()),
                    _innerContentView.ConstrainLeft(),
                    _innerContentView.ConstrainRightToLeft(_refereeIconView),
                    _innerContentView.ConstrainWrapHeight(),

                    _titleView.ConstrainTop(),
                    _titleView.ConstrainLeft(),
                    _titleView.ConstrainRight(),
                    _titleView.ConstrainHeight(25f.Px()),

                    _titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right, 10.Px()),
                    _titleLabel.ConstrainCenterYAtPercent(50),
                    _titleLabel.ConstrainWrapHeight(),
                    _titleLabel.ConstrainRight(),

                    _titleImageView.ConstrainLeft(),
                    _titleImageView.ConstrainCenterYAtPercent(50),
                    _titleImageView.ConstrainHeight(_titleImageView.Size),
                    _titleImageView.ConstrainWidth(_titleImageView.Size),

                    _subtitleView.ConstrainTopToBottom(_titleView),
                    _subtitleView.ConstrainHeight(25.Px()),
                    _subtitleView.ConstrainLeft(),
                    _subtitleView.ConstrainRight(),

                    _subtitleLabel.Constrain(ConstraintAnchor.Left, _subtitleImageView, ConstraintAnchor.Right, 10.Px()),
                    _subtitleLabel.ConstrainCenterYAtPercent(50),
                    _subtitleLabel.ConstrainWrapHeight(),
                    _subtitleLabel.ConstrainRight(),

                    _subtitleImageView.ConstrainLeft(),
                    _subtitleImageView.ConstrainCenterYAtPercent(50),
                    _subtitleImageView.ConstrainHeight(_subtitleImageView.Size),
                    _subtitleImageView.ConstrainWidth(_subtitleImageView.Size),

                    _refereeIconView.Constrain(ConstraintAnchor.Top, _innerContentView, ConstraintAnchor.Top, 5.Px()),
                    _refereeIconView.ConstrainHeight(30.Px()),
                    _refereeIconView.ConstrainWidth(30.Px()),
                    _refereeIconView.ConstrainRight(10.Px()),

                    _detailsStackView.ConstrainTopToBottom(_innerContentView, 2.Px()),
                    _detailsStackView.ConstrainFillWidth(),
                    _detailsStackView.ConstrainWrapHeight(),

                    _bottomView.ConstrainBottom(),
                    _bottomView.ConstrainHeight(40.Px()),
                    _bottomView.ConstrainFillWidth(),

                    _personImage.ConstrainCenterY(),
                    _personImage.ConstrainHeight(30f.Px()),
                    _personImage.ConstrainLeft(),
                    _personImage.ConstrainWidth(30f.Px()),

                    _nameContainer.ConstrainLeftToRight(_personImage, 10f.Px()),
                    _nameContainer.ConstrainRightToLeft(_statusLabel, 10f.Px()),
                    _nameContainer.ConstrainWrapHeight(),
                    _nameContainer.ConstrainCenterY(_bottomView),

                    _statusLabel.ConstrainCenterY(),
                    _statusLabel.ConstrainRight(10f.Px()),
                    _statusLabel.ConstrainWrap()
            );
        }

        /// <summary>
        /// Binds one ActivityList. It clears old state with ResetView, returns early when there is
        /// no activity, and otherwise renders by Type. Each case writes the type and date labels,
        /// the title rows and the detail lines, then sets the bottom bar height. A type with no
        /// case leaves the tile as ResetView left it.
        /// </summary>
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // data must be an ActivityList, or this cast throws InvalidCastException. A null data
            // casts to null and then throws NullReferenceException on the Activity access below.
            ActivityList feedActivity = (ActivityList)data;
            // Runs before the null check, so a recycled tile bound to an activity-less item still
            // loses the detail lines, subtitle row, person image and status shown for its previous
            // item.
            ResetView();
            if (feedActivity.Activity == null) {
                return;
            }

            ActivityType type = feedActivity.Type;

            // Each case casts Activity to the class that matches Type. A mismatch between Type and
            // the concrete object throws InvalidCastException.
            switch (type) {
                // Referee assignment over a time span: the title row shows the stadium, the right
                // icon shows the referee type, and the detail lines show referee type, row/pool
                // and field.
                case ActivityType.Dommerstævne: {
                    RefereeIndoorActivity refereeIndoorActivity = (RefereeIndoorActivity)feedActivity.Activity;
                    string leftTopText = "Dommer".ToUpper();
                    // Builds the date with the start time, then " - " and the end time. The
                    // MatchCount suffix is appended when the label is filled below, for example "…
                    // (4 kampe)" when MatchCount is 4.
                    string rightTopText = feedActivity.ActivityDateTime.FormatDayMonthTimeVerboseShort(refereeIndoorActivity.TimeFrom.ToDateTime().FormatTimeHHMM(), false) + " - " + refereeIndoorActivity.TimeTo.ToDateTime().FormatTimeHHMM(false);

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    titleDateLabel.ResetAll();

                    titleDateLabel.AddAttributedText($"{rightTopText} ({refereeIndoorActivity.MatchCount} kampe)", DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.Right);
                    titleDateLabel.RenderAttributedText();

                    _titleLabel.Text = refereeIndoorActivity.StadiumName;

                    ShowRightSideImage();
                    // The remote icon is set only when the URL passes HasVisibleCharacters.
                    // Otherwise the ImageView keeps whatever image it had from an earlier bind.
                    if (refereeIndoorActivity.RefereeTypeIconUrl.HasVisibleCharacters())
                        _refereeIconView.ImageView.SetImageReference(new ImageReference(refereeIndoorActivity.RefereeTypeIconUrl, ImageReference.ReferenceType.RemoteUrl));

                    _detailsLine1Label.Show();
                    _detailsLine1Label.Text = refereeIndoorActivity.RefereeTypeName ?? "";

                    // Shown when either part passes HasVisibleCharacters. The text is always
                    // RowName, then ", ", then PoolName.
                    if (refereeIndoorActivity.RowName.HasVisibleCharacters() || refereeIndoorActivity.PoolName.HasVisibleCharacters()) {
                        _detailsLine2Label.Show();

                        _detailsLine2Label.Text = refereeIndoorActivity.RowName + ", " + refereeIndoorActivity.PoolName;
                    }
                    if (refereeIndoorActivity.FieldName.HasVisibleCharacters()) {
                        _detailsLine3Label.Show();

                        _detailsLine3Label.Text = refereeIndoorActivity.FieldName;
                    }

                    // The referee and match cases have no person strip, so the bottom bar is
                    // collapsed to zero height.
                    ANLayoutConstraints.Activate(_bottomView.ConstrainHeight(0));
                    break;
                }
                // Referee for a single match: home team on the title row, away team on the
                // subtitle row, and the referee type icon on the right.
                case ActivityType.Dommerkamp: {
                    var refereeMatchActivity = (RefereeMatchActivity)feedActivity.Activity;
                    string leftTopText = "Dommer".ToUpper();
                    // The date and time come from the match itself, not from the feed item's
                    // ActivityDateTime as in the case above.
                    string rightTopText = refereeMatchActivity.Match.MatchDate.FormatDayMonthTimeVerboseShort(refereeMatchActivity.Match.MatchTime.ToDateTime().FormatTimeHHMM(), false);

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    titleDateLabel.ResetAll();
                    titleDateLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    titleDateLabel.RenderAttributedText();

                    ShowSubtitleAndImages();

                    // A null logo URL falls back to the embedded placeholder. A non-null URL uses
                    // the placeholder as its fallback image.
                    if (refereeMatchActivity.Match.HomeTeamLogoUrl != null)
                        _titleImageView.ImageView.SetImageReference(new ImageReference(refereeMatchActivity.Match.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ClubLogoDummy));
                    else
                        _titleImageView.ImageView.SetImageReference(new ImageReference(StyleManager.String.Image.ClubLogoDummy, ImageReference.ReferenceType.EmbeddedResource));
                    _titleLabel.Text = refereeMatchActivity.Match.HomeTeamName;

                    _subtitleLabel.Text = refereeMatchActivity.Match.AwayTeamName;
                    if (refereeMatchActivity.Match.AwayTeamLogoUrl != null)
                        _subtitleImageView.ImageView.SetImageReference(new ImageReference(refereeMatchActivity.Match.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ClubLogoDummy));
                    else
                        _subtitleImageView.ImageView.SetImageReference(new ImageReference(StyleManager.String.Image.ClubLogoDummy, ImageReference.ReferenceType.EmbeddedResource));

                    ShowRightSideImage();
                    _refereeIconView.ImageView.SetImageReference(new ImageReference(refereeMatchActivity.RefereeTypeIconUrl, ImageReference.ReferenceType.RemoteUrl));

                    _detailsLine1Label.Show();
                    _detailsLine1Label.Text = refereeMatchActivity.RefereeTypeName ?? "";

                    _detailsLine2Label.Show();
                    // All three detail lines are shown without checking for empty text.
                    _detailsLine2Label.Text = refereeMatchActivity.Match.RowName + ", " + refereeMatchActivity.Match.PoolName;

                    _detailsLine3Label.Show();
                    _detailsLine3Label.Text = refereeMatchActivity.Match.StadiumName;


                    ANLayoutConstraints.Activate(_bottomView.ConstrainHeight(0));
                    break;
                }
                // A match, without the referee icon: team rows plus row/pool and stadium lines.
                case ActivityType.Kamp: {
                    var matchActivity = (MatchActivity)feedActivity.Activity;
                    // The type label shows the activity type's uppercase text, not a fixed word.
                    string leftTopText = feedActivity.Type.ToUppercaseString();
                    string rightTopText = matchActivity.MatchDate.FormatDayMonthTimeVerboseShort(matchActivity.MatchTime.ToDateTime().FormatTimeHHMM(), false);

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    titleDateLabel.ResetAll();
                    titleDateLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    titleDateLabel.RenderAttributedText();

                    ShowSubtitleAndImages();

                    _titleLabel.Text = matchActivity.HomeTeamName;
                    _titleImageView.ImageView.SetImageReference(new ImageReference(matchActivity.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ClubLogoDummy));

                    _subtitleLabel.Text = matchActivity.AwayTeamName;
                    _subtitleImageView.ImageView.SetImageReference(new ImageReference(matchActivity.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ClubLogoDummy));

                    _detailsLine1Label.Show();
                    // Row and pool are joined with a space here, whereas the other cases use ", ".
                    _detailsLine1Label.Text = matchActivity.RowName + " " + matchActivity.PoolName;

                    _detailsLine2Label.Show();
                    _detailsLine2Label.Text = matchActivity.StadiumName;

                    ANLayoutConstraints.Activate(_bottomView.ConstrainHeight(0));
                    break;
                }
                // Team activity with the person strip. Match or Friendly entries that carry a
                // Match use the two-team layout. All others use RenderDefaultCase. After that,
                // both paths fill the task count, the person and the status the same way.
                case ActivityType.KampKlar: {
                    var teamActivity = (TeamActivity)feedActivity.Activity;
                    // Shows the image, the name and the status label up front. The status label
                    // may be hidden again further down, when status ends up null.
                    ShowBottomView();

                    // For example, a TypeName of "Træning" gives the type text, then " - Træning".
                    string leftTopText = feedActivity.Type.ToUppercaseString() + " - " + teamActivity.TypeName;
                    string rightTopText = feedActivity.ActivityDateTime.FormatDayMonthTimeVerboseShort(teamActivity.StartTime.FormatTimeHHMM(), false);

                    void RenderDefaultCase()
                    {
                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                        _typeLabel.RenderAttributedText();

                        titleDateLabel.ResetAll();

                        // Activities closed for sign-up get a 9 px lock icon tinted FootballBlack,
                        // then a space, in front of the date.
                        if (!teamActivity.IsOpenForSignUp) {
                            var lockDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_lock);
                            lockDrawable.SetBounds(0, 0, 9.Px(), 9.Px());
                            lockDrawable.SetTint((int)StyleManager.AppColor.FootballBlack.Color);

                            titleDateLabel.AddInlineImage(lockDrawable, StyleManager.AppColor.FootballBlack.ColorInfo);
                            titleDateLabel.AddAttributedText(" ", DetailRegularFont, DetailRegularFontSize, TextColor);
                        }
                        titleDateLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                        titleDateLabel.RenderAttributedText();

                        _titleLabel.Text = teamActivity.Name;

                        _detailsLine1Label.Show();
                        _detailsLine1Label.Text = teamActivity.TeamName + " - " + teamActivity.ClubName;

                        // Joins the meeting time and place. Both present gives "<time>, <place>".
                        // Only one gives that part alone. Neither gives an empty string, and the
                        // line stays hidden.
                        string meetingText = "";
                        if (teamActivity.MeetingTime != null)
                            meetingText = teamActivity.MeetingTime.Value.FormatTimeHHMM(withDefaultPrefix: true);
                        if (teamActivity.MeetingPlace.HasVisibleCharacters()) {
                            if (meetingText.HasVisibleCharacters())
                                meetingText += ", ";
                            meetingText += teamActivity.MeetingPlace;
                        }
                        if (meetingText.HasVisibleCharacters()) {
                            _detailsLine2Label.Show();
                            _detailsLine2Label.Text = "Mødes: " + meetingText;
                        }

                        if (teamActivity.StadiumText.HasVisibleCharacters()) {
                            _detailsLine3Label.Show();
                            _detailsLine3Label.Text = teamActivity.StadiumText;
                        }

                        if (teamActivity.SubscribedText.HasVisibleCharacters()) {
                            _detailsLine4Label.Show();
                            _detailsLine4Label.Text = teamActivity.SubscribedText;
                        }
                    }

                    // The activity subtype comes from TypeIdAsEnum on the activity. It is separate
                    // from the feed's ActivityType.
                    var teamActivityType = teamActivity.TypeIdAsEnum();

                    if (teamActivityType == PersonActivityType.Match || teamActivityType == PersonActivityType.Friendly) {

                        // A Match or Friendly entry without match data falls back to the default
                        // layout, the same as other subtypes.
                        if (teamActivity.Match == null) {
                            RenderDefaultCase();
                        }
                        else {
                            // Same type and date rendering as RenderDefaultCase, including the
                            // lock icon, but followed by the two-team rows.
                            _typeLabel.ResetAll();
                            _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                            _typeLabel.RenderAttributedText();

                            titleDateLabel.ResetAll();

                            if (!teamActivity.IsOpenForSignUp) {
                                var iconDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_lock);
                                iconDrawable.SetBounds(0, 0, 9.Px(), 9.Px());
                                iconDrawable.SetTint((int)StyleManager.AppColor.FootballBlack.Color);

                                titleDateLabel.AddInlineImage(iconDrawable, StyleManager.AppColor.FootballBlack.ColorInfo);
                                titleDateLabel.AddAttributedText(" ", DetailRegularFont, DetailRegularFontSize, TextColor);
                            }
                            titleDateLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                            titleDateLabel.RenderAttributedText();

                            // Brings in the logos and the subtitle row and grows the inner content
                            // to 60 px before the team names are written.
                            ShowSubtitleAndImages();

                            if (teamActivity.Match != null)
                                _titleLabel.Text = teamActivity.Match.HomeTeamName;
                            if (teamActivity.Match != null)
                                _titleImageView.ImageView.SetImageReference(new ImageReference(teamActivity.Match.HomeTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ClubLogoDummy));
                            else
                                _titleImageView.ImageView.SetImageReference(new ImageReference(StyleManager.String.Image.ClubLogoDummy, ImageReference.ReferenceType.EmbeddedResource));

                            if (teamActivity.Match != null)
                                _subtitleLabel.Text = teamActivity.Match.AwayTeamName;
                            if (teamActivity.Match != null)
                                _subtitleImageView.ImageView.SetImageReference(new ImageReference(teamActivity.Match.AwayTeamLogoUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ClubLogoDummy));
                            else
                                _subtitleImageView.ImageView.SetImageReference(new ImageReference(StyleManager.String.Image.ClubLogoDummy, ImageReference.ReferenceType.EmbeddedResource));

                            if (teamActivity.Match != null) {
                                _detailsLine1Label.Show();
                                _detailsLine1Label.Text = teamActivity.Match.RowName + ", " + teamActivity.Match.PoolName;

                                if (teamActivity.Match.StadiumName.HasVisibleCharacters()) {
                                    _detailsLine2Label.Show();
                                    _detailsLine2Label.Text = teamActivity.Match.StadiumName;
                                }
                            }

                            string meetingAndPlace = "";
                            if (teamActivity.MeetingTime != null)
                                meetingAndPlace = teamActivity.MeetingTime.Value.FormatTimeHHMM(withDefaultPrefix: true);
                            if (teamActivity.MeetingPlace.HasVisibleCharacters()) {
                                if (meetingAndPlace.HasVisibleCharacters())
                                    meetingAndPlace += ", ";
                                meetingAndPlace += teamActivity.MeetingPlace;
                            }
                            if (meetingAndPlace.HasVisibleCharacters()) {
                                _detailsLine3Label.Show();
                                _detailsLine3Label.Text = "Mødes: " + meetingAndPlace;
                            }
                        }
                    }
                    else {
                        RenderDefaultCase();
                    }

                    // Task count phrase: 0 gives "ingen opgaver", 1 gives "1 opgave", and any
                    // other value, for example 3, gives "3 opgaver".
                    string tasks = teamActivity.Tasks switch
                    {
                        0 => "ingen opgaver",
                        1 => "1 opgave",
                        _ => $"{teamActivity.Tasks} opgaver"
                    };

                    // A non-null PersonContactId means the activity belongs to another person, so
                    // that person's first word is shown with "Har …". Otherwise the local person
                    // is shown with "Du har …".
                    var personContactId = teamActivity.PersonContactId;
                    if (personContactId != null) {

                        _nameLabel.Text = teamActivity.PersonContactName.FirstWord();
                        _nameDetailsLabel.Text = $"Har {tasks}";
                        // Any task count above zero turns the details text CtaRed. ResetView
                        // restores TextColor on the next bind.
                        _nameDetailsLabel.SetTextColor(teamActivity.Tasks > 0 ? StyleManager.AppColor.CtaRed.Color : TextColor);
                    }
                    else {
                        // A role suffix is added only when the feed item asks for it. A Player
                        // gets " (Spiller)". A Coach gets the assignment name in parentheses, and
                        // only when that name passes HasVisibleCharacters. Any other role gets no
                        // suffix.
                        string teamNameText = "";
                        if (feedActivity.ShowTeamAssignmentName) {
                            if (teamActivity.Role == HOTeamDTO.TeamRole.Player)
                                teamNameText = " (Spiller)";
                            else if (teamActivity.Role == HOTeamDTO.TeamRole.Coach && teamActivity.TeamAssignmentName.HasVisibleCharacters()) {
                                teamNameText = " (" + teamActivity.TeamAssignmentName + ")";
                            }
                        }
                        _nameLabel.Text = $"{LocalPerson.FirstName}{teamNameText}";
                        _nameDetailsLabel.Text = $"Du har {tasks}";
                        _nameDetailsLabel.SetTextColor(teamActivity.Tasks > 0 ? StyleManager.AppColor.CtaRed.Color : TextColor);
                    }
                    // The image URL is used as given, with the profile placeholder as its
                    // fallback. This happens in both branches above.
                    _personImage.SetImageReference(new ImageReference(teamActivity.PersonImageUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ProfileImageDummy));

                    _nameLabel.Show();
                    _personImage.Show();

                    // Status starts as Undefined, is replaced by the converted SignupStatusId when
                    // one exists, and becomes null when HideSelection is set. Null means no status
                    // label at all.
                    HOTeamActivitySignUpStatusDTO.StatusKind? status = HOTeamActivitySignUpStatusDTO.StatusKind.Undefined;
                    if (teamActivity.SignupStatusId != null)
                        status = teamActivity.SignupStatusId.Value.ToEnum<HOTeamActivitySignUpStatusDTO.StatusKind>();
                    if (teamActivity.HideSelection)
                        status = null;

                    // Clears the name container's current right-anchor constraint, so that only
                    // the one activated below applies on this bind.
                    _nameContainer.Deactivate(ConstraintAnchor.Right);

                    // With a status, the name container ends 10 px before the status label.
                    // Without one, the status label is gone and the name container runs to 5 px
                    // from the right edge.
                    if (status != null) {
                        _statusLabel.SetActivityPersonStatus(status.Value, teamActivity.ConfirmSelection, teamActivity.IsConfirmed);
                        ANLayoutConstraints.Activate(
                            _statusLabel.ConstrainVisibility(ViewStates.Visible),
                            _nameContainer.ConstrainRightToLeft(_statusLabel, 10f.Px()));
                    }
                    else {
                        ANLayoutConstraints.Activate(
                            _statusLabel.ConstrainVisibility(ViewStates.Gone),
                            _nameContainer.ConstrainRight(5f.Px()));

                    }
                    // Restores the 40 px bottom bar, which the referee and match cases collapse to
                    // zero.
                    ANLayoutConstraints.Activate(_bottomView.ConstrainHeight(40.Px()));
                    break;
                }
                // Club activity: name, organizer and sign-up deadline, plus a person strip whose
                // status reflects HasSignedUp.
                case ActivityType.KlubAktivitet: {
                    var clubActivity = (ClubActivity)feedActivity.Activity;
                    ShowBottomView();

                    string leftTopText = feedActivity.Type.ToUppercaseString();
                    string rightTopText = clubActivity.StartDate.FormatDayMonthTimeVerboseShort(clubActivity.StartDate.FormatTimeHHMM(), false);
                    // Adds the end time only when EndDate has a value, for example "… - 18:00".
                    if (clubActivity.EndDate != null)
                        rightTopText += " - " + clubActivity.EndDate.Value.FormatTimeHHMM(false);

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    titleDateLabel.ResetAll();
                    titleDateLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    titleDateLabel.RenderAttributedText();

                    _titleLabel.Text = clubActivity.Name;

                    _detailsLine1Label.Show();
                    _detailsLine1Label.Text = "Arrangør: " + clubActivity.ClubName;

                    if (clubActivity.SubscriptionDeadline != null) {
                        var subscriptionDeadlineText = clubActivity.SubscriptionDeadline.Value.FormatDayMonthYearVerbose(true);
                        _detailsLine2Label.Show();
                        _detailsLine2Label.Text = subscriptionDeadlineText;
                    }

                    // Defaults to the TXT "me2" text and the logged-in user's profile image. A
                    // PersonContactId above zero switches both to the contact. The `is > 0`
                    // pattern is false for null, zero and negative ids.
                    string personNameText = TXT.Get("me2");
                    string? imageUrl = LocalUser.ProfileImage;
                    if (clubActivity.PersonContactId is > 0) {
                        personNameText = clubActivity.PersonContactName.FirstWord();
                        imageUrl = clubActivity.PersonContactProfileImageUrl;
                    }
                    _personImage.SetImageReference(new ImageReference(imageUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.String.Image.ProfileImageDummy));
                    if (clubActivity.ClubName.HasVisibleCharacters())
                        _nameLabel.Text = personNameText;

                    // Maps HasSignedUp to Subscribed and otherwise to Undefined, with no
                    // confirmation flags.
                    _statusLabel.SetActivityPersonStatus(clubActivity.HasSignedUp ? HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed : HOTeamActivitySignUpStatusDTO.StatusKind.Undefined, false, null);


                    // The status label is made visible in every club-activity bind, and the name
                    // container keeps the right constraint it already had.
                    ANLayoutConstraints.Activate(_statusLabel.ConstrainVisibility(ViewStates.Visible));

                    ANLayoutConstraints.Activate(_bottomView.ConstrainHeight(40f.Px()));
                    break;
                }

                // Unknown types keep ResetView's state and the bottom bar height from the last
                // bind.
                default:
                    break;
            }
        }

        /// <summary>
        /// Switches the tile to the two-team layout: the title logo is shown, the title label is
        /// re-anchored 10 px after the logo, the inner content grows to 60 px for both 25 px rows,
        /// and the subtitle row is shown.
        /// </summary>
        private void ShowSubtitleAndImages()
        {
            _titleImageView.Visibility = ViewStates.Visible;
            _titleImageView.ImageView.Visibility = ViewStates.Visible;
            // The old left constraint is removed first, because ResetView anchors the title label
            // to the container's left edge.
            _titleLabel.Deactivate(ConstraintAnchor.Left);
            ANLayoutConstraints.Activate(_titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right, 10.Px()));
            ANLayoutConstraints.Activate(_innerContentView.ConstrainHeight(60f.Px()));
            _subtitleView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Returns the tile to its base state before each bind: no right icon, no title logo, a 30
        /// px single-row inner area with the title at the left edge, empty and hidden detail lines,
        /// no subtitle row, person image or name, default name-details color, and a hidden status
        /// label.
        /// </summary>
        private void ResetView()
        {
            // Hides only the inner ImageView. ShowRightSideImage shows the same inner view again.
            _refereeIconView.ImageView.Visibility = ViewStates.Gone;

            _titleImageView.Visibility = ViewStates.Gone;
            // The outer logo view is Gone, so it takes no space. Its inner image is marked
            // Invisible.
            _titleImageView.ImageView.Visibility = ViewStates.Invisible;
            ANLayoutConstraints.Activate(_innerContentView.ConstrainHeight(30f.Px()));
            // Undoes the title label anchor that ShowSubtitleAndImages sets, so a single-row tile
            // has no gap for a logo.
            _titleLabel.Deactivate(ConstraintAnchor.Left);
            ANLayoutConstraints.Activate(_titleLabel.ConstrainLeft());

            _detailsLine1Label.Hide();
            _detailsLine1Label.Text = "";
            _detailsLine2Label.Hide();
            _detailsLine2Label.Text = "";
            _detailsLine3Label.Hide();
            _detailsLine3Label.Text = "";
            _detailsLine4Label.Hide();
            _detailsLine4Label.Text = "";

            _subtitleView.Visibility = ViewStates.Gone;
            _personImage.Visibility = ViewStates.Gone;
            _nameLabel.Visibility = ViewStates.Gone;
            _nameDetailsLabel.Text = "";
            _nameDetailsLabel.SetTextColor(TextColor);

            // Hidden through a constraint, matching how the binding cases show it again.
            ANLayoutConstraints.Activate(_statusLabel.ConstrainVisibility(ViewStates.Gone));
        }

        /// <summary>
        /// Shows the person image, the name label and the status label. The team-activity case may
        /// hide the status label again afterwards.
        /// </summary>
        private void ShowBottomView()
        {
            _personImage?.Show();
            _nameLabel.Show();
            ANLayoutConstraints.Activate(_statusLabel.ConstrainVisibility(ViewStates.Visible));
        }

        /// <summary>
        /// Shows the right-side icon's image that ResetView hid. Which image it displays is set by
        /// the caller.
        /// </summary>
        private void ShowRightSideImage()
        {
            _refereeIconView.ImageView.Visibility = ViewStates.Visible;
        }
    }
}
