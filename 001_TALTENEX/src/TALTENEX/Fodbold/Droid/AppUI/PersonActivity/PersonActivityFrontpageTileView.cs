/*
 * Builds and fills one reusable list tile for an entry in a person's activity list. InitTile
 * creates the whole view tree once and activates every constraint in one call: a header row with
 * type and time, a title/subtitle block with logos, a right-hand icon, a multi-line details label,
 * and a bottom row with portrait, name lines and status. UpdateTile casts the data to ActivityList
 * and calls ResetView to return the shared views to a hidden baseline. It then switches on the
 * activity type, re-showing only the parts that type uses through ShowSubtitleAndImages,
 * ShowBottomView and ShowRightSideImage. Each type branch sets the bottom row height itself,
 * because ResetView leaves it alone.
 */
using System;
using System.Drawing;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Media;
using L = AlreTor.BLL.CurrentPlatform.LP;
using AlreTor.BLL.CurrentPlatform.Views;
using AndroidX.Core.Content;
using Android.Net;
using TextAlignment = AlreTor.BLL.TextAlignment;
using AlreTor.BLL.Charts;
using Orientation = Android.Widget.Orientation;
using TeamRole = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO.TeamRole;

namespace TALTENEX.Fodbold.Droid.AppUI.PersonActivity
{
    public class PersonActivityFrontpageTileView : ListItemTileView
    {
        /// <summary>
        /// Read only by TextDetailRowViewAt.
        /// </summary>
        Android.Widget.StackView _topStackView;
        /// <summary>
        /// Holds the title row and the subtitle row. ResetView sets its height to 30 px for one
        /// row, and ShowSubtitleAndImages sets it to 60 px when the subtitle row is shown.
        /// </summary>
        SSConstraintLayout _innerContentView;
        SSConstraintLayout _titleView;
        SSConstraintLayout _subtitleView;
        /// <summary>
        /// Bottom row with portrait, name lines and status. It is 40 px tall for team and club
        /// activities and collapsed to 0 for referee and plain match entries.
        /// </summary>
        SSConstraintLayout _bottomView;

        FDKLabel _typeLabel;
        FDKLabel _timeLabel;
        FDKLabel _titleLabel;
        FDKLabel _subtitleLabel;
        FDKLabel _detailsLabel;

        FDKLabel _nameLabel;
        FDKLabel _nameDetailsLabel;

        TeamLogoView _titleImageView;
        /// <summary>
        /// Placed directly in ContentView rather than in the inner block, so both the inner block
        /// and the details label can end at its left edge.
        /// </summary>
        TeamLogoView _refereeIconView;
        TeamLogoView _subtitleImageView;

        FDKCircularImageView _personImage;

        /// <summary>
        /// Shown and hidden through visibility constraints, not through its Visibility property.
        /// </summary>
        StatusLabel _statusLabel;
        /// <summary>
        /// Stacks the name and the name details lines. UpdateTile re-anchors its right edge either
        /// to the status label or to the parent.
        /// </summary>
        LinearLayout _nameContainer;

        /// <summary>
        /// Font and size shared by the time label text in every branch, including the space after
        /// the lock icon.
        /// </summary>
        private Typeface DetailRegularFont = AppResources.GetFont(MontserratFontWeight.Regular);
        private float DetailRegularFontSize = StyleManager.AppFont.ListItemSubtitle.Size;

        /// <summary>
        /// All view creation happens in InitTile, which the base class drives. This constructor
        /// only forwards its arguments.
        /// </summary>
        public PersonActivityFrontpageTileView(Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration)
        {
        }

        /// <summary>
        /// Gives the content view full width and a fixed height of 200 px, with 20 px padding on
        /// the left and 10 px on the other sides. Because Android padding sits inside a view's
        /// size, the children get 180 px of height to share.
        /// </summary>
        protected override void AddedToSuperview()
        {
            base.AddedToSuperview();

            ContentView.SetRelativeLayoutParameters(L.MatchParent, 200.Px());
            ContentView.SetPadding(20.Px(), 10.Px(), 10.Px(), 10.Px());
        }


        /// <summary>
        /// Creates every child once and wires all layout constraints in the single Activate call at
        /// the end. Each view must be added to its parent before that call, because the constraints
        /// refer to views across containers.
        /// </summary>
        protected override void InitTile()
        {
            base.InitTile();

            this.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            // Turning off child clipping lets children draw outside this view's bounds.
            this.SetClipChildren(false);

            // Without a configuration, UnderlyingCellBackgroundColor keeps the value from the base
            // class.
            if (Configuration != null)
            {
                UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
            }

            // Header row, 35 px tall at the top: the type text on the left and the time text on
            // the right, with the type label ending where the time label begins.
            SSConstraintLayout labelContainer = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(labelContainer);
            {
                _typeLabel = LabelFactory.Create(Context, false);
                labelContainer.AddViewWithId(_typeLabel);

                labelContainer.AddGuideAtPercent(Axis.X, 60, "title_dateGuide");

                _timeLabel = LabelFactory.Create(Context, false);
                // The time label wraps its width and is pinned 10 px from the right, so a long
                // time text pushes the type label's right edge leftward.
                _timeLabel.Gravity = GravityFlags.CenterVertical;
                labelContainer.AddViewWithId(_timeLabel);
            }

            _innerContentView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_innerContentView);
            {
                _titleView = new SSConstraintLayout(Context);
                _innerContentView.AddViewWithId(_titleView);

                // Home team logo, 20 px. It starts with the profile dummy image until UpdateTile
                // sets a logo.
                _titleImageView = new TeamLogoView(Context, 20.Px(), false);
                _titleImageView.ImageView.SetImageResource(AppResources.GetProfileDummyImageRes());
                _titleView.AddViewWithId(_titleImageView);

                _titleLabel = LabelFactory.Create(Context, true);
                _titleView.AddViewWithId(_titleLabel);

                // ResetView and ShowSubtitleAndImages later swap this left anchor: to the parent's
                // left edge when there is no logo, or back to 10 px right of the logo.
                _titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right, 10.Px());

