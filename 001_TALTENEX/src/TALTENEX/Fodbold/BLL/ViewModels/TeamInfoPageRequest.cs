/*
 * Builds a request for the "TeamInfoPage" page that carries team and pool ids and a tab index.
 */
using static System.AppPageManager;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
	public class TeamInfoPageRequest : PageRequest
	{
		public int TeamId { get; private set; }
		public int PoolId { get; private set; }

		public TeamInfoPageRequest(int teamId, int poolId, int targetTabIndex) : base("TeamInfoPage")
		{
			TeamId = teamId;
			PoolId = poolId;
			// Stored as text, so tab index 2 becomes "2".
			ChildPageIdentifier = targetTabIndex.ToString();
		}
	}
}
