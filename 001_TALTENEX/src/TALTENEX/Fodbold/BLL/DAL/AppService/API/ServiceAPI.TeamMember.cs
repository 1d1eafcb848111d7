/*
 * Manages team membership through TeamMember endpoints on Lib.TaltenexWebApi: listing members and
 * member groups, searching for members, adding and removing members, and changing a member's group
 * or shirt number and the group definitions. Every call creates its own ServiceProxy<string>, adds
 * the device ID as a query-string value, and sends a GET, a JSON POST or a DELETE. Writes return a
 * DBReturnStatus, built by DBReturnStatus.FromException when anything throws, while reads return a
 * list or null. Calls inside this class resolve ApiMethod to the class's own private helper.
 */
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;

namespace TALTENEX.Fodbold.BLL.DAL.AppService.API;

public static partial class ServiceAPI
{
    public static class TeamMember
    {
        /// <summary>
        /// Joins controller and method with a slash, so ("TeamMember", "DeleteTeamMember") gives
        /// "TeamMember/DeleteTeamMember". That path is passed to ServiceProxy together with
        /// Lib.TaltenexWebApi.
        /// </summary>
        private static string ApiMethod(string controllerName, string methodName)
        {
            return $"{controllerName}/{methodName}";
        }

        /// <summary>
        /// All values travel in the query string, and PostPayload.Empty is posted as JSON. groupId
        /// is added only when it has a value, so passing null leaves groupId out of the request.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateTeamMemberTeamMemberGroup(int userId, long personId, int teamId, Guid clubId, int? groupId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "UpdateTeamMemberTeamMemberGroup"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("personId", personId);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);
                if (groupId != null)
                    service.AddQueryStringParameter("groupId", groupId.Value);

