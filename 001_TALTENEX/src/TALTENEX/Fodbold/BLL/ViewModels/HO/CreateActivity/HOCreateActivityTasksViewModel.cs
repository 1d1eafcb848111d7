/*
 * Loads the team's tasks for the activity being created and turns them into checkbox tiles. Every
 * change is written straight into the activity held by the host view model. The constructor looks
 * up that host by the provider id. GetTeamTasksList then fetches the tasks, marks the ones already
 * chosen, copies the car settings onto the driving task and calls InitForm to build FlatListItems.
 * The tile callbacks (SetTaskSelected and the car-seat and car-selection lambdas) write to
 * ActivityVM.Activity, so the choice survives when this step's list is rebuilt.
 */
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity
{
    /// <summary>
    /// Last step of the create flow: the team's tasks, each with a checkbox. The choice is kept on
    /// the new activity (TeamTasksList, and the car settings of the driving task) and sent with it.
    /// </summary>
    public class HOCreateActivityTasksViewModel : HOViewModelBase
    {
        List<TeamTasksModel> _teamTasksList;

        public HOCreateActivityViewModel ActivityVM { get; private set; }

        public List<TeamTasksModel> TeamTasksList
        {
            get => _teamTasksList;
            set => this.RaiseAndSetIfChanged(ref _teamTasksList, value);
        }

        public ReactiveCommand<Unit, List<TeamTasksModel>> GetTeamTasksList
            => ReactiveCommand.CreateFromTask(GetTeamTasksListImpl);

        public HOCreateActivityTasksViewModel(string underlyingViewModelProviderId)
        {
            // The host must already be registered under this id; the cast throws if a different
            // view model type is stored there.
            ActivityVM = (HOCreateActivityViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        async Task<List<TeamTasksModel>> GetTeamTasksListImpl()
        {
            IsBusy = true;
            var response = await ServiceAPI.HOTeamActivity.GetTeamActivityTaskList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID);
            IsBusy = false;

            if (response.NotNullAndAny())
            {
                TeamTasksList = response;
                TeamTasksList.ForEach(x =>
                {
                    // A null TeamTasksList on the activity gives false here, so nothing is
                    // preselected.
                    x.IsSelected = ActivityVM.Activity.TeamTasksList?.Contains(x.Id) == true;
                    if (x.IsDrivingTask)
                    {
                        // Only the driving task carries the car settings; they are copied from the
                        // activity so its tile opens with the values chosen earlier.
                        x.MinCarSeats = ActivityVM.Activity.MinCarSeats;
                        x.OpenForCarSelection = ActivityVM.Activity.OpenForCarSelection;
                    }
                });
            }

            // Runs on every outcome, so an empty or failed fetch still builds the form, showing
            // the info box when TeamTasksList holds no tasks.
            InitForm();
            return response;
        }

        void SetTaskSelected(int taskId, bool isSelected)
        {
            // The activity's list is what is sent to the server, and it is created here if null.
            // Removing first and adding only when selected keeps each id at most once: with [3,
            // 5], selecting 3 gives [5, 3], and clearing 5 then gives [3].
            var tasks = ActivityVM.Activity.TeamTasksList ??= new List<int>();
            tasks.Remove(taskId);
            if (isSelected)
            {
                tasks.Add(taskId);
            }

            // Keeps the tile's model in step, so a rebuilt form shows the same checkbox state.
            var task = TeamTasksList?.Find(x => x.Id == taskId);
            if (task != null)
            {
                task.IsSelected = isSelected;
            }
        }

        public void InitForm()
        {
            var items = new List<ListItemModel>();

            if (TeamTasksList.NotNullAndAny())
            {
                TeamTasksList.ForEach(x => items.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.HOEditActivityTaskListItem.ToString(),
                    Payload = x,
                    TileConfiguration = new HOEditActivityTaskTileConfiguration(TileIdentifier.HOEditActivityTaskListItem)
                    {
                        TaskCheckboxChanged = SetTaskSelected,
                        CountValueChanged = value => ActivityVM.Activity.MinCarSeats = value.ToInt(),
                        InitialCountValue = ActivityVM.Activity.MinCarSeats,
                        ShowCarSelectionCheckboxChanged = isChecked => ActivityVM.Activity.OpenForCarSelection = isChecked,
                        ShowVisualClickEffect = false
                    }
                }));
            }
            else
            {
                items.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = TXT.Get("ho_edit_activity_no_tasks_available"),
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                });
            }

            FlatListItems = items;
        }
    }
}
