/*
 * Builds the task list screen for one team activity and runs the service calls that put people on
 * tasks and in cars. GetData picks a path by team role. For a coach it loads the team's tasks and
 * all members with their task links, then groups and renders them in InitCoachTiles. For other
 * roles it loads tasks and task persons, sorts them into own and others' sections and renders them
 * in InitTiles. Most mutating commands reload through GetData after a non-null reply, so
 * SectionedListItems is rebuilt from fresh data. The updateCarSeats flag, sectionTitles and
 * Passengers are shared between these steps.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.HO;
using TALTENEX.Fodbold.BLL.ViewModels.Selectable;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Geometry;
using AlreTor.BLL.Media;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using Orientation = AlreTor.BLL.Orientation;


namespace TALTENEX.Fodbold.BLL.ViewModels.HO
{
    /// <summary>
    /// Holds one activity and the viewer's team and role, and republishes SectionedListItems
    /// whenever data is reloaded. The role decides the data path, the section layout and which
    /// buttons each tile gets.
    /// </summary>
    public class HOActivityTasksViewModel : ViewModelBase
    {
        #region MEMBER FIELDS
        
        /// <summary>
        /// When true, the next GetCarSeatsTile re-fetches the task person list before summing
        /// seats, and then clears the flag. Seat edits, inserts with a seat count and coach
        /// assignment changes set it.
        /// </summary>
        private bool updateCarSeats;
        
        /// <summary>
        /// Backing field for HOTeamTaskList. It is replaced only when a task list fetch returns
        /// non-null, so a failed fetch leaves the previous list in place.
        /// </summary>
        private List<HOTeamTaskDTO> hoTeamTaskList;

        /// <summary>
        /// Backing field for HOTeamActivityTaskPersonList. It is filled by
        /// GetHOActivityTaskPersonListImpl, which the non-coach path and the car seat summary both
        /// use.
        /// </summary>
        private List<HOTeamActivityTaskPersonDTO> hoTeamActivityTaskPersonList;

        /// <summary>
        /// Passenger candidates for one driver. GetSelectableItems reads this field right after a
        /// fetch and then clears it.
        /// </summary>
        private List<HOTeamActivityPassenger> passengers;


        /// <summary>
        /// Replaced by GetActivityImpl when the activity is reloaded. Every read of HOTeamActivity
        /// goes through this object.
        /// </summary>
        public DAL.AppService.DTO.HOTeamActivity.TeamActivityPersonModel HOTeamActivityPerson { get; private set; }
        
        /// <summary>
        /// Derived on each read, so after GetActivityImpl swaps HOTeamActivityPerson, all later
        /// service calls use the new activity's Id and flags.
        /// </summary>
        public DAL.AppService.DTO.HOTeamActivity.TeamActivityDetailModel HOTeamActivity         => HOTeamActivityPerson.TeamActivity;
        
        public HOTeamDTO HOTeam { get; private set; }

        /// <summary>
        /// True only for the Coach role. ContactPerson and Player both count as non-coach
        /// throughout this class.
        /// </summary>
        public bool IsCoach         => HOTeam.Role == HOTeamDTO.TeamRole.Coach;

        /// <summary>
        /// Coach-path groups in display order: selected, then bid-in, then members without a task.
        /// Only non-empty groups are present, and each group has a matching entry in sectionTitles
        /// at the same index.
        /// </summary>
        public List<List<HOTeamActivityPersonTaskMembersDTO>> CoachTeamActivityTaskModels { get; private set; }
        
        /// <summary>
        /// Non-coach sections in fixed order (own selected, own bids, open tasks, others selected,
        /// others' bids). Empty sections are left out.
        /// </summary>
        public List<List<SectionedDataItem<HOTeamActivityTaskModel>>> TeamActivityTaskModel { get; private set; }

        /// <summary>
        /// One title per group in CoachTeamActivityTaskModels, added in the same step as the group.
        /// InitCoachTiles looks titles up by group index, so the two lists must stay in lockstep.
        /// </summary>
        private List<string> sectionTitles = new List<string>();

        /// <summary>
        /// Incremented at the start of every InitCoachTiles call. A call whose number is no longer
        /// current when it finishes discards its tiles, so an older, slower rebuild cannot
        /// overwrite a newer one.
        /// </summary>
        private int coachTilesVersion;
        
        public List<HOTeamTaskDTO> HOTeamTaskList
        {
            get => hoTeamTaskList;
            // Raises a change notification only when a different list instance is assigned.
            set => this.RaiseAndSetIfChanged(ref hoTeamTaskList, value);
        }
        
        public List<HOTeamActivityTaskPersonDTO> HOTeamActivityTaskPersonList { 
            get => hoTeamActivityTaskPersonList;
            set => this.RaiseAndSetIfChanged(ref hoTeamActivityTaskPersonList, value);
        }

        /// <summary>
        /// Returns the person the screen acts for. For the ContactPerson role that is the team's
        /// contact person, converted to a UnifiedPerson. For every other role it is the locally
        /// signed-in person. Any exception during this yields null.
        /// </summary>
        public UnifiedPerson GetPerson()
        {
            try
            {
                if (HOTeam.Role == HOTeamDTO.TeamRole.ContactPerson)
                    return UnifiedPerson.FromPersonDTO(HOTeam.ContactPerson);
                else
                {
                    return AuthorizationUtils.LocalPerson;
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Set by GetDriverPassengerListImpl and reset to null by GetSelectableItems once it has
        /// been read.
        /// </summary>
        public List<HOTeamActivityPassenger> Passengers { 
            get => passengers;
            set => this.RaiseAndSetIfChanged(ref passengers, value);
        }
        #endregion MEMBER FIELDS

        #region CTR

        /// <summary>
        /// Stores the activity and team and subscribes to the dirty message. The subscription is
        /// added to valueObservables, which the base class owns.
        /// </summary>
        public HOActivityTasksViewModel(DAL.AppService.DTO.HOTeamActivity.TeamActivityPersonModel hoTeamActivity, HOTeamDTO hoTeam)
        {
            HOTeam = hoTeam;
            HOTeamActivityPerson = hoTeamActivity;
            
            // EventHandler
            valueObservables.Add(RxMessageBus.Listen<bool>("HOActivityInfoIsDirty")
                .Subscribe(x =>
                {
                    // Only a true message sets IsDirty. A false message is ignored, so this
                    // handler never clears the flag.
                    if (x)
                    {
                        IsDirty = true;
                    }
                }));

            // Tags analytics for this screen with the KK segment.
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        #endregion CTR

        #region REACTIVE COMMANDS

        // GET
        public ReactiveCommand<Unit, List<HOTeamActivityPersonTaskMembersDTO>> GetHOActivityTaskPersonMembers
        {
            get
            {
                // Each read of this property builds a new command. Callers that Execute it
                // therefore get fresh command state each time, with no shared IsExecuting or
                // CanExecute between calls.
                return ReactiveCommand.CreateFromTask(async _ => await GetHOActivityTaskPersonMembersImpl());
            }
        }
        
        public ReactiveCommand<Unit, List<HOTeamTaskDTO>> GetHOActivityTaskList
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async _ => await GetHOActivityTaskListImpl());
            }
        }
        
        public ReactiveCommand<Unit, List<HOTeamActivityTaskPersonDTO>> GetHOActivityTaskPersonList
        {
            get
            {
                return ReactiveCommand.CreateFromTask(async _ => await GetHOActivityTaskPersonListImpl());
            }
        }
        
        //DELETE
        public ReactiveCommand<int, DBReturnDTO> GetDeleteHOActivityTaskPerson
        {
            get
            {
                // Takes the task person Id to remove. The Impl reloads the screen when the service
                // replies.
                return ReactiveCommand.CreateFromTask<int, DBReturnDTO>(GetDeleteHOActivityTaskPersonImpl);
            }
        }
        
        //INSERT
        public ReactiveCommand<(string, int, int?, UnifiedPerson, int), DBReturnDTO> InsertHOActivityTaskPerson
        {
            get
            {
                // The tuple holds text details, the task Id, an optional car seat count, the
                // person and the team person Id. A null seat count takes the plain insert path in
                // InsertHOActivityTaskPersonImpl.
                return ReactiveCommand.CreateFromTask<(string, int, int?, UnifiedPerson, int), DBReturnDTO>(InsertHOActivityTaskPersonImpl);
            }
        }
        
        //UPDATE
        public ReactiveCommand<HOTeamActivityPersonTaskMembersDTO, DBReturnDTO> UpdateHOActivityTaskPerson
        {
            get
            {
                return ReactiveCommand.CreateFromTask<HOTeamActivityPersonTaskMembersDTO, DBReturnDTO>(UpdateHOActivityTaskPersonImpl);
            }
        }
        
        public ReactiveCommand<(int, int?), DBReturnStatus> UpdateTeamActivityTaskPersonCarSeats
        {
            get
            {
                // The tuple holds the task person Id and a new seat count. A null count is sent as
                // 0.
                return ReactiveCommand.CreateFromTask<(int, int?), DBReturnStatus>(UpdateTeamActivityTaskPersonCarSeatsImpl);
            }
        }

        public ReactiveCommand<decimal, List<HOTeamActivityPassenger>> GetDriverPassengerList
        {
            get
            {
                // The argument is the driver's person Id, used to list candidate passengers for
                // that driver's car.
                return ReactiveCommand.CreateFromTask<decimal, List<HOTeamActivityPassenger>>(GetDriverPassengerListImpl);
            }
        }
        
        public ReactiveCommand<(decimal teamActivityTaskPersonId, decimal personId), DBReturnStatus> InsertCarPassenger
        {
            get
            {
                // The tuple holds the driver's task person Id and the passenger's person Id. The
                // UI code passes the driver's Person.ID in the first slot.
                return ReactiveCommand.CreateFromTask<(decimal teamActivityTaskPersonId, decimal personId), DBReturnStatus>(InsertCarPassengerImpl);
            }
        }
        
        public ReactiveCommand<decimal, DBReturnStatus> DeleteCarPassenger
        {
            get
            {
                // Only the passenger's person Id and the activity Id are sent, with no driver.
                return ReactiveCommand.CreateFromTask<decimal, DBReturnStatus>(DeleteCarPassengerImpl);
            }
        }
        
        public ReactiveCommand<Unit, HOTeamActivityDTO> GetActivity
        {
            get
            {
                // Reloads the whole activity and then the screen. The command's value is always
                // null.
                return ReactiveCommand.CreateFromTask(async _ => await GetActivityImpl());
            }
        }

        #endregion REACTIVE COMMANDS
        
        #region COMMAND METHODS

        /// <summary>
        /// Coaches fetch the team-scoped task list, keyed by club GUID and team Id. Other roles
        /// fetch the activity's task list. A non-null reply becomes HOTeamTaskList, and a null
        /// reply gives an empty list while keeping the old property value.
        /// </summary>
        private async Task<List<HOTeamTaskDTO>> GetHOActivityTaskListImpl()
        {
            List<HOTeamTaskDTO> response;

            if (HOTeam.Role != HOTeamDTO.TeamRole.Coach)
            {
                response = await ServiceAPI.HO.GetHOActivityTaskList(HOTeamActivity.Id);
            }
            else
            {
                response = await ServiceAPI.HO.GetHOActivityTeamTaskList(HOTeamActivity.Id, HOTeam.ClubGUID,
                    HOTeam.Id);
            }

            if (response != null)
            {
                HOTeamTaskList = response;
                return HOTeamTaskList;
            }

            return new List<HOTeamTaskDTO>();
        }
        
        /// <summary>
        /// Fetches every task person of the activity. A null reply returns an empty list and leaves
        /// HOTeamActivityTaskPersonList unchanged.
        /// </summary>
        private async Task<List<HOTeamActivityTaskPersonDTO>> GetHOActivityTaskPersonListImpl()
        {
            var response = await ServiceAPI.HO.GetHOActivityTaskPersonList(HOTeamActivity.Id);

            if (response != null)
            {
                HOTeamActivityTaskPersonList = response;
                return HOTeamActivityTaskPersonList;
            }

            return new List<HOTeamActivityTaskPersonDTO>();
        }

        private async Task<DBReturnDTO> GetDeleteHOActivityTaskPersonImpl(int teamActivityTaskPersonId)
        {
            // The last argument tells the service whether a coach is removing the task person. The
            // acting user's UserID is sent with it.
            var response = await ServiceAPI.HO.GetDeleteHOActivityTaskPerson(teamActivityTaskPersonId, AuthorizationUtils.LocalUser.UserID, (HOTeam.Role == HOTeamDTO.TeamRole.Coach));

            if (response != null)
            {
                // Rebuilds the screen for the current role once the service has answered.
                await GetData();
            }

            // The result is always a new empty DBReturnDTO, whatever the service replied.
            return new DBReturnDTO();
        }
        
        /// <summary>
        /// Splits the activity's members into up to three groups and renders them for the coach.
        /// Members linked to a task person (Id &gt; 0) that is selected come first. Then come
        /// linked members not selected, and last members with no link (Id == 0). Each group sets
        /// SectionIndex, first and last flags, a state model and a titled entry in sectionTitles.
        /// </summary>
        private async Task<List<HOTeamActivityPersonTaskMembersDTO>> GetHOActivityTaskPersonMembersImpl()
        {
            IsBusy = true;
            var response = await ServiceAPI.HO.GetHOActivityTaskPersonMembers(HOTeamActivity.Id);

            if (response != null)
            {
                // Titles are rebuilt from scratch so they line up with the groups created in this
                // call.
                sectionTitles = new();
                var activityPersonTaskMembers = response;
                var activityPersonTaskMembersGrouped = new List<List<HOTeamActivityPersonTaskMembersDTO>>();

                // Deferred query. It is evaluated again for ForEach, for ordering and for Count(),
                // each time over the same response list.
                var ps = activityPersonTaskMembers.Where(a => a.TeamActivityTaskPerson.Id > 0 && a.TeamActivityTaskPerson.TaskPerson.IsSelected);
                
                if(ps.NotNullAndAny())
                {
                    // The index is the group count before this group is added. With no selected
                    // members, the bid-in group gets index 0 instead of 1.
                    ps.ForEach(c => { c.SectionIndex = activityPersonTaskMembersGrouped.Count ; });
                    var ordered = GetTaskOrderedList(ps);
                    // With a single member, that member is both first and last in the section.
                    ordered.First().IsFirstInSection = true;
                    ordered.Last().IsLastInSection = true;
                    activityPersonTaskMembersGrouped.Add(ordered);
                    // The title carries the member count, for example 3 selected members give a
                    // count of 3 in parentheses.
                    sectionTitles.Add($"Tildelt ({ps.Count()})");
                    // Each member gets a model that points back at it, so tiles can reach both the
                    // task data and the member.
                    ordered.ForEach(x => x.HOTeamActivityTaskModel = new (x)
                    {
                        State = HOTeamActivityTaskModel.TaskState.Selected
                    });
                }
                
                var pvs = activityPersonTaskMembers.Where(a => a.TeamActivityTaskPerson.Id > 0 && !a.TeamActivityTaskPerson.TaskPerson.IsSelected);

                if (pvs.NotNullAndAny())
                {
                    pvs.ForEach(c => { c.SectionIndex = activityPersonTaskMembersGrouped.Count ; });
                    var ordered = GetTaskOrderedList(pvs);
                    ordered.First().IsFirstInSection = true;
                    ordered.Last().IsLastInSection = true;
                    activityPersonTaskMembersGrouped.Add(ordered);
                    sectionTitles.Add($"Budt ind på opgaver ({pvs.Count()})");
                    ordered.ForEach(x => x.HOTeamActivityTaskModel = new (x)
                    {
                        State = HOTeamActivityTaskModel.TaskState.Subscribed
                    });
                }

                // Members whose task person Id is 0 have no task yet. Members with a negative Id
                // fall in none of the three groups.
                var unassigned = activityPersonTaskMembers.Where(a => a.TeamActivityTaskPerson.Id == 0);

                if (unassigned.NotNullAndAny())
                {
                    unassigned.ForEach(c => { c.SectionIndex = activityPersonTaskMembersGrouped.Count; });
                    // Uses the sign-up status ordering, not the task ordering, because these
                    // members have no task to sort by.
                    var ordered = GetOrderedList(unassigned);
                    ordered.First().IsFirstInSection = true;
                    ordered.Last().IsLastInSection = true;
                    activityPersonTaskMembersGrouped.Add(ordered);
                    sectionTitles.Add($"Spillere og trænerteam");
                    ordered.ForEach(x => x.HOTeamActivityTaskModel = new (x)
                    {
                        State = HOTeamActivityTaskModel.TaskState.Undefined
                    });
                }
                
                CoachTeamActivityTaskModels = activityPersonTaskMembersGrouped;
                // Awaited before IsBusy is cleared, so the busy state covers the tile rebuild,
                // including any car seat summary fetch.
                await InitCoachTiles();
                
                IsBusy = false;
                return response;
            }

            IsBusy = false;
            return new List<HOTeamActivityPersonTaskMembersDTO>();
        }

        /// <summary>
        /// Both branches send the same fields. The second also sends the seat count. The role flag
        /// is passed in several positions as the service signature expects. Either branch reloads
        /// the screen after a non-null reply.
        /// </summary>
        private async Task<DBReturnDTO> InsertHOActivityTaskPersonImpl((string textDetails, int activityId, int? minCarSeats, UnifiedPerson unifiedPerson, int teamPersonId) data)
        {
            if (!data.minCarSeats.HasValue)
            {
                var response = await ServiceAPI.HO.InsertHOActivityTaskPerson(HOTeamActivity.Id, data.unifiedPerson.ID, 
                    data.unifiedPerson.FirstName, data.unifiedPerson.LastName, AuthorizationUtils.LocalUser.UserID,
                    data.activityId, data.teamPersonId, data.textDetails, 
                    HOTeam.Role != HOTeamDTO.TeamRole.Coach,
                    HOTeam.Role == HOTeamDTO.TeamRole.Coach, HOTeamActivity.HideSelection,
                    HOTeam.Role == HOTeamDTO.TeamRole.Coach, AuthorizationUtils.LocalPerson.ID, HOTeam.Id, HOTeam.ClubId);
            
                if (response != null)
                {
                    await GetData();
                }
            }
            else
            {
                var response = await ServiceAPI.HO.InsertHOActivityTaskPerson(HOTeamActivity.Id, data.unifiedPerson.ID, 
                    data.unifiedPerson.FirstName, data.unifiedPerson.LastName, AuthorizationUtils.LocalUser.UserID,
                    data.activityId, data.teamPersonId, data.textDetails,
                    HOTeam.Role != HOTeamDTO.TeamRole.Coach,
                    HOTeam.Role == HOTeamDTO.TeamRole.Coach, HOTeamActivity.HideSelection,
                    HOTeam.Role == HOTeamDTO.TeamRole.Coach, AuthorizationUtils.LocalPerson.ID, HOTeam.Id, HOTeam.ClubId,data.minCarSeats.Value);
                // Set before the reply is checked, so the next car seat summary re-fetches even if
                // this insert returned null.
                updateCarSeats = true;
                if (response != null)
                {
                    await GetData();
                }
            }
            // Returns an empty DBReturnDTO on both paths, whatever the service replied.
            return new DBReturnDTO(); 
        }

        private async Task<DBReturnDTO> UpdateHOActivityTaskPersonImpl(
            HOTeamActivityPersonTaskMembersDTO data)
        {
            // Sends the member's existing task person with its comment and car seats, together
            // with activity, person and acting user details. The fixed true argument applies to
            // every update from this screen.
            var response = await ServiceAPI.HO.UpdateHOActivityTaskPerson(data.TeamActivityTaskPerson.TaskPerson.Id, 
                HOTeamActivity.Id, HOTeamActivity.Name, data.Person.ID, data.Person.FirstName, data.Person.LastName,
                AuthorizationUtils.LocalUser.UserID, HOTeamActivity.HideSelection, true,  HOTeam.Role == HOTeamDTO.TeamRole.Coach, 
                data.TeamActivityTaskPerson.TaskPerson.Comment, AuthorizationUtils.LocalPerson.ID, HOTeam.Id, HOTeam.ClubId, data.TeamActivityTaskPerson.TaskPerson.CarSeats);
            
            if (response != null)
            {
                await GetData();
            }

            return new DBReturnDTO();
        }

        private async Task<DBReturnStatus> UpdateTeamActivityTaskPersonCarSeatsImpl((int,int?) data)
        { 
            // GetValueOrDefault turns a missing seat count into 0 before sending.
            DBReturnStatus response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityTaskPersonCarSeats(data.Item1,data.Item2.GetValueOrDefault());

            if (response == null)
            {
                // A null reply shows a generic error dialog and returns a status built for a
                // missing response, so callers still get an object.
                ShowAlertDialog("Der skete en fejl","Fejl","Luk");
                return DBReturnStatus.FromNullResponse();
            }

            if (!response.IsSuccess)
            {
                // On failure the server's message is shown and the failed status is returned
                // unchanged. No reload happens.
                ShowAlertDialog(response.MessageText,"Fejl","Luk");
            }
            else
            {
                // The flag makes the reload's car seat summary re-fetch task persons, so the new
                // seat count is counted.
                updateCarSeats = true;
                await GetData();
            }

            return response;
        }

        private async Task<List<HOTeamActivityPassenger>> GetDriverPassengerListImpl(decimal personId)
        {
            // IsBusy covers only the service call. It is cleared before the reply is checked.
            IsBusy = true;
            var response = await ServiceAPI.HOTeamActivity.GetDriverPassengerList(HOTeamActivity.Id,personId);
            IsBusy = false;

            if (response != null)
            {
                Passengers = response;
                return Passengers;
            }

            return new List<HOTeamActivityPassenger>();
        }
        
        private async Task<DBReturnStatus> InsertCarPassengerImpl((decimal teamActivityTaskPersonId, decimal personId) data)
        {
            // The coach flag is sent so the service can tell whether the coach is placing the
            // passenger. The screen is not reloaded here. The UI handlers decide whether to
            // reload.
            var response = await ServiceAPI.HOTeamActivity.InsertCarPassenger(HOTeamActivity.Id,data.teamActivityTaskPersonId, data.personId, (HOTeam.Role == HOTeamDTO.TeamRole.Coach));

            if (response != null)
            {
                return response;
            }

            // Mapping null to a status object lets the button handlers read IsSuccess without a
            // null check.
            return DBReturnStatus.FromNullResponse();
        }
        
        private async Task<DBReturnStatus> DeleteCarPassengerImpl(decimal passengerPersonId)
        {
            var response = await ServiceAPI.HOTeamActivity.DeleteCarPassenger(HOTeamActivity.Id,passengerPersonId);

            if (response != null)
            {
                return response;
            }

            return DBReturnStatus.FromNullResponse();
        }

        private async Task<HOTeamActivityDTO> GetActivityImpl()
        {
            IsBusy = true;
            // Refetches the activity-person model for the current activity Id and team through
            // HoUtils.
            DAL.AppService.DTO.HOTeamActivity.TeamActivityPersonModel outcome = await HoUtils.GetTeamActivityPerson(HOTeamActivity.Id, HOTeam);
            IsBusy = false;
            
            if (outcome != null)
            {
                // Swapping this also changes HOTeamActivity, so GetData then works against the
                // reloaded activity.
                HOTeamActivityPerson = outcome;
                await GetData();
            }

            return null;
        }
        #endregion COMMAND METHODS

        /// <summary>
        /// When the dirty message has arrived, the activity itself is reloaded before the lists.
        /// Otherwise only the task lists are refreshed. The non-dirty GetData call is not awaited.
        /// </summary>
        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            if (IsDirty)
            {
                GetActivity.Execute().Subscribe();
            }
            else
            {
                GetData();
            }
        }

        /// <summary>
        /// Non-coach roles build sections in GetTeamActivityTasks. Coaches load tasks first and
        /// then members. That order leaves HOTeamTaskList filled for ShowTaskPicker by the time
        /// member tiles are shown.
        /// </summary>
        public async Task GetData()
        {
            if (HOTeam.Role != HOTeamDTO.TeamRole.Coach)
                await GetTeamActivityTasks();
            else
            {
                await GetHOActivityTaskList.Execute();
                await GetHOActivityTaskPersonMembers.Execute();
            }
        }
        
        /// <summary>
        /// Non-coach path. It loads tasks and task persons in sequence, finds tasks the viewer can
        /// still bid on, builds five role-specific sections and renders them. Roles other than
        /// Player and ContactPerson match no case, so every section stays null and InitTiles shows
        /// the empty-state text.
        /// </summary>
        private async Task GetTeamActivityTasks()
        {
            IsBusy = true;
            await GetHOActivityTaskListImpl();
            await GetHOActivityTaskPersonListImpl();
            List<HOTeamTaskDTO> allTasks = HOTeamTaskList;
            List<HOTeamTaskDTO> openTasks = new ();
            List<SectionedDataItem<HOTeamActivityTaskModel>> personSelected = null;
            List<SectionedDataItem<HOTeamActivityTaskModel>> personSubscribed = null;
            List<SectionedDataItem<HOTeamActivityTaskModel>> personCanSubscribe = null;
            List<SectionedDataItem<HOTeamActivityTaskModel>> othersSelected = null;
            List<SectionedDataItem<HOTeamActivityTaskModel>> othersSubscribed = null;
            
            // A task is open when sign-up is open and the viewer has no task person entry for it
            // yet. The return inside the lambda skips only that task.
            allTasks.ForEachIfNotNull(t =>
            {
                switch (HOTeam.Role)
                {
                    case HOTeamDTO.TeamRole.Player:
                        // Players are matched by the local person's ID.
                        if (HOTeamActivityTaskPersonList.Exists(p => (p.Task?.Id == t.Id && p.Person?.ID == AuthorizationUtils.LocalPerson.ID)) || !HOTeamActivity.IsOpenForTaskSignup)
                            return;
                        openTasks.Add(t);
                        break;
                    
                    case HOTeamDTO.TeamRole.ContactPerson:
                        // Contact persons are matched by the team's contact person ID, not the
                        // signed-in person.
                        if (HOTeamActivityTaskPersonList.Exists(p => (p.Task?.Id == t.Id && p.Person?.ID == HOTeam?.ContactPerson?.ID)) || !HOTeamActivity.IsOpenForTaskSignup)
                            return;
                        openTasks.Add(t);
                        break;
                }
            });

            switch (HOTeam.Role)
            {
                case HOTeamDTO.TeamRole.Player:
                    // Selected entries go here. The next call takes entries that are subscribed
                    // but not selected, so no entry shows up in both own sections.
                    personSelected = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID == AuthorizationUtils.LocalPerson.ID && x.IsSelected), "Opgaver jeg er udvalgt til",
                            HOTeamActivityTaskModel.TaskState.SelfSelected);
                    
                    personSubscribed = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID == AuthorizationUtils.LocalPerson.ID && x.IsSubscribed && !x.IsSelected), "Opgaver jeg har budt ind på",
                        HOTeamActivityTaskModel.TaskState.SelfSubscribed);
                    
                    // Tasks gathered above as still open. SelfCanSubscribe gives their tiles the
                    // orange plus button while sign-up is open.
                    personCanSubscribe = HOTeamActivityTaskModel.SectionedDataItemsFromTeamTasks(openTasks, "Opgaver jeg kan byde ind på", HOTeamActivityTaskModel.TaskState.SelfCanSubscribe);
                    
                    // The same split for other people's entries. Entries whose Person is null
                    // count as others, because a null ID never equals the viewer's.
                    othersSelected = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID != AuthorizationUtils.LocalPerson.ID && x.IsSelected), "Opgaver andre er udvalgt til",
                        HOTeamActivityTaskModel.TaskState.OthersSelected);
                    
                    othersSubscribed = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID != AuthorizationUtils.LocalPerson.ID && x.IsSubscribed && !x.IsSelected), "Opgaver andre har budt ind på",
                        HOTeamActivityTaskModel.TaskState.OthersSubscribed);
                    
                    break;
                case HOTeamDTO.TeamRole.ContactPerson:
                    
                    personSelected = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID == HOTeam?.ContactPerson?.ID && x.IsSelected), "Opgaver jeg er udvalgt til",
                        HOTeamActivityTaskModel.TaskState.SelfSelected);
                    
                    personSubscribed = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x =>
                            x.Person?.ID == HOTeam?.ContactPerson?.ID && x.IsSubscribed && !x.IsSelected), "Opgaver jeg har budt ind på",
                        HOTeamActivityTaskModel.TaskState.SelfSubscribed);
                    
                    personCanSubscribe = HOTeamActivityTaskModel.SectionedDataItemsFromTeamTasks(openTasks, "Opgaver jeg kan byde ind på", HOTeamActivityTaskModel.TaskState.SelfCanSubscribe);
                    
                    othersSelected = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID != HOTeam?.ContactPerson?.ID && x.IsSelected), "Opgaver andre er udvalgt til",
                        HOTeamActivityTaskModel.TaskState.OthersSelected);
                    
                    othersSubscribed = SectionedDataItemsFromTeamActivityTaskPersons(
                        HOTeamActivityTaskPersonList.Where(x => x.Person?.ID != HOTeam?.ContactPerson?.ID && x.IsSubscribed && !x.IsSelected), "Opgaver andre har budt ind på",
                        HOTeamActivityTaskModel.TaskState.OthersSubscribed);
                    
                    break;
            }

            // Only non-empty sections are kept, in fixed order. For example, a player selected for
            // 1 task, bidding on 2 and with 3 open tasks gets exactly three sections, in that
            // order.
            var sections = new List<List<SectionedDataItem<HOTeamActivityTaskModel>>>();

            if (personSelected.NotNullAndAny()) sections.Add(personSelected);
            if (personSubscribed.NotNullAndAny()) sections.Add(personSubscribed);
            if (personCanSubscribe.NotNullAndAny()) sections.Add(personCanSubscribe);
            if (othersSelected.NotNullAndAny()) sections.Add(othersSelected);
            if (othersSubscribed.NotNullAndAny()) sections.Add(othersSubscribed);

            TeamActivityTaskModel = sections;
            // Runs synchronously on the sections just built, then clears the busy state.
            InitTiles();
            IsBusy = false;
        }

        /// <summary>
        /// Arrange users alphabetically by sign-up status, with coaches at the bottom
        /// </summary>
        private List<HOTeamActivityPersonTaskMembersDTO> GetOrderedList(
            IEnumerable<HOTeamActivityPersonTaskMembersDTO> unordered)
        {
            // Coaches are collected first, sorted by name, but appended after all players. The
            // flag marks the first coach so InitCoachTiles can draw a divider above it.
            List<HOTeamActivityPersonTaskMembersDTO> members = unordered.Where(p => p.IsCoach)
                .OrderBy(x => x.Person.FullName).ToList();
            if (members.Any())
                members.First().IsFirstCoachInCollection = true;
            
            // Non-coaches are grouped by sign-up status in the order Selected, Subscribed,
            // Available, Unsubscribed, Undefined, and sorted by name within each group. A
            // non-coach with any other status kind does not appear in the result.
            List<HOTeamActivityPersonTaskMembersDTO> ordered = unordered.Where(p => !p.IsCoach)
                .Where(p => p.TeamActivityPerson.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Selected)
                .OrderBy(x => x.Person.FullName).ToList();
            
            ordered.AddRange(unordered.Where(p => !p.IsCoach)
                .Where(p => p.TeamActivityPerson.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Subscribed)
                .OrderBy(x => x.Person.FullName));
            
            ordered.AddRange(unordered.Where(p => !p.IsCoach)
                .Where(p => p.TeamActivityPerson.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Available)
                .OrderBy(x => x.Person.FullName));
            
            ordered.AddRange(unordered.Where(p => !p.IsCoach)
                .Where(p => p.TeamActivityPerson.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Unsubscribed)
                .OrderBy(x => x.Person.FullName));
            
            ordered.AddRange(unordered.Where(p => !p.IsCoach)
                .Where(p => p.TeamActivityPerson.SignUpStatus.Kind == HOTeamActivitySignUpStatusDTO.StatusKind.Undefined)
                .OrderBy(x => x.Person.FullName));
            
            ordered.AddRange(members);
            
            return ordered;
        }
        
        /// <summary>
        /// Driving tasks come first, because true sorts above false in descending order. Then
        /// entries are sorted by task name, and ties by person name.
        /// </summary>
        private List<HOTeamActivityPersonTaskMembersDTO> GetTaskOrderedList(
            IEnumerable<HOTeamActivityPersonTaskMembersDTO> unordered)
        {
            List<HOTeamActivityPersonTaskMembersDTO> ordered = new();
            ordered = unordered.OrderByDescending(x => x.TeamActivityTaskPerson.IsDrivingTask).
                ThenBy(x => x.TeamActivityTaskPerson.Name).
                ThenBy(x => x.Person.FullName).ToList();
            
            return ordered;
        }
        
        private List<SectionedDataItem<HOTeamActivityTaskModel>> SectionedDataItemsFromTeamActivityTaskPersons(
            IEnumerable<HOTeamActivityTaskPersonDTO> taskPersons, string sectionTitleBase, HOTeamActivityTaskModel.TaskState state)
        {
            // Turns task persons into tiles that share one titled section, marking the first and
            // last items. It is used for every non-coach section built from task persons.
            List<SectionedDataItem<HOTeamActivityTaskModel>> result = new ();

            try
            {
                var first = true;
                // The title carries the count. Five entries give the base text followed by 5 in
                // parentheses, and a null or empty input gives 0.
                var sectionTitle = $"{sectionTitleBase} ({(taskPersons.NotNullAndAny() ? taskPersons.Count().ToString() : "0")})";
                
                if(state is HOTeamActivityTaskModel.TaskState.SelfSelected or HOTeamActivityTaskModel.TaskState.OthersSelected)
                {
                    // Selected sections put driving tasks first, then sort by task name. Entries
                    // with no Task have a null key and sort after the others.
                    taskPersons = taskPersons.OrderByDescending(x => x.Task?.IsDrivingTask).ThenBy(x => x.Task?.Name);
                }

                taskPersons.ForEach(x =>
                {
                    var i = new SectionedDataItem<HOTeamActivityTaskModel>(new HOTeamActivityTaskModel(x));
                    i.Data.State = state;
                    i.Section.IsFirstItem = first;
                    // Compares by reference against the last element, so the flag depends on the
                    // sequence giving back the same object instances on each pass.
                    i.Section.IsLastItem = x == taskPersons.Last();
                    i.Section.Title = sectionTitle;
                    first = false;
                    switch (state)
                    {
                        case HOTeamActivityTaskModel.TaskState.SelfSelected or HOTeamActivityTaskModel.TaskState.OthersSelected:
                            // Selected sections get a light gray header. Other states keep the
                            // default.
                            i.Section.HeaderColor = ColorFlag.LightGray;
                            break;
                    }
                    result.Add(i);
                });

                return result;
            }
            catch
            {
                // On any exception, the items built so far are returned instead of an error.
                return result;
            }
        }

        /// <summary>
        /// Non-coach button handler. Red removes the viewer's task person by Id. Any other flag
        /// sends the model over the message bus so the view can open the task dialog.
        /// </summary>
        private void UpdateTaskAssignment(HOTeamActivityTaskModel teamActivityTaskModel, ColorFlag colorFlag)
        {

            if (colorFlag == ColorFlag.Red)
            {
                GetDeleteHOActivityTaskPerson.Execute(teamActivityTaskModel.TeamActivityTaskPerson.Id).Subscribe();
            }
            else
            {
                RxMessageBus.SendMessage(teamActivityTaskModel, "OpenPersonActivityTaskDialog");
            }
        }

        /// <summary>
        /// Coach button handler. A member with no task (Id 0) opens the task picker. An explicit
        /// delete removes the assignment. A pending bid (subscribed, not selected) is sent as an
        /// update. A selected assignment is removed.
        /// </summary>
        public void UpdateTaskAssignmentByCoach(HOTeamActivityPersonTaskMembersDTO taskAssignment, bool coachDelete = false)
        {
            if (taskAssignment.TeamActivityTaskPerson.Id == 0)
            {
                ShowTaskPicker(taskAssignment);
            }
            else if(coachDelete)
            {
                GetDeleteHOActivityTaskPerson.Execute(taskAssignment.TeamActivityTaskPerson.TaskPerson.Id).Subscribe();
            }
            else
            {
                if (taskAssignment.TeamActivityTaskPerson.TaskPerson.IsSubscribed && !taskAssignment.TeamActivityTaskPerson.TaskPerson.IsSelected)
                {
                    UpdateHOActivityTaskPerson.Execute(taskAssignment).Subscribe();
                }
                else
                {
                    GetDeleteHOActivityTaskPerson.Execute(taskAssignment.TeamActivityTaskPerson.TaskPerson.Id).Subscribe();
                }
            }

            // Set after the command has been started, in every branch, so a later car seat summary
            // re-fetches task persons.
            updateCarSeats = true;
        }


        /// <summary>
        /// Checks whether the acting person from GetPerson is in this task's car passenger list. A
        /// null list counts as not in the car.
        /// </summary>
        private bool IsPersonInPassengerList(HOTeamActivityTaskPersonDTO tp)
        {
            var pId = GetPerson().ID;
            bool isInCar = false;
            tp.CarPassengerList?.ForEach(p =>
            {
                if (p.ID == pId)
                {
                    isInCar = true;
                }
            });

            return isInCar;
        }
        
        /// <summary>
        /// Turns TeamActivityTaskModel into list tiles, one section per model section. It adds
        /// detail rows, car buttons and the plus or minus accessory, and ends by replacing
        /// SectionedListItems.
        /// </summary>
        private void InitTiles()
        {
            var sections = new List<List<ListItemModel>>();

            TeamActivityTaskModel.ForEach(section =>
            {
                var listItemModelSection = new List<ListItemModel>();
                // The section is added before it is filled, so its index is sections.Count - 1
                // while its items are built.
                sections.Add(listItemModelSection);
                var firstItem = section.First();
                var lastItem = section.Last();

                section.ForEach(item =>
                {
                    // Row is the tile's position within its section. Button and accessory actions
                    // receive this path and use it to look the clicked tile back up in
                    // SectionedListItems.
                    IndexPath ip = new IndexPath(listItemModelSection.Count, sections.Count - 1);
                    
                    // Car seats count as active only when the activity has a positive minimum seat
                    // count.
                    bool carSeatsActive = HOTeamActivity.MinCarSeats.HasPositiveValue();
                    bool showCarSelectionTexts = HOTeamActivity.OpenForCarSelection &&
                                                 (item.Data.State == HOTeamActivityTaskModel.TaskState.SelfSelected || item.Data.State == HOTeamActivityTaskModel.TaskState.OthersSelected);
                    
                    HOTeamActivityTaskModel.GetTexts(item.Data, carSeatsActive,showCarSelectionTexts, out var title, out var subtitle, out var remark);
                    
                    List<TextRow> details = new List<TextRow>();
                    
                    if (subtitle.HasCharacters())
                    {
                        details.Add(new TextRow(subtitle, StyleManager.AppFont.ListItemSubtitle.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                    }
                    
                    // Passenger names are listed under selected tasks only while car selection is
                    // open.
                    if (HOTeamActivity.OpenForCarSelection)
                    {
                        if (item.Data.State == HOTeamActivityTaskModel.TaskState.OthersSelected ||
                            item.Data.State == HOTeamActivityTaskModel.TaskState.SelfSelected)
                        {
                            item.Data.TeamActivityTaskPerson?.CarPassengerList?.ForEach(x =>
                            {
                                details.Add(new TextRow("- "+x.FullName, StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                            });
                        }
                    }
                    
                    // The remark is shown only on the viewer's own selected or bid-in tasks.
                    if (item.Data.State == HOTeamActivityTaskModel.TaskState.SelfSelected || item.Data.State == HOTeamActivityTaskModel.TaskState.SelfSubscribed)
                    {
                        if (remark.HasVisibleCharacters())
                        {
                            details.Add(new TextRow(remark, StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Light, StyleManager.AppColor.FootballBlack.ColorInfo));
                        }
                    }

                    List<ButtonConfiguration> rightAccessoryConfigurationButtons = new List<ButtonConfiguration>();
                    
                    // The seat edit button is offered only on the viewer's own selected driving
                    // task. It sends the model over the message bus for the view to edit.
                    if (item.Data.State == HOTeamActivityTaskModel.TaskState.SelfSelected)
                    {
                        if (item.Data.TeamActivityTaskPerson?.Task?.IsDrivingTask == true)
                        {
                            rightAccessoryConfigurationButtons.Add(new ButtonConfiguration()
                                .SetIdentifier("carSeats")
                                .SetText("Antal pladser")
                                .SetIconBundleResource("Pencil_80")
                                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                .SetUnderlyingViewModelProviderId(RuntimeID)
                                .SetGroupIndexPath(IndexPath.FromRowSection(0, 0))
                                .SetButtonAction(ip =>
                                {
                                    var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                    RxMessageBus.SendMessage(clickedItem, "EditPersonActivityTask");
                                    
                                }, ip));

                            // With car selection open, a second button on the same task lets the
                            // driver pick passengers.
                            if (HOTeamActivity.OpenForCarSelection)
                            {
                                rightAccessoryConfigurationButtons.Add(new ButtonConfiguration()
                                    .SetIdentifier("addRemovePassengers")
                                    .SetText("Vælg passagerer")
                                    .SetIconBundleResource("AddRemovePerson_80")
                                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                    .SetUnderlyingViewModelProviderId(RuntimeID)
                                    .SetGroupIndexPath(IndexPath.FromRowSection(0, 1))
                                    .SetButtonAction(async ip =>
                                    {
                                        var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                        // The driver's person Id is read at click time and then
                                        // used both for the passenger fetch and as the driver slot
                                        // when inserting.
                                        var personId = clickedItem.TeamActivityTaskPerson.Person.ID;
                                        var items = await GetSelectableItems(personId);
                                        // Declared before it is assigned so the selection callback
                                        // can read UpdateList from the same interaction object.
                                        SelectableListViewModel.ViewInteraction editViewInteraction = null;
                                        editViewInteraction = new ()
                                        {
                                            ViewTitle = "Passagerer",
                                            ViewSubtitle = "Rediger passagerliste",
                                            InitialItems = items,
                                            OnSelectionChanged = async (isChecked, listItem) =>
                                            {
                                                var dataset = (HOTeamActivityPassenger)((SelectableItem)listItem.Payload).Payload;
                                                DBReturnStatus response = default;
                                                // The throttle starts before the service call and is
                                                // awaited after it, so each toggle takes at least
                                                // the throttle's span before the list refreshes.
                                                var throttle = Throttle.Initialize(200);

                                                if (isChecked)
                                                {
                                                    response = await InsertCarPassenger.Execute((personId, dataset.Person.ID));
                                                }
                                                else
                                                {
                                                    // Removal sends only the passenger's person Id.
                                                    response = await DeleteCarPassenger.Execute(dataset.Person.ID);
                                                }

                                                await throttle.Finalize();

                                                var updateList = editViewInteraction.UpdateList;

                                                // The candidate list is re-fetched and handed to the
                                                // view only if it registered an UpdateList callback.
                                                if (updateList != null)
                                                {
                                                    var updatedItems = await GetSelectableItems(personId);
                                                    updateList.Invoke(response, updatedItems, listItem);
                                                }
                                            },
                                            NoItemsMessage = "Ingen mulige passagerer at vise",
                                            AnalyticsTrackingAppSegment = TrackingAppSegment.KK,
                                            AnalyticsTrackingScreenName = "HOActivityTasks",
                                            AnalyticsTrackingSubPath = "SelectPassengers"
                                        };

                                        StartViewInteraction(editViewInteraction);
                                    }, ip));
                            }
                        }
                    }
                    
                    if (item.Data.State == HOTeamActivityTaskModel.TaskState.OthersSelected)
                    {
                        if (item.Data.TeamActivityTaskPerson?.Task?.IsDrivingTask == true)
                        {
                            // Other people's selected driving tasks get a take or leave seat
                            // button only when car selection is open and seats are required.
                            if (HOTeamActivity.OpenForCarSelection && HOTeamActivity.MinCarSeats.HasPositiveValue())
                            {
                                rightAccessoryConfigurationButtons.Add(new ButtonConfiguration()
                                    .SetIdentifier("takeSeat")
                                    .SetText((IsPersonInPassengerList(item.Data.TeamActivityTaskPerson) ? "Fjern lift":"Vælg lift"))
                                    .SetIconBundleResource("Player_80")
                                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                    .SetUnderlyingViewModelProviderId(RuntimeID)
                                    .SetGroupIndexPath(IndexPath.FromRowSection(0, 0))
                                    .SetButtonAction(async ip =>
                                    {
                                        var personId = GetPerson().ID;
                                        var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                        DBReturnStatus response;

                                        if (IsPersonInPassengerList(clickedItem.TeamActivityTaskPerson))
                                        {
                                            response = await DeleteCarPassenger.Execute(personId);
                                        }
                                        else
                                        {
                                            response = await InsertCarPassenger.Execute((clickedItem.TeamActivityTaskPerson.Person.ID, personId));
                                        }

                                        // Inserts and deletes reload the screen on success. On
                                        // failure the server's message is shown.
                                        if (response.IsSuccess)
                                        {
                                            await GetData();
                                        }
                                        else
                                        {
                                            ShowAlertDialog(response.MessageText, TXT.Info, TXT.Ok, true);
                                        }
                                    }, ip));
                            }
                        }
                    }

                    var li = new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            ShowVisualClickEffect = false,
                            LeftSideImage = GetTaskIcon(item.Data),
                            LeftSideImageSize = StyleManager.Dimension.Images.TaskIcon,
                            LeftSideImageShape = Shape2D.Square,
                            LeftSideImageVerticalAlignment = Alignment.Top,
                            LeftsideImageMargins = new MarginsF(15),
                            LeftSideImageLeftMargin = 15,
                            LabelLeftSideMargin = 15,
                            RightAccessoryWidth = 36,
                            RightAccessoryRightMargin = 10,
                            BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, rightAccessoryConfigurationButtons.ToArray()),
                            RemoveButtonGroupPadding = true
                        },
                        
                        Title = title,
                        TextDetails = details.ToArray(),
                        Payload = item.Data,
                        Section = new SectionInfo()
                        {
                            Title = item.Section.Title,
                            IsFirstItem = firstItem == item,
                            IsLastItem = lastItem == item
                        },
                        SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                        {
                            Title = item.Section.Title,
                            IgnoreTitle = false
                        }
                    };
                    
                    List<ListItemAccessoryConfiguration> rightAccessoryConfiguration = new List<ListItemAccessoryConfiguration>();
                    
                    ColorFlag colorFlag = ColorFlag.None;

                    if (HOTeamActivity.IsOpenForTaskSignup)
                    {
                        // The comparison uses the acting person's ID from GetPerson. The red and
                        // orange branches in GetButtonColorFlag for own task persons depend on
                        // that ID matching.
                        colorFlag = GetButtonColorFlag(item.Data, GetPerson().ID);
                    }
                    
                    switch (colorFlag)
                    {
                        case ColorFlag.Red:
                            rightAccessoryConfiguration.Add(
                                ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference("HO_Minus", ImageReference.ReferenceType.EmbeddedResource,StyleManager.AppColor.TaltenexRed.ColorInfo), ip, ip =>
                                {
                                    var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                    UpdateTaskAssignment(clickedItem,ColorFlag.Red);
                                }));
                            break;
                        
                        case ColorFlag.Orange:
                            rightAccessoryConfiguration.Add(
                                ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference("HO_Plus", ImageReference.ReferenceType.EmbeddedResource,StyleManager.AppColor.DangerYellow.ColorInfo), ip, ip =>
                                {
                                    var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                    UpdateTaskAssignment(clickedItem,ColorFlag.Orange);
                                }));
                            break;
                    }
                    
                    
                    li.RightAccessories = rightAccessoryConfiguration.ToArray();
                    listItemModelSection.Add(li);
                });
            });

            // With no sections, the screen shows an empty-state tile. Its text is a fixed message
            // when sign-up is open, and the activity's own sign-up text when it is closed.
            if (TeamActivityTaskModel.NullOrEmpty())
            {
                var description = HOTeamActivity.IsOpenForTaskSignup ? "Der er ingen tilgængelige opgaver" : HOTeamActivity.IsOpenSignUpTaskText;
                
                sections = ListItemModelFactory.NoDataDescription.SectionedList(description);
            }

            SectionedListItems = sections;
        }
        
        /// <summary>
        /// Coach path. It turns CoachTeamActivityTaskModels into tiles, optionally heads the list
        /// with the car seat summary, and publishes the result unless a newer call has started in
        /// the meantime.
        /// </summary>
        private async Task InitCoachTiles()
        {
            var version = ++coachTilesVersion;
            var sections = new List<List<ListItemModel>>();
            int sectionId = 0;

            // The summary tile becomes section 0 and shifts every group's section index by one.
            if (HOTeamActivity.MinCarSeats.HasPositiveValue() && CoachTeamActivityTaskModels.NotNullAndAny())
            {
                sections.Add(await GetCarSeatsTile());
            }

            CoachTeamActivityTaskModels.ForEach(section =>
            {
                var listItemModelSection = new List<ListItemModel>();
                
                var firstItem = section.First();
                var lastItem = section.Last();
                
                section.ForEach(item =>
                {
                    ListItemModel li = new();
                    // Section is sections.Count, the index this group will get when it is added,
                    // including the summary tile if present. Row counts any divider already added.
                    IndexPath ip = new IndexPath(listItemModelSection.Count, sections.Count);
                    bool carSeatsActive = HOTeamActivity.MinCarSeats.HasPositiveValue();
                    bool showCarSelectionTexts = HOTeamActivity.OpenForCarSelection && (item.HOTeamActivityTaskModel.State == HOTeamActivityTaskModel.TaskState.Selected);
                    HOTeamActivityTaskModel.GetTexts(item.HOTeamActivityTaskModel, carSeatsActive,showCarSelectionTexts, out var title, out var subtitle, out var remark);

                    // Members with a task get a task tile. Unassigned members (Undefined state)
                    // get a person tile with profile image and sign-up status.
                    if (item.HOTeamActivityTaskModel.State != HOTeamActivityTaskModel.TaskState.Undefined)
                    {
                        List<TextRow> details = new List<TextRow>();

                        if (subtitle.HasCharacters())
                        {
                            details.Add(new TextRow(subtitle, StyleManager.AppFont.ListItemSubtitle.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                        }
                    
                        // Passenger names are listed only while car selection is open and seats
                        // are required.
                        if (HOTeamActivity.OpenForCarSelection && carSeatsActive)
                        {
                           item.HOTeamActivityTaskModel.TeamActivityPersonTaskMember?.TeamActivityTaskPerson?.TaskPerson?.CarPassengerList?.ForEach(x =>
                            {
                                details.Add(new TextRow("- "+x.FullName, StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                            });
                        }
                        
                        if (remark.HasVisibleCharacters())
                        {
                            details.Add(new TextRow(remark, StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Light, StyleManager.AppColor.FootballBlack.ColorInfo));
                        }

                        List<ButtonConfiguration> rightAccessoryConfigurationButtons = new List<ButtonConfiguration>();
                        
                        // Driving tasks with a required seat count get the seat edit button,
                        // whatever their state.
                        if (item.HOTeamActivityTaskModel.TeamActivityPersonTaskMember?.TeamActivityTaskPerson?.IsDrivingTask == true && HOTeamActivity.MinCarSeats.HasPositiveValue())
                        {
                            rightAccessoryConfigurationButtons.Add(new ButtonConfiguration()
                                .SetIdentifier("carSeats")
                                .SetText("Antal pladser")
                                .SetIconBundleResource("Pencil_80")
                                .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                .SetUnderlyingViewModelProviderId(RuntimeID)
                                .SetGroupIndexPath(IndexPath.FromRowSection(0, 0))
                                .SetButtonAction(ip =>
                                {
                                    var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                    RxMessageBus.SendMessage(clickedItem, "EditPersonActivityTask");
                                    
                                }, ip));
                            
                            // Passenger picking is offered only on selected driving tasks while
                            // car selection is open.
                            if (HOTeamActivity.OpenForCarSelection && item.HOTeamActivityTaskModel.State == HOTeamActivityTaskModel.TaskState.Selected)
                            {
                                rightAccessoryConfigurationButtons.Add(new ButtonConfiguration()
                                    .SetIdentifier("addRemovePassengers")
                                    .SetText("Vælg passagerer")
                                    .SetIconBundleResource("AddRemovePerson_80")
                                    .SetIconSize(ButtonGroupConfiguration.PreferredIconSize)
                                    .SetTintColor(StyleManager.AppColor.DarkGray.ColorInfo)
                                    .SetUnderlyingViewModelProviderId(RuntimeID)
                                    .SetGroupIndexPath(IndexPath.FromRowSection(0, 1))
                                    .SetButtonAction(async ip =>
                                    {
                                        var clickedItem = (HOTeamActivityTaskModel)SectionedListItems[ip.Section][ip.Row].Payload;
                                        // The member's person is the driver whose car is being
                                        // filled.
                                        var personId = clickedItem.TeamActivityPersonTaskMember.Person.ID;
                                        var items = await GetSelectableItems(personId);
                                        SelectableListViewModel.ViewInteraction editViewInteraction = null;
                                        editViewInteraction = new ()
                                        {
                                            ViewTitle = "Passagerer",
                                            ViewSubtitle = "Rediger passagerliste",
                                            InitialItems = items,
                                            OnSelectionChanged = async (isChecked, listItem) =>
                                            {
                                                var dataset = (HOTeamActivityPassenger)((SelectableItem)listItem.Payload).Payload;
                                                DBReturnStatus response = default;
                                                var throttle = Throttle.Initialize(200);

                                                if (isChecked)
                                                {
                                                    response = await InsertCarPassenger.Execute((personId, dataset.Person.ID));
                                                }
                                                else
                                                {
                                                    response = await DeleteCarPassenger.Execute(dataset.Person.ID);
                                                }

                                                await throttle.Finalize();

                                                var updateList = editViewInteraction.UpdateList;

                                                if (updateList != null)
                                                {
                                                    var updatedItems = await GetSelectableItems(personId);
                                                    updateList.Invoke(response, updatedItems, listItem);
                                                }
                                            },
                                            NoItemsMessage = "Ingen mulige passagerer at vise",
                                            AnalyticsTrackingAppSegment = TrackingAppSegment.KK,
                                            AnalyticsTrackingScreenName = "HOActivityTasks",
                                            AnalyticsTrackingSubPath = "SelectPassengers"
                                        };

                                        StartViewInteraction(editViewInteraction);
                                    }, ip));
                                
                            }
                        }

                        // Task tiles show the member's name as the title. The section title comes
                        // from sectionTitles at this group's index.
                        li = new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.ListItem.ToString(),
                            TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                            {
                                ShowVisualClickEffect = false,
                                LeftSideImage = GetTaskIcon(item.HOTeamActivityTaskModel),
                                LeftSideImageSize = StyleManager.Dimension.Images.TaskIcon,
                                LeftSideImageShape = Shape2D.Square,
                                LeftSideImageVerticalAlignment = Alignment.Top,
                                LeftsideImageMargins = new MarginsF(15),
                                LeftSideImageLeftMargin = 15,
                                LabelLeftSideMargin = 15,
                                RightAccessoryWidth = 36,
                                RightAccessoryRightMargin = 10,
                                BottomAnchoredButtonGroupConfiguration = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                                    Orientation.Horizontal, ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle, rightAccessoryConfigurationButtons.ToArray()),
                                RemoveButtonGroupPadding = true
                            },

                            Title = item.Person.FullName,
                            TextDetails = details.ToArray(),
                            Payload = item.HOTeamActivityTaskModel,
                            Section = new SectionInfo()
                            {
                                Title = sectionTitles[sectionId],
                                IsFirstItem = firstItem == item,
                                IsLastItem = lastItem == item
                            },
                            SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                            {
                                Title = sectionTitles[sectionId],
                                IgnoreTitle = false
                            }
                        };
                        
                        // Adds the plus or minus button through GetCoachAccessoryConfiguration.
                        li.RightAccessories = GetCoachAccessoryConfiguration(item,li);

                    }
                    else
                    {
                        // A divider is drawn above the first coach so coaches sit apart from
                        // players. It is skipped when that coach already opens the section. The
                        // divider takes a row, and later rows count it.
                        if (item.IsCoach && item.IsFirstCoachInCollection && !item.IsFirstInSection)
                        {
                            listItemModelSection.Add(new ListItemModel()
                            {
                                Payload = item,
                                CellIdentifier = TileIdentifier.ListDivider.ToString(),
                                TileConfiguration = new ListDividerConfiguration(TileIdentifier.ListDivider)
                                {
                                    IsDashed = false,
                                    LineColor = StyleManager.AppColor.Gray.ColorInfo,
                                    CellBackgroundColor = ColorInfo.Transparent,
                                    LineThickness = 3
                                },
                            });
                        }
                        
                        var itemDetails = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            ShowVisualClickEffect = false,
                            LeftSideImageSize = StyleManager.Dimension.Images.PersonList,
                            LeftSideImageShape = Shape2D.Circle,
                            LeftSideImageLeftMargin = 10,
                            LeftSideImage =
                                new ImageReference(item.Person.User?.ProfileImagePath, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                            LeftSideImageInspectionEnabled = true,
                            LeftSideImageInspectionTitle = item.Person.FullName,
                            ShowCoachIcon = item.IsCoach,
                            RightAccessoryWidth = 36,
                            RightAccessoryRightMargin = 10
                        };
                        
                        List<TextRow> details = new List<TextRow>();
                        // A sign-up status with Id 0 or less shows a fixed fallback text instead
                        // of a status name.
                        details.Add(new TextRow(item.TeamActivityPerson.SignUpStatus.Id > 0 ? item.TeamActivityPerson.SignUpStatus.Name : "Ikke angivet", StyleManager.AppFont.ListItemSubtitle.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));

                        if (subtitle.HasVisibleCharacters())
                        {
                            details.Add(new TextRow(subtitle, StyleManager.AppFont.ListItemSubtitle.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                        }
                        if (remark.HasVisibleCharacters())
                        {
                            details.Add(new TextRow(remark, StyleManager.AppFont.ListItemSubtitle.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                        }

                        li = new ListItemModel()
                        {
                            CellIdentifier = TileIdentifier.ListItem.ToString(),
                            TileConfiguration = itemDetails,

                            Title = item.Person.FullName,
                            TextDetails = details.ToArray(),
                            ShowChevron = false,
                            Section = new SectionInfo()
                            {
                                Title = sectionTitles[sectionId],
                                IsFirstItem = firstItem == item,
                                IsLastItem = lastItem == item
                            },
                            SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                            {
                                Title = sectionTitles[sectionId],
                                IgnoreTitle = false
                            }
                        };

                        List<ListItemAccessoryConfiguration> rightAccessoryConfiguration = new List<ListItemAccessoryConfiguration>();
                        
                        // The left accessories are set to an empty array.
                        li.LeftAccessories = rightAccessoryConfiguration.ToArray();
                        
                        li.RightAccessories = GetCoachAccessoryConfiguration(item,li);
                        // The member DTO is also stored on the tile's Data.
                        li.Data = item;
                    }

                    listItemModelSection.Add(li);
                });

                sections.Add(listItemModelSection);
                sectionId++;
            });

            // An empty or missing group list replaces everything with a no-data tile.
            if (CoachTeamActivityTaskModels.NullOrEmpty())
            {
                sections = ListItemModelFactory.NoDataDescription.SectionedList("Ingen data fundet");
            }

            // Another InitCoachTiles started while this one awaited, so these tiles are dropped
            // and the newer call publishes.
            if (version != coachTilesVersion)
                return;

            SectionedListItems = sections;
        }

        /// <summary>
        /// Fetches the driver's passenger candidates and turns them into selectable rows with Ids
        /// 1, 2, 3 and so on. Rows are checked when the person is on this car and locked when they
        /// are on another car.
        /// </summary>
        private async Task<List<SelectableItem>> GetSelectableItems(decimal personId)
        {
            // The command stores its result in Passengers. This method reads it from there rather
            // than from the return value.
            await GetDriverPassengerList.Execute(personId).ToTask();
                
            List<SelectableItem> list = new();
            int id = 1;

            Passengers?.ForEach(passenger =>
            {
                list.Add(new SelectableItem()
                {
                    Id = id,
                    Title = passenger.Person.FullName,
                    IsChecked = passenger.OnCar,
                    IsLocked = passenger.OnOtherCar,
                    LeftImage = new ImageReference(passenger.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl,"ProfileImageDummy"),
                    Payload = passenger
                });

                id++;
            });

            // Cleared so that a later fetch returning null, which leaves Passengers untouched,
            // yields an empty list instead of the previous driver's candidates.
            Passengers = null;
            return list;
        }

        /// <summary>
        /// Builds the one-tile summary section for coaches: seats offered by selected task persons
        /// against the activity's minimum. The caller must have checked that MinCarSeats has a
        /// positive value before calling.
        /// </summary>
        private async Task<List<ListItemModel>> GetCarSeatsTile()
        {
            var minCarSeats = HOTeamActivity.MinCarSeats.Value;

            int carSeatsTaken = 0;
            
            // Re-fetches when no task persons are loaded yet or a change has flagged the seat
            // counts, then clears the flag.
            if (HOTeamActivityTaskPersonList.NullOrEmpty() || updateCarSeats)
            {
                await GetHOActivityTaskPersonListImpl();
                updateCarSeats = false;
            }
            
            // Only selected task persons count, and a missing seat count adds 0. For example,
            // selected drivers offering 3 and 4 seats against a minimum of 10 report 7 of 10.
            HOTeamActivityTaskPersonList?.ForEach(x => { if(x.IsSelected) carSeatsTaken += x.CarSeats.GetValueOrZero();});

            List<ListItemModel> list = new();
            
            list.Add(new ()
            {
                CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                Payload = "Kørselsoverblik: "+carSeatsTaken+" af "+minCarSeats+" pladser fordelt",
                TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
            });
            
            return list;
            
        }
        
        /// <summary>
        /// Chooses the accessory colour for a tile. A linked task person decides first: red if it
        /// belongs to the given person and is selected or subscribed, orange if it is that person's
        /// but neither, none otherwise. Next a team task decides by state, then a coach member. Any
        /// exception gives None.
        /// </summary>
        private ColorFlag GetButtonColorFlag(HOTeamActivityTaskModel item, Int64 personId)
        {
            
            try
            {
                if (item.TeamActivityTaskPerson != null)
                {
                    if (item.TeamActivityTaskPerson.Person?.ID == personId)
                    {
                        if (item.TeamActivityTaskPerson.IsSelected ||
                            item.TeamActivityTaskPerson.IsSubscribed)
                        {
                            return ColorFlag.Red;
                        }
                        else
                        {
                            return ColorFlag.Orange;
                        }
                    }
                }
                else if (item.TeamTask != null)
                {
                    // Open tasks get orange to bid in. The viewer's own bids and selections get
                    // red to withdraw. Other states get no button.
                    if (item.State == HOTeamActivityTaskModel.TaskState.SelfCanSubscribe)
                    {
                        return ColorFlag.Orange;
                    }
                    else if (item.State == HOTeamActivityTaskModel.TaskState.SelfSubscribed ||
                             item.State == HOTeamActivityTaskModel.TaskState.SelfSelected)
                    {
                        return ColorFlag.Red;
                    }
                }
                else if (item.TeamActivityPersonTaskMember != null)
                {
                    // Coach member: selected links give red and bid-only links give green. A
                    // linked entry that is neither gives None, and a member with no link gives
                    // green.
                    if (item.TeamActivityPersonTaskMember.TeamActivityTaskPerson.Id > 0)
                    {
                        if (item.TeamActivityPersonTaskMember.TeamActivityTaskPerson
                            .TaskPerson.IsSelected)
                        {
                            return ColorFlag.Red;
                        }
                        else if (item.TeamActivityPersonTaskMember.TeamActivityTaskPerson
                                     .TaskPerson.IsSubscribed)
                        {
                            return ColorFlag.Green;
                        }
                    }
                    else
                    {
                        return ColorFlag.Green;
                    }
                }

                return ColorFlag.None;
            }
            catch
            {
                return ColorFlag.None;
            }
        }
        
        
        
        /// <summary>
        /// Picks a task icon URL from whichever source the model carries, checked in order: task
        /// person's task, team task, then the member's task person. Unassigned members and empty
        /// models get an empty embedded reference.
        /// </summary>
        private ImageReference GetTaskIcon(HOTeamActivityTaskModel item)
        {
            if (item.TeamActivityTaskPerson != null && item.TeamActivityTaskPerson.Task != null)
            {
                return new ImageReference(
                    Path.Combine(item.TeamActivityTaskPerson.Task.ImagePath.GetRemoteGetDirectoryPath(), item.TeamActivityTaskPerson.Task.ImageName),
                    ImageReference.ReferenceType.RemoteUrl, StyleManager.AppColor.CtaRed.ColorInfo);
            }
            else if (item.TeamTask != null)
            {
                return new ImageReference(
                    Path.Combine(item.TeamTask.ImagePath.GetRemoteGetDirectoryPath(), item.TeamTask.ImageName),
                    ImageReference.ReferenceType.RemoteUrl, StyleManager.AppColor.CtaRed.ColorInfo);
            }
            else if (item.TeamActivityPersonTaskMember != null)
            {
                // A null task person or an Id of 0 or less gives no icon here and falls through to
                // the empty reference.
                var hasTaskPerson = item.TeamActivityPersonTaskMember.TeamActivityTaskPerson?.Id > 0;
                if (hasTaskPerson)
                {
                    return new ImageReference(
                        Path.Combine(item.TeamActivityPersonTaskMember.TeamActivityTaskPerson.ImagePath.GetRemoteGetDirectoryPath(), item.TeamActivityPersonTaskMember.TeamActivityTaskPerson.ImageName),
                        ImageReference.ReferenceType.RemoteUrl, StyleManager.AppColor.CtaRed.ColorInfo);
                }
            }
            return new ImageReference("", ImageReference.ReferenceType.EmbeddedResource);
        }
        
        /// <summary>
        /// Builds the coach tile's single plus or minus button. The colour is computed against the
        /// team contact person's ID and can be forced to red. Gray and red show a minus, orange and
        /// green show a plus, and None shows no button.
        /// </summary>
        private ListItemAccessoryConfiguration[] GetCoachAccessoryConfiguration(HOTeamActivityPersonTaskMembersDTO item, ListItemModel listItem)
        { 
            var list = new List<ListItemAccessoryConfiguration>();
            
            ColorFlag colorFlag = GetButtonColorFlag(item.HOTeamActivityTaskModel, HOTeam.ContactPerson.ID);

            // The coach's own pending bid, with a real team person, is shown red so the coach can
            // remove it rather than accept it.
            if (item.TeamActivityTaskPerson.TaskPerson.IsSubscribed && !item.TeamActivityTaskPerson.TaskPerson.IsSelected && item.TeamPerson?.Id > 0 && item.Person.ID == AuthorizationUtils.LocalPerson.ID)
            {
                colorFlag = ColorFlag.Red;
            }

            string imageName = "";
            ColorInfo imgColor = ColorInfo.Transparent;
            switch (colorFlag)
            {
                case ColorFlag.Gray:
                {
                    imageName = "HO_Minus";
                    imgColor = StyleManager.AppColor.DarkGray.ColorInfo;
                    break;
                }
                case ColorFlag.Red:
                {
                    imageName = "HO_Minus";
                    imgColor = StyleManager.AppColor.TaltenexRed.ColorInfo;
                    break;
                }
                case ColorFlag.Orange:
                {
                    imageName = "HO_Plus";
                    imgColor = StyleManager.AppColor.DangerYellow.ColorInfo;
                    break;
                }
                case ColorFlag.Green:
                {
                    imageName = "HO_Plus";
                    imgColor = StyleManager.AppColor.GrassGreen.ColorInfo;
                    break;
                }
            }

            // Only flags that mapped to an image get a button. ColorFlag.None leaves the accessory
            // list empty.
            if (imageName.HasVisibleCharacters())
            {
                list.Add(ListItemAccessoryConfiguration.ImageButtonAccessory(
                    new ImageReference(imageName, ImageReference.ReferenceType.EmbeddedResource, imgColor),
                    listItem, i =>
                    {
                        // Every coach button goes through UpdateTaskAssignmentByCoach, with
                        // coachDelete set for the red button. That method decides between picking
                        // a task, accepting a bid and removing an assignment.
                        UpdateTaskAssignmentByCoach(item, colorFlag == ColorFlag.Red);
                    }));
            }

            return list.ToArray();
        }
        
        /// <summary>
        /// Lets the coach assign a task to an unassigned member from HOTeamTaskList. With no tasks
        /// loaded, an info dialog is shown and nothing else happens.
        /// </summary>
        private void ShowTaskPicker(HOTeamActivityPersonTaskMembersDTO taskMember)
        {
            if (HOTeamTaskList.NullOrEmpty())
            {
                ShowAlertDialog("Der er ingen opgaver tilgængelige for denne aktivitet.", "Info", "Ok");
                return;
            }
            
            var items = new List<PickerSheetListItemModel>();

            HOTeamTaskList.ForEach(x =>
            {
                    items.Add(new()
                    {
                        Title = x.Name,
                        Payload = x,
                        ItemSelected = a =>
                        {
                            var taskDTO = (HOTeamTaskDTO) ((PickerSheetListItemModel) a).Payload;
                            // A missing minimum seat count counts as 0.
                            var minCarSeats = HOTeamActivity.MinCarSeats.GetValueOrDefault();
                            // Driving tasks with seats required go to a dialog over the message
                            // bus, carrying the member and the task, so a seat count can be
                            // entered before inserting.
                            if (taskDTO.IsDrivingTask && minCarSeats > 0)
                            {
                                var data = (taskMember, taskDTO);
                                RxMessageBus.SendMessage(data, "OpenPersonActivityTaskCoachDialog");
                            
                            }
                            else
                            {
                                // Other tasks are inserted directly with empty text and no seat
                                // count. The task's Id goes into the second tuple slot and the
                                // member's team person Id into the last.
                                InsertHOActivityTaskPerson.Execute(("", taskDTO.Id, null, UnifiedPerson.FromPersonDTO(taskMember.Person), taskMember.TeamPerson.Id)).Subscribe();
                            }
                            
                        }
                    });
            });

            // Shows the picker with one entry per task, titled by task name.
            RequestPickerSheet("Vælg opgave", items.ToArray());
        }
    }
    
}
