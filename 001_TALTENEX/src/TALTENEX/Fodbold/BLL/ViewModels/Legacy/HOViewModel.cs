/*
 * Holds one shared, lazily created state object for the signed-in user's teams and the currently
 * selected team activity, seeded from the first local user account. GetTeams fetches the user's
 * teams through an event-driven DTO and can split them by role into ordered sections with
 * first/last markers and section indices. The three signup methods build a
 * KOTeamActivityPersonModel from the selected Team, TeamRole and ActivityPerson, pick an insert or
 * update call on the team-activity service, and report through caller-supplied callbacks. Callers
 * set Team, TeamRole and ActivityPerson before those calls, and DeleteInstance releases the
 * collections and resets the ids.
 */
using Android.Content;
using Android.OS;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using TALTENEX.Fodbold.BLL;
using static TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.HO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using Newtonsoft.Json;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;

namespace TALTENEX.Fodbold.BLL.ViewModels.Legacy
{
    public class HOViewModel : LegacyBaseViewModel
    {
        #region Fields

        /// <summary>
        /// Built by GetTeams only when makeGroups is true. Keys are added in the order coach,
        /// contact person, player, and a role with no teams gets no key.
        /// </summary>
        Dictionary<string, List<HOTeamDTO>> teamsGroupedByRole;
        Dictionary<string, List<HOTeamActivityDTO>> allActivitiesGroupedByMonth;
        Dictionary<string, List<HOTeamActivityDTO>> myActivitiesGroupedByMonth;
        /// <summary>
        /// Backing field for the shared instance. GetInstance creates it and DeleteInstance sets it
        /// back to null.
        /// </summary>
        static HOViewModel instance;

        #endregion

        #region Properties

        /// <summary>
        /// Copied from the local account in the constructor and passed to GetHOTeams. It stays 0
        /// when there is no account, and DeleteInstance resets it to 0.
        /// </summary>
        public long PersonId { get; private set; }
        public int UserId { get; private set; }
        public string UserProfileImageUrl { get; private set; }
        public int TeamId { get; set; }
        public TeamRole TeamRole { get; set; }
        public int ActivityId { get; set; }
        public List<HOTeamDTO> Teams { get; private set; }
        public HOTeamDTO Team { get; set; }
        public TeamActivityPersonModel ActivityPerson { get; set; }
        /// <summary>
        /// Reads through ActivityPerson, so ActivityPerson must be assigned before this property or
        /// any signup method is used.
        /// </summary>
        public TeamActivityDetailModel Activity { get { return ActivityPerson.TeamActivity; } }

        #endregion

        #region Constructors

        public HOViewModel()
        {
            // When no local account exists, PersonId, UserId and UserProfileImageUrl keep their
            // defaults.
            UserAccount u = UserAccount.GetFirst();

            if (u != null)
            {
                PersonId = u.PersonId;
                UserId = u.CentralDbPersonId;
                UserProfileImageUrl = u.ProfileImage;

            }
        }

        #endregion

        #region Instance

        /// <summary>
        /// After DeleteInstance, the next call builds a fresh instance, which reads the local
        /// account again.
        /// </summary>
        public static HOViewModel GetInstance()
        {
            if (instance == null)
                instance = new HOViewModel();

            return instance;
        }

        public static HOViewModel Instance
        {
            get { return GetInstance(); }
        }

