using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class HO
		{
			/// <summary>
			/// A team's board messages as the person sees them (IsNew per person). Null on any failure.
			/// </summary>
			public static async Task<List<TeamBoardMessageDTO>> GetTeamBoardMessages(int teamId, long personId)
			{
				try
				{
					const string SP = "GetTeamBoardMessages";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Team", teamId);
					payload.AddItem("Person", personId);

					var response = await service.Post(payload);

					var resultDTO = TeamBoardMessageDTO.ParseList(response, out _);
					return resultDTO.Parsed ? resultDTO.List : null;
				}
				catch
				{
					return null;
				}
			}

			/// <summary>
			/// The comments on one board message, oldest first as the server sends them. Null on any failure.
			/// </summary>
			public static async Task<List<TeamBoardMessageCommentDTO>> GetTeamBoardMessageComments(int messageId)
			{
				try
				{
					const string SP = "GetTeamBoardMessageComments";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("TeamBoardMessage", messageId);

					var response = await service.Post(payload);

					var resultDTO = TeamBoardMessageCommentDTO.ParseList(response, out _);
					return resultDTO.Parsed ? resultDTO.List : null;
				}
				catch
				{
					return null;
				}
			}
		}
	}
}
