
/*
 * A person's contact details: postal address, Country object, e-mail and mobile number.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class PersonDTOContact
	{

		public string Address { get; set; }
		public string Zip { get; set; }
		public string City { get; set; }
		public Country Country { get; set; }
		public string Email { get; set; }
		public string CellPhone { get; set; }
	}
}
