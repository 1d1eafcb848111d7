/*
 * A referee settlement, just an id and a name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class RefereeSettlement
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
