/*
 * Renders one row of a person's activity list as a card tile. InitTile builds a fixed tree of
 * subviews once and pins it with constraints, and UpdateTile fills that tree from an ActivityList
 * each time the tile is bound. The tree stacks these parts: a type and time header, a title row
 * and an optional subtitle row with team logos, a details label, and a bottom row with a person
 * image, name and status label, with a referee icon to the right. UpdateTile picks a branch from
 * the activity type and casts the payload to the matching activity class. It then calls the
 * private Layout helpers to show or hide groups of views before writing text. Every view field is
 * created in InitTile, so UpdateTile can only run after InitTile has completed.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivitySignUpStatusDTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using TALTENEX.Fodbold.BLL.Helper;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.PersonActivity
{
    /// <summary>
    /// Inherits members that are used here but not declared here, such as ContentView,
    /// Configuration, TextColor and UpdateDateView. This class adds only the activity-specific
    /// subviews, their constraints and the per-type binding.
    /// </summary>
    public class PersonActivityListItemTileView : ListItemTileView
    {
        /// <summary>
        /// Holds the title row and the subtitle row. Its left edge is inset 20px and its right edge
        /// is tied to the referee icon's left edge, so team names end before the icon column.
        /// </summary>
        private SSConstraintLayout _innerContentView;

        /// <summary>
        /// Header pair inside dateInfoView. The type text is anchored top-left and the time text
        /// top-right.
        /// </summary>
        private FDKLabel _typeLabel;
        private FDKLabel _timeLabel;
        private FDKLabel _titleLabel;
        private FDKLabel _subtitleLabel;
        private FDKLabel _detailsLabel;
        private FDKLabel _nameLabel;
        /// <summary>
        /// Home or primary logo, 30px and non-circular. The title label is anchored to its right
        /// edge with no margin, so the gap between logo and text comes from the padding set in the
        /// Layout helpers.
        /// </summary>
        private TeamLogoView _titleImageView;
        /// <summary>
        /// Added to ContentView rather than to _innerContentView, so it sits beside the title block
        /// instead of inside it. It starts Gone and only the referee cases make it visible.
        /// </summary>
        private TeamLogoView _refereeIconView;
        /// <summary>
        /// Away logo in the subtitle row, sized like the title logo so both rows line up.
        /// </summary>
        private TeamLogoView _subtitleImageView;
        private SSConstraintLayout _titleView;
        private SSConstraintLayout _subtitleView;
        /// <summary>
        /// Row for the person image, name label and status label. LayoutShowBottomView and
        /// LayoutHideBottomView toggle it together with those three children.
        /// </summary>
        private SSConstraintLayout _bottomView;

        private FDKCircularImageView _personImage;
        /// <summary>
        /// Built once in InitTile. UpdateTile only changes its status and visibility afterwards.
        /// </summary>
        private StatusLabel _statusLabel;
        
        /// <summary>
        /// Passes context and configuration straight to the base class. No views are created here;
        /// that happens in InitTile.
        /// </summary>
        public PersonActivityListItemTileView(Context context,
            ListItemTileConfiguration configuration)
            : base(context, configuration)
		{
           
		}

        /// <summary>
        /// Creates every subview once and activates all constraints in two batches. Per-row text
        /// and images are left to UpdateTile. All pixel sizes go through the Px() extension.
        /// </summary>
        protected override void InitTile()
        {
            // Set ahead of base.InitTile() so the flag is already in place when the base setup
            // runs.
            Configuration.RenderLeftSideDateView = true;
            base.InitTile();
            
            // The tile's own background is transparent. The card uses a 15px cell spacing and a
            // 10px corner radius, and children may draw outside their bounds because clipping is
            // turned off.
            SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
            CellSpacing = 15.Px();
            CellViewCornerRadius = 10.Px();
            SetClipChildren(false);

            // The configured cell color is copied only when a configuration exists. Otherwise
            // UnderlyingCellBackgroundColor is left unchanged.
            if (Configuration != null)
            {
                UnderlyingCellBackgroundColor = Configuration.CellBackgroundColor.NativeColor();
            }
            
            // Header strip holding the activity type on the left and the time on the right.
            var dateInfoView = new SSConstraintLayout(Context);
            ContentView.Add(dateInfoView);

            _typeLabel = LabelFactory.Create(Context);
            dateInfoView.Add(_typeLabel);

            _timeLabel = LabelFactory.Create(Context);
            dateInfoView.Add(_timeLabel);
            
            // The header spans the width with 20px side insets, sits 20px below the top and wraps
            // its height. Both labels are pinned to its top edge, so they share the first line.
            ANLayoutConstraints.Activate(
                dateInfoView.ConstrainFillWidth(20.Px()),
                dateInfoView.ConstrainHeight(LP.WrapContent),
                dateInfoView.ConstrainTop(20.Px()),
                
                _typeLabel.ConstrainSize(LP.WrapContent),
                _typeLabel.ConstrainLeft(),
                _typeLabel.ConstrainTop(),
                _typeLabel.ConstrainFillWidth(),

                _timeLabel.ConstrainSize(LP.WrapContent),
                _timeLabel.ConstrainRight(),
                _timeLabel.ConstrainTop()
            );

            // Added with an id because later constraints use it as an anchor: the referee icon,
            // the details label and its own top edge relative to dateInfoView.
            _innerContentView = new SSConstraintLayout(Context);

            ContentView.AddViewWithId(_innerContentView);
            
            _titleView = new SSConstraintLayout(Context);
            _innerContentView.AddViewWithId(_titleView);

            // Starts with the profile dummy image. The match cases replace it with a team logo,
            // and the other cases hide it.
            _titleImageView = new TeamLogoView(Context, size: 30.Px(), circularImage: false);
            _titleImageView.ImageView.SetImageResource(AppResources.GetProfileDummyImageRes());

            _titleView.AddViewWithId(_titleImageView);

            _titleLabel = LabelFactory.Create(Context);
            _titleView.AddViewWithId(_titleLabel);
            
            // Uses the same 30px non-circular logo view as the team logos. It is placed on
            // ContentView so it can align with the top of the inner content.
            _refereeIconView = new TeamLogoView(Context, size: 30.Px(), circularImage: false);
            _refereeIconView.Visibility = ViewStates.Gone; // Initially hidden
            ContentView.Add(_refereeIconView);

            _subtitleView = new SSConstraintLayout(Context);
            _innerContentView.AddViewWithId(_subtitleView);

            // Starts with the club logo dummy image until a match case sets the away team logo.
            _subtitleImageView = new TeamLogoView(Context, size: 30.Px(), circularImage: false);
            _subtitleImageView.ImageView.SetImageResource(AppResources.GetClubLogoDummyImageRes());

            _subtitleView.AddViewWithId(_subtitleImageView);

            _subtitleLabel = LabelFactory.Create(Context);
            _subtitleView.AddViewWithId(_subtitleLabel);

            // A direct child of ContentView, placed below the title block. It gets one to four
            // lines depending on the activity type.
            _detailsLabel = LabelFactory.Create(Context);
            ContentView.AddViewWithId(_detailsLabel);

            _bottomView = new SSConstraintLayout(Context);
            ContentView.AddViewWithId(_bottomView);

            // A 30px circular person image that starts with the profile dummy image. Only the
            // KampKlar and KlubAktivitet cases set a real image.
            _personImage = new FDKCircularImageView(Context, size: 30.Px());
            _personImage.SetImageResource(AppResources.GetProfileDummyImageRes());
            _bottomView.AddViewWithId(_personImage);

            _nameLabel = LabelFactory.Create(Context);
            _bottomView.AddViewWithId(_nameLabel);

            // Build() is called before the label is added to the bottom row.
            _statusLabel = new StatusLabel(Context);
            _statusLabel.Build();
            _bottomView.Add(_statusLabel);
            
            dateInfoView.AddGuideAtPercent(AlreTor.BLL.Charts.Axis.X, 70, "title_dateGuide");

            // An empty 20x20 view placed directly under the bottom row at the left edge. Nothing
            // in this class changes it after creation.
            var rightSidePadView = new FrameLayout(Context);
            ContentView.AddViewWithId(rightSidePadView);
          
            // Forms the vertical stack: header, 10px gap, inner content (title row, 5px gap,
            // subtitle row), 5px gap, details (at least 30px), 5px gap, bottom row (35px), then
            // the 20px pad view. With every part visible, the fixed gaps and heights below the
            // header add up to 10+5+5+5+35+20 = 80px, plus the wrapped title, subtitle and details
            // heights.
            ANLayoutConstraints.Activate(
                _subtitleLabel.Constrain(ConstraintAnchor.Left, _subtitleImageView, ConstraintAnchor.Right, 10.Px()),
                _subtitleLabel.ConstrainCenterYAtPercent(50),
                _subtitleLabel.ConstrainWrapHeight(),
                _subtitleLabel.ConstrainRight(),

                _subtitleView.ConstrainTopToBottom(_titleView, 5.Px()),
                _subtitleView.ConstrainWrapHeight(),
                _subtitleView.ConstrainLeft(),
                _subtitleView.ConstrainRight(),
                
                _titleImageView.ConstrainLeft(),
                _titleImageView.ConstrainCenterYAtPercent(50),
                _titleImageView.ConstrainHeight(_titleImageView.Size),
                _titleImageView.ConstrainWidth(_titleImageView.Size),

                _subtitleImageView.ConstrainLeft(),
                _subtitleImageView.ConstrainCenterYAtPercent(50),
                _subtitleImageView.ConstrainHeight(_subtitleImageView.Size),
                _subtitleImageView.ConstrainWidth(_subtitleImageView.Size),

                _refereeIconView.Constrain(ConstraintAnchor.Top, _innerContentView, ConstraintAnchor.Top, 5.Px()), // Align with title
                _refereeIconView.ConstrainSize(30.Px()), // Set size to 30x30
                _refereeIconView.ConstrainRight(20.Px()), // Position to the right

                _titleLabel.Constrain(ConstraintAnchor.Left, _titleImageView, ConstraintAnchor.Right),
                _titleLabel.ConstrainCenterYAtPercent(50),
                _titleLabel.ConstrainWrapHeight(),
                _titleLabel.ConstrainRight(),

                _titleView.ConstrainTop(),
                _titleView.ConstrainLeft(),
                _titleView.ConstrainRight(),
                _titleView.ConstrainWrapHeight(),
   
                _innerContentView.ConstrainTopToBottom(dateInfoView, 10.Px()),
                _innerContentView.ConstrainLeft(20.Px()),
                _innerContentView.Constrain(ConstraintAnchor.Right, _refereeIconView, ConstraintAnchor.Left, 0), // Make it end before the referee icon view
                _innerContentView.ConstrainWrapHeight(),
                
                _detailsLabel.ConstrainTopToBottom(_innerContentView, 5.Px()),
                _detailsLabel.Constrain(ConstraintAnchor.Right, _refereeIconView, ConstraintAnchor.Left, 5.Px()), 
                _detailsLabel.ConstrainLeft(20.Px()),
                _detailsLabel.ConstrainMinHeight(30.Px()),
                _detailsLabel.ConstrainWrapHeight(),
                
                
                _bottomView.ConstrainTopToBottom(_detailsLabel, 5.Px()),
                _bottomView.ConstrainHeight(35.Px()),
                _bottomView.ConstrainLeft(20.Px()),
                _bottomView.ConstrainRight(20.Px()),
                
                _nameLabel.ConstrainCenterY(),
                _nameLabel.Constrain(ConstraintAnchor.Left, _personImage, ConstraintAnchor.Right, 10.Px()),
                _nameLabel.ConstrainWrap(),
                
                _personImage.ConstrainCenterY(),
                _personImage.ConstrainHeight(30.Px()),
                _personImage.ConstrainLeft(),
                _personImage.ConstrainWidth(30.Px()),

                _statusLabel.ConstrainCenterY(),
                _statusLabel.ConstrainRight(),
                _statusLabel.ConstrainWrap(),

                rightSidePadView.ConstrainHeight(20.Px()),
                rightSidePadView.Constrain(ConstraintAnchor.Top, _bottomView, ConstraintAnchor.Bottom),
                rightSidePadView.ConstrainLeft(),
                rightSidePadView.ConstrainWidth(20.Px())
            );
        }

        /// <summary>
        /// Calls the base first, then handles only ActivityList data. Any other data, or an
        /// ActivityType with no case below, leaves the activity views as the previous bind set
        /// them. Each case sets all three layout groups (logos and subtitle, referee icon, bottom
        /// row) before writing text, because visibility persists on the fields between binds.
        /// </summary>
        public override void UpdateTile(object data)
        {
            base.UpdateTile(data);

            // DayOfWeek runs from Sunday = 0 to Saturday = 6, so the short day-name array must
            // hold at least seven entries with Sunday first. For example, a Wednesday date reads
            // index 3, and the header shows that name above the day of the month.
            if (data is ActivityList activityList)
            {
                // Update the date view
                UpdateDateView(DateHelper.DanishDayNamesShort[(int)activityList.ActivityDateTime.DayOfWeek], 
                    activityList.ActivityDateTime.Day.ToString(),
                    StyleManager.AppColor.White.Color);
                
                // Shared by the Kamp, KampKlar and KlubAktivitet cases. The two referee cases use
                // their own local strings instead.
                string typeLabel;
                
                var activityType = activityList.Type;
                
                // Each case casts activityList.Activity to one concrete class. If the payload does
                // not match its Type, the cast throws InvalidCastException and the tile is left
                // partly updated.
                switch (activityType)
                {
                    // Plain match: two team rows with logos, no referee icon and no bottom row.
                    // The header is the enum name in upper case, so Kamp shows as "KAMP".
                    case ActivityType.Kamp:
                        var matchActivity = (MatchActivity)activityList.Activity;
                        typeLabel = activityList.Type.ToString().ToUpper();
                        LayoutHideRefereeIcon();
                        LayoutSubtitleAndWithImage();
                        LayoutHideBottomView();
                        // Every label in this method follows the same order: ResetAll, one or more
                        // AddAttributedText or AddAttributedNewLine calls, then
                        // RenderAttributedText. Text added after the render call would not be part
                        // of that render.
                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(typeLabel,
                            StyleManager.AppFont.GroupTitleSmall.Font,
                            StyleManager.AppFont.GroupTitleSmall.Size,
                            TextColor);
                        _typeLabel.RenderAttributedText();

                        _timeLabel.ResetAll();
                        // This is the only case that passes (true, false) to FormatTimeHHMM. The
                        // other cases use the defaults or a single false argument.
                        _timeLabel.AddAttributedText(activityList.ActivityDateTime.FormatTimeHHMM(true, false),
                            StyleManager.AppFont.Regular(),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            TextColor);
                        _timeLabel.RenderAttributedText();

                        _titleLabel.ResetAll();
                        _titleLabel.AddAttributedText(matchActivity.HomeTeamName,
                            StyleManager.AppFont.GroupTitle.Font,
                            StyleManager.AppFont.GroupTitle.Size,
                            TextColor);
                        _titleLabel.RenderAttributedText();

                        // The home logo loads from the URL, with the club logo dummy drawable
                        // passed as the second argument.
                        _titleImageView.ImageView.SetImage(matchActivity.HomeTeamLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());

                        _subtitleLabel.ResetAll();
                        _subtitleLabel.AddAttributedText(matchActivity.AwayTeamName,
                            StyleManager.AppFont.GroupTitle.Font,
                            StyleManager.AppFont.GroupTitle.Size,
                            TextColor);
                        _subtitleLabel.RenderAttributedText();

                        _subtitleImageView.ImageView.SetImage(matchActivity.AwayTeamLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());

                        _detailsLabel.ResetAll();
                        // The first details line joins row and pool with ", ". The stadium name
                        // follows on a second line in smaller dark gray text.
                        _detailsLabel.AddAttributedText(matchActivity.RowName + ", " + matchActivity.PoolName,
                            StyleManager.AppFont.Body.Font,
                            StyleManager.AppFont.Body.Size,
                            TextColor);
                        _detailsLabel.AddAttributedNewLine();
                        _detailsLabel.AddAttributedText(matchActivity.StadiumName,
                            StyleManager.AppFont.BodySmall.Font,
                            StyleManager.AppFont.BodySmall.Size,
                            StyleManager.AppColor.DarkGray.Color);
                        _detailsLabel.RenderAttributedText();


                        break;
                    // Team activity: the header combines the enum name and the activity's type
                    // name. For example, a TypeName of "Træning" gives "KAMPKLAR - Træning". The
                    // bottom row is always shown for this case.
                    case ActivityType.KampKlar:
                        var teamActivity = (TeamActivity)activityList.Activity;
                        typeLabel = activityList.Type.ToString().ToUpper();
                        LayoutHideRefereeIcon();
                        LayoutShowBottomView();
                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(
                            $"{typeLabel} - {teamActivity.TypeName}",
                            StyleManager.AppFont.GroupTitleSmall.Font,
                            StyleManager.AppFont.GroupTitleSmall.Size,
                            TextColor);
                        _typeLabel.RenderAttributedText();

                        _timeLabel.ResetAll();
                        // When sign-up is closed, a lock icon and two spaces are placed in the
                        // time label before the time text, so the lock appears to the left of the
                        // time.
                        if (!teamActivity.IsOpenForSignUp)
                        {
                            var lockDrawable = ContextCompat.GetDrawable(Context, Resource.Drawable.ic_icon_lock);
                            // Gives the drawable an explicit 12x12 px size and a FootballBlack
                            // tint. A drawable loaded from resources has empty bounds until they
                            // are set.
                            lockDrawable.SetBounds(0, 0, 12.Px(), 12.Px());
                            lockDrawable.SetTint((int)StyleManager.AppColor.FootballBlack.Color);
                            
                            _timeLabel.AddInlineImage(lockDrawable, StyleManager.AppColor.FootballBlack.ColorInfo);
                            _timeLabel.AddAttributedText("  ",
                                StyleManager.AppFont.Regular(),
                                StyleManager.AppFont.ListItemSubtitle.Size,
                                TextColor);
                        }

                        // Appended after the optional lock, so the time always comes last in this
                        // label. It is rendered once, after both parts are added.
                        _timeLabel.AddAttributedText(activityList.ActivityDateTime.FormatTimeHHMM(),
                            StyleManager.AppFont.Regular(),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            TextColor);
                       
                        _timeLabel.RenderAttributedText();

                        // The two-team layout is used only for Match or Friendly activities that
                        // also carry a Match object. Every other type, and a Match or Friendly
                        // without one, goes through RenderDefaultCase.
                        if (teamActivity.TypeIdAsEnum() == PersonActivityType.Match || teamActivity.TypeIdAsEnum() == PersonActivityType.Friendly)
                        {
                            if (teamActivity.Match == null)
                            {
                                RenderDefaultCase();
                            }
                            else
                            {
                                // Mirrors the Kamp case, but reads its data from
                                // teamActivity.Match. The referee icon and the bottom row were
                                // already set by the layout calls above.
                                LayoutSubtitleAndWithImage();
                                _titleLabel.ResetAll();
                                _titleLabel.AddAttributedText(
                                    teamActivity.Match.HomeTeamName,
                                    StyleManager.AppFont.GroupTitle.Font,
                                    StyleManager.AppFont.GroupTitle.Size,
                                    TextColor);
                                _titleLabel.RenderAttributedText();

                                _titleImageView.ImageView.SetImage(teamActivity.Match.HomeTeamLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());

                                _subtitleLabel.ResetAll();
                                _subtitleLabel.AddAttributedText(
                                    teamActivity.Match.AwayTeamName,
                                    StyleManager.AppFont.GroupTitle.Font,
                                    StyleManager.AppFont.GroupTitle.Size,
                                    TextColor);
                                _subtitleLabel.RenderAttributedText();

                                _subtitleImageView.ImageView.SetImage(teamActivity.Match.AwayTeamLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());

                                _detailsLabel.ResetAll();
                                _detailsLabel.AddAttributedText(
                                    teamActivity.Match.RowName + ", " + teamActivity.Match.PoolName,
                                    StyleManager.AppFont.Body.Font,
                                    StyleManager.AppFont.Body.Size,
                                    TextColor);
                                _detailsLabel.AddAttributedNewLine();

                                _detailsLabel.AddAttributedText(
                                    teamActivity.Match.StadiumName,
                                    StyleManager.AppFont.BodySmall.Font,
                                    StyleManager.AppFont.BodySmall.Size,
                                    StyleManager.AppColor.DarkGray.Color);
                                _detailsLabel.RenderAttributedText();
                            }
                        }
                        else
                        {
                            RenderDefaultCase();
                        }

                        // The person shown is the contact when PersonContactId has a value;
                        // otherwise it is the logged-in local person.
                        _personImage.Visibility = ViewStates.Visible;

                        _personImage.InspectionTitle =
                            teamActivity.PersonContactId.HasValue
                                ? teamActivity.PersonContactName
                                : AuthorizationUtils.LocalPerson.FullName;
                        // If the remote URL cannot be used, the image reference names
                        // "ProfileImageDummy" as its fallback.
                        _personImage.SetImageReference(new ImageReference(
                            teamActivity.PersonImageUrl,
                            ImageReference.ReferenceType.RemoteUrl,
                            "ProfileImageDummy"));

                        _nameLabel.Visibility = ViewStates.Visible;

                        _nameLabel.ResetAll();
                        
                        // Singular only for exactly one task: 1 gives "1 opgave", while 0 gives "0
                        // opgaver" and 3 gives "3 opgaver".
                        string hasString = teamActivity.Tasks == 1 ? $"1 opgave" : $"{teamActivity.Tasks} opgaver";

                        // For a contact, only the first word of the contact's name is shown and
                        // the line reads "Har …". For the local person, the first name is used and
                        // the line reads "Du har …". In both cases the task line turns CtaRed when
                        // Tasks is above zero.
                        if (teamActivity.PersonContactId.HasValue)
                        {
                            _nameLabel.AddAttributedText(teamActivity.PersonContactName.FirstWord(), StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size, TextColor);
                            _nameLabel.AddAttributedNewLine();
                            _nameLabel.AddAttributedText(
                                "Har " + hasString, StyleManager.AppFont.BodySmall.Font,
                                StyleManager.AppFont.BodySmall.Size, teamActivity.Tasks > 0
                                    ? StyleManager.AppColor.CtaRed.Color
                                    : TextColor);
                
                        }
                        else
                        {
                            _nameLabel.AddAttributedText(AuthorizationUtils.LocalPerson.FirstName, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size, TextColor);
                            _nameLabel.AddAttributedNewLine();
                            _nameLabel.AddAttributedText(
                                "Du har " + hasString, StyleManager.AppFont.BodySmall.Font,
                                StyleManager.AppFont.BodySmall.Size, teamActivity.Tasks > 0
                                    ? StyleManager.AppColor.CtaRed.Color
                                    : TextColor);
                        }

                        _nameLabel.RenderAttributedText();



                        // Starts as StatusKind.Undefined, not null. With no SignupStatusId it
                        // stays Undefined, and the check below still shows the label with that
                        // value.
                        StatusKind? teamSelectionState = StatusKind.Undefined;

                        if (teamActivity.SignupStatusId != null)
                        {
                            teamSelectionState = teamActivity.SignupStatusId.Value.ToEnum<StatusKind>();
                        }

                        // For the nullable StatusKind? type, default is null. So HideSelection is
                        // the only path in this method that hides the status label.
                        if (teamActivity.HideSelection)
                        {
                            teamSelectionState = default;
                        }

                        // Compares against null, not against Undefined. The cast back to
                        // StatusKind only runs when a value is present.
                        if (teamSelectionState != default)
                        {
                            _statusLabel.SetActivityPersonStatus((StatusKind)teamSelectionState, teamActivity.ConfirmSelection, teamActivity.IsConfirmed);
                            _statusLabel.Visibility = ViewStates.Visible;
                        }
                        else
                        {
                            _statusLabel.Visibility = ViewStates.Gone;
                        }

                        // A local function that captures teamActivity. It is declared after the
                        // calls above, which C# allows within the same scope. It switches to the
                        // single-title layout and fills the details label line by line.
                        void RenderDefaultCase()
                        {
                            LayoutNoSubtitleAndWithoutImage();
                            _titleLabel.ResetAll();
                            _titleLabel.AddAttributedText(teamActivity.Name,
                                StyleManager.AppFont.GroupTitle.Font,
                                StyleManager.AppFont.GroupTitle.Size,
                                TextColor);
                            _titleLabel.RenderAttributedText();

                            _detailsLabel.ResetAll();
                            // The team and club name line is always written, even when both values
                            // are empty.
                            _detailsLabel.AddAttributedText(teamActivity.TeamName + " - " + teamActivity.ClubName,
                                StyleManager.AppFont.Bold(),
                                StyleManager.AppFont.BodySmall.Size,
                                TextColor);
                            _detailsLabel.AddAttributedNewLine();

                            // Builds the meeting text from whichever parts exist. A time of 18:30
                            // with the place "Bane 3" gives "18:30, Bane 3". Only the place gives
                            // "Bane 3". When neither exists, the whole "Mødes:" line is skipped.
                            string meetingText = "";
                            if (teamActivity.MeetingTime.HasValue)
                            {
                                meetingText = teamActivity.MeetingTime.Value.ToString("HH:mm");
                            }

                            if (teamActivity.MeetingPlace.HasVisibleCharacters())
                            {
                                if (meetingText.HasVisibleCharacters())
                                {
                                    meetingText += ", ";
                                }
                                meetingText += teamActivity.MeetingPlace;
                            }

                            if (meetingText.HasVisibleCharacters())
                            {
                                _detailsLabel.AddAttributedText("Mødes: " + meetingText,
                                    StyleManager.AppFont.BodySmall.Font,
                                    StyleManager.AppFont.BodySmall.Size,
                                    TextColor);
                                _detailsLabel.AddAttributedNewLine();
                            }

                            // The stadium line is added only when the text has visible characters.
                            // Each optional line ends with its own newline, so the final
                            // subscription line needs none.
                            if (teamActivity.StadiumText.HasVisibleCharacters())
                            {
                                _detailsLabel.AddAttributedText(teamActivity.StadiumText,
                                    StyleManager.AppFont.BodySmall.Font,
                                    StyleManager.AppFont.BodySmall.Size,
                                    TextColor);
                                _detailsLabel.AddAttributedNewLine();
                            }

                            // Uses the singular form only for exactly one sign-up: 1 gives "1
                            // tilmeldt", while 0 or 5 give "0 tilmeldte" or "5 tilmeldte".
                            string subscribedString = teamActivity.Subscribed == 1
                                ? $"{teamActivity.Subscribed} tilmeldt"
                                : $"{teamActivity.Subscribed} tilmeldte";
                            _detailsLabel.AddAttributedText(subscribedString,
                                StyleManager.AppFont.BodySmall.Font,
                                StyleManager.AppFont.BodySmall.Size,
                                TextColor);
                            _detailsLabel.RenderAttributedText();
                        }

                        break;
                    // Referee match: two team rows with logos, the referee icon shown and no
                    // bottom row. The header is always "DOMMER" regardless of the enum name.
                    case ActivityType.Dommerkamp:
                        var refereeMatchActivity = (RefereeMatchActivity)activityList.Activity;
                        string typeLabel1 = "Dommer".ToUpper();

                        LayoutSubtitleAndWithImage();
                        LayoutShowRefereeIcon();
                        LayoutHideBottomView();

                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(typeLabel1,
                            StyleManager.AppFont.GroupTitleSmall.Font,
                            StyleManager.AppFont.GroupTitleSmall.Size,
                            TextColor);
                        _typeLabel.RenderAttributedText();
                        _timeLabel.ResetAll();
                        _timeLabel.AddAttributedText(activityList.ActivityDateTime.FormatTimeHHMM(),
                            StyleManager.AppFont.Regular(),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            TextColor);
                        _timeLabel.RenderAttributedText();

                        // Uses SetImageReference with the "ClubLogoDummy" fallback name, instead
                        // of the SetImage call with a drawable placeholder used in the other match
                        // cases. Team names here use the SemiBold font.
                        _titleImageView.ImageView.SetImageReference(new ImageReference(
                            refereeMatchActivity.Match.HomeTeamLogoUrl,
                            ImageReference.ReferenceType.RemoteUrl,
                            "ClubLogoDummy"));

                        _titleLabel.ResetAll();
                        _titleLabel.AddAttributedText(refereeMatchActivity.Match.HomeTeamName,
                            StyleManager.AppFont.SemiBold(),
                            StyleManager.AppFont.GroupTitle.Size,
                            TextColor);
                        _titleLabel.RenderAttributedText();

                        // The referee type icon loads from its URL with no placeholder argument.
                        _refereeIconView.ImageView.SetImage(refereeMatchActivity.RefereeTypeIconUrl.ToUri());
                        

                        _subtitleImageView.ImageView.SetImageReference(new ImageReference(
                            refereeMatchActivity.Match.AwayTeamLogoUrl,
                            ImageReference.ReferenceType.RemoteUrl,
                            "ClubLogoDummy"));

                        _subtitleLabel.ResetAll();
                        _subtitleLabel.AddAttributedText(refereeMatchActivity.Match.AwayTeamName,
                            StyleManager.AppFont.SemiBold(),
                            StyleManager.AppFont.GroupTitle.Size,
                            TextColor);
                        _subtitleLabel.RenderAttributedText();

                        _detailsLabel.ResetAll();
                        // A null referee type name becomes an empty bold first line, so the
                        // stadium line still starts on the second line.
                        _detailsLabel.AddAttributedText(refereeMatchActivity.RefereeTypeName ?? "",
                            StyleManager.AppFont.Bold(),
                            StyleManager.AppFont.BodySmall.Size,
                            TextColor);
                        _detailsLabel.AddAttributedNewLine();

                        _detailsLabel.AddAttributedText(refereeMatchActivity.Match.StadiumName,
                            StyleManager.AppFont.BodySmall.Font,
                            StyleManager.AppFont.BodySmall.Size,
                            TextColor);
                        _detailsLabel.AddAttributedNewLine();
                        // Row and pool are joined with a single space here, unlike the ", " used
                        // in the Kamp case.
                        _detailsLabel.AddAttributedText(
                            refereeMatchActivity.Match.RowName + " " +
                            refereeMatchActivity.Match.PoolName,
                            StyleManager.AppFont.BodySmall.Font,
                            StyleManager.AppFont.BodySmall.Size,
                            TextColor);
                        _detailsLabel.RenderAttributedText();
                        break;

                    // Referee tournament: the stadium name is the only title and there are no team
                    // logos. The referee icon is shown and the bottom row is hidden.
                    case ActivityType.Dommerstævne:
                        var refereeIndoorActivity = (RefereeIndoorActivity)activityList.Activity;
                        string typeLabel2 = "Dommer".ToUpper();

                        LayoutNoSubtitleAndWithoutImage();
                        LayoutShowRefereeIcon();
                        LayoutHideBottomView();
                        
                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(typeLabel2,
                            StyleManager.AppFont.GroupTitleSmall.Font,
                            StyleManager.AppFont.GroupTitleSmall.Size,
                            TextColor);
                        _typeLabel.RenderAttributedText();
                        _timeLabel.ResetAll();
                        // Shows a time range followed by the match count. For example, MatchCount
                        // 6 adds " (6 kampe)" after "from - to". The same word is used for every
                        // count.
                        _timeLabel.AddAttributedText(refereeIndoorActivity.TimeFrom.ToDateTime().FormatTimeHHMM() + " - " +
                                    refereeIndoorActivity.TimeTo.ToDateTime().FormatTimeHHMM(),
                            StyleManager.AppFont.Regular(),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            TextColor);
                        _timeLabel.AddAttributedText($" ({refereeIndoorActivity.MatchCount} kampe)", 
                            StyleManager.AppFont.Regular(),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            TextColor);
                        _timeLabel.RenderAttributedText();

                        _titleLabel.ResetAll();
                        _titleLabel.AddAttributedText(refereeIndoorActivity.StadiumName,
                            StyleManager.AppFont.GroupTitle.Font,
                            StyleManager.AppFont.GroupTitle.Size,
                            TextColor);
                        _titleLabel.RenderAttributedText();

                        // The image reference is built from the icon URL with no fallback name,
                        // unlike the team logo references.
                        _refereeIconView.ImageView.SetImageReference(new ImageReference(
                            refereeIndoorActivity.RefereeTypeIconUrl,
                            ImageReference.ReferenceType.RemoteUrl));
                        
                        _detailsLabel.ResetAll();
                        // The field name line appears only when it has visible characters. The row
                        // and pool line is always written after it.
                        if (refereeIndoorActivity.FieldName.HasVisibleCharacters())
                        {
                            _detailsLabel.AddAttributedText(refereeIndoorActivity.FieldName,
                                StyleManager.AppFont.BodySmall.Font,
                                StyleManager.AppFont.BodySmall.Size,
                                TextColor);
                            _detailsLabel.AddAttributedNewLine();
                        }

                        _detailsLabel.AddAttributedText(
                            refereeIndoorActivity.RowName + ",  " + refereeIndoorActivity.PoolName,
                            StyleManager.AppFont.BodySmall.Font,
                            StyleManager.AppFont.BodySmall.Size,
                            TextColor);
                        _detailsLabel.RenderAttributedText();
                        break;
                    // Club activity: a single title, no referee icon and the bottom row shown,
                    // with the contact person and sign-up status.
                    case ActivityType.KlubAktivitet:
                        var clubActivity = (ClubActivity)activityList.Activity;
                        typeLabel = activityList.Type.ToString().ToUpper();

                        LayoutNoSubtitleAndWithoutImage();
                        LayoutHideRefereeIcon();
                        LayoutShowBottomView();

                        _typeLabel.ResetAll();
                        _typeLabel.AddAttributedText(typeLabel,
                            StyleManager.AppFont.GroupTitleSmall.Font,
                            StyleManager.AppFont.GroupTitleSmall.Size,
                            TextColor);
                        _typeLabel.RenderAttributedText();

                        // Start time, with " - end" appended when an end date exists. The end time
                        // is formatted with FormatTimeHHMM(false).
                        var startDate = clubActivity.StartDate.FormatTimeHHMM();
                        if (clubActivity.EndDate.HasValue)
                        {
                            startDate += " - " + clubActivity.EndDate.Value.FormatTimeHHMM(false);
                        }

                        _timeLabel.ResetAll();
                        _timeLabel.AddAttributedText(startDate,
                            StyleManager.AppFont.Regular(),
                            StyleManager.AppFont.ListItemSubtitle.Size,
                            TextColor);
                        _timeLabel.RenderAttributedText();

                        _titleLabel.ResetAll();
                        _titleLabel.AddAttributedText(clubActivity.Name,
                            StyleManager.AppFont.GroupTitle.Font,
                            StyleManager.AppFont.GroupTitle.Size,
                            TextColor);
                        _titleLabel.RenderAttributedText();
                        
                        _detailsLabel.ResetAll();
                        _detailsLabel.AddAttributedText($"Arrangør: {clubActivity.ClubName}",
                            StyleManager.AppFont.BodySmall.Font,
                            StyleManager.AppFont.BodySmall.Size,
                            StyleManager.AppColor.Gray.Color);

                        // The newline is added before the deadline line, and only when a deadline
                        // exists, so the details label never ends with an empty line.
                        if (clubActivity.SubscriptionDeadline.HasValue)
                        {
                            var s = clubActivity.SubscriptionDeadline.Value.FormatDayMonthYearVerbose();
              
                            _detailsLabel.AddAttributedNewLine();
                            _detailsLabel.AddAttributedText($"Tilmeldingsfrist: {s}",
                                StyleManager.AppFont.BodySmall.Font,
                                StyleManager.AppFont.BodySmall.Size,
                                StyleManager.AppColor.Gray.Color);
                        }
                        _detailsLabel.RenderAttributedText();
                        
                        // Defaults to a translated text and the local user's profile image. These
                        // are replaced when the activity has a contact person.
                        string peopleContactName = TXT.Get("me2");
                        string peopleContactLogoUrl = AuthorizationUtils.LocalUser.ProfileImage;

                        
                        // A contact id greater than zero switches the name and image to the
                        // contact's. Zero or a negative id keeps the local user defaults.
                        if (clubActivity.PersonContactId > 0)
                        {
                            peopleContactName =  clubActivity.PersonContactName;
                            peopleContactLogoUrl = clubActivity.PersonContactProfileImageUrl;
                        }
                        
                        
                        // The name label shows the full chosen name, unlike the KampKlar case,
                        // which uses only the first word.
                        _personImage.InspectionTitle = peopleContactName;
                        _personImage.SetImageReference(new ImageReference(
                            peopleContactLogoUrl,
                            ImageReference.ReferenceType.RemoteUrl,
                            "ClubLogoDummy"));
                        
                        _nameLabel.ResetAll();
                        _nameLabel.AddAttributedText(peopleContactName, StyleManager.AppFont.SemiBold(), StyleManager.AppFont.BodySmall.Size, TextColor);
                        _nameLabel.RenderAttributedText();
                
                        // Passes a raw integer cast to StatusKind, chosen by HasSignedUp, with
                        // confirmation off and no confirmed state. Visibility comes from the
                        // earlier LayoutShowBottomView call.
                        _statusLabel.SetActivityPersonStatus((StatusKind)(clubActivity.HasSignedUp ? 2 : 0), false, null);
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the title logo and the subtitle row. It adds 10px left padding to the title label,
        /// which is the only gap between the logo and the text.
        /// </summary>
        private void LayoutSubtitleAndWithImage()
        {
            _titleImageView.Visibility = ViewStates.Visible;
            _subtitleView.Visibility = ViewStates.Visible;
            _titleLabel.SetPaddingLeft(10.Px());
        }
        
        /// <summary>
        /// Hides the subtitle row and the title logo. It also removes the title label's padding so
        /// the text starts at the inner content's left edge.
        /// </summary>
        private void LayoutNoSubtitleAndWithoutImage()
        {
            _subtitleView.Visibility = ViewStates.Gone;
            _titleImageView.Visibility = ViewStates.Gone;
            _titleLabel.SetPaddingLeft(0.Px());
        }
        
        /// <summary>
        /// Used only by the two referee cases. Each other case calls LayoutHideRefereeIcon, so the
        /// icon never carries over from a previous bind.
        /// </summary>
        private void LayoutShowRefereeIcon()
        {
            _refereeIconView.Visibility = ViewStates.Visible;
        }
        
        private void LayoutHideRefereeIcon()
        {
            _refereeIconView.Visibility = ViewStates.Gone;
        }
        
        /// <summary>
        /// Shows the bottom row and each of its three children. KampKlar can hide the status label
        /// again afterwards based on its selection state.
        /// </summary>
        private void LayoutShowBottomView()
        {
            _personImage.Visibility = ViewStates.Visible;
            _nameLabel.Visibility = ViewStates.Visible;
            _statusLabel.Visibility = ViewStates.Visible;
            _bottomView.Visibility = ViewStates.Visible;
        }
        
        /// <summary>
        /// Hides the bottom row and each of its children, so they stay hidden even if a later call
        /// shows only the container.
        /// </summary>
        private void LayoutHideBottomView()
        {
            _personImage.Visibility = ViewStates.Gone;
            _nameLabel.Visibility = ViewStates.Gone;
            _statusLabel.Visibility = ViewStates.Gone;
            _bottomView.Visibility = ViewStates.Gone;
        }
    }
}
