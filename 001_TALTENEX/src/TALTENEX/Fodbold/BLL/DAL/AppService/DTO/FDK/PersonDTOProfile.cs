/*
 * Groups the parts of a profile view: user account, person, contact details and player profile.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class PersonDTOProfile
	{
		public UserDTOProfile User { get; set; }
		public PersonModel Person { get; set; }
		public PersonDTOContact Contact { get; set; }
		public Profile Player { get; set; }
	}
}
