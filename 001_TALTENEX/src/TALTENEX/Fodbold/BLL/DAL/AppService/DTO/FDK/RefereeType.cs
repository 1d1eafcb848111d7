/*
 * A referee type with an id, name and info text.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class RefereeType
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string InfoText { get; set; }
	}
}
