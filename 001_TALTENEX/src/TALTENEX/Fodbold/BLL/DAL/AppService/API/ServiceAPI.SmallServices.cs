/*
 * Wraps remote calls for sponsor banners, rows and seasons, pools and standings, questionnaires,
 * referee data and course attendance, grouped as static nested classes of the partial ServiceAPI.
 * Each method builds a ServiceProxy, either by method name against its default endpoint or through
 * ApiMethod against Lib.TaltenexWebApi. It adds arguments as named POST payload items, unnamed
 * positional request parameters or query-string parameters, sends the request and parses the
 * string response into DTOs. Failure handling differs by method: some return null, some return a
 * tuple or DBReturnDTO carrying the error, some wrap it in a ServiceResult, and the methods
 * without try blocks let exceptions reach the caller. The only shared state read is
 * AuthorizationUtils.SharedUserId and the device ID from Lib.AppResources, so no call order
 * between methods is required.
 */
using System.Threading.Tasks;
using System;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Net.Http;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Auth;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        /// <summary>
        /// Four GetSponsorBanners overloads that build the same request. They differ only in
        /// whether Type comes from an enum, sent as its ToString name, or from a raw string, and
        /// whether User comes from the shared login or from an explicit argument.
        /// </summary>
        public static class Sponsor
        {
            /// <summary>
            /// Enum overload that takes the user from AuthorizationUtils. Any exception, including
            /// a malformed keyValuePairs array, is swallowed and turned into a null result.
            /// </summary>
            public static async Task<System.Collections.Generic.List<SponsorBannerDTO>> GetSponsorBanners(SponsorBannerType bannerType, params string[] keyValuePairs)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetSponsorBanners");
                    var payload = new PostPayload();
                    payload.AddItem("Type", bannerType.ToString());

                    // User is sent only for a positive shared id, so with nobody logged in (id 0)
                    // the request carries no User item at all.
                    if (AuthorizationUtils.SharedUserId > 0)
                    {
                        payload.AddItem("User", AuthorizationUtils.SharedUserId);
                    }

                    // keyValuePairs is read as a flat alternating list of keys and values, so
                    // ("Club", "12", "Team", "7") adds Club=12 and Team=7. An odd-length array
                    // makes the last key read past the end, which throws and ends in the catch
                    // below.
                    if (keyValuePairs.NotNullAndAny())
                    {
                        for (int i = 0; i < keyValuePairs.Length; i++)
                        {
                            // Only even indexes are treated as keys, and each value is picked up
                            // as i + 1 beside its key rather than on its own pass of the loop.
                            if (!i.IsOdd())
                            {
                                payload.AddItem(keyValuePairs[i], keyValuePairs[i + 1]);
                            }
                        }
                    }

                    // The response string is handed to SponsorBannerDTO.ParseList unchanged, so
                    // the list returned here is whatever that parser produces.
                    var response = await service.Post(payload);

                    var banners = SponsorBannerDTO.ParseList(response);

                    return banners;
                }
                catch
                {
                    // Null stands for every failure: network errors, parse exceptions and bad
                    // key/value arrays cannot be told apart by the caller.
                    return null;
                }
            }

            /// <summary>
            /// Same request as the enum overload, but Type is passed through as the caller's string
            /// with no conversion.
            /// </summary>
            public static async Task<System.Collections.Generic.List<SponsorBannerDTO>> GetSponsorBanners(string bannerType, params string[] keyValuePairs)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetSponsorBanners");
                    var payload = new PostPayload();
                    payload.AddItem("Type", bannerType);

                    if (AuthorizationUtils.SharedUserId > 0)
                    {
                        payload.AddItem("User", AuthorizationUtils.SharedUserId);
                    }

                    if (keyValuePairs.NotNullAndAny())
                    {
                        for (int i = 0; i < keyValuePairs.Length; i++)
                        {
                            if (!i.IsOdd())
                            {
                                payload.AddItem(keyValuePairs[i], keyValuePairs[i + 1]);
                            }
                        }
                    }

                    var response = await service.Post(payload);

                    var banners = SponsorBannerDTO.ParseList(response);

                    return banners;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// The explicit userId is always sent, even when it is zero or negative, unlike the
            /// overloads that read the shared id.
            /// </summary>
            public static async Task<System.Collections.Generic.List<SponsorBannerDTO>> GetSponsorBanners(SponsorBannerType bannerType, int userId, params string[] keyValuePairs)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetSponsorBanners");
                    var payload = new PostPayload();
                    payload.AddItem("Type", bannerType.ToString());
                    // Added before the extra pairs, so a "User" key inside keyValuePairs would be
                    // a second User item.
                    payload.AddItem("User", userId);

                    if (keyValuePairs.NotNullAndAny())
                    {
                        for (int i = 0; i < keyValuePairs.Length; i++)
                        {
                            if (!i.IsOdd())
                            {
                                payload.AddItem(keyValuePairs[i], keyValuePairs[i + 1]);
                            }
                        }
                    }

                    var response = await service.Post(payload);

                    var banners = SponsorBannerDTO.ParseList(response);

                    return banners;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// String-typed Type with an explicit userId; otherwise identical to the enum version
            /// above it.
            /// </summary>
            public static async Task<System.Collections.Generic.List<SponsorBannerDTO>> GetSponsorBanners(string bannerType, int userId, params string[] keyValuePairs)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetSponsorBanners");
                    var payload = new PostPayload();
                    payload.AddItem("Type", bannerType);
                    payload.AddItem("User", userId);

                    if (keyValuePairs.NotNullAndAny())
                    {
                        for (int i = 0; i < keyValuePairs.Length; i++)
                        {
                            if (!i.IsOdd())
                            {
                                payload.AddItem(keyValuePairs[i], keyValuePairs[i + 1]);
                            }
                        }
                    }

                    var response = await service.Post(payload);

                    var banners = SponsorBannerDTO.ParseList(response);

                    return banners;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Reference lists and rows: seasons and genders come from the web API keyed by device,
        /// while rows use the default endpoint with positional parameters.
        /// </summary>
        public static class Row
        {
            /// <summary>
            /// Seasons come from the Taltenex web API, not the ServiceProxy default endpoint, and
            /// are tied to this device's ID. Any failure or unparsed response gives null.
            /// </summary>
            public static async Task<System.Collections.Generic.List<SeasonModel>> GetSeasonList()
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Row", "GetListSeason"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    var response = await service.Get();

                    // ParseResponse deserializes the body into a list, and ServiceResult records
                    // whether that worked.
                    var serviceResult = new ServiceResult<SeasonModel>(service.ParseResponse<System.Collections.Generic.List<SeasonModel>>(response));

                    // An unparsed body yields null instead of ListOrDefault, matching the null
                    // returned by the catch.
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Same path as GetSeasonList, with the GetListRowGender action and PersonGender items.
            /// </summary>
            public static async Task<System.Collections.Generic.List<PersonGender>> GetRowGenderList()
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Row", "GetListRowGender"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    var response = await service.Get();

                    var serviceResult = new ServiceResult<PersonGender>(service.ParseResponse<System.Collections.Generic.List<PersonGender>>(response));

                    // Null on a failed parse, so callers test for null rather than for an empty
                    // list.
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// No try block, so transport exceptions reach the caller, while a parse failure
            /// becomes an error ServiceResult.
            /// </summary>
            public static async Task<ServiceResult<DTO.Row>> GetRows(int union, int area, int division, int gender, int year)
            {
                var service = new ServiceProxy<string>("GetRows");
                // The five values are added without names, so only the order of these calls
                // (union, area, division, gender, year) tells them apart on the wire.
                service.AddRequestParameter(union);
                service.AddRequestParameter(area);
                service.AddRequestParameter(division);
                service.AddRequestParameter(gender);
                service.AddRequestParameter(year);

                var response = await service.Get();

                var serviceResult = new ServiceResult<DTO.Row>(DTO.Row.ParseList(response));

                // On a failed parse the partial result is dropped and replaced by one carrying
                // ServiceResponseException, so callers inspect the error instead of the list.
                return serviceResult.Parsed ? serviceResult : new ServiceResult<DTO.Row>(new ServiceResponseException());
            }
        }

        /// <summary>
        /// Pool data: team lists, share links, pool lists, standings, sub-pool scores, pool info
        /// and top scorers, each with its own way of reporting failure.
        /// </summary>
        public static class Pool
        {
            /// <summary>
            /// Returns a tuple so the caller gets a message on failure; Message is null only on
            /// success.
            /// </summary>
            public static async Task<(bool Success, System.Collections.Generic.List<TeamInfoDTO> team, string Message)> GetPoolTeamList(string poolId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetPoolTeamList");
                    var payload = new PostPayload();
                    payload.AddItem("Pool", poolId);

                    var response = await service.Post(payload);

                    System.Console.WriteLine(response);

                    var serviceResult = TeamInfoDTO.ParseList(response);

                    if (serviceResult.Parsed)
                    {
                        return new(true, serviceResult.List, null);
                    }
                    else
                    {
                        // On a parse failure the tuple still carries serviceResult.List, whatever
                        // it holds, along with the localized "response_parse_error" text.
                        return new(false, serviceResult.List, TXT.Get("response_parse_error"));
                    }
                }
                catch (Exception ex)
                {
                    // An exception gives a null team list and the exception's own message.
                    return new(false, null, ex.Message);
                }
            }

            /// <summary>
            /// Builds a share link through the generic GetUrlComposer action, picked by its Type
            /// item.
            /// </summary>
            public static async Task<DBReturnDTO> SharePoolPosition(int poolId, string union, int teamId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetUrlComposer");
                    var payload = new PostPayload();
                    payload.AddItem("Type", "SharePoolPosition");
                    payload.AddItem("Pool", poolId);
                    payload.AddItem("Union", union);

                    // Team is optional: a teamId of 0 or less leaves it out, so the request covers
                    // the pool as a whole.
                    if (teamId > 0)
                    {
                        payload.AddItem("Team", teamId);
                    }

                    var response = await service.Post(payload);

                    System.Console.WriteLine(response);

                    // ResponseOK separates HTTP success from failure. On failure the DBReturnDTO
                    // is built from the raw HttpResponseMessage, so the status details are kept
                    // rather than parsing an error body as data.
                    if (service.ResponseOK)
                    {
                        return DBReturnDTO.FromResponse(response);
                    }
                    else
                    {
                        return DBReturnDTO.FromHttpResponseMessage(service.ResponseMessage);
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions become a DBReturnDTO as well, so this method never returns null
                    // from its own code.
                    return DBReturnDTO.FromException(ex);
                }
            }

            /// <summary>
            /// A single positional rowId; exceptions are not caught, and a failed parse becomes an
            /// error ServiceResult.
            /// </summary>
            public static async Task<ServiceResult<DTO.Pool>> GetPools(int rowId)
            {
                var service = new ServiceProxy<string>("GetPools");
                service.AddRequestParameter(rowId);

                var response = await service.Get();
                var serviceResult = new ServiceResult<DTO.Pool>(DTO.Pool.ParseList(response));

                return serviceResult.Parsed ? serviceResult : new ServiceResult<DTO.Pool>(new ServiceResponseException());
            }

            /// <summary>
            /// Standings come from the Taltenex web API. The query key is "DeviceId" here, while the
            /// Row and Questionnaire calls use "deviceId". Exceptions are not caught.
            /// </summary>
            public static async Task<ServiceResult<PoolPositionDTO>> GetPosition(int poolId)
            {
                var service = new ServiceProxy<string>(ApiMethod("PoolScore", "GetPoolScore"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceId", Lib.AppResources.GetDevice().ID);
                // The pool id goes in the query string next to the device id rather than as a
                // positional parameter.
                service.AddQueryStringParameter("PoolId", poolId);

                var response = await service.Get();

                // The standings body is deserialized as a list of PoolPositionDTO before being
                // wrapped.
                var serviceResult = new ServiceResult<PoolPositionDTO>(service.ParseResponse<System.Collections.Generic.List<PoolPositionDTO>>(response));

                return serviceResult.Parsed ? serviceResult : new ServiceResult<PoolPositionDTO>(new ServiceResponseException());
            }

            /// <summary>
            /// Same pattern and key casing as GetPosition, using the GetSubPoolScores action;
            /// exceptions are not caught here either.
            /// </summary>
            public static async Task<ServiceResult<SubPoolScoreDTO>> GetSubPoolScores(int poolId)
            {
                var service = new ServiceProxy<string>(ApiMethod("PoolScore", "GetSubPoolScores"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("DeviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("PoolId", poolId);

                var response = await service.Get();

                var serviceResult = new ServiceResult<SubPoolScoreDTO>(service.ParseResponse<System.Collections.Generic.List<SubPoolScoreDTO>>(response));

                return serviceResult.Parsed ? serviceResult : new ServiceResult<SubPoolScoreDTO>(new ServiceResponseException());
            }

            /// <summary>
            /// Wraps every outcome in a ServiceResult: a success, a parse error or the caught
            /// exception.
            /// </summary>
            public static async Task<ServiceResult<PoolInfoDTO>> GetPoolInfo(int poolId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetPoolInfo");
                    service.AddRequestParameter(poolId);

                    var response = await service.Get();
                    // The raw response is logged before parsing, so a body that fails to parse is
                    // still recorded.
                    SSLogger.Log(response);

                    var poolInfo = PoolInfoDTO.ParseSingle(response);

                    // A null from ParseSingle is the only parse-failure signal here and becomes
                    // ServiceResponseParseException.
                    return poolInfo != null ? new ServiceResult<PoolInfoDTO>(poolInfo) : new ServiceResult<PoolInfoDTO>(new ServiceResponseParseException());
                }
                catch (Exception ex)
                {
                    return new ServiceResult<PoolInfoDTO>(ex);
                }
            }

            /// <summary>
            /// The flag all is sent as the second positional parameter after conversion through
            /// ToInt.
            /// </summary>
            public static async Task<ServiceResult<PoolTopScorer>> GetPoolTopScorer(int poolId, bool all)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetPoolTopScorer");

                    service.AddRequestParameter(poolId);
                    service.AddRequestParameter(all.ToInt());

                    var response = await service.Get();

                    SSLogger.Log(response);

                    var topScorers = PoolTopScorer.ParseList(response);

                    // An empty list counts as failure too, so a pool with no scorers comes back as
                    // ServiceResponseParseException rather than an empty success.
                    return topScorers.NotNullAndAny() ? new ServiceResult<PoolTopScorer>(topScorers) : new ServiceResult<PoolTopScorer>(new ServiceResponseParseException());
                }
                catch (Exception ex)
                {
                    return new ServiceResult<PoolTopScorer>(ex);
                }
            }
        }

        /// <summary>
        /// Questionnaire flow against the web API: fetch a questionnaire by id, then step through
        /// questions based on the previous answer.
        /// </summary>
        public static class Questionnaire
        {
            public static async Task<QuestionnaireModel> GetQuestionnaire(int id)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Questionnaire", "GetQuestionnaire"), Lib.TaltenexWebApi);
                    // The id parameter is added before the device id; both are named, so their
                    // order does not matter.
                    service.AddQueryStringParameter("id", id);
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    var response = await service.Get();

                    var serviceResult = new ServiceResult<QuestionnaireModel>(service.ParseResponse<QuestionnaireModel>(response));

                    // Returns the single parsed model, or null when parsing failed.
                    return serviceResult.Parsed ? serviceResult.SingleOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// questionId and answeroptionId are optional. Passing 0 for both sends only
            /// questionnaireId and deviceId, and a positive value adds the matching key.
            /// </summary>
            public static async Task<QuestionModel> GetNextQuestion(int questionnaireId, int questionId, int answeroptionId)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Questionnaire", "GetNextQuestion"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("questionnaireId", questionnaireId);

                    if (questionId > 0)
                    {
                        service.AddQueryStringParameter("questionId", questionId);
                    }

                    if (answeroptionId > 0)
                    {
                        service.AddQueryStringParameter("answeroptionId", answeroptionId);
                    }

                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    var response = await service.Get();

                    var serviceResult = new ServiceResult<QuestionModel>(service.ParseResponse<QuestionModel>(response));

                    // Null covers both a failed parse and any exception from the catch.
                    return serviceResult.Parsed ? serviceResult.SingleOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Referee lookups and confirmation; only InsertMatchRefereeConfirm catches exceptions, and
        /// the others let them reach the caller.
        /// </summary>
        public static class Referee
        {
            /// <summary>
            /// RefereeCardDTO.ParseSingle already returns a ServiceResult, so it is passed through
            /// directly when Parsed.
            /// </summary>
            public static async Task<ServiceResult<RefereeCardDTO>> GetRefInfo(long personId)
            {
                var service = new ServiceProxy<string>("GetRefInfo");
                var payload = new PostPayload();
                payload.AddItem("Person", personId);

                var response = await service.Post(payload);

                System.Console.WriteLine(response);

                var serviceResult = RefereeCardDTO.ParseSingle(response);

                // A failed parse is replaced with an explicit unsuccessful result carrying
                // ServiceResponseParseException.
                return serviceResult.Parsed ? serviceResult : new ServiceResult<RefereeCardDTO>(false, new ServiceResponseParseException());
            }

            /// <summary>
            /// Fetches a referee's match program for a date range sent as raw tick counts.
            /// </summary>
            public static async Task<ServiceResult<RefMatchProgramDTO>> GetRefMatchProgram(long personId, DateTime dateFrom, DateTime dateTo)
            {
                var service = new ServiceProxy<string>("GetRefMatchProgram");
                var payload = new PostPayload();
                payload.AddItem("Person", personId);
                // Ticks count 100-nanosecond intervals from DateTime.MinValue and carry no
                // DateTimeKind, so local and UTC inputs with the same clock value send the same
                // number.
                payload.AddItem("DateFrom", dateFrom.Ticks);
                payload.AddItem("DateTo", dateTo.Ticks);

                var response = await service.Post(payload);

                var dto = new RefMatchProgramDTO();

                // ParseListXml reports success as a bool and leaves the parsed items in
                // dto.ListOutput, which is only read when it returns true.
                if (dto.ParseListXml(response))
                {
                    return new ServiceResult<RefMatchProgramDTO>(dto.ListOutput);
                }
                else
                {
                    return new ServiceResult<RefMatchProgramDTO>(new ServiceResponseException());
                }
            }

            /// <summary>
            /// Optional values are sent only when present: the org club ids when HasValue (so an
            /// explicit 0 is still sent) and the stadium only when positive.
            /// </summary>
            public static async Task<ServiceResult<RefMatchInfoDTO>> GetRefMatchInfo(int matchId, int poolId, int rowId, int homeTeamId, int awayTeamId, int stadiumId, long personId, int? orgHomeClubId = null, int? orgAwayClubId = null)
            {
                var service = new ServiceProxy<string>("GetRefMatchInfo");
                var payload = new PostPayload();
                payload.AddItem("Match", matchId);
                payload.AddItem("Pool", poolId);
                payload.AddItem("Row", rowId);
                payload.AddItem("HomeTeam", homeTeamId);
                payload.AddItem("AwayTeam", awayTeamId);
                payload.AddItem("Person", personId);

                if (orgHomeClubId.HasValue)
                {
                    payload.AddItem("OrgHomeClub", orgHomeClubId.Value);
                }

                if (orgAwayClubId.HasValue)
                {
                    payload.AddItem("OrgAwayClub", orgAwayClubId.Value);
                }

                if (stadiumId > 0)
                {
                    payload.AddItem("Stadium", stadiumId);
                }

                var response = await service.Post(payload);

                System.Console.WriteLine(response);

                var dto = RefMatchInfoDTO.Parse(response);

                // A null from Parse is the failure signal and becomes a parse-exception result.
                if (dto != null)
                {
                    return new ServiceResult<RefMatchInfoDTO>(dto);
                }
                else
                {
                    return new ServiceResult<RefMatchInfoDTO>(false, new ServiceResponseParseException());
                }
            }

            /// <summary>
            /// Records a referee's confirmation of a match and returns the server's reply parsed by
            /// the DBReturnDTO constructor.
            /// </summary>
            public static async Task<DBReturnDTO> InsertMatchRefereeConfirm(int matchID, int poolID, long personID, int userID)
            {
                try
                {
                    var service = new ServiceProxy<string>("InsertMatchRefereeConfirm");
                    var payload = new PostPayload();
                    payload.AddItem("Match", matchID);
                    payload.AddItem("Pool", poolID);
                    payload.AddItem("Person", personID);
                    payload.AddItem("User", userID);

                    var response = await service.Post(payload);

                    System.Console.WriteLine(response);

                    return new DBReturnDTO(response);
                }
                catch
                {
                    // Unlike SharePoolPosition, an exception here yields null, so callers must
                    // check for null before reading the result.
                    return null;
                }
            }
        }

        /// <summary>
        /// Course attendance: list a manager's courses, list members of a course and mark a
        /// member's arrival.
        /// </summary>
        public static class QRCourse
        {
            public static async Task<System.Collections.Generic.List<CourseDTO>> GetManagerCourseList(long personId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetManagerCourseList");
                    var payload = new PostPayload();
                    payload.AddItem("Person", personId);

                    var response = await service.Post(payload);

                    System.Console.WriteLine(response);

                    var serviceResult = CourseDTO.ParseList(response);

                    // Only a parsed result returns its list; a failed parse falls through to null,
                    // the same value the catch gives.
                    if (serviceResult.Parsed)
                    {
                        return serviceResult.List;
                    }

                    return null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Course and member are identified by strings here, sent as Settlement and Person.
            /// </summary>
            public static async Task<System.Collections.Generic.List<CourseMemberDTO>> GetCourseMemberList(string settlementId, string person)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetCourseMemberList");
                    var payload = new PostPayload();
                    payload.AddItem("Settlement", settlementId);
                    payload.AddItem("Person", person);

                    var response = await service.Post(payload);

                    System.Console.WriteLine(response);

                    var serviceResult = CourseMemberDTO.ParseList(response);

                    if (serviceResult.Parsed)
                    {
                        return serviceResult.List;
                    }

                    return null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Sets or clears one member's arrival; user is sent as the User item alongside the
            /// change.
            /// </summary>
            public static async Task<DBReturnDTO> SetCourseMemberArrival(string settlementId, string person, bool arrived, int user)
            {
                try
                {
                    var service = new ServiceProxy<string>("SetCourseMemberArrival");
                    var payload = new PostPayload();
                    payload.AddItem("Settlement", settlementId);
                    payload.AddItem("Person", person);
                    payload.AddItem("Arrived", arrived);
                    payload.AddItem("User", user);

                    var response = await service.Post(payload);

                    // The response is parsed without checking ResponseOK, so an error body goes
                    // through the same FromResponse path as a success.
                    return DBReturnDTO.FromResponse(response);
                }
                catch
                {
                    // Exceptions give null rather than a DBReturnDTO, as in
                    // InsertMatchRefereeConfirm.
                    return null;
                }
            }
        }
    }
}
