/*
 * Asks the remote service whether a person may use or coaches a given activity, and turns the
 * reply into a result the caller can test. The first call POSTs activity and person as named
 * payload items and returns a success flag plus a message. The second sends the same two ids as
 * request parameters through GET and returns a ServiceResult wrapping the DBReturnDTO. Both log
 * the raw reply to the console, read it through DBReturnDTO, and catch every exception instead of
 * throwing.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
	public static partial class ServiceAPI
	{
		public static partial class HO
		{
			public static async Task<(bool, string)> GetHOHasAccessToActivity(int activityId, long personId)
			{
				try
				{
					const string SP = "GetHOHasAccessToActivity";

					var service = new ServiceProxy<string>(SP);

					var payload = new PostPayload();
					payload.AddItem("Activity", activityId);
					payload.AddItem("Person", personId);

					var response = await service.Post(payload);
					System.Console.WriteLine(response);
					var resultDTO = new DBReturnDTO(response);
					// Parsed is checked first because IsSuccess and Message only mean something
					// when the raw reply could be read.
					if (resultDTO.Parsed)
					{
						return (resultDTO.IsSuccess, resultDTO.Message);
					}
					// The body was received but could not be read, so the message is the text
					// looked up under the key response_parse_error, not the server's own message.
					return (false, TXT.Get("response_parse_error"));
				}
				catch (Exception e)
				{
					// Any failure becomes (false, exception message), so callers test the flag and
					// never need their own try/catch.
					return (false, e.Message);
				}
			}

			public static async Task<ServiceResult<DBReturnDTO>> GetIsActivityCoach(int activityId, long personId)
			{
				try
				{
					const string SP = "GetIsActivityCoach";

					var service = new ServiceProxy<string>(SP);

					// The ids are added as strings in a fixed order, activity first, then person.
					service.AddRequestParameter(activityId.ToString());
					service.AddRequestParameter(personId.ToString());

					var response = await service.Get();
					System.Console.WriteLine(response);

					var resultDTO = new DBReturnDTO(response);
					if (resultDTO.Parsed)
					{
						return new ServiceResult<DBReturnDTO>(resultDTO);
					}
					// An unreadable reply is reported as a ServiceResponseParseException inside a
					// failed result, unlike the tuple call above, which returns a text message.
					return new ServiceResult<DBReturnDTO>(false, new ServiceResponseParseException());
				}
				catch (Exception e)
				{
					return new ServiceResult<DBReturnDTO>(false, e);
				}
			}


		}
	}
}
