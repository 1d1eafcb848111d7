/*
 * Loads one team board message by id with a POST and returns it, or null if the reply cannot be
 * parsed or the call throws.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class HO
		{
			public static async Task<TeamBoardMessageDTO> GetTeamBoardMessage(int id)
			{
				try
				{
					const string SP = "GetTeamBoardMessage";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Id", id);

					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					var resultDTO = TeamBoardMessageDTO.ParseSingle(response);
					// Single is read only after Parsed is true.
					return resultDTO.Parsed ? resultDTO.Single : null;
				}
				catch
				{
					return null;
				}
			}
		}
	}
}
