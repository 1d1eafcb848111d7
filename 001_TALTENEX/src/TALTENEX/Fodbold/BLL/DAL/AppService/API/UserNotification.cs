/*
 * Reads and updates a user's notification subscriptions for teams, matches and news. Each call
 * builds a ServiceProxy from a bare endpoint name, posts a payload of named items and writes the
 * raw response to the console. The getters parse with the DTO's own ParseList or ParseSingle and
 * return null on an unparsed response or on any exception. The updaters parse into DBReturnDTO and
 * replace any unsuccessful result with a status built from a generic exception. No device ID is
 * added to a query string; the updaters carry the device in the payload instead.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    /// <summary>
    /// The methods keep no state between calls; each builds a fresh proxy and payload.
    /// </summary>
    public static class UserNotification
    {
        /// <summary>
        /// Only the user id is posted, and the team subscriptions come back as a list, or null if
        /// the body does not parse.
        /// </summary>
        public static async Task<List<OrderTeamDTO>> GetUserNotificationTeams(int user)
        {
            try
            {
                var service = new ServiceProxy<string>("GetUserNotificationTeams");

                PostPayload payload = new PostPayload();
                payload.AddItem("User", user);

                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);
                var serviceResult = OrderTeamDTO.ParseList(responseBody);

                return (serviceResult.Parsed) ? serviceResult.List : null;
            }
            catch
            {
                return null;
            }

        }

        /// <summary>
        /// Each argument is posted as a named item: the ids for User, Device, Team and Pool, and
        /// the booleans Changes, Result, Start, IsPool and LiveScore.
        /// </summary>
        public static async Task<DBReturnDTO> UpdateUserNotificationTeam(int user, int device, int team, int pool, bool changes, bool result, bool start, bool isPool, bool livescore)
        {
            try
            {
                var service = new ServiceProxy<string>("UpdateUserNotificationTeam");

                PostPayload payload = new PostPayload();
                payload.AddItem("User", user);
                payload.AddItem("Device", device);
                payload.AddItem("Team", team);
                payload.AddItem("Pool", pool);
                payload.AddItem("Changes", changes);
                payload.AddItem("Result", result);
                payload.AddItem("Start", start);
                payload.AddItem("IsPool", isPool);
                payload.AddItem("LiveScore", livescore);

                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);

                var serviceResult = DBReturnDTO.FromResponse(responseBody);
                // A response whose IsSuccess is false is not returned as it is. It becomes a
                // status from a generic exception, so the server's own message is dropped.
                return (serviceResult.IsSuccess) ? serviceResult : DBReturnDTO.FromException(new Exception("Service call returned unsuccessful"));
            }
            catch (Exception ex)
            {
                return DBReturnDTO.FromException(ex);
            }
        }

        /// <summary>
        /// Looks up the subscription for one match within a pool. An unparsed body gives null, the
        /// same as a failed call.
        /// </summary>
        public static async Task<OrderMatchDTO> GetUserNotificationMatch(int user, int match, int pool)
        {
            try
            {
                var service = new ServiceProxy<string>("GetUserNotificationMatch");

                PostPayload payload = new PostPayload();
                payload.AddItem("User", user);
                payload.AddItem("Match", match);
                payload.AddItem("Pool", pool);

                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);
                var serviceResult = OrderMatchDTO.ParseSingle(responseBody);

                return (serviceResult.Parsed) ? serviceResult.Single : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Works like the team update but without IsPool, and with Match in place of Team.
        /// </summary>
        public static async Task<DBReturnDTO> UpdateUserNotificationMatch(int user, int device, int match, int pool, bool changes, bool result, bool start, bool livescore)
        {
            try
            {
                var service = new ServiceProxy<string>("UpdateUserNotificationMatch");

                PostPayload payload = new PostPayload();
                payload.AddItem("User", user);
                payload.AddItem("Device", device);
                payload.AddItem("Match", match);
                payload.AddItem("Pool", pool);
                payload.AddItem("Changes", changes);
                payload.AddItem("Result", result);
                payload.AddItem("Start", start);
                payload.AddItem("LiveScore", livescore);

                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);

                var serviceResult = DBReturnDTO.FromResponse(responseBody);
                return (serviceResult.IsSuccess) ? serviceResult : DBReturnDTO.FromException(new Exception("Service call returned unsuccessful"));
            }
            catch (Exception ex)
            {
                return DBReturnDTO.FromException(ex);
            }
        }

        /// <summary>
        /// Follows the same pattern as the team getter, parsed through OrderNewsDTO.ParseList.
        /// </summary>
        public static async Task<List<OrderNewsDTO>> GetUserNotificationNews(int user)
        {
            try
            {
                var service = new ServiceProxy<string>("GetUserNotificationNews");

                PostPayload payload = new PostPayload();
                payload.AddItem("User", user);

                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);
                var serviceResult = OrderNewsDTO.ParseList(responseBody);

                return (serviceResult.Parsed) ? serviceResult.List : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Union is sent as a string here, while the team and match calls use int ids.
        /// </summary>
        public static async Task<DBReturnDTO> UpdateUserNotificationNews(int user, int device, string union, bool acceptNotification)
        {
            try
            {
                var service = new ServiceProxy<string>("UpdateUserNotificationNews");

                PostPayload payload = new PostPayload();
                payload.AddItem("User", user);
                payload.AddItem("Device", device);
                payload.AddItem("Union", union);
                payload.AddItem("AcceptNotification", acceptNotification);

                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);

                var serviceResult = DBReturnDTO.FromResponse(responseBody);
                return (serviceResult.IsSuccess) ? serviceResult : DBReturnDTO.FromException(new Exception("Service call returned unsuccessful"));
            }
            catch (Exception ex)
            {
                return DBReturnDTO.FromException(ex);
            }
        }
    }

}
