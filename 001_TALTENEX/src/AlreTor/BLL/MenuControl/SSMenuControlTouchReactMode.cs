/*
 * Whether a menu control reacts to touches on the whole item or only its icon.
 */
namespace AlreTor.BLL.MenuControl;

public enum SSMenuControlTouchReactMode {
    Item,
    Icon
}
