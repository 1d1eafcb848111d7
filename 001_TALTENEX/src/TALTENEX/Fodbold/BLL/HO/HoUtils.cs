/*
 * Helpers that decide which person a team-activity request acts for. That is the team's contact
 * person when the role is ContactPerson, and otherwise the logged-in local person from
 * AuthorizationUtils. The async methods forward to ServiceAPI.HOTeamActivity and await its result.
 */
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.HO;

public static class HoUtils
{
    /// <summary>
    /// For the contact-person role this returns the team's own ContactPerson instance. Otherwise it
    /// returns a new PersonDTO filled with only ID, FirstName and LastName of the local person.
    /// </summary>
    public static PersonDTO GetTeamActivitTargetPerson(HOTeamDTO team)
    {
        if (team.Role == HOTeamDTO.TeamRole.ContactPerson)
        {
            return team.ContactPerson;
        }
        else
        {
            var localPerson = AuthorizationUtils.LocalPerson;
            return new PersonDTO()
            {
                ID = localPerson.ID,
                FirstName = localPerson.FirstName,
                LastName = localPerson.LastName
            };
        }
    }

    /// <summary>
    /// Null when the team or its TeamPerson is missing.
    /// </summary>
    public static int? GetTeamPersonId(HOTeamDTO team)
    {
        if (team == null || team.TeamPerson == null) return null;            
        return team.TeamPerson.Id.NullIfZero();
    }


    public static async Task<TeamActivityPersonModel> GetTeamActivityPerson(int activityId, HOTeamDTO team)
    {
        // The person id is chosen the same way as in GetTeamActivitTargetPerson, and the flag
        // passed is whether the role is Coach. The team must not be null.
        return await ServiceAPI.HOTeamActivity.GetTeamActivityPerson(activityId, team.Role == HOTeamDTO.TeamRole.ContactPerson 
            ? team.ContactPerson.ID 
            : AuthorizationUtils.LocalPerson.ID, team.Role == HOTeamDTO.TeamRole.Coach);
    }

    public static async Task<TeamActivityPersonButtonModel> GetTeamActivityPersonUnsubscripeButton(
        TeamActivityTeamMemberPersonModel personModel, TeamActivityDetailModel teamActivity, bool isCoach)
    {
        // Only the activity Id and the person's Id are taken from the two models.
        return await ServiceAPI.HOTeamActivity.GetTeamActivityPersonUnsubscripeButton(teamActivity.Id,
            personModel.Person.Id, isCoach);
    }
}
