/*
 * Contract letting a flexible-scroll pager child carry its own settable pager index.
 */
namespace AlreTor.BLL.FlexibleScroll;

public interface IFlexibleScrollPagerChild {
    int PagerChildIndex { get; set; }
}
