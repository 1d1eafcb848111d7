/*
 * Page header settings for a slim layout. They cover a layout style, title sizing and spacing,
 * accessory items and their vertical alignment. Lookups find child control configurations by
 * identifier, and some also filter by type.
 */
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using System.Linq;
using System.Collections.Generic;
using AlreTor.BLL.ControlConfiguration;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class SlimPageHeaderConfiguration : PageHeaderConfiguration
	{
		public enum LayoutStyle
		{
			Default, CenteredTitle, CenteredLabel
		}

		public bool IsMyFootBallMenu { get; set; } = false;
		public LayoutStyle Layout { get; set; } = LayoutStyle.Default;
		/// <summary>
		/// The title minimum height of 40, the text-only bottom padding of 15 and the title line
		/// spacing of 12 are only defaults. This class sets no units for them.
		/// </summary>
		public int TitleLabelMinHeight { get; set; } = 40;
		public int TextOnlyBottomPadding { get; set; } = 15;
		public List<ListItemAccessoryConfiguration> Accessories { get; set; } = new List<ListItemAccessoryConfiguration>();
		public Alignment AccessoriesVerticalAlignment { get; set; } = Alignment.Center;
		public int TitleLabelLineSpacing { get; set; } = 12;
		/// <summary>
		/// Because this property is init-only, its value can be set only in an object initializer
		/// or a constructor. It defaults to true.
		/// </summary>
		public bool TitleUpperCased { get; init; } = true;

		public SlimPageHeaderConfiguration() : base() { }


		/// <summary>
		/// Casts the first child whose Identifier matches to T. The cast throws if a child of
		/// another type has that identifier.
		/// </summary>
		public T GetChildControlConfiguration<T>(string identifier)
			where T : IControlConfiguration =>
				(T)ChildControlConfigurations.FirstOrDefault(x => x.Identifier == identifier);

		/// <summary>
		/// This lookup and the two typed lookups after it filter by type first and return null when
		/// nothing matches.
		/// </summary>
		public DropdownButtonConfiguration GetChildDropdownButtonConfiguration(string identifier) =>
			ChildControlConfigurations.FirstOrDefault(x => x is DropdownButtonConfiguration && x.Identifier == identifier) as DropdownButtonConfiguration;

		public FormCheckboxConfiguration GetChildFormCheckboxConfiguration(string identifier) =>
            ChildControlConfigurations.FirstOrDefault(x => x is FormCheckboxConfiguration && x.Identifier == identifier) as FormCheckboxConfiguration;

        public DropdownRangeButtonsConfiguration GetChildDropdownRangeButtonsConfiguration(string identifier) =>
            ChildControlConfigurations.FirstOrDefault(x => x is DropdownRangeButtonsConfiguration && x.Identifier == identifier) as DropdownRangeButtonsConfiguration;

    }
}
