/*
 * Carries one booking registered for a match: where it happened (match, pool, team, minute), who
 * was booked, the type, specification and victim ids chosen from this namespace's lookup classes,
 * a comment, the QName, QProvoked, QAdmolition and QIsSubstitute flags and the registering user.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK.Booking
{
	public class Booking
	{
		public int MatchId { get; set; }
		public int PoolId { get; set; }
		public int TeamId { get; set; }
		public string EmailCopy { get; set; }
		public int BookingPersonTypeId { get; set; }
		public int BookingTypeId { get; set; }
		public int BookingSpecificationId { get; set; }
		/// <summary>
		/// A plain int, so it defaults to 0 when not set; there is no null.
		/// </summary>
		public int BookingVictimId { get; set; }
		public int Minute { get; set; }
		public string PersonName { get; set; }
		public long PersonId { get; set; }
		public string Comment { get; set; }
		public bool QName { get; set; }
		public bool QProvoked { get; set; }
		public bool QAdmolition { get; set; }
		public bool QIsSubstitute { get; set; }
		public int UserId { get; set; }
	}
}
