/*
 * Emails the user a calendar subscription link, either for a pool and team or for the user's own
 * calendar. Each public method stores the completion and failure callbacks. It then sends to the
 * logged-in user's email, or first prompts for an address when there is no logged-in user with an
 * email. Sending shows a spinner, awaits ServiceAPI.Mail.Send, then shows a success or error
 * dialog with the server's message.
 */
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using Android.Content;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using AlreTor.BLL;
using System;
using System.Threading.Tasks;
using AlreTor.BLL.DAL.Remote.Service.DTO;

namespace TALTENEX.Fodbold.Droid.AppLogic.Utils;

public class ICalHelper
{
    private readonly Context _context;

    /// <summary>
    /// Overwritten by each Subscribe call, so one helper instance tracks only its latest request.
    /// </summary>
    private Action _completeAction;
    private Action _failureAction;


    public ICalHelper(Context context)
    {
        _context = context;
    }

    /// <summary>
    /// Sender en email med link til iCal for pul + hold
    /// </summary>
    public void SubscribeWithPoolTeam(string subscriptionUrl, ICalContentType content, int mailPoolId, int mailTeamId, Action completeAction, Action failureAction)
    {
        _completeAction = completeAction;
        _failureAction = failureAction;

        var user = AuthorizationUtils.LocalUser;

        // A missing user, a user who is not logged in, or a blank email all lead to the prompt.
        if (user == null || user.LoggedIn.ToBoolean() is false || user.Email.IsNullEmptyOrWhiteSpace())
        {
            DialogUtils.ShowPrompt(
                _context,
                Resource.Layout.prompt_dialog,
                Resource.Id.prompt_input,
                "Email",
                TXT.Get("user_email_missing_please_supply"),
                TXT.Get("ok"),
                TXT.Get("cancel"),
                (alert, input) =>
                {
                    // Input that is blank or not an email address closes the prompt without
                    // sending anything or notifying the caller.
                    if (input.IsNullEmptyOrWhiteSpace() is false && input.IsEmail())
                    {
                        // The send is fire-and-forget. The user may be null here, hence the
                        // null-conditional names, which SendMailPoolTeam turns into empty strings.
                        _ = SendMailPoolTeam(input, user?.FirstName, user?.LastName, mailPoolId, mailTeamId);
                    }
                }, null);
        }
        else
        {
            _ = SendMailPoolTeam(user.Email, user.FirstName, user.LastName, mailPoolId, mailTeamId);
        }
    }

    /// <summary>
    /// Sender med email med link til iCal for en bruger
    /// </summary>
    public void SubscribeWithUser(string subscriptionUrl, ICalContentType content, Action completeAction = null, Action failureAction = null)
    {
        _completeAction = completeAction;
        _failureAction = failureAction;

        // Nothing is sent until the user confirms. The email check runs only after confirmation,
        // so it reads the local user as it is at that moment.
        DialogUtils.ShowConfirmation(_context, 
            TXT.Get("calendar"),
            GetConfirmationMessage(content),
            TXT.Get("send"),
            TXT.Get("cancel"),
            (dialog) =>
            {
                var user = AuthorizationUtils.LocalUser;

                if (user == null || user.LoggedIn.ToBoolean() is false || user.Email.IsNullEmptyOrWhiteSpace())
                {
                    DialogUtils.ShowPrompt(
                        _context,
                        Resource.Layout.prompt_dialog,
                        Resource.Id.prompt_input,
                        "Email",
                        TXT.Get("user_email_missing_please_supply"),
                        TXT.Get("ok"),
                        TXT.Get("cancel"),
                        (alert, input) =>
                        {
                            if (input.IsNullEmptyOrWhiteSpace() is false && input.IsEmail())
                            {
                                // A prompted send with no local user passes 0 as the user id.
                                _ = SendMailUser(input, subscriptionUrl, (int)Platform.Android, user?.FirstName,
                                    user?.LastName, user?.UserID ?? 0);
                            }
                        }, null);
                }
                else
                {
                    _ = SendMailUser(user.Email, subscriptionUrl, (int)Platform.Android, user.FirstName, user.LastName, user.UserID);
                }
            }, (dialog) => { failureAction?.Invoke(); });
    }



    /// <summary>
    /// Maps the content type to a Danish confirmation text; any other value gives an empty message.
    /// </summary>
    private static string GetConfirmationMessage(ICalContentType content)
    {
        switch (content)
        {
            case ICalContentType.Match:
                return "Du vil blive tilsendt en email med iCal-link til kampen";
            case ICalContentType.MatchProgram:
                return "Du vil blive tilsendt en email med iCal-link til kampprogrammet";
            case ICalContentType.HOActivities:
                return "Du vil blive tilsendt en email med iCal-link til aktiviteterne";
            default:
                return "";
        }
    }




    private async Task<bool> SendMailPoolTeam(string email, string firstName, string lastName, int pool, int team)
    {
        DialogUtils.Hud.ShowSpinner(_context);
        var result = await ServiceAPI.Mail.Send(email ?? "", firstName ?? "", lastName ?? "", pool, team);
        DialogUtils.Hud.Dismiss(_context);
        // Waits 200 ms between dismissing the spinner and showing the result dialog.
        await Task.Delay(200);

        if (result.IsSuccess)
        {
            DialogUtils.ShowSuccess(_context, result.Message);
        }
        else
        {
            DialogUtils.ShowError(_context, result.Message);
        }

        return result.IsSuccess;
    }

    private async Task<bool> SendMailUser(string email, string calenderUrl, int platform, string firstName, string lastName, int user)
    {
        DialogUtils.Hud.ShowSpinner(_context);
        // Null text arguments are sent as empty strings, and the platform is passed as its int
        // value.
        var result = await ServiceAPI.Mail.Send(email ?? "", calenderUrl ?? "", platform, firstName ?? "", lastName ?? "", user);
        DialogUtils.Hud.Dismiss(_context);
        await Task.Delay(200);

        if (result.IsSuccess)
        {
            DialogUtils.ShowSuccess(_context, result.Message);
        }
        else
        {
            DialogUtils.ShowError(_context, result.Message);
        }

        return result.IsSuccess;
    }
}
