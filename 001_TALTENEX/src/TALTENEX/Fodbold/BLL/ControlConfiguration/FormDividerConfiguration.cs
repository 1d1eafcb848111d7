/*
 * Settings for a horizontal divider in a form: colour, thickness and the spacing above, below and
 * at its sides.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormDividerConfiguration : IControlConfiguration
	{
		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		public bool InitiallyHidden { get; set; }

		public AccessibilityElementInfo AccessibilityInfo { get; set; }

		// MARK: Attachment
		public object Attachment { get; set; }

		// MARK: Public
		public ColorInfo Color { get; set; } = ColorInfo.FromColorString( "#E5E5E5" );

		/// <summary>
		/// Thickness and the vertical spacers are scaled through UIDimension. SidePadding stays a
		/// raw 0.
		/// </summary>
		public float Thickness { get; set; } = 1f.UIDimension();

		public float TopSpacer { get; set; } = 10f.UIDimension();

		public float BottomSpacer { get; set; } = 10f.UIDimension();

		public float SidePadding { get; set; } = 0f;
	}
}
