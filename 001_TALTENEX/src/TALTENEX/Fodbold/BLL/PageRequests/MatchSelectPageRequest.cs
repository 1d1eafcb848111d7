/*
 * Opens the match selection page with a search context and a target match. The target match
 * defaults to 0 when the caller omits it.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.ViewModels;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class MatchSelectPageRequest : PageRequest
    {
        public MatchSelectViewModel.SearchContext SearchContext { get; private set; }
        public int TargetMatch { get; private set; }

        public MatchSelectPageRequest(MatchSelectViewModel.SearchContext searchContext, int targetMatch = 0) : base("MatchSelect")
        {
            SearchContext = searchContext;
            TargetMatch = targetMatch;
        }
    }
}
