/*
 * Segmented control settings that add the IControlConfiguration members to the menu-control base.
 * They also carry a style, a side margin, an initial selected index and the background colour of
 * the cell underneath the control.
 */
using System;
using AlreTor.BLL;
using AlreTor.BLL.MenuControl;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Accessibility;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class SegmentedControlConfiguration : SSMenuControlSegmentedControlConfiguration, IControlConfiguration
	{
		/// <summary>
		/// When no style is given, this constructor passes SegmentedControlStyle.Red to the other
		/// constructor.
		/// </summary>
		public SegmentedControlConfiguration(params SSMenuControlItemModel[] items) : this(SegmentedControlStyle.Red, items) { }

		public SegmentedControlConfiguration(SegmentedControlStyle style, params SSMenuControlItemModel[] itemModels)
			: base()
		{
			Style = style;
			ItemModels = itemModels;
		}

		public string Identifier { get; set; }
		public bool IsUIControlRenderedInForm { get; set; }
		public Action<bool> SetControlVisible { get; set; }
		public bool InitiallyHidden { get; set; }
		public AccessibilityElementInfo AccessibilityInfo { get; set; }
		public object Attachment { get; set; }

		public AlreTor.BLL.Drawing.ColorInfo UnderlyingCellBackgroundColor { get; set; } = StyleManager.AppColor.BackgroundGray.ColorInfo;
		public SegmentedControlStyle Style { get; set; }
		/// <summary>
		/// The side margin defaults to 20, and InitialSelectedIndex defaults to 0.
		/// </summary>
		public float SideMargin { get; set; } = 20;
		public int InitialSelectedIndex { get; set; }
	}
}
