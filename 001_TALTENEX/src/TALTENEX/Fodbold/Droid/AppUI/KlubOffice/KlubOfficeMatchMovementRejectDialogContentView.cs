/*
 * Lays out the body of the reject dialog for a match movement request. The body has a multiline
 * remark field, an info label below it and a row of cancel and reject buttons split at the
 * horizontal centre. Every text change is copied into the interaction's CommentInputText. Pressing
 * reject hands the interaction itself to SubmitAction, so the handler reads the latest comment
 * from it. The constructor registers SubmissionWillBegin and SubmissionDidEnd callbacks that show
 * and hide a spinner on the reject button while a submission runs.
 */
using static System.AppPageManager;
using Android.Content;
using AndroidX.ConstraintLayout.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.RxUI;
namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

public class KlubOfficeMatchMovementRejectDialogContentView : FootballDialogContentViewBase {
	private KlubOfficeMatchMovementRequestViewModel.RejectDialogViewInteraction _interaction;
	private FDKLabel _infoLabel;
	private FDKTextField _commentInput;
	private FDKButton _submitButton;
	private FDKButton _cancelButton;
	/// <summary>
	/// Both callbacks use _submitButton, which only InitView creates, so they expect InitView to
	/// have run before a submission starts.
	/// </summary>
	public KlubOfficeMatchMovementRejectDialogContentView(Context context, KlubOfficeMatchMovementRequestViewModel.RejectDialogViewInteraction interaction) : base(context, interaction) {
		_interaction = interaction;

		_interaction.SubmissionWillBegin = () => { _submitButton.SetActivityInProgress(true, true, ActivityIndicatorAppearance.SpinnerCenterLabelHidden); };
		_interaction.SubmissionDidEnd = () => { _submitButton.SetActivityInProgress(false, true, ActivityIndicatorAppearance.SpinnerCenterLabelHidden); };
	}

	protected override void InitView() {
		base.InitView();

		// The remark field is edited inline, with autocorrection and no numeric keyboard.
		_commentInput = TextFieldFactory.CreateMultiline(Context, new TextInputConfiguration()
			.SetName(TXT.Remark)
			.SetPlaceholder(TXT.Remark)
			.SetNumeric(false)
			.SetSideMargin(SSDialogSettings.ContentPadding)
			.SetEditMode(TextInputConfiguration.EditModes.Inline)

			.SetTextChangedAction((text) => {
				// Keeps CommentInputText current on every keystroke, so SubmitAction never has to
				// read the text field itself.
				_interaction.CommentInputText = text;
			})
			.SetAutocorrection(true)
		);
		(_commentInput.TextField as Android.Widget.TextView).InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagMultiLine | Android.Text.InputTypes.TextFlagAutoCorrect | Android.Text.InputTypes.TextFlagCapSentences;
		AddViewWithId(_commentInput);

		// The field spans the dialog width inside ContentPadding on each side and is at least 60
		// px tall, so it can grow with multiline text.
		new[] {
			_commentInput.ConstrainTop(SSDialogSettings.ContentPadding),
			_commentInput.ConstrainLeft(SSDialogSettings.ContentPadding),
			_commentInput.ConstrainRight(SSDialogSettings.ContentPadding),
			_commentInput.ConstrainHeightGreaterThanOrEqualTo(60.Px())
		}.Activate();

		// The info text is read once here; later changes to InfoText are not reflected in the
		// label.
		_infoLabel = LabelFactory.Create(Context, true);
		_infoLabel.Text = _interaction.InfoText;
		AddViewWithId(_infoLabel);

		// The label is inset twice as far as the field, and a minimum height of 0 lets it take
		// whatever height its text needs.
		new[] {
			_infoLabel.ConstrainTopToBottom(_commentInput, SSDialogSettings.ContentPadding),
			_infoLabel.ConstrainLeft(SSDialogSettings.ContentPadding * 2),
			_infoLabel.ConstrainRight(SSDialogSettings.ContentPadding * 2),
			_infoLabel.ConstrainHeightGreaterThanOrEqualTo(0)
		}.Activate();

		// A vertical guide at 50% splits the button row. For a 300 px wide view with
		// ContentPadding 10, the guide sits at 150, cancel spans 10 to 140 and reject spans 160 to
		// 290.
		int centerX = AddXGuideAtPercent(50, "centerX");
		_cancelButton = ButtonFactory.CreateLargeButton(Context, TXT.Cancel, ButtonConfiguration.ColorStyle.BlackGhost);
		AddViewWithId(_cancelButton);
		new[] {
			_cancelButton.ConstrainLeft(SSDialogSettings.ContentPadding),
			_cancelButton.ConstrainToGuide(ConstraintAnchor.Right, centerX, SSDialogSettings.ContentPadding),
			_cancelButton.ConstrainTopToBottom(_infoLabel, 30.Px()),
			_cancelButton.ConstrainHeight(_cancelButton.ActualHeight)
		}.Activate();
		_cancelButton.Click += (s, e) => {
			// Hides the keyboard if the remark field holds focus, then asks the owner to close;
			// nothing is submitted on cancel.
			KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(new Android.Views.View[] { _commentInput.TextField });
			_interaction.CloseDialogRequest?.Invoke();
		};

		_submitButton = ButtonFactory.CreateLargeButton(Context, TXT.Reject, ButtonConfiguration.ColorStyle.Primary);
		AddViewWithId(_submitButton);
		_submitButton.Click += (s, e) => {
			KeyboardUtils.OnScreenKeyboard.FindFocusAndHide(new Android.Views.View[] { _commentInput.TextField });
			// The interaction is passed to SubmitAction as the argument, carrying CommentInputText
			// to the handler.
			_interaction.SubmitAction?.Invoke(_interaction);
		};
		new[] {
			_submitButton.ConstrainRight(SSDialogSettings.ContentPadding),
			_submitButton.ConstrainToGuide(ConstraintAnchor.Left, centerX, SSDialogSettings.ContentPadding),
			_submitButton.ConstrainTopToBottom(_infoLabel, 30.Px()),
			_submitButton.ConstrainHeight(_submitButton.ActualHeight)
		}.Activate();
	}
}
