/*
 * Pairs a MatchActivity with the referee type, its name and icon, and an optional Haulage value.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
	public class RefereeMatchActivity
	{
		public MatchActivity Match { get; set; }
		public int? Haulage { get; set; }
		public int RefereeTypeId { get; set; }
		public string RefereeTypeName { get; set; }
		public string RefereeTypeIconUrl { get; set; }
	}
}
