/*
 * Reads activity comments, a person's teams and a team's members from named service procedures.
 * Each call sends its ids as GET request parameters in a fixed order, logs the raw reply, parses
 * it with the DTO's ParseList and returns the list only when Parsed is true. Any parse failure or
 * exception gives null. The member list call passes the caller's team role to the parser, not to
 * the service.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL;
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
			public static async Task<List<HOTeamCommentDTO>> GetHOCommentList(int activityId, long personId, bool includePrivate)
			{
				try
				{
					const string SP = "GetHOCommentList";

					var service = new ServiceProxy<string>(SP);
					service.AddRequestParameter(activityId.ToString());
					service.AddRequestParameter(personId.ToString());
					// All three values go as strings; the flag is "True" or "False" and controls
					// whether private comments are included.
					service.AddRequestParameter(includePrivate.ToString());

					var response = await service.Get();
					System.Console.WriteLine(response);

					var resultDTO = HOTeamCommentDTO.ParseList(response);
					return resultDTO.Parsed ? resultDTO.List : null;
				}
				catch
				{
					return null;
				}
			}

			public static async Task<List<HOTeamDTO>> GetHOTeams(long personId)
			{
				try
				{
					const string SP = "GetHOTeams";

					var service = new ServiceProxy<string>(SP);

					// The person id is added as a number, not converted to a string first.
					service.AddRequestParameter(personId);

					var response = await service.Get();
					System.Console.WriteLine(response);

					var resultDTO = HOTeamDTO.ParseList(response);
					return resultDTO.Parsed ? resultDTO.List : null;
				}
				catch
				{
					return null;
				}
			}

			/// <summary>
			/// The team role is not sent to the service; it is only handed to
			/// HOTeamMemberDTO.ParseList when the reply is read.
			/// </summary>
			public static async Task<List<HOTeamMemberDTO>> GetHOTeamMemberList(Guid clubId, int teamId, HOTeamDTO.TeamRole teamRole)
			{
				try
				{
					const string SP = "GetHOTeamMemberList";

					var service = new ServiceProxy<string>(SP);
					service.AddRequestParameter(clubId.ToString());
					// The club Guid goes as a string and the team id as a number, in this order.
					service.AddRequestParameter(teamId);
					var response = await service.Get();
					System.Console.WriteLine(response);

					// The role given by the caller is passed to ParseList together with the raw
					// reply.
					var resultDTO = HOTeamMemberDTO.ParseList(response, teamRole);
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
