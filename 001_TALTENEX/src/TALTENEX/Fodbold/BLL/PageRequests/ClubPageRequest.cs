/*
 * Requests the club page for one club and names the tab it should open on.
 */
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class ClubPageRequest : PageRequest
    {
        public int ClubId { get; private set; }

        /// <summary>
        /// The club page's tabs, by index.
        /// </summary>
        public enum ShowTab
        {
            Teams = 0,
            Info = 1,
            Stadiums = 2,
            Contact = 3,
            Suspensions = 4
        }

        public ClubPageRequest(int clubId, int targetTabIndex) : base("ClubPage")
        {
            this.ClubId = clubId;
            // The tab index is stored as text with no range check. Passing (int)ShowTab.Stadiums
            // stores "2", and an index outside ShowTab is kept as it is.
            this.ChildPageIdentifier = targetTabIndex.ToString();
        }
    }
}
