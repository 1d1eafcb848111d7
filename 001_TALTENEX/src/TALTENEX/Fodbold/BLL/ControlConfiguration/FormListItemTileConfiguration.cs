/*
 * A list tile that holds a form: an array of control configurations plus lookup helpers, an action
 * button group, expand and collapse settings, and header text. The tile identifier defaults to
 * FormListItem unless one is given.
 */
using System;
using System.Linq;

using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;
using AlreTor.BLL.Drawing;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
	public class FormListItemTileConfiguration : ListItemTileConfiguration
	{
		public FormListItemTileConfiguration() : base( TileIdentifier.FormListItem ) { }

		public FormListItemTileConfiguration( ColorInfo cellBackgroundColor ) : base( TileIdentifier.FormListItem, cellBackgroundColor ) { }

		public FormListItemTileConfiguration( TileIdentifier identifier ) : base( identifier ) { }

		public FormListItemTileConfiguration( TileIdentifier identifier, ColorInfo cellBackgroundColor ) : base( identifier, cellBackgroundColor ) { }

		// MARK: Public
		public IControlConfiguration[] Controls { get; set; }

		/// <summary>
		/// Finds the first control with this identifier. If none is found, the result is null for
		/// class types. If the match is of another type, the cast throws InvalidCastException. A
		/// null Controls array makes FirstOrDefault throw.
		/// </summary>
		public T GetControlConfiguration<T>(string identifier) where T : IControlConfiguration
		{
			return ( T )Controls.FirstOrDefault( x => x.Identifier == identifier );
		}

		/// <summary>
		/// Matches the exact runtime type only, so subclasses are left out. For example, radio
		/// buttons are not returned when asking for FormCheckboxConfiguration.
		/// </summary>
		public IControlConfiguration[] GetControlConfigurations<T>() where T : IControlConfiguration
		{
			return Controls.Where( x => x.GetType() == typeof( T ) )?.ToArray();
		}

		/// <summary>
		/// Checks the type and the identifier together, so a control of a different type with the
		/// same identifier gives null instead of throwing.
		/// </summary>
		public DropdownButtonConfiguration GetDropdownButtonConfiguration(string identifier)
		{
			return Controls.FirstOrDefault( x => x is DropdownButtonConfiguration c && c.Identifier == identifier ) as DropdownButtonConfiguration;
		}

		public TextInputConfiguration GetTextInputConfiguration(string identifier)
		{
			return Controls.FirstOrDefault( x => x is TextInputConfiguration c && c.Identifier == identifier ) as TextInputConfiguration;
		}

		public ButtonGroupConfiguration ActionButtonGroup { get; set; }

		/// <summary>
		/// Tiles start collapsed.
		/// </summary>
		public ExpandableState ExpandableState { get; set; } = ExpandableState.Collapsed;

		public bool ToggleExpandebleState { get; set; }

		public bool Collapsible { get; set; }

		/// <summary>
		/// When no header is set, it defaults to the shared filters text.
		/// </summary>
		public string HeaderText { get; set; } = TXT.Filters;

		public int BottomMargin { get; set; }

		// MARK: Action
		public Action<ExpandableState> SetExpandebleState { get; set; }

		public Action OnExpand { get; set; }
	}
}
