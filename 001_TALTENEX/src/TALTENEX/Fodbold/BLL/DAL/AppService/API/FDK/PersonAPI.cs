/*
 * Wraps the Person controller of the remote web API: reading a person's passport, profile image,
 * club and team assignments and the gender list, changing or deleting the profile image, removing
 * assignments, and creating team invites and club assignment requests. Each public static method
 * builds the route "Person/<method>" through ApiMethod and creates a fresh ServiceProxy against
 * Lib.TaltenexWebApi. It adds its arguments plus the current device ID as query-string parameters,
 * sends one GET, POST or DELETE, and parses the returned text into its result type. The class
 * keeps no state of its own besides the controller name, so the calls are independent of each
 * other. Failures are caught inside each method and returned as a value instead of thrown. Lookups
 * return a Response<T> wrapping the exception, write calls return DBReturnStatus.FromException,
 * and GetClubPersonByTALTENEXId returns null.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static AlreTor.BLL.NumberExtensions;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    /// <summary>
    /// Class for Web API calls to the FDK Mobile app servide for the 'PersonAPI'
    /// </summary>
    public class PersonAPI
    {
        /// <summary>
        /// Controller Name for the Web API
        /// </summary>
        static string controllerName = "Person";

        /// <summary>
        /// Joins the controller name and an endpoint name into the relative route handed to
        /// ServiceProxy; for example "GetPassport" gives "Person/GetPassport".
        /// </summary>
        static string ApiMethod(string methodName)
        {
            return $"{controllerName}/{methodName}";
        }

        /// <summary>
        /// Get Passport for a specific user
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public async static Task<Response<Passport>> GetPassport(int userId)
        {
            // The device lookup, the request and the parse all sit inside the try, so a failure in
            // any of them reaches the catch rather than the caller.
            try
            {
                // A new proxy is created per call, so the query parameters added below belong to
                // this request only and nothing carries over between calls.
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPassport"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("UserID", userId);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // On success the parsed Passport is wrapped in a Response. On failure the catch
                // wraps the exception in the same Response type, so callers inspect the Response
                // instead of catching.
                return new Response<Passport>(ws.ParseResponse<Passport>(response));
            }
            catch (Exception ex)
            {
                return new Response<Passport>(ex);
            }
        }

        /// <summary>
        /// Get Person for a specific taltenex id
        /// </summary>
        /// <param name="taltenexId"></param>
        /// <param name="clubId"></param>
        public static async Task<PersonModel> GetClubPersonByTALTENEXId(string taltenexId, string clubId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("GetClubPersonByTALTENEXId"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("taltenexId", taltenexId);
                service.AddQueryStringParameter("clubId", clubId);
                // This endpoint uses lower-case parameter names ("taltenexId", "clubId",
                // "deviceId") while others use "PersonID"/"DeviceID". Keep each spelling as it is.
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                // Returns whatever ParseResponse yields. The bare catch below discards the
                // exception, so null is the only sign of failure and no detail about the request
                // or parse error is kept.
                return service.ParseResponse<PersonModel>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get profile image
        /// </summary>
        /// <param name="personId"></param>
        public static async Task<Response<string>> GetProfileImg(decimal personId)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetProfileImg"), Lib.TaltenexWebApi);
                // The person ID is a decimal here, while GetPassport takes an int user ID; each is
                // passed to AddQueryStringParameter as it is.
                ws.AddQueryStringParameter("PersonID", personId);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // The image comes back as the parsed string wrapped in Response<string>; failures
                // are wrapped by the catch below instead.
                return new Response<string>(ws.ParseResponse<string>(response));
            }
            catch (Exception ex)
            {
                return new Response<string>(ex);
            }
        }

        /// <summary>
        /// Update profile image
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="profileImage"></param>
        /// <returns></returns>
        public static async Task<DBReturnStatus> UpdatePersonProfileImage(decimal personId, string profileImage)
        {
            try
            {
                // Length counts the characters of the string, not bytes. A null profileImage
                // throws here, before any request is built, and comes back through the catch as a
                // DBReturnStatus made from that exception.
                int datasize = profileImage.Length;
                // An empty string skips only the size log line; the request below is still sent,
                // with an empty image in the body.
                if (datasize > 0)
                    SSLogger.Log("POST image size: " + datasize.ToLong().ToReadableFileSize());

                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("UpdatePersonProfileImage"), Lib.TaltenexWebApi);
                // Switched off on this proxy alone, the one whose body carries the image string;
                // the other methods leave this property at its default.
                service.TracePayloadEnabled = false;
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonID", personId);
                // The image travels in the POST body wrapped in ImageStream, while the device and
                // person IDs stay in the query string.
                ImageStream imageStream = new ImageStream() { Stream = profileImage };
                string response = await service.Post(imageStream);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                // Write calls report failure through DBReturnStatus rather than Response<T>, so
                // callers check a different result type than they do for the lookups.
                return DBReturnStatus.FromException(ex);
            }
        }
        /// <summary>
        /// Delete profile image
        /// </summary>
        /// <param name="personId"></param>
        public static async Task<DBReturnStatus> DeletePersonProfileImage(decimal personId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("DeletePersonProfileImage"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PersonID", personId);
                // Uses the DELETE verb with only query parameters and no body; the reply is parsed
                // as a DBReturnStatus like the other write calls.
                string response = await service.Delete();
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Get person club relations distinct clubs
        /// </summary>
        /// <param name="personId"></param>
        public static async Task<Response<List<ClubModel>>> GetPersonClubRelationsDistinctClubs(decimal personId)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPersonClubRelationsDistinctClubs"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("PersonID", personId);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // Same GET-and-parse pattern as GetPassport, with the response text parsed into a
                // list of ClubModel.
                return new Response<List<ClubModel>>(ws.ParseResponse<List<ClubModel>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<ClubModel>>(ex);
            }
        }

        /// <summary>
        /// Get person club assignments
        /// </summary>
        /// <param name="personId"></param>
        public static async Task<Response<List<ClubAssignment>>> GetPersonClubAssignments(decimal personId)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPersonClubAssignments"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("PersonID", personId);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // The assignment list is parsed from the reply; the person ID and device ID are
                // the only inputs sent.
                return new Response<List<ClubAssignment>>(ws.ParseResponse<List<ClubAssignment>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<ClubAssignment>>(ex);
            }
        }

        /// <summary>
        /// Get confirm delete person club assignment
        /// </summary>
        /// <param name="personClubAssignmentId"></param>
        public static async Task<DBReturnStatus> GetConfirmDeletePersonClubAssignment(int personClubAssignmentId)
        { 
            try
            {
                // This is a GET, not a DELETE. It returns the server's DBReturnStatus for the same
                // assignment ID that DeletePersonClubAssignment takes, and it spells its parameter
                // names in lower case.
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("GetConfirmDeletePersonClubAssignment"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personClubAssignmentId", personClubAssignmentId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Delete person club assignment
        /// </summary>
        /// <param name="personClubAssignmentId"></param>
        /// <param name="userId"></param>
        public static async Task<DBReturnStatus> DeletePersonClubAssignment(int personClubAssignmentId, int userId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("DeletePersonClubAssignment"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personClubAssignmentId", personClubAssignmentId);
                // Besides the assignment ID, this delete also sends the acting user's ID, which
                // DeletePersonTeamAssignment does not send.
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Delete();
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Get person team assignments
        /// </summary>
        /// <param name="personId"></param>
        public static async Task<Response<List<TeamAssignment>>> GetPersonTeamAssignments(decimal personId)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPersonTeamAssignments"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("PersonID", personId);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // Same pattern as GetPersonClubAssignments, but for team assignments; a failure is
                // wrapped in Response by the catch below.
                return new Response<List<TeamAssignment>>(ws.ParseResponse<List<TeamAssignment>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<TeamAssignment>>(ex);
            }
        }

        /// <summary>
        /// Delete person team assignment
        /// </summary>
        /// <param name="personTeamAssignmentId"></param>
        public static async Task<DBReturnStatus> DeletePersonTeamAssignment(int personTeamAssignmentId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("DeletePersonTeamAssignment"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personTeamAssignmentId", personTeamAssignmentId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // Only the team assignment ID and device ID go with this DELETE request.
                string result = await service.Delete();
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Get list gender
        /// </summary>
        /// <returns></returns>
        public static async Task<Response<List<PersonGender>>> GetListGender()
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetListGender"), Lib.TaltenexWebApi);
                // The only call here with no entity argument; the device ID is its sole query
                // parameter.
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                return new Response<List<PersonGender>>(ws.ParseResponse<List<PersonGender>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<PersonGender>>(ex);
            }
        }

        /// <summary>
        /// Insert team person invite
        /// </summary>
        /// <param name="clubGuid"></param>
        /// <param name="teamId"></param>
        /// <param name="email"></param>
        /// <param name="teamAssignmentId"></param>
        /// <param name="message"></param>
        /// <param name="userId"></param>
        public static async Task<DBReturnStatus> InsertTeamPersonInvite(Guid clubGuid, int teamId, string email, int teamAssignmentId, string message, int userId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("InsertTeamPersonInvite"), Lib.TaltenexWebApi);
                // The club is identified by a Guid but sent under the name "clubId".
                // GetClubPersonByTALTENEXId uses the same name for a string, and
                // InsertPersonClubAssignmentRequest uses it for an int.
                service.AddQueryStringParameter("clubId", clubGuid);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("email", email);
                service.AddQueryStringParameter("teamAssignmentId", teamAssignmentId);
                service.AddQueryStringParameter("message", message);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                // The POST body is PostPayload.Empty; every value for this insert, including the
                // email and message text, travels as a query parameter.
                string result = await service.Post(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Insert person club assignment request
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="clubId"></param>
        /// <param name="clubAssignmentId"></param>
        public static async Task<DBReturnStatus> InsertPersonClubAssignmentRequest(long personId, int clubId, int clubAssignmentId)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("InsertPersonClubAssignmentRequest"), Lib.TaltenexWebApi);
                // The person ID is a long here, unlike the decimal person IDs of the lookup calls.
                // Parameter names are lower case except DeviceID.
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("clubAssignmentId", clubAssignmentId);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                // As with InsertTeamPersonInvite, the body is empty and the server's reply is
                // parsed as the DBReturnStatus returned to the caller.
                string result = await service.Post(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }
    }
}