                // 30 px icon. Only its inner ImageView is toggled by ResetView and
                // ShowRightSideImage; the container stays visible, so the 30 px slot on the right
                // is always reserved in the layout.
                _refereeIconView = new TeamLogoView(Context, 30.Px(), false);
                _refereeIconView.Visibility = ViewStates.Visible;
                ContentView.Add(_refereeIconView);


                _subtitleView = new SSConstraintLayout(Context);
                _innerContentView.AddViewWithId(_subtitleView);

                // Away team logo, starting with the club dummy image.
                _subtitleImageView = new TeamLogoView(Context, 20.Px(), false);
                _subtitleImageView.ImageView.SetImageResource(AppResources.GetClubLogoDummyImageRes());
                _subtitleView.AddViewWithId(_subtitleImageView);

                _subtitleLabel = LabelFactory.Create(Context, true);
                _subtitleView.AddViewWithId(_subtitleLabel);
            }

            // Top gravity keeps the lines starting at the top of the space between the inner block
            // and the bottom row, whatever their count.
            _detailsLabel = LabelFactory.Create(Context, true);
            _detailsLabel.Gravity = GravityFlags.Top;
            _detailsLabel.SetLineSpacingMultiplier(1f);
            ContentView.AddViewWithId(_detailsLabel);

