/*
 * Edits one absence period for a person on a team. Given an existing HOTeamAbsenceDTO it edits
 * that one; otherwise it starts a new absence that covers only today. Insert, update and delete
 * are ReactiveCommands over service calls that send dates as DateTime ticks. Each sets IsBusy
 * around its call, shows the server message when the server rejects the request, shows a localized
 * error when the reply was not parsed or an exception was thrown, and sets EditComplete on
 * success. Inserting needs a choice about the person's activities in the period, which
 * ShowDialogRemoveFromActivities asks for, and Delete asks for confirmation first.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;
using ReactiveUI;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using System;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO;

public class HOPlayerAbsenceEditViewModel : ViewModelBase
{
    public long PersonId { get; private set; }

    public Guid ClubGuid { get; private set; }

    public int TeamId { get; private set; }

    /// <summary>
    /// Filled from an existing absence at construction; the service calls send Absence.Comment, not
    /// this property.
    /// </summary>
    private string _comment;
    public string Comment
    {
        get => _comment;
        set => this.RaiseAndSetIfChanged(ref _comment, value);
    }

    private HOTeamAbsenceDTO _absence;
    public HOTeamAbsenceDTO Absence
    {
        get => _absence;
        set => this.RaiseAndSetIfChanged(ref _absence, value);
    }

    /// <summary>
    /// Set to true by any successful command and never reset in this class.
    /// </summary>
    private bool _editComplete = false;
    public bool EditComplete
    {
        get => _editComplete;
        set => this.RaiseAndSetIfChanged(ref _editComplete, value);
    }

    /// <summary>
    /// The parameter chooses what happens to the person's activities inside the absence period.
    /// </summary>
    public ReactiveCommand<TeamActivityAbsenceSignOffType, Unit> InsertAbsence { get; private set; }

    public ReactiveCommand<Unit, Unit> UpdateAbsence { get; private set; }

    public ReactiveCommand<Unit, Unit> DeleteAbsence { get; private set; }

    public HOPlayerAbsenceEditViewModel(long personId, Guid clubGuid, int teamId, HOTeamAbsenceDTO absence = null)
    {
        this.PersonId = personId;
        this.ClubGuid = clubGuid;
        this.TeamId = teamId;
        // A null absence means create mode, with a localized "new" title instead of "edit".
        if (absence != null)
        {
            Absence = absence;
            Comment = Absence.Comment;
            ViewTitle = TXT.Get("edit", "absence");
        }
        else
        {
            // Start and end are both today's date at midnight, so the default span is zero ticks
            // long.
            Absence = new HOTeamAbsenceDTO()
            {
                StartDate = DateTime.Now.Date,
                EndDate = DateTime.Now.Date,
            };
            ViewTitle = ViewTitle = TXT.Get("new2", "absence");
        }

        InsertAbsence = ReactiveCommand.CreateFromTask<TeamActivityAbsenceSignOffType>(InsertAbsenceImpl);
        UpdateAbsence = ReactiveCommand.CreateFromTask(UpdateAbsenceImpl);
        DeleteAbsence = ReactiveCommand.CreateFromTask(DeleteAbsenceImpl);

        AnalyticsTrackingSegment = TrackingAppSegment.KK;
    }

    private async Task InsertAbsenceImpl(TeamActivityAbsenceSignOffType absenceSignOffType)
    {
        try
        {
            IsBusy = true;

            // Ticks are 100-nanosecond units, so two dates one day apart differ by
            // 864,000,000,000.
            var result = await ServiceAPI.HOTeamActivity.InsertHOTeamAbsence(TeamId, ClubGuid, PersonId, Absence.StartDate.Ticks, Absence.EndDate.Ticks, Absence.Comment, absenceSignOffType);
            // IsBusy is cleared before branching, and again in the catch, so every path ends with
            // IsBusy false.
            IsBusy = false;
            // Parsed false means the reply could not be read, so a generic localized error
            // replaces the server message.
            if (result.Parsed)
            {
                if (result.IsSuccess)
                {
                    // Announces on the message bus that team activity lists are stale; only insert
                    // and update send this, not delete.
                    RxMessageBus.SendMessage(1, "HOTeamActivitiesListIsDirty");
                    EditComplete = true;
                }
                else
                {
                    ShowAlertDialog(result.Message);
                }
            }
            else
            {
                ShowAlertDialog(TXT.Get("error_inserting_absence"));
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            ShowAlertDialog(TXT.Get("error_inserting_absence"));
        }
    }

    private async Task UpdateAbsenceImpl()
    {
        try
        {
            IsBusy = true;

            // Unlike insert, no sign-off type is passed, and the existing Id selects the record.
            var result = await ServiceAPI.HOTeamActivity.UpdateHOTeamAbsence(Absence.Id, TeamId, ClubGuid, PersonId, Absence.StartDate.Ticks, Absence.EndDate.Ticks, Absence.Comment);
            IsBusy = false;
            if (result.Parsed)
            {
                if (result.IsSuccess)
                {
                    RxMessageBus.SendMessage(1, "HOTeamActivitiesListIsDirty");
                    EditComplete = true;
                }
                else
                {
                    ShowAlertDialog(result.Message);
                }
            }
            else
            {
                ShowAlertDialog(TXT.Get("error_updating_absence"));
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            ShowAlertDialog(TXT.Get("error_updating_absence"));
        }
    }

    private async Task DeleteAbsenceImpl()
    {
        try
        {
            IsBusy = true;

            // Only the absence Id is sent to delete it.
            var result = await ServiceAPI.HOTeamActivity.DeleteHOTeamAbsence(Absence.Id);
            IsBusy = false;
            if (result.Parsed)
            {
                if (result.IsSuccess)
                {
                    EditComplete = true;
                }
                else
                {
                    ShowAlertDialog(result.Message);
                }
            }
            else
            {
                ShowAlertDialog(TXT.Get("error_deleting_absence"));
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            ShowAlertDialog(TXT.Get("error_deleting_absence"));
        }
    }

    public async void ShowDialogRemoveFromActivities()
    {
        // The three buttons carry Custom1, Custom2 and Custom3; any other returned option inserts
        // nothing.
        var recoveryOption = await AwaitConfirmationDialog("Personen har aktiviteter i denne periode. Hvad skal der ske med disse?", "Fjern fra aktiviteter?", true,
            new AlreTor.BLL.RxUI.RxInteraction.Command { CommandName = "Frameld alle aktiviteter", CommandRecoveryOption = AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom1 },
            new AlreTor.BLL.RxUI.RxInteraction.Command { CommandName = "Frameld tilmeldte aktiviteter", CommandRecoveryOption = AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom2 },
            new AlreTor.BLL.RxUI.RxInteraction.Command { CommandName = "Bliv på aktiviteter", CommandRecoveryOption = AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom3 });

        // Custom1 maps to AllActivities, Custom2 to PersonActivities and Custom3 to NoActivities.
        if (recoveryOption == AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom1)
        {
            InsertAbsence.Execute(TeamActivityAbsenceSignOffType.AllActivities).Subscribe();
        }
        else if (recoveryOption == AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom2)
        {
            InsertAbsence.Execute(TeamActivityAbsenceSignOffType.PersonActivities).Subscribe();
        }
        else if (recoveryOption == AlreTor.BLL.RxUI.RxInteraction.Command.RecoveryOption.Custom3)
        {
            InsertAbsence.Execute(TeamActivityAbsenceSignOffType.NoActivities).Subscribe();
        }
    }

    public void Delete()
    {
        // Only the Delete button runs DeleteAbsence; the cancel action has an empty body.
        ShowConfirmationDialog(TXT.Get("confirm_delete_absence"), TXT.Get("confirm", "deletion"), true,
            new AlreTor.BLL.RxUI.RxInteraction.Command
            {
                CommandName = TXT.Delete,
                CommandAction = new SSAction(string.Empty, x =>
                {
                    // Subscribe starts the command; errors are already caught and shown inside
                    // DeleteAbsenceImpl.
                    DeleteAbsence.Execute().Subscribe();
                })
            },
            new AlreTor.BLL.RxUI.RxInteraction.Command
            {
                CommandName = TXT.Cancel,
                CommandAction = new SSAction(string.Empty, x =>
                {
                })
            });
    }
}
