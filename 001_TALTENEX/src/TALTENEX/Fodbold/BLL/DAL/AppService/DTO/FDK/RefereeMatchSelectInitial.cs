/*
 * Start settings for referee match selection: maximum and default distance and a spinner text.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class RefereeMatchSelectInitial
	{
		public int MaxDistance { get; set; }
		public int DefaultDistance { get; set; }
		public string SpinnerText { get; set; }
	}
}
