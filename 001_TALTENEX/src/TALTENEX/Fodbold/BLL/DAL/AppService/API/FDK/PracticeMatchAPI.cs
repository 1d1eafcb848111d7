/*
 * Wraps the PracticeMatch controller of the remote web API. It loads a user's practice-match
 * wishes and the initial data, fetches lookup lists (match times, referee types, divisions,
 * levels, field types and referee settlement types), and posts a new wish. Each call builds
 * "PracticeMatch/<method>" through ApiMethod and creates its own ServiceProxy on
 * Lib.TaltenexWebApi. It sends lower-case query parameters plus the device ID and parses the reply
 * into the return type. Every method here catches all exceptions and returns null, so null is the
 * only failure signal a caller gets. GetDummyList makes no request and builds local placeholder
 * objects instead.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using AlreTor.BLL;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{
    /// <summary>
    /// Static class for Practice Match methods in Web API
    /// </summary>
    public static class PracticeMatchAPI
    {
        /// <summary>
        /// Controller Name for the Web API
        /// </summary>
        static string controllerName = "PracticeMatch";

        /// <summary>
        /// Joins "PracticeMatch" and the endpoint name; for example "GetList" gives
        /// "PracticeMatch/GetList".
        /// </summary>
        static string ApiMethod(string methodName)
        {
            return $"{controllerName}/{methodName}";
        }

        #region Methods

        /// <summary>
        /// Get Practice Match list
        /// </summary>
        /// <param name="userId">User ID (Person ID)</param>
        public static async Task<List<PracticeMatchWish>> GetList(int userId)
        {
            try
            {
                // The proxy type is written with its full namespace because this file imports
                // AlreTor.BLL but not AlreTor.BLL.DAL.Remote.Service.
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetList"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                // The parsed list is returned directly, not wrapped in Response as the player and
                // person lookups are.
                return service.ParseResponse<List<PracticeMatchWish>>(result);
            }
            catch
            {
                // The bare catch discards the exception, so a failed request or parse surfaces
                // only as a null list.
                return null;
            }
        }

        /// <summary>
        /// Get Practice Match dummy list
        /// </summary>
        /// <param name="count">list count</param>
        public static async Task<List<PracticeMatchWish>> GetDummyList(int count)
        {
            try
            {
                // Waits 500 ms before building the list, so awaiting it takes time like a real
                // request even though the server is never contacted.
                await Task.Delay(500);
                // GetDummyObjects is asked for count placeholder wishes. A failure here or on the
                // next line ends in the catch and returns null.
                List<PracticeMatchWish> objects = AlreTor.BLL.Utilities.ObjectUtils.GetDummyObjects<PracticeMatchWish>(count);
                // Only the items that GetNth(4) selects get IsApproved set to true, so the list
                // mixes approved and not-approved wishes. The other items keep whatever value
                // GetDummyObjects gave them.
                objects.GetNth(4).ForEach(x => x.IsApproved = true);
                return objects;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get Initial wishlist
        /// </summary>
        /// <param name="personId">Person ID</param>
        public async static Task<PracticeMatchInit> GetInitial(decimal personId)
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetInitial"), Lib.TaltenexWebApi);
                // The person ID is a decimal and is sent under the lower-case name "personId",
                // unlike the "PersonID" spelling in the person and player calls.
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<PracticeMatchInit>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get Club match time
        /// </summary>
        /// <param name="teamId">Team ID</param>
        /// <param name="clubId">Club ID</param>
        public async static Task<List<MatchTime>> GetClubMatchTime(int teamId, int clubId)
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetClubMatchTime"), Lib.TaltenexWebApi);
                // Match times are looked up for a team within a club; both IDs are plain ints, so
                // no value is left out.
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<List<MatchTime>>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get Referee Type list
        /// </summary>
        /// <param name="teamId"></param>
        /// <param name="clubId"></param>
        /// <param name="unionId"></param>
        /// <param name="divisionId"></param>
        /// <param name="genderId"></param>
        /// <param name="levelId"></param>
        public async static Task<List<RefereeType>> GetListRefereeType(int? teamId, int clubId, int unionId, int divisionId, int genderId, int levelId)
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetListRefereeType"), Lib.TaltenexWebApi);
                // The team ID is nullable and is the only parameter passed with an extra true
                // argument; every other filter is a required int.
                service.AddQueryStringParameter("teamId", teamId, true);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("unionId", unionId);
                service.AddQueryStringParameter("divisionId", divisionId);
                service.AddQueryStringParameter("genderId", genderId);
                service.AddQueryStringParameter("levelId", levelId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<List<RefereeType>>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get Division list 
        /// </summary>
        /// <param name="unionId">Union ID</param>
        /// <param name="gender">Person Gender</param>        
        public async static Task<List<DivisionModel>> GetListPracticeMatchDivision(int unionId, PersonGender gender)
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetListPracticeMatchDivision"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("unionId", unionId);
                // The gender is passed as an object and only its Id is sent. A null gender throws
                // here, and the catch turns that into a null result.
                service.AddQueryStringParameter("genderId", gender.Id);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<List<DivisionModel>>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get Level list
        /// </summary>
        /// <param name="unionId">Union ID</param>
        /// <param name="divisionId">Division ID</param>
        /// <param name="gender">Person Gender</param>
        public async static Task<List<Level>> GetListPracticeMatchLevel(int unionId, int divisionId, PersonGender gender)
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetListPracticeMatchLevel"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("unionId", unionId);
                service.AddQueryStringParameter("divisionId", divisionId);
                // The same gender.Id rule as the division lookup applies. The division ID narrows
                // the levels on top of the union and gender.
                service.AddQueryStringParameter("genderId", gender.Id);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<List<Level>>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get Field Type list
        /// </summary>
        /// <param name="unionId">Union ID</param>
        /// <param name="divisionId">Division ID</param>
        /// <param name="levelId">Level ID</param>
        /// <param name="gender">Person Gender</param>
        public async static Task<List<FieldType>> GetListPracticeMatchFieldType(int unionId, int divisionId, int levelId, PersonGender gender)
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetListPracticeMatchFieldType"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("unionId", unionId);
                service.AddQueryStringParameter("divisionId", divisionId);
                service.AddQueryStringParameter("levelId", levelId);
                // Field types are filtered by union, division, level and gender together; a null
                // gender ends in a null result through the catch.
                service.AddQueryStringParameter("genderId", gender.Id);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<List<FieldType>>(result);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Get referee settlement type
        /// </summary>
        public async static Task<List<RefereeSettlementType>> GetListRefereeSettlementType()
        {
            try
            {
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("GetListRefereeSettlementType"), Lib.TaltenexWebApi);
                // This list takes no filters; the device ID is its only query parameter.
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                string result = await service.Get();
                return service.ParseResponse<List<RefereeSettlementType>>(result);
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Insert Wish
        /// </summary>
        public static async Task<DBReturnStatus> InsertWish(PracticeMatch practiceMatch)
        {
            try
            {
                // Unlike the other calls here, the wish itself goes in the POST body; only the
                // device ID is put in the query string.
                AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string> service = new AlreTor.BLL.DAL.Remote.Service.ServiceProxy<string>(ApiMethod("InsertWish"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var result = await service.Post(practiceMatch);
                return service.ParseResponse<DBReturnStatus>(result);
            }
            catch
            {
                // A failed insert returns null rather than a DBReturnStatus built from the
                // exception, as the person and player write calls do, so callers must check for
                // null before reading the status.
                return null;
            }
        }


        #endregion
    }
}
