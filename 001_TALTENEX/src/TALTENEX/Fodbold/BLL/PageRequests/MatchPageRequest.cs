/*
 * Identifies the match page to open by match id and pool id, optionally narrowed to a single team.
 */
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;

namespace TALTENEX.Fodbold.BLL.PageRequests
{
    public class MatchPageRequest : PageRequest
    {
        public int MatchId { get; set; }
        public int PoolId { get; set; }
        /// <summary>
        /// Nullable so that "no team given" stays distinct from a team id of 0. Only the
        /// three-argument constructor assigns it.
        /// </summary>
        public int? TeamId { get; set; }

        public MatchPageRequest() : base("MatchPage")
        {
        }

        public MatchPageRequest(int matchId, int poolId) : this()
        {
            MatchId = matchId;
            PoolId = poolId;
        }

        /// <summary>
        /// Chains through the two-argument constructor, which chains to the parameterless one.
        /// </summary>
        public MatchPageRequest(int matchId, int poolId, int teamId) : this(matchId, poolId)
        {
            TeamId = teamId;
        }
    }
}
