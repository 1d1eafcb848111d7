/*
 * Settings for a group header in a form; beyond the common control members, it has only a title.
 */
using System;

using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormGroupHeaderConfiguration : IControlConfiguration
	{
		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public bool InitiallyHidden { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		/// <summary>
		/// Each header starts with accessibility info built from the subheading text.
		/// </summary>
		public AccessibilityElementInfo AccessibilityInfo { get; set; } = new AccessibilityElementInfo( TXT.Subheading );

		// MARK: Attachment
		public object Attachment { get; set; }

		// MARK: Public
		public string Title { get; set; }
	}
}