                var data = await service.PostJson(PostPayload.Empty);
                // The response body is parsed straight into a DBReturnStatus with no Parsed check,
                // and a parse that throws lands in the catch below.
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Returns the team's members when the response parses, otherwise null; exceptions also
        /// give null.
        /// </summary>
        public static async Task<List<TeamMemberModel>?> GetTeamMemberList(int teamId, Guid clubId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "GetTeamMemberList"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                // The body is read as List<TeamMemberModel> but wrapped in
                // ServiceResult<TeamMemberModel>, and ListOrDefault is returned only after Parsed
                // is true.
                var result = new ServiceResult<TeamMemberModel>(service.ParseResponse<List<TeamMemberModel>>(data));
                if (result.Parsed)

                    return result.ListOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The group's fields go in the JSON body as Name, Color, TeamId and ClubId, and only the
        /// device ID is in the query string. colorHexValue is sent unchanged under Color.
        /// </summary>
        public static async Task<DBReturnStatus> InsertTeamMemberGroup(int teamId, Guid clubId, string name, string colorHexValue)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "InsertTeamMemberGroup"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                PostPayload pl = new PostPayload();
                pl.AddItem("Name", name);
                pl.AddItem("Color", colorHexValue);
                pl.AddItem("TeamId", teamId);
                pl.AddItem("ClubId", clubId);

                var data = await service.PostJson(pl);
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Posts the same JSON body as InsertTeamMemberGroup, with Id added first.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateTeamMemberGroup(int id, int teamId, Guid clubId, string name, string colorHexValue)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "UpdateTeamMemberGroup"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                PostPayload pl = new PostPayload();
                pl.AddItem("Id", id);
                pl.AddItem("Name", name);
                pl.AddItem("Color", colorHexValue);
                pl.AddItem("TeamId", teamId);
                pl.AddItem("ClubId", clubId);

                var data = await service.PostJson(pl);
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Sends an HTTP DELETE carrying only the group id and device ID; no team or club is
        /// passed.
        /// </summary>
        public static async Task<DBReturnStatus> DeleteTeamMemberGroup(int id)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "DeleteTeamMemberGroup"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("id", id);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Delete();
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// Same request shape as GetTeamMemberList, but it reads groups. Returns null on a parse
        /// failure or exception.
        /// </summary>
        public static async Task<List<TeamMemberGroupModel>?> GetTeamMemberGroupList(int teamId, Guid clubId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "GetTeamMemberGroupList"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                var result = new ServiceResult<TeamMemberGroupModel>(service.ParseResponse<List<TeamMemberGroupModel>>(data));
                if (result.Parsed)

                    return result.ListOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Every search filter is sent even when it is zero, so the code never skips defaults.
        /// searchDepartmentId goes under the key departmentId, searchName under name, and the
        /// birth-year bounds under birthYearFrom and birthYearTo, while searchClubId and
        /// searchTeamId keep their names. clubId and teamId are sent separately from these filters.
        /// </summary>
        public static async Task<List<MemberModel>?> GetMemberSearch(int teamId, Guid clubId, Guid searchClubId, int searchDepartmentId, int searchTeamId, string searchName, int searchBirthYearFrom, int searchBirthYearTo)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "GetMemberSearch"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("teamId", teamId);

                service.AddQueryStringParameter("searchClubId", searchClubId);
                service.AddQueryStringParameter("departmentId", searchDepartmentId);
                service.AddQueryStringParameter("searchTeamId", searchTeamId);
                // The name is URL-encoded with ToUrlEncoded before it is added, as SendEmail does
                // for its text values.
                service.AddQueryStringParameter("name", searchName.ToUrlEncoded());
                service.AddQueryStringParameter("birthYearFrom", searchBirthYearFrom);
                service.AddQueryStringParameter("birthYearTo", searchBirthYearTo);

                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.Get();
                var result = new ServiceResult<MemberModel>(service.ParseResponse<List<MemberModel>>(data));
                if (result.Parsed)

                    return result.ListOrDefault;

                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the team and its club, the member's id, club and person id, and userId, all as
        /// query-string values.
        /// </summary>
        public static async Task<DBReturnStatus> InsertTeamMember(int teamId, Guid clubId, Guid memberId, Guid memberClubId, long memberPersonId, int userId)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "InsertTeamMember"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("memberId", memberId);
                service.AddQueryStringParameter("memberClubId", memberClubId);
                service.AddQueryStringParameter("memberPersonId", memberPersonId);
                service.AddQueryStringParameter("userId", userId);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                // Every value is already in the query string, so only PostPayload.Empty is posted
                // as the JSON body.
                var data = await service.PostJson(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// removeFromActivities is passed unchanged as a query-string value on the DELETE request,
        /// next to the team, club and member identifiers.
        /// </summary>
        public static async Task<DBReturnStatus> DeleteTeamMember(int teamId, Guid clubId, Guid memberId, long memberPersonId, bool removeFromActivities)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "DeleteTeamMember"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("memberId", memberId);
                service.AddQueryStringParameter("memberPersonId", memberPersonId);
                service.AddQueryStringParameter("removeFromActivities", removeFromActivities);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                // The DELETE response is parsed into a DBReturnStatus the same way as the POST
                // writes, and exceptions become DBReturnStatus.FromException.
                var data = await service.Delete();
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }

        /// <summary>
        /// shirtNumber defaults to null, and then it is left out of the query string. When it has a
        /// value, the nullable itself is passed to AddQueryStringParameter.
        /// </summary>
        public static async Task<DBReturnStatus> UpdateTeamMemberShirtNumber(int teamId, Guid clubId, long personId, int? shirtNumber = null)
        {
            try
            {
                ServiceProxy<string> service;

                service = new ServiceProxy<string>(ApiMethod("TeamMember", "UpdateTeamMemberShirtNumber"), Lib.TaltenexWebApi);
                service.AddQueryStringParameter("clubId", clubId);
                service.AddQueryStringParameter("teamId", teamId);
                service.AddQueryStringParameter("personId", personId);
                if (shirtNumber != null)
                    service.AddQueryStringParameter("shirtNumber", shirtNumber);
                service.AddQueryStringParameter("deviceId", Lib.AppResources.GetDevice().ID);

                var data = await service.PostJson(PostPayload.Empty);
                return service.ParseResponse<DBReturnStatus>(data);
            }
            catch (Exception ex)
            {
                return DBReturnStatus.FromException(ex);
            }
        }
    }
}
