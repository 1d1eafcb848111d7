/*
 * Shows one team activity as a tile with four stacked parts: label/value rows of activity details,
 * the user's sign-up status, a pair of sign-up/withdraw buttons, and a row of sign-up counters.
 * The constructor creates the view model and calls SetupRX. From then on, each non-null value of
 * the view model's Activity drives UpdateTile. InitTile creates the views and their constraints,
 * and UpdateTile refills them from a HOTeamActivityDTO. A button click first re-fetches the
 * activity through ViewModel.GetActivity. It then shows an alert, approves a selection directly,
 * or opens a subscribe/unsubscribe dialog. That dialog's callbacks write into the legacy view
 * model and report back through HandleStatusChangeSuccess or HandleStatusChangeFailure, sharing
 * the _dialog and _dialogContent fields.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TXT = TALTENEX.Fodbold.BLL.TXT;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.BLL.ViewModels.Legacy;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs;
using Microsoft.Maui.ApplicationModel;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.CurrentPlatform.Views;
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Runtime.CompilerServices;
using System.Threading;
using AlreTor.BLL.DataSet;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivityDTO;
using Orientation = Android.Widget.Orientation;
using Environment = System.Environment;

namespace TALTENEX.Fodbold.Droid.AppUI.HO;

/// <summary>
/// Implementing IViewFor with the typed view model lets ReactiveUI code find and set this tile's
/// view model through the untyped interface property below.
/// </summary>
public class HOActivityInfoTileView : ListItemTileView, IViewFor<HOActivityInfoTileViewModel>
{
    #region Views

    // Group 1
    LinearLayout _infoStackView; // contains "Ting, der skal videregives til klubsekretæren"

    // Group 2
    SSConstraintLayout _statusView;
    /// <summary>
    /// The status row (_statusView with this caption and _statusLabel) is never added to
    /// ContentView in InitTile. UpdateTile appends it to _infoStackView after the detail rows, and
    /// only when a status is to be shown.
    /// </summary>
    FDKLabel _statusText;
    StatusLabel _statusLabel;
    
    // Group 3
    SSConstraintLayout _buttonView;
    /// <summary>
    /// The positive button starts with "-" as its text, which UpdateTile replaces from the view
    /// model's ButtonSettings. The negative button keeps "Frameld", since this class never changes
    /// its text, although it reads it back as a dialog title.
    /// </summary>
    LinearLayout _buttonStackView;
    FDKButton _positiveButton;
    FDKButton _negativeButton;
    
    // Group 4
    LinearLayout _countStackView;

    #endregion

    #region Dialogs

    /// <summary>
    /// Both dialog fields are replaced on every ShowStatusDialog call. The success and failure
    /// handlers act on whichever dialog was created last, so they rely on ShowStatusDialog having
    /// run first.
    /// </summary>
    FootballDialog<HOActivitySubscribeContentView> _dialog;
    HOActivitySubscribeContentView _dialogContent;

    #endregion

    #region ViewModel

    /// <summary>
    /// The new modifier hides the base class member of the same name. Code that reaches ViewModel
    /// through the base type sees that member, not this typed property.
    /// </summary>
    public new HOActivityInfoTileViewModel ViewModel { get; set; }
    object IViewFor.ViewModel
    {
        get { return ViewModel; }
        // A value of any other type makes this cast throw InvalidCastException, while null is
        // stored as is.
        set { ViewModel = (HOActivityInfoTileViewModel)value; }
    }

    #endregion

    public HOActivityInfoTileView(Context context, HOActivityInfoTileConfiguration configuration) : base(context, configuration)
    {
        // The view model must exist before SetupRX, because the value observable registered in
        // SetupRXValueObservables dereferences ViewModel.
        ViewModel = new HOActivityInfoTileViewModel(configuration.HOTeam);
        SetupRX();
    }

    protected override void SetupRXValueObservables()
    {
        // Setup value observer
        base.SetupRXValueObservables();

        // The Where filter keeps a cleared Activity from triggering UpdateTile. ObserveOn uses the
        // synchronization context current when this subscription is built, so UpdateTile runs on
        // that context and not on whatever thread changed the property.
        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.Activity)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(x => UpdateTile(ViewModel.Activity)));
    }
    
    /// <summary>
    /// Builds the four groups once per call and wires them with constraints. Only _infoStackView,
    /// _statusView, the buttons and _countStackView are touched again later, by UpdateTile.
    /// </summary>
    protected override void InitTile()
    {
        base.InitTile();

        #region Group 1: Placeholder view

        // Vertical stack with 10 px spacing that receives one TwoColumnTextContainerView per
        // detail row, plus the status row, on every UpdateTile.
        _infoStackView = new LinearLayout(Context);
        _infoStackView.Orientation = Orientation.Vertical;
        _infoStackView.SetSpacing(10.Px());

        ContentView.AddViewWithId(_infoStackView);

        #endregion

        #region Group 2: Status view

        // Built here but left unattached, so it has no parent until UpdateTile adds it to
        // _infoStackView.
        _statusView = new SSConstraintLayout(Context);

        _statusText = LabelFactory.Create(Context, StyleManager.AppFont.Body.Font,
            StyleManager.AppFont.Body.Size);
        _statusText.SetTextColor(StyleManager.AppColor.DarkGray.Color);
        _statusText.Text = "Status";
        _statusView.AddViewWithId(_statusText);

        _statusLabel = new StatusLabel(Context)
        {
            CircleBeforeText = true,
            TitleSize = StyleManager.AppFont.Body.Size.ToInt(),
            TitleFont = StyleManager.AppFont.Regular(),
            TitleColor = StyleManager.AppColor.DarkGray.Color
        };
        // Build is called after the object initializer, so the label is built with the circle,
        // font, size and colour set above.
        _statusLabel.Build();
        _statusView.AddViewWithId(_statusLabel);

        #endregion

        #region Group 3: Button view

        _buttonView = new SSConstraintLayout(Context);
        ContentView.AddViewWithId(_buttonView);

        // One-pixel light-gray separator across the top of the button area, constrained below.
        var topLine = new SSConstraintLayout(Context);
        topLine.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
        _buttonView.AddViewWithId(topLine);

        _buttonStackView = new LinearLayout(Context);
        _buttonStackView.Orientation = Orientation.Horizontal;
        _buttonStackView.SetSpacing(10.Px());
        _buttonView.AddViewWithId(_buttonStackView);

        // "-" is only a placeholder caption, and the success style here is overridden when the
        // settings give Green or Yellow.
        _positiveButton = ButtonFactory.CreateLargeButton(Context, "-", ButtonConfiguration.ColorStyle.Success);
        _buttonStackView.Add(_positiveButton);
        _positiveButton.SetLinearLayoutParameters(130.Px(), 40.Px());

        _negativeButton = ButtonFactory.CreateLargeButton(Context, "Frameld", ButtonConfiguration.ColorStyle.Primary);
        _buttonStackView.Add(_negativeButton);
        _negativeButton.SetLinearLayoutParameters(130.Px(), 40.Px());

        #endregion

        #region Group 4: Count view

        // countView is kept only as a local. Later updates clear and refill its child
        // _countStackView, not countView itself.
        var countView = new SSConstraintLayout(Context);
        ContentView.AddViewWithId(countView);

        var bottomLine = new SSConstraintLayout(Context);
        bottomLine.SetBackgroundColor(StyleManager.AppColor.LightGray.Color);
        countView.AddViewWithId(bottomLine);

        _countStackView = new LinearLayout(Context);
        _countStackView.Orientation = Orientation.Horizontal;
        _countStackView.SetSpacing(10.Px());
        countView.AddViewWithId(_countStackView);

        // Empty 1 x 20 px frame placed under countView to leave a 20 px gap at the bottom of the
        // tile.
        var bottomSpace = new FrameLayout(Context);
        ContentView.AddViewWithId(bottomSpace);

        #endregion

        // Activate constraints
        new[]
        {
            #region Group 1

            _infoStackView.ConstrainTop(20.Px()),
            _infoStackView.ConstrainFillWidth(20.Px()),
            _infoStackView.ConstrainHeight(LP.WrapContent),
            _buttonView.ConstrainTopToBottom(_infoStackView, 20.Px()),

            #endregion

            #region Group 2

            _buttonView.ConstrainFillWidth(),
            _buttonView.ConstrainHeight(LP.WrapContent),

            topLine.ConstrainTop(),
            topLine.ConstrainFillWidth(),
            topLine.ConstrainHeight(1.Px()),

            #endregion

            #region Group 3

            _buttonStackView.ConstrainTopToBottom(topLine, 20.Px()),
            _buttonStackView.ConstrainHeight(LP.WrapContent),
            _buttonStackView.ConstrainCenterX(),
            _buttonStackView.ConstrainWidth(LP.WrapContent),

            #endregion

            #region Group 4

            countView.ConstrainTopToBottom(_buttonView, 20.Px()),
            countView.ConstrainFillWidth(),
            countView.ConstrainHeight(LP.WrapContent),

            bottomLine.ConstrainTop(),
            bottomLine.ConstrainFillWidth(),
            bottomLine.ConstrainHeight(1.Px()),

            _countStackView.ConstrainTopToBottom(bottomLine, 20.Px()),
            _countStackView.ConstrainCenterX(),
            _countStackView.ConstrainHeight(LP.WrapContent),
            _countStackView.ConstrainWidth(LP.WrapContent),

            bottomSpace.ConstrainTopToBottom(countView),
            bottomSpace.ConstrainSize(1, 20.Px())

            #endregion
        }.Activate();
    }

    /// <summary>
    /// Rebuilds the tile from a HOTeamActivityDTO. Anything else makes the cast throw, and null
    /// leaves every view as it was. Detail rows and counters are rebuilt from scratch on each call.
    /// </summary>
    public override void UpdateTile(object data)
    {
        base.UpdateTile(data);
        var item = (HOTeamActivityDTO)data;

        if (item != null)
        {
            var informationRows = new List<(TextRow, TextRow)>();

            #region Group 1: Information that will be forwarded to the club secretary

            // Date and time period
            if (item.StartTime.Ticks > 0)
            {
                // Start time is only shown when its Ticks are positive. With no end time you get a
                // date row and a single time, for example "14:00". On the same day, a start at
                // 10:00 and an end at 12:00 give one date and "10:00 - 12:00". Across days,
                // separate start and end dates are shown and the time row still holds "start -
                // end".
                if (item.EndTime.Ticks == 0) // Meeting
                {
                    informationRows.Add((new TextRow(TXT.Get("date")),
                        new TextRow(item.StartTime.FormatDayMonthYearVerboseShort(true))));
                    informationRows.Add((new TextRow(TXT.Get("point_in_time")),
                        new TextRow(item.StartTime.FormatTimeHHMM(true))));
                } else if (item.StartTime.Date == item.EndTime.Date) // EndDate == StartDate
                {
                    informationRows.Add((new TextRow(TXT.Get("date")),
                        new TextRow(item.StartTime.Date.FormatDayMonthYearVerboseShort(true))));
                    informationRows.Add((new TextRow(TXT.Get("point_in_time")),
                        new TextRow(item.StartTime.FormatTimeHHMM(true) + " - " + item.EndTime.FormatTimeHHMM(true))));
                } else // EndDate != StartDate
                {
                    informationRows.Add((new TextRow(TXT.Get("startdate")),
                        new TextRow(item.StartTime.Date.FormatDayMonthYearVerboseShort(true))));
                    informationRows.Add((new TextRow(TXT.Get("enddate")),
                        new TextRow(item.EndTime.Date.FormatDayMonthYearVerboseShort(true))));
                    informationRows.Add((new TextRow(TXT.Get("point_in_time")),
                        new TextRow(item.StartTime.FormatTimeHHMM(true) + " - " + item.EndTime.FormatTimeHHMM(true))));
                }
            }

            // Meeting time and place
            var meetingRow = "";
            // meetingRow begins empty and gains the meeting time only when MeetingTime has
            // positive Ticks.
            if (item.MeetingTime.Ticks > 0)
            {
                meetingRow = item.MeetingTime.FormatTimeHHMM(true);
            }

            if (item.MeetingPlace.HasVisibleCharacters())
            {
                // The separator is added only when a time is already there, so time 18:30 with
                // place "Stadion" gives "18:30 - Stadion", and a place alone gives "Stadion".
                meetingRow += meetingRow.IsNullEmptyOrWhiteSpace() ? item.MeetingPlace : " - " + item.MeetingPlace;
            }

            if (meetingRow.HasVisibleCharacters())
            {
                // The meeting row is added only if at least the time or the place produced visible
                // text.
                informationRows.Add((new TextRow("Mødes"), new TextRow(meetingRow)));
            }

            // Type (activity type/match type)
            informationRows.Add((new TextRow("Type"), new TextRow(item.TypeName)));

            // Competition
            if (item.Competition is { RowId: > 0, PoolId: > 0 })
            {
                // This branch runs only when Competition is non-null with both RowId and PoolId
                // above zero. Otherwise a valid match activity falls back to the single
                // RowPoolAlias row below.
                var competition = item.Competition;

                if (competition.RowPoolText().HasVisibleCharacters())
                {
                    informationRows.Add((new TextRow("Række/Pulje"), new TextRow(competition.RowPoolText())));
                }

                if (competition.Organizer.HasVisibleCharacters())
                {
                    informationRows.Add((new TextRow("Arrangør"), new TextRow(competition.Organizer)));
                }

                if (competition.Matches.NotNullAndAny())
                {
                    var matches = "";
                    competition.Matches.ForEach(x =>
                    {
                        // Matches are separated by a blank line, and the entry equal to the list's
                        // last element gets no trailing newlines.
                        var spaceOrNot = x == competition.Matches.Last() ? "" : "\n\n";
                        // Each entry reads "Id Time Home - Away", then " (state)" if MatchState
                        // has visible text, then a "Bane:" line if FieldName has visible text.
                        matches +=
                            $"{x.Id} {x.Time} {x.HomeTeam} - {x.AwayTeam}{(x.MatchState.HasVisibleCharacters() ? " (" + x.MatchState + ")" : "")}{(x.FieldName.HasVisibleCharacters() ? "\nBane: " + x.FieldName : "")}{spaceOrNot}";
                    });

                    informationRows.Add((new TextRow("Holdets kampe"), new TextRow(matches)));
                }

                if (competition.InformationText.HasVisibleCharacters())
                {
                    informationRows.Add((new TextRow("Bemærk"), new TextRow(competition.InformationText)));
                }
            } else if (item.Type == TeamActivityType.Match && item.Match.IsValidMatch())
            {
                // Older teamactivities (type match) does not have competition info yet... 
                informationRows.Add((new TextRow("Række/Pulje"), new TextRow(item.RowPoolAlias)));
            }

            // Description
            if (item.Description.HasVisibleCharacters())
            {
                informationRows.Add((new TextRow("Beskrivelse"), new TextRow(item.Description)));
            }

            // Signup deadline
            if (item.SubscriptionDeadline.Ticks > 0)
            {
                // The deadline row appears only when SubscriptionDeadline has positive Ticks.
                informationRows.Add((new TextRow("Tilmeldingsfrist"),
                    new TextRow(item.SubscriptionDeadline.FormatDayMonthYearTimeVerboseShort(addSpacesAroundSlash: false, addVerboseDate: true))));
            }

            // Fill _infoStackView
            _infoStackView.RemoveAllStackedSubviews();
            // The stack is cleared just above, so rows from an earlier update do not pile up. Each
            // row gets a new container with a 40/60 column split: the label goes in the left
            // column and the value, left-aligned, in the right.
            foreach (var row in informationRows)
            {
                var rowView = new TwoColumnTextContainerView(Context, 0.4f, 0.6f);
                _infoStackView.Add(rowView);
                rowView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);

                rowView.LeftTextView.ResetAll();
                rowView.LeftTextView.AddAttributedText(row.Item1.Text, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
                rowView.LeftTextView.RenderAttributedText();

                rowView.RightTextView.ResetAll();
                rowView.RightTextView.Gravity = GravityFlags.Left;
                rowView.RightTextView.AddAttributedText(row.Item2.Text, StyleManager.AppFont.Body.Font, StyleManager.AppFont.Body.Size, StyleManager.AppColor.DarkGray.Color);
                rowView.RightTextView.RenderAttributedText();
            }

            #endregion

            #region Group 2: Status view

            // No TeamActivityPerson yields Undefined rather than no status. HideSelection or
            // IsVisibleOnly turns it into null, which suppresses the status row, and the same
            // condition hides the buttons below.
            HOTeamActivitySignUpStatusDTO.StatusKind? status = item.TeamActivityPerson == null ? HOTeamActivitySignUpStatusDTO.StatusKind.Undefined : item.TeamActivityPerson.SignUpStatus.Kind;
            if (item.HideSelection || item.IsVisibleOnly) status = null;

            if (status != null)
            {
                // Passes the person's Confirmed flag as null when there is no TeamActivityPerson.
                _statusLabel.SetActivityPersonStatus(status.Value, item.ConfirmSelection, item.TeamActivityPerson?.Confirmed);

                _infoStackView.Add(_statusView);
                _statusView.SetLinearLayoutParameters(LP.MatchParent, LP.WrapContent);
                // These constraints are activated on each update that shows a status. The caption
                // takes 40 % of the width, matching the label column of the rows above.
                new[]
                {
                    _statusText.ConstrainLeft(),
                    _statusText.ConstrainCenterY(),
                    _statusText.ConstrainPercentWidth(0.4f),

                    _statusLabel.Constrain(ConstraintAnchor.Left, _statusText, ConstraintAnchor.Right),
                    _statusLabel.ConstrainTop(),
                    _statusLabel.ConstrainWrap()
                }.Activate();
            }

            #endregion

            #region Group 3: Button view

            // Hiding needs both a zero height and Gone, so the button area stops taking space and
            // the count view moves up under the info stack.
            if (item.HideSelection || item.IsVisibleOnly)
            {
                // Hide buttonView
                new[]
                {
                    _buttonView.ConstrainHeight(0),
                    _buttonView.ConstrainVisibility(ViewStates.Gone)
                }.Activate();
            }
            else
            {
                // Show buttonView
                new[]
                {
                    _buttonView.ConstrainHeight(LP.WrapContent),
                    _buttonView.ConstrainVisibility(ViewStates.Visible)
                }.Activate();

                // The view model computes colours, text, visibility and alpha for both buttons
                // from this activity.
                var settings = ViewModel.GetButtonSettings(item);

                // Only Green and Yellow change the colours. Any other style leaves the positive
                // button with the colours it already had, from the factory or from an earlier
                // update.
                switch (settings.PositiveButtonStyle)
                {
                    case ButtonSettings.ColorStyle.Green:
                        _positiveButton.SetColors(StyleManager.AppColor.PositiveButton.Color,
                            StyleManager.AppColor.White.Color);
                        break;
                    case ButtonSettings.ColorStyle.Yellow:
                        _positiveButton.SetColors(StyleManager.AppColor.DangerYellow.Color,
                            StyleManager.AppColor.White.Color);
                        break;
                }

                _positiveButton.Text = settings.PositiveButtonText;
                _positiveButton.VisibleOrGone(!settings.PositiveButtonHidden);
                _positiveButton.SetAlpha(settings.PositiveButtonAlpha);
                // Click actions are reassigned on every update, capturing this update's item, so a
                // click acts on the activity most recently shown.
                _positiveButton.SetClickAction(() => PositiveButtonClicked(item));

                _negativeButton.VisibleOrGone(!settings.NegativeButtonHidden);
                _negativeButton.SetAlpha(settings.NegativeButtonAlpha);
                _negativeButton.SetClickAction(() => NegativeButtonClicked(item));

                // BringToFront goes to the button that stays visible. When both are shown, the
                // negative button is the one chosen.
                if (settings.NegativeButtonHidden)
                {
                    _positiveButton.BringToFront();
                }
                else
                {
                    _negativeButton.BringToFront();
                }
            }

            #endregion

            #region Group 4: Count views

            // Counters are rebuilt on each update. Each sorted item is a pair whose first element
            // sets colour and label, while the second is only read for the Selected case in
            // FillCounter.
            _countStackView.RemoveAllStackedSubviews();
            var countItems = item.GetPersonSignUpCountSortedItems();
            if (countItems.NotNullAndAny())
            {
                countItems.ForEach(x =>
                {
                    var view = new SSConstraintLayout(this.Context);
                    _countStackView.Add(view);
                    // Each counter column is a fixed 55 px wide and sized by its content in
                    // height.
                    view.SetLinearLayoutParameters(55.Px(), LP.WrapContent);

                    FillCounter(view, x.Item1, x.Item2);
                });
            }

            #endregion
        }
    }

    /// <summary>
    /// Fills one counter column: a count on top and an upper-case caption below, both in the colour
    /// of item1's status kind. Kinds not listed in the switch stay dark gray.
    /// </summary>
    void FillCounter(SSConstraintLayout view, HOTeamActivityPersonSignUpCountDTO item1, HOTeamActivityPersonSignUpCountDTO item2)
    {
        Color color = StyleManager.AppColor.DarkGray.Color;
        switch (item1.SignUpStatus.Kind)
        {
            case HOTeamActivitySignUpStatusDTO.StatusKind.Unsubscribed:
                color = StyleManager.AppColor.TaltenexRed.Color;
                break;
            case HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed:
                color = StyleManager.AppColor.PositiveButton.Color;
                break;
            case HOTeamActivitySignUpStatusDTO.StatusKind.Available:
                color = StyleManager.AppColor.DangerYellow.Color;
                break;
            case HOTeamActivitySignUpStatusDTO.StatusKind.Selected:
                color = StyleManager.AppColor.PositiveButton.Color;
                break;
            case HOTeamActivitySignUpStatusDTO.StatusKind.RegisteredCoaches:
                color = StyleManager.AppColor.SkyBlue.Color;
                break;
        }

        var topText = item1.Count.ToString();
        var bottomText = item1.SignUpStatus.Name;
        // For Selected with a second item the numbers are combined, so counts 3 and 5 show "3 / 5"
        // over a two-line confirmed/selected caption. Without item2, the status name is used.
        if (item1.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Selected && item2 != null)
        {
            topText += " / " + item2.Count.ToString();
            bottomText = "Bekræftet /" + Environment.NewLine + "udtaget";
        }

        // Registered coaches get a fixed two-line caption in place of the status name.
        if (item1.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.RegisteredCoaches)
        {
            bottomText = "Tilmeldte" + Environment.NewLine + "trænere";
        }

        var top = LabelFactory.Create(Context, StyleManager.AppFont.Regular(), 18);
        top.SetTextColor(color);
        top.Text = topText;
        view.Add(top);

        // The caption uses a 7-point semibold font, centred and matched to the column width, so
        // long captions stay inside the 55 px column.
        var bottom = LabelFactory.Create(Context, StyleManager.AppFont.SemiBold(), 7, GravityFlags.CenterHorizontal, true);
        bottom.SetTextColor(color);
        bottom.Text = bottomText.ToUpper();
        view.Add(bottom);

        new[]
        {
            top.ConstrainTop(),
            top.ConstrainWidth(LP.WrapContent),
            top.ConstrainHeight(LP.WrapContent),
            top.ConstrainCenterX(),

            bottom.ConstrainTopToBottom(top, 5.Px()),
            bottom.ConstrainWidth(LP.MatchParent),
            bottom.ConstrainHeight(LP.WrapContent),
            bottom.ConstrainCenterX()
        }.Activate();
    }

    /// <summary>
    /// The handler is assigned before the spinner is started. It re-fetches the activity so the
    /// disabled description is current, and stops both spinners. It then shows an alert if
    /// withdrawing is disabled, or opens the unsubscribe dialog.
    /// </summary>
    void NegativeButtonClicked(HOTeamActivityDTO activity)
    {
        _negativeButton.OnActivitySpinnerShowing = async () =>
        {
            await ViewModel.GetActivity.Execute(activity);
            _negativeButton.SetActivityInProgress(false, true);
            _positiveButton?.SetActivityInProgress(false, true);

            if (ViewModel.NegativeButtonFunctionDisabledDescription.HasVisibleCharacters())
            {
                DialogUtils.ShowAlert(this.Context, ViewModel.NegativeButtonFunctionDisabledDescription,
                    TXT.Get("info"));
                return;
            }

            // The negative button's text becomes the dialog title, with "Aktivitet" used when it
            // has no visible text.
            ShowStatusDialog(unsubscribe: true, activity.SignUpType, _negativeButton.Text.HasVisibleCharacters() ? _negativeButton.Text : "Aktivitet");
        };
        _negativeButton.SetActivityInProgress(true, true);
        _positiveButton?.SetActivityInProgress(true, false);
    }

    /// <summary>
    /// Same flow as the negative button, except each branch stops the spinners itself. A selected
    /// person on an activity that asks for confirmation is approved directly, without a dialog.
    /// </summary>
    void PositiveButtonClicked(HOTeamActivityDTO activity)
    {
        _positiveButton.OnActivitySpinnerShowing = async () =>
        {
            await ViewModel.GetActivity.Execute(activity);

            if (ViewModel.PositiveButtonFunctionDisabledDescription.HasVisibleCharacters())
            {
                _positiveButton.SetActivityInProgress(false, true);
                _negativeButton?.SetActivityInProgress(false, true);
                DialogUtils.ShowAlert(this.Context, ViewModel.PositiveButtonFunctionDisabledDescription,
                    TXT.Get("info"));
                return;
            }

            // Only status Selected together with ConfirmSelection set to true takes the
            // direct-approval path. Every other state opens the subscribe dialog.
            if (activity.TeamActivityPerson?.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Selected && activity.ConfirmSelection)
            {
                await ViewModel.ApproveHOSelection.Execute(activity);
                _positiveButton.SetActivityInProgress(false, true);
                _negativeButton?.SetActivityInProgress(false, true);
            }
            else
            {
                _positiveButton.SetActivityInProgress(false, true);
                _negativeButton?.SetActivityInProgress(false, true);
                ShowStatusDialog(unsubscribe: false, activity.SignUpType, _positiveButton.Text.HasVisibleCharacters() ? _positiveButton.Text : "Aktivitet");
            }
        };
        _positiveButton.SetActivityInProgress(true, true);
        _negativeButton?.SetActivityInProgress(true, false);
    }

    /// <summary>
    /// Creates a new dialog each call. Its submit callback receives the comment and the private
    /// flag and starts the dialog button's spinner. It copies team and activity fields from this
    /// tile's view model into the shared legacy view model, then calls its unsubscribe or subscribe
    /// method with success and failure callbacks.
    /// </summary>
    public void ShowStatusDialog(bool unsubscribe, SignUp type, string title)
    {
        _dialogContent = new HOActivitySubscribeContentView(Context, unsubscribe, type, title, (comment, isPrivateComment) =>
        {
            _dialogContent.Button.SetActivityInProgress(true, true);
            var vm = ViewModel.LegacyHOViewModel;
            vm.Team = ViewModel.HOTeam;
            vm.TeamId = ViewModel.HOTeam.Id;
            vm.TeamRole = ViewModel.HOTeam.Role;
            vm.ActivityId = ViewModel.Activity.Id;
            vm.Activity = ViewModel.Activity;

            if (unsubscribe)
            {
                vm.UnsubscribeActivityPerson(comment, isPrivateComment, () => // Success
                {
                    HapticUtils.NotifyUISafe.Warning(this);
                    // The success and failure handlers touch views, so they are posted to the main
                    // thread, while the haptic call goes through its own UI-safe helper.
                    MainThread.BeginInvokeOnMainThread(HandleStatusChangeSuccess);
                }, (ex, description) => // Failure
                {
                    HapticUtils.NotifyUISafe.Error(this);
                    // With no description the generic overload is used, which shows a fixed
                    // message with the "Lokal fejl" caption. Otherwise the server description is
                    // shown with the "info" caption.
                    if (description.NullOrEmpty()) MainThread.BeginInvokeOnMainThread(HandleStatusChangeFailure);
                    else MainThread.BeginInvokeOnMainThread(() => HandleStatusChangeFailure(description, TXT.Get("info")));
                });
            }
            else // Subscribe
            {
                vm.SubscribeActivityPerson(comment, isPrivateComment, () => // Success
                {
                    HapticUtils.NotifyUISafe.Success(this);
                    MainThread.BeginInvokeOnMainThread(HandleStatusChangeSuccess);
                }, (ex, description) => // Failure
                {
                    HapticUtils.NotifyUISafe.Error(this);
                    if (description.NullOrEmpty()) MainThread.BeginInvokeOnMainThread(HandleStatusChangeFailure);
                    else MainThread.BeginInvokeOnMainThread(() => HandleStatusChangeFailure(description, TXT.Get("info")));
                });
            }
        });

        _dialog = new FootballDialog<HOActivitySubscribeContentView>(title, _dialogContent);
        _dialog.Show();
    }

    /// <summary>
    /// Only the success path closes the dialog. It then refreshes the activity and sends the
    /// activity id as a message under the "HOTeamActivitiesListIsDirty" contract.
    /// </summary>
    private void HandleStatusChangeSuccess()
    {
        _dialogContent.Button.SetActivityInProgress(false, true);
        _dialog.Close();
        // A ReactiveUI command's Execute observable does nothing until subscribed, so the empty
        // Subscribe is what actually starts the refresh.
        ViewModel.GetActivity.Execute(ViewModel.Activity).Subscribe();
        MessageBus.Current.SendMessage(ViewModel.Activity.Id, "HOTeamActivitiesListIsDirty");
    }

    private void HandleStatusChangeFailure() => HandleStatusChangeFailure("Der opstod desværre en fejl. Prøv venligst igen.", "Lokal fejl");

    /// <summary>
    /// On failure the dialog stays open, with its button's spinner stopped, so the user can read
    /// the alert and try again.
    /// </summary>
    private void HandleStatusChangeFailure(string message, string caption)
    {
        _dialogContent.Button.SetActivityInProgress(false, true);
        DialogUtils.ShowAlert(this.Context, message, caption);
    }
}
