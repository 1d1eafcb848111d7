/*
 * Reads and changes the people signed up to tasks on an activity through named service procedures.
 * Read calls send the activity id either as a GET request parameter or as a POST payload item, and
 * parse the reply with the DTO's own GetList. Write calls (delete, insert, update) return the raw
 * reply wrapped in a DBReturnDTO for the caller to inspect. Every call logs the raw reply to the
 * console and returns null on any exception, so callers must null-check before reading results.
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
			public static async Task<List<HOTeamActivityPersonTaskMembersDTO>> GetHOActivityTaskPersonMembers(int activityId)
			{
				try
				{
					const string SP = "GetHOActivityTaskPersonMembers";

					var service = new ServiceProxy<string>(SP);
					service.AddRequestParameter(activityId);

					var response = await service.Get();
					System.Console.WriteLine(response);

					// Turning the body into a list is left entirely to the DTO's GetList; this
					// method adds no Parsed check of its own.
					return HOTeamActivityPersonTaskMembersDTO.GetList(response);
				}
				catch
				{
					return null;
				}
			}

			public static async Task<List<HOTeamTaskDTO>> GetHOActivityTaskList(int activityId)
			{
				try
				{
					const string SP = "GetHOActivityTaskList";

					var service = new ServiceProxy<string>(SP);
					service.AddRequestParameter(activityId);

					var response = await service.Get();
					System.Console.WriteLine(response);

					return HOTeamTaskDTO.GetList(response);
				}
				catch
				{
					return null;
				}
			}

			/// <summary>
			/// Despite the Get prefix this runs the "DeleteHOActivityTaskPerson" procedure; the
			/// delete is requested with a GET call.
			/// </summary>
			public static async Task<DBReturnDTO> GetDeleteHOActivityTaskPerson(long teamActivityTaskPersonId, int userId, bool isCoach)
			{
				try
				{
					const string SP = "DeleteHOActivityTaskPerson";

					var service = new ServiceProxy<string>(SP);
					service.AddRequestParameter(teamActivityTaskPersonId.ToString());
					service.AddRequestParameter(userId.ToString());
					// The three values go as strings in this order; bool.ToString gives "True" or
					// "False".
					service.AddRequestParameter(isCoach.ToString());

					var response = await service.Get();
					System.Console.WriteLine(response);

					// The DBReturnDTO is returned whether or not it parsed, so the caller must
					// check it; only an exception gives null.
					return new DBReturnDTO(response);
				}
				catch
				{
					return null;
				}
			}


			public static async Task<List<HOTeamActivityTaskPersonDTO>> GetHOActivityTaskPersonList(int activityId)
			{
				try
				{
					const string SP = "GetHOActivityTaskPersonList";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Activity", activityId);

					// Unlike the GET reads above, the activity id goes in a POST payload under the
					// key "Activity".
					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					return HOTeamActivityTaskPersonDTO.GetList(response);
				}
				catch
				{
					return null;
				}
			}

			/// <summary>
			/// Inserts one task sign-up. Most values are sent as strings, booleans as
			/// "True"/"False". The overload below takes the same values plus a seat count.
			/// </summary>
			public static async Task<DBReturnDTO> InsertHOActivityTaskPerson(int activityId,
				long personId, string personFirstName, string personLastName,
				int userId, int teamTaskId, int teamPersonId,
				string comment, bool isSubscribed, bool isSelected, bool hideSelection, bool isCoach, long loggedInPersonId, int teamId, int clubId)
			{
				try
				{
					const string SP = "InsertHOActivityTaskPerson";

					var service = new ServiceProxy<string>(SP);
					var payload = new PostPayload();
					payload.AddItem("Activity", activityId.ToString());
					payload.AddItem("Person", personId.ToString());
					payload.AddItem("PersonFirstName", personFirstName);
					payload.AddItem("PersonLastName", personLastName);
					payload.AddItem("User", userId.ToString());
					payload.AddItem("TeamTask", teamTaskId.ToString());
					payload.AddItem("TeamPerson", teamPersonId.ToString());
					payload.AddItem("IsSubscriped", isSubscribed.ToString());
					payload.AddItem("HideSelection", hideSelection.ToString());
					payload.AddItem("IsSelected", isSelected.ToString());
					payload.AddItem("IsCoach", isCoach.ToString());
					// Free text is base64url-encoded so characters such as &, / or line breaks
					// reach the server intact; the server must decode it.
					payload.AddItem("Comment", comment.ToBase64UrlEncoded());
					// These three are added as numbers, not strings like the items above.
					payload.AddItem("UserPerson", loggedInPersonId);
					payload.AddItem("Team", teamId);
					payload.AddItem("Club", clubId);

					var response = await service.Post(payload);
					System.Console.WriteLine(response);

					return new DBReturnDTO(response);
				}
				catch
				{
					return null;
				}
			}

            /// <summary>
            /// Same payload as the overload above plus "CarSeats"; the seat count is nullable, so a
            /// caller may pass null for no value.
            /// </summary>
            public static async Task<DBReturnDTO> InsertHOActivityTaskPerson(int activityId,
                long personId, string personFirstName, string personLastName,
                int userId, int teamTaskId, int teamPersonId,
                string comment, bool isSubscribed, bool isSelected, bool hideSelection, bool isCoach, long loggedInPersonId, int teamId, int clubId , int? carSeats)
            {
                try
                {
                    const string SP = "InsertHOActivityTaskPerson";

                    var service = new ServiceProxy<string>(SP);
                    var payload = new PostPayload();
                    payload.AddItem("Activity", activityId.ToString());
                    payload.AddItem("Person", personId.ToString());
                    payload.AddItem("PersonFirstName", personFirstName);
                    payload.AddItem("PersonLastName", personLastName);
                    payload.AddItem("User", userId.ToString());
                    payload.AddItem("TeamTask", teamTaskId.ToString());
                    payload.AddItem("TeamPerson", teamPersonId.ToString());
                    payload.AddItem("IsSubscriped", isSubscribed.ToString());
                    payload.AddItem("HideSelection", hideSelection.ToString());
                    payload.AddItem("IsSelected", isSelected.ToString());
                    payload.AddItem("IsCoach", isCoach.ToString());
                    payload.AddItem("Comment", comment.ToBase64UrlEncoded());
                    payload.AddItem("UserPerson", loggedInPersonId);
                    payload.AddItem("Team", teamId);
                    payload.AddItem("Club", clubId);
                    // How a null seat count is written into the body is decided by
                    // PostPayload.AddItem.
                    payload.AddItem("CarSeats", carSeats);

                    var response = await service.Post(payload);
                    System.Console.WriteLine(response);

                    return new DBReturnDTO(response);
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Updates an existing sign-up found by its own id. The payload has no TeamTask,
            /// TeamPerson or subscription items, so it changes only the fields listed below.
            /// </summary>
            public static async Task<DBReturnDTO> UpdateHOActivityTaskPerson(int teamActivityTaskPersonId, int activityId, string activityName, long personId, string personFirstName, string personLastName, int userId, bool hideSelection, bool isSelected, bool isCoach, string comment, long loggedInPersonId, int teamId, int clubId, int? carSeats)
            {
                try
                {
                    const string SP = "UpdateHOActivityTaskPerson";

                    var service = new ServiceProxy<string>(SP);
                    var payload = new PostPayload();
                    // The sign-up row id is sent as "Id", ahead of the same activity and person
                    // items used on insert.
                    payload.AddItem("Id", teamActivityTaskPersonId.ToString());
                    payload.AddItem("Activity", activityId.ToString());
                    payload.AddItem("Person", personId.ToString());
                    payload.AddItem("PersonFirstName", personFirstName);
                    payload.AddItem("PersonLastName", personLastName);
                    payload.AddItem("User", userId.ToString());
                    payload.AddItem("HideSelection", hideSelection.ToString());
                    payload.AddItem("IsSelected", isSelected.ToString());
                    payload.AddItem("IsCoach", isCoach.ToString());
                    // Encoded the same way as on insert so both calls store comments in one
                    // format.
                    payload.AddItem("Comment", comment.ToBase64UrlEncoded());
                    payload.AddItem("UserPerson", loggedInPersonId);
                    payload.AddItem("Team", teamId);
                    payload.AddItem("Club", clubId);
                    payload.AddItem("CarSeats", carSeats);

                    var response = await service.Post(payload);
                    System.Console.WriteLine(response);

                    return new DBReturnDTO(response);
                }
                catch
                {
                    return null;
                }
            }
        }
	}
}