        /// <summary>
        /// Clearing each collection before dropping it also empties the same list or dictionary
        /// objects for anyone who still holds them, such as a screen bound to Teams.
        /// </summary>
        public static void DeleteInstance()
        {
            if (instance == null)
                return;

            //Release large objects. Anybody interested in this class should call DeleteInstance when done
            if (instance.teamsGroupedByRole != null)
            {
                instance.teamsGroupedByRole.Clear();
                instance.teamsGroupedByRole = null;
            }

            if (instance.allActivitiesGroupedByMonth != null)
            {
                instance.allActivitiesGroupedByMonth.Clear();
                instance.allActivitiesGroupedByMonth = null;
            }

            if (instance.myActivitiesGroupedByMonth != null)
            {
                instance.myActivitiesGroupedByMonth.Clear();
                instance.myActivitiesGroupedByMonth = null;
            }

            if (instance.Teams != null)
            {
                instance.Teams.Clear();
                instance.Teams = null;
            }

            // These resets act on the old object, so code that kept a reference to it sees cleared
            // ids.
            instance.PersonId = 0;
            instance.TeamId = 0;
            instance.TeamRole = TeamRole.NotSet;
            instance.ActivityId = 0;

            instance = null;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Works asynchronously: the result arrives in the DTO's OnComplete handler, which stores
        /// Teams, builds the role sections if asked and only then calls completeAction. A failure
        /// forwards the DTO's exception and error description to failureAction.
        /// </summary>
        public void GetTeams(System.Action completeAction, System.Action<Exception, string> failureAction, bool makeGroups = true)
        {
            HOTeamDTO dto = new HOTeamDTO();
            dto.OnComplete += (sender, e) =>
            {
                Teams = dto.ListOutput;

                if (makeGroups)
                {
                    teamsGroupedByRole = new Dictionary<string, List<HOTeamDTO>>();

                    // The filtered items are the same HOTeamDTO objects held in Teams, so the
                    // section flags and indices set below are also visible through Teams.
                    var coaches = Teams.Where(t => t.Role == HOTeamDTO.TeamRole.Coach);
                    if (coaches.NotNullAndAny())
                    {
                        // A role with a single team gets both IsFirstInSection and IsLastInSection
                        // on that one item.
                        coaches.First().IsFirstInSection = coaches.Last().IsLastInSection = true;
                        // SectionIndex is read from Count before the Add, so it equals this
                        // section's position. For roles [Coach, Player, Player], coaches get 0 and
                        // players get 1, because the contact person section was skipped.
                        coaches.ForEach(c => c.SectionIndex = teamsGroupedByRole.Count);
                       
                        teamsGroupedByRole.Add("Holdadministrator", coaches.ToList());
                    }

                    var contactPersons = Teams.Where(t => t.Role == HOTeamDTO.TeamRole.ContactPerson);
                    if (contactPersons.NotNullAndAny())
                    {
                        contactPersons.First().IsFirstInSection = contactPersons.Last().IsLastInSection = true;
                        contactPersons.ForEach(c => c.SectionIndex = teamsGroupedByRole.Count);
                       
                        teamsGroupedByRole.Add("Kontaktperson", contactPersons.ToList());
                    }

                    var players = Teams.Where(t => t.Role == HOTeamDTO.TeamRole.Player);
                    if (players.NotNullAndAny())
                    {
                        players.First().IsFirstInSection = players.Last().IsLastInSection = true;
                        players.ForEach(p => p.SectionIndex = teamsGroupedByRole.Count);

                        teamsGroupedByRole.Add("Spiller", players.ToList());
                    }
                }

                completeAction();
            };
            dto.OnFailure += (sender, e) =>
            {
                failureAction(e.Exception, e.ErrorDescription);
            };

            // The handlers are attached before the request starts, so a completion is not missed.
            dto.GetHOTeams(PersonId);
        }

        /// <summary>
        /// Create a new activity person for the person associated with the given team or update the activity person
        /// signup status when the person has unsubscribed.
        /// </summary>
        public async void SubscribeActivityPerson(SignupStatusButton newStatus, string comment, bool isPrivateComment, System.Action completeAction, System.Action<Exception, string> failureAction)
        {
            DBReturnStatus response = null;
            // A missing SignUpStatusId becomes 0 before the enum conversion. When
            // HoExtensions.IsUnsubscribed reports the current status as unsubscribed, the existing
            // record is updated; otherwise a new one is inserted.
            bool update = HoExtensions.IsUnsubscribed(ActivityPerson.SignUpStatusId.GetValueOrDefault().ToEnum<SignUpStatusKind>());

            // The person and team person come from Team through HoUtils. CreatedByTeamPerson is
            // true only when the current role is Coach.
            KOTeamActivityPersonModel payload = new KOTeamActivityPersonModel
            {
                ActivityId = this.Activity.Id,
                PersonId = HoUtils.GetTeamActivitTargetPerson(this.Team).ID,
                SignUpStatusId = (int)newStatus,
                TeamPersonId = HoUtils.GetTeamPersonId(Team),
                Comment = comment,
                IsPrivateComment = isPrivateComment,
                CreatedByTeamPerson = this.TeamRole == TeamRole.Coach
            };

            if (AlreTor.BLL.Global.IsDevDebug)
            {
                // The payload is logged only in dev-debug builds.
                SSLogger.Log("HO Payload ## " + payload.ToJson(prettyPrint: true));
            }

            if (update)
            {
                response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityPerson(payload);
            }
            else
            {
                response = await ServiceAPI.HOTeamActivity.InsertTeamActivityPerson(payload);
            }

            // A null response shows a generic server-error alert, and neither callback runs. A
            // non-success response calls failureAction with a null exception and the server's
            // message.
            if(response != null)
            {
                if (response.IsSuccess)
                    completeAction();
                else
                    failureAction(null, response.MessageText);
            }
            else
            {
                AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog(TXT.ServerCommunicationErrorMessage, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// Unsubscribe the person associated with the given team or update the activity person
        /// signup status. If the given activity person (activityPerson) or the member's activity person has no id,
        /// a new activity person is inserted.
        /// </summary>
        public async void UnsubscribeActivityPerson(TeamActivityPersonModel activityPerson, TeamActivityTeamMemberPersonModel activityMember, string comment, bool isPrivateComment, bool? refundPayment, System.Action completeAction, System.Action<Exception, string> failureAction)
        {
            DBReturnStatus response = null;
            // A supplied member wins: its person and TeamPersonId are used. Otherwise both come
            // from the selected Team.
            long targetPersonID = activityMember != null ? activityMember.Person.Id : HoUtils.GetTeamActivitTargetPerson(this.Team).ID;
            int? teamPersonID = null;

            if(activityMember != null)
            {
                teamPersonID = activityMember.TeamPersonId;
            }
            else
            {
                teamPersonID = HoUtils.GetTeamPersonId(Team);
            }

            KOTeamActivityPersonModel payload = new KOTeamActivityPersonModel
            {
                ActivityId = this.Activity.Id,
                PersonId = targetPersonID,
                SignUpStatusId = (int)SignUpStatusKind.Unsubscribed,
                TeamPersonId = teamPersonID,
                Comment = comment,
                IsPrivateComment = isPrivateComment,
                CreatedByTeamPerson = this.TeamRole == TeamRole.Coach
            };

            // Unlike SubscribeActivityPerson, this method logs the payload unconditionally.
            SSLogger.Log("HO ## Payload json");
            SSLogger.Log("HO ## " + payload.ToJson(prettyPrint: true));

            // The branches are checked in order. A given activityPerson without an id is inserted.
            // Otherwise a member's activity person without an id is inserted. Otherwise a
            // refundPayment value selects the refund update, and the plain update handles the
            // rest. For example, a null activityPerson, a member whose record has an id, and
            // refundPayment=true call UpdateTeamActivityPersonRefundPayment(true, payload).
            if(activityPerson != null && activityPerson.Id.IsNullOrDefault())
            {
                response = await ServiceAPI.HOTeamActivity.InsertTeamActivityPerson(payload);
            }
            else if(activityMember != null && activityMember.TeamActivityPerson != null && activityMember.TeamActivityPerson.Id.IsNullOrDefault())
            {
                response = await ServiceAPI.HOTeamActivity.InsertTeamActivityPerson(payload);
            }
            else if(refundPayment.HasValue)
            {
                response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityPersonRefundPayment(refundPayment.Value, payload);
            }
            else
            {
                response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityPerson(payload);
            }

            if (response != null)
            {
                if(response.IsSuccess)
                    completeAction();
                else
                    failureAction(null, response.MessageText);
            }
            else
            {
                AlreTor.BLL.RxUI.RxInteraction.Command.ShowAlertDialog(TXT.ServerCommunicationErrorMessage, TXT.Error, TXT.Ok);
            }
        }

        /// <summary>
        /// Set the activity person status of the given TeamActivityTeamMemberPersonModel. If the value TeamActivityTeamMemberPersonModel.TeamActivityPerson is null, a new activity person is created
        /// using the PersonID of the given TeamActivityTeamMemberPersonModel (activityMember)
        /// </summary>
        public async void SetActivityPersonStatus(TeamActivityTeamMemberPersonModel activityMember, SignUpStatusKind status, System.Action completeAction, System.Action<Exception, string> failureAction)
        {
            DBReturnStatus response = null;
            long targetPersonID = activityMember != null ? activityMember.Person.Id : HoUtils.GetTeamActivitTargetPerson(this.Team).ID;
            int? teamPersonID = null;

            if (activityMember != null)
            {
                teamPersonID = activityMember.TeamPersonId;
            }
            else
            {
                teamPersonID = HoUtils.GetTeamPersonId(Team);
            }

            // No comment fields are sent here, only the status and the identifying ids.
            KOTeamActivityPersonModel payload = new KOTeamActivityPersonModel { 
                ActivityId = this.Activity.Id,
                PersonId = targetPersonID,
                SignUpStatusId = (int)status, 
                TeamPersonId = teamPersonID,
                CreatedByTeamPerson = this.TeamRole == TeamRole.Coach
            };

            // Inserts when there is no member, when the member has no activity person, or when
            // that record's id is null or default. A null activityMember makes the ?. expression
            // null, which also takes the insert path.
            if (activityMember?.TeamActivityPerson == null|| activityMember.TeamActivityPerson.Id.IsNullOrDefault())
            {
                response = await ServiceAPI.HOTeamActivity.InsertTeamActivityPerson(payload);
            }
            else
            {
                response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityPerson(payload);
            }
            
            // Unlike the other two signup methods, a null response goes to failureAction with a
            // null message instead of showing an alert.
            if (response != null && response.IsSuccess)
                completeAction();
            else
                failureAction(null, response?.MessageText);
        }

        /// <summary>
        /// For the contact person role, this returns the team's contact person. Otherwise it builds
        /// a person from the local user when that user has a positive PersonId, and returns null
        /// when it does not. Any exception thrown on the way, for example from a null Team or local
        /// user, also yields null.
        /// </summary>
        public PersonDTO GetHOPerson()
        {
            PersonDTO person = null;
            try
            {
                if(TeamRole == TeamRole.ContactPerson)
                {
                    return Team.ContactPerson;
                }

                UserAccount user = AuthorizationUtils.LocalUser;
                if(user.PersonId > 0)
                    return new PersonDTO { ID = user.PersonId, FirstName = user.FirstName, LastName = user.LastName };
                else                    
                    return null;
            }
            catch (System.Exception)
            {
                person = null;
            }

            return person;
        }

        public async Task<List<TeamContactDTO>> GetOpponentTeamContacts()
        {
            try
            {
                // Without a match, with a match RowId of 0, or without an opponent team id, there
                // is nothing to look up, so the method returns null.
                if (Activity.Match == null || Activity.Match.RowId == 0 || Activity.OpponentFodaTeamId.HasValue == false)
                    return null;

                ServiceProxy<string> cacheProxy = new ServiceProxy<string>("GetPersonTeamAssignment");
                var cachePayload = new AlreTor.BLL.DAL.Remote.Service.PostPayload();
                cachePayload.AddItem("Row", Activity.Match.RowId);
                cachePayload.AddItem("Team", Activity.OpponentFodaTeamId);

                // The service replies with XML as a string. Namespaces are stripped from the root
                // before PersonTeamAssignmentDTO.GetList reads the entries.
                var result = await cacheProxy.Post(cachePayload);
                XDocument xml = XDocument.Parse(result);
                List<PersonTeamAssignmentDTO> list = PersonTeamAssignmentDTO.GetList(xml.Root.StripNameSpaces());
                List<TeamContactDTO> contacts = new List<TeamContactDTO>();

                //Convert to TeamContactDTO's
                list.ForEachIfNotNull(x => contacts.Add(x.ToTeamContact()));

                return contacts;
            }
            catch
            {
                return null;
            }
        }


        #endregion
    }
}