            _bottomView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_bottomView);
            {
                // Circular portrait, center-cropped. The constraints below size it to 30 by 30 px.
                _personImage = new FDKCircularImageView(Context, StyleManager.Dimension.Images.BasicListIcon, true, true);
                _personImage.SetImageResource(AppResources.GetProfileDummyImageRes());
                _personImage.SetScaleType(ImageView.ScaleType.CenterCrop);
                _bottomView.AddViewWithId(_personImage);

                // No spacing between the name line and the name details line, so both fit in the
                // 40 px bottom row.
                _nameContainer = new LinearLayout(Context);
                _nameContainer.Orientation = Orientation.Vertical;
                _nameContainer.SetSpacing(0);
                _bottomView.AddViewWithId(_nameContainer);

                _nameLabel = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size);
                _nameLabel.SetTextColor(TextColor);
                _nameContainer.Add(_nameLabel);
                _nameLabel.SetLinearLayoutParameters(L.MatchParent, L.WrapContent);

                _nameDetailsLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size);
                _nameDetailsLabel.SetTextColor(TextColor);
                _nameContainer.Add(_nameDetailsLabel);
                _nameDetailsLabel.SetLinearLayoutParameters(L.MatchParent, L.WrapContent);

                _statusLabel = new StatusLabel(Context);
                // The status label is built before it is added to the bottom row.
                _statusLabel.Build();
                _bottomView.Add(_statusLabel);

                // Vertical stack from the top: the header is 35 px; the inner block sits below it
                // and ends at the icon's left edge; the details label has a 2 px gap below the
                // inner block and a 5 px gap above the bottom row; the bottom row is pinned to the
                // bottom. Example with 180 px of padded height: a KampKlar match entry (inner 60,
                // bottom 40) leaves the details label 180-35-60-2-5-40 = 38 px, while a Kamp entry
                // (inner 60, bottom 0) leaves it 78 px.
                ANLayoutConstraints.Activate(
                    _nameContainer.ConstrainLeftToRight(_personImage, 10.Px()),
                    _nameContainer.ConstrainRightToLeft(_statusLabel, 10.Px()),
                    _nameContainer.ConstrainWrapHeight(),
                    _nameContainer.ConstrainCenterY(_bottomView),

                    _personImage.ConstrainCenterY(),
                    _personImage.ConstrainHeight(30.Px()),
                    _personImage.ConstrainLeft(),
                    _personImage.ConstrainWidth(30.Px()),

                    _bottomView.ConstrainBottom(),
                    _bottomView.ConstrainHeight(40.Px()),
                    _bottomView.ConstrainFillWidth(),

                    _detailsLabel.ConstrainTopToBottom(_innerContentView, 2.Px()),
                    _detailsLabel.Constrain(ConstraintAnchor.Right, _refereeIconView, ConstraintAnchor.Left, 5.Px()),
                    _detailsLabel.ConstrainLeft(),
                    _detailsLabel.Constrain(ConstraintAnchor.Bottom, _bottomView, ConstraintAnchor.Top, 5.Px()),

                    _subtitleLabel.Constrain(ConstraintAnchor.Left, _subtitleImageView, ConstraintAnchor.Right, 10.Px()),
                    _subtitleLabel.ConstrainCenterYAtPercent(50),
                    _subtitleLabel.ConstrainWrapHeight(),
                    _subtitleLabel.ConstrainRight(),

                    _subtitleView.ConstrainTopToBottom(_titleView),
                    _subtitleView.ConstrainHeight(25.Px()),
                    _subtitleView.ConstrainLeft(),
                    _subtitleView.ConstrainRight(), //Forces the content width to be that of the screenwidth

                    _titleImageView.ConstrainLeft(),
                    _titleImageView.ConstrainCenterYAtPercent(50),
                    _titleImageView.ConstrainHeight(_titleImageView.Size),
                    _titleImageView.ConstrainWidth(_titleImageView.Size),

                    _subtitleImageView.ConstrainLeft(),
                    _subtitleImageView.ConstrainCenterYAtPercent(50),
                    _subtitleImageView.ConstrainHeight(_subtitleImageView.Size),
                    _subtitleImageView.ConstrainWidth(_subtitleImageView.Size),

                    _refereeIconView.Constrain(ConstraintAnchor.Top, _innerContentView, ConstraintAnchor.Top, 5.Px()),
                    _refereeIconView.ConstrainHeight(30.Px()),
                    _refereeIconView.ConstrainWidth(30.Px()),
                    _refereeIconView.ConstrainRight(),

                    _titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right, 10.Px()),
                    _titleLabel.ConstrainCenterYAtPercent(50),
                    _titleLabel.ConstrainWrapHeight(),
                    _titleLabel.ConstrainRight(),

                    _titleView.ConstrainTop(),
                    _titleView.ConstrainLeft(),
                    _titleView.ConstrainRight(),
                    _titleView.ConstrainHeight(25.Px()),

                    _innerContentView.ConstrainTopToBottom(labelContainer),
                    _innerContentView.ConstrainLeft(),
                    _innerContentView.Constrain(ConstraintAnchor.Right, _refereeIconView, ConstraintAnchor.Left),
                    _innerContentView.ConstrainWrapHeight(),

                    _timeLabel.ConstrainRight(10.Px()),
                    _timeLabel.ConstrainCenterYAtPercent(50),
                    _timeLabel.ConstrainHeight(35.Px()),
                    _timeLabel.ConstrainWrapWidth(),

                    _typeLabel.ConstrainLeft(),
                    _typeLabel.Constrain(ConstraintAnchor.Right, _timeLabel, ConstraintAnchor.Left),
                    _typeLabel.ConstrainCenterYAtPercent(50),
                    _typeLabel.ConstrainHeight(35.Px()),

                    labelContainer.ConstrainFillWidth(),
                    labelContainer.ConstrainTop(),
                    labelContainer.ConstrainHeight(35.Px()),

                    _statusLabel.ConstrainCenterY(),
                    _statusLabel.ConstrainRight(10.Px()),
                    _statusLabel.ConstrainWrap()
                );
            }
        }

        /// <summary>
        /// Reads the child at index from _topStackView and casts it. The cast throws
        /// InvalidCastException if that child is not a TwoColumnTextContainerView.
        /// </summary>
        protected TwoColumnTextContainerView TextDetailRowViewAt(int index)
        {
            return (TwoColumnTextContainerView)_topStackView.GetChildAt(index);
        }

        /// <summary>
        /// Requires data to be a non-null ActivityList: any other type fails the cast, and null
        /// fails on the Activity check. Each case casts Activity to the concrete class that matches
        /// Type, so a mismatch between the two throws there. A Type without a case leaves the tile
        /// as ResetView left it.
        /// </summary>
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            var activityList = (ActivityList)data;

            // The reset runs before the null check, so an entry without an activity still gets the
            // hidden baseline for subtitle, logos, portrait and status.
            ResetView();

            if (activityList.Activity == null)
            {
                return;
            }

            // Both texts are assigned in every branch before they are used. In KampKlar they are
            // also captured by the local RenderDefaultCase.
            string leftTopText;
            string rightTopText;

            switch (activityList.Type)
            {
                case ActivityType.Dommerstævne:

                    var indoorActivity = (RefereeIndoorActivity)activityList.Activity;

                    leftTopText = "Dommer".ToUpper();
                    rightTopText = (activityList.ActivityDateTime.FormatDayMonthTimeVerboseShort(indoorActivity.TimeFrom.ToDateTime().FormatTimeHHMM(), false) + " - " + indoorActivity.TimeTo.ToDateTime().FormatTimeHHMM());

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    _timeLabel.ResetAll();
                    _timeLabel.AddAttributedText((string.Format("{0} ({1} kampe)", rightTopText, indoorActivity.MatchCount)), DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.Right);
                    _timeLabel.RenderAttributedText();

                    _titleLabel.ResetAll();
                    _titleLabel.AddAttributedText(indoorActivity.StadiumName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                    _titleLabel.RenderAttributedText();

                    // Shows the icon's image view. A new image is loaded only when the icon URL
                    // has visible characters.
                    ShowRightSideImage();

                    if (indoorActivity.RefereeTypeIconUrl.HasVisibleCharacters())
                    {
                        _refereeIconView.ImageView.SetImage(indoorActivity.RefereeTypeIconUrl.ToUri());
                    }

                    _detailsLabel.ResetAll();
                    // A null type name becomes an empty string, so the first line and its line
                    // break are always added.
                    _detailsLabel.AddAttributedText(indoorActivity.RefereeTypeName ?? "", StyleManager.AppFont.Bold(), 14, TextColor);
                    _detailsLabel.AddAttributedNewLine();

                    // The row and pool line is added when either part has visible characters,
                    // joined by a comma and two spaces.
                    if (indoorActivity.RowName.HasVisibleCharacters() || indoorActivity.PoolName.HasVisibleCharacters())
                    {
                        _detailsLabel.AddAttributedText(indoorActivity.RowName + ",  " + indoorActivity.PoolName, StyleManager.AppFont.Body.Font, 14, TextColor);
                        _detailsLabel.AddAttributedNewLine();
                    }

                    if (indoorActivity.FieldName.HasVisibleCharacters())
                    {
                        // The field name goes last, smaller and in dark gray, with no trailing
                        // line break.
                        _detailsLabel.AddAttributedText(indoorActivity.FieldName, StyleManager.AppFont.BodySmall.Font, 11, StyleManager.AppColor.DarkGray.Color);
                    }
                    _detailsLabel.RenderAttributedText();

                    //hides the bottom view because the content is completely on top. aka - there isn't a status; no person
                    //and no task count.
                    ANLayoutConstraints.Activate(
                        _bottomView.ConstrainHeight(0)
                    );

                    break;

                // A refereed match uses both logo rows. Each team logo falls back to the club
                // dummy resource when its URL is null, and the dummy drawable is also passed as
                // the placeholder while a remote image loads.
                case ActivityType.Dommerkamp:

                    var refereeActivity = (RefereeMatchActivity)activityList.Activity;

                    leftTopText = "Dommer".ToUpper();
                    rightTopText = (refereeActivity.Match.MatchDate.FormatDayMonthTimeVerboseShort(refereeActivity.Match.MatchTime.ToDateTime().FormatTimeHHMM(), false));

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    _timeLabel.ResetAll();
                    _timeLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _timeLabel.RenderAttributedText();

                    // This must run before the title and subtitle are filled, because it
                    // re-anchors the title label next to the logo and raises the inner block to 60
                    // px so the subtitle row fits.
                    ShowSubtitleAndImages();

                    if (refereeActivity.Match.HomeTeamLogoUrl != null)
                    {
                        _titleImageView.ImageView.SetImage(refereeActivity.Match.HomeTeamLogoUrl.ToString().ToUri(), AppResources.GetImageDrawable("ClubLogoDummy"));
                    }
                    else
                    {
                        _titleImageView.ImageView.SetImageResource(AppResources.GetClubLogoDummyImageRes());
                    }

                    _titleLabel.ResetAll();
                    _titleLabel.AddAttributedText(refereeActivity.Match.HomeTeamName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                    _titleLabel.RenderAttributedText();

                    _subtitleLabel.ResetAll();
                    _subtitleLabel.AddAttributedText(refereeActivity.Match.AwayTeamName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                    _subtitleLabel.RenderAttributedText();

                    if (refereeActivity.Match.AwayTeamLogoUrl != null)
                    {
                        _subtitleImageView.ImageView.SetImage(refereeActivity.Match.AwayTeamLogoUrl.ToString().ToUri(), AppResources.GetImageDrawable("ClubLogoDummy"));
                    }
                    else
                    {
                        _subtitleImageView.ImageView.SetImageResource(AppResources.GetClubLogoDummyImageRes());
                    }

                    ShowRightSideImage();
                    // Unlike the indoor case, the icon URL is converted and set without a
                    // visible-character check.
                    _refereeIconView.ImageView.SetImage(refereeActivity.RefereeTypeIconUrl.ToUri());

                    _detailsLabel.ResetAll();
                    _detailsLabel.AddAttributedText(refereeActivity.RefereeTypeName ?? "", StyleManager.AppFont.Bold(), 14, TextColor);
                    _detailsLabel.AddAttributedNewLine();
                    // Row and pool are joined by a single space, using the body font size from the
                    // style rather than a fixed 14.
                    _detailsLabel.AddAttributedText(refereeActivity.Match.RowName + " " + refereeActivity.Match.PoolName, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, TextColor);
                    _detailsLabel.AddAttributedNewLine();
                    _detailsLabel.AddAttributedText(refereeActivity.Match.StadiumName, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.DarkGray.Color);
                    _detailsLabel.RenderAttributedText();

                    // Hides the portrait and the name label on top of collapsing the bottom row
                    // below. The name details label is not hidden here.
                    _personImage.Visibility = ViewStates.Gone;
                    _personImage?.Hide();
                    _nameLabel.Hide();

                    ANLayoutConstraints.Activate(
                        _bottomView.ConstrainHeight(0)
                    );

                    break;

                case ActivityType.Kamp:

                    var matchActivity = (MatchActivity)activityList.Activity;

                    // The header uses the enum's uppercase string instead of a fixed text.
                    leftTopText = activityList.Type.ToUppercaseString();
                    rightTopText = (matchActivity.MatchDate.FormatDayMonthTimeVerboseShort(matchActivity.MatchTime.ToDateTime().FormatTimeHHMM(), false));

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();

                    _timeLabel.ResetAll();
                    _timeLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _timeLabel.RenderAttributedText();

                    ShowSubtitleAndImages();

                    _titleLabel.ResetAll();
                    _titleLabel.AddAttributedText(matchActivity.HomeTeamName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                    _titleLabel.RenderAttributedText();

                    // A null logo URL passes null to SetImage through the null-conditional,
                    // together with the club dummy drawable.
                    _titleImageView.ImageView.SetImage(matchActivity.HomeTeamLogoUrl?.ToString().ToUri(), AppResources.GetImageDrawable("ClubLogoDummy"));

                    _subtitleLabel.ResetAll();
                    _subtitleLabel.AddAttributedText(matchActivity.AwayTeamName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                    _subtitleLabel.RenderAttributedText();

                    _subtitleImageView.ImageView.SetImage(matchActivity.AwayTeamLogoUrl?.ToString().ToUri(), AppResources.GetImageDrawable("ClubLogoDummy"));

                    _detailsLabel.ResetAll();
                    // The row name is limited with Truncate(25) before the pool name is appended
                    // after a space.
                    _detailsLabel.AddAttributedText(
                        matchActivity.RowName.Truncate(25) + " " + matchActivity.PoolName, 
                        StyleManager.AppFont.Body.Font, 14, TextColor);
                    _detailsLabel.AddAttributedNewLine(4);
                    _detailsLabel.AddAttributedText(matchActivity.StadiumName, StyleManager.AppFont.BodySmall.Font, 11, StyleManager.AppColor.DarkGray.Color);
                    _detailsLabel.RenderAttributedText();

                    // A plain match has no person or status, so the bottom row collapses to 0 and
                    // the details label extends down to it.
                    ANLayoutConstraints.Activate(
                        _bottomView.ConstrainHeight(0)
                    );

                    break;

                // A team activity always uses the bottom row. The inner switch picks the match
                // layout or the default layout for the upper part. After it, the shared code below
                // fills the name lines, portrait and status for every sub-kind.
                case ActivityType.KampKlar:

                    var teamActivity = (TeamActivity)activityList.Activity;

                    ShowBottomView();

                    // Example header: the type's uppercase string followed by " - " and the
                    // activity's TypeName.
                    leftTopText = activityList.Type.ToUppercaseString() + " - " + teamActivity.TypeName;
                    rightTopText = (activityList.ActivityDateTime.FormatDayMonthTimeVerboseShort(teamActivity.StartTime.FormatTimeHHMM(), false));

                    switch (teamActivity.TypeIdAsEnum())
                    {
                        case BLL.PersonActivityType.Match:
                        case BLL.PersonActivityType.Friendly:

                            #region match styling
                            // Without match data, a match or friendly falls back to the default
                            // layout. The break leaves only the inner switch, so the bottom row
                            // code below still runs.
                            if (teamActivity.Match == null)
                            {
                                RenderDefaultCase();
                                break;
                            }

                            _typeLabel.ResetAll();
                            _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                            _typeLabel.RenderAttributedText();

                            _timeLabel.ResetAll();
                            
                            // Entries closed for sign-up get a 9 px lock icon, tinted
                            // FootballBlack, before the time, separated from it by a space.
                            if (!teamActivity.IsOpenForSignUp)
                            {
                                Drawable icon = ContextCompat.GetDrawable(Context, Resource.Drawable.baseline_lock_black_18dp);
                                icon.SetBounds(0, 0, 9.Px(), 9.Px());
                                icon.SetTint(StyleManager.AppColor.FootballBlack.Color);
                                _timeLabel.AddInlineImage(icon, StyleManager.AppColor.FootballBlack.ColorInfo);
                                _timeLabel.AddAttributedText(" ", DetailRegularFont, DetailRegularFontSize, TextColor);
                            }
                            
                            _timeLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                            _timeLabel.RenderAttributedText();

                            ShowSubtitleAndImages();

                            _titleLabel.ResetAll();
                            if (teamActivity.Match != null)
                            {
                                _titleLabel.AddAttributedText(teamActivity.Match.HomeTeamName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                            }
                            _titleLabel.RenderAttributedText();

                            // One dummy drawable instance is reused as the fallback for both
                            // logos.
                            var dummyImageDrawable = AppResources.GetImageDrawable("ClubLogoDummy");

                            if (teamActivity.Match != null)
                            {
                                _titleImageView.ImageView.SetImage(teamActivity.Match.HomeTeamLogoUrl?.ToString().ToUri(), dummyImageDrawable);
                            }
                            else _titleImageView.ImageView.SetImageDrawable(dummyImageDrawable);


                            _subtitleLabel.ResetAll();
                            if (teamActivity.Match != null)
                            {
                                _subtitleLabel.AddAttributedText(teamActivity.Match.AwayTeamName, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                            }
                            _subtitleLabel.RenderAttributedText();

                            if (teamActivity.Match != null)
                            {
                                _subtitleImageView.ImageView.SetImage(teamActivity.Match.AwayTeamLogoUrl.ToUri(), dummyImageDrawable);
                            }
                            else _subtitleImageView.ImageView.SetImageDrawable(dummyImageDrawable);

                            string rowPoolString;
                            // With a pool name, row and pool are both truncated and joined by a
                            // comma; for example, row "Row A" and pool "Pool 1" give "Row A, Pool
                            // 1". Without a pool name, only the row name is used, or an empty
                            // string if it is null.
                            if (teamActivity.Match.PoolName.HasVisibleCharacters())
                            {
                                rowPoolString = teamActivity.Match.RowName.Truncate(25) + ", " + teamActivity.Match.PoolName.Truncate(10);
                            }
                            else rowPoolString = teamActivity.Match.RowName ?? "";

                            _detailsLabel.ResetAll();
                            if (teamActivity.Match != null)
                            {
                                // In this layout the row and pool line is dark gray and the
                                // stadium uses the text color, the opposite of the indoor and
                                // plain match cases.
                                _detailsLabel.AddAttributedText(rowPoolString, StyleManager.AppFont.Body.Font, 14, StyleManager.AppColor.DarkGray.Color);
                                _detailsLabel.AddAttributedNewLine();
                                _detailsLabel.AddAttributedText(teamActivity.Match.StadiumName, StyleManager.AppFont.BodySmall.Font, 11, TextColor);
                                _detailsLabel.RenderAttributedText();
                            }
                            #endregion

                            break;

                        default:
                            RenderDefaultCase();
                            break;
                    }

                    // Local function that captures leftTopText, rightTopText and teamActivity. C#
                    // allows calling it from the switch above its declaration because both texts
                    // are definitely assigned by then. It leaves the subtitle row and logos
                    // hidden, since it never calls ShowSubtitleAndImages.
                    void RenderDefaultCase()
                    {
                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                        _typeLabel.RenderAttributedText();

                        _timeLabel.ResetAll();

                        if (!teamActivity.IsOpenForSignUp)
                        {
                            Drawable icon = ContextCompat.GetDrawable(Context, Resource.Drawable.baseline_lock_black_18dp);
                            icon.SetBounds(0, 0, 9.Px(), 9.Px());
                            icon.SetTint(StyleManager.AppColor.FootballBlack.Color);
                            _timeLabel.AddInlineImage(icon, StyleManager.AppColor.FootballBlack.ColorInfo);
                            _timeLabel.AddAttributedText(" ", DetailRegularFont, DetailRegularFontSize, TextColor);
                        }
                        _timeLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                        _timeLabel.RenderAttributedText();

                        _titleLabel.ResetAll();
                        _titleLabel.AddAttributedText(teamActivity.Name, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                        _titleLabel.RenderAttributedText();

                        _detailsLabel.ResetAll();
                        // The first details line names the team and the club in bold, followed by
                        // up to three more lines.
                        _detailsLabel.AddAttributedText(teamActivity.TeamName + " - " + teamActivity.ClubName, StyleManager.AppFont.Bold(), 11, TextColor);
                        _detailsLabel.AddAttributedNewLine(4);

                        string meetingDetailText = "";

                        //Mødes Identifer
                        if (teamActivity.MeetingTime.HasValue)
                        {
                            // Example meeting text: a time of 17:45 with the place "Hal 2" gives
                            // "17:45, Hal 2"; only the place gives "Hal 2"; neither leaves the
                            // text empty, and the line is skipped.
                            meetingDetailText = teamActivity.MeetingTime.Value.FormatTimeHHMM();
                        }

                        if (teamActivity.MeetingPlace.HasVisibleCharacters())
                        {
                            if (meetingDetailText.HasVisibleCharacters())
                            {
                                meetingDetailText += ", ";
                            }

                            meetingDetailText += teamActivity.MeetingPlace;
                        }

                        if (meetingDetailText.HasVisibleCharacters())
                        {
                            // The meeting text is limited with Truncate(35) after the "Mødes: "
                            // prefix.
                            _detailsLabel.AddAttributedText("Mødes: " + meetingDetailText.Truncate(35), StyleManager.AppFont.BodySmall.Font, 11, TextColor);
                            _detailsLabel.AddAttributedNewLine(4);
                        }

                        //Stadion

                        if (teamActivity.StadiumText.HasVisibleCharacters())
                        {
                            // The stadium line is omitted when StadiumText has no visible
                            // characters.
                            _detailsLabel.AddAttributedText(teamActivity.StadiumText, StyleManager.AppFont.BodySmall.Font, 11, TextColor);
                            _detailsLabel.AddAttributedNewLine(4);
                        }
                        
                        //Tilmeldte
                        var subscribedText = teamActivity.Subscribed == 1 ? $"{teamActivity.Subscribed} tilmeldt" : $"{teamActivity.Subscribed} tilmeldte";
                        // subscribedText takes the singular form only for exactly one: 1 gives "1
                        // tilmeldt", while 0 and 3 give "0 tilmeldte" and "3 tilmeldte".
                        _detailsLabel.AddAttributedText(subscribedText, StyleManager.AppFont.BodySmall.Font, 11, TextColor);

                        // Caps the label at four lines, which matches the team/club line plus up
                        // to three optional lines.
                        _detailsLabel.SetMaxLines(4);

                        _detailsLabel.RenderAttributedText();
                    }

                    string tasksText;
                    // Example counts: 0 gives "ingen opgaver", 1 gives "1 opgave", 5 gives "5
                    // opgaver".
                    if (teamActivity.Tasks == 0) tasksText = "ingen opgaver";
                    else if (teamActivity.Tasks == 1) tasksText = "1 opgave";
                    else  tasksText = teamActivity.Tasks + " opgaver";

                    // When a contact person is set, the bottom row describes that person: their
                    // first word, "Har" plus the task text, and their full name as the inspection
                    // title. Otherwise it describes the local person with "Du har". In both cases,
                    // any positive task count turns the task line CtaRed.
                    if (teamActivity.PersonContactId != null)
                    {
                        _nameLabel.Text = teamActivity.PersonContactName.FirstWord();
                        _nameDetailsLabel.Text = "Har " + tasksText;
                        _nameDetailsLabel.SetTextColor(teamActivity.Tasks > 0 ? StyleManager.AppColor.CtaRed.Color : TextColor);

                        //Supporter og modtager må ikke være medlem af klubben. Personens navn og der for også billede skal vises frem for ens egen.
                        _personImage.InspectionTitle = teamActivity.PersonContactName;
                    }
                    else
                    {
                        var teamRoleText = "";

                        // The role suffix appears only when the list asks for assignment names.
                        // Players get " (Spiller)". Coaches get their assignment name in
                        // parentheses if it has visible characters. Any other role gets no suffix.
                        if (activityList.ShowTeamAssignmentName)
                        {
                            if (teamActivity.Role == TeamRole.Player)
                            {
                                teamRoleText = " (Spiller)";
                            }
                            else if (teamActivity.Role == TeamRole.Coach &&  teamActivity.TeamAssignmentName.HasVisibleCharacters())
                            {
                                teamRoleText = " (" + teamActivity.TeamAssignmentName + ")";
                            }
                        }


                        _nameLabel.Text = AuthorizationUtils.LocalPerson.FirstName + teamRoleText;
                        _nameDetailsLabel.Text = "Du har " + tasksText;
                        _nameDetailsLabel.SetTextColor(teamActivity.Tasks > 0 ? StyleManager.AppColor.CtaRed.Color : TextColor);

                        //Supporter og modtager må ikke være medlem af klubben. Personens navn og der for også billede skal vises frem for ens egen.
                        _personImage.InspectionTitle = AuthorizationUtils.LocalPerson.FullName;
                    }

                    //Supporter og modtager må ikke være medlem af klubben. Personens navn og der for også billede skal vises frem for ens egen.
                    if (teamActivity.PersonImageUrl.HasVisibleCharacters())
                    {
                        // The remote portrait is requested at 30 by 30 px, matching the portrait's
                        // constraint size, with the profile dummy as the named fallback. Without a
                        // URL, the local dummy resource is set directly.
                        _personImage.SetImageReference(new ImageReference(teamActivity.PersonImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"), new Size(30.Px(), 30.Px()));
                    }
                    else
                    {
                        _personImage.SetImageResource(Resource.Drawable.ProfileImageDummy);
                    }

                    // Reverses ResetView, which set both of these to Gone.
                    _nameLabel.Show();
                    _personImage.Show();

                    // Starts as Undefined rather than null, so an entry without a sign-up status
                    // still shows the status label. Only HideSelection sets it to null, which
                    // hides the label.
                    HOTeamActivitySignUpStatusDTO.StatusKind? status = HOTeamActivitySignUpStatusDTO.StatusKind.Undefined;

                    if (teamActivity.SignupStatusId.HasValue)
                    {
                        status = teamActivity.SignupStatusId.Value.ToEnum<HOTeamActivitySignUpStatusDTO.StatusKind>();
                    }

                    if (teamActivity.HideSelection) status = null;

                    // Removes the name container's right anchor before one of two replacements is
                    // activated, so exactly one right constraint applies. It ends 10 px left of
                    // the status label, or 5 px from the parent's right when the status is hidden.
                    ANLayoutConstraints.Deactivate(_nameContainer, new ConstraintAnchor[]
                    {
                        ConstraintAnchor.Right
                    });

                    if (status.HasValue)
                    {
                        _statusLabel.SetActivityPersonStatus(status.Value, teamActivity.ConfirmSelection, teamActivity.IsConfirmed);

                        ANLayoutConstraints.Activate(
                            _statusLabel.ConstrainVisibility(ViewStates.Visible),
                            _nameContainer.ConstrainRightToLeft(_statusLabel, 10.Px())
                        );
                    }
                    else
                    {
                        ANLayoutConstraints.Activate(
                            _statusLabel.ConstrainVisibility(ViewStates.Gone),
                            _nameContainer.ConstrainRight(5.Px())
                        );
                    }

                    // Restores the 40 px bottom row, because the referee and plain match branches
                    // collapse it to 0 on a reused tile.
                    ANLayoutConstraints.Activate(
                        _bottomView.ConstrainHeight(40.Px())
                    );

                    break;

                case ActivityType.KlubAktivitet:

                    var action = (ClubActivity)activityList.Activity;

                    ShowBottomView();

                    leftTopText = activityList.Type.ToUppercaseString();
                    // The start date supplies both the day and the start time. When an end date is
                    // set, its time is appended, for example " - 21:00".
                    rightTopText = (action.StartDate.FormatDayMonthTimeVerboseShort(action.StartDate.FormatTimeHHMM(), false));
                    if (action.EndDate != null)
                    {
                        rightTopText = rightTopText + " - " + action.EndDate.Value.FormatTimeHHMM();
                    }

                    _typeLabel.ResetAll();
                    _typeLabel.AddAttributedText(leftTopText, StyleManager.AppFont.GroupTitleSmall.Font, 13, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _typeLabel.RenderAttributedText();
                                                 
                    _timeLabel.ResetAll();
                    _timeLabel.AddAttributedText(rightTopText, DetailRegularFont, DetailRegularFontSize, TextColor, AlreTor.BLL.TextAlignment.VerticalCenter);
                    _timeLabel.RenderAttributedText();

                    _titleLabel.ResetAll();
                    _titleLabel.AddAttributedText(action.Name, StyleManager.AppFont.GroupTitle.Font, 16, TextColor);
                    _titleLabel.RenderAttributedText();

                    _detailsLabel.ResetAll();
                    // The organizer line is gray. The deadline line is added below it only when a
                    // subscription deadline is set.
                    _detailsLabel.AddAttributedText("Arrangør: " + action.ClubName, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.Gray.Color);

                    if (action.SubscriptionDeadline != null)
                    {
                        var subscriptionDeadlineText = action.SubscriptionDeadline.Value.FormatDayMonthYearVerbose(true);
                        _detailsLabel.AddAttributedNewLine();
                        _detailsLabel.AddAttributedText("Tilmeldingsfrist: " + subscriptionDeadlineText, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.Gray.Color);
                    }

                    _detailsLabel.RenderAttributedText();

                    // Defaults the name to the text for key "me2" and the portrait to the local
                    // user's profile image. A contact person id above 0 replaces both with the
                    // contact's first word and profile image URL.
                    var tilmeldtTekst = TXT.Get("me2");
                    var imagePath = AuthorizationUtils.LocalUser.ProfileImage;

                    if (action.PersonContactId > 0)
                    {
                        //Showing contact person as a registrar.
                        tilmeldtTekst = action.PersonContactName.FirstWord();
                        imagePath = action.PersonContactProfileImageUrl;
                    }

                    _personImage.SetImageReference(new ImageReference(imagePath, ImageReference.ReferenceType.RemoteUrl, AppResources.GetProfileDummyImageResName()));

                    // When ClubName has no visible characters, _nameLabel.Text is not assigned in
                    // this branch.
                    if (action.ClubName.HasVisibleCharacters())
                    {
                        _nameLabel.Text = tilmeldtTekst;
                    }

                    // Club activities have no second name line, so it is cleared.
                    _nameDetailsLabel.Text = "";

                    // The status is Subscribed when the person has signed up and Undefined
                    // otherwise. The label is made visible in both cases.
                    _statusLabel.SetActivityPersonStatus(action.HasSignedUp ? HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed : HOTeamActivitySignUpStatusDTO.StatusKind.Undefined);

                    ANLayoutConstraints.Activate(
                        _statusLabel.ConstrainVisibility(ViewStates.Visible)
                    );

                    ANLayoutConstraints.Activate(
                        _bottomView.ConstrainHeight(40.Px())
                    );

                    break;
            }
        }

        /// <summary>
        /// Reverses the title part of ResetView. It shows the title logo, removes the title label's
        /// left anchor and re-adds it 10 px right of the logo, and raises the inner block to 60 px,
        /// enough for the two 25 px rows.
        /// </summary>
        void ShowSubtitleAndImages()
        {
            _titleImageView.Visibility = ViewStates.Visible;
            _titleImageView.ImageView.Visibility = ViewStates.Visible;

            ANLayoutConstraints.Deactivate(_titleLabel, ConstraintAnchor.Left);
            ANLayoutConstraints.Activate(
                _titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right, 10.Px())
            );

            ANLayoutConstraints.Activate(
                _innerContentView.ConstrainHeight(60.Px())
            );

            _subtitleView.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Returns the shared views to a baseline before each type fills its parts. It does not
        /// clear label text or change the bottom row height, which every branch sets itself.
        /// </summary>
        void ResetView()
        {
            // Only the image inside the icon view is hidden, so its 30 px slot on the right stays
            // in the layout.
            _refereeIconView.ImageView.Visibility = ViewStates.Gone;
            _titleImageView.Visibility = ViewStates.Gone;
            _titleImageView.ImageView.Visibility = ViewStates.Invisible;

            // 30 px fits the single 25 px title row while the subtitle row is gone.
            ANLayoutConstraints.Activate(
                _innerContentView.ConstrainHeight(30.Px())
            );

            // With the logo hidden, the title label is anchored to the left edge of its row
            // instead of to the logo. The old anchor is removed first so the two do not conflict.
            ANLayoutConstraints.Deactivate(_titleLabel, ConstraintAnchor.Left);
            ANLayoutConstraints.Activate(
                _titleLabel.ConstrainLeft()
            );

            _subtitleView.Visibility = ViewStates.Gone;
            _personImage.Visibility = ViewStates.Gone;
            _nameLabel.Visibility = ViewStates.Gone;

            ANLayoutConstraints.Activate(
                _statusLabel.ConstrainVisibility(ViewStates.Gone)
            );
        }

        /// <summary>
        /// Reverses the portrait, name and status hiding done by ResetView. It does not change the
        /// bottom row height.
        /// </summary>
        void ShowBottomView()
        {
            _personImage?.Show();
            _nameLabel.Show();

            ANLayoutConstraints.Activate(
                _statusLabel.ConstrainVisibility(ViewStates.Visible)
            );
        }

        /// <summary>
        /// Only the inner image view is made visible; the container's size and constraints stay as
        /// set in InitTile.
        /// </summary>
        void ShowRightSideImage()
        {
            _refereeIconView.ImageView.Visibility = ViewStates.Visible;
        }
    }

}
