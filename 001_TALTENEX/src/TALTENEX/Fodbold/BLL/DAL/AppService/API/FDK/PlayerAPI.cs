/*
 * Calls the Player controller of the remote web API to fetch a player's clubs, sports types,
 * certificates and additional certificates, and to resign a player from a club. Every method
 * builds its route as "Player/<method>" through ApiMethod and opens a new ServiceProxy on
 * Lib.TaltenexWebApi. It puts its arguments and the current device ID into the query string, sends
 * the request and parses the reply. The four lookups return a Response<T> that wraps either the
 * parsed list or the caught exception. ResignPlayerClub returns a DBReturnStatus built from the
 * server reply or from the exception.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    /// <summary>
    /// Static class for Web API calls to the FDK Mobile app servide for the 'Player'
    /// </summary>
    public static class PlayerAPI
    {
        /// <summary>
        /// Controller Name for the Web API
        /// </summary>
        static string controllerName = "Player";

        /// <summary>
        /// Prefixes the endpoint name with the controller name; for example "GetPlayerClubs"
        /// becomes "Player/GetPlayerClubs".
        /// </summary>
        static string ApiMethod(string methodName)
        {
            return $"{controllerName}/{methodName}";
        }               

        /// <summary>
        /// Get player clubs
        /// </summary>
        /// <param name="personID"></param>
        public static async Task<Response<List<ClubMemberModel>>> GetPlayerClubs(decimal personID)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPlayerClubs"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("PersonID", personID);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // The parsed list is wrapped in a success Response. A failure in the device
                // lookup, the request or the parse is wrapped by the catch below instead.
                return new Response<List<ClubMemberModel>>(ws.ParseResponse<List<ClubMemberModel>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<ClubMemberModel>>(ex);
            }
        }

        /// <summary>
        /// Get player club sports type
        /// </summary>
        /// <param name="memberID"></param>
        public static async Task<Response<List<SportsType>>> GetPlayerClubSportsType(string memberID)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPlayerClubSportsType"), Lib.TaltenexWebApi);
                // The member ID is a string here and is sent under "MemberId", the same name
                // ResignPlayerClub uses for its member ID.
                ws.AddQueryStringParameter("MemberId", memberID);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                return new Response<List<SportsType>>(ws.ParseResponse<List<SportsType>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<SportsType>>(ex);
            }
        }

        /// <summary>
        /// Get player certificate list
        /// </summary>
        /// <param name="personID"></param>
        public static async Task<Response<List<ClubModel>>> GetPlayerCertificateList(decimal personID)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPlayerCertificateList"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("PersonID", personID);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // The certificate list is parsed as ClubModel items, the same type that
                // GetPersonClubRelationsDistinctClubs returns.
                return new Response<List<ClubModel>>(ws.ParseResponse<List<ClubModel>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<ClubModel>>(ex);
            }
        }

        /// <summary>
        /// Get player additional certificates
        /// </summary>
        /// <param name="personID"></param>
        public static async Task<Response<List<AdditionalPlayerCertificate>>> GetPlayerCertificateAdditional(decimal personID)
        {
            try
            {
                ServiceProxy<string> ws = new ServiceProxy<string>(ApiMethod("GetPlayerCertificateAdditional"), Lib.TaltenexWebApi);
                ws.AddQueryStringParameter("PersonID", personID);
                ws.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                string response = await ws.Get();
                // Same GET pattern as the certificate list, parsed into
                // AdditionalPlayerCertificate items.
                return new Response<List<AdditionalPlayerCertificate>>(ws.ParseResponse<List<AdditionalPlayerCertificate>>(response));
            }
            catch (Exception ex)
            {
                return new Response<List<AdditionalPlayerCertificate>>(ex);
            }
        }

        /// <summary>
        /// Resign player club
        /// </summary>        
        /// <param name="KOId"></param>
        /// <param name="sportIDs"></param>
        /// <param name="memberId"></param>
        /// <param name="personId"></param>
        /// <param name="comment"></param>
        /// <returns></returns>
        public static async Task<DBReturnStatus> ResignPlayerClub(string KOId, int[] sportIDs, string memberId, long personId, string comment)
        {
            try
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("ResignPlayerClub"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("KOID", KOId);
                // When NotNullAndAny reports that the array has elements, the IDs are joined with
                // commas, so {3, 7} is sent as "3,7". Otherwise the single value "0" is sent, so a
                // null array never reaches string.Join.
                service.AddQueryStringParameter("SportId", sportIDs.NotNullAndAny() ? string.Join(',', sportIDs) : "0");
                service.AddQueryStringParameter("MemberId", memberId);
                service.AddQueryStringParameter("PersonID", personId);
                service.AddQueryStringParameter("Comment", comment);
                service.AddQueryStringParameter("DeviceID", Lib.AppResources.GetDevice().ID);
                // The body is PostPayload.Empty; the club, sports, member, person, comment and
                // device values all travel as query parameters.
                string response = await service.Post(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)
            {
                // A failure anywhere above, including the device lookup, becomes a DBReturnStatus
                // built from the exception rather than being thrown.
                return DBReturnStatus.FromException(ex);
            }
        }
    }
}
