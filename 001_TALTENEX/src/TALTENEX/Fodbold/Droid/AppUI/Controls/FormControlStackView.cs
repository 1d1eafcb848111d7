/*
 * Builds form UI from a list of control configurations. Each configuration is matched by its type
 * to a factory or view that adds the control to this vertical stack, or to a horizontal row added
 * to it. A spacer goes between consecutive items, and each configuration is then marked as
 * rendered. Some cases hand a delegate back to the configuration (SetTextAction, UpdateText) so
 * later model changes reach the built view. Unmatched types add no control but still get a spacer
 * and the rendered flag.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.Controls;

/// <summary>
/// A vertical stack of form controls made from their configurations (text fields, check boxes,
/// buttons, button groups, segmented controls, dropdowns, text fields side by side, two-column text rows, status labels, group headers, dropdown pairs), with the form spacing between them.
/// </summary>
public class FormControlStackView : LinearLayout
{
	public FormControlStackView(Context context) : base(context)
	{
		Orientation = Android.Widget.Orientation.Vertical;
	}

	/// <summary>Replace: the stack's controls are removed first; Append: the new ones follow them.</summary>
	public void AddInputs(IEnumerable<IControlConfiguration> configurations, UpdateStrategy strategy)
	{
		if (strategy == UpdateStrategy.Replace)
		{
			RemoveAllViews();
		}
		AddInputs(configurations);
	}

	public void AddInputs(IEnumerable<IControlConfiguration> configurations)
	{
		// Nulls are dropped before the last-item check below, so a trailing null cannot leave a
		// spacer after the final control.
		var list = configurations?.Where(x => x != null).ToList();
		if (list == null || list.Count == 0)
		{
			return;
		}
		foreach (var x in list)
		{
			// Type patterns are tried in order: a configuration matching several cases is handled
			// by the first one.
			switch (x)
			{
				case ButtonGroupConfiguration configuration:
					ButtonGroupViewFactory.Add(this, configuration);
					break;
				case SegmentedControlConfiguration configuration:
					SegmentedControlFactory.Add(this, configuration);
					break;
				case DropdownButtonConfiguration configuration:
					ButtonFactory.AddDropdownButton(this, configuration);
					break;
				case DropdownRangeButtonsConfiguration configuration:
					ButtonFactory.AddDropdownRangeButtons(this, configuration);
					break;
				case FormCheckboxConfiguration configuration:
					FormCheckboxViewFactory.AddToForm(this, configuration, false);
					break;
				case TextInputConfiguration configuration:
					var field = configuration.IsMultiline ? TextFieldFactory.AddMultiline(this, configuration) : TextFieldFactory.AddSingleLine(this, configuration);
					// The delegate captures this field, so later text from the model is written
					// into the built view; the second argument is true only in inline edit mode.
					configuration.SetTextAction = text => field.SetTextSilent(text, configuration.EditMode == TextInputConfiguration.EditModes.Inline);
					break;
				case MultiColumnTextInputConfiguration configuration:
					var columns = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Horizontal };
					AddView(columns);
					// TextInputs and Weights are paired by index, so Weights must be at least as
					// long. Zero width with weights shares the row: inputs weighted 1 and 2 get
					// one third and two thirds.
					for (var i = 0; i < configuration.TextInputs.Length; i++)
					{
						TextFieldFactory.AddSingleLine(columns, configuration.TextInputs[i]).SetLinearLayoutParameters(0, LP.WrapContent, configuration.Weights[i]);
					}
					break;
				case DoubleDropdownButtonConfiguration configuration:
					var pair = new LinearLayout(Context) { Orientation = Android.Widget.Orientation.Horizontal };
					AddView(pair);
					ButtonFactory.AddDropdownButton(pair, configuration.FirstDropdownButtonConfigiration, 0.5f);
					ButtonFactory.AddDropdownButton(pair, configuration.SecondDropdownButtonConfiguration, 0.5f);
					break;
				case FormGroupHeaderConfiguration configuration:
					AddView(new FormGroupHeaderView(Context, configuration.Title));
					break;
				case ButtonConfiguration configuration:
					ButtonFactory.AddButton(this, configuration);
					break;
				case TwoColumnTextConfiguration configuration:
					var rows = new TwoColumnTextContainerView.StackLayout(Context) { Weights = (configuration.LeftWeight, configuration.RightWeight) };
					AddView(rows);
					// Item arrays win; without them the single LeftText and RightText each become
					// a one-item array.
					rows.Fill(configuration.LeftTextItems ?? new[] { configuration.LeftText }, configuration.RightTextItems ?? new[] { configuration.RightText });
					// Later updates refill the same rows view instead of adding a new one.
					configuration.UpdateText = text => rows.Fill(text.LeftText, text.RightText);
					break;
				case StatusLabelConfiguration configuration:
					// Subtitle is set before Build, which runs after the label is attached to the
					// stack.
					var status = new StatusLabel(Context, configuration) { Subtitle = configuration.SubtitleText };
					AddView(status);
					status.Build();
					break;
			}
			// The check is by reference against the last item, so a configuration instance listed
			// twice, once earlier and once last, gets no spacer after either occurrence.
			if (x != list.Last())
			{
				this.AddSpacerView(StyleManager.Dimension.FormControlStackViewSpacing);
			}
			// Set for every item, unmatched types included.
			x.IsUIControlRenderedInForm = true;
		}
	}
}
