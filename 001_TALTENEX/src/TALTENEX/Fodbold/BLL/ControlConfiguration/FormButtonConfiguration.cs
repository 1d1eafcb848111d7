/*
 * Describes a form row with a description and one button. It carries delegate slots for clicks and
 * for replacing the description or the button's label and colour style after the form is shown.
 */
using System;

using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;

using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormButtonConfiguration : IControlConfiguration
	{
		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public bool InitiallyHidden { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		/// <summary>
		/// Each instance starts with accessibility info built from the subheading text.
		/// </summary>
		public AccessibilityElementInfo AccessibilityInfo { get; set; } = new AccessibilityElementInfo( TXT.Subheading );

		// MARK: Attachment
		public object Attachment { get; set; }

		// MARK: Public
		public string Description { get; set; }

		public string ButtonLabel { get; set; }

		public ButtonConfiguration.ColorStyle ButtonStyle { get; set; } = ButtonConfiguration.ColorStyle.Success;

		public bool BoxedLayout { get; set; }

		/// <summary>
		/// Default margin is 5. Unlike some sibling configurations, it is a plain int and is not
		/// scaled through UIDimension.
		/// </summary>
		public int Margin { get; set; } = 5;

		public Action ButtonClicked { get; set; }

		/// <summary>
		/// Null until something assigns it, so invoke it with ?.Invoke.
		/// </summary>
		public Action<string> UpdateDescription { get; set; }

		/// <summary>
		/// Label and colour style travel together in one tuple, so both change in a single call.
		/// </summary>
		public Action<(string ButtonLabel, ButtonConfiguration.ColorStyle ButtonStyle)> UpdateButtonTextAndStyle { get; set; }
	}
}
