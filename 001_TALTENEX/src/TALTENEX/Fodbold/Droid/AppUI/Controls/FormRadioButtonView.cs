using System;
using Android.Content;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

/// <summary>
/// A form row with a radio button of the group radioButtonGroupId. Set the properties, then Build;
/// a tap reports the button's RadioButtonId through RadioButtonSelected.
/// </summary>
public class FormRadioButtonView : FormCheckboxView
{
	public int RadioButtonGroupId { get; }

	public RadioButton RadioButton => Checkbox as RadioButton;

	public Action<string> RadioButtonSelected { get; set; }

	public FormRadioButtonView(Context context, int radioButtonGroupId) : base(context)
	{
		RadioButtonGroupId = radioButtonGroupId;
	}

	public new void Build()
	{
		BuildRadionButton(null, RadioButtonGroupId);
		CheckedChanged = (isChecked, view) => RadioButtonSelected?.Invoke(RadioButton?.RadioButtonId);
	}
}
