/*
 * Builds the content of a referee match dialog. InitView adds a vertical stack and then chooses a
 * layout by whether the interaction's match is already selected. A selected match gets a delete
 * layout: an info box and two buttons. Any other match gets an insert layout: an optional info
 * box, a row with driving distance and accessibility and absence status labels, a team matchup,
 * three detail labels and two buttons, filled from the match once built. In both layouts cancel
 * goes to Exit, and the other button runs OnSubmit, whose Name is also its text.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels.Referee;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using TALTENEX.Fodbold.Droid.AppUI.Team;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Geometry;

namespace TALTENEX.Fodbold.Droid.AppUI.Referee
{
	public class RefereeMatchSelectUpdateDialogContentView : FootballDialogContentViewBase
	{
		private LinearLayout _contentStack;

		private StatusLabel _absenceStatus;
		private StatusLabel _accessibilityStatus;
		private FDKLabel _distanceLabel;
		private TeamMatchupView _matchupView;
		private ButtonGroupView _actionButtons;
		private FDKLabel _detailsLabel1;
		private FDKLabel _detailsLabel2;
		private FDKLabel _detailsLabel3;

		/// <summary>
		/// Casts the base ViewInteraction back to the referee type given to the constructor; every
		/// member below reads the match and handlers through it.
		/// </summary>
		private RefereeMatchSelectViewModel.UpdateDialogViewInteraction Interaction
			=> (RefereeMatchSelectViewModel.UpdateDialogViewInteraction)ViewInteraction;

		public RefereeMatchSelectUpdateDialogContentView(Context context, RefereeMatchSelectViewModel.UpdateDialogViewInteraction viewInteraction) : base(context, viewInteraction)
		{
		}

		protected override void InitView()
		{
			base.InitView();

			_contentStack = new LinearLayout(Context)
			{
				Orientation = Android.Widget.Orientation.Vertical
			};
			AddViewWithId(_contentStack);
			// Pinned to the top and filling the width inside the padding, with height taken from
			// content, so the dialog grows with whichever layout follows.
			ANLayoutConstraints.Activate(
				_contentStack.ConstrainTop(SSDialogSettings.ContentPadding),
				_contentStack.ConstrainFillWidth(SSDialogSettings.ContentPadding),
				_contentStack.ConstrainWrapHeight());

			if (Interaction.RefMatch.IsSelected)
				InitDeleteView();
			else
				InitInsertView();
		}

		private void InitInsertView()
		{
			// The info box and its divider appear only when the info text has visible characters.
			if (Interaction.InfoText.HasVisibleCharacters())
			{
				var infoBox = new InfoBoxView(Context, false);
				_contentStack.Add(infoBox);
				infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
				infoBox.IconImageReference = new AlreTor.BLL.Media.ImageReference("SSHud_Warning");
				infoBox.Build();
				infoBox.Label.HtmlText = Interaction.InfoText;
				_contentStack.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);
			}

			// Row with the distance label on the left and the status labels on the right; its
			// children get ids from NextControlId because the relative rules below refer to them.
			var inRowStack = new RelativeLayout(Context)
			{
				Id = NextControlId()
			};
			inRowStack.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0));
			_contentStack.Add(inRowStack);

			var checkmarkStack = new LinearLayout(Context)
			{
				Id = NextControlId()
			};
			checkmarkStack.SetSpacing(StyleManager.Dimension.TileInnerSpacing);
			// Anchored right and centred vertically, so the distance label can be placed to its
			// left.
			checkmarkStack.SetRelativeLayoutParameters(LP.WrapContent, LP.WrapContent,
				new LayoutRuleInfo(LayoutRules.AlignParentRight),
				new LayoutRuleInfo(LayoutRules.CenterVertical));
			inRowStack.Add(checkmarkStack);

			_accessibilityStatus = new StatusLabel(Context, TXT.Get("accesibility"), StatusLabel.LabelStyle.Neutral)
			{
				TitleFont = StyleManager.AppFont.Medium()
			};
			_accessibilityStatus.Build();
			checkmarkStack.Add(_accessibilityStatus);

			_absenceStatus = new StatusLabel(Context, TXT.Get("absence"), StatusLabel.LabelStyle.Neutral)
			{
				TitleFont = StyleManager.AppFont.Medium()
			};
			_absenceStatus.Build();
			checkmarkStack.Add(_absenceStatus);

			// A minimum height of 45.Px() keeps the row from collapsing on short text, and the
			// LeftOf rule stops the label running under the status labels.
			_distanceLabel = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 12, true);
			_distanceLabel.Gravity = GravityFlags.CenterVertical | GravityFlags.Left;
			_distanceLabel.SetMinimumHeight(45.Px());
			_distanceLabel.Id = NextControlId();
			_distanceLabel.SetPaddingVertical(10.Px());
			_distanceLabel.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent,
				new LayoutRuleInfo(LayoutRules.AlignParentLeft),
				new LayoutRuleInfo(LayoutRules.LeftOf, checkmarkStack));
			inRowStack.Add(_distanceLabel);

			_contentStack.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);

			// The matchup is built from the referee match converted through UnifiedMatch.
			_matchupView = new TeamMatchupView(Context, UnifiedMatch.From(Interaction.RefMatch));
			_matchupView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, SSDialogSettings.ContentPadding);
			_matchupView.Build();
			_contentStack.Add(_matchupView);

			int verticalPadding = 5.Px();
			var labelMargins = new Margins(SSDialogSettings.ContentPadding, 0, SSDialogSettings.ContentPadding, 0);

			// The three detail labels are added empty and FillInsertView sets them; labels 1 and 2
			// stay empty when the match has no visible row name or stadium text.
			_detailsLabel1 = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 12, true);
			_detailsLabel1.SetPaddingVertical(verticalPadding);
			_detailsLabel1.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, labelMargins);
			_contentStack.Add(_detailsLabel1);

			_detailsLabel2 = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 12, true);
			_detailsLabel2.SetPaddingVertical(verticalPadding);
			_detailsLabel2.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, labelMargins);
			_contentStack.Add(_detailsLabel2);

			_detailsLabel3 = LabelFactory.Create(Context, StyleManager.AppFont.Bold(), 12, true);
			_detailsLabel3.SetPaddingVertical(verticalPadding);
			_detailsLabel3.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent, labelMargins);
			_contentStack.Add(_detailsLabel3);

			// Spacing, a thin divider and more spacing separate the details from the buttons.
			_contentStack.AddSpacerView(10.Px());

			_contentStack.AddSpacerView(1.Px(), StyleManager.AppColor.LightGray.Color);
			_contentStack.AddSpacerView(10.Px());

			// Cancel calls Exit only if it is set. The submit button is styled Success here and
			// Primary in the delete layout.
			_actionButtons = ButtonGroupViewFactory.Add(_contentStack, new ButtonGroupConfiguration(
				ButtonGroupConfiguration.ButtonTypes.FDK,
				AlreTor.BLL.Orientation.Horizontal,
				new ButtonConfiguration(TXT.Cancel,
					ButtonConfiguration.ColorStyle.BlackGhost,
					SizeCategory.Large,
					() => Interaction.Exit?.Invoke()),
				new ButtonConfiguration(Interaction.OnSubmit.Name,
					ButtonConfiguration.ColorStyle.Success,
					SizeCategory.Large,
					() => Interaction.OnSubmit.Invoke()))
				);

			// Must run after every label above exists, since it writes to each of them.
			FillInsertView();
		}

		/// <summary>
		/// Unlike the insert layout, the info box is added here without checking that the info text
		/// has visible characters.
		/// </summary>
		private void InitDeleteView()
		{
			var infoBox = new InfoBoxView(Context, false);
			_contentStack.Add(infoBox);
			_contentStack.Orientation = Android.Widget.Orientation.Vertical;
			infoBox.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
			infoBox.IconImageReference = new AlreTor.BLL.Media.ImageReference("SSHud_Warning");
			infoBox.Build();
			infoBox.Label.HtmlText = Interaction.InfoText;

			_contentStack.AddSpacerView(10.Px());

			_actionButtons = ButtonGroupViewFactory.Add(_contentStack, new ButtonGroupConfiguration(
				ButtonGroupConfiguration.ButtonTypes.FDK,
				AlreTor.BLL.Orientation.Horizontal,
				new ButtonConfiguration(TXT.Cancel,
					ButtonConfiguration.ColorStyle.BlackGhost,
					SizeCategory.Large,
					() => Interaction.Exit?.Invoke()),
				new ButtonConfiguration(Interaction.OnSubmit.Name,
					ButtonConfiguration.ColorStyle.Primary,
					SizeCategory.Large,
					() => Interaction.OnSubmit.Invoke()))
				);
		}

		private void FillInsertView()
		{
			Interaction.RefMatch.With(m =>
			{
				_distanceLabel.HtmlText = $"{TXT.Get("driving")}: <b>{Interaction.DrivingDistanceToStadium.ToDanishKilometersDisplay(true)}</b>";
				// A status label turns Success only when its flag is true; false or null fail the
				// == true test and leave it Neutral.
				_accessibilityStatus.Update(TXT.Get("accesibility"), null, m.IsAccessible == true ? StatusLabel.LabelStyle.Success : StatusLabel.LabelStyle.Neutral);
				_absenceStatus.Update(TXT.Get("absence"), null, m.HasAbsence == true ? StatusLabel.LabelStyle.Success : StatusLabel.LabelStyle.Neutral);

				if (m.RowName.HasVisibleCharacters())
					_detailsLabel1.Text = m.RowName;

				var matchSubtitle = UnifiedMatch.From(m).StadiumInfoDisplayText();
				if (matchSubtitle.HasVisibleCharacters())
					_detailsLabel2.Text = matchSubtitle;

				// Date and time go together on the bold last line.
				_detailsLabel3.Text = m.MatchDate.FormatDayMonthTime(m.MatchTime);
			});
		}
	}
}
