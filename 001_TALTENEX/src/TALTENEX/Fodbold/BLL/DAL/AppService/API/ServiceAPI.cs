/*
 * Wraps the app's remote service calls in static classes grouped by area: push notifications,
 * cards, clubs, club cards, club CMS, club contacts, club office activity and categories. Each
 * method creates its own ServiceProxy<string>, attaches its inputs either as request or
 * query-string parameters or as a PostPayload body, sends a GET, POST or DELETE, and turns the
 * string response into a DTO, a tuple or a ServiceResult. Calls sent to Lib.TaltenexWebApi through
 * ApiMethod routes add a device id and parse with the proxy's ParseResponse; the others use a bare
 * method name and parse with the DTOs' own helpers. Many methods catch every exception and return
 * null or an error DTO. GetClubInfo, GetClubList, GetClubTeam, GetClubSearch, GetCoopClubTeamList
 * and GetClubContact have no try block, so their callers receive network and parse exceptions. The
 * only shared state is the settable MemoryCache properties, which none of these methods read or
 * write.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using Newtonsoft.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Threading.Tasks;
using WalletLib.BLL;
using System.Linq;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API
{
    public static partial class ServiceAPI
    {
        public const string ApiResultSuccess = "api_result_success";
        public const string ApiResultFailure = "api_result_failure";
        public const string ApiResultTimeout = "api_result_timeout";
        
        /// <summary>
        /// Builds the "controller/method" route used by the calls that go to Lib.TaltenexWebApi,
        /// e.g. ApiMethod("Card", "GetListTALTENEXCardSponsor") gives
        /// "Card/GetListTALTENEXCardSponsor". Calls built with a bare method name use the proxy's
        /// default endpoint instead.
        /// </summary>
        static string ApiMethod(string controller, string method) => $"{controller}/{method}";

        #region Common Helpers -------------------------------------------------------------
        
        /// <summary>
        /// Returns false instead of throwing: any exception, whether from creating the proxy or
        /// from the check itself, is swallowed. A caller therefore cannot tell an unreachable url
        /// from a local error.
        /// </summary>
        public static async Task<bool> CheckEndpointAccessible(string url)
        {
            try
            {
                // A proxy created with no method name is used only for its reachability check on
                // the given url.
                var service = new ServiceProxy<string>();
                return await service.CheckEndpointAccessible(url);
            }
            catch
            {
                return false;
            }
        }

        #endregion
        
        #region Inner classes -------------------------------------------------------------

        /// <summary>
        /// Each tuple keeps the cached items together with the id or ids they were fetched for, or
        /// with their fetch time. A reader can compare these with the current request before
        /// reusing the items. For example, StadiumsByClub holds stadiums for one clubID only.
        /// </summary>
        public static class MemoryCache
        {
            /// <summary>
            /// The gender lists are plain arrays with no key or timestamp, so they stay in place
            /// until something assigns them again.
            /// </summary>
            public static PersonGender[] PersonGenders { get; set; }
            public static PersonGender[] RowGenders { get; set; }
            public static (System.Collections.Generic.List<TALTENEX.Fodbold.BLL.DAL.AppService.DTO.StadiumBaseModel> items, int clubID) StadiumsByClub { get; set; }
            public static (System.Collections.Generic.List<KOField> items, int stadiumId, int clubId) KOFieldsByStadiumClub { get; set; }
            public static (ClubModel[] items, DateTime fetchTime) AllActiveClubs { get; set; }
            public static (DTO.FDK.Country[] items, DateTime fetchTime) AllCountries { get; set; }
        }
        
        public static class PushNotification
        {
            /// <summary>
            /// Builds a POST body from the arguments and wraps the service reply in a DBReturnDTO.
            /// Any exception, including one from the device lookup, becomes
            /// DBReturnDTO.FromException, so this method does not throw.
            /// </summary>
            public static async Task<DBReturnDTO> SendNotification(string title, string message, string deepLinkUrl=null, string deviceId=null)
            {
                try
                {
                    var service = new ServiceProxy<string>("SendNotification");
                    var payload = new PostPayload();

                    // When deviceId has no visible characters, the notification is addressed to
                    // this app's own device id from Lib.AppResources.
                    if (deviceId.HasVisibleCharacters())
                        payload.AddItem("Device", deviceId);
                    else
                        payload.AddItem("Device", Lib.AppResources.GetDeviceID());

                    // Title is left out of the payload altogether when it is blank, rather than
                    // being sent as an empty value.
                    if (title.HasVisibleCharacters())
                        payload.AddItem("Title", title);

                    // Message is always sent. Only null is replaced by the Danish default text; an
                    // empty string is passed through unchanged.
                    payload.AddItem("Message", message ?? "Push-notifikation sendt fra app");
                    
                    // The deep link is sent as an XML Key/Value fragment inside Collection.
                    // SecurityElement.Escape turns XML-special characters into entities, so a url
                    // like "a?x=1&y=2" is sent with "&amp;" and cannot break the fragment.
                    if (deepLinkUrl.HasVisibleCharacters())
                        payload.AddItem("Collection", $"<Key>DeepLinkUrl</Key><Value>{System.Security.SecurityElement.Escape(deepLinkUrl)}</Value>");

                    return new DBReturnDTO(await service.Post(payload));
                }
                catch (Exception e)
                {
                    return DBReturnDTO.FromException(e);
                }
            }
        }

        public static class Card
        {
            /// <summary>
            /// Every value travels in the query string, and the POST body is empty JSON. The result
            /// is read as a DBReturnStatus, and exceptions become DBReturnStatus.FromException.
            /// </summary>
            public static async Task<DBReturnStatus> UpdateCompanySharePerson(int cardId, string username)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Card", "UpdateCompanySharePerson"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("id", cardId);
                    service.AddQueryStringParameter("username", username);
                    // This call and DeleteCompanySharePerson take the device id from CoreSettings,
                    // while the other Lib.TaltenexWebApi calls take it from Lib.AppResources.
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());
                    service.AddQueryStringParameter("platformId", (int)Global.AppPlatform);
                    // If GetAppVersion returns null, the null-conditional passes null as
                    // appVersion instead of throwing.
                    service.AddQueryStringParameter("appVersion", Lib.AppResources.GetAppVersion()?.ToString());
                    var result = await service.PostJson(PostPayload.Empty);
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }
            
            /// <summary>
            /// Sends the same identifying query parameters as UpdateCompanySharePerson, without a
            /// username, using HTTP DELETE and no body.
            /// </summary>
            public static async Task<DBReturnStatus> DeleteCompanySharePerson(int cardId)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Card", "DeleteCompanySharePerson"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("id", cardId);
                    service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());
                    service.AddQueryStringParameter("platformId", (int)Global.AppPlatform);
                    service.AddQueryStringParameter("appVersion", Lib.AppResources.GetAppVersion()?.ToString());
                    var result = await service.Delete();
                    return service.ParseResponse<DBReturnStatus>(result);
                }
                catch (Exception e)
                {
                    return DBReturnStatus.FromException(e);
                }
            }
        }

        public static class Club
        {
            /// <summary>
            /// Returns a (success, clubInfo, error) tuple. On a parse failure clubInfo is null and
            /// error holds the localized "response_parse_error" text. Network exceptions are not
            /// caught here.
            /// </summary>
            public static async Task<(bool success, ClubInfoDTO clubInfo, string error)> GetClubInfo(int clubId)
            {
                var service = new ServiceProxy<string>("GetClubInfo");
                service.AddRequestParameter(clubId);
                var response = await service.Get();
                // The raw response is written to the console before it is parsed.
                Console.WriteLine(response);
                var result = new ServiceResult<ClubInfoDTO>(ClubInfoDTO.GetSingle(response));
    
                return result.Parsed 
                    ? (true, result.Single, null)
                    : (false, null, TXT.Get("response_parse_error"));
            }

            /// <summary>
            /// On a parse failure the tuple still carries result.List, whatever ClubDTO.GetList
            /// produced, next to the error text, unlike GetClubInfo, which returns null.
            /// </summary>
            public static async Task<(bool success, System.Collections.Generic.List<ClubDTO> clubs, string error)> 
                GetClubList(long personId, bool hasAssigment, int matchId = 0, int poolId = 0)
            {
                var service = new ServiceProxy<string>("GetClubList");
                var payload = new PostPayload();
                payload.AddItem("Person", personId);
                payload.AddItem("HasAssignment", hasAssigment);
                // matchId and poolId default to 0. Only positive values are sent, so 0 or a
                // negative id leaves out the Match or Pool item entirely.
                if (matchId > 0)
                    payload.AddItem("Match", matchId);
                if (poolId > 0)
                    payload.AddItem("Pool", poolId);

                var response = await service.Post(payload);
                Console.WriteLine(response);
                var result = new ServiceResult<ClubDTO>(ClubDTO.GetList(response));
    
                return result.Parsed 
                    ? (true, result.List, null)
                    : (false, result.List, TXT.Get("response_parse_error"));
            }

            /// <summary>
            /// Returns a DBReturnDTO in every case: the service reply if it parses, a local
            /// parse-error DTO if it does not, or an exception DTO.
            /// </summary>
            public static async Task<DBReturnDTO> SavePersonClubAssignmentRequest(int clubId, long personId,
                string assignmentType)
            {
                try
                {
                    var service = new ServiceProxy<string>("SavePersonClubAssignmentRequest");
                    var payload = new PostPayload();
                    payload.AddItem("Club", clubId);
                    payload.AddItem("Person", personId);
                    // assignmentType becomes the name of a payload item whose value is true. For
                    // example, a type "X" adds X=true next to Club and Person, so the string must
                    // be one the service recognises as an item name.
                    payload.AddItem(assignmentType, true);
                    var response = await service.Post(payload);
                    Console.WriteLine(response);
                    
                    // ServiceResult is used here only to read Parsed and DBReturn from the DTO
                    // built from the response.
                    var result = new ServiceResult<DBReturnDTO>(new DBReturnDTO(response));

                    return result.Parsed ?
                            result.DBReturn : 
                            DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
                catch (Exception e)
                {
                    return DBReturnDTO.FromException(e);
                }
            }
            
            /// <summary>
            /// clubId is a long here, while GetClubInfo and GetClubContact take an int. On a parse
            /// failure the tuple's list is null.
            /// </summary>
            public static async Task<(bool success, System.Collections.Generic.List<ClubTeamDTO> clubTeam, string error)> GetClubTeam(long clubId)
            {
                var service = new ServiceProxy<string>("GetClubTeam");
                service.AddRequestParameter(clubId);
                var response = await service.Get();
                Console.WriteLine(response);
                var result = ClubTeamDTO.ParseList(response);
    
                return result.Parsed 
                    ? (true, result.List, null)
                    : (false, null, TXT.Get("response_parse_error"));
            }

            /// <summary>
            /// searchText is trimmed before it is sent, so it must not be null; a null value throws
            /// before any request is made.
            /// </summary>
            public static async Task<ServiceResult<ClubDTO>> GetClubSearch(string searchText)
            {
                var service = new ServiceProxy<string>("GetClubSearch");
                service.AddRequestParameter(searchText.Trim());
                var response = await service.Get();
                Console.WriteLine(response);
                var list = ClubDTO.GetList(response);
    
                // A null list from ClubDTO.GetList is the only failure signal. It becomes a
                // ServiceResult flagged false and carrying a ServiceResponseParseException, so
                // callers get a result object rather than null.
                return list != null
                    ? new ServiceResult<ClubDTO>(list)
                    : new ServiceResult<ClubDTO>(false, new ServiceResponseParseException());
            }
            
            /// <summary>
            /// Adds two request parameters, teamId first and then poolId. On failure it returns the
            /// same failed ServiceResult shape as GetClubSearch.
            /// </summary>
            public static async Task<ServiceResult<ClubDTO>> GetCoopClubTeamList(int teamId, int poolId)
            {
                var service = new ServiceProxy<string>("GetCoopClubTeamList");
                service.AddRequestParameter(teamId);
                service.AddRequestParameter(poolId);
                var response = await service.Get();
                Console.WriteLine(response);
                var list = ClubDTO.GetList(response);
    
                return list != null
                    ? new ServiceResult<ClubDTO>(list)
                    : new ServiceResult<ClubDTO>(false, new ServiceResponseParseException());
            }

            /// <summary>
            /// Returns null both when parsing fails and when any exception occurs, so callers see
            /// "no sports" and "call failed" the same way.
            /// </summary>
            public static async Task<System.Collections.Generic.List<SportsType>> GetListSportByKOClub(Guid clubId)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Club", "GetListSportByKOClub"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("clubId", clubId);
                    // clubId is a Guid sent in the query string, unlike the int and long club ids
                    // used by the bare-name calls.
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                    var response = await service.Get();
                    var result = new ServiceResult<SportsType>(service.ParseResponse<System.Collections.Generic.List<SportsType>>(response));
                    // ListOrDefault is returned only when the parse succeeded.
                    return result.Parsed ? result.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }

            /// <summary>
            /// Follows the same pattern as GetListSportByKOClub, with only the device id as a
            /// parameter. A null result means the parse or the call failed.
            /// </summary>
            public static async Task<System.Collections.Generic.List<ClubModel>> GetListActive()
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Club", "GetListActive"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                    var response = await service.Get();
                    
                    var result = new ServiceResult<ClubModel>(
                        service.ParseResponse<System.Collections.Generic.List<ClubModel>>(response));
                    
                    return result.Parsed ? result.ListOrDefault : null;
                }
                catch
                {
                    return null;
                }
            }
        }

        public static class ClubCard
        {
            /// <summary>
            /// Passes the ParseList result straight through, so the return value is whatever
            /// ClubCardSponsorDTO.ParseList gives for the response. Exceptions give null.
            /// </summary>
            public static async Task<System.Collections.Generic.List<ClubCardSponsorDTO>> GetClubCardSponsorList
                (int clubCardId, bool cardList, bool taltenexSponsor, long personId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetClubCardSponsorList");
                    var body = new PostPayload();
                    body.AddItem("ClubCard", clubCardId);
                    body.AddItem("CardList", cardList);
                    body.AddItem("TALTENEXSponsor", taltenexSponsor);
                    body.AddItem("Person", personId);

                    return ClubCardSponsorDTO.ParseList(await service.Post(body));
                }
                catch
                {
                    return null;
                }
            }
            
            /// <summary>
            /// Sends clubCardId as "cardId" and cardList as "isCardList" to the
            /// Card/GetListTALTENEXCardSponsor route.
            /// </summary>
            public static async Task<ServiceResult<ClubCardSponsorDTO>> GetAdvantageCardSponsorList
                (int clubCardId, bool cardList, bool taltenexSponsor, long personId)
            {
                try
                {
                    var service = new ServiceProxy<string>(ApiMethod("Card", "GetListTALTENEXCardSponsor"), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("cardId", clubCardId);
                    service.AddQueryStringParameter("personId", personId);
                    service.AddQueryStringParameter("isCardList", cardList);
                    service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDeviceID());

                    var response = await service.Get();
                    
                    var result = new ServiceResult<ClubCardSponsorDTO>(
                        service.ParseResponse<System.Collections.Generic.List<ClubCardSponsorDTO>>(response));
                                        
                    // There are three outcomes. A parsed ServiceResult is returned as is; a parse
                    // failure gives a ServiceResult wrapping ServiceResponseException; an
                    // exception gives null.
                    return result.Parsed ? result : new ServiceResult<ClubCardSponsorDTO>(new ServiceResponseException());
                }
                catch
                {
                    return null;
                }
            }
            
            /// <summary>
            /// Records a visit for a person and club card. The reply is checked with
            /// DBReturnDTO.Parsed, and exceptions become DBReturnDTO.FromException.
            /// </summary>
            public static async Task<DBReturnDTO> InsertClubCardSponsorVisit(long personId, int clubCardId, int[] sponsorIds, CardSponsorVisitType visitType, string externalLinkUrl = null)
            {
                try
                {
                    var service = new ServiceProxy<string>("InsertClubCardSponsorVisit");
                    var body = new PostPayload();
                    body.AddItem("Person", personId);
                    body.AddItem("ClubCard", clubCardId);
                    
                    // Sponsor ids are sent as one comma-separated string, for example [4, 7, 9]
                    // gives "4,7,9". The item is left out when the array is null or empty.
                    if (sponsorIds.NotNullAndAny())
                        body.AddItem("Sponsor", string.Join(',', sponsorIds));
                    
                    body.AddItem("VisitType", (int)visitType);
                    
                    // Url is added only for ExternalLink visits whose url has visible characters.
                    // A url passed with any other visit type is dropped.
                    if (visitType == CardSponsorVisitType.ExternalLink && externalLinkUrl.HasVisibleCharacters())
                        body.AddItem("Url", externalLinkUrl);

                    var response = await service.Post(body);
                    Console.WriteLine(response);
                    
                    var result = new DBReturnDTO(response);

                    // An unparsable reply becomes a new DBReturnDTO whose LocalException is a
                    // ServiceResponseParseException and whose Message is the localized parse-error
                    // text.
                    return result.Parsed
                        ? result
                        : new DBReturnDTO() { LocalException = new ServiceResponseParseException(), Message = TXT.Get("response_parse_error")};
                }
                catch (Exception e)
                {
                    return DBReturnDTO.FromException(e);
                }
            }
        }
        
        public static class ClubCMS
        {
            /// <summary>
            /// Returns the parsed assignment list for the user, or null when any exception occurs.
            /// </summary>
            public static async Task<System.Collections.Generic.List<PersonClubAssignmentDTO>> GetClubCMSClubList(int userId)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetClubCMSClubList");
                    var body = new PostPayload();
                    body.AddItem("User", userId);

                    return PersonClubAssignmentDTO.ParseList(await service.Post(body));
                }
                catch
                {
                    return null;
                }
            }
            
            /// <summary>
            /// Returns null both on a parse failure and on any exception, so a null result carries
            /// no reason.
            /// </summary>
            public static async Task<CMSNewsInfoDTO> GetClubCMSNewsInfo(string username, string url)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetClubCMSNewsInfo");
                    var body = new PostPayload();
                    body.AddItem("UserName", username);
                    body.AddItem("Url", url);

                    var result = CMSNewsInfoDTO.ParseSingle(await service.Post(body));
                    return result.Parsed ? result.Single : null;
                }
                catch
                {
                    return null;
                }
            }
            
            /// <summary>
            /// Text fields are Base64-url encoded, or sent as "" when null or empty. Content goes
            /// through CDataOrDefault instead, with an empty string as the fallback.
            /// </summary>
            public static async Task<DBReturnDTO> InsertClubCMSNews(string headline, string leadText, string content,
                string imageText, string author, int folderId, int cmsUserId, string base64ImageData,
                string imageFileName, int[] categoryIDs, string url, ImageAnchor imageAnchor)
            {
                try
                {
                    var service = new ServiceProxy<string>("InsertClubCMSNews");
                    var body = new PostPayload();
                    body.AddItem("Headline", headline.NullOrEmpty() ? "" : headline.ToBase64UrlEncoded());
                    body.AddItem("LeadText", leadText.NullOrEmpty() ? "" : leadText.ToBase64UrlEncoded());
                    body.AddItem("Content", content.CDataOrDefault(string.Empty));
                    body.AddItem("ImageText", imageText.NullOrEmpty() ? "" : imageText.ToBase64UrlEncoded());
                    body.AddItem("Author", author.NullOrEmpty() ? "" : author.ToBase64UrlEncoded());
                    body.AddItem("FolderId", folderId);
                    body.AddItem("CMSUserId", cmsUserId);
                    // ImageData is sent as "" when null. ImageFileName is sent only when image
                    // data is present, so a file name without data becomes "".
                    body.AddItem("ImageData", base64ImageData ?? "");
                    body.AddItem("ImageFileName", base64ImageData.NullOrEmpty() ? "" : imageFileName);

                    // Categories are added as a collection of "Id" items, and only when the array
                    // is non-null and non-empty.
                    if (categoryIDs.NotNullAndAny())
                        body.AddItem("Categories", categoryIDs, "Id");

                    // A url without a value is sent through ValueOrPlaceholder with "" as the
                    // placeholder.
                    body.AddItem("Url", url.ValueOrPlaceholder(""));

                    // The anchor matters only with an image, so it is sent only when image data is
                    // present. Each of Top, Center and Bottom maps to its lowercase word,
                    // Base64-url encoded like the other text fields. Any other enum value adds no
                    // ImageAnchor item.
                    if (!base64ImageData.NullOrEmpty())
                    {
                        switch (imageAnchor)
                        {
                            case ImageAnchor.Top:
                                body.AddItem("ImageAnchor", "top".ToBase64UrlEncoded());
                                break;
                            case ImageAnchor.Center:
                                body.AddItem("ImageAnchor", "center".ToBase64UrlEncoded());
                                break;
                            case ImageAnchor.Bottom:
                                body.AddItem("ImageAnchor", "bottom".ToBase64UrlEncoded());
                                break;
                        }
                    }
                    body.ToXml(PostPayload.XmlEncoding.UTF_8, true);
                    var response = await service.Post(body);
                    Console.WriteLine(response);

                    // The reply is treated as in InsertClubCardSponsorVisit: a parsed DTO is
                    // returned as is, and otherwise a local parse-error DTO is returned.
                    var result = new DBReturnDTO(response);

                    return result.Parsed
                        ? result
                        : new DBReturnDTO() { LocalException = new ServiceResponseParseException(), Message = TXT.Get("response_parse_error")};
                }
                catch (Exception e)
                {
                    return DBReturnDTO.FromException(e);
                }
            }
        }

        public static class ClubContact
        {
            /// <summary>
            /// Like GetClubList, a parse failure still returns result.List next to the error text.
            /// Exceptions from the call are not caught.
            /// </summary>
            public static async Task<(bool success, System.Collections.Generic.List<ClubContactDTO> clubContacts, string error)>
                GetClubContact(int clubId)
            {
                var service = new ServiceProxy<string>("GetClubContact");
                service.AddRequestParameter(clubId);
                var response = await service.Get();
                Console.WriteLine(response);
                var result = ClubContactDTO.ParseList(response);
    
                return result.Parsed 
                    ? (true, result.List, null)
                    : (false, result.List, TXT.Get("response_parse_error"));
            }
        }
        
        public static partial class ClubOffice
        {
            /// <summary>
            /// Returns the parsed activity, or null on a parse failure or any exception.
            /// </summary>
            public static async Task<ClubActivityDTO> GetClubActivityPerson(long personId, int clubActivityId, 
                long playerPersonId = 0)
            {
                try
                {
                    var service = new ServiceProxy<string>("GetClubActivityPerson");
                    var body = new PostPayload();
                    // All ids are converted to strings before they are added to the body.
                    body.AddItem("Person", personId.ToString());

                    // playerPersonId defaults to 0. Only a positive id adds PlayerPerson, so the
                    // default requests the activity for personId alone.
                    if (playerPersonId > 0)
                        body.AddItem("PlayerPerson", playerPersonId.ToString());

                    body.AddItem("Activity", clubActivityId.ToString());

                    var response = await service.Post(body);
                    
                    // The raw response is logged through SSLogger instead of the console.
                    System.SSLogger.Log(response);
                    
                    var result = ClubActivityDTO.ParseSingle(response);
                    return result.Parsed ? result.Single : null;
                }
                catch
                {
                    return null;
                }
            }
        }
        #endregion

        /// <summary>
        /// The category list the category picker (ViewModelBase.RequestCategories) asks for.
        /// </summary>
        public static class Misc
        {
            /// <summary>
            /// Carries the category array, so that a failed call (null response object) can be told
            /// apart from a call whose Result is empty or null.
            /// </summary>
            public class CategoriesResponse
            {
                public KOField[] Result { get; set; }
            }

            /// <summary>
            /// The distinct categories of the given source; null when the call fails. editedByAdmin
            /// is sent only when it is true.
            /// </summary>
            public static async Task<CategoriesResponse> GetUniqueCategoriesBySource(int id, AlreTor.BLL.Constants.Source source, int typeId, bool editedByAdmin = false)
            {
                try
                {
                    // nameof keeps the route in step with the method name and gives
                    // "Misc/GetUniqueCategoriesBySource".
                    var service = new ServiceProxy<string>(ApiMethod("Misc", nameof(GetUniqueCategoriesBySource)), Lib.TaltenexWebApi);
                    service.AddQueryStringParameter("id", id);
                    // source is sent as its integer enum value.
                    service.AddQueryStringParameter("source", (int)source);
                    service.AddQueryStringParameter("typeId", typeId);
                    if (editedByAdmin)
                    {
                        service.AddQueryStringParameter("editedByAdmin", true);
                    }

                    var json = await service.Get();
                    // Result holds whatever ParseResponse returns for the JSON. Exceptions from
                    // the request or the parse give null for the whole response.
                    return new CategoriesResponse { Result = service.ParseResponse<KOField[]>(json) };
                }
                catch
                {
                    return null;
                }
            }
        }
    }
}
