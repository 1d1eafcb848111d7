/*
 * Names the stadium, row and pool of a stadium round activity.
 */
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity
{
	public class StadiumRoundActivity
	{
		public string StadiumName { get; set; }
		public string RowName { get; set; }
		public string PoolName { get; set; }
	}
}
