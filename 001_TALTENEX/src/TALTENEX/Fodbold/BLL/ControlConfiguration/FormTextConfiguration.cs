/*
 * Settings for a block of text rows in a form, with separate margins on each side and a delegate
 * slot for replacing the rows later.
 */
using System;
using System.Collections.Generic;

using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Accessibility;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormTextConfiguration : IControlConfiguration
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
		public List<TextRow> TextRows { get; set; }

		/// <summary>
		/// Margins are plain ints and are not scaled through UIDimension here.
		/// </summary>
		public int TopMargin { get; set; }

		public int BottomMargin { get; set; }

		public int LeftMargin { get; set; }

		public int RightMargin { get; set; }

		// MARK: Actions
		public Action<List<TextRow>> UpdateTextRows { get; set; }
	}
}
