/*
 * Fetches practice-match data from the app service and returns each call's outcome as a tuple of
 * success flag, list and error text, so callers never need to catch. A reply that fails to parse
 * gives false, the list as parsed so far and the localized "response_parse_error" text. A thrown
 * exception gives false, a null list and the exception's message.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class MatchPractice
        {
            /// <summary>
            /// The distances a practice match search can be limited to.
            /// </summary>
            public static async Task<(bool isSuccess, List<PracticeDistanceDTO> obj, string exceptionMessage)> GetTeamPracticeDistance()
            {
                try
                {
                    // Distances come from a plain GET with no payload, while the search below
                    // posts its filters.
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetTeamPracticeDistance");
                    string result = await proxy.Get();

                    ServiceResult<PracticeDistanceDTO> list = PracticeDistanceDTO.ParseList(result);
                    // On a parse failure list.List still comes back beside false, so callers must
                    // check isSuccess before they use the list.
                    return list.Parsed ? (true, list.List, null) : (false, list.List, TXT.Get("response_parse_error"));
                }
                catch (Exception ex)
                {
                    return (false, null, ex.Message);
                }
            }

            /// <summary>
            /// Searches the other clubs' practice match requests. What the search form leaves
            /// unchosen (id -1, zip code 0) is sent as it is: the service then does not filter on it.
            /// </summary>
            public static async Task<(bool isSuccess, List<MatchRequestDTO> obj, string exceptionMessage)> GetTeamPracticeMatchRequestSearch(
                ClubDTO club, int userId, DivisionDTO division, int genderId, PracticeSettlementTypeDTO settlementType,
                PracticeDistanceDTO distance, int zipFrom, int zipTo, DateTime dateFrom, DateTime dateTo)
            {
                try
                {
                    ServiceProxy<string> proxy = new ServiceProxy<string>("GetTeamPracticeMatchRequestSearch");
                    PostPayload payload = new PostPayload();
                    // club is read without a null check: a null club throws here, and the catch
                    // then gives (false, null, message).
                    payload.AddItem("Club", club.ID);
                    payload.AddItem("User", userId);
                    // An unchosen division, settlement type or distance is sent as -1; for
                    // example, a null distance posts Distance -1.
                    payload.AddItem("Division", division?.Id ?? -1);
                    payload.AddItem("Gender", genderId);
                    payload.AddItem("SettlementType", settlementType?.Id ?? -1);
                    payload.AddItem("Distance", distance?.Distance ?? -1);
                    payload.AddItem("ZipFrom", zipFrom);
                    payload.AddItem("ZipTo", zipTo);
                    payload.AddItem("DateFrom", dateFrom);
                    payload.AddItem("DateTo", dateTo);

                    string result = await proxy.Post(payload);

                    ServiceResult<MatchRequestDTO> list = MatchRequestDTO.ParseList(result);
                    // The tuple is built the same way as in GetTeamPracticeDistance, so both calls
                    // can be handled alike.
                    return list.Parsed ? (true, list.List, null) : (false, list.List, TXT.Get("response_parse_error"));
                }
                catch (Exception ex)
                {
                    // Network, service and payload errors all end here with only the exception's
                    // message kept.
                    return (false, null, ex.Message);
                }
            }
        }
    }
}
