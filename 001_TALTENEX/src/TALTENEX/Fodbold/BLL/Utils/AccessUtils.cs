/*
 * Groups asynchronous access checks by feature area: match facts, live score, match team cards and
 * HO activities. Each check asks the app service whether the current person may see or act on
 * something, and turns the reply into a tuple or a returned DTO. Replies that did not parse are
 * treated as no access rather than raised as errors. The team-activity check runs several service
 * calls in order and stops at the first one that yields no data. It reports the failing step as a
 * Danish message.
 */
namespace TALTENEX.Fodbold.BLL.Utils;

using System.Linq;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Model;

public static class AccessUtils
{
    #region MatchFacts
    public static class MatchFacts
    {
        public static async Task<(bool access, int matchTeamCardId)> GetPlayerAccess(UnifiedMatch match)
        {
            var matchTeamCardIdRemote = await ServiceAPI.MatchTeamCard.GetMatchTeamCardWithPersonMatchPool(UserAccount.GetPersonId(), match.MatchId, match.PoolId);
            // A team card id counts only when the response parsed and Data is positive; for
            // example Data = -3 gives (false, 0), and Data = 42 gives (true, 42).
            var matchTeamCardId = matchTeamCardIdRemote.Parsed && matchTeamCardIdRemote.Data > 0 ? matchTeamCardIdRemote.Data : 0;

            return (matchTeamCardId > 0, matchTeamCardId);
        }

        public static async Task<(bool access, int matchTeamCardId)> GetPlayerAccess(MatchDTO match)
        {
            // Same lookup as the UnifiedMatch overload, but the DTO's Id and PoolId are first
            // converted with ToInt.
            var matchTeamCardIdRemote = await ServiceAPI.MatchTeamCard.GetMatchTeamCardWithPersonMatchPool(UserAccount.GetPersonId(), match.Id.ToInt(), match.PoolId.ToInt());
            var matchTeamCardId = matchTeamCardIdRemote.Parsed && matchTeamCardIdRemote.Data > 0 ? matchTeamCardIdRemote.Data : 0;

            return (matchTeamCardId > 0, matchTeamCardId);
        }
    }
    #endregion

    #region LiveScore
    public static class LiveScore
    {
        public static async Task<(bool isInHomeTeam, bool isInAwayTeam, string messageText)> GetLiveScoreAccess(UnifiedMatch match)
        {
            // Without a logged-in user no service call is made and the method falls through to the
            // all-false result.
            if (AuthorizationUtils.IsUserLoggedIn())
            {
                var liveScoreAccessResult = await ServiceAPI.Match.HasLiveScoreAccess(match.MatchId, match.PoolId, AuthorizationUtils.LocalPerson.ID);
                // An unparsed reply or a missing Single also falls through to (false, false,
                // null), so callers cannot tell "no access" from "lookup failed".
                if (liveScoreAccessResult.Parsed && liveScoreAccessResult.Single is not null)
                {
                    return (liveScoreAccessResult.Single.HomeTeam, liveScoreAccessResult.Single.AwayTeam, liveScoreAccessResult.Single.MessageText);
                }
            }

            return (false, false, null);
        }
    }
    #endregion


    #region MatchTeamCard
    public static class MatchTeamCard
    {
        /// <summary>
        /// Passes the service's DBReturnDTO straight back without interpreting it.
        /// </summary>
        public static async Task<DBReturnDTO> GetMatchTeamCardAccess(int matchId, int poolId, int teamId, long personId) => await ServiceAPI.MatchTeamCard.GetHasAccessToMatchTeamCard(matchId, poolId, teamId, personId);
    }
    #endregion

    #region HO
    public static class HO
    {
        public static async Task<(bool Access, string Error)> GetHOActivityAccess(int activityId) => await ServiceAPI.HO.GetHOHasAccessToActivity(activityId, UserAccount.GetPersonId());

