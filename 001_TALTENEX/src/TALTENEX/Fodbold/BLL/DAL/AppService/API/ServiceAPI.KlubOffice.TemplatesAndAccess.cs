/*
 * Wraps five KlubOffice web API calls: template text lists and bodies, a user's club accesses, the
 * choice of the selected club access, and a menu list. Each method builds a ServiceProxy against
 * Lib.TaltenexWebApi for a route that ApiMethod makes from the KlubOffice name and the method
 * name. It then adds its query parameters plus the current device id, sends the request and parses
 * the reply. The four reads return null when parsing fails or anything throws, and the one write
 * returns a DBReturnStatus instead. The methods share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static partial class KlubOffice
    {
        /// <summary>
        /// Returns the template texts of one kind for a club. A null result covers both an unparsed
        /// reply and any exception, so callers cannot tell a failed request from an unreadable
        /// payload.
        /// </summary>
        public static async Task<List<TemplateTextModel>?> GetListTemplateText(
            Guid clubId,
            TemplateTextType type)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod($"{nameof(KlubOffice)}",
                        "GetListTemplateText"),
                    Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                // The enum is sent as its integer under the name typeId, so renumbering
                // TemplateTextType changes what the service receives.
                service.AddQueryStringParameter("typeId", (int)type);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var res = await service.Get();
                var parsedRes = new ServiceResult<TemplateTextModel>(
                    service.ParseResponse<List<TemplateTextModel>>(res!));

                // Only a reply that parsed yields its list; otherwise null is returned rather than
                // whatever ListOrDefault would give.
                return parsedRes.Parsed ? parsedRes.ListOrDefault : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches the body of one template text by id; the reply is parsed as a single string and
        /// read through SingleOrDefault.
        /// </summary>
        public static async Task<string?> GetTemplateTextBody(
            Guid clubId,
            int templateTextId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod($"{nameof(KlubOffice)}",
                        "GetTemplateTextBody"),
                    Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("templateTextId", templateTextId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var res = await service.Get();
                var parsedRes = new ServiceResult<string>(
                    service.ParseResponse<string>(res!));

                return parsedRes.Parsed ? parsedRes.SingleOrDefault : null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Unlike the other reads here, failures are logged with the user id before null is
        /// returned. Parse errors and other exceptions get separate messages, so the log shows
        /// which stage failed.
        /// </summary>
        public static async Task<List<ClubAccessModel>?> GetListClubAccess(int userId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod($"{nameof(KlubOffice)}",
                        "GetListClubAccess"),
                    Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var res = await service.Get();
                var parsedRes = new ServiceResult<ClubAccessModel>(
                    service.ParseResponse<List<ClubAccessModel>>(res!));

                return parsedRes.Parsed ? parsedRes.ListOrDefault : null;
            }
            catch (ServiceResponseParseException parseEx)
            {
                System.SSLogger.Log(
                    $"ServiceResponseParseException when calling GetListClubAccess({userId}) : {parseEx.Message}");
                return null;
            }
            catch (Exception ex)
            {
                System.SSLogger.Log($"Exception when calling GetListClubAccess({userId}) : {ex.Message}");
                return null;
            }
        }

        /// <summary>
        /// Marks which system account is selected for a user. It posts an empty payload and carries
        /// its values only in the query string. Any exception is turned into a DBReturnStatus, so
        /// callers check a status rather than catch.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateClubAccessSelected(
            int userId,
            int systemAccountId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod($"{nameof(KlubOffice)}",
                        "UpdateClubAccessSelected"),
                    Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("systemAccountId", systemAccountId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var res = await service.Post(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(res!);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Gets the menu entries for a user in a club, using the same parse-or-null pattern as
        /// GetListTemplateText.
        /// </summary>
        public static async Task<List<Menu>?> GetListMenu(
            int userId,
            Guid clubId)
        {
            try
            {
                var service = new ServiceProxy<string>(ApiMethod($"{nameof(KlubOffice)}",
                        "GetListMenu"),
                    Lib.TaltenexWebApi);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var res = await service.Get();
                var parsedRes = new ServiceResult<Menu>(
                    service.ParseResponse<List<Menu>>(res!));

                return parsedRes.Parsed ? parsedRes.ListOrDefault : null;
            }
            catch
            {
                return null;
            }
        }
    }
}
