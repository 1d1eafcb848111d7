/*
 * Data holder for an indoor referee assignment: row, pool, stadium and field, a time range kept as
 * strings, a match count, an optional Haulage, and the referee type with its name and icon.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
	public class RefereeIndoorActivity
	{
		public string RowName { get; set; }
		public string PoolName { get; set; }
		public string StadiumName { get; set; }
		public string FieldName { get; set; }
		public string TimeFrom { get; set; }
		public string TimeTo { get; set; }
		public int MatchCount { get; set; }
		public int? Haulage { get; set; }
		public int RefereeTypeId { get; set; }
		public string RefereeTypeName { get; set; }
		public string RefereeTypeIconUrl { get; set; }
	}
}
