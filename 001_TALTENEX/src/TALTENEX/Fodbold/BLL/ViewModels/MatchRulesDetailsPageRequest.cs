/*
 * Carries a rules URL to the page registered as "MatchRulesDetailsPage" when navigation to it is
 * requested.
 */
using static System.AppPageManager;


namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchRulesDetailsPageRequest : PageRequest
    {
        public string MatchRulesUrl { get; private set; }


        public MatchRulesDetailsPageRequest(string matchRulesUrl) : base("MatchRulesDetailsPage")
        {
            this.MatchRulesUrl = matchRulesUrl;
        }
    }
}
