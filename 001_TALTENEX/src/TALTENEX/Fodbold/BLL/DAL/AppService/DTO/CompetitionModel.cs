/*
 * Plain data holder for one competition pool and row, with its organizer, stadium, match list and
 * information text; it does no parsing of its own.
 */
using System.Collections.Generic;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class CompetitionModel
    {
        public string OrganizerName { get; set; }

        public int PoolId { get; set; }

        public string PoolName { get; set; }

        public int RowId { get; set; }

        public string RowName { get; set; }

        public StadiumModel Stadium { get; set; }

        public List<MatchProgramModel> MatchList { get; set; }

        public string InformationText { get; set; }
    }
}
