/*
 * Shows the tasks of one team activity as a sectioned list and opens task dialogs in response to
 * ReactiveUI MessageBus messages. It handles three contracts: a person signing up for a task, a
 * coach signing up a given team member, and editing the car seats of an existing sign-up. Each
 * builds an HOActivityTaskContentView inside a FootballDialog and keeps both in fields. On
 * confirmation it closes the dialog and runs an insert or update command on the view model. The
 * constructor builds the view model from the activity and the team.
 */
using Android.App;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.HO.Dialogs;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using System;
using Application = Android.App.Application;
using System.Reactive.Linq;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.Droid.AppUI.HO
{
    public class HOActivityTasksFragment : FragmentBase, IViewFor<HOActivityTasksViewModel>
    {
        public new HOActivityTasksViewModel ViewModel
        {
            get { return (HOActivityTasksViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }

        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (HOActivityTasksViewModel)value; }
        }
        /// <summary>
        /// Taken from the team passed to the constructor; it stays Guid.Empty when the
        /// parameterless constructor is used.
        /// </summary>
        public Guid ClubGUID;

        /// <summary>
        /// These hold only the most recently opened dialog and its content, and each callback
        /// closes whatever _dialog holds when it fires.
        /// </summary>
        private FootballDialog<HOActivityTaskContentView> _dialog;
        private HOActivityTaskContentView _dialogContent;

        public HOActivityTasksFragment(TeamActivityPersonModel hOTeamActivity, HOTeamDTO hoTeam)
        {
            ClubGUID = hoTeam.ClubGUID;
            Mode = PageMode.PagerChild;
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            AddUIFeature(UIFeature.SectionedListView);

            ViewModel = new HOActivityTasksViewModel(hOTeamActivity, hoTeam) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        public HOActivityTasksFragment()
        {

        }
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();


            // MessageBus.Current is shared across the app, so a message posted under this contract
            // from anywhere opens the dialog while the subscription exists.
            this.valueObservables.Add(MessageBus.Current.Listen<HOTeamActivityTaskModel>("OpenPersonActivityTaskDialog").Subscribe(item =>
            {
                UnifiedPerson person = ViewModel.GetPerson();
                // The current sign-up's CarSeats, if any, pre-fills the dialog. On confirm, the
                // insert gets the entered comment and seats, the person from GetPerson, and the
                // team's own TeamPerson id.
                _dialogContent = new HOActivityTaskContentView(Context, this.ViewModel.HOTeamActivityPerson, item.TeamTask, person.FirstName, item.TeamActivityTaskPerson?.CarSeats, ViewModel.IsCoach, addTask: (comment, carSeats) =>
                                   {
                                       _dialog.Close();
                                       ViewModel.InsertHOActivityTaskPerson.Execute((comment, item.TeamTask.Id, carSeats, person, this.ViewModel.HOTeam.TeamPerson.Id)).Subscribe();
                                   });
                _dialog = new FootballDialog<HOActivityTaskContentView>("Opgave", _dialogContent);
                _dialog.Show();
            }));

            // The payload is a tuple of the team member and the task, so the sign-up is made on
            // that member's behalf rather than for the current person.
            this.valueObservables.Add(MessageBus.Current.Listen<(HOTeamActivityPersonTaskMembersDTO, HOTeamTaskDTO)>("OpenPersonActivityTaskCoachDialog").Subscribe(item =>
            {
                (var taskMember, var task) = item;
                _dialogContent = new HOActivityTaskContentView(Context, this.ViewModel.HOTeamActivityPerson, task, taskMember.Person!.FullName!, null, ViewModel.IsCoach, addTask: (comment, carSeats) =>
                {
                    _dialog.Close();
                    // Sends an empty comment, the member's PersonDTO converted to a UnifiedPerson,
                    // and the member's TeamPerson id; the seat count comes from the dialog.
                    ViewModel.InsertHOActivityTaskPerson.Execute(("", task.Id, carSeats, UnifiedPerson.FromPersonDTO(taskMember.Person), taskMember.TeamPerson!.Id)).Subscribe();
                });
                _dialog = new FootballDialog<HOActivityTaskContentView>("Opgave", _dialogContent);
                _dialog.Show();
            }));

            this.valueObservables.Add(MessageBus.Current.Listen<HOTeamActivityTaskModel>("EditPersonActivityTask").Subscribe(item =>
            {
                HOTeamTaskDTO? task = null;
                string? fullname = null;
                int? carSeats = null;
                int? activitiTaskPersonId = null;

                // A member-based item takes precedence: the task, name, seats and sign-up id are
                // read from it, otherwise from TeamActivityTaskPerson. If neither is set, task
                // stays null and no dialog opens.
                if (item.TeamActivityPersonTaskMember != null)
                {
                    task = item.TeamActivityPersonTaskMember.TeamActivityTaskPerson;
                    fullname = item.TeamActivityPersonTaskMember.Person!.FullName;
                    carSeats = item.TeamActivityPersonTaskMember?.TeamActivityTaskPerson?.TaskPerson?.CarSeats;
                    activitiTaskPersonId = item.TeamActivityPersonTaskMember?.TeamActivityTaskPerson?.TaskPerson?.Id;
                }
                else if (item.TeamActivityTaskPerson != null)
                {
                    task = item.TeamActivityTaskPerson.Task;
                    fullname = item.TeamActivityTaskPerson.Person?.FullName;
                    carSeats = item.TeamActivityTaskPerson.CarSeats;
                    activitiTaskPersonId = item.TeamActivityTaskPerson.Id;
                }
                if (task != null)
                {
                    _dialogContent = new HOActivityTaskContentView(Context, this.ViewModel.HOTeamActivityPerson, task, fullname!, carSeats, ViewModel.IsCoach, addTask: (comment, carSeats) =>
                    {
                        _dialog.Close();
                        // Here carSeats is the lambda's value entered in the dialog, not the
                        // pre-filled one. A missing sign-up id is sent as 0 by GetValueOrDefault.
                        ViewModel.UpdateTeamActivityTaskPersonCarSeats.Execute((activitiTaskPersonId.GetValueOrDefault(), carSeats)).Subscribe();
                    });
                    _dialog = new FootballDialog<HOActivityTaskContentView>("Rediger antal pladser", _dialogContent);
                    _dialog.Show();
                }

            }));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            InitView();
            SetupRX();
        }

        protected override void OnListItemSelected(ListItemModel listItem)
        {
            try
            {
                var item = listItem.Payload as HOTeamActivityPersonTaskMembersDTO;
            }
            catch (Exception ex)
            {
            }
        }



        private void InitView()
        {
            // The factory adds the RecyclerView to SafeView and stores each tapped index path on
            // the view model as SelectedListIndexPath.
            RecyclerView = RecyclerViewFactory.Add(SafeView, ip => { ViewModel.SelectedListIndexPath = ip; }, UIFeatures);
   
        }
    }
}