        public static string GetAccessInfoHelpPageID()
        {
            //Kampklar styring, otherwise HOAccessInfo
            var helpPageId = "";
            // The KOHO assignment type is checked before the Player type, so a user with both gets
            // the club-assignment page.
            if (UserType.HasTypeID(UserType.HOUserTypeID))
            {
                if (UserType.HasTypeID((int)UserType.KampKlarSupportedTypes.KOHOUserType)) helpPageId = nameof(HelpTextID.AppKampKlarAccessClubAssignment);
                else if (UserType.HasTypeID((int)UserType.KampKlarSupportedTypes.PlayerUserType)) helpPageId = nameof(HelpTextID.AppKampKlarAccessPlayer);

                // helpPageId starts empty, so an HO user with neither supported type lands on the
                // no-assignment page.
                if (helpPageId.NullOrEmpty()) helpPageId = nameof(HelpTextID.AppKampKlarAccessNoAssignment);
            }
            else helpPageId = nameof(HelpTextID.AppHOAccessInfo);

            return helpPageId;
        }

        /// <summary>
        /// Gets HO access for specific activity for the current user
        /// </summary>
        /// <param name="activityId">Activity Identitfier</param>
        /// <returns>(bool accesExists, TeamRole activityTeamRole, HOTeam activityTeam, string errorMsg, Exception parseException)</returns>
        public static async Task<(bool Access, TeamRole Role, HOTeamDTO TeamDto, string errorMsg, Exception parseException)> GetTeamActivityAccess(int activityId) => await GetTeamActivityAccess(activityId, AuthorizationUtils.LocalPerson.ID);

        /// <summary>
        /// Gets HO access for specific activity for the current user
        /// </summary>
        /// <param name="activityId">Activity Identitfier</param>
        public static async Task<(bool Access, TeamRole Role, HOTeamDTO TeamDto, string errorMsg, Exception parseException)> GetTeamActivityAccess(int activityId, long personId)
        {
            // Any exception from the service calls is caught and returned in the last tuple slot,
            // with role NotSet and a generic Danish error text.
            try
            {
                //Get role
                var role = TeamRole.NotSet;
                var coachResult = await ServiceAPI.HO.GetIsActivityCoach(activityId, AuthorizationUtils.LocalPerson.ID);
                // Role stays NotSet unless the coach reply both parsed and reported success.
                if (coachResult.Parsed && coachResult.DBReturn.IsSuccess) role = TeamRole.Coach;

                //Get team
                var activity = await ServiceAPI.HOTeamActivity.GetTeamActivity(activityId);
                // Early returns still carry the role found so far, so callers can read it even
                // when access is false.
                if (activity is null) return (false, role, null, "Aktivitetens data kunne desværre ikke hentes", null);

                var hoTeams = await ServiceAPI.HO.GetHOTeams(AuthorizationUtils.LocalPerson.ID);
                if (hoTeams.NullOrEmpty()) return (false, role, null, "Holdets data kunne desværre ikke hentes", null);

                // Coaches must match the activity's KOTeamId with a Coach role. Others match on a
                // Player role, or a ContactPerson role whose contact ID equals personId. Because
                // && binds tighter than ||, the ID check applies only to the ContactPerson case.
                var team = role == TeamRole.Coach ? hoTeams.FirstOrDefault(t => t.Id == activity.KOTeamId && t.Role == HOTeamDTO.TeamRole.Coach) :
                                                    hoTeams.FirstOrDefault(t => t.Id == activity.KOTeamId && (t.Role == HOTeamDTO.TeamRole.Player || t.Role == HOTeamDTO.TeamRole.ContactPerson && t.ContactPerson.ID == personId));
                if (team is null) return (false, role, null, "Holdets data kunne desværre ikke hentes", null);

                return (true, role, team, null, null);
            }
            catch (Exception ex)
            {
                return (false, TeamRole.NotSet, null, "Der opstod en fejl ved hentning af data", ex);
            }
        }

        /// <summary>
        /// Callback form of the coach check. A parsed reply is handed to completeAction as its
        /// DBReturn. Otherwise failureAction gets the parse exception and its message.
        /// </summary>
        private static async void GetIsActivityCoach(int activityId, Action<DBReturnDTO> completeAction, Action<Exception, string> failureAction)
        {
            var result = await ServiceAPI.HO.GetIsActivityCoach(activityId, AuthorizationUtils.LocalPerson.ID);
            if (result.Parsed) completeAction?.Invoke(result.DBReturn);
            else failureAction?.Invoke(result.ParseException, result.ParseException.Message);
        }
    }
    #endregion
}
