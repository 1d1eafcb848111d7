/*
 * Wraps two club-office service calls. Each one posts a keyed payload to a named service method,
 * logs the raw response with SSLogger and parses the reply into a list of DTOs. Both methods
 * return null when parsing fails and also when any exception is thrown, so the caller gets the
 * same value in both cases.
 */
namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.DAL.Remote.Service;

public static partial class ServiceAPI
{
	public static partial class ClubOffice
	{
		public static async Task<List<ClubActivityDTO>> GetClubActivityPersonList(long personId, HOTeamDTO team, System.Guid clubGuid, long playerPersonId = 0)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("GetClubActivityPersonList");
				var payload = new PostPayload();
				payload.AddItem("Person", personId.ToString());
				// Optional keys are sent only when they hold a value: a player person id above
				// zero, a non-null team (its Id is sent), and a club Guid other than Guid.Empty.
				// For example, playerPersonId 0 and team null send Person, plus Club if the Guid
				// is set.
				if (playerPersonId > 0)
				{
					payload.AddItem("PlayerPerson", playerPersonId.ToString());
				}
				if (team != null)
				{
					payload.AddItem("Team", team.Id);
				}
				if (clubGuid != System.Guid.Empty)
				{
					payload.AddItem("Club", clubGuid);
				}
				string result = await service.Post(payload);

				System.SSLogger.Log(result);

				ServiceResult<List<ClubActivityDTO>> serviceResult = ClubActivityDTO.ParseList(result);

                // The parsed result's Single is itself the whole list. If Parsed is false the
                // method returns null, not an empty list.
                if (serviceResult.Parsed)
					return serviceResult.Single;
				else
					return null;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Both keys are always sent as strings. activityId is not checked, so zero or negative ids
		/// reach the service unchanged.
		/// </summary>
		public static async Task<List<ClubActivityOrderLineDTO>> GetClubActivityOrderLinePersonList(long personId, int activityId)
		{
			try
			{
				ServiceProxy<string> service = new ServiceProxy<string>("GetClubActivityOrderLinePersonList");
				var payload = new PostPayload();
				payload.AddItem("Person", personId.ToString());
				payload.AddItem("Activity", activityId.ToString());
				string result = await service.Post(payload);

				System.SSLogger.Log(result);

				ServiceResult<List<ClubActivityOrderLineDTO>> serviceResult = ClubActivityOrderLineDTO.ParseList(result);

                if (serviceResult.Parsed)
					return serviceResult.Single;
				else
					return null;
			}
			catch
			{
				return null;
			}
		}
	}
}
