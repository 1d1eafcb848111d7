/*
 * Pairs a search context with a flag that says whether the context is multidimensional, and
 * supplies a default set of five such pairings.
 */
using TALTENEX.Fodbold.BLL.ViewModels;

namespace TALTENEX.Fodbold.BLL.ControlConfiguration
{
    public class SearchContextConfiguration
    {
        public SearchViewModel.SearchContext SearchContext { get; set; }

        public bool IsMultidimensional { get; set; }

        /// <summary>
        /// A new array is built on every read, so a caller can change the returned items without
        /// affecting later reads. Club, Row and Stadium are not multidimensional; LiveMatch and
        /// Match are.
        /// </summary>
        public static SearchContextConfiguration[] Defaults => new[]
        {
            new SearchContextConfiguration(SearchViewModel.SearchContext.Club, false),
            new SearchContextConfiguration(SearchViewModel.SearchContext.Row, false),
            new SearchContextConfiguration(SearchViewModel.SearchContext.LiveMatch, true),
            new SearchContextConfiguration(SearchViewModel.SearchContext.Match, true),
            new SearchContextConfiguration(SearchViewModel.SearchContext.Stadium, false),
        };

        public SearchContextConfiguration() {}

        public SearchContextConfiguration(SearchViewModel.SearchContext searchContext)
        {
            SearchContext = searchContext;
        }

        public SearchContextConfiguration(SearchViewModel.SearchContext searchContext, bool multidimensional)
        {
            SearchContext = searchContext;
            IsMultidimensional = multidimensional;
        }
    }    
}
