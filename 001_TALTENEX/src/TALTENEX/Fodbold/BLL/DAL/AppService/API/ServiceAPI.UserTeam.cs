/*
 * Reads, inserts, deletes and reprioritises a user's teams through the remote service, using
 * proxies built from a bare method name. The reader returns a list, or null on any failure. The
 * three write calls return a DBReturnDTO and turn both exceptions and unsuccessful replies into
 * one built from an exception. Each call writes the raw response text to the console before
 * interpreting it.
 */
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class UserTeam
        {
            /// <summary>
            /// Get userteams by userid
            /// </summary>
            /// <param name="user"></param>
            /// <returns></returns>
            public static async Task<List<UserTeamDTO>> GetUserTeamList(int user)
            {
                try
                {
                    // Built on the single-argument proxy constructor, unlike the FDK classes,
                    // which also pass Lib.TaltenexWebApi.
                    ServiceProxy<string> service = new ServiceProxy<string>("GetUserTeamList");
                    // The user ID is added as an unnamed request parameter, not as a named
                    // query-string key.
                    service.AddRequestParameter(user);
                    var responseString = await service.Get();
                    Console.WriteLine(responseString);

                    ServiceResult<UserTeamDTO> result = UserTeamDTO.ParseList(responseString);

                    // A reply that fails to parse gives null, the same as an exception, so callers
                    // cannot tell the two apart.
                    return result.Parsed ? result.List : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Insert userteam
            /// </summary>
            /// <param name="items"></param>
            public static async Task<DBReturnDTO> InsertUserTeam(int userId, int deviceId, params UserTeamDTO[] items)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("InsertUserTeam");
                    // One outer payload collects every item. Each item becomes its own nested
                    // payload, added under the repeated key "UserTeam".
                    PostPayload payload = new PostPayload();

                    items.ForEach(x =>
                    {
                        var pay = new PostPayload();
                        // For example, with two items the outer payload holds two "UserTeam"
                        // entries. Each carries that item's TeamId and PoolId plus the same userId
                        // and deviceId.
                        pay.AddItem("Team", x.TeamId);
                        pay.AddItem("Pool", x.PoolId);
                        pay.AddItem("User", userId);
                        pay.AddItem("Device", deviceId);
                        // Every insert made here is flagged as not an import.
                        pay.AddItem("Import", false);

                        payload.AddItem("UserTeam", pay.ToNestedXml());
                    });

                    var responseString = await service.Post(payload);
                    Console.WriteLine(responseString);

                    var result = DBReturnDTO.FromResponse(responseString);

                    // When IsSuccess is false, the service's DBReturnDTO is replaced by one
                    // holding a generic exception, so the service's own details are not passed on.
                    return result.IsSuccess ? result : DBReturnDTO.FromException(new Exception("Service call returned unsuccessful"));
                }
                catch (Exception ex)
                {
                    // Exceptions from building the payload, posting or parsing all end up here as
                    // a failed DBReturnDTO.
                    return DBReturnDTO.FromException(ex);
                }
            }

            /// <summary>
            /// Delete userteam
            /// </summary>
            /// <param name="id"></param>
            public static async Task<DBReturnDTO> DeleteUserTeam(int id)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("DeleteUserTeam");
                    // The ID is the only request parameter, and the delete is sent as a GET, not a
                    // POST.
                    service.AddRequestParameter(id);
                    var responseString = await service.Get();
                    Console.WriteLine(responseString);

                    var result = DBReturnDTO.FromResponse(responseString);

                    return result.IsSuccess ? result : DBReturnDTO.FromException(new Exception("Service call returned unsuccessful"));
                }
                catch (Exception ex)
                {
                    return DBReturnDTO.FromException(ex);
                }
            }

            /// <summary>
            /// Update UserTeam's priority
            /// </summary>
            /// <param name="userTeamId"></param>
            /// <param name="newPriority"></param>
            public static async Task<DBReturnDTO> UpdatePriority(int userTeamId, int newPriority)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("UpdateUserTeamPriority");
                    service.AddRequestParameter(userTeamId);
                    // Both values are added without names. Only the order of these two calls tells
                    // the service which value is the ID and which is the priority.
                    service.AddRequestParameter(newPriority);
                    var responseString = await service.Get();
                    Console.WriteLine(responseString);

                    var result = DBReturnDTO.FromResponse(responseString);

                    // Same rule as InsertUserTeam: an unsuccessful reply is swapped for a
                    // DBReturnDTO built from a generic exception.
                    return result.IsSuccess ? result : DBReturnDTO.FromException(new Exception("Service call returned unsuccessful"));
                }
                catch (Exception ex)
                {
                    return DBReturnDTO.FromException(ex);
                }
            }

        }

    }
}
