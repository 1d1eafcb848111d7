namespace AlreTor.BLL.UI;

/// <summary>
/// Contract for a custom-defined page control, displaying a set of single views of the same type, using a pager interface
/// </summary>
public interface IPageView
{
    /// <summary>
    /// Gets the total number of pages in this control
    /// </summary>
    int TotalPages { get; }

    /// <summary>
    /// Gets or sets the current page index.
    /// Setting the value will change the view and scroll to the requested page
    /// </summary>
    int CurrentPageIndex { get; set; }

    /// <summary>
    /// Minimum number of pages necessary to display the page indicator
    /// </summary>
    int PageIndicatorMinimum { get; set; }


    /// <summary>
    /// When true, pages after the current one are removed when the user navigates back, so that
    /// forward pages are rebuilt.
    /// </summary>
    bool RemovePagesOnBackwardNavigation { get; set; }


    /// <summary>
    /// When false, pages change only by setting CurrentPageIndex in code.
    /// </summary>
    bool SwipeEnabled { get; set; }

    /// <summary>
    /// The pager orientation
    /// </summary>
    Orientation Orientation { get; }

    /// <summary>
    /// Pages are appended at the end and removed from the end only, so earlier page indices stay
    /// stable.
    /// </summary>
    void AddItem(IPageViewItem item);
    void RemoveLastItem();
}
