/*
 * Match timing split into a day-or-date text and a time text.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class MatchTime
	{
		public string DayOrDate { get; set; }
		public string Time { get; set; }
	}
}
