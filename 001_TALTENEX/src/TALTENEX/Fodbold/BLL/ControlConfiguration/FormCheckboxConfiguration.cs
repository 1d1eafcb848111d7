/*
 * Describes a checkbox form control: its text, initial checked and enabled state, optional custom
 * images, colours, spacing and description font. Constructors chain to the four-argument one, and
 * the shorter forms make up a fresh GUID string as the identifier. InvokeCheckedChangedAction
 * forwards a new state to the CheckedChanged callback together with this control's identifier.
 * SetChecked and SetEnabled are delegate slots for changing the control later.
 */
using System;

using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;

using Microsoft.Maui.Graphics;

using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    /// <summary>
    /// Gets nullable outer side margins from FormControlConfiguration and the form-control contract
    /// from IControlConfiguration.
    /// </summary>
    public class FormCheckboxConfiguration : FormControlConfiguration, IControlConfiguration
    {
        public string Identifier { get; set; }

        public bool IsUIControlRenderedInForm { get; set; }

        public Action<bool> SetControlVisible { get; set; }

        public bool InitiallyHidden { get; set; }

        public AccessibilityElementInfo AccessibilityInfo { get; set; }

        // MARK: Attachment
        public object Attachment { get; set; }

        // MARK: Public
        public Action<(bool IsChecked, string Identifier)> CheckedChanged { get; set; }
        /// <summary>
        /// Delegate slots for pushing a checked or enabled state later. They stay null until
        /// assigned.
        /// </summary>
        public Action<bool> SetChecked { get; set; }
        public Action<bool> SetEnabled { get; set; }

        public string Description { get; set; }

        public bool InitiallyChecked { get; set; }

        /// <summary>
        /// Enabled by default. Checked defaults to false unless a constructor passes true.
        /// </summary>
        public bool InitiallyEnabled { get; set; } = true;

        /// <summary>
        /// Nullable tuple: null means the default checkbox images are used, otherwise the two
        /// resource names are used.
        /// </summary>
        public (string BaseName, string CircleName)? CustomImageResources { get; set; }

        public ColorInfo TintColor { get; set; }

        public ColorInfo BackgroundColor { get; set; } = StyleManager.AppColor.White.ColorInfo;

        public bool LeftAlignedCheckbox { get; set; }

        public int Margin { get; set; }

        public int StackSpacerBefore { get; set; }

        public int StackSpacerAfter { get; set; }

		public SystemFontWeight DescriptionFontWeight { get; set; } = SystemFontWeight.Regular;

		public float DescriptionTextSize { get; set; } = StyleManager.AppFont.Body.Size;

        /// <summary>
        /// Gives an unchecked checkbox with a random GUID identifier, no description and no
        /// callback.
        /// </summary>
        public FormCheckboxConfiguration() : this(Guid.NewGuid().ToString(), null, false, null)
        {
        }

        public FormCheckboxConfiguration(string description, bool initiallyChecked, Action<(bool IsChecked, string Identifier)> checkedChanged)
		      : this(Guid.NewGuid().ToString(), description, initiallyChecked, checkedChanged)
	    {
	    }

        /// <summary>
        /// Stores the values only and invokes nothing, so the initial checked state is not reported
        /// through CheckedChanged.
        /// </summary>
        public FormCheckboxConfiguration(string identifier, string description, bool initiallyChecked, Action<(bool IsChecked, string Identifier)> checkedChanged)
        {
            Identifier = identifier;
            Description = description;
            InitiallyChecked = initiallyChecked;
            CheckedChanged = checkedChanged;
        }

        // MARK: Public
        public void InvokeCheckedChangedAction( bool isChecked )
		{
            // Sending the identifier lets one handler serve several checkboxes. With no callback
            // assigned, this does nothing.
            CheckedChanged?.Invoke((isChecked, this.Identifier));
		}
    }
}
