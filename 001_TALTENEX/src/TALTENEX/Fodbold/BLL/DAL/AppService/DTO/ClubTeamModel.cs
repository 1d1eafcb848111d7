/*
 * Plain holder linking a team to its row, pool and division names, with no base type, parsing or
 * behaviour.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
    public class ClubTeamModel
    {
        public int TeamId { get; set; }
        public string TeamName { get; set; }
        public string RowName { get; set; }
        public int PoolId { get; set; }
        public string PoolName { get; set; }
        public string DivisionName { get; set; }

        public ClubTeamModel()
        {
            
        }
    }
}
