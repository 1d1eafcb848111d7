/*
 * Builds a dialog in which the user asks for a role (assignment) at a club, then sends that
 * request. InitView stacks up to three views top to bottom: an optional info box, an optional role
 * dropdown and a send button. Each view is constrained below the one added before it. If required
 * input is missing, the dialog switches to an error mode where the info box shows an error and the
 * button only closes the dialog. PickAssignment writes the chosen role back into the shared
 * interaction object, and the button's click handler reads it from there when it runs the view
 * model's request command. The handler then reports the outcome through SubmissionDidEnd.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using AlreTor.Analytics;
using AlreTor.Analytics.Core;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Text;
using Assignment = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Assignment;

namespace TALTENEX.Fodbold.Droid.AppUI.Club;

public class ClubAssignmentRequestView : FootballDialogContentViewBase, IViewFor<ClubAssignmentRequestViewModel>
{
    #region Members
    /// <summary>
    /// Shared state: it supplies the club, the selectable roles, any preselected role and the info
    /// paragraphs, and it stores the role picked in PickAssignment so the click handler can send
    /// it.
    /// </summary>
    ClubAssignmentRequestViewInteraction _interaction;
    /// <summary>
    /// Stays null when InitView decides not to show a dropdown; the click handler uses that null to
    /// choose its fallback role.
    /// </summary>
    DropdownButton _assignmentDropdown;
    FDKButton _button;
    #endregion Members

    #region Properties
    public ClubAssignmentRequestViewModel ViewModel
    {
        get => (ClubAssignmentRequestViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (ClubAssignmentRequestViewModel)value;
    }
    #endregion Properties

    #region Constructors
    public ClubAssignmentRequestView(Context context, ClubAssignmentRequestViewInteraction interaction) : base(context, interaction)
    {
        _interaction = interaction;

        ViewModel = new ClubAssignmentRequestViewModel();

        AnalyticsTracker.LogScreen(context, new TrackingInfo(TrackingAppSegment.DI, "ClubAssignmentRequest"));
    }
    #endregion Constructors

    #region Methods
    protected override void InitView()
    {
        // Chains the vertical layout: each new view is pinned to the bottom of lastView, and while
        // it is null the next view is pinned to the top instead.
        ViewGroup lastView = null;
        ANLayoutConstraint constraint;
        var uiError = false;

        // Error mode applies when there are no selectable roles and no preselected role, or when
        // there is no club; any info paragraphs the caller supplied are replaced by the single
        // error paragraph.
        if ((_interaction.SelectableAssignments.NullOrEmpty() && _interaction.SelectedAssignment == null) || _interaction.Club == null)
        {
            uiError = true;
            _interaction.InfoTextParagraphs = new[] {new TextParagraph(TXT.Error, TXT.MissingInputDataForUIErrorMessage)};
        }
        
        if (_interaction.InfoTextParagraphs.NotNullAndAny())
        {
            var infoBox = new InfoBoxView(Context);
            
            AddViewWithId(infoBox);

            ANLayoutConstraints.Activate(infoBox.ConstrainTop(), infoBox.ConstrainLeft(SSDialogSettings.ContentPadding), infoBox.ConstrainRight(SSDialogSettings.ContentPadding), infoBox.ConstrainHeightGreaterThanOrEqualTo(50.Px()));

            infoBox.Build();
            // For each paragraph, the title and body are added only if they have visible
            // characters, each followed by a newline. The label is re-rendered after every
            // paragraph, so the text builds up one paragraph at a time.
            _interaction.InfoTextParagraphs?.ForEach(p =>
                                                     {
                                                         if (p.Title.HasVisibleCharacters())
                                                         {
                                                             infoBox.Label.AddAttributedText(p.Title, AppResources.GetFont(MontserratFontWeight.SemiBold), 15, StyleManager.AppColor.FootballBlack.Color);
                                                             infoBox.Label.AddAttributedNewLine();
                                                         }

                                                         if (p.Body.HasVisibleCharacters())
                                                         {
                                                             infoBox.Label.AddAttributedText(p.Body, AppResources.GetFont(MontserratFontWeight.Regular), 14, StyleManager.AppColor.FootballBlack.Color);
                                                             infoBox.Label.AddAttributedNewLine();
                                                         }

                                                         // Adds a blank line between paragraphs but not after
                                                         // the last one; the test compares references, so a
                                                         // paragraph object that also appears last gets no
                                                         // separator.
                                                         if (p != _interaction.InfoTextParagraphs.Last())
                                                             infoBox.Label.AddAttributedNewLine();

                                                         infoBox.Label.RenderAttributedText();
                                                     });
            
            lastView = infoBox;
        }

        // The dropdown appears for two or more selectable roles, or for exactly one when
        // ForceShowSelectAssignment is set; for example, a single role that is not forced shows no
        // dropdown, and the click handler sends that role directly.
        if (_interaction.SelectableAssignments.NotNullAndAnyGreaterThan(1) || (_interaction.SelectableAssignments.NotNullAndCount(1) && _interaction.ForceShowSelectAssignment))
        {
            _assignmentDropdown = ButtonFactory.CreateDropdownButton(Context, new ButtonConfiguration().SetName(TXT.RoleAssignment).SetAction(PickAssignment));

            AddViewWithId(_assignmentDropdown);

            _assignmentDropdown.Build();

            constraint = lastView == null
                             ? _assignmentDropdown.ConstrainTop(SSDialogSettings.ContentPadding)
                             : _assignmentDropdown.ConstrainTopToBottom(lastView, SSDialogSettings.ContentPadding);

            ANLayoutConstraints.Activate(constraint, _assignmentDropdown.ConstrainLeft(SSDialogSettings.ContentPadding),
                                         _assignmentDropdown.ConstrainRight(SSDialogSettings.ContentPadding), _assignmentDropdown.ConstrainHeightGreaterThanOrEqualTo(50.Px()));

            // Shows the preselected role's name; if there is none, the dropdown keeps its default
            // label until the user picks a role.
            if (_interaction.SelectedAssignment != null)
            {
                _assignmentDropdown.Update(_interaction.SelectedAssignment.Name);
            }

            lastView = _assignmentDropdown;
        }

        // In error mode the same button is labelled Close, and its click handler dismisses the
        // dialog instead of sending a request.
        _button = ButtonFactory.CreateLargeButton(Context, uiError ? TXT.Close : TXT.Get("send", "request"));
        _button.SetColors(StyleManager.AppColor.PositiveButton.Color, StyleManager.AppColor.White.Color);

        AddViewWithId(_button);

        // The button sits 30 below the previous view, or at content padding from the top when it
        // is the only view.
        constraint = lastView == null ? _button.ConstrainTop(SSDialogSettings.ContentPadding) : _button.ConstrainTopToBottom(lastView, 30);
        ANLayoutConstraints.Activate(constraint, _button.ConstrainCenterX(), _button.ConstrainHeight(_button.ActualHeight), _button.ConstrainWidth(Screen.HalfWidth));
        _button.Click += async (s, e) =>
                         {
                             // uiError is captured once when InitView runs, so the button's
                             // behaviour is fixed at build time.
                             if (uiError)
                             {
                                 RaiseDismissRequest(new DismissRequestEventArgs());
                                 return;
                             }

                             _button.SetActivityInProgress(true);

                             // Sends the role selected at click time; with no dropdown this is the
                             // preselected role, or else the only selectable role.
                             var assignment = _interaction.SelectedAssignment ?? (_assignmentDropdown == null ? _interaction.SelectableAssignments?.FirstOrDefault() : null);
                             // When a dropdown is shown but no role has been picked, assignment is
                             // null and the command receives the club paired with null.
                             var response = await ViewModel.RequestPersonClubAssignment.Execute((_interaction.Club, assignment));

                             _button.SetActivityInProgress(false);

                             await Task.Delay(150);

                             if (response.IsSuccess)
                             {
                                 // On success, dismissing the alert also dismisses the dialog; on
                                 // failure, only an error alert is shown and the dialog stays open
                                 // so the user can send again.
                                 DialogUtils.ShowAlert(Context, response.MessageText, TXT.Info, TXT.Ok, null, false, () => RaiseDismissRequest(new DismissRequestEventArgs()));
                             }
                             else
                             {
                                 DialogUtils.ShowAlert(Context, response.MessageText, TXT.Error);
                             }

                             // Called after the alert is shown, on both success and failure, with
                             // the success flag; it is not called in error mode, which returns
                             // earlier.
                             _interaction.SubmissionDidEnd?.Invoke(response.IsSuccess);
                         };

        lastView = _button;

        this.FillHWrapV();

        SetupRX();
    }

    void PickAssignment()
    {
        // Does nothing when there are no roles, so an empty picker sheet is never opened.
        if (_interaction.SelectableAssignments.NullOrEmpty())
            return;

        var models = new List<PickerSheetListItemModel>();
        
        _interaction.SelectableAssignments.ForEach(x =>
                                                   {
                                                       models.Add(new PickerSheetListItemModel
                                                                  {
                                                                      Title = x.Name,
                                                                      Payload = x,
                                                                      ItemSelected = a =>
                                                                                     {
                                                                                         // The payload is the Assignment captured when the
                                                                                         // item was built; updating both the label and the
                                                                                         // interaction keeps what is shown on screen and what
                                                                                         // gets sent the same.
                                                                                         var ass = (Assignment)((PickerSheetListItemModel)a).Payload;
                                                                        
                                                                                         _assignmentDropdown.Update(ass.Name);
                                                                        
                                                                                         _interaction.SelectedAssignment = ass;
                                                                                     }
                                                                  });
                                                   });

        // Finds the current role's position by matching Id, so an equal but different object still
        // matches; the result is -1 when no role is selected or its Id is not in the list.
        var selectIndex = _interaction.SelectedAssignment == null ? -1 : _interaction.SelectableAssignments.ToList().FindIndex(x => x.Id == _interaction.SelectedAssignment.Id);

        ViewModel.RequestPickerSheet("Vælg hverv", models.ToArray(), selectIndex);
    }
    #endregion Methods
}
