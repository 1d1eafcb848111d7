/*
 * Navigation request for the club page. It carries the club id and passes the tab index as a
 * string child identifier, so tab 2 becomes "2".
 */
namespace TALTENEX.Fodbold.BLL.ViewModels.Club
{
    using static global::System.AppPageManager;

    public class ClubPageRequest : PageRequest
    {
        public int ClubId { get; private set; }

        public ClubPageRequest(int clubId, int targetTabIndex)
            : base("ClubPage")
        {
            this.ClubId = clubId;

            this.ChildPageIdentifier = targetTabIndex.ToString();
        }
    }
}
