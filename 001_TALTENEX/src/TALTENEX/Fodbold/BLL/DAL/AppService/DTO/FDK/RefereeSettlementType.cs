
/*
 * A referee settlement type, as listed in PracticeMatchInit.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK
{
	public class RefereeSettlementType
	{
		public int Id { get; set; }
		public string Name { get; set; }
	}
}
