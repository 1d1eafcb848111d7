/*
 * Base header configuration for pages, implementing IControlConfiguration with title and summary
 * text and their colors, weights, sizes and alignment, plus a sponsor, spacing and child controls.
 * Subclasses add page-specific models. Font sizes start at zero, while SpaceBelow starts at 15 and
 * LineSpacing at 10.
 */
using System;
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Sponsor;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL.Accessibility;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class PageHeaderConfiguration : IControlConfiguration
	{
		public const string ActionButtonGroupDefaultIdentifier = "__action_buttons__";

		public PageHeaderConfiguration ()
		{
		}

		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		public bool InitiallyHidden { get; set; }

		public AccessibilityElementInfo AccessibilityInfo { get; set; }

		public object Attachment { get; set; }

		public string Title { get; set; }

		public string Summary { get; set; }

		public ColorInfo TitleTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;

		public SystemFontWeight TitleFontWeight { get; set; } = SystemFontWeight.Bold;

		public ColorInfo SummaryTextColor { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;

		public SystemFontWeight SummaryFontWeight { get; set; } = SystemFontWeight.Regular;

		private Action _commitUpdates;

		/// <summary>
		/// Starts as an empty list, so children can be added without a null check.
		/// </summary>
		public List<IControlConfiguration> ChildControlConfigurations { get; set; } = new List<IControlConfiguration> ();

		public bool Static { get; set; }

		public TextAlignment SummaryTextAlignment { get; set; } = TextAlignment.Left;

		public SponsorInfo Sponsor { get; set;  }

		public float SpaceBelow { get; set; } = 15;

		public string UnderlyingViewModelProviderId { get; set; }

		public float TitleFontSize { get; set; }

		public float SummaryFontSize { get; set; }

		public float LineSpacing { get; set; } = 10;

		/// <summary>
		/// Stores and returns the delegate unchanged through _commitUpdates. Assigning it calls
		/// nothing, so whoever holds it must invoke it.
		/// </summary>
		public System.Action CommitUpdates {
			get {
				return _commitUpdates;
			}
			set {
				_commitUpdates = value;

			}
		}
	}
}
