/*
 * Navigation request for "MatchRulesPage" carrying the row id, the pool id, the rules URL and
 * optionally a list of fixed rules.
 */
using static System.AppPageManager;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class MatchRulesPageRequest : PageRequest
    {
        public int PoolId { get; private set; }
        public int RowId { get; private set; }
        public string MatchRulesUrl { get; private set; }

        public List<RowExtraInfoDTO> FixedRules { get; private set; }

        public MatchRulesPageRequest(int rowId, int poolId, string matchRulesUrl) : base("MatchRulesPage")
        {
            this.RowId = rowId;
            this.PoolId = poolId;
            this.MatchRulesUrl = matchRulesUrl;
        }

        /// <summary>
        /// Only this overload fills FixedRules; with the three-argument constructor it stays null.
        /// </summary>
        public MatchRulesPageRequest(int rowId, int poolId, string matchRulesUrl, List<RowExtraInfoDTO> fixedRules) : base("MatchRulesPage")
        {
            this.RowId = rowId;
            this.PoolId = poolId;
            this.MatchRulesUrl = matchRulesUrl;
            this.FixedRules = fixedRules;
        }
    }
}
