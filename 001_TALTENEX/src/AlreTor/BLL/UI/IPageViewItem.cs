namespace AlreTor.BLL.UI;

/// <summary>
/// Contract for data item to be added to a pager (<see cref="IPageView" />).
/// </summary>
public interface IPageViewItem
{
    /// <summary>
    /// Invoked by control to get the presentation `view` for this data item.
    /// Pager controls may call this multiple times over, so it is advisable to cache this resulting presentation view.
    /// </summary>
    void RenderView();
}
