namespace TALTENEX.Fodbold.BLL.ViewModels.SegmentViewModels
{
    /// <summary>
    /// One hit of a search bar's search; the search bar keeps the hits of its last search.
    /// </summary>
    public class SearchResult
    {
    }
}
