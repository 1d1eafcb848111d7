/*
 * A referee assigned to a match, with a decimal PersonId and the referee type's id and name.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class MatchReferee
	{
		public decimal PersonId { get; set; }
		public string PersonName { get; set; }
		public int RefereeTypeId { get; set; }
		public string RefereeTypeName { get; set; }
	}
}
