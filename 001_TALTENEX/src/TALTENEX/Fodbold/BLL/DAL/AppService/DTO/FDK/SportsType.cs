/*
 * A sport type with a selection flag for pick lists.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class SportsType
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public bool IsSelected { get; set; }
	}
}
