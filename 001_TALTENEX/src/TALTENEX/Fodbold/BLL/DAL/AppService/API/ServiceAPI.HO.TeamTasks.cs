/*
 * Lists the tasks that can be assigned for an activity within a team and club, by POSTing the
 * three ids as strings and parsing the reply into HOTeamTaskDTO items; returns null on parse
 * failure or any exception.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class HO
		{
			public static async Task<List<HOTeamTaskDTO>> GetHOActivityTeamTaskList(int activityId, Guid clubGuid, int teamId)
			{
				try
				{
					const string SP = "GetHOActivityTeamTaskList";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Activity", activityId.ToString());
					payload.AddItem("Team", teamId.ToString());
					// The key is "ClubId" but the value sent is the club Guid as a string, not a
					// numeric id.
					payload.AddItem("ClubId", clubGuid.ToString());

					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					var resultDTO = HOTeamTaskDTO.ParseList(response);
					// Uses ParseList and its Parsed flag.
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
