/*
 * Backs a dialog about one person on an activity. It builds a status line that only coaches see,
 * offers phone, SMS, email and contact-person email, sends login details after a confirmation, and
 * removes the person through the activity list view model. The action methods end with Close,
 * which pulses CloseDialogRequest to true and back to null; removal closes only when the list view
 * model is found. The owner must set ActivityPersonsViewModelProviderId and
 * SendContactPersonEmailAction before the matching actions are used.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Helper;
using TALTENEX.Fodbold.BLL.HO;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using static AlreTor.BLL.RxUI.RxInteraction.Command;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using HOTeamActivity = TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamActivity;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO;

public class HOPersonContentViewModel : HOViewModelBase
{
    [Reactive]
    public HOTeamActivity.TeamActivityTeamMemberPersonModel ActivityPerson { get; private set; }
    [Reactive]
    public HOTeamActivity.TeamActivityDetailModel Activity { get; private set; }
    [Reactive]
    public HOTeamDTO Team { get; private set; }

    /// <summary>
    /// Key that DeleteActivityPerson looks up in ViewModelProvider.Instance; the object found must
    /// be an HOActivityPersonsViewModel, or the explicit cast throws.
    /// </summary>
    public string ActivityPersonsViewModelProviderId { get; set; }

    /// <summary>
    /// Null means no pending request; it is true only for the moment between the two assignments in
    /// Close.
    /// </summary>
    [Reactive]
    public bool? CloseDialogRequest { get; private set; }

    /// <summary>
    /// Invoked directly by OpenSendContactPersonEmail, so it must be assigned before that method is
    /// called.
    /// </summary>
    public Action<PersonDTO> SendContactPersonEmailAction { get; set; }

    /// <summary>
    /// The getter builds a new command on each read, so every execution in OpenSendUserInformation
    /// uses a fresh command.
    /// </summary>
    public ReactiveCommand<Unit, DBReturnDTO> SendUserInformation => ReactiveCommand.CreateFromTask<DBReturnDTO>(_ => SendUserInformationImpl());

    public HOPersonContentViewModel(HOTeamActivity.TeamActivityTeamMemberPersonModel activityPerson, HOTeamActivity.TeamActivityDetailModel activity, HOTeamDTO team)
    {
        this.ActivityPerson = activityPerson;
        this.Activity = activity;
        this.Team = team;

        AnalyticsTrackingSegment = TrackingAppSegment.KK;
    }

    private async Task<DBReturnDTO> SendUserInformationImpl()
    {
        IsBusy = true;
        // The local person's ID is sent with the target person and the team's club GUID.
        var result = await ServiceAPI.Person.SendUserInformation(ActivityPerson.Person.Id, Team.ClubGUID, AuthorizationUtils.LocalPerson.ID);
        // A null result shows no alert. IsBusy is still cleared, and an empty DBReturnDTO is
        // returned whatever the outcome.
        if (result != null)
        {
            if (result.IsSuccess)
            {
                ShowAlertDialog(result.Message);
            }
            else
            {
                ShowAlertDialog("Der opstod desværre en fejl under udsendelse af loginoplysningerne.");
            }
        }
        IsBusy = false;

        return new DBReturnDTO();
    }

    public void Close()
    {
        // Two assignments raise two change notifications: a view reacting to true closes, and the
        // reset to null lets the next Close raise a change again.
        CloseDialogRequest = true;
        CloseDialogRequest = null;
    }

    public void DeleteActivityPerson()
    {
        // Removal is handed to the list view model so that its list handles the change; if the key
        // finds nothing, the dialog stays open.
        var viewModel = (HOActivityPersonsViewModel)ViewModelProvider.Instance.Get(ActivityPersonsViewModelProviderId);
        if (viewModel != null)
        {
            viewModel.HandlePersonDialogDeleteButtonClicked(ActivityPerson);
            this.Close();
        }
    }

    public void OpenSendContactPersonEmail()
    {
        SendContactPersonEmailAction(ActivityPerson.Person.ToPersonDTO());
        this.Close();
    }

    public void OpenPhone()
    {
        RequestPhoneDialer(ActivityPerson.Person.Mobile.ToNewArray());
        this.Close();
    }

    public void OpenEmail()
    {
        RequestEmailSender(null, ActivityPerson.Person.Email);
        this.Close();
    }

    public void OpenSMS()
    {
        RequestSMSComposer(ActivityPerson.Person.Mobile.ToNewArray());
        this.Close();
    }

    public async void OpenSendUserInformation()
    {
        // Only Custom1, labelled TXT.Send, triggers sending; cancelling still reaches Close.
        var confirmResult = await AwaitConfirmationDialog($"Vil du sende loginoplysninger til {PersonModelExtensions.FullName(ActivityPerson.Person)}?", TXT.Confirm, CancelOption(), Custom1Option(TXT.Send));

        if (confirmResult == RecoveryOption.Custom1)
        {
            // Awaiting Execute holds Close until the send has finished.
            await SendUserInformation.Execute();
        }
        this.Close();
    }

    /// <summary>
    /// Returns an empty string for non-coach roles and for people without a TeamActivityPerson.
    /// </summary>
    public string GetHOStatusDescription()
    {
        string statusText = "";
        string lineBreak = Environment.NewLine;

        try
        {
            if (Team.Role != HOTeamDTO.TeamRole.Coach) return string.Empty;

            if (ActivityPerson.TeamActivityPerson == null) return string.Empty;

            // When CreatedByPerson is null this is false, so the creator suffix is attempted.
            bool createdByPerson = ActivityPerson.Person.Id == ActivityPerson.TeamActivityPerson.CreatedByPerson?.Id;

            // Available and Selected add "via" before the creator's name, and the other four kinds
            // add "af". A kind not listed leaves the string empty. Example: Subscribed, created by
            // someone else, gives "Status: Tilmeldt (time)", a line break, then "af" and the
            // creator's full name.
            switch (ActivityPerson.SignUpStatusKind())
            {
                case SignUpStatusKind.Available:
                    statusText = $"Status: Til rådighed ({DateHelper.GetHODialogStatusTime(ActivityPerson.TeamActivityPerson.Created)})";
                    if (createdByPerson == false)
                    {
                        statusText += $"{lineBreak}via {ActivityPerson.TeamActivityPerson.CreatedByPerson.FullName()}";
                    }
                    break;
                case SignUpStatusKind.Selected:
                    statusText = $"Status: Udtaget ({DateHelper.GetHODialogStatusTime(ActivityPerson.TeamActivityPerson.Created)})";
                    if (createdByPerson == false)
                    {
                        statusText += $"{lineBreak}via {ActivityPerson.TeamActivityPerson.CreatedByPerson.FullName()}";
                    }
                    break;
                case SignUpStatusKind.Subscribed:
                    statusText = $"Status: Tilmeldt ({DateHelper.GetHODialogStatusTime(ActivityPerson.TeamActivityPerson.Created)})";
                    if (createdByPerson == false)
                    {
                        statusText += $"{lineBreak}af {ActivityPerson.TeamActivityPerson.CreatedByPerson.FullName()}";
                    }
                    break;
                case SignUpStatusKind.Unsubscribed:
                    statusText = $"Status: Frameldt ({DateHelper.GetHODialogStatusTime(ActivityPerson.TeamActivityPerson.Created)})";
                    if (createdByPerson == false)
                    {
                        statusText += $"{lineBreak}af {ActivityPerson.TeamActivityPerson.CreatedByPerson.FullName()}";
                    }
                    break;
                case SignUpStatusKind.SelectedNotConfirmed:
                    statusText = $"Status: Udtaget - Ikke bekræftet ({DateHelper.GetHODialogStatusTime(ActivityPerson.TeamActivityPerson.Created)})";
                    if (createdByPerson == false)
                    {
                        statusText += $"{lineBreak}af {ActivityPerson.TeamActivityPerson.CreatedByPerson.FullName()}";
                    }
                    break;
                case SignUpStatusKind.SelectedConfirmed:
                    statusText = $"Status: Udtaget - Bekræftet ({DateHelper.GetHODialogStatusTime(ActivityPerson.TeamActivityPerson.Created)})";
                    if (createdByPerson == false)
                    {
                        statusText += $"{lineBreak}af {ActivityPerson.TeamActivityPerson.CreatedByPerson.FullName()}";
                    }
                    break;
            }

            return statusText;
        }
        catch
        {
            // Any exception while building the text yields an empty string instead of propagating.
            return "";
        }
    }

}
