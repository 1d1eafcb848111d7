/*
 * Contract for a flexible-scroll header view with a settable flag marking it stickable.
 */
namespace AlreTor.BLL.FlexibleScroll;

public interface IFlexibleScrollHeaderStickableView {
    bool IsStickable { get; set; }
}
