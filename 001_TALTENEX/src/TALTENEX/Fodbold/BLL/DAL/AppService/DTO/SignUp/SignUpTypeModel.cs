/*
 * Signup type as a plain Id and Name pair.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp
{
	public class SignUpTypeModel
	{
		public int Id { get; set; }

		public string Name { get; set; }
	}
}
