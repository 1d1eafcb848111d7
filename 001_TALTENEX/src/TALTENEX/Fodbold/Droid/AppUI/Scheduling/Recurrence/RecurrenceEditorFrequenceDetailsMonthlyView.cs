/*
 * Builds the monthly part of a recurrence editor as two stacked form groups. The simple group
 * holds a day-of-month stepper limited to 1–31 and a month-interval stepper. The advanced group
 * holds an occurrence dropdown, a day-of-week dropdown and its own interval stepper. Tapping a
 * group calls SetAdvancedMode, which enables that group, disables the other and raises
 * ModeChanged. Each dropdown opens a bottom-sheet picker. A pick stores the index, raises the
 * matching index event and refreshes the button text. Callers read the fields through the
 * properties and can push indexes back through the two Update methods, which raise no events.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform;
using static TALTENEX.Fodbold.BLL.ViewModels.RecurrenceEditorViewModel;
using Android.Content;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence
{
  public class RecurrenceEditorFrequenceDetailsMonthlyView : SSConstraintLayout
  {
    FormGroupView _simpleModeGroup;
    NumericStepperFormElement _simpleModeDayField;
    NumericStepperFormElement _simpleModeIntervalField;

    FormGroupView _advancedModeGroup;
    DropDownFormElement _advancedModeDayOccurenceField;
    DropDownFormElement _advancedModeDaysOfWeekField;
    DropdownButton _advancedModeDayOccurenceComboButton;
    DropdownButton _advancedModeDaysOfWeekComboButton;
    NumericStepperFormElement _advancedModeIntervalField;

    /// <summary>
    /// Raised at the end of every SetAdvancedMode call. It is still unassigned during the
    /// constructor's call, so nothing is raised then.
    /// </summary>
    public System.Action<MonthlyModes> ModeChanged { get; set; }
    public NumericStepperFormElement SimpleModeDayField { get { return _simpleModeDayField; } }
    public NumericStepperFormElement SimpleModeIntervalField { get { return _simpleModeIntervalField; } }
    public DropDownFormElement AdvancedModeDayOccurenceField { get { return _advancedModeDayOccurenceField; } }
    public DropDownFormElement AdvancedModeDaysOfWeekField { get { return _advancedModeDaysOfWeekField; } }
    public NumericStepperFormElement AdvancedModeIntervalField { get { return _advancedModeIntervalField; } }
    /// <summary>
    /// Both index events fire only after a user pick in the bottom sheet, never from the Update
    /// methods.
    /// </summary>
    public System.Action<int> AdvancedModeDayOccurenceIndexChanged { get; set; }
    public System.Action<int> AdvancedModeDaysOfWeekIndexChanged { get; set; }

    /// <summary>
    /// The index passed to AdvancedModeDayOccurenceIndexChanged is a position in this list, 0 to 4,
    /// so the order of the entries is part of that contract.
    /// </summary>
    List<string> advancedModeDayOccurenceValues = new List<string> { "Den første", "Den anden", "Den tredje", "Den fjerde", "Den sidste" };
    /// <summary>
    /// The index passed to AdvancedModeDaysOfWeekIndexChanged is a position in this list, 0 to 9.
    /// </summary>
    List<string> advancedModeDaysOfWeekValues = new List<string> { "Dag", "Ugedag", "Weekend dag", "Mandag", "Tirsdag", "Onsdag", "Torsdag", "Fredag", "Lørdag", "Søndag" };
    /// <summary>
    /// The starting indexes match the buttons' starting texts: index 0 is "Den første" and index 3
    /// is "Mandag".
    /// </summary>
    int advancedModeDayOccurrenceIndex = 0;
    int advancedModeDaysOfWeekIndex = 3;

    public RecurrenceEditorFrequenceDetailsMonthlyView(Context context) : base(context)
    {
      SetBackgroundColor(StyleManager.AppColor.White.Color);

      // The simple group must be built first, because the advanced group is constrained to its
      // bottom. SetAdvancedMode runs last, once both groups exist.
      BuildSimpleGroup();
      BuildAdvancedGroup();
      SetAdvancedMode(MonthlyModes.Simple);
    }

    private void BuildSimpleGroup()
    {
      _simpleModeGroup = new FormGroupView(Context);
      this.Add(_simpleModeGroup);
      ANLayoutConstraints.Activate(
        _simpleModeGroup.ConstrainTop(),
        _simpleModeGroup.ConstrainFillWidth(),
        _simpleModeGroup.ConstrainWrapHeight()
      );
      // Tapping anywhere on this group switches the view to simple mode.
      _simpleModeGroup.Click += (s, e) => { SetAdvancedMode(MonthlyModes.Simple); };
      _simpleModeGroup.AddSectionHeader("Gentagelser", 20, 15);

      _simpleModeDayField = new NumericStepperFormElement(Context, false);
      _simpleModeDayField.Delegate = new DayNumberStepperDelegate();
      _simpleModeDayField.Initialize("");
      // The day stepper is bounded to 1–31. The interval steppers set only a minimum of 1 and
      // leave the maximum unset.
      _simpleModeDayField.Stepper.MinValue = 1;
      _simpleModeDayField.Stepper.MaxValue = 31;
      _simpleModeGroup.AddElement(_simpleModeDayField, NumericStepperFormElement.DefaultHeight);

      _simpleModeIntervalField = new NumericStepperFormElement(Context, false);
      _simpleModeIntervalField.Delegate = new OfNthMonthStepperDelegate();
      _simpleModeIntervalField.Initialize("");
      _simpleModeIntervalField.Stepper.MinValue = 1;
      _simpleModeGroup.AddElement(_simpleModeIntervalField, NumericStepperFormElement.DefaultHeight);
    }

    private void BuildAdvancedGroup()
    {
      _advancedModeGroup = new FormGroupView(Context);
      this.Add(_advancedModeGroup);
      ANLayoutConstraints.Activate(
        _advancedModeGroup.Constrain(ConstraintAnchor.Top, _simpleModeGroup, ConstraintAnchor.Bottom),
        _advancedModeGroup.ConstrainFillWidth(),
        _advancedModeGroup.ConstrainWrapHeight()
      );
      _advancedModeGroup.Click += (s, e) => { SetAdvancedMode(MonthlyModes.Advanced); };
      _advancedModeGroup.AddSectionHeader("Gentagelser", 20, 15);

      _advancedModeDayOccurenceComboButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetText("Den første").SetAction(() => { PickDayOccurence(); }));
      _advancedModeGroup.AddElement(_advancedModeDayOccurenceComboButton);
      _advancedModeDayOccurenceComboButton.Build();
      _advancedModeDayOccurenceComboButton.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, StyleManager.Dimension.FormControlSideMargins);


      _advancedModeGroup.AddSpacer(10.Px());
      //|          Mandag                        |
      _advancedModeDaysOfWeekComboButton = ButtonFactory.CreateDropdownButton(Context, new DropdownButtonConfiguration().SetText("Mandag").SetAction(() => { PickDaysOfWeek(); }));
      _advancedModeGroup.AddElement(_advancedModeDaysOfWeekComboButton);
      _advancedModeDaysOfWeekComboButton.Build();
      _advancedModeDaysOfWeekComboButton.SetLinearLayoutParameters(LP.MatchParent, DropdownButton.PreferredHeight, StyleManager.Dimension.FormControlSideMargins);
      // An empty 20px FrameLayout serves as a spacer before the interval stepper.
      _advancedModeGroup.AddElement(new FrameLayout(Context), 20.Px());

      _advancedModeIntervalField = new NumericStepperFormElement(Context, false);
      _advancedModeIntervalField.Delegate = new OfNthMonthStepperDelegate();
      _advancedModeIntervalField.Initialize("");
      _advancedModeIntervalField.Stepper.MinValue = 1;
      _advancedModeGroup.AddElement(_advancedModeIntervalField, NumericStepperFormElement.DefaultHeight);
    }

    public void SetAdvancedMode(MonthlyModes mode)
    {
      // A mode other than Simple or Advanced leaves both groups as they are, but ModeChanged is
      // still raised with it.
      switch (mode)
      {
        case MonthlyModes.Simple:
          _simpleModeGroup.Enable();
          _advancedModeGroup.Disable();
          break;

        case MonthlyModes.Advanced:
          _simpleModeGroup.Disable();
          _advancedModeGroup.Enable();
          break;
      }

      ModeChanged?.Invoke(mode);
    }

    void PickDayOccurence()
    {
      var models = new List<RecyclerViewHolderModel>();
      advancedModeDayOccurenceValues.ForEach(y => { models.Add(new RecyclerViewHolderModel(y)); });
      // The picker is shown on the current activity cast to FragmentActivity and opens on the
      // current index. On a pick the index is stored, listeners are told, and the button text is
      // refreshed.
      AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowPickerList((AndroidX.Fragment.App.FragmentActivity)SSApplication.CurrentActivity, "", models, advancedModeDayOccurrenceIndex, false, (int index) => { advancedModeDayOccurrenceIndex = index; AdvancedModeDayOccurenceIndexChanged?.Invoke(index); UpdateAdvancedModeDayOccurenceComboButtonText(index); });
    }

    /// <summary>
    /// The index is not checked here; a value outside 0–4 makes the List indexer throw
    /// ArgumentOutOfRangeException after the stored index has already changed.
    /// </summary>
    public void UpdateAdvancedModeDayOccurenceComboButtonText(int index)
    {
      advancedModeDayOccurrenceIndex = index;
      _advancedModeDayOccurenceComboButton.Update(advancedModeDayOccurenceValues[index]);
    }

    void PickDaysOfWeek()
    {
      var models = new List<RecyclerViewHolderModel>();
      advancedModeDaysOfWeekValues.ForEach(y => { models.Add(new RecyclerViewHolderModel(y)); });
      AlreTor.BLL.CurrentPlatform.Sheets.BottomSheet.ShowPickerList((AndroidX.Fragment.App.FragmentActivity)SSApplication.CurrentActivity, "", models, advancedModeDaysOfWeekIndex, false, (int index) => { advancedModeDaysOfWeekIndex = index; AdvancedModeDaysOfWeekIndexChanged?.Invoke(index); UpdateAdvancedModeDaysOfWeekComboButtonText(index); });
    }

    /// <summary>
    /// Same as the occurrence update, but with the valid range 0–9; for example, index 4 shows
    /// "Tirsdag".
    /// </summary>
    public void UpdateAdvancedModeDaysOfWeekComboButtonText(int index)
    {
      advancedModeDaysOfWeekIndex = index;
      _advancedModeDaysOfWeekComboButton.Update(advancedModeDaysOfWeekValues[index]);
    }

    class DayNumberStepperDelegate : NumericStepperFormElementDelegate
    {
      public override string GetValueText(int value)
      {
        // For example, 5 shows as "Dag 5".
        return $"Dag {value}";
      }
    }

    class OfNthMonthStepperDelegate : NumericStepperFormElementDelegate
    {
      public override string GetValueText(int value)
      {
        // For example, 1 shows "af hver måned" and 3 shows "af hver 3. måned".
        if (value == 1)
          return "af hver måned";
        else
          return $"af hver {value}. måned";
      }
    }
  }
}
