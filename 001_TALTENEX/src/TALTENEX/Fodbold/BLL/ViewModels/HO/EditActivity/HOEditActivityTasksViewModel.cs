/*
 * Drives the tasks tab of the activity editor. It fetches the team's tasks for the activity, turns
 * them into sectioned list tiles, and sends each checkbox or counter change from a tile to the
 * server. It reads and writes the parent HOEditActivityViewModel found through ViewModelProvider,
 * so that parent's Activity and HOTeam must be loaded before GetTeamTasksList runs. Tile callbacks
 * run the command properties, and a successful change updates the local task model and broadcasts
 * "HOActivityInfoIsDirty" on RxMessageBus. A failed change shows an alert and leaves the local
 * task models alone, but values the tile callbacks already wrote to Activity stay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;
using SystemFontWeight = AlreTor.BLL.SystemFontWeight;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditActivity
{
    public class HOEditActivityTasksViewModel : HOViewModelBase
    {
        /// <summary>
        /// Backing field for TeamTasksList; it stays null until a fetch result passes the
        /// NotNullAndAny check.
        /// </summary>
        private List<TeamTasksModel> _teamTasksList;

        #region Model Variables

        /// <summary>
        /// Parent editor view model; its Activity, SavedActivity and HOTeam are read here, and some
        /// of their fields are written after successful saves.
        /// </summary>
        public HOEditActivityViewModel ActivityVM { get; private set; }

        public List<TeamTasksModel> TeamTasksList
        {
            get { return _teamTasksList; }
            set { this.RaiseAndSetIfChanged(ref _teamTasksList, value); }
        }

        #endregion

        #region Reactive Commands

        public ReactiveCommand<Unit, List<TeamTasksModel>> GetTeamTasksList
        {
            get
            {
                // Each read returns a new command, so no state is shared between runs. Callers run
                // it with Execute(...).Subscribe(), because a ReactiveCommand execution only
                // starts on subscription.
                return ReactiveCommand.CreateFromTask(GetTeamTasksListImpl);
            }
        }
        
        /// <summary>
        /// The parameter is the team task id to attach to the current activity.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> InsertTeamActivityTask
        {
            get
            {
                return ReactiveCommand.CreateFromTask((int x) => InsertTeamActivityTaskImpl(x));
            }
        }
        
        public ReactiveCommand<int, DBReturnStatus> DeleteTeamActivityTask
        {
            get
            {
                return ReactiveCommand.CreateFromTask((int x) => DeleteTeamActivityTaskImpl(x));
            }
        }
        
        /// <summary>
        /// The parameter is the new minimum seat count; the CountValueChanged callback in InitForm
        /// writes it to Activity before running this command.
        /// </summary>
        public ReactiveCommand<int, DBReturnStatus> UpdateMinCarSeats
        {
            get
            {
                return ReactiveCommand.CreateFromTask((int x) => UpdateMinCarSeatsImpl(x));
            }
        }
        
        public ReactiveCommand<bool, DBReturnStatus> UpdateTeamActivityCarSelection
        {
            get
            {
                return ReactiveCommand.CreateFromTask((bool x) => UpdateTeamActivityCarSelectionImpl(x));
            }
        }

        #endregion
        
        #region Init

        public HOEditActivityTasksViewModel(string underlyingViewModelProviderId)
        {
            // Fetches the parent registered under this id by HOEditActivityViewModel's
            // constructor; the cast throws if the id maps to an object of another type.
            ActivityVM = (HOEditActivityViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);

            // Tracking
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        private async Task<List<TeamTasksModel>> GetTeamTasksListImpl()
        {
            // Set loading indicator
            IsBusy = true;

            // Loads the tasks for the team, its club and the activity; ActivityVM.Activity must
            // already be loaded, or this dereference fails.
            List<TeamTasksModel> response = await ServiceAPI.HOTeamActivity.GetTeamActivityTaskList(
                ActivityVM.HOTeam.Id,
                ActivityVM.HOTeam.ClubGUID,
                ActivityVM.Activity.Id);
            
            // A result that fails this check leaves TeamTasksList untouched, so the form is built
            // from the previous list, which is null on the first load and so gives the no-tasks
            // box.
            if (response.NotNullAndAny())
            {
                TeamTasksList = response;

                // Set minCarSeats & OpenForCarSelection to driving tasks
                TeamTasksList.ForEach(x =>
                {
                    // Driving tasks carry the activity-level seat minimum and car selection flag
                    // so their tiles can show them; other tasks keep what the server sent.
                    if (x.IsDrivingTask)
                    {
                        x.MinCarSeats = ActivityVM.Activity.MinCarSeats;
                        x.OpenForCarSelection = ActivityVM.Activity.OpenForCarSelection;
                    }
                });
            }
            
            // Remove loading indicator
            IsBusy = false;

            // The loading indicator is cleared before this 300 ms pause, and the list is rebuilt
            // only after it.
            await Task.Delay(300);

            // Rebuilds SectionedListItems from TeamTasksList, replacing every tile and the
            // callbacks it holds.
            InitForm();

            return response;
        }
        
        private async Task<DBReturnStatus> InsertTeamActivityTaskImpl(int teamTaskId)
        {
            DBReturnStatus response = await ServiceAPI.HOTeamActivity.InsertTeamActivityTask(ActivityVM.Activity.Id, teamTaskId);
            
            // A null reply gets a generic alert and a status from FromNullResponse, so this method
            // hands back a status object instead of null.
            if (response == null)
            {
                ShowAlertDialog("Der skete en fejl", "Fejl", "Luk");
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, "Fejl", "Luk");
            }
            else
            {
                // Marks the matching task as selected; if the id is not in the current list, the
                // server change still stands and only the local flag is skipped.
                TeamTasksModel teamTask = TeamTasksList.FirstOrDefault(x => x.Id == teamTaskId);
                if (teamTask != null)
                {
                    teamTask.IsSelected = true;
                }

                // Tells listeners the activity info changed; this is sent only after a successful
                // insert.
                RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
            }

            return response;
        }
        
        private async Task<DBReturnStatus> DeleteTeamActivityTaskImpl(int teamTaskId)
        {
            DBReturnStatus response = await ServiceAPI.HOTeamActivity.DeleteTeamActivityTask(ActivityVM.Activity.Id, teamTaskId);
            
            if (response == null)
            {
                ShowAlertDialog("Der skete en fejl", "Fejl", "Luk");
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, "Fejl", "Luk");
            }
            else
            {
                // Same path as the insert, but clears the selected flag.
                TeamTasksModel teamTask = TeamTasksList.FirstOrDefault(x => x.Id == teamTaskId);
                if (teamTask != null)
                {
                    teamTask.IsSelected = false;
                }

                RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
            }

            return response;
        }
        
        private async Task<DBReturnStatus> UpdateMinCarSeatsImpl(int minCarSeats)
        {
            DBReturnStatus response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityMinCarSeats(ActivityVM.Activity.Id, minCarSeats);
            
            if (response == null)
            {
                ShowAlertDialog("Der skete en fejl", "Fejl", "Luk");
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, "Fejl", "Luk");
            }
            else
            {
                // Only the first driving task in the list gets the new value; any later driving
                // task keeps its old MinCarSeats.
                TeamTasksModel teamTask = TeamTasksList.FirstOrDefault(x => x.IsDrivingTask);
                if (teamTask != null)
                {
                    teamTask.MinCarSeats = minCarSeats;
                }

                // Activity.MinCarSeats was already set by the tile callback, so copying it into
                // the baseline stops ActivityDidChange from counting a value the server has
                // stored. On failure the baseline is not touched, so the changed seat count still
                // counts as an edit.
                ActivityVM.SavedActivity.MinCarSeats = ActivityVM.Activity.MinCarSeats;
                
                RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
            }

            return response;
        }
        
        private async Task<DBReturnStatus> UpdateTeamActivityCarSelectionImpl(bool isChecked)
        {
            DBReturnStatus response = await ServiceAPI.HOTeamActivity.UpdateTeamActivityCarSelection(ActivityVM.Activity.Id, isChecked);
            
            if (response == null)
            {
                ShowAlertDialog("Der skete en fejl", "Fejl", "Luk");
                return DBReturnStatus.FromNullResponse();
            }
            else if (!response.IsSuccess)
            {
                ShowAlertDialog(response.MessageText, "Fejl", "Luk");
            }
            else
            {
                ActivityVM.Activity.OpenForCarSelection = isChecked;
                // SavedActivity is a copy of Activity, so this keeps ActivityDidChange false for
                // this field.
                ActivityVM.SavedActivity.OpenForCarSelection = ActivityVM.Activity.OpenForCarSelection;
                
                RxMessageBus.SendMessage(true, "HOActivityInfoIsDirty");
            }

            return response;
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Builds one section per row: an info box first, then one task tile per team task in list
        /// order. For example, three tasks give four sections, while a null or empty list gives a
        /// single no-tasks info box. SectionedListItems is assigned once at the end, replacing the
        /// whole list.
        /// </summary>
        public void InitForm()
        {
            List<List<ListItemModel>> listItems = new List<List<ListItemModel>>();

            if (TeamTasksList.NotNullAndAny())
            {
                listItems.Add(new List<ListItemModel>()
                {
                    new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = TXT.Get("ho_edit_activity_task_assignment_activated_from_info"),
                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    }
                });

                TeamTasksList.ForEach(x =>
                {
                    listItems.Add(new List<ListItemModel>()
                    {
                            new ListItemModel()
                            {
                                // Each tile shows one task through Payload and gets the same
                                // callbacks; the task id and checked state come from the tile's
                                // arguments, not from x.
                                CellIdentifier = TileIdentifier.HOEditActivityTaskListItem.ToString(),
                                TileConfiguration = new HOEditActivityTaskTileConfiguration(TileIdentifier.HOEditActivityTaskListItem)
                                {
                                    TaskCheckboxChanged = (taskId, isChecked) =>
                                    {
                                        // Checked adds the task to the activity and unchecked
                                        // removes it; the local IsSelected flag changes only once
                                        // the server reply succeeds.
                                        if (isChecked)
                                        {
                                            InsertTeamActivityTask.Execute(taskId).Subscribe();
                                        }
                                        else
                                        {
                                            DeleteTeamActivityTask.Execute(taskId).Subscribe();
                                        }
                                    },
                                    CountValueChanged = (value) =>
                                    {
                                        // Activity is written before the server call so
                                        // UpdateMinCarSeatsImpl can copy the current value into
                                        // SavedActivity on success; the raw counter value is
                                        // converted with ToInt in both places.
                                        ActivityVM.Activity.MinCarSeats = value.ToInt();

                                        UpdateMinCarSeats.Execute(value.ToInt()).Subscribe();
                                    },
                                    InitialCountValue = ActivityVM.Activity.MinCarSeats,
                                    ShowCarSelectionCheckboxChanged = (isChecked) =>
                                    {
                                        // Same pattern as the counter: Activity changes at once
                                        // and the server update follows; on failure Activity keeps
                                        // the new flag while SavedActivity does not.
                                        ActivityVM.Activity.OpenForCarSelection = isChecked;

                                        UpdateTeamActivityCarSelection.Execute(isChecked).Subscribe();
                                    },
                                    ShowVisualClickEffect = false
                                },
                                Payload = x
                            }
                    });
                });
            }
            else
            {
                listItems.Add(new List<ListItemModel>()
                {
                    new ListItemModel()
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = TXT.Get("ho_edit_activity_no_tasks_available"),
                        TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    }
                });
            }
            
            SectionedListItems = listItems;
        }
        #endregion
    }
}
