/*
 * The named group that BookingType.Category points to.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class BookingTypeCategory
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
