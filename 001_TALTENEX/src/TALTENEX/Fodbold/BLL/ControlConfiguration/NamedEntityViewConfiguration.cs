/*
 * Form control configuration that shows a NamedEntityModel, with MainImageShape defaulting to
 * Shape2D.Circle. The constructor sets only Identifier. UpdateView is left null, and the other
 * IControlConfiguration members keep their defaults.
 */
using TALTENEX.Fodbold.BLL.Model;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using System;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class NamedEntityViewConfiguration : FormControlConfiguration, IControlConfiguration
	{
		public NamedEntityViewConfiguration (string configIdentifier)
		{
			Identifier = configIdentifier;
		}

		public string Identifier { get; set; }

		public bool IsUIControlRenderedInForm { get; set; }

		public Action<bool> SetControlVisible { get; set; }

		public bool InitiallyHidden { get; set; }

		public AccessibilityElementInfo AccessibilityInfo { get; set; }

		public object Attachment { get; set; }

		public NamedEntityModel Model { get; set; }

		public Shape2D MainImageShape { get; set; } = Shape2D.Circle;

		public Action<NamedEntityModel> UpdateView { get; set; }
	}
}
