/*
 * A bookable person, with IsPlayer marking players.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class BookingPerson
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool IsPlayer { get; set; }
	}
}
