/*
 * Builds the weekly part of a recurrence editor as a single form group. The group holds an
 * interval stepper with a minimum of 1 and seven checkboxes from Monday to Sunday. The view keeps
 * no recurrence state of its own. Callers read and set the values through the exposed fields, and
 * the stepper's delegate only formats the interval text.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FormElements;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.CurrentPlatform;
using Android.Content;
using Android.Views;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using Android.OS;
using Android.Widget;
using System;

namespace TALTENEX.Fodbold.Droid.AppUI.Scheduling.Recurrence
{
  public class RecurrenceEditorFrequenceDetailsWeeklyView : RelativeLayout
  {
    /// <summary>
    /// This one group holds every element, and it is the view's only direct child.
    /// </summary>
    FormGroupView _groupView;
    NumericStepperFormElement _recurIntervalStepper;
    CheckBoxFormElement _mondayField;
    CheckBoxFormElement _tuesdayField;
    CheckBoxFormElement _wednesdayField;
    CheckBoxFormElement _thursdayField;
    CheckBoxFormElement _fridayField;
    CheckBoxFormElement _saturdayField;
    CheckBoxFormElement _sundayField;

    public NumericStepperFormElement RecurIntervalStepper { get { return _recurIntervalStepper; } }
    public CheckBoxFormElement MondayField { get { return _mondayField; } }
    public CheckBoxFormElement TuesdayField { get { return _tuesdayField; } }
    public CheckBoxFormElement WednesdayField { get { return _wednesdayField; } }
    public CheckBoxFormElement ThursdayField { get { return _thursdayField; } }
    public CheckBoxFormElement FridayField { get { return _fridayField; } }
    public CheckBoxFormElement SaturdayField { get { return _saturdayField; } }
    public CheckBoxFormElement SundayField { get { return _sundayField; } }

    public RecurrenceEditorFrequenceDetailsWeeklyView(Context context) : base(context)
    {
      SetBackgroundColor(StyleManager.AppColor.White.Color);
      BuildForm();
    }

    private void BuildForm()
    {
      //|------------------------------------|
      //| frequenceStepper                   |
      //|------------------------------------|
      //| - mandag ---------------------------
      //| - tirsdag --------------------------
      //| - onsdag ---------------------------
      //| - torsdag --------------------------
      //| - fredag ---------------------------
      //| - lørdag ---------------------------|
      //| - søndag ---------------------------|

      _groupView = new FormGroupView(Context);
      // The group is added before its layout parameters are set; those are applied at the end of
      // BuildForm.
      this.Add(_groupView);
      _groupView.AddSectionHeader("Gentagelser", 20, 15);

      _recurIntervalStepper = new NumericStepperFormElement(Context, false);
      _recurIntervalStepper.Delegate = new RecurIntervalStepperDelegate();
      _recurIntervalStepper.Initialize("");
      // Only a lower bound of 1 is set, so the interval has no upper limit here.
      _recurIntervalStepper.Stepper.MinValue = 1;
      _groupView.AddElement(_recurIntervalStepper, NumericStepperFormElement.DefaultHeight);

      _groupView.AddSectionHeader("På følgende dage");
      // The order of the AddElement calls is the display order, starting with Monday.
      _mondayField = new CheckBoxFormElement(Context);
      _mondayField.Initialize("Mandag");
      _groupView.AddElement(_mondayField, CheckBoxFormElement.DefaultHeight);
      _tuesdayField = new CheckBoxFormElement(Context);
      _tuesdayField.Initialize("Tirsdag");
      _groupView.AddElement(_tuesdayField, CheckBoxFormElement.DefaultHeight);
      _wednesdayField = new CheckBoxFormElement(Context);
      _wednesdayField.Initialize("Onsdag");
      _groupView.AddElement(_wednesdayField, CheckBoxFormElement.DefaultHeight);
      _thursdayField = new CheckBoxFormElement(Context);
      _thursdayField.Initialize("Torsdag");
      _groupView.AddElement(_thursdayField, CheckBoxFormElement.DefaultHeight);
      _fridayField = new CheckBoxFormElement(Context);
      _fridayField.Initialize("Fredag");
      _groupView.AddElement(_fridayField, CheckBoxFormElement.DefaultHeight);
      _saturdayField = new CheckBoxFormElement(Context);
      _saturdayField.Initialize("Lørdag");
      _groupView.AddElement(_saturdayField, CheckBoxFormElement.DefaultHeight);
      _sundayField = new CheckBoxFormElement(Context);
      _sundayField.Initialize("Søndag");
      _groupView.AddElement(_sundayField, CheckBoxFormElement.DefaultHeight);

      // The group fills the parent's width and wraps its height around the header, the stepper and
      // the seven checkboxes.
      _groupView.SetRelativeLayoutParameters(LP.MatchParent, LP.WrapContent);
    }

    class RecurIntervalStepperDelegate : NumericStepperFormElementDelegate
    {
      public override string GetValueText(int value)
      {
        // For example, 1 shows "Hver uge" and 2 shows "Hver 2. uge".
        if (value == 1)
          return "Hver uge";
        else
        {
          return $"Hver {value}. uge";
        }
      }
    }
  }
}
