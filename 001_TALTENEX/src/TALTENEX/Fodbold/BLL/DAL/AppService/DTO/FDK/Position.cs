/*
 * A playing position: ID and display name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class Position
	{
		public int ID { get; set; }
		public string Name { get; set; }
	}
}
