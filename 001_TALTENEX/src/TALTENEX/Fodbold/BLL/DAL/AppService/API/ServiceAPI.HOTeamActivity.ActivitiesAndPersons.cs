/*
 * Wraps the team-activity actions of the web API as static async calls. Each method builds a
 * ServiceProxy for one "TeamActivity" action against TaltenexWebApi and adds query parameters: the
 * device id on every call, and on most calls the user id, the app version and entity ids. It then
 * sends a GET, POST or DELETE and parses the raw response. Read methods return a model or a list,
 * or null when parsing fails or any exception is caught. Write methods return a DBReturnStatus and
 * turn caught exceptions into one through DBReturnStatus.FromException. The only shared state read
 * is the local user or person from AuthorizationUtils and the device and version from
 * AppResources.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PageNotification;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.SignUp;
using AlreTor.BLL.DAL.Remote.Service;
using static TALTENEX.Fodbold.BLL.Lib;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class HOTeamActivity
        {
            /// <summary>
            /// Sends only the device id. The caller gets null both when the response does not parse
            /// and when anything throws, so null means "no usable answer" and cannot be told apart
            /// by cause.
            /// </summary>
            public static async Task<List<SignUpTypeModel>> GetTeamActivitySignUpTypeList()
            {
                // Proxy construction and the AppResources lookup also sit inside the try, so a
                // failure there is silenced the same way as a failed request.
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetTeamActivitySignUpTypeList"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

                    // The raw response is awaited first and then handed to ParseResponse. The
                    // ServiceResult wrapper reports through Parsed whether that parse succeeded.
                    var r = await proxy.Get();

                    var s = new ServiceResult<SignUpTypeModel>(proxy.ParseResponse<List<SignUpTypeModel>>(r));

                    // When Parsed is true, ListOrDefault decides what an empty or missing list
                    // becomes. Only an unparsed result is turned into null here.
                    return s.Parsed ? s.ListOrDefault : null;
                }
                catch
                {
                }

                // Reached only after the empty catch swallowed an exception, because both branches
                // of the conditional above already return.
                return null;
            }

            /// <summary>
            ///     Inserts new team activity.
            /// </summary>
            /// <param name="teamActivityModel"></param>
            /// <returns></returns>
            public static async Task<DBReturnStatus> InsertTeamActivity(KOTeamActivityModel teamActivityModel)
            {
                // The model travels as the POST body, while the acting user and the device go in
                // the query string. Unlike the read methods, failures come back as a status value
                // instead of null, so callers inspect the returned DBReturnStatus rather than
                // catching.
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "InsertTeamActivity"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

                    var r = await proxy.Post(teamActivityModel);

                    // The status is parsed straight from the response with no ServiceResult
                    // wrapper, so whatever ParseResponse yields is returned unchanged.
                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    // Converts any exception, including one raised while reading LocalUser or the
                    // device, into a status object, so this method does not throw for failures
                    // inside the try.
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Builds the same request as InsertTeamActivity, with the same body, userId and
            /// deviceId. The only difference in what is sent is the action name.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateTeamActivity(KOTeamActivityModel teamActivityModel)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "UpdateTeamActivity"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

                    var r = await proxy.Post(teamActivityModel);

                    var s = proxy.ParseResponse<DBReturnStatus>(r);

                    return s;
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Both flags default to false, so DeleteTeamActivity(42) sends id 42 with
            /// logInMessageCenter and deleteRecurrence both false. All values go in the query
            /// string, and the DELETE carries no body.
            /// </summary>
            public static async Task<DBReturnStatus> DeleteTeamActivity(int teamActivityId, bool logInMessageCenter = false, bool deleteRecurrence = false)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "DeleteTeamActivity"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("id", teamActivityId);
                    proxy.AddQueryStringParameter("logInMessageCenter", logInMessageCenter);
                    proxy.AddQueryStringParameter("deleteRecurrence", deleteRecurrence);
                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

                    var r = await proxy.Delete();

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Sends no userId, unlike most writes in this class. Only the device, the activity id
            /// and the flag identify the change.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateTeamActivityVisibleToAll(int activityId, bool visibleToAll)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "UpdateTeamActivityVisibleToAll"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("id", activityId);
                    // The key is produced with nameof, so the query key is the literal text
                    // "visibleToAll". Renaming the C# parameter would change the key the server
                    // receives.
                    proxy.AddQueryStringParameter(nameof(visibleToAll), visibleToAll);

                    // Every value is already in the query string, so an empty payload is posted.
                    var r = await proxy.Post(PostPayload.Empty);

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Identifies the person by activity, person id and whether they are a team person. The
            /// app version uses a null-conditional call, so a missing version is passed on as null
            /// instead of throwing.
            /// </summary>
            public static async Task<TeamActivityPersonModel> GetTeamActivityPerson(int activityId, decimal personId, bool isTeamPerson)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetTeamActivityPerson"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("personId", personId);
                    proxy.AddQueryStringParameter("isTeamPerson", isTeamPerson);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());
                    var r = await proxy.Get();
                    var s = new ServiceResult<TeamActivityPersonModel>(proxy.ParseResponse<TeamActivityPersonModel>(r));

                    // A single model is returned only when parsing succeeded. Otherwise control
                    // falls through to the null return below.
                    if (s.Parsed)
                        return s.Single;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// The record id is placed in the URL path rather than in the query string, so it
            /// becomes part of the action route.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateTeamActivityPersonApproveSelection(int id, TeamRole role)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", $"UpdateTeamActivityPersonApproveSelection/{id}"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    // Sends true only when the role is Coach. Every other TeamRole value sends
                    // false.
                    proxy.AddQueryStringParameter("createdByTeamPerson", role == TeamRole.Coach);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    // The id and flags are already in the path and query, so the POST body is
                    // empty.
                    var r = await proxy.Post(PostPayload.Empty);


                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// The route is GetListTeamActivityTeamMemberPerson, which is not the method's name.
            /// The action string alone decides which endpoint is called.
            /// </summary>
            public static async Task<List<TeamActivityTeamMemberPersonModel>> GetTeamActivityTeamMemberPersonList(int activityId, bool isTeamPerson)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetListTeamActivityTeamMemberPerson"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("isTeamPerson", isTeamPerson);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Get();

                    // The response is parsed as a list and wrapped. As in the sign-up type read,
                    // null is returned only when the parse fails or an exception was swallowed.
                    var s = new ServiceResult<TeamActivityTeamMemberPersonModel>(proxy.ParseResponse<List<TeamActivityTeamMemberPersonModel>>(r));

                    return s.Parsed ? s.ListOrDefault : null;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Posts the whole person model as the body. The acting user comes from the local user,
            /// not from the payload.
            /// </summary>
            public static async Task<DBReturnStatus> InsertTeamActivityPerson(KOTeamActivityPersonModel payload)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "InsertTeamActivityPerson"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Post(payload);

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Builds the same request as InsertTeamActivityPerson except for the action name, so
            /// the endpoint alone separates insert from update.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateTeamActivityPerson(KOTeamActivityPersonModel payload)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "UpdateTeamActivityPerson"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Post(payload);


                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// This is the only person write here that takes the user id from its caller instead of
            /// AuthorizationUtils.LocalUser. Whoever calls it decides which user is recorded.
            /// </summary>
            public static async Task<DBReturnStatus> RevertTeamActivityPerson(int userId, KOTeamActivityPersonModel payload)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "RevertTeamActivityPerson"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", userId);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Post(payload);

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// The person model is sent as the body of the DELETE request, unlike
            /// DeleteTeamActivity, which sends a bodiless DELETE identified only by query values.
            /// </summary>
            public static async Task<DBReturnStatus> DeleteTeamActivityPerson(KOTeamActivityPersonModel payload)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "DeleteTeamActivityPerson"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Delete(payload);

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Uses an isContactPerson flag where the other person reads use isTeamPerson, and it
            /// sends no app version. A failed parse or a swallowed exception gives null.
            /// </summary>
            public static async Task<PageNotificationModel> GetTeamActivityPersonPageNotification(int activityId, decimal personId, bool isContactPerson)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetTeamActivityPersonPageNotification"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("personId", personId);
                    proxy.AddQueryStringParameter("isContactPerson", isContactPerson);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

                    var r = await proxy.Get();

                    var s = new ServiceResult<PageNotificationModel>(proxy.ParseResponse<PageNotificationModel>(r));

                    if (s.Parsed)
                        return s.Single;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Sends the same activity, person, isTeamPerson, device and version parameters as
            /// GetTeamActivityPerson. It differs only in the route and in the returned model type.
            /// </summary>
            public static async Task<TeamActivityPersonButtonModel> GetTeamActivityPersonUnsubscripeButton(int activityId, decimal personId, bool isTeamPerson)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetTeamActivityPersonUnsubscripeButton"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("personId", personId);
                    proxy.AddQueryStringParameter("isTeamPerson", isTeamPerson);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Get();

                    var s = new ServiceResult<TeamActivityPersonButtonModel>(proxy.ParseResponse<TeamActivityPersonButtonModel>(r));

                    if (s.Parsed)
                        return s.Single;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Issues a POST with the payload as body, not a GET, and returns a DBReturnStatus. The
            /// club id goes in the query string next to the local user, device and version.
            /// </summary>
            public static async Task<DBReturnStatus> GetTeamActivityPersonPaymentUrl(Guid clubId, KOTeamActivityPersonModel payload)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetTeamActivityPersonPaymentUrl"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("clubId", clubId);
                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Post(payload);
                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }


            /// <summary>
            /// A bodiless DELETE keyed only by activity and person ids in the query string. No user
            /// id is sent.
            /// </summary>
            public static async Task<DBReturnStatus> DeleteTeamActivityPersonPaymentUrl(int activityId, decimal personId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "DeleteTeamActivityPersonPaymentUrl"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("personId", personId);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Delete();
                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// The refund key is produced with nameof, so the query key is the literal text
            /// "refund". Renaming the C# parameter would change what the server receives.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateTeamActivityPersonRefundPayment(bool refund, KOTeamActivityPersonModel payload)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "UpdateTeamActivityPersonRefundPayment"), TaltenexWebApi);

                    proxy.AddQueryStringParameter(nameof(refund), refund);
                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Post(payload);


                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Returns the list only when parsing succeeded and List is non-null. Here a parsed
            /// response with a null list yields null, whereas the reads that use ListOrDefault
            /// leave that case to ListOrDefault.
            /// </summary>
            public static async Task<List<TeamActivityDepositModel>> GetTeamActivityDepositList(int activityId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetListTeamActivityDeposit"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());
                    var r = await proxy.Get();
                    var s = new ServiceResult<TeamActivityDepositModel>(proxy.ParseResponse<List<TeamActivityDepositModel>>(r));

                    // Both conditions must hold. A failed parse or a missing list falls through to
                    // the null return.
                    if (s.Parsed && s.List != null)
                        return s.List;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// The person is taken from AuthorizationUtils.LocalPerson rather than from a
            /// parameter, so the result is always for the current local person.
            /// </summary>
            public static async Task<TeamActivityDepositDialogModel> GetInitialTeamActivityDeposit(int activityId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetInitialTeamActivityDeposit"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("personId", AuthorizationUtils.LocalPerson.ID);

                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());
                    var r = await proxy.Get();
                    var s = new ServiceResult<TeamActivityDepositDialogModel>(proxy.ParseResponse<TeamActivityDepositDialogModel>(r));

                    // Uses SingleOrDefault rather than Single, so a parsed response without a
                    // model is left to SingleOrDefault. Only an unparsed result becomes null.
                    return s.Parsed ? s.SingleOrDefault : null;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// Splits the input across the request. The bank registration and account numbers go in
            /// the query string with the activity and user, while the remark alone is posted as the
            /// body. For example, remark "note" with activity 7 posts "note" and sends activityId 7
            /// in the query.
            /// </summary>
            public static async Task<DBReturnStatus> InsertTeamActivityDeposit(int activityId, string bankRegNo, string bankAccountNo, string remark)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "InsertTeamActivityDeposit"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("activityId", activityId);
                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("bankRegNo", bankRegNo);
                    proxy.AddQueryStringParameter("bankAccountNo", bankAccountNo);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    // The remark string itself is the POST payload, so a null remark is handed to
                    // Post as the body.
                    var r = await proxy.Post(remark);

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Follows the same rule as GetTeamActivityDepositList: the list is returned only when
            /// parsing succeeded and the list is non-null, otherwise null.
            /// </summary>
            public static async Task<List<TeamActivityDepositPersonModel>> GetListTeamActivityDepositPerson(int depositId)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "GetListTeamActivityDepositPerson"), TaltenexWebApi);

                    proxy.AddQueryStringParameter("depositId", depositId);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Get();

                    var s = new ServiceResult<TeamActivityDepositPersonModel>(proxy.ParseResponse<List<TeamActivityDepositPersonModel>>(r));

                    if (s.Parsed && s.List != null)
                        return s.List;
                }
                catch
                {
                }

                return null;
            }

            /// <summary>
            /// The deposit id is in the URL path. The DELETE carries no body, and the user, device
            /// and version go in the query string.
            /// </summary>
            public static async Task<DBReturnStatus> DeleteTeamActivityDeposit(int id)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", $"DeleteTeamActivityDeposit/{id}"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("userId", AuthorizationUtils.LocalUser.UserID);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);
                    proxy.AddQueryStringParameter("appversion", AppResources.GetAppVersion()?.ToString());

                    var r = await proxy.Delete();

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }

            /// <summary>
            /// Sends no userId and no app version. The activity id goes under the key "id", and the
            /// flag key comes from nameof, so renaming the parameter renames the query key.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateTeamActivityLimitedAccess(int activityId, bool hasLimitedAccess)
            {
                try
                {
                    var proxy = new ServiceProxy<string>(ApiMethod("TeamActivity", "UpdateTeamActivityLimitedAccess"), TaltenexWebApi);
                    proxy.AddQueryStringParameter("id", activityId);
                    proxy.AddQueryStringParameter(nameof(hasLimitedAccess), hasLimitedAccess);
                    proxy.AddQueryStringParameter("deviceId", AppResources.GetDevice().ID);

                    // Every value is already in the query string, so an empty payload is posted.
                    var r = await proxy.Post(PostPayload.Empty);

                    return proxy.ParseResponse<DBReturnStatus>(r);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }
        }
    }
}
