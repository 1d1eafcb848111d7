/*
 * A booking specification; BookingTypeId ties it to its BookingType.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class BookingSpecification
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public int BookingTypeId { get; set; }
	}
}
