/*
 * Links a team to an assignment text and its pool-row name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class TeamAssignment
	{
		public int Id { get; set; }
		public TeamDTOBasic Team { get; set; }

		public string Assignment { get; set; }
		public string PoolRowName { get; set; }
	}
}
