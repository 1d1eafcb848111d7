/*
 * Ways a menu control can lay out its items: fill, wrap or fixed width.
 */
namespace AlreTor.BLL.MenuControl;

public enum SSMenuControlItemsDistributionMode {
    Fill,
    Wrap,
    FixedWidth
}
