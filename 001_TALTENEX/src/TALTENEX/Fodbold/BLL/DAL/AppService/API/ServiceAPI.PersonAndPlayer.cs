/*
 * Client calls for person, contact, activity and player data, grouped as nested static classes of
 * a partial ServiceAPI. Each method builds its own ServiceProxy for one remote method and adds its
 * arguments as form items, query-string parameters or a JSON body. It then sends the request and
 * turns the text reply into a typed result through ParseResponse or a DBReturnDTO. No state is
 * kept between calls; the only shared inputs are the device ID, the local user ID and the
 * ApiMethod route helper. Person and Player methods turn failures into null, false or an error
 * status, while PersonActivity methods have no try block, so their exceptions reach the caller.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Person;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.PersonActivity;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Player;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public static partial class Person
        {
            /// <summary>
            /// The Person calls come in two styles. The first three post a form payload to a named
            /// legacy service and wrap the reply in DBReturnDTO. The rest call the TaltenexWebApi
            /// controller methods and return DBReturnStatus or lists. Every failure here comes back
            /// as a return value, never as a thrown exception.
            /// </summary>
            public static async Task<DBReturnDTO> SendPassportReminder(int clubId, long senderPersonId, long recipientPersonId, bool isSms)
            {
                try
                {
                    // The string names the remote service directly. No ApiMethod route or
                    // Lib.TaltenexWebApi target is passed, and no device ID is added, unlike the
                    // later calls.
                    ServiceProxy<string> service = new ServiceProxy<string>("SendPassportReminder");
                    PostPayload postPaypost = new PostPayload();

                    // The key strings go out as the form item names, so renaming Club, PersonFrom,
                    // PersonTo or IsSMS changes the request the server receives.
                    postPaypost.AddItem("Club", clubId);
                    postPaypost.AddItem("PersonFrom", senderPersonId);
                    postPaypost.AddItem("PersonTo", recipientPersonId);
                    postPaypost.AddItem("IsSMS", isSms);

                    string result = await service.Post(postPaypost);
                    // The raw reply is written to the console before parsing, so it stays visible
                    // even when parsing fails.
                    System.Console.WriteLine(result);

                    // A DBReturnDTO is built from the raw text and wrapped in a ServiceResult. Its
                    // Parsed flag decides between the server's own DBReturn and a localized
                    // parse-error message from TXT.
                    ServiceResult<DBReturnDTO> serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(result));

                    if (serviceResult.Parsed)
                        return serviceResult.DBReturn;
                    else
                        return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception fail)
                {
                    // Exceptions from building the proxy, posting or parsing all become a
                    // DBReturnDTO through FromException.
                    return DBReturnDTO.FromException(fail);
                }
            }

            /// <summary>
            /// Same form-post flow as SendPassportReminder, with only Person and Email items. The
            /// email string is sent exactly as given; nothing here checks its format.
            /// </summary>
            public static async Task<DBReturnDTO> UpdateSecondaryEmail(long personID, string email)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("UpdateSecondaryEmail");

                    PostPayload postPaypost = new PostPayload();
                    postPaypost.AddItem("Person", personID);
                    postPaypost.AddItem("Email", email);

                    string result = await service.Post(postPaypost);
                    System.Console.WriteLine(result);

                    ServiceResult<DBReturnDTO> serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(result));

                    if (serviceResult.Parsed)
                        return serviceResult.DBReturn;
                    else
                        return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception fail)
                {
                    return DBReturnDTO.FromException(fail);
                }
            }

            /// <summary>
            /// type goes out as a plain int under the Type key, and no range check is made here.
            /// </summary>
            public static async Task<DBReturnDTO> UpdatePersonValidation(long personID, int type)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>("UpdatePersonValidation");

                    PostPayload postPaypost = new PostPayload();
                    postPaypost.AddItem("Person", personID);
                    postPaypost.AddItem("Type", type);

                    string result = await service.Post(postPaypost);
                    System.Console.WriteLine(result);

                    ServiceResult<DBReturnDTO> serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(result));

                    if (serviceResult.Parsed)
                        return serviceResult.DBReturn;
                    else
                        return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception fail)
                {
                    return DBReturnDTO.FromException(fail);
                }
            }
            /// <summary>
            /// Returns the contact list when the reply parses. It returns null when parsing fails
            /// or any exception occurs, so callers must read null as failure rather than as an
            /// empty list.
            /// </summary>
            public static async Task<List<PersonModel>> GetListPersonPlayerContact(decimal personId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "GetListPersonPlayerContact"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    // Every TaltenexWebApi call sends the device ID along with the request
                    // arguments.
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                    string result = await service.Get();
                    // ParseResponse deserializes the text into a List<PersonModel>. ServiceResult
                    // records whether that worked, and ListOrDefault hands back the list.
                    ServiceResult<PersonModel> serviceResult = new ServiceResult<PersonModel>(service.ParseResponse<List<PersonModel>>(result));
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }
            /// <summary>
            /// Every argument, including the emails string, travels in the query string, and the
            /// JSON body is PostPayload.Empty. emails is passed through as one string, so any
            /// separator between addresses is up to the caller.
            /// </summary>
            public static async Task<DBReturnStatus> SendPersonPlayerContactInvite(decimal personId, string emails)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "SendPersonPlayerContactInvite"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("emails", emails);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());
                    // userId is read from the locally signed-in user at call time. Any exception
                    // from reading it is caught below and returned as a failed status.
                    service.AddQueryStringParameter("userId", Auth.AuthorizationUtils.LocalUser.UserID);

                    string result = await service.PostJson(PostPayload.Empty);
                    // The reply is parsed straight into a DBReturnStatus with no Parsed check,
                    // unlike the list methods above.
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception fail)
                {
                    return DBReturnStatus.FromException(fail);
                }
            }
            /// <summary>
            /// username and password go in the JSON body, while personId and deviceId go in the
            /// query string.
            /// </summary>
            public static async Task<DBReturnStatus> InsertPlayerContact(decimal personId, string username, string password)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "InsertPlayerContact"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                    PostPayload pp = new PostPayload();
                    pp.AddItem("userName", username);
                    pp.AddItem("password", password);

                    string result = await service.PostJson(pp);
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception fail)
                {
                    return DBReturnStatus.FromException(fail);
                }
            }
            /// <summary>
            /// Sends an HTTP DELETE with both IDs in the query string. The second ID goes under
            /// contactPersonId here, whereas DeletePersonContact sends playerPersonId, so the two
            /// deletes cannot be swapped.
            /// </summary>
            public static async Task<DBReturnStatus> DeletePlayerContact(decimal personId, decimal contactPersonId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "DeletePlayerContact"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("contactPersonId", contactPersonId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                    string result = await service.Delete();
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception fail)
                {
                    return DBReturnStatus.FromException(fail);
                }
            }

            /// <summary>
            /// Same flow as GetListPersonPlayerContact, aimed at the GetListPersonContact method.
            /// Null again means a parse failure or an exception.
            /// </summary>
            public static async Task<List<PersonModel>> GetListPersonContact(decimal personId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "GetListPersonContact"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                    string result = await service.Get();
                    ServiceResult<PersonModel> serviceResult = new ServiceResult<PersonModel>(service.ParseResponse<List<PersonModel>>(result));
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }
            /// <summary>
            /// Same request shape as InsertPlayerContact, aimed at InsertPersonContact: credentials
            /// in the JSON body, IDs in the query string.
            /// </summary>
            public static async Task<DBReturnStatus> InsertPersonContact(decimal personId, string username, string password)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "InsertPersonContact"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                    PostPayload pp = new PostPayload();
                    pp.AddItem("userName", username);
                    pp.AddItem("password", password);

                    string result = await service.PostJson(pp);
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception fail)
                {
                    return DBReturnStatus.FromException(fail);
                }
            }
            /// <summary>
            /// The second ID names the player person and is sent as playerPersonId, mirroring
            /// DeletePlayerContact from the other side.
            /// </summary>
            public static async Task<DBReturnStatus> DeletePersonContact(decimal personId, decimal playerPersonId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Person", "DeletePersonContact"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("playerPersonId", playerPersonId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                    string result = await service.Delete();
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception fail)
                {
                    return DBReturnStatus.FromException(fail);
                }
            }
        }
        

        /// <summary>
        /// Both methods fetch a list of activities and then replace each entry's loosely typed
        /// Activity with a concrete object chosen by the entry's Type.
        /// </summary>
        public static class PersonActivity
        {
            /// <summary>
            /// There is no try block, so network or parse exceptions propagate to the caller
            /// instead of becoming an error result.
            /// </summary>
            public static async Task<ServiceResult<ActivityList>> GetList(decimal personId)
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("PersonActivity", "GetList"), Lib.TaltenexWebApi);

                // The device ID here comes from Lib.AppResources.GetDevice().ID, not from
                // CoreSettings.GetDeviceID() as in the Person calls.
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", personId);

                string result = await service.Get();
                ServiceResult<ActivityList> serviceResult = new ServiceResult<ActivityList>(service.ParseResponse<List<ActivityList>>(result));

                // The ?. skips the loop when there is no list, so an unparsed reply reaches the
                // Parsed check below untouched. The conversion runs before that check.
                serviceResult.ListOrDefault?.ForEach(x =>
                {
                    // Each case turns Activity into a string and passes it to FromJson on a new
                    // instance of the matching class. Types without a case keep Activity as first
                    // deserialized. For example, an entry whose Type is Dommerkamp ends up holding
                    // a RefereeMatchActivity.
                    switch (x.Type)
                    {
                        case ActivityType.Kamp:
                            x.Activity = new MatchActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.Dommerkamp:
                            x.Activity = new RefereeMatchActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.Dommerstævne:
                            x.Activity = new RefereeIndoorActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.KampKlar:
                            x.Activity = new TeamActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.KlubAktivitet:
                            x.Activity = new ClubActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.Info:
                            // Info entries become an ImageLinkDTO, a case that GetListAll does not
                            // have.
                            x.Activity = new ImageLinkDTO().FromJson(x.Activity.ToString());
                            break;
                    }
                });

                // An unparsed reply is replaced by a ServiceResult carrying a
                // ServiceResponseException. The cast gives the argument the static type Exception
                // for constructor selection.
                return serviceResult.Parsed ? serviceResult : new ServiceResult<ActivityList>((Exception)new ServiceResponseException());
            }

            /// <summary>
            /// Same flow as GetList, aimed at GetListAll. Its switch has no Info case, so Info
            /// entries keep their Activity as first deserialized.
            /// </summary>
            public static async Task<ServiceResult<ActivityList>> GetListAll(decimal personId)
            {
                ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("PersonActivity", "GetListAll"), Lib.TaltenexWebApi);

                // As in GetList, the device ID comes from Lib.AppResources rather than
                // CoreSettings.
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                service.AddQueryStringParameter("personId", personId);

                string result = await service.Get();
                ServiceResult<ActivityList> serviceResult = new ServiceResult<ActivityList>(service.ParseResponse<List<ActivityList>>(result));

                serviceResult.ListOrDefault?.ForEach(x =>
                {
                    switch (x.Type)
                    {
                        case ActivityType.Kamp:
                            x.Activity = new MatchActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.Dommerkamp:
                            x.Activity = new RefereeMatchActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.Dommerstævne:
                            x.Activity = new RefereeIndoorActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.KampKlar:
                            x.Activity = new TeamActivity().FromJson(x.Activity.ToString());
                            break;
                        case ActivityType.KlubAktivitet:
                            x.Activity = new ClubActivity().FromJson(x.Activity.ToString());
                            break;
                    }
                });

                return serviceResult.Parsed ? serviceResult : new ServiceResult<ActivityList>((Exception)new ServiceResponseException());
            }
        }
        /// <summary>
        /// Player methods take personId as a double and send it as a string. For example, 12345.0
        /// becomes "12345" through ToString.
        /// </summary>
        public static class Player
        {
            /// <summary>
            /// Returns the request list on success. Null covers both an unparsed reply and any
            /// exception, so it means failure rather than "no requests".
            /// </summary>
            public static async Task<List<DTO.PlayerCertificateRequestModel>> GetPlayerCertificateRequestList(double personId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Player", "GetPlayerCertificateRequestList"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId.ToString());
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    string result = await service.Get();
                    ServiceResult<DTO.PlayerCertificateRequestModel> serviceResult = new ServiceResult<DTO.PlayerCertificateRequestModel>(service.ParseResponse<List<DTO.PlayerCertificateRequestModel>>(result));
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }
            /// <summary>
            /// When callService is false, no request is made and FakeSuccess is returned. The
            /// caller then gets a success status without any server-side change.
            /// </summary>
            public static async Task<DBReturnStatus> ApproveRejectPlayerCertificateRequest(int id, bool approve, DTO.RequestModels.PlayerCertificateRequestModel payload, bool callService)
            {
                try
                {
                    if (callService)
                    {
                        ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Player", "ApproveRejectPlayerCertificateRequest"), Lib.TaltenexWebApi);

                        // id and approve go in the query string, with approve sent as a bool; the
                        // request model travels as the body.
                        service.AddQueryStringParameter("id", id);
                        service.AddQueryStringParameter("approve", approve);
                        service.AddQueryStringParameter("userId", Auth.AuthorizationUtils.LocalUser.UserID);
                        service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                        // The cast to object fixes the payload's static type for overload
                        // resolution of Post, instead of the PostPayload form used elsewhere.
                        string result = await service.Post((object)payload);
                        return service.ParseResponse<DBReturnStatus>(result);
                    }

                    return DBReturnStatus.FakeSuccess();
                }
                catch (Exception fail)
                {
                    return DBReturnStatus.FromException(fail);
                }
            }

            /// <summary>
            /// Returns false when the person is not a national player, and also when the call
            /// throws or the reply does not parse. A false result alone cannot tell these cases
            /// apart.
            /// </summary>
            public static async Task<bool> GetIsNationalPlayer(double personId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Player", "GetIsNationalPlayer"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId.ToString());
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    string result = await service.Get();
                    // The reply is parsed directly as a bool, and SingleOrDefault reads that one
                    // value.
                    ServiceResult<bool> serviceResult = new ServiceResult<bool>(service.ParseResponse<bool>(result));

                    return serviceResult.Parsed ? serviceResult.SingleOrDefault : false;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Returns the single filter model when the reply parses, and null on a parse failure
            /// or any exception.
            /// </summary>
            public static async Task<PlayerMatchSearchFilterModel> GetPlayerMatchSearchFilter(double personId)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Player", "GetPlayerMatchSearchFilter"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId.ToString());
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    string result = await service.Get();
                    ServiceResult<PlayerMatchSearchFilterModel> serviceResult = new ServiceResult<PlayerMatchSearchFilterModel>(service.ParseResponse<PlayerMatchSearchFilterModel>(result));
                    return serviceResult.Parsed ? serviceResult.SingleOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Only personId and deviceId are always sent. Each filter is added only when supplied,
            /// so a missing filter is left out rather than sent empty. For example, goals 2 and
            /// hasMOM true add goals "2" and hasMOM "True", because bool?.ToString() yields True or
            /// False.
            /// </summary>
            public static async Task<List<PlayerMatchModel>> GetListPlayerMatch(double personId, int? season, int? rowId, string opponentTeamName, int? goals, int? assists, bool? hasMOM, bool? hasYellow, bool? hasRed)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Player", "GetListPlayerMatch"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId.ToString());
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    if (season != null)
                        service.AddQueryStringParameter("season", season.ToString());

                    if (rowId != null)
                        service.AddQueryStringParameter("rowId", rowId.ToString());

                    // The opponent name is added only when HasVisibleCharacters returns true for
                    // it. Otherwise the team-name filter is left out.
                    if (opponentTeamName.HasVisibleCharacters())
                        service.AddQueryStringParameter("opponentTeamName", opponentTeamName.ToString());

                    if (goals != null)
                        service.AddQueryStringParameter("goals", goals.ToString());

                    if (assists != null)
                        service.AddQueryStringParameter("assists", assists.ToString());

                    if (hasMOM != null)
                        service.AddQueryStringParameter("hasMOM", hasMOM.ToString());

                    if (hasYellow != null)
                        service.AddQueryStringParameter("hasYellow", hasYellow.ToString());

                    if (hasRed != null)
                        service.AddQueryStringParameter("hasRed", hasRed.ToString());

                    string result = await service.Get();
                    ServiceResult<PlayerMatchModel> serviceResult = new ServiceResult<PlayerMatchModel>(service.ParseResponse<List<PlayerMatchModel>>(result));
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Optional filters are sent as ints through .Value rather than as strings, and only
            /// when they have a value. The team type key is spelled teamtypeId.
            /// </summary>
            public static async Task<List<PlayerNationalMatchModel>> GetListPlayerNationalMatch(double personId, int? teamTypeId, int? yearFrom, int? yearTo)
            {
                try
                {
                    ServiceProxy<string> service = new ServiceProxy<string>(ApiMethod("Player", "GetListPlayerNationalMatch"), Lib.TaltenexWebApi);

                    service.AddQueryStringParameter("personId", personId.ToString());
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    if (teamTypeId.HasValue)
                        service.AddQueryStringParameter("teamtypeId", teamTypeId.Value);

                    if (yearFrom.HasValue)
                        service.AddQueryStringParameter("yearFrom", yearFrom.Value);

                    if (yearTo.HasValue)
                        service.AddQueryStringParameter("yearTo", yearTo.Value);

                    string result = await service.Get();
                    // The match list is returned when the reply parses. Null covers both a parse
                    // failure and any exception.
                    ServiceResult<PlayerNationalMatchModel> serviceResult = new ServiceResult<PlayerNationalMatchModel>(service.ParseResponse<List<PlayerNationalMatchModel>>(result));
                    return serviceResult.Parsed ? serviceResult.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }
        }
    }

}
