/*
 * Renders one team activity as a list card. InitTile builds the whole view tree once, and
 * UpdateTile fills it from a TeamActivityListModel each time the tile is bound. The top section
 * pairs a left stack (title row, optional away-team row, details) with a fixed-width right stack
 * (start time and icon rows). The bottom section shows either sign-up count pills built by
 * FillCounter or the responsible person's image and name, plus a status label. UpdateTile uses the
 * fields InitTile creates, so InitTile must run first. Labels are reset and the count stack is
 * cleared before refilling, so repeated updates do not pile up content.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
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
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using static Android.Widget.ImageView;
using static AlreTor.BLL.CurrentPlatform.AndroidViewExtensions;
using static AlreTor.BLL.CurrentPlatform.ViewGroupExtensions;
using LP = AlreTor.BLL.CurrentPlatform.LP;
using Orientation = Android.Widget.Orientation;
using StringExtensions = AlreTor.BLL.StringExtensions;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.Tiles {
	/// <summary>
	/// Builds on ListItemTileView, which supplies the ContentView, Configuration, TextColor and the
	/// date view helpers used below.
	/// </summary>
	public class HOActivityTileView : ListItemTileView {
		private FDKLabel _timeLabel;
		private FDKLabel _titleLabel;
		private FDKLabel _subtitleLabel;
		private FDKLabel _detailsLabel;
		private FDKLabel _nameLabel;
		private TeamLogoView _titleImageView;
		private TeamLogoView _subtitleImageView;

		private LinearLayout _leftStackView;
		private LinearLayout _rightStackView;
		private LinearLayout _countStackView;
		private LinearLayout _statusStackView;
		private LinearLayout _settingsStackView;

		private ImageView _lockedImageView;
		private ImageView _visibleToPublicImageView;
		private ImageView _tasksImageView;
		private ImageView _showOnActivityListImageView;
		private ImageView _paymentImageView;

		private SSConstraintLayout _topView;
		private SSConstraintLayout _titleView;
		private SSConstraintLayout _subtitleView;
		private SSConstraintLayout _bottomView;

		private FDKCircularImageView _personImage;
		private StatusLabel _statusLabel;

		/// <summary>
		/// Shared inset: the top offset of the top view, the side insets of the top and bottom
		/// views, and the height of the spacer divider under the card.
		/// </summary>
		private int _tilePadding = 10.Px();

		public HOActivityTileView(Android.Content.Context context, ListItemTileConfiguration configuration) : base(context, configuration) {
			
		}


		/// <summary>
		/// Left empty on purpose, because UpdateTile paints the content background itself as a
		/// rounded colour that depends on the activity.
		/// </summary>
		protected override void OnSetContentViewBackground() {
			
		}

		protected override void InitTile() {
			// Turns on the left-side date column that InitDateView prepares and UpdateDateView
			// fills with weekday and day number.
			this.Configuration.RenderLeftSideDateView = true;

			// Lets child views draw outside this view's bounds instead of being clipped at its
			// edges.
			this.SetClipChildren(false);
			if (this.Configuration != null)
				this.UnderlyingCellBackgroundColor = this.Configuration.CellBackgroundColor.NativeColor();

			this._topView = new(this.Context);
			this.ContentView.AddViewWithId(this._topView);

			// -- Right Stackview --
			this._rightStackView = new(this.Context);
			// Stacks the time label, the status icon row and the settings icon row vertically and
			// right-aligned; the constraints below fix this stack to 40 px wide.
			this._rightStackView.Orientation = Android.Widget.Orientation.Vertical;
			this._rightStackView.SetSpacing(2.Px());
			this._rightStackView.SetGravity(Android.Views.GravityFlags.Right);
			this._topView.AddViewWithId(this._rightStackView);

			this._timeLabel = LabelFactory.Create(this.Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.BodySmall.Size, GravityFlags.Right, false);
			this._rightStackView.Add(this._timeLabel);
			this._timeLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

			this._statusStackView = new(this.Context);
			this._statusStackView.Orientation = Android.Widget.Orientation.Horizontal;
			this._statusStackView.SetSpacing(5.Px());
			this._statusStackView.SetGravity(GravityFlags.Right);
			this._rightStackView.Add(this._statusStackView);
			this._statusStackView.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);

			// The status icons are 16 x 18 with 2 px bottom padding under FitXy, so each drawn
			// image is 16 x 16, matching the settings icons below, which need no padding.
			this._visibleToPublicImageView = new(this.Context);
			this._visibleToPublicImageView.SetScaleType(ScaleType.FitXy);
			this._visibleToPublicImageView.SetImageReference(new ImageReference("Eye_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo));
			this._statusStackView.Add(this._visibleToPublicImageView);
			this._visibleToPublicImageView.SetLinearLayoutParameters(16.Px(), 18.Px());
			this._visibleToPublicImageView.SetPaddingBottom(2.Px());

			this._lockedImageView = new(this.Context);
			this._lockedImageView.SetScaleType(ScaleType.FitXy);
			this._lockedImageView.SetImageReference(new ImageReference("Lock_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo));
			this._statusStackView.Add(this._lockedImageView);
			this._lockedImageView.SetLinearLayoutParameters(16.Px(), 18.Px());
			this._lockedImageView.SetPaddingBottom(2.Px());

			this._paymentImageView = new(this.Context);
			this._paymentImageView.SetScaleType(ScaleType.FitXy);
			this._paymentImageView.SetImageReference(new ImageReference("CreditCard_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo));
			this._statusStackView.Add(this._paymentImageView);
			this._paymentImageView.SetLinearLayoutParameters(16.Px(), 18.Px());
			this._paymentImageView.SetPaddingBottom(2.Px());

			// Second icon row, under the status row; UpdateTile toggles its two icons
			// independently of the status icons.
			this._settingsStackView = new(this.Context);
			this._settingsStackView.Orientation = Android.Widget.Orientation.Horizontal;
			this._settingsStackView.SetSpacing(5.Px());
			this._settingsStackView.SetGravity(GravityFlags.Right);

			this._rightStackView.Add(this._settingsStackView);
			this._settingsStackView.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);

			this._showOnActivityListImageView = new(this.Context);
			this._showOnActivityListImageView.SetScaleType(ScaleType.FitXy);
			this._showOnActivityListImageView.SetImageReference(new ImageReference("Eye_Hidden_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo));
			this._settingsStackView.Add(this._showOnActivityListImageView);
			this._showOnActivityListImageView.SetLinearLayoutParameters(16.Px(), 16.Px());

			this._tasksImageView = new(this.Context);
			this._tasksImageView.SetScaleType(ScaleType.FitXy);
			this._tasksImageView.SetImageReference(new ImageReference("Clipboard_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.FootballBlack.ColorInfo));
			this._settingsStackView.Add(this._tasksImageView);
			this._tasksImageView.SetLinearLayoutParameters(16.Px(), 16.Px());


			// -- Left Stackview --
			this._leftStackView = new LinearLayout(this.Context);
			// Left column: title row, subtitle row and details. Its right edge is constrained 10
			// px left of the right stack, so long titles stop before the icons.
			this._leftStackView.Orientation = Orientation.Vertical;
			this._leftStackView.SetSpacing(5.Px());
			this._topView.AddViewWithId(this._leftStackView);

			this._titleView = new SSConstraintLayout(this.Context);
			this._leftStackView.Add(this._titleView);
			this._titleView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

			// Shows the shield drawable until UpdateTile loads a home-team logo; the 16 passed
			// here is already converted with Px(), so Size is used directly in the constraints.
			this._titleImageView = new TeamLogoView(this.Context, 16.Px(), false);
			this._titleImageView.RenderOuterStroke = false;
			this._titleImageView.ImageView.SetImageResource(Resource.Drawable.taltenex_shield_only_trans);
			this._titleView.AddViewWithId(this._titleImageView);

			this._titleLabel = LabelFactory.Create(this.Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, false);
			this._titleLabel.SetTextColor(this.TextColor);
			this._titleView.AddViewWithId(this._titleLabel);

			this._subtitleView = new SSConstraintLayout(this.Context);
			this._leftStackView.Add(this._subtitleView);
			this._subtitleView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

			this._subtitleImageView = new TeamLogoView(this.Context, 16.Px(), false);
			this._subtitleImageView.RenderOuterStroke = false;
			this._subtitleImageView.ImageView.SetImageResource(Resource.Drawable.taltenex_shield_only_trans);
			// Transparent background so the away-team logo sits on the card colour.
			this._subtitleImageView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
			this._subtitleView.AddViewWithId(this._subtitleImageView);

			this._subtitleLabel = LabelFactory.Create(this.Context, StyleManager.AppFont.Bold(), StyleManager.AppFont.Body.Size, false);
			this._subtitleLabel.SetTextColor(this.TextColor);
			this._subtitleView.AddViewWithId(this._subtitleLabel);

			// Text is built as attributed runs in UpdateTile, so no font or size is set here.
			this._detailsLabel = LabelFactory.Create(this.Context, true);
			this._detailsLabel.SetLineSpacingMultiplier(1.0f);
			this._leftStackView.Add(this._detailsLabel);
			this._detailsLabel.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(0, 3.Px(), 0, 0));

			// Bottom view
			this._bottomView = new(this.Context);
			// Placed 2 px under the top view by the constraints; holds either the count pills or
			// the person image and name, plus the status label.
			this.ContentView.AddViewWithId(this._bottomView);

			this._countStackView = new LinearLayout(this.Context);
			this._countStackView.Orientation = Android.Widget.Orientation.Horizontal;
			this._countStackView.SetSpacing(5.Px());
			this._countStackView.SetGravity(Android.Views.GravityFlags.Center);
			this._bottomView.AddViewWithId(this._countStackView);

			// Unlike the TeamLogoView, this view gets an unconverted 16, which is why its size
			// constraint applies Px() to Size.
			this._personImage = new FDKCircularImageView(this.Context, 16, true, null);
			this._bottomView.AddViewWithId(this._personImage);


			this._nameLabel = LabelFactory.Create(this.Context, true);
			this._nameLabel.SetLineSpacingMultiplier(0.8f);
			this._bottomView.AddViewWithId(this._nameLabel);

			// Built before it is added, and constrained to Gone at first; UpdateTile decides on
			// each bind whether it is shown.
			this._statusLabel = new StatusLabel(this.Context);
			this._statusLabel.Build();
			this._bottomView.Add(this._statusLabel);

			// Empty spacer below the bottom view whose _tilePadding height separates this card
			// from the next one.
			var divider = new Android.Widget.FrameLayout(this.Context);
			this.ContentView.AddViewWithId(divider);

			// Activates every layout rule in one call. The title and subtitle rows centre their
			// logo and label vertically, and the label starts 10 px right of the logo. UpdateTile
			// later overrides the title-row rules depending on the activity type.
			ANLayoutConstraints.Activate(


			this._topView.ConstrainTop(this._tilePadding),
			this._topView.ConstrainFillWidth(this._tilePadding),
			this._topView.ConstrainWrapHeight(),

			this._rightStackView.ConstrainTop(),
			this._rightStackView.ConstrainRight(),
			this._rightStackView.ConstrainWrapHeight(),
			this._rightStackView.ConstrainWidth(40.Px()),

			this._leftStackView.ConstrainTop(),
			this._leftStackView.ConstrainLeft(),
			this._leftStackView.ConstrainWrapHeight(),
			this._leftStackView.Constrain(ConstraintAnchor.Right, this._rightStackView, ConstraintAnchor.Left, 10.Px()),

			this._titleImageView.ConstrainLeft(),
			this._titleImageView.ConstrainCenterY(),
			this._titleImageView.ConstrainSize(this._titleImageView.Size),

			this._titleLabel.Constrain(ConstraintAnchor.Left, this._titleImageView, ConstraintAnchor.Right, 10.Px()),
			this._titleLabel.ConstrainRight(),
			this._titleLabel.ConstrainCenterY(),
			this._titleLabel.ConstrainWrapHeight(),

			//_subtitleImageView
			this._subtitleImageView.ConstrainLeft(),
			this._subtitleImageView.ConstrainCenterY(),
			this._subtitleImageView.ConstrainSize(this._subtitleImageView.Size),

			this._subtitleLabel.Constrain(ConstraintAnchor.Left, this._subtitleImageView, ConstraintAnchor.Right, 10.Px()),
			this._subtitleLabel.ConstrainRight(),
			this._subtitleLabel.ConstrainCenterY(),
			this._subtitleLabel.ConstrainWrapHeight(),

			this._bottomView.ConstrainTopToBottom(this._topView, 2.Px()),
			this._bottomView.ConstrainFillWidth(this._tilePadding),
			this._bottomView.ConstrainWrapHeight()
			,

			this._countStackView.ConstrainBottom(),
			this._countStackView.ConstrainLeft(),
			this._countStackView.ConstrainHeight(LP.WrapContent),

			this._personImage.ConstrainBottom(3.Px()),
			this._personImage.ConstrainLeft(),
			this._personImage.ConstrainSize(this._personImage.Size.Px()),

			this._nameLabel.Constrain(ConstraintAnchor.Left, this._personImage, ConstraintAnchor.Right, 10.Px()),
			this._nameLabel.ConstrainCenterY(),
			this._nameLabel.ConstrainWrap(),

			this._statusLabel.ConstrainRight(),
			this._statusLabel.ConstrainBottom(),
			this._statusLabel.ConstrainWrap(),
			this._statusLabel.ConstrainVisibility(ViewStates.Gone),

			divider.ConstrainTopToBottom(this._bottomView),
			divider.ConstrainSize(1, this._tilePadding)
			);

			// The date view is set up after the content constraints are in place.
			this.InitDateView();
		}


		/// <summary>
		/// The data must be a TeamActivityListModel, or the cast throws. Null data returns after
		/// the base update and leaves the views showing what they showed before.
		/// </summary>
		public override void UpdateTile(object data) {
			base.UpdateTile(data);

			var activity = (TeamActivityListModel)data;

			if (activity == null) return;

			// DayOfWeek is cast to an index, so a Wednesday start gives index 3;
			// DanishDayNamesShort must therefore begin with Sunday's name.
			UpdateDateView(
				DateHelper.DanishDayNamesShort[(int)activity.StartTime.DayOfWeek] ?? "",
				activity.StartTime.Day.ToString() ?? "",
				Configuration.DateViewTextColor.NativeColor());


			// -- Background color  --

			var backgroundColor = StyleManager.AppColor.White.Color;
			// The red background appears only when both conditions hold; a conflict seen by any
			// other role keeps the card white.
			if (activity.HasConflict && activity.Role == TeamRole.Coach) {
				backgroundColor = StyleManager.AppColor.LightRed.Color;
			}
			this.ContentView.SetRoundedBackground(backgroundColor, StyleManager.CornerRadius.CardView);


			// -- Time label --
			this._timeLabel.Text = activity.StartTime.FormatTimeHHMM();
			this._timeLabel.SetTextColor(this.TextColor);

			// -- Status stackview --
			this._visibleToPublicImageView.Hidden(activity.HasReadonlyAccess == false);
			// With the line above, each status icon is hidden unless its flag is true: the eye
			// tracks HasReadonlyAccess, the lock IsLocked and the card IsPayment flag HasPayment.
			// The clipboard shows for task signup, and the hidden-eye icon shows whenever IsPublic
			// is not true.
			this._lockedImageView.Hidden(activity.IsLocked == false);
			this._paymentImageView.Hidden(activity.HasPayment == false);
			this._tasksImageView.Hidden(activity.IsOpenForTaskSignup == false);
			this._showOnActivityListImageView.Hidden(activity.IsPublic == true);
			

			// -- Title label
			if ((activity.Type == TeamActivityType.Match ||
				(activity.Type == TeamActivityType.TrainingMatch && activity.MatchId.HasValue))
				&& activity.HomeTeamName.HasVisibleCharacters()
				&& activity.AwayTeamName.HasVisibleCharacters()) {
				// Match mode needs a Match, or a TrainingMatch that has a MatchId, and both team
				// names with visible characters. A TrainingMatch without a MatchId falls to the
				// else branch and shows its Name.
				this._titleLabel.Text = activity.HomeTeamName;

				// Re-activated on every bind because the previous bind may have collapsed the
				// logo. This restores its height, visibility and the 10 px gap before the label.
				ANLayoutConstraints.Activate(
				this._titleImageView.ConstrainHeight(this._titleImageView.Size),
				this._titleImageView.ConstrainVisibility(ViewStates.Visible),
				this._titleLabel.Constrain(ConstraintAnchor.Left, this._titleImageView, ConstraintAnchor.Right, 10.Px()));
				// Loads the home logo from its URL, with the club dummy drawable as the fallback
				// image.
				this._titleImageView.ImageView.SetImage(activity.HomeTeamLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());

				this._subtitleView.Visibility = ViewStates.Visible;
				this._subtitleLabel.Text = activity.AwayTeamName;
				this._subtitleImageView.ImageView.SetImage(activity.AwayTeamLogoUrl.ToUri(), AppResources.GetClubLogoDummyImageDrw());

			} else {
				this._titleLabel.Text = activity.Name;
				// Collapses the logo to height 0 and Gone, and pins the label's left edge to the
				// logo's left edge with no offset, so the title starts at the row's left edge.
				ANLayoutConstraints.Activate(
				this._titleImageView.ConstrainHeight(0),
				this._titleImageView.ConstrainVisibility(ViewStates.Gone),
				this._titleLabel.Constrain(ConstraintAnchor.Left, this._titleImageView, ConstraintAnchor.Left, 0));

				this._subtitleView.Visibility = ViewStates.Gone;
			}

			this.ContentView.ApplyDefaultConstraintSetIfNeeded();


			// -- Details label --
			this._detailsLabel.ResetAll();
			// Unhidden after the reset, and hidden again below only when no branch supplies text.
			this._detailsLabel.Hidden(false);
			// Same match test as the title but without the team-name check, so a match missing a
			// team name still shows its RowPoolAlias here while its title falls back to Name.
			if ((activity.Type == TeamActivityType.Match || (activity.Type == TeamActivityType.TrainingMatch && activity.MatchId.HasValue))) {
				this._detailsLabel.AddAttributedText(activity.RowPoolAlias, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
			} else if (activity.Type == TeamActivityType.TALTENEXCompetition) {
				this._detailsLabel.AddAttributedText(activity.RowPoolAlias, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
			} else if (activity.StadiumName.HasVisibleCharacters()) {
				this._detailsLabel.AddAttributedText(activity.StadiumName, StyleManager.AppFont.Regular(), StyleManager.AppFont.BodySmall.Size, StyleManager.AppColor.FootballBlack.Color);
			} else {
				this._detailsLabel.Hidden(true);
			}
			// The runs added above appear only once rendered; on the hidden path nothing was
			// added.
			this._detailsLabel.RenderAttributedText();

			// -- Items signed up count stackview --
			this._countStackView.RemoveAllStackedSubviews();
			// Count pills and the person block are mutually exclusive; the stack is emptied first
			// so repeated binds do not append duplicate pills.
			if (activity.SignUpCountList.NotNullAndAny()) {
				this._countStackView.Hidden(false);
				this._personImage.Hidden(true);
				this._nameLabel.Hidden(true);

				// Each count gets its own wrapping cell in the horizontal stack, and FillCounter
				// draws the pill inside it.
				activity.SignUpCountList.ForEach(x => {
					var cell = new SSConstraintLayout(this.Context);
					this._countStackView.Add(cell);
					cell.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);

					FillCounter(cell, x);
				});
			} else {
				this._countStackView.Hidden(true);
				this._personImage.Hidden(false);
				this._nameLabel.Hidden(false);

				_nameLabel.ResetAll();
				if (activity.Person != null) {
					string firstName = "";

					// ContactPerson always shows the first word of the first name, even when that
					// person is the local user. Only other roles swap in the TXT text for the
					// local person.
					if (activity.Role == TeamRole.ContactPerson) {
						firstName = StringExtensions.FirstWord(activity.Person.FirstName);
					} else if (activity.Person.ID == AuthorizationUtils.LocalPerson.ID) {
						firstName = TXT.Get("me2");
					} else {
						firstName = StringExtensions.FirstWord(activity.Person.FirstName);
					}

					this._nameLabel.AddAttributedText(firstName, StyleManager.AppFont.SemiBold(), 10f, this.TextColor);

					// The role goes on a second line only when its display text has visible
					// characters; otherwise the label holds just the name.
					if (activity.Role.DisplayText().HasVisibleCharacters()) {
						this._nameLabel.AddAttributedNewLine();
						this._nameLabel.AddAttributedText(activity.Role.DisplayText(), StyleManager.AppFont.Regular(), 10f, this.TextColor);
					}
					// Labels the image with the same name shown in the label.
					_personImage.InspectionTitle = firstName;
				}

				// Image precedence: the linked user's ProfileImagePath, then the person's
				// ImageUrl, then null. A missing Person also yields null.
				var profileImage = activity.Person?.User != null && activity.Person.User.ProfileImagePath.HasVisibleCharacters() ? activity.Person.User.ProfileImagePath : activity.Person != null && activity.Person.ImageUrl.HasVisibleCharacters() ? activity.Person.ImageUrl : null;

				// Remote images use the profile dummy as placeholder; with no URL, the embedded
				// dummy image is shown instead.
				if (profileImage != null)
					this._personImage.SetImageReference(new ImageReference(profileImage, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"));
				else
					this._personImage.SetImageReference(new ImageReference(AppResources.GetProfileDummyImageResName(), ImageReference.ReferenceType.EmbeddedResource));

				// Renders the runs added above; when Person is null the reset label stays empty.
				_nameLabel.RenderAttributedText();
			}

			// -- Status label --
			SignUpStatusKind? statusKind = activity.SignUpStatus == null ? SignUpStatusKind.Undefined : activity.SignUpStatus.Kind;
			// A missing SignUpStatus becomes Undefined and is still shown. HideSelection or
			// read-only access hides the label for every role except Coach: a read-only player
			// gets null and Gone, while a read-only coach still sees it.
			if (activity.HideSelection || activity.HasReadonlyAccess) {
				if (activity.Role != TeamRole.Coach) {
					statusKind = null;
				}
			}

			if (statusKind is { }) {
				// SignUpStatus may be null here when the kind came from the Undefined fallback.
				this._statusLabel.SetActivityPersonStatus(statusKind.Value, activity.SignUpStatus);
				ANLayoutConstraints.Activate(this._statusLabel.ConstrainVisibility(ViewStates.Visible));
			} else {
				ANLayoutConstraints.Activate(this._statusLabel.ConstrainVisibility(ViewStates.Gone));
			}
		}

		/// <summary>
		/// Builds one rounded pill inside the given cell, with white centred count text. Its colour
		/// depends on the status kind, and any kind not listed keeps dark gray.
		/// </summary>
		private void FillCounter(SSConstraintLayout view, SignUpCountModel signUpCount) {
			// Base pill is 24 x 24 before Px() conversion; only the Selected case with a total
			// widens it.
			int height = 24;
			int width = 24;
			var color = StyleManager.AppColor.DarkGray.Color;

			// SignUpStatus is read without a null check, so every count entry needs a status.
			switch (signUpCount.SignUpStatus.Kind) {
				case SignUpStatusKind.Unsubscribed:
					color = StyleManager.AppColor.TaltenexRed.Color;
					break;
				case SignUpStatusKind.Subscribed:
				case SignUpStatusKind.Selected:
					color = StyleManager.AppColor.PositiveButton.Color;
					break;
				case SignUpStatusKind.Available:
					color = StyleManager.AppColor.DangerYellow.Color;
					break;
				case SignUpStatusKind.TeamPersonSignOn:
					color = StyleManager.AppColor.SkyBlue.Color;
					break;
			}

			string signUpCountDisplayString = signUpCount.Count.ToString();
			// For Selected with a TotalCount, a count of 3 with a total of 11 reads "3 / 11", and
			// the width doubles to 48 to fit. Without a total, it stays a plain 24-wide count.
			if (signUpCount.SignUpStatus.Kind == SignUpStatusKind.Selected) {
				if (signUpCount.TotalCount is { }) {
					signUpCountDisplayString += " / " + signUpCount.TotalCount.ToString();
					width = 48;
				}
			}


			var layout = new SSConstraintLayout(this.Context);
			view.AddViewWithId(layout);
			// Corner radius is half the height, 12 when the height is 24, so the pill's ends are
			// fully round.
			layout.Background = ShapeFactory.RoundedRect.CreateDrawable(color, height.Px() / 2);

			var label = LabelFactory.Create(this.Context, StyleManager.AppFont.BodySmall.Font, StyleManager.AppFont.BodySmall.Size);
			label.SetTextColor(StyleManager.AppColor.White.Color);
			label.Text = signUpCountDisplayString;
			label.Gravity = GravityFlags.Center;
			layout.AddViewWithId(label);

			// The pill's size is fixed rather than wrapped, with the label centred both ways
			// inside it.
			ANLayoutConstraints.Activate(
				layout.ConstrainWidth(width.Px()),
				layout.ConstrainHeight(height.Px()),
				label.ConstrainCenterY(),
				label.ConstrainCenterX()
			);
		}
	}
}
