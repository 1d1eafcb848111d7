/*
 * Settings for a list section header: title, colors, font, height and optional accessories, with
 * defaults taken from StyleManager styles. AddAccessory builds the accessory list on demand and
 * returns the same instance, so calls can be chained.
 */
using System.Collections.Generic;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Text;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class ListSectionHeaderConfiguration
	{
		public ListSectionHeaderConfiguration ()
		{
		}

		/// <summary>
		/// Sets only Title; every other property keeps its initializer.
		/// </summary>
		public ListSectionHeaderConfiguration (string title)
		{
			Title = title;
		}

		public string Title { get; set; }

		public float AccessoryWidth { get; set; } = 50;

		public bool RoundedTop { get; set; }

		public bool IgnoreTitle { get; set; }

		public ColorInfo BackgroundColorInfo { get; set; } = StyleManager.AppColor.BackgroundGray.ColorInfo;

		public ColorInfo BarColorInfo { get; set; } = StyleManager.AppColor.BackgroundGray.ColorInfo;

		public int Height { get; set; } = 40.Px();

		public MontserratFontWeight FontWeight { get; set; } = MontserratFontWeight.Bold;

		public float TextSize { get; set; } = StyleManager.AppFont.ListSectionHeader.Size;

		public AlreTor.BLL.TextAlignment TextAlignment { get; set; } = AlreTor.BLL.TextAlignment.Left;

		public ColorInfo TextColorInfo { get; set; } = StyleManager.AppColor.FootballBlack.ColorInfo;

		public List<ListItemAccessoryConfiguration> Accessories { get; set; }

		/// <summary>
		/// Creates Accessories on first use, so the list stays null until something is added and
		/// readers must handle null. Duplicates are kept in insertion order.
		/// </summary>
		public ListSectionHeaderConfiguration AddAccessory (ListItemAccessoryConfiguration accessory)
		{
			if (Accessories == null)
				Accessories = new List<ListItemAccessoryConfiguration> ();

			Accessories.Add (accessory);

			return this;
		}

		public int TopPadding { get; set; }
	}
}
