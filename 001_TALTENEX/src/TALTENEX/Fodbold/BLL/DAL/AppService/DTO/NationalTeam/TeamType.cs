/*
 * Plain data holder pairing a numeric Id with a display Name for a team type.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.NationalTeam
{
	public class TeamType
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
