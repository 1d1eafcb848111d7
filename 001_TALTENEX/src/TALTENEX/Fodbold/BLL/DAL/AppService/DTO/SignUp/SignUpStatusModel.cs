/*
 * Signup status with Id, name and confirmation details.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp
{
	public class SignUpStatusModel
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public bool? IsConfirmed { get; set; }

		public string ConfirmedText { get; set; }

		/// <summary>
		/// Kind is recomputed from Id through ToEnum on each read.
		/// </summary>
		public SignUpStatusKind Kind => Id.ToEnum<SignUpStatusKind>();
	}
}
