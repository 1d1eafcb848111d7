/*
 * A booking type in a category, flagging whether it targets players and whether a BookingVictim
 * must be chosen.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class BookingType
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public bool IsPlayer { get; set; }
		public bool IsVictimRequired { get; set; }
		public BookingTypeCategory Category { get; set; }
	}
}
