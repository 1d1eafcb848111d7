/*
 * Signup count for one status, with an optional total and a priority.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp
{
	public class SignUpCountModel
	{
		public SignUpStatusModel SignUpStatus { get; set; }
		public int Count { get; set; }
		public int? TotalCount { get; set; }
		public int Priority { get; set; }
	}
}
