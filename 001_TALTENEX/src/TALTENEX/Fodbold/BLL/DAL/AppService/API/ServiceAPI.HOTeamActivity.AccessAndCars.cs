/*
 * Calls the remote web API's TeamActivity endpoints for an activity's person and member-group
 * access lists, its tasks, car-seat and passenger settings, a person's absences, team visits and
 * conflict data. Each method builds a fresh ServiceProxy from ServiceAPI.ApiMethod and
 * Lib.TaltenexWebApi, adds its arguments as query-string parameters, sends one GET, POST or DELETE
 * and parses the reply into a model or status type. No state is kept between calls; most methods
 * read the current device from Lib.AppResources and some read the signed-in user's ID from
 * AuthorizationUtils.LocalUser. Reads swallow any exception and return null, while writes turn an
 * exception into a DBReturnStatus or DBReturnDTO instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
   public static partial class ServiceAPI
   {
     public static partial class HOTeamActivity
     {
        /// <summary>
        /// Fetches the persons who have access to one activity, sorted ascending by
        /// Person.FullName(). Returns null when the parsed result is not marked Parsed, or when
        /// anything inside the try throws, the sort included, so callers must read null as failure
        /// and not as an empty list.
        /// </summary>
        public static async Task<List<TeamMemberModel>> GetTeamActivityPersonAccessList(int teamId, Guid clubGuid, int teamActivityId)
        {
            try
            {
                // A new proxy is made on each call, so the parameters added below belong to this
                // request only.
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "GetTeamActivityPersonAccessList"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamId", teamId);
				proxy.AddQueryStringParameter("clubId", clubGuid);
                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);

				// The device ID is read on every call; if GetDevice throws, the empty catch
				// swallows it and the method returns null.
				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Get();

				// The reply is parsed as a list and wrapped in ServiceResult, whose Parsed flag
				// picks between the sorted list and null on the next line.
				ServiceResult<TeamMemberModel> serviceResult = new ServiceResult<TeamMemberModel>(proxy.ParseResponse<List<TeamMemberModel>>(result));

				return serviceResult.Parsed ? serviceResult.ListOrDefault.OrderBy(x => x.Person.FullName()).ToList() : null;

			}
			catch 
            { 
            }

            // Reached only after a swallowed exception; the success path returns above.
            return null;
        }
        
        /// <summary>
        /// Grants one person access to an activity. The person ID arrives as a long and is sent as
        /// a decimal, matching the decimal person IDs other methods here send; the conversion is
        /// exact, e.g. 4711L becomes 4711m. If LocalUser is null, reading UserID throws inside the
        /// try and the failure comes back through DBReturnStatus.FromException.
        /// </summary>
        public static async Task<DBReturnStatus>InsertTeamActivityPersonAccess(int teamActivityId, long teamMemberPersonId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "InsertTeamActivityPersonAccess"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);
				proxy.AddQueryStringParameter("personId", (decimal)teamMemberPersonId);

				proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				// An empty POST body: all data travels in the query string.
				var result = await proxy.Post(PostPayload.Empty);

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}
        
        /// <summary>
        /// Reverses InsertTeamActivityPersonAccess with the same activity and person keys, but uses
        /// DELETE and sends no userId.
        /// </summary>
        public static async Task<DBReturnStatus>DeleteTeamActivityPersonAccess(int teamActivityId, long teamMemberPersonId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "DeleteTeamActivityPersonAccess"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);
				proxy.AddQueryStringParameter("personId", (decimal)teamMemberPersonId);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Delete();

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}

        /// <summary>
        /// Same flow as GetTeamActivityPersonAccessList but for member groups, sorted by Name; null
        /// again means failure.
        /// </summary>
        public static async Task<List<TeamMemberGroupModel>> GetTeamActivityTeamMemberGroupAccessList(int teamId, Guid clubGuid, int teamActivityId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "GetTeamActivityTeamMemberGroupAccessList"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamId", teamId);
				proxy.AddQueryStringParameter("clubId", clubGuid);
                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Get();

				ServiceResult<TeamMemberGroupModel> serviceResult = new ServiceResult<TeamMemberGroupModel>(proxy.ParseResponse<List<TeamMemberGroupModel>>(result));

				return serviceResult.Parsed ? serviceResult.ListOrDefault.OrderBy(x => x.Name).ToList() : null;

			}
			catch 
            { 
            }

            return null;
        }
        
        /// <summary>
        /// Grants a member group access to an activity; the group ID is sent as an int, unlike the
        /// decimal cast in the person variant.
        /// </summary>
        public static async Task<DBReturnStatus>InsertTeamActivityTeamMemberGroupAccess(int teamActivityId, int teamMemberGroupId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "InsertTeamActivityTeamMemberGroupAccess"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);
				proxy.AddQueryStringParameter("teamMemberGroupId", teamMemberGroupId);

				proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Post(PostPayload.Empty);

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}
        
        /// <summary>
        /// Removes a group's access with DELETE; like DeleteTeamActivityPersonAccess it sends no
        /// userId.
        /// </summary>
        public static async Task<DBReturnStatus>DeleteTeamActivityTeamMemberGroupAccess(int teamActivityId, int teamMemberGroupId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "DeleteTeamActivityTeamMemberGroupAccess"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);
				proxy.AddQueryStringParameter("teamMemberGroupId", teamMemberGroupId);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Delete();

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}

        /// <summary>
        /// Lists tasks for a team, narrowed to one activity when teamActivityId is given. The list
        /// is returned in server order with no sort, and null signals a failed parse or any
        /// exception.
        /// </summary>
        public static async Task<List<TeamTasksModel>> GetTeamActivityTaskList(int teamId, Guid clubGuid, int? teamActivityId = null)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "GetTeamActivityTaskList"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamId", teamId);
				proxy.AddQueryStringParameter("clubId", clubGuid);
				// The nullable is added as it stands even when null, unlike UpdateHOTeamAbsence,
				// which leaves a null parameter out; how a null is written is up to the proxy.
				proxy.AddQueryStringParameter("teamActivityId", teamActivityId);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Get();

				ServiceResult<TeamTasksModel> serviceResult = new ServiceResult<TeamTasksModel>(proxy.ParseResponse<List<TeamTasksModel>>(result));

				return serviceResult.Parsed ? serviceResult.ListOrDefault : null;

			}
			catch 
            { 
            }

            return null;
        }
        
        /// <summary>
        /// Links a team task to an activity. The key is spelled teamtaskId and must match the
        /// server's parameter name exactly.
        /// </summary>
        public static async Task<DBReturnStatus>InsertTeamActivityTask(int teamActivityId, int teamtaskId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "InsertTeamActivityTask"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);
				proxy.AddQueryStringParameter("teamtaskId", teamtaskId);
				
				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Post(PostPayload.Empty);

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}
        
        /// <summary>
        /// Unlinks a task from an activity with DELETE, using the same two keys as
        /// InsertTeamActivityTask.
        /// </summary>
        public static async Task<DBReturnStatus>DeleteTeamActivityTask(int teamActivityId, int teamtaskId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "DeleteTeamActivityTask"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", teamActivityId);
				proxy.AddQueryStringParameter("teamtaskId", teamtaskId);

				proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Delete();

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}

		/// <summary>
		/// Sets the minimum car seats for an activity, sent under the key id rather than
		/// teamActivityId. Unlike most methods in this class it adds no deviceId parameter.
		/// </summary>
		public static async Task<DBReturnStatus> UpdateTeamActivityMinCarSeats(int activityId, int minCarSeats)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "UpdateTeamActivityMinCarSeats"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("id", activityId);
                proxy.AddQueryStringParameter("minCarSeats", minCarSeats);

                var result = await proxy.Post(PostPayload.Empty);

                return proxy.ParseResponse<DBReturnStatus>(result);


            }
            catch (Exception exception)
            {
                return DBReturnStatus.FromException(exception);
            }

        }

        /// <summary>
        /// Stores whether an activity uses car selection; the activity is again keyed as id, and
        /// the bool goes in the query string.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateTeamActivityCarSelection(int activityId, bool useCarSelection)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "UpdateTeamActivityCarSelection"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("id", activityId);
                proxy.AddQueryStringParameter("useCarSelection", useCarSelection);
                
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var result = await proxy.Post(PostPayload.Empty);

                return proxy.ParseResponse<DBReturnStatus>(result);


            }
            catch (Exception exception)
            {
                return DBReturnStatus.FromException(exception);
            }

        }

        /// <summary>
        /// Sets how many car seats a person offers. The id key carries activityTaskPersonId, not an
        /// activity ID, and both the user and device are sent.
        /// </summary>
        public static async Task<DBReturnStatus>UpdateTeamActivityTaskPersonCarSeats(int activityTaskPersonId, int carSeats)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "UpdateTeamActivityTaskPersonCarSeats"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("id", activityTaskPersonId);
                proxy.AddQueryStringParameter("carSeats", carSeats);

                proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var result = await proxy.Post(PostPayload.Empty);

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}
        
        /// <summary>
        /// Puts a passenger in a driver's car for one activity. Both person IDs are decimals,
        /// isTeamPerson is passed to the server unchanged, and the user and device travel with the
        /// request.
        /// </summary>
        public static async Task<DBReturnStatus>InsertCarPassenger(int activityId, decimal driverPersonId, decimal passengerPersonId, bool isTeamPerson)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "InsertCarPassenger"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", activityId);
				proxy.AddQueryStringParameter("driverPersonId", driverPersonId);
                proxy.AddQueryStringParameter("passengerPersonId", passengerPersonId);
                proxy.AddQueryStringParameter("isTeamPerson", isTeamPerson);

                proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                
                var result = await proxy.Post(PostPayload.Empty);

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}
        
        /// <summary>
        /// Removes a person from an activity's car passengers. The person goes under the key
        /// person, not personId as in the other calls, so a rename on either side must keep the two
        /// in step.
        /// </summary>
        public static async Task<DBReturnStatus>DeleteCarPassenger(int activityId, decimal personId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "DeleteCarPassenger"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", activityId);
                proxy.AddQueryStringParameter("person", personId);

                proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

				var result = await proxy.Delete();

				return proxy.ParseResponse<DBReturnStatus>(result);


			}
			catch (Exception exception)
            { 
				return DBReturnStatus.FromException(exception);
			}

		}

        /// <summary>
        /// Reads one driver's passengers for an activity and returns the list unsorted, or null on
        /// a failed parse or any exception.
        /// </summary>
        public static async Task<List<HOTeamActivityPassenger>> GetDriverPassengerList(int activityId, decimal driverPersonId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "GetDriverPassengerList"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", activityId);
                proxy.AddQueryStringParameter("driverPersonId", driverPersonId);

                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var result = await proxy.Get();

                ServiceResult<HOTeamActivityPassenger> serviceResult = new ServiceResult<HOTeamActivityPassenger>(proxy.ParseResponse<List<HOTeamActivityPassenger>>(result));

                return serviceResult.Parsed ? serviceResult.ListOrDefault : null;

            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Creates an absence by POSTing an HOTeamActivityAbsence body, unlike the writes above
        /// that send PostPayload.Empty. A null comment is sent as an empty string, and the optional
        /// sign-off type is cast to int?, so null stays null and an enum value goes as its
        /// underlying number.
        /// </summary>
        public static async Task<DBReturnDTO<bool>> InsertHOTeamAbsence(int teamId, Guid clubGuid, decimal personId, long startDate, long endDate, string comment, TeamActivityAbsenceSignOffType? absenceSignOffType = null)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "InsertAbsence"), Lib.TaltenexWebApi);
                // Only the device ID rides in the query string; everything else is in the body.
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var absence = new HOTeamActivityAbsence { TeamId = teamId, ClubId = clubGuid, PersonId = personId, StartDate = startDate, EndDate = endDate, Comment = comment ?? "", UserId = AuthorizationUtils.LocalUser.UserID, AbsenceSignOffTypeId = (int?)absenceSignOffType };
                var result = await proxy.Post(absence);
                // Writes the raw reply to the console before the status is checked.
                Console.WriteLine(result);

                // A non-success HTTP status skips parsing and builds the DTO from the response
                // message, so a failed request still yields a DBReturnDTO<bool>.
                if(proxy.ResponseOK) return proxy.ParseResponse<DBReturnDTO<bool>>(result);
                else return DBReturnDTO<bool>.FromHttpResponseMessage(proxy.ResponseMessage);
            }
            catch (Exception exception)
            {
                return DBReturnDTO<bool>.FromException(exception);
            }
          
        }

        /// <summary>
        /// Updates the absence identified by id, with the same body shape as InsertHOTeamAbsence,
        /// the user ID again taken from LocalUser.
        /// </summary>
        public static async Task<DBReturnDTO<bool>> UpdateHOTeamAbsence(int id, int teamId, Guid clubGuid, decimal personId, long startDate, long endDate, string comment, bool? removeFromActivities = null)
        {
            try
            {
                // UpdateAbsence always sends AbsenceSignOffTypeId as 0, so callers cannot change the
                // sign-off type through this method. A removeFromActivities choice goes in the query
                // string, as DeleteTeamMember sends it; none leaves it out.
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "UpdateAbsence"), Lib.TaltenexWebApi);
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // A null leaves the key out entirely; true or false is added.
                if (removeFromActivities != null) proxy.AddQueryStringParameter("removeFromActivities", removeFromActivities);
                var absence = new HOTeamActivityAbsence { Id = id, TeamId = teamId, ClubId = clubGuid, PersonId = personId, StartDate = startDate, EndDate = endDate, Comment = comment ?? "" , UserId = AuthorizationUtils.LocalUser.UserID, AbsenceSignOffTypeId = 0 };
                var result = await proxy.Post(absence);
                Console.WriteLine(result);

                // Same split as in InsertHOTeamAbsence: parse on an OK status, otherwise build
                // from the HTTP response.
                if (proxy.ResponseOK) return proxy.ParseResponse<DBReturnDTO<bool>>(result);
                else return DBReturnDTO<bool>.FromHttpResponseMessage(proxy.ResponseMessage);
            }
            catch (Exception exception)
            {
                return DBReturnDTO<bool>.FromException(exception);
            }
        }

        /// <summary>
        /// Deletes an absence by id with DELETE. The reply is the non-generic DBReturnDTO, and a
        /// non-OK status or an exception is turned into one as in the insert and update.
        /// </summary>
        public static async Task<DBReturnDTO> DeleteHOTeamAbsence(int id)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "DeleteAbsence"), Lib.TaltenexWebApi);
                proxy.AddQueryStringParameter("id", id);
                proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var result = await proxy.Delete();
                Console.WriteLine(result);

                if (proxy.ResponseOK) return proxy.ParseResponse<DBReturnDTO>(result);
                else return DBReturnDTO.FromHttpResponseMessage(proxy.ResponseMessage);
            }
            catch (Exception exception)
            {
                return DBReturnDTO.FromException(exception);
            }
        }

        /// <summary>
        /// Lists a person's absences for one team and club, in server order; null signals a failed
        /// parse or any exception.
        /// </summary>
        public static async Task<List<HOTeamAbsenceDTO>> GetHOTeamAbsences(int teamId, Guid clubGuid, decimal personId)
        {
            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "GetAbsences"), Lib.TaltenexWebApi);
                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                proxy.AddQueryStringParameter("teamId", teamId);
                proxy.AddQueryStringParameter("clubId", clubGuid);
                proxy.AddQueryStringParameter("personId", personId);
                var result = await proxy.Get();

				ServiceResult<HOTeamAbsenceDTO> serviceResult = new ServiceResult<HOTeamAbsenceDTO>(proxy.ParseResponse<List<HOTeamAbsenceDTO>>(result));

				return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
            }
            catch
            {
            }

            return null;

        }

        /// <summary>
        /// Records a team visit for a person, passing isCoach through unchanged. This call sends
        /// neither deviceId nor userId, only its four arguments.
        /// </summary>
        public static async Task<DBReturnStatus> InsertTeamVisit(int teamId, Guid clubId, bool isCoach, decimal personId)
        {
			try
			{
				var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "InsertTeamVisit"), Lib.TaltenexWebApi);

				proxy.AddQueryStringParameter("teamId", teamId);
				proxy.AddQueryStringParameter("clubId", clubId);
                proxy.AddQueryStringParameter("isCoach", isCoach);
                proxy.AddQueryStringParameter("personId", personId);
				
				var result = await proxy.Post(PostPayload.Empty);

				return proxy.ParseResponse<DBReturnStatus>(result);

			}
			catch (Exception exception)
			{
				return DBReturnStatus.FromException(exception);
			}
		}

        /// <summary>
        /// Fetches conflict data for one activity. The reply is parsed as a single object, not a
        /// list, and SingleOrDefault is returned when Parsed is set; otherwise, or on any
        /// exception, the result is null.
        /// </summary>
        public static async Task<HOTeamActivityConflictHandling> GetConflict(int activityId)
        {

            try
            {
                var proxy = new ServiceProxy<string>(ServiceAPI.ApiMethod("TeamActivity", "GetConflict"), Lib.TaltenexWebApi);

                proxy.AddQueryStringParameter("teamActivityId", activityId);

                proxy.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var result = await proxy.Get();

                ServiceResult<HOTeamActivityConflictHandling> serviceResult = new ServiceResult<HOTeamActivityConflictHandling>(proxy.ParseResponse<HOTeamActivityConflictHandling>(result));

                return serviceResult.Parsed ? serviceResult.SingleOrDefault : null;

            }
            catch
            {
            }

            return null;

        }
    }
   }
}
