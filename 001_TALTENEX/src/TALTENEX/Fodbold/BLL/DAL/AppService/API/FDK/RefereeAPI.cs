using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK
{

    /// <summary>
    /// Static wrapper over the web service's "Referee" controller. Each method builds a
    /// ServiceProxy, adds query parameters with the device id always last, and turns any thrown
    /// exception into a returned failure value instead of letting it propagate.
    /// </summary>
    public class RefereeAPI
    {
        private static string controllerName = "Referee";

        /// <summary>
        /// Routes are built from nameof(...) of the calling method, so renaming a public method
        /// here also changes the server route it calls.
        /// </summary>
        private static string ApiMethod(string endpoint)
        {
            return controllerName + "/" + endpoint;
        }

        /// <summary>
        /// Get list of referee pool matches with user personId alleged to be in pool(s), Including personId's RefereePool/Distance, RefereeMatchSelect, name, occupation_role,status
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="onlyAccessible"></param>
        /// <param name="maxDistance"></param>
        /// <param name="genderId"></param>
        /// <param name="divisionId"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public static async Task<Response<List<RefereeMatchSelect>>> GetListRefereeMatchSelectSearch(
            decimal personId,
            bool onlyAccessible,
            bool onlyNoAbsence,
            int maxDistance,
            int? genderId,
            int divisionId,
            DateTime dateFrom, DateTime dateTo,
            DateTime timeFrom, DateTime timeTo
            )
        {
            try
            {
                // Failures never escape this method. A thrown exception comes back as a Response
                // carrying ParseException, with Parsed left false and DBReturn left null.
                var service = new ServiceProxy<string>(ApiMethod(nameof(GetListRefereeMatchSelectSearch)), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("onlyAccessible", onlyAccessible);
                service.AddQueryStringParameter("onlyNoAbsence", onlyNoAbsence);
                // -1 is the "no limit" sentinel. It sends a null value instead of "-1", so the
                // filter is left for the service to decide.
                service.AddQueryStringParameter("maxDistance", maxDistance == -1 ? null : maxDistance.ToString());
                // A null genderId is passed through as a null parameter rather than being mapped
                // to a sentinel like the other filters.
                service.AddQueryStringParameter("genderId", genderId != null ? genderId.ToString() : null); // query param    // 14_02_2022 premier league has no genderId / divisionids
                // Same -1 sentinel as maxDistance: -1 means no division filter.
                service.AddQueryStringParameter("divisionId", divisionId == -1 ? null : divisionId.ToString());
                // Dates are formatted with the invariant culture, so the text sent does not depend
                // on the device locale.
                service.AddQueryStringParameter("dateFrom", dateFrom.ToString(CultureInfo.InvariantCulture));
                service.AddQueryStringParameter("dateTo", dateTo.ToString(CultureInfo.InvariantCulture));
                // Ticks of 0 (default(DateTime)) means no time bound. Any other value is sent only
                // as hours and minutes, so the date part of timeFrom/timeTo is ignored.
                service.AddQueryStringParameter("timeFrom", timeFrom.Ticks > 0 ? timeFrom.FormatTimeHHMM(true) : null);                          // query param
                service.AddQueryStringParameter("timeTo", timeTo.Ticks > 0 ? timeTo.FormatTimeHHMM(true) : null);              // query param
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var json = await service.Get();

              

                // A null parse result still gives Parsed = true with NullResponse = true, so
                // callers must check NullResponse as well as ParseException.
                return new Response<List<RefereeMatchSelect>>(service.ParseResponse<List<RefereeMatchSelect>>(json));
            }
            catch (Exception ex)
            {
                return new Response<List<RefereeMatchSelect>>(ex);
            }
        }

        /// <summary>
        /// Check before performing the **INSERT** to RefereeMatchSelect, returns DBReturnStauts
        /// DBReturnStauts = -1 : A unknown error occured
        /// DBReturnStauts = 1 : Success
        /// DBReturnStauts = 2 : `personId` is NOT in the area of MaxDistance group of the match: FdkAssignmentFilterRefereeList
        /// DBReturnStauts = 3 : Personal Absperiode: Tilmelding er afvist, da `personId` har markeret sig med en afsperiode ('PersonalAbsencePeriod'))
        /// DBReturnStauts = 4 : Privatlivspolitik er ikke accepteret: `personId` har ikke accepteret privatlivspolitikken: person.DataProcessingConsentDate
        /// DBReturnStauts = 5 : Tilmelding til Poul har ikke åbnet endnu: var matchDatoTime = FdkMatch.MatchDate.Add(FdkMatch.KoTime); who = "FdkMatch.MatchDate, FdkMatch.KoTime";
        /// 
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="matchId"></param>
        /// <param name="poolId"></param>
        /// <returns></returns>
        public static async Task<DBReturnStatus> GetInitialRefereeMatchSelectCheck(decimal personId, int matchId, int poolId)
        {           
            try
            {
                var service = new ServiceProxy<string>(ApiMethod(nameof(GetInitialRefereeMatchSelectCheck)), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("matchId", matchId);
                service.AddQueryStringParameter("poolId", poolId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var json  = await service.Get();                
                // A null parse result is mapped to a failure status carrying the retry-later text,
                // so callers always get a non-null DBReturnStatus to compare against the codes
                // above.
                return service.ParseResponse<DBReturnStatus>(json) ?? DBReturnStatus.FromException(new ServiceNullResponseException(TXT.ErrorRetryLaterMessage));
            }
            catch (Exception e)
            {
                return DBReturnStatus.FromException(e);
            }
        }

        /// <summary>
        /// Check before performing the **DELETE** to RefereeMatchSelect, returns DBReturnStauts
        /// DBReturnStauts = -1 : A unknown error occured
        /// DBReturnStauts = 1 : Success
        /// DBReturnStauts = 2 : Aflysning ikke mulig; man kan kun aflyse, hvis man aldrig har været tilsagt til at dømme = Solgt = FdkReferee.SoldOutDate is null / or has value
        /// DBReturnStauts = 3 : Aflyse check-Dagen/timen er inde, kontakt venligst TALTENEX for at få hjælp: CheckDBdate is (day.time) dag 00:00 tid for tildeloversigt
        /// 
        /// Note:
        ///      DBReturnStatus that is NOT > 0, the FROM (device) should notify result after calling call InsertRefereeMatchSelect to notify user
        ///      Among the 3 types of poolleds, only the referee (Role.RoleCode = 'F') can Delete whereas assistant referee (Role.RoleCode = 'AR') and fourth official (Role.RoleCode = 'FO') can NOT
        ///      FdkReferee.RefereeInfo is an additional info notification when/if the referee have DELETED/CANCELED the assignment
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="matchId"></param>
        /// <param name="poolId"></param>
        /// <returns></returns>
        public static async Task<DBReturnStatus> GetInitialRefereeMatchDeleteCheck(decimal personId, int matchId, int poolId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod(nameof(GetInitialRefereeMatchDeleteCheck)), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("matchId", matchId);
                service.AddQueryStringParameter("poolId", poolId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var json = await service.Get();
                // Same null handling as the insert check, so the delete check also never returns
                // null.
                return service.ParseResponse<DBReturnStatus>(json) ?? DBReturnStatus.FromException(new ServiceNullResponseException(TXT.ErrorRetryLaterMessage));
            }
            catch (Exception e)
            {
                return DBReturnStatus.FromException(e);
            }
        }

        /// <summary>
        /// Perfoms the actual **INSERT**
        /// Use GetInitialRefereeMatchSelectCheck before, return DBReturnStatus value = 1 if OK
        /// DBReturnStatus > 0 success and always refresh notifications/viewmodel
        /// DBReturnStauts = -1 : A unknown error occured
        /// DBReturnStauts = 1 : Success
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="matchId"></param>
        /// <param name="poolId"></param>
        /// <param name="hasAbsence"></param>
        /// <param name="isAccessible"></param>
        /// <returns></returns>
        public static async Task<DBReturnStatus> InsertRefereeMatchSelect(decimal personId, int matchId, int poolId, bool hasAbsence, bool isAccessible)
        {           
            try
            {
                var service = new ServiceProxy<string>(ApiMethod(nameof(InsertRefereeMatchSelect)), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("matchId", matchId);
                service.AddQueryStringParameter("poolId", poolId);              
                service.AddQueryStringParameter("hasAbsence", hasAbsence);
                service.AddQueryStringParameter("isAccessible", isAccessible);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                // POST, unlike the checks, because this call changes server state. Running it
                // twice for the same person, match and pool gives a result decided by the service
                // alone.
                var json = await service.Post();
                // A null body gives FromNullResponse here, whereas the check methods use
                // FromException with the retry-later text. Callers may see different status
                // contents for the same empty reply.
                return service.ParseResponse<DBReturnStatus>(json) ?? DBReturnStatus.FromNullResponse();
            }
            catch(Exception e)
            {
                return DBReturnStatus.FromException(e);
            }
        }

        /// <summary>
        /// Perfoms the actual **DELETE** 
        /// Use GetInitialRefereeMatchDeleteCheck before this, return DBReturnStatus value = 1 if OK
        /// DBReturnStatus > 0 success and always refresh notifications/viewmode
        /// DBReturnStauts = -1 : An unknown error occured
        /// DBReturnStauts = 1 : Success        
        /// </summary>
        /// <param name="personId"></param>
        /// <param name="matchId"></param>
        /// <param name="poolId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public static async Task<DBReturnStatus> DeleteRefereeMatchSelect(decimal personId, int matchId, int poolId, int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod(nameof(DeleteRefereeMatchSelect)), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("matchId", matchId);
                service.AddQueryStringParameter("poolId", poolId);
                // Only the delete sends userId alongside personId. The insert has no such
                // parameter.
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var json = await service.Post();
                return service.ParseResponse<DBReturnStatus>(json) ?? DBReturnStatus.FromNullResponse();
            }
            catch (Exception e)
            {
                return DBReturnStatus.FromException(e);
            }
        }

        /// <summary>
        /// Get the list of initial referee pools with their match select counters for a selected personId
        /// Including personId's LeaderCounter/AvailableToShow, RefereePool/
        /// </summary>
        /// <param name="personId"></param>
        /// <returns></returns>
        public static async Task<Response<RefereeMatchSelectInitial>> GetInitialRefereeMatchSelect(decimal personId)
        {
            try
            {               
                var service = new ServiceProxy<string>(ApiMethod(nameof(GetInitialRefereeMatchSelect)), Lib.TaltenexWebApi);

                service.AddQueryStringParameter("personId", personId);       
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);        

                var json = await service.Get();
                var parsed = service.ParseResponse<RefereeMatchSelectInitial>(json);
                // Data is set only on a non-null parse. Every failure path returns a Response with
                // Data at default and DBReturn carrying the status.
                if (parsed != null) 
                    return new Response<RefereeMatchSelectInitial>(parsed);             

                return new Response<RefereeMatchSelectInitial>(DBReturnStatus.FromException(new ServiceNullResponseException(TXT.ErrorRetryLaterMessage))); 
            }
            catch(Exception e)
            {                   
                // Unlike GetListRefereeMatchSelectSearch, exceptions here are wrapped in DBReturn,
                // with ParseException left null and Parsed set true, so callers of the two methods
                // must check different fields.
                return new Response<RefereeMatchSelectInitial>(DBReturnStatus.FromException(e));
            }
        }
    }
    /// <summary>
    /// Result envelope whose meaning depends on the constructor used. T sets Data and NullResponse.
    /// DBReturnStatus sets DBReturn and marks it parsed. Exception sets only ParseException, with
    /// Parsed left false.
    /// </summary>
    public class Response<T>
	{
        public DBReturnStatus DBReturn { get; private set; }                                                                                            // if request was OK -  but NOT necessarily goal or desired status
        public T Data { get; set; }                                                                                                                     // actual response object from the call
		public bool Parsed { get; set; } = false;                                                                                                       // request was performed
		public Exception ParseException { get; private set; } = null;                                                                                   // if request was NOT OK

        public bool NullResponse { get; private set; } = false;
        
        /// <summary>
        /// Alias of Data. Both names read and write the same value.
        /// </summary>
        public T Single { get => Data; private set => Data = value; }

        public Response() { }

        public Response(DBReturnStatus dbReturn)
		{
            this.DBReturn = dbReturn;
			Parsed = true;
		}

		public Response(T result)
		{
			Data = result;
            Parsed = true;
            NullResponse = result == null;
		}

		/// <summary>
		/// The only constructor that lets the caller choose Parsed together with an exception.
		/// </summary>
		public Response(bool parsed, Exception parseException)
		{
			Parsed = parsed;
			ParseException = parseException;
		}

		public Response(Exception ex)
		{
			ParseException = ex;
		}

        /// <summary>
        /// Mutates this instance and returns it for chaining. It overwrites any DBReturn already
        /// set.
        /// </summary>
        public Response<T> AsNullResponse()
        {
            NullResponse = true;
            DBReturn = DBReturnStatus.FromNullResponse();
            return this;
        }
    }
}
