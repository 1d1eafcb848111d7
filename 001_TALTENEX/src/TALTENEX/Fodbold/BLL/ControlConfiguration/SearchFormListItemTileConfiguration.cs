/*
 * Obsolete search-form tile configuration. It holds a list of form controls, an expandable state
 * that starts collapsed, an optional action button group and header text that defaults to
 * "Filtrer". Two lookups find a control by its identifier.
 */
using System;
using System.Linq;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ControlConfiguration;


namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    [Obsolete("This class is part of the obsolete SearchFormListItem API " +
		"which will soon be removed. Use FormListItem API instead. " +
		"This class translates to FormListItemTileConfiguration.")]
    public class SearchFormListItemTileConfiguration : ListItemTileConfiguration
    {
        public AlreTor.BLL.ControlConfiguration.IControlConfiguration[] Controls { get; set; }
        public AlreTor.BLL.ExpandableState ExpandableState { get; set; } = AlreTor.BLL.ExpandableState.Collapsed;        
        public ButtonGroupConfiguration ActionButtonGroup { get; set; }        
        public string HeaderText { get; set; } = "Filtrer";
        public bool Collapsible { get; set; }
        public int BottomMargin { get; set; }

        public SearchFormListItemTileConfiguration(TileIdentifier identifier) : base(identifier) { }
        public SearchFormListItemTileConfiguration(TileIdentifier identifier, ColorInfo cellBackgroundColor)
           : base(identifier, cellBackgroundColor) { }

        /// <summary>
        /// Returns the first control whose Identifier matches, cast to T, and the default of T when
        /// nothing matches. The cast throws if the matched control is not a T. FirstOrDefault
        /// throws if Controls is null.
        /// </summary>
        public T GetControlConfiguration<T>(string identifier)
            where T : AlreTor.BLL.ControlConfiguration.IControlConfiguration =>
                (T)Controls.FirstOrDefault(x => x.Identifier == identifier);

        /// <summary>
        /// Filters by type before matching, so a control of another type with the same identifier
        /// is skipped, and null is returned instead of an exception.
        /// </summary>
        public DropdownButtonConfiguration GetDropdownButtonConfiguration(string identifier) =>
            Controls.FirstOrDefault(x => x is DropdownButtonConfiguration && x.Identifier == identifier) as DropdownButtonConfiguration;
    }    
}
