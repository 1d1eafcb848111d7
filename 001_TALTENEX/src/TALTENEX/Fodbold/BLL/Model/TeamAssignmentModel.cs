using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.Model
{
    /// <summary>
    /// The roles a person holds on one team, with the pool row the team plays in.
    /// </summary>
    public class TeamAssignmentModel
    {
        public TeamDTOBasic Team { get; set; }
        public List<Assignment> Assignments { get; set; }
        public string PoolRowName { get; set; }
    }
}
