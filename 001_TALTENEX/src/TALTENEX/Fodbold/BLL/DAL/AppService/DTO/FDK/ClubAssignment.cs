/*
 * Links a club to an assignment. Here the assignment is kept as a plain string, not as an
 * Assignment object.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
    public class ClubAssignment
    {
        public int Id { get; set; }
        public ClubModel Club { get; set; }
        public string Assignment { get; set; }
    }
}
