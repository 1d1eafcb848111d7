/*
 * Minimal team data: ID, name and logo URL.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class TeamDTOBasic
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public string LogoUrl { get; set; }
	}
}
