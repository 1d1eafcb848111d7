/*
 * JSON shape for a sub-pool name plus its pool positions, which are read from the lPoolScore key.
 */
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.DTO
{
	public class SubPoolScoreDTO
	{
		public string SubPoolName { get; set; }

		[JsonProperty("lPoolScore")]
		public PoolPositionDTO[] PoolPositions { get; set; }
	}
}
