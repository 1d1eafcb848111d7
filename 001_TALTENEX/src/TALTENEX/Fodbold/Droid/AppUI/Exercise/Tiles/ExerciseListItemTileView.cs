/*
 * Builds and fills one row of an exercise list: a circular image, a title, time and player counts,
 * theme tags, and a right-side icon whose look and click action come from the tile configuration.
 * InitTile creates every view and wires its constraints and clicks once. UpdateTile then binds
 * either a bare ExerciseDTO or an ExerciseTrainingExerciseDTO to those views and rebuilds the
 * focus-point and variation rows. A hidden expandable stack holds those rows and a button that
 * opens the exercise. HandleCollapse flips that stack between shown and hidden and keeps the
 * chevron icon in step with _expandableState.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Factories;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Media;
using Android.Views.InputMethods;
using Android.Views.Animations;
using Android.Animation;
using TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseItem;
using Orientation = Android.Widget.Orientation;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.Tiles
{
	public class ExerciseListItemTileView : ListItemTileView
	{
		private ImageView _timeIcon;
		private ImageView _playersIcon;
		private ImageView _chevronImageView;
		private FDKCircularImageView _leftImage;
		private FDKLabel _titleLbl;
		private FDKLabel _timeLbl;
		private FDKLabel _playersLbl;
		private FDKLabel _focusLbl;
		private FDKLabel _focusPointTitle;
		private FDKLabel _focusPointsLbl;
		private FDKLabel _differentiationTitle;
		private FDKLabel _focusDifferentiationLbl;
		/// <summary>
		/// Tracks whether the expandable stack's children are shown. HandleCollapse reads it to
		/// decide the toggle direction, and only Expand and Collapse change it.
		/// </summary>
		private ExpandableState _expandableState;
		private FDKButton _goToExerciseBtn;
		private LinearLayout _expandableStackView;
		private ExerciseTagCloudView _tagCloud;
		private LinearLayout _focusStackView;

		/// <summary>
		/// The value handed to the configuration's RightSideIconTypeClicked callback by both the
		/// add and delete actions. UpdateTile always sets it to a wrapper, even when the bound data
		/// was a bare ExerciseDTO.
		/// </summary>
		private ExerciseTrainingExerciseDTO _currentExerciseTrainingExerciseDTOItem;

		private SSConstraintLayout _timePlayerView;
		private SSConstraintLayout leftContentView, rightContentView;
		/// <summary>
		/// The exercise currently bound by UpdateTile. It stays null until the first update, which
		/// is why GoToExerciseFragment checks it.
		/// </summary>
		private ExerciseDTO item;

		public ExerciseListItemTileView(Context context, ExerciseListItemTileConfiguration config) : base(context, config)
		{
			Configuration = config;
			// A new tile starts collapsed, matching SetupStackView, which hides every child of the
			// expandable stack.
			_expandableState = ExpandableState.Collapsed;
		}

		protected override void InitTile()
		{
			base.InitTile();
			// The cast result is used unchecked below, so this tile expects an
			// ExerciseListItemTileConfiguration; any other type would make config null.
			ExerciseListItemTileConfiguration config = Configuration as ExerciseListItemTileConfiguration;

			#region Left Content (Circular Image)

			SSConstraintLayout leftContentView = new SSConstraintLayout(Context);
			ContentView.AddViewWithId(leftContentView);

			rightContentView = new SSConstraintLayout(Context);
			ContentView.AddViewWithId(rightContentView);

			SSConstraintLayout leftCircularImageContainer = new SSConstraintLayout(Context);
			leftContentView.AddViewWithId(leftCircularImageContainer);

			_leftImage = new FDKCircularImageView(Context, StyleManager.Dimension.Images.ExerciseList, false, null);
			leftCircularImageContainer.AddViewWithId(_leftImage);

			_leftImage.SetScaleType(ImageView.ScaleType.FitCenter);

			#endregion

			#region Right Content
			_chevronImageView = new ImageView(Context);
			rightContentView.AddViewWithId(_chevronImageView);
			// The configured icon type picks both the drawable and the click behaviour. In add and
			// delete modes a tap on the icon reports the current item to the configuration. In
			// none mode the icon is a chevron with no handler of its own; taps on the whole right
			// column toggle the expandable area instead.
			if (config.RightSideIconTypeSelected == ExerciseListItemTileConfiguration.RightSideIconType.add)
			{
				_chevronImageView.LoadImageResource(Context, Resource.Drawable.ic_plus);
				_chevronImageView.Tint(StyleManager.AppColor.GrassGreen.Color);
				_chevronImageView.Click += (s, e) => AddExercise();
			}
			else if (config.RightSideIconTypeSelected == ExerciseListItemTileConfiguration.RightSideIconType.delete)
			{
				_chevronImageView.LoadImageResource(Context, Resource.Drawable.ic_deleterow);
				_chevronImageView.Tint(StyleManager.AppColor.CtaRed.Color);
				_chevronImageView.Click += (s, e) => DeleteExercice();
			}
			else if (config.RightSideIconTypeSelected == ExerciseListItemTileConfiguration.RightSideIconType.none)
			{
				_chevronImageView.LoadImageResource(Context, Resource.Drawable.icn_chevron_right);
				_chevronImageView.Tint(StyleManager.AppColor.FootballBlack.Color);
			}

			#endregion

			#region Title

			_titleLbl = new FDKLabel(Context)
			{
				Typeface = StyleManager.AppFont.ListItemTitle.Font,
			};
			_titleLbl.SetTextSize(ComplexUnitType.Sp, 14);
			_titleLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			leftContentView.AddViewWithId(_titleLbl);

			#endregion

			#region Time & Player

			_timePlayerView = new SSConstraintLayout(Context);
			leftContentView.AddViewWithId(_timePlayerView);

			_timeIcon = new ImageView(Context);
			_timeIcon.LoadImageResource(Context, Resource.Drawable.icn_stopwatch);
			_timePlayerView.Add(_timeIcon);

			_timeLbl = new FDKLabel(Context);
			_timeLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			_timeLbl.Typeface = StyleManager.AppFont.BodySmall.Font;
			_timeLbl.SetTextSize(ComplexUnitType.Sp, 12);

			_timePlayerView.Add(_timeLbl);

			_playersIcon = new ImageView(Context);
			_playersIcon.LoadImageResource(Context, Resource.Drawable.icn_customers);
			_playersIcon.Tint(StyleManager.AppColor.FootballBlack.Color);

			_timePlayerView.Add(_playersIcon);

			_playersLbl = new FDKLabel(Context);
			_playersLbl.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			_playersLbl.Typeface = StyleManager.AppFont.BodySmall.Font;
			_playersLbl.SetTextSize(ComplexUnitType.Sp, 12);

			_timePlayerView.Add(_playersLbl);
			#endregion

			#region Tag Area
			SSConstraintLayout tagContainerView = new SSConstraintLayout(Context);
			leftContentView.AddViewWithId(tagContainerView);

			_tagCloud = new ExerciseTagCloudView(Context);
			tagContainerView.Add(_tagCloud);
			// The tag cloud is built once here and only refreshed with new tags in UpdateTile.
			_tagCloud.Build();
			#endregion

			#region Expandable Area
			SSConstraintLayout expandableContainerView = new SSConstraintLayout(Context);
			leftContentView.AddViewWithId(expandableContainerView);

			// Must run before the constraint block below, because that block references
			// _expandableStackView and would fail on a null field.
			SetupStackView();

			#endregion

			#region Constraints

			// Layout, worked through: the right column is fixed at 40px and holds a 30px icon 10px
			// from the right edge. The left column fills the rest. The title, the time/player row
			// and the tag area all start 20px right of the image, which is itself inset 20px, and
			// they stack top to bottom with 10px, 5px and 7px gaps. The expandable stack hangs
			// below the left column with 20px side margins.
			ANLayoutConstraints.Activate(
				rightContentView.ConstrainWidth(40.Px()),
				rightContentView.ConstrainTop(),
				rightContentView.ConstrainFillHeight(),
				rightContentView.Constrain(ConstraintAnchor.Bottom, leftContentView, ConstraintAnchor.Bottom),
				rightContentView.ConstrainLeftToRight(leftContentView),
				rightContentView.ConstrainRight(),

				leftContentView.ConstrainFillWidth(),
				leftContentView.ConstrainHeightGreaterThanOrEqualTo(0),
				leftContentView.ConstrainLeft(),
				leftContentView.ConstrainRightToLeft(rightContentView),

				//CircularImageView
				leftCircularImageContainer.ConstrainWidth(StyleManager.Dimension.Images.ExerciseList),
				leftCircularImageContainer.ConstrainHeight(StyleManager.Dimension.Images.ExerciseList),
				leftCircularImageContainer.ConstrainLeft(20.Px()),
				leftCircularImageContainer.ConstrainCenterY(),

				_leftImage.ConstrainFilled(),

				//Right Chevron
				_chevronImageView.ConstrainSize(30.Px()),
				_chevronImageView.ConstrainRight(10.Px()),
				_chevronImageView.ConstrainCenterY(),

				//TimePlayer
				_timePlayerView.ConstrainFillWidth(),
				_timePlayerView.ConstrainHeightGreaterThanOrEqualTo(0),
				_timePlayerView.Constrain(ConstraintAnchor.Left, _leftImage, ConstraintAnchor.Right, 20.Px()),
				_timePlayerView.Constrain(ConstraintAnchor.Top, _titleLbl, ConstraintAnchor.Bottom, 5.Px()),

				//Tag Area
				tagContainerView.ConstrainRight(),
				tagContainerView.ConstrainFillWidth(),
				tagContainerView.ConstrainHeightGreaterThanOrEqualTo(0),
				tagContainerView.Constrain(ConstraintAnchor.Left, _leftImage, ConstraintAnchor.Right, 20.Px()),
				tagContainerView.Constrain(ConstraintAnchor.Top, _timePlayerView, ConstraintAnchor.Bottom, 7.Px()),

				//Expandable Container Area
				expandableContainerView.ConstrainHeight(10.Px()),
				expandableContainerView.ConstrainRight(),
				expandableContainerView.ConstrainLeft(),
				expandableContainerView.Constrain(ConstraintAnchor.Top, tagContainerView, ConstraintAnchor.Bottom),


				_titleLbl.ConstrainRight(35.Px()),
				_titleLbl.ConstrainFillWidth(),
				_titleLbl.ConstrainHeightGreaterThanOrEqualTo(0),
				_titleLbl.Constrain(ConstraintAnchor.Left, _leftImage, ConstraintAnchor.Right, 20.Px()),
				_titleLbl.ConstrainTop(10.Px()),

				_timeIcon.ConstrainSize(15.Px()),
				_timeIcon.ConstrainCenterY(),
				_timeIcon.ConstrainLeft(),

				_timeLbl.ConstrainWidth(100.Px()),
				_timeLbl.ConstrainWrapHeight(),
				_timeLbl.Constrain(ConstraintAnchor.Left, _timeIcon.Id, ConstraintAnchor.Right, 10.Px()),
				_timeLbl.ConstrainCenterY(),

				_playersIcon.ConstrainSize(15.Px()),
				_playersIcon.ConstrainCenterY(),
				_playersIcon.Constrain(ConstraintAnchor.Left, _timeLbl.Id, ConstraintAnchor.Right),

				_playersLbl.ConstrainWrapWidth(),
				_playersLbl.ConstrainWrapHeight(),
				_playersLbl.Constrain(ConstraintAnchor.Left, _playersIcon.Id, ConstraintAnchor.Right, 10.Px()),
				_playersLbl.ConstrainCenterY(),

				_tagCloud.ConstrainRight(),
				_tagCloud.ConstrainFillWidth(),
				_tagCloud.ConstrainHeightGreaterThanOrEqualTo(0),
				_tagCloud.ConstrainLeft(),
				_tagCloud.ConstrainTop(),

				_expandableStackView.ConstrainWrapHeight(),
				_expandableStackView.ConstrainRight(20.Px()),
				_expandableStackView.ConstrainLeft(20.Px()),
				_expandableStackView.Constrain(ConstraintAnchor.Top, leftContentView, ConstraintAnchor.Bottom)
				);
			#endregion

			#region Interactivity

			// Expansion is reachable from the right column only in none mode. In the other modes
			// that column's icon is reserved for adding or deleting.
			if (config.RightSideIconTypeSelected == ExerciseListItemTileConfiguration.RightSideIconType.none)
			{
				rightContentView.Click += (s, e) => HandleCollapse();
			}

			// A tap anywhere on the left column opens the exercise, the same action as the button
			// inside the expanded area.
			leftContentView.Click += (s, e) => GoToExerciseFragment();

			#endregion

		}

		public override void UpdateTile(object data)
		{
			// Collapsing first means a tile that is updated with new data never shows the previous
			// exercise's focus points still expanded.
			HandleCollapse(true);
			var dataExercise = data as ExerciseDTO;
			// A bare ExerciseDTO is wrapped in a fresh ExerciseTrainingExerciseDTO, so the add and
			// delete callbacks receive the same type whichever form was bound. Data of any other
			// type leaves item and the wrapper as they were.
			if (dataExercise != null)
			{
				item = dataExercise;
				_currentExerciseTrainingExerciseDTOItem = new ExerciseTrainingExerciseDTO { Exercise = item };
			}
			else if (data is ExerciseTrainingExerciseDTO exTrainingExercice)
			{
				item = exTrainingExercice.Exercise;
				_currentExerciseTrainingExerciseDTOItem = exTrainingExercice;
			}

			// The theme and sub-theme names are passed as the tag list, in that order.
			_tagCloud.UpateTags(new[] { item.ThemeName, item.UnderThemeName });

			_leftImage.InspectionTitle = item.Name;

			_leftImage.SetImageReference(new ImageReference(item.ImageFileUrl, ImageReference.ReferenceType.RemoteUrl));
			_titleLbl.Text = item.Name;
			// The time row shows if either bound is present. For example, MinuteMin 10 and
			// MinuteMax 20 gives "10 - 20 min". A null or zero MinuteMax makes the comparison
			// false, so MinuteMin 10 alone gives "10 min".
			if (item.MinuteMin != null || item.MinuteMax != null)
			{
				_timeIcon.Visibility = ViewStates.Visible;
				_timeLbl.Visibility = ViewStates.Visible;
				_timeLbl.Text = $"{item.MinuteMin}{(item.MinuteMax > 0 ? " - " + item.MinuteMax : "")} min";
			}
			else
			{
				_timeIcon.Visibility = ViewStates.Gone;
				_timeLbl.Visibility = ViewStates.Gone;
			}

			// Built the same way as the time text but with no unit: PlayerMin 8 and PlayerMax 12
			// gives "8 - 12", and PlayerMin 8 with no max gives "8". Gone rather than invisible
			// lets the labels collapse out of the layout.
			if (item.PlayerMin != null || item.PlayerMax != null)
			{
				_playersIcon.Visibility = ViewStates.Visible;
				_playersLbl.Visibility = ViewStates.Visible;
				_playersLbl.Text = $"{item.PlayerMin}{(item.PlayerMax > 0 ? " - " + item.PlayerMax : "")}";
			}
			else
			{
				_playersIcon.Visibility = ViewStates.Gone;
				_playersLbl.Visibility = ViewStates.Gone;
			}

			UpdateFocusPointsAndDifferentation(item);

			// The base class receives the unwrapped exercise, not the training wrapper.
			base.UpdateTile(item);
		}

		/// <summary>
		/// Any non-null argument, true or false, forces a collapse and returns. Only a call with no
		/// argument toggles based on _expandableState. The children are shown or hidden one by one
		/// while the stack itself stays visible, so the stack takes up no height when collapsed.
		/// </summary>
		private void HandleCollapse(bool? collapse = null)
		{
			void Expand()
			{
				_expandableStackView
					.Children()
					.ForEach(x => x.Visible());
				_expandableState = ExpandableState.Expanded;
				// The chevron swaps between down and right only in none mode. In add and delete
				// modes the icon is a plus or delete sign and must not be replaced.
				if ((Configuration as ExerciseListItemTileConfiguration).RightSideIconTypeSelected == ExerciseListItemTileConfiguration.RightSideIconType.none)
				{
					_chevronImageView.LoadImageResource(Context, Resource.Drawable.icn_chevron_down);
				}
			}

			void Collapse()
			{
				_expandableStackView
					.Children()
					.ForEach(x => x.Gone());
				_expandableState = ExpandableState.Collapsed;
				if ((Configuration as ExerciseListItemTileConfiguration).RightSideIconTypeSelected == ExerciseListItemTileConfiguration.RightSideIconType.none)
				{
					_chevronImageView.LoadImageResource(Context, Resource.Drawable.icn_chevron_right);
				}
			}

			if (collapse != null)
			{
				Collapse();
				return;
			}

			if (_expandableState == ExpandableState.Collapsed)
			{
				Expand();
			}
			else if (_expandableState == ExpandableState.Expanded)
			{
				Collapse();
			}

		}

		#region Expandable Area Configuration

		/// <summary>
		/// Builds one bullet row: a 5px spacer, a 5px-wide marker column, a 17px gap, and then the
		/// text. When sign has characters it is drawn as small text in the marker column. Otherwise
		/// the marker is a 5px dark-gray dot whose 10px corner radius makes it round.
		/// </summary>
		private LinearLayout AddRow(string differentation, string sign)
		{

			var content = new LinearLayout(Context);
			content.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
			content.Orientation = Orientation.Horizontal;

			content.AddSpacerView(5.Px());

			var circleContainer = new LinearLayout(Context);
			circleContainer.SetLinearLayoutParameters(5.Px(), LP.MatchParent);
			circleContainer.Orientation = Orientation.Horizontal;
			circleContainer.SetGravity(GravityFlags.Center);
			content.Add(circleContainer);

			if (sign.HasCharacters())
			{
				var circleImageView = new FDKLabel(Context);
				circleImageView.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
				circleImageView.SetTextColor(StyleManager.AppColor.DarkGray.Color);
				circleImageView.Typeface = StyleManager.AppFont.BodySmall.Font;
				circleImageView.SetTextSize(ComplexUnitType.Sp, 11);
				circleImageView.Text = sign;
				circleContainer.Add(circleImageView);
			}
			else
			{
				var circleImageView = new ImageView(Context);
				circleImageView.SetLinearLayoutParameters(5.Px(), 5.Px());
				circleImageView.Background = ShapeFactory.RoundedRect.CreateDrawable(StyleManager.AppColor.DarkGray.Color, 10.Px());
				circleContainer.Add(circleImageView);
			}

			content.AddSpacerView(17.Px());

			var differentiationTitle = new FDKLabel(Context);
			differentiationTitle.SetLinearLayoutParameters(LP.WrapContent, LP.WrapContent);
			differentiationTitle.SetTextColor(StyleManager.AppColor.DarkGray.Color);
			differentiationTitle.Typeface = StyleManager.AppFont.BodySmall.Font;
			differentiationTitle.SetTextSize(ComplexUnitType.Sp, 12);
			differentiationTitle.Text = differentation;
			content.Add(differentiationTitle);

			return content;
		}

		private void UpdateFocusPointsAndDifferentation(ExerciseDTO _exercise)
		{
			// Both containers are emptied before refilling, so repeated updates replace rows
			// instead of adding to them. Focus points pass an empty sign, so each gets the round
			// dot marker. Blank focus points are skipped, which means an exercise with none leaves
			// only the heading and divider visible.
			_focusPointContainer.RemoveAllStackedSubviews();
			if (_exercise.FocusPoint1.HasVisibleCharacters())
			{
				_focusPointContainer.Add(AddRow(_exercise.FocusPoint1, ""));
			}
			if (_exercise.FocusPoint2.HasVisibleCharacters())
			{
				_focusPointContainer.Add(AddRow(_exercise.FocusPoint2, ""));
			}
			if (_exercise.FocusPoint3.HasVisibleCharacters())
			{
				_focusPointContainer.Add(AddRow(_exercise.FocusPoint3, ""));
			}

			_differentiationContainer.RemoveAllStackedSubviews();
			// Each variation is split at its first space into a marker and a text. For example, "+
			// Larger pitch" yields the sign "+" and the text "Larger pitch". A variation with no
			// space splits into one part and is dropped.
			if (_exercise.Differentiation1.HasCharacters())
			{
				var diff1 = _exercise.Differentiation1.Split(' ', 2);
				if (diff1.Length > 1)
				{
					_differentiationContainer.Add(AddRow(diff1[1], diff1[0]));
				}
			}
			if (_exercise.Differentiation2.HasCharacters())
			{
				var diff2 = _exercise.Differentiation2.Split(' ', 2);
				if (diff2.Length > 1)
				{
					_differentiationContainer.Add(AddRow(diff2[1], diff2[0]));
				}
			}
			if (_exercise.Differentiation3.HasCharacters())
			{
				var diff3 = _exercise.Differentiation3.Split(' ', 2);
				if (diff3.Length > 1)
				{
					_differentiationContainer.Add(AddRow(diff3[1], diff3[0]));
				}
			}
		}

		/// <summary>
		/// The two containers rebuilt on every UpdateTile. They are created in SetupStackView and
		/// live inside the expandable stack.
		/// </summary>
		LinearLayout _focusPointContainer, _differentiationContainer;

		private void SetupStackView()
		{
			// Shared fixed height for both section headings.
			var hP = 20.Px();

			_expandableStackView = new LinearLayout(Context);
			_expandableStackView.Orientation = Orientation.Vertical;
			// The stack is added to ContentView rather than the left column, so it spans the full
			// tile width below the row. InitTile positions it under the left column.
			ContentView.AddViewWithId(_expandableStackView);

			#region FocusPointTitle
			_focusPointTitle = new FDKLabel(Context);
			_focusPointTitle.SetLinearLayoutParameters(LP.MatchParent, hP);
			_focusPointTitle.SetTextColor(StyleManager.AppColor.DarkGray.Color);
			_focusPointTitle.Typeface = StyleManager.AppFont.Bold();
			_focusPointTitle.SetTextSize(ComplexUnitType.Sp, 12);
			_focusPointTitle.Text = "Fokuspunkter";
			_expandableStackView.Add(_focusPointTitle);
			#endregion

			#region FocusPointSpecieal Divider

			var seperatorView1 = new LinearLayout(Context);
			// A 1.2px light-gray rule under the heading, followed by 10px of space before the
			// rows.
			seperatorView1.SetLinearLayoutParameters(LP.MatchParent, 1.2f.Px());
			seperatorView1.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
			_expandableStackView.Add(seperatorView1);

			_expandableStackView.AddSpacerView(10.Px());
			#endregion

			#region FocusPointsPointContainer
			_focusPointContainer = new LinearLayout(Context);
			_focusPointContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
			_focusPointContainer.Orientation = Orientation.Vertical;
			_focusPointContainer.SetSpacing(5.Px());
			_expandableStackView.Add(_focusPointContainer);
			#endregion

			_expandableStackView.AddSpacerView(10.Px());

			#region DifferentiationTitle
			_differentiationTitle = new FDKLabel(Context);
			_differentiationTitle.SetLinearLayoutParameters(LP.MatchParent, hP);
			_differentiationTitle.SetTextColor(StyleManager.AppColor.FootballBlack.Color);
			_differentiationTitle.Typeface = StyleManager.AppFont.Bold();
			_differentiationTitle.SetTextSize(ComplexUnitType.Sp, 12);
			_differentiationTitle.Text = "Variationer";
			_expandableStackView.Add(_differentiationTitle);
			#endregion

			#region Variation Divider
			var seperatorView2 = new LinearLayout(Context);
			seperatorView2.SetLinearLayoutParameters(LP.MatchParent, 1.2f.Px());
			seperatorView2.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
			_expandableStackView.Add(seperatorView2);

			_expandableStackView.AddSpacerView(10.Px());

			#endregion

			#region _differentiation Container
			_differentiationContainer = new LinearLayout(Context);
			_differentiationContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
			_differentiationContainer.Orientation = Orientation.Vertical;
			_differentiationContainer.SetSpacing(5.Px());
			_expandableStackView.Add(_differentiationContainer);
			#endregion

			_expandableStackView.AddSpacerView(15.Px());

			#region Goto Exercise Button

			var buttonContainer = new SSConstraintLayout(Context);
			buttonContainer.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
			_expandableStackView.Add(buttonContainer);

			_goToExerciseBtn = ButtonFactory.CreateButton(Context,
				new ButtonConfiguration("Gå til øvelse", ButtonConfiguration.ColorStyle.Primary, SizeCategory.Large, () => GoToExerciseFragment()));
			buttonContainer.Add(_goToExerciseBtn);

			// The button is fixed at 140px wide, keeps the height the factory gave it, and is
			// centred in a full-width container.
			ANLayoutConstraints.Activate(
				_goToExerciseBtn.ConstrainSize(140.Px(), _goToExerciseBtn.ActualHeight),
				_goToExerciseBtn.ConstrainCenter());
			#endregion

			_expandableStackView.AddSpacerView(10.Px());

			// Hides every child just built, so the area starts collapsed. Expand later shows these
			// same children again.
			_expandableStackView.Children().ForEach(x => x.Gone());
		}

		private void GoToExerciseFragment()
		{
			// Clicks can arrive before any UpdateTile has bound an exercise; in that case nothing
			// is opened.
			if (item == null) return;

			new ExerciseItemFragment(item).Push();
		}
		#endregion

		/// <summary>
		/// Delete and add both call the same configuration callback with the current wrapper. What
		/// happens next depends on the configuration's handler, not on this tile.
		/// </summary>
		private void DeleteExercice() => (Configuration as ExerciseListItemTileConfiguration).RightSideIconTypeClicked(_currentExerciseTrainingExerciseDTOItem);

		private void AddExercise() => (Configuration as ExerciseListItemTileConfiguration).RightSideIconTypeClicked(_currentExerciseTrainingExerciseDTOItem);


	}
}
