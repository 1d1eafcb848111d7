/*
 * Wraps the user endpoints of the web API: profile lookup by id, credentials or single-sign-on id;
 * account insert, update and delete; password change and reset; logout; an address-change warning;
 * an email check; tracking data; and an SSO id update. Most methods build a ServiceProxy for
 * ApiMethod("User", …), add the device ID as a query parameter, send a GET or POST and parse the
 * body into a DTO. No method lets an exception escape: the profile and tracking getters return
 * null, and the status methods turn the exception into a failed status through FromException.
 * UpdateSsoID differs by posting to the bare endpoint name CreateTALTENEXUser and building its
 * payload item by item.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.User;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.ViewModels;
using Newtonsoft.Json;
using Org.Json;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Resources;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    /// <summary>
    /// The methods keep no state between calls; each one creates its own proxy and payload.
    /// </summary>
    public static class User
    {
        /// <summary>
        /// Returns the profile only when ServiceResult reports Parsed. Any exception inside the
        /// try, including one from reading the device ID, also yields null.
        /// </summary>
        public static async Task<UserProfileModel> GetUser(int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "GetUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                var responseBody = await service.Get();
                var serviceResult = new ServiceResult<UserProfileModel>(service.ParseResponse<UserProfileModel>(responseBody));
                return (serviceResult.Parsed) ? serviceResult.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// The credentials travel in a JSON body through PostJson, and only the device ID goes in
        /// the URL. The body is parsed straight into DBReturnStatus&lt;UserProfileModel&gt;, so the
        /// status and the profile arrive together.
        /// </summary>
        public static async Task<DBReturnStatus<UserProfileModel>> GetUserByCredentials(string username, string password)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "GetUserByCredentials"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                var payload = new PostPayload();
                payload.AddItem("UserName", username);
                payload.AddItem("Password", password);

                var responseBody = await service.PostJson(payload);
                var serviceResult = service.ParseResponse<DBReturnStatus<UserProfileModel>>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus<UserProfileModel>.FromException(ex);
            }
        }

        public static async Task<UserProfileModel> GetUserBySSO(string ssoId, SingleSignOnProvider ssoProvider)
        {
            try
            {
                // Any provider other than Facebook maps to the appleId parameter, so a new
                // SingleSignOnProvider value would be sent as an Apple id.
                string providerParamName = (ssoProvider == SingleSignOnProvider.Facebook) ? "facebookId" : "appleId";

                var service = new ServiceProxy<string>(ApiMethod("User", "GetUserBySSO"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());
                service.AddQueryStringParameter(providerParamName, ssoId);

                var responseBody = await service.Get();
                var serviceResult = new ServiceResult<UserProfileModel>(service.ParseResponse<UserProfileModel>(responseBody));
                return (serviceResult.Parsed) ? serviceResult.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Maps the local UserAccount onto a UserModel before posting it. Gender is converted with
        /// ToInt, Mobile with ToString and FacebookId with ToLong, and the password is always taken
        /// from PasswordRW.
        /// </summary>
        public static async Task<DBReturnStatus> InsertUser(UserAccount user, bool notifyRefAddressChanges = false)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "InsertUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                UserModel userPayload = new UserModel
                {
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    GenderId = user.Gender.ToInt(),
                    BirthDate = user.Birthday,
                    Address = user.Address,
                    Zip = user.Zip,
                    City = user.City,
                    CountryId = user.CountryId,
                    Email = user.Email,
                    Mobile = user.Mobile.ToString(),
                    UserName = user.Username,
                    AppleId = user.AppleId,
                    FacebookId = user.FacebookId.ToLong(),
                    UserId = user.UserID,
                    Password = user.PasswordRW,
                    NotifyRefAddressChanges = notifyRefAddressChanges,
                };

                // The logged-in user's PersonId is sent as ContactPersonId. Without a login the
                // field keeps the UserModel default.
                if (AuthorizationUtils.IsUserLoggedIn())
                {
                    userPayload.ContactPersonId = AuthorizationUtils.LocalUser.PersonId;
                }

                var responseBody = await service.Post(userPayload);
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Uses the same mapping as InsertUser with two differences: ContactPersonId is never set,
        /// and the password is sent only for an existing id. For example, UserID 0 sends an empty
        /// password, while UserID 42 sends PasswordRW.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateUser(UserAccount user, bool notifyRefAddressChanges = false)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "UpdateUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                UserModel userPayload = new UserModel
                {
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    GenderId = user.Gender.ToInt(),
                    BirthDate = user.Birthday,
                    Address = user.Address,
                    Zip = user.Zip,
                    City = user.City,
                    CountryId = user.CountryId,
                    Email = user.Email,
                    Mobile = user.Mobile.ToString(),
                    UserName = user.Username,
                    AppleId = user.AppleId,
                    FacebookId = user.FacebookId.ToLong(),
                    UserId = user.UserID,
                    Password = (user.UserID != 0) ? user.PasswordRW : "",
                    NotifyRefAddressChanges = notifyRefAddressChanges,
                };

                var responseBody = await service.Post(userPayload);
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Posts an empty payload, with the user id and device ID in the query. The device ID here
        /// comes from Lib.AppResources.GetDeviceID rather than CoreSettings.
        /// </summary>
        public static async Task<DBReturnStatus> DeleteUser(int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "DeleteUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDeviceID());

                var responseBody = await service.Post(PostPayload.Empty);

                Console.WriteLine(responseBody);

                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                // A parsed status that is not a success is swapped for one built from
                // ServiceResponseParseException, so callers receive that status rather than the
                // server's own.
                if (serviceResult.IsSuccess)
                {
                    return serviceResult;
                }
                else
                {
                    return DBReturnStatus.FromException(new ServiceResponseParseException());
                }
            }
            catch (Exception e)
            {
                // The exception message is logged before it becomes a failed status.
                SSLogger.Log("UserLogout Exception: " + e.Message);
                return DBReturnStatus.FromException(e);
            }
        }

        /// <summary>
        /// The old and new passwords go in the JSON body, while the user id and device ID go in the
        /// query string. The endpoint name is UpdateUserPwd.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateUserPassword(int userId, string oldPassword, string newPassword)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "UpdateUserPwd"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                var payload = new PostPayload();
                payload.AddItem("OldPassword", oldPassword);
                payload.AddItem("NewPassword", newPassword);

                var responseBody = await service.PostJson(payload);
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Sends the identity string and the device ID as query parameters on a GET and returns the
        /// parsed status unchanged.
        /// </summary>
        public static async Task<DBReturnStatus> ResetUserPassword(string identity)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "ResetPwd"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("identity", identity);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                var responseBody = await service.Get();
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Posts an empty JSON body with only the device ID in the query; no user id is sent.
        /// </summary>
        public static async Task<DBReturnStatus> UserLogout()
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "LogoutUser"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                var responseBody = await service.PostJson(PostPayload.Empty);
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Every input, including the decimal personId, goes in the query string with an empty POST
        /// body. The parsed DBReturnStatus is returned as it is.
        /// </summary>
        public static async Task<DBReturnStatus> ShowPersonAddressChangeWarning(decimal personId, string address, string zip)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "ShowPersonAddressChangeWarning"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("address", address);
                service.AddQueryStringParameter("zip", zip);
                service.AddQueryStringParameter("deviceId", CoreSettings.GetDeviceID());

                var responseBody = await service.Post(PostPayload.Empty);
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Unlike the other calls in this class, this one sends no device ID.
        /// </summary>
        public static async Task<DBReturnStatus> CheckEmailExists(string email, CreateTALTENEXAccountViewModel.CreateTALTENEXAccountType? accountType = null)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "CheckEmailExists"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("email", email);

                // The role is sent only when an account type is given, as the enum's integer
                // value; null leaves the query with only the email.
                if (accountType != null)
                {
                    service.AddQueryStringParameter("role", (int)accountType);
                }

                var responseBody = await service.Post(PostPayload.Empty);
                var serviceResult = service.ParseResponse<DBReturnStatus>(responseBody);

                return serviceResult;
            }

            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Parses straight into UserTrackingDTO without checking a Parsed flag. Only an exception
        /// turns the result into null.
        /// </summary>
        public static async Task<UserTrackingDTO> GetUserTracking(int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod("User", "GetUserTracking"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var responseBody = await service.Get();
                var result = service.ParseResponse<UserTrackingDTO>(responseBody);

                return result;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the whole account again through the CreateTALTENEXUser endpoint with a blank
        /// password and the new SSO id. It also adds the other provider's stored id, so both ids
        /// are in the payload.
        /// </summary>
        public static async Task<DBReturnDTO> UpdateSsoID(UserAccount taltenexUser, SingleSignOnProvider provider, string id)
        {
            try
            {
                //build service
                var service = new ServiceProxy<string>("CreateTALTENEXUser");

                //build payload
                var account = taltenexUser;
                // GetSingle(1) supplies the settings whose NotificationProviderId is sent as
                // Device.
                var deviceSettings = CoreSettings.GetSingle(1);

                var payload = new PostPayload();
                // User carries CentralDbPersonId and Person carries PersonId, both as strings.
                payload.AddItem("User", account.CentralDbPersonId.ToString());
                payload.AddItem("Person", account.PersonId.ToString());
                payload.AddItem("Username", account.Username);
                payload.AddItem("Password", "");
                payload.AddItem("FirstName", account.FirstName);
                payload.AddItem("LastName", account.LastName);
                payload.AddItem("Address", (account.Address).ToZeroIfEmpty()); //needs to never be empty
                // The same ToZeroIfEmpty treatment covers Zip, City, Email and ProfileName, but
                // not Username, the names or Mobile.
                payload.AddItem("Zip", (account.Zip).ToZeroIfEmpty());
                payload.AddItem("City", (account.City).ToZeroIfEmpty());
                payload.AddItem("Country", account.CountryId.ToString());
                payload.AddItem("BirthDate", account.Birthday);
                payload.AddItem("Email", (account.Email).ToZeroIfEmpty());
                payload.AddItem("Device", deviceSettings.NotificationProviderId.ToString());
                payload.AddItem("ProfileName", (account.ProfileName).ToZeroIfEmpty());
                // The profile image fields are fixed values, so this call carries no image data.
                payload.AddItem("ProfileImage", "0");
                payload.AddItem("ProfileImageExt", "");
                payload.AddItem("Gender", account.Gender);
                payload.AddItem("Mobile", account.Mobile);
                payload.AddItem("HasAcceptedConditions", true);

                // Only Facebook and Apple are handled; any other provider adds neither the
                // Facebook key nor the Apple key.
                switch (provider)
                {
                    case SingleSignOnProvider.Facebook:
                        payload.AddItem("Facebook", id);
                        // The other provider's stored id is read from CoreSettings and sent as an
                        // empty string when it is null.
                        payload.AddItem("Apple", CoreSettings.GetSSOAppleId().EmptyIfNull());
                        break;
                    case SingleSignOnProvider.Apple:
                        payload.AddItem("Apple", id);
                        payload.AddItem("Facebook", CoreSettings.GetSSOFacebookId().EmptyIfNull());
                        break;
                }

                //get response
                var responseBody = await service.Post(payload);

                Console.WriteLine(responseBody);

                // The raw body goes into the DBReturnDTO constructor instead of ParseResponse.
                // When Parsed is false, a localized parse-error message is returned instead of the
                // result.
                var serviceResult = new ServiceResult<DBReturnDTO>(new DBReturnDTO(responseBody));

                if (serviceResult.Parsed)
                {
                    return serviceResult.DBReturn;
                }

                else
                {
                    return DBReturnDTO.LocalErrorMessage(TXT.Get("response_parse_error"));
                }
            }
            catch (Exception ex)
            {
                return DBReturnDTO.FromException(ex);
            }
        }
    }
}
