/*
 * Builds the content of a team invitation dialog: an info box, an email field, a team assignment
 * dropdown, a multiline message field and a send button, stacked top to bottom with each one
 * constrained below the one before. Every input writes straight into the shared interaction object
 * (email text, comment text, chosen assignment id), which holds the form state. The dropdown opens
 * a picker sheet through the view model that the interaction names, and picking a row updates both
 * the dropdown label and the assignment id. The send button hides the keyboard and calls the
 * interaction's submit action, while the interaction's begin and end callbacks turn the button's
 * spinner on and off.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using static AlreTor.BLL.CurrentPlatform.Utilities.KeyboardUtils;
using AlreTor.BLL.CurrentPlatform.Views;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using DTO = TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs
{
  public class HOTeamInvitationDialogContentView : FootballDialogContentViewBase
  {
    #region Private / Internal

    private HOTeamInvitationViewInteraction _interaction;

    private DropdownButton _assignmentDropdown;
    private FDKTextField _emailField;
    private FDKTextField _commentInput;
    private FDKButton _button;

    #endregion

    #region Constructor...

    public HOTeamInvitationDialogContentView(Context context, HOTeamInvitationViewInteraction interaction) : base(context, interaction)
    {
      _interaction = interaction;

      // These callbacks use _button, which InitView creates later, so submission must not start
      // before InitView has run.
      _interaction.SubmissionWillBegin = () =>
      {
        _button.SetActivityInProgress(true, true, ActivityIndicatorAppearance.SpinnerCenterLabelHidden);
      };

      _interaction.SubmissionDidEnd = () =>
      {
        _button.SetActivityInProgress(false, true, ActivityIndicatorAppearance.SpinnerCenterLabelHidden);
      };
    }

    #endregion

    #region Overrides

    protected override void InitView()
    {
      base.InitView();

      // Info box
      //
      var infoBoxView = new InfoBoxView(Context);
      AddViewWithId(infoBoxView);
      // The info box is pinned to the top with side padding and is at least 50 px high, so longer
      // text can make it taller.
      ANLayoutConstraints.Activate(infoBoxView.ConstrainTop(),
                                   infoBoxView.ConstrainLeft(SSDialogSettings.ContentPadding),
                                   infoBoxView.ConstrainRight(SSDialogSettings.ContentPadding),
                                   infoBoxView.ConstrainHeightGreaterThanOrEqualTo(50.Px()));
      infoBoxView.Build();

      // InfoBoxText is a pair: Item1 is added in semi-bold and Item2 in regular weight after two
      // line breaks, and RenderAttributedText is called once, after both pieces are added.
      infoBoxView.Label.AddAttributedText(text: _interaction.InfoBoxText.Item1,
                                          font: AppFont.SemiBold(),
                                          size: 14,
                                          color: AppColor.FootballBlack.Color);
      infoBoxView.Label.AddAttributedNewLines(2);
      infoBoxView.Label.AddAttributedText(text: _interaction.InfoBoxText.Item2,
                                          font: AppFont.Regular(),
                                          size: 14,
                                          color: AppColor.FootballBlack.Color);
      infoBoxView.Label.RenderAttributedText();

      // Email
      //
      _emailField = FDKTextField.CreateRoundedBordered(Context, "Indtast email");
      AddViewWithId(_emailField);

      ANLayoutConstraints.Activate(_emailField.ConstrainTopToBottom(infoBoxView, SSDialogSettings.ContentPadding),
                                   _emailField.ConstrainFillWidth(SSDialogSettings.ContentPadding),
                                   _emailField.ConstrainHeight(50.Px()));

      _emailField.ControlConfiguration = new TextInputConfiguration() { IsEmail = true };

      // Each text change copies the whole current text into EmailInputText, so the interaction
      // holds the current value without reading the field at submit time.
      _emailField.TextField.TextChanged += (sender, e) =>
      {
        _interaction.EmailInputText = e.Text.ToString();
      };

      // Assignment
      //
      _assignmentDropdown = ButtonFactory.CreateDropdownButton(Context,
                                                               new ButtonConfiguration().SetName(TXT.TeamAssignment)
                                                                                        .SetAction(() => PickTeamAssignment()));

      AddViewWithId(_assignmentDropdown);
      _assignmentDropdown.Build();

      // Each control's top is anchored to the bottom of the control above it with ContentPadding,
      // so inserting a control means pointing the next control's top constraint at the new one.
      ANLayoutConstraints.Activate(_assignmentDropdown.Constrain(ConstraintAnchor.Top, _emailField, ConstraintAnchor.Bottom, SSDialogSettings.ContentPadding),
                                   _assignmentDropdown.ConstrainLeft(SSDialogSettings.ContentPadding),
                                   _assignmentDropdown.ConstrainRight(SSDialogSettings.ContentPadding),
                                   _assignmentDropdown.ConstrainHeight(DropdownButton.PreferredHeight));

      // Comment
      //
      _commentInput = TextFieldFactory.CreateMultiline(Context,
                                                       new TextInputConfiguration().SetName("Besked til klubben")
                                                                                   .SetInitialText(_interaction.CommentInputText)
                                                                                   .SetPlaceholder("Besked til klubben")
                                                                                   .SetNumeric(false)
                                                                                   .SetSideMargin(SSDialogSettings.ContentPadding)
                                                                                   .SetEditMode(TextInputConfiguration.EditModes.Inline)
                                                                                   .SetTextChangedAction(text => _interaction.CommentInputText = text)
                                                                                   .SetAutocorrection(true));

      // Setting InputType replaces the whole value, including any flags the factory set. Only
      // multiline text, sentence capitalisation and autocorrect remain afterwards.
      _commentInput.TextField.InputType = InputTypes.ClassText | InputTypes.TextFlagMultiLine | InputTypes.TextFlagCapSentences | InputTypes.TextFlagAutoCorrect;

      AddViewWithId(_commentInput);

      ANLayoutConstraints.Activate(_commentInput.Constrain(ConstraintAnchor.Top, _assignmentDropdown, ConstraintAnchor.Bottom, SSDialogSettings.ContentPadding),
                                   _commentInput.ConstrainLeft(SSDialogSettings.ContentPadding),
                                   _commentInput.ConstrainRight(SSDialogSettings.ContentPadding),
                                   _commentInput.ConstrainHeightGreaterThanOrEqualTo(100.Px()));

      // Button
      //
      _button = ButtonFactory.CreateLargeButton(Context, TXT.Get("send", "email"), ButtonConfiguration.ColorStyle.Primary);
      _button.SetColors(AppColor.PositiveButton.Color, AppColor.White.Color);
      AddViewWithId(_button);

      _button.Click += (sender, e) =>
      {
        // Whichever of the two text fields has focus loses it and the keyboard is hidden before
        // the submit action runs.
        OnScreenKeyboard.FindFocusAndHide(_emailField.TextField, _commentInput.TextField);
        // Submission is handed over to the interaction entirely; if SubmitAction is null, the tap
        // only hides the keyboard.
        _interaction.SubmitAction?.Invoke(_interaction);
      };

      // The button is centred, half the screen width, 40 px high and 30 px below the comment
      // field.
      ANLayoutConstraints.Activate(_button.ConstrainCenterX(),
                                   _button.Constrain(ConstraintAnchor.Top, _commentInput, ConstraintAnchor.Bottom, 30.Px()),
                                   _button.ConstrainHeight(40.Px()),
                                   _button.ConstrainWidth(Screen.HalfWidth));
    }

    //--------

    #endregion

    #region Private / Internal

    private void PickTeamAssignment()
    {
      // The list is rebuilt on every tap, with one row per team assignment in list order and the
      // assignment itself as payload, so the selection handler can read its Name and Id.
      var models = new List<PickerSheetListItemModel>();

      _interaction.TeamAssignments.ForEach(y =>
      {
        models.Add(new PickerSheetListItemModel
        {
          Title = y.Name,
          Payload = y,
          ItemSelected = x =>
          {
            // The handler gets the row as an object and casts it back; both casts hold because
            // every row built here carries an Assignment payload.
            var payload = (DTO.FDK.Assignment) ((PickerSheetListItemModel) x).Payload;
            _assignmentDropdown.Update(payload.Name);
            // Only the Id is passed to the interaction; the Name only relabels the dropdown.
            _interaction.TeamAssignmentId = payload.Id;
          }
        });
      });

      // The picker is requested from the view model registered under
      // UnderlyingViewModelProviderId; if Get returns null, the ?. skips the call and no picker
      // opens. Index 0 is passed whatever TeamAssignmentId currently holds.
      ViewModelProvider.Instance.Get(_interaction.UnderlyingViewModelProviderId)?.RequestPickerSheet(title: null,
                                                                                                      items: models.ToArray(),
                                                                                                      initiallySelectedIndex: 0);
    }

    #endregion
  }
}
