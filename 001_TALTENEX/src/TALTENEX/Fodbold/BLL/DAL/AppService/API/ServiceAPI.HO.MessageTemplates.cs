/*
 * Fetches team message templates from the service: a list for a team and club, or one template
 * picked by id and standard flag within a team, club and activity. Both POST named payload items,
 * parse the reply with the DTO's ParseList or ParseSingle, and return null when parsing fails or
 * any exception is thrown.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class HO
		{
			public static async Task<List<TeamActivityTemplateTextDTO>> GetHOMessageTemplateList(int teamId, Guid clubGuid)
			{
				try
				{
					const string SP = "GetHOMessageTemplateList";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Team", teamId);
					// The club is identified by its Guid here, added as a Guid, not as a string.
					payload.AddItem("ClubGuid", clubGuid);

					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					var resultDTO = TeamActivityTemplateTextDTO.ParseList(response);
					return resultDTO.Parsed ? resultDTO.List : null;
				}
				catch
				{
					return null;
				}
			}

			public static async Task<TeamActivityTemplateTextDTO> GetHOMessageTemplate(int id, bool isStandard, int teamId, Guid clubGuid, int activityId)
			{
				try
				{
					const string SP = "GetHOMessageTemplate";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Id", id);
					// IsStandard goes with Id, so the same id can point to a standard template or
					// a team one.
					payload.AddItem("IsStandard", isStandard);
					payload.AddItem("Team", teamId);
					payload.AddItem("ClubGuid", clubGuid);
					payload.AddItem("Activity", activityId);

					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					var resultDTO = TeamActivityTemplateTextDTO.ParseSingle(response);
					// Parsed guards Single, so an unreadable reply gives null.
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
