/*
 * A user account's name, ID and the decimal PersonID it belongs to.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class UserDTOProfile
	{
		public string UserName { get; set; }
		public int ID { get; set; }
		public decimal PersonID { get; set; }
	}
}
