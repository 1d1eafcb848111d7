/*
 * Client-side wrappers that call the web API's KlubOffice routes, one method per route, covering
 * resign-member requests, match-movement requests, player-certificate requests and additional
 * permissions, and practice-match requests. Each method builds its own ServiceProxy for a single
 * route, adds query-string parameters that include the device ID, sends a GET or a POST with a
 * body, and parses the reply. The methods share no state, so callers can use them in any order.
 * Read methods wrap the parsed value in ServiceResult and return null when parsing fails or any
 * exception occurs. Write methods return a DBReturnStatus.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.RequestModels;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using PlayerCertificateRequestModel = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PlayerCertificateRequestModel;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class KlubOffice
    {
        /// <summary>
        /// Lists resign-member requests for a club, filtered by sport and status. A null result
        /// means either the response did not parse or an exception was thrown. Callers cannot tell
        /// these two cases apart.
        /// </summary>
        public static async Task<List<ResignMemberRequestModel>> GetListResignMemberRequest(Guid clubId, int sportId, int statusId)
        {
            try
            {
                // ApiMethod joins the controller name "KlubOffice" with the action name to form
                // the route. A new proxy is made per call, so no parameters carry over from an
                // earlier call.
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetListResignMemberRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                // sportId goes through EmptyIfZero, while statusId on the next line is sent as is.
                // The same split appears in every resign-member call that takes a sportId.
                service.AddQueryStringParameter("sportId", sportId.EmptyIfZero());
                service.AddQueryStringParameter("statusId", statusId);
                // The device lookup runs inside the try. If it throws, the method falls through to
                // the catch and returns null rather than propagating the error.
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                // ServiceResult is built from the parsed list. Only when Parsed is true does the
                // caller receive ListOrDefault; otherwise it receives null.
                var result = new ServiceResult<ResignMemberRequestModel>(service.ParseResponse<List<ResignMemberRequestModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Loads one resign-member request in detail. The request id is part of the route path,
        /// while memberId travels in the query string.
        /// </summary>
        public static async Task<ResignMemberRequestDetailModel> GetResignMemberRequest(int requestId, Guid memberId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetResignMemberRequest/{requestId}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("memberId", memberId);
                var response = await service.Get();
                var result = new ServiceResult<ResignMemberRequestDetailModel>(service.ParseResponse<ResignMemberRequestDetailModel>(response));
                return result.Parsed ? result.SingleOrDefault : null;
            }
            catch  { return null; }
        }

        /// <summary>
        /// Lists club members matching a birth date. The fromResignMember flag is forwarded
        /// unchanged as a query parameter.
        /// </summary>
        public static async Task<List<MemberModel>> GetListMemberByBirthDate(Guid clubId, int sportId, DateTime birthdate, bool fromResignMember)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetListMemberByBirthDate"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("sportId", sportId.EmptyIfZero());
                // The birth date is sent as its raw Ticks count with no zero check. A default
                // DateTime therefore goes out as 0, not as the text "null" used by the date
                // filters further down.
                service.AddQueryStringParameter("birthdate", birthdate.Ticks);
                service.AddQueryStringParameter("fromResignMember", fromResignMember);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<MemberModel>(service.ParseResponse<List<MemberModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Approves a resign-member request by posting the whole payload object as the body.
        /// </summary>
        public static async Task<DBReturnStatus> ApproveResignMemberRequest(KOResignMemberModel payload)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"ApproveResignMemberRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Post(payload);
                // The reply is parsed straight into DBReturnStatus with no ServiceResult check, so
                // whatever ParseResponse yields is returned to the caller.
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }

        /// <summary>
        /// Rejects a resign-member request. The request id goes in the route, memberId and userId
        /// go in the query, and the club's comment is the POST body.
        /// </summary>
        public static async Task<DBReturnStatus> RejectResignMemberRequest(int id, Guid memberId, int userId, string clubComment)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"RejectResignMemberRequest/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("memberId", memberId);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // The body is the bare comment string rather than a model object.
                var response = await service.Post(clubComment);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }

        /// <summary>
        /// Fetches a single mail-recipients object for a member of a club, with the sport filtered
        /// through EmptyIfZero.
        /// </summary>
        public static async Task<MailRecieversModel> GetResignMemberMailRecievers(Guid clubId, Guid memberId, int sportId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetResignMemberMailRecievers"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("memberId", memberId);
                service.AddQueryStringParameter("sportId", sportId.EmptyIfZero());
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<MailRecieversModel>(service.ParseResponse<MailRecieversModel>(response));
                return result.Parsed ? result.SingleOrDefault : null;
            }
            catch  { return null; }
        }

        /// <summary>
        /// Posts a mail model for the resign-member request whose id is in the route, with the
        /// acting userId in the query.
        /// </summary>
        public static async Task<DBReturnStatus> SendMailResignMemberRequest (KOMailModel mail, int id, int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"SendMailResignMemberRequest/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Post(mail);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }

        /// <summary>
        /// Lists match-movement requests. Here clubId is an int, whereas the resign-member calls
        /// above take it as a Guid.
        /// </summary>
        public static async Task<List<MatchMovementRequestModel>> GetListMatchMovementRequest(int clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListMatchMovementRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<MatchMovementRequestModel>(service.ParseResponse<List<MatchMovementRequestModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        public static async Task<MatchMovementRequestModel> GetMatchMovementRequest(int id)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetMatchMovementRequest/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<MatchMovementRequestModel>(service.ParseResponse<MatchMovementRequestModel>(response));
                return result.Parsed ? result.SingleOrDefault : null;
            }
            catch  { return null; }
        }

        /// <summary>
        /// A single route handles both outcomes. The approve flag chooses between them, and the
        /// remark is posted as the body.
        /// </summary>
        public static async Task<DBReturnStatus> ApproveRejectMatchMovementRequest(int id, bool approve, int userId, string remark)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"ApproveRejectMatchMovementRequest/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("approve", approve);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Post(remark);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }

        /// <summary>
        /// Fetches the status list for player-certificate requests. No parameters are sent apart
        /// from the device ID.
        /// </summary>
        public static async Task<List<RequestStatusModel>> GetListPlayerCertificateRequestStatus()
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListPlayerCertificateRequestStatus"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<RequestStatusModel>(service.ParseResponse<List<RequestStatusModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Lists player-certificate requests for a club by status and date range.
        /// </summary>
        public static async Task<List<PlayerCertificateRequestModel>> GetListPlayerCertificateRequest(int clubId, int statusId, DateTime dateFrom, DateTime dateTo)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListPlayerCertificateRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("statusId", statusId);
                // An unset date is sent as the literal text "null" instead of a tick count. A
                // default DateTime has 0 ticks, so the check fails and "null" is sent. Any later
                // date is sent as its tick count written as a decimal string.
                service.AddQueryStringParameter("dateFrom", dateFrom.Ticks > 0 ? dateFrom.Ticks.ToString() : "null");
                service.AddQueryStringParameter("dateTo", dateTo.Ticks > 0 ? dateTo.Ticks.ToString() : "null");
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<PlayerCertificateRequestModel>(service.ParseResponse<List<PlayerCertificateRequestModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Loads one player-certificate request. Unlike most calls here, it also sends the app
        /// version.
        /// </summary>
        public static async Task<PlayerCertificateRequestDetailModel> GetPlayerCertificateRequest(int id , Guid clubId, Guid? memberId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetPlayerCertificateRequest/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                // memberId is optional. The parameter is left out entirely when no value is given,
                // rather than being sent empty.
                if (memberId.HasValue) service.AddQueryStringParameter("memberId",memberId.Value );
                // The null-conditional operator makes the app-version value null when
                // GetAppVersion returns null.
                service.AddQueryStringParameter("appversion", Lib.AppResources.GetAppVersion()?.ToString());
                var response = await service.Get();
                var result = new ServiceResult<PlayerCertificateRequestDetailModel>(service.ParseResponse<PlayerCertificateRequestDetailModel>(response));
                return result.Parsed ? result.SingleOrDefault : null;
            }
            catch  { return null; }
        }

        /// <summary>
        /// Approves a player-certificate request by posting the model as the body, with both the
        /// device ID and the app version in the query.
        /// </summary>
        public static async Task<DBReturnStatus> ApprovePlayerCertificateRequest(KOPlayerCertificateModel payload)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"ApprovePlayerCertificateRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("appversion", Lib.AppResources.GetAppVersion()?.ToString());
				var response = await service.Post(payload);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }


        /// <summary>
        /// Rejects a player-certificate request. The id is carried inside the body model, not in
        /// the route as in the other single-item calls.
        /// </summary>
        public static async Task<DBReturnStatus> RejectPlayerCertificateRequest(int id, int userId, string remark, QuestionnaireAnswerModel[] questionnaireAnswers)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"RejectPlayerCertificateRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("appversion", Lib.AppResources.GetAppVersion()?.ToString());
                // The arguments are packed into one reject model, so the userId, the remark and
                // the questionnaire answers all travel in the POST body together with the id.
                var payload = new KOPlayerCertificateRejectModel() { Id = id, UserId = userId, Remark = remark, QuestionAnswerList = questionnaireAnswers};
                var response = await service.Post(payload);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }

        /// <summary>
        /// Fetches the status list for additional-permission requests, sending only the device ID.
        /// </summary>
        public static async Task<List<RequestStatusModel>> GetListPlayerCertificateAdditionalPermissionStatus()
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetListPlayerCertificateAdditionalPermissionStatus"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<RequestStatusModel>(service.ParseResponse<List<RequestStatusModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Lists additional-permission requests for a club and status. The result is wrapped in
        /// ServiceResult and becomes null if parsing fails.
        /// </summary>
        public static async Task<List<PlayerCertificateAdditionalPermissionModel>> GetListPlayerCertificateAdditionalPermission(int clubId, int statusId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetListPlayerCertificateAdditionalPermission"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("statusId", statusId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<PlayerCertificateAdditionalPermissionModel>(service.ParseResponse<List<PlayerCertificateAdditionalPermissionModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch  { return null; }
        }

        /// <summary>
        /// Loads one additional-permission request. The id is in the route and clubId is in the
        /// query.
        /// </summary>
        public static async Task<PlayerCertificateAdditionalPermissionModel> GetPlayerCertificateAdditionalPermission(int id, int clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetPlayerCertificateAdditionalPermission/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<PlayerCertificateAdditionalPermissionModel>(service.ParseResponse<PlayerCertificateAdditionalPermissionModel>(response));
                return result.Parsed ? result.SingleOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Approves or rejects an additional permission. The club, user, flag, department and team
        /// all go in the query, and the remark is the POST body.
        /// </summary>
        public static async Task<DBReturnStatus> ApprovePlayerCertificateAdditionalPermission(int id, int clubId, int userId, bool approve, int departmentId, int teamId, string remark)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"ApprovePlayerCertificateAdditionalPermission/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("approve", approve);
                service.AddQueryStringParameter("departmentId", departmentId);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Post(remark);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch (Exception ex)  { return DBReturnStatus.FromException(ex); }
        }
        /// <summary>
        /// Lists practice-match requests for a club. It uses the same date rule as the certificate
        /// list, so an unset date is sent as "null".
        /// </summary>
        public static async Task<List<PracticeMatchRequestModel>> GetListPracticeMatchRequest(int clubId, DateTime dateFrom, DateTime dateTo)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "GetListPracticeMatchRequest"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("dateFrom", dateFrom.Ticks > 0 ? dateFrom.Ticks.ToString() : "null");
                service.AddQueryStringParameter("dateTo", dateTo.Ticks > 0 ? dateTo.Ticks.ToString() : "null");
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<PracticeMatchRequestModel>(service.ParseResponse<List<PracticeMatchRequestModel>>(response));
                return result.Parsed ? result.ListOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Loads one practice-match request in detail, keyed by the id in the route and the clubId
        /// in the query.
        /// </summary>
        public static async Task<PracticeMatchRequestDetailModel> GetPracticeMatchRequest(int id, int clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", $"GetPracticeMatchRequest/{id}"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Get();
                var result = new ServiceResult<PracticeMatchRequestDetailModel>(service.ParseResponse<PracticeMatchRequestDetailModel>(response));
                return result.Parsed ? result.SingleOrDefault : null;
            }
            catch { return null; }
        }

        /// <summary>
        /// Creates a practice match from the posted model for the given club.
        /// </summary>
        public static async Task<DBReturnStatus> CreatePracticeMatch(PracticeMatch practiceMatch, int clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "CreatePracticeMatch"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Post(practiceMatch);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch { return null; }
        }

        /// <summary>
        /// Posts a reject model for a practice match under the given club.
        /// </summary>
        public static async Task<DBReturnStatus> RejectPracticeMatch(RejectPracticeMatchModel reject, int clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("KlubOffice", "RejectPracticeMatch"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                var response = await service.Post(reject);
                return service.ParseResponse<DBReturnStatus>(response);
            }
            catch { return null; }
        }

	}
}
