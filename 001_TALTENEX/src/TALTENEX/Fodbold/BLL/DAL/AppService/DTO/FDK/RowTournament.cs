/*
 * Combines a gender, division, field type and level for the union given by UnionId.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class RowTournament
	{
		public PersonGender Gender { get; set; }
		public DivisionModel Division { get; set; }
		public FieldType FieldType { get; set; }
		public Level Level { get; set; }

		public int UnionId { get; set; }
	}
}
