/*
 * Marker styles, dot or stroke, for showing which tab-bar item is selected.
 */
namespace AlreTor.BLL.MenuControl;

public enum SSMenuControlTabBarItemSelectionMarker {
    Dot,
    Stroke
}
