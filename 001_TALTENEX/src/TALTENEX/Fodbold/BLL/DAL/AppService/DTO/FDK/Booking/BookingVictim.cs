/*
 * A selectable victim whose Id fills Booking.BookingVictimId.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class BookingVictim
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
