/*
 * Tab bar settings that add the IControlConfiguration members to the menu-control base. The
 * iOS-specific defaults live in the parameterless constructor, and the item constructor chains to
 * it.
 */
using System;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Accessibility;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.MenuControl;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class TabBarConfiguration : SSMenuControlTabBarConfiguration, IControlConfiguration
	{
		public TabBarConfiguration() : base()
		{
			 
			// Only on iOS: a red bar background and top and bottom expansion heights of 25 and
			// 100. On other platforms the base values stay in place.
			if(Global.AppPlatform == Platform.iOS)
			{
				BarBackgroundColor = StyleManager.AppColor.BackgroundRed.ColorInfo;
				TopExpansionHeight = 25;
				BottomExpansionHeight = 100;
			}
		}

		public TabBarConfiguration(params SSMenuControlItemModel[] itemModels) : this()
		{
			ItemModels = itemModels;
		}

		public string Identifier { get; set; }
		public bool IsUIControlRenderedInForm { get; set; }
		public Action<bool> SetControlVisible { get; set; }
		public bool InitiallyHidden { get; set; }
		public AccessibilityElementInfo AccessibilityInfo { get; set; }
		public object Attachment { get; set; }
	}
}
