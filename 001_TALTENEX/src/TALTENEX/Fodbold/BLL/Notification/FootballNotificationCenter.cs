/*
 * Routes incoming deep links to app pages or UI actions. InvokeDeepLinkCentralized reads the
 * "page" query parameter and builds a PageRequest for known names, or falls back to page types
 * registered under that name. ParseSubPath applies the tab and segment hints, and ConfirmAndInvoke
 * requests the page, showing a confirmation dialog first when the link carries an alert. Links
 * without a page or current page view model are tried as browser forward URLs and then as a
 * payment callback. FootballNotificationUtils supplies the Danish labels and confirmation texts,
 * keyed by notification type or page name.
 */
namespace TALTENEX.Fodbold.BLL.Notification;


using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.PageRequests;

using AlreTor.BLL;
using AlreTor.BLL.Notification;
using static System.AppPageManager;
using static AlreTor.BLL.RxUI.RxInteraction;
using AlreTor.BLL.CurrentPlatform.Utilities;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;

public class FootballNotificationCenter : SSNotificationCenter {

    #region SSNotificationCenter
    /// <summary>
    /// Returns true when the link was routed to a page, a UI action, a browser or the payment
    /// callback. Most branches also set the link state to Finished, including the branch that
    /// returns false because no request could be built.
    /// </summary>
    protected override bool InvokeDeepLinkCentralized(SSDeepLink deepLink) {
        // The switch below compares this name in lower case, but the registered-page fallback uses
        // it exactly as received.
        var page = deepLink.GetQueryParameterValue("page");
        var pageViewModel = Lib.AppResources.GetCurrentPageViewModel();

        (string confirmationAlert, string confirmationCaption) = FootballNotificationUtils.GetNotificationConfirmationTexts(page);
        string alert = deepLink.GetQueryParameterValue("alert");

        PageRequest? pageRequest = null;
        Action? action = null;
        bool handled = false;

        // Every path inside this block returns, so the forward-URL and payment-callback branches
        // below run only when page is missing or there is no current page view model.
        if (page != null && pageViewModel is not null) {
            switch (page.ToLower()) {
                case "match": {
                    int matchId = deepLink.GetQueryParameterValue("matchId").ToInt();
                    int poolId = deepLink.GetQueryParameterValue("poolId").ToInt();
                    // AllowUpdate is set to false on every request built from a deep link here
                    // except the favorites request.
                    pageRequest = new MatchPageRequest(matchId, poolId) { AllowUpdate = false };
                    ParseSubPath(deepLink, pageRequest);
                    handled = true;
                    break;
                }

                case "newslist": {
                    pageRequest = new NewsListPageRequest() { AllowUpdate = false };
                    ParseSubPath(deepLink, pageRequest);
                    handled = true;
                    break;
                }

                case "newsitem":
                case "news": {
                    string newsGuid = deepLink.GetQueryParameterValue("guid");
                    // A blank guid leaves pageRequest null, so the final ConfirmAndInvoke returns
                    // false even though handled is set to true.
                    if (newsGuid.HasVisibleCharacters()) {
                        pageRequest = new NewsItemPageRequest(newsGuid) { AllowUpdate = false };
                    }
                    ParseSubPath(deepLink, pageRequest);
                    handled = true;
                    break;
                }

                case "messagecenter": {
                    string messageId = deepLink.GetQueryParameterValue("messageId");
                    if (messageId.IsNullEmptyOrWhiteSpace()) {
                        // A missing message id becomes -1, and that value is passed on to
                        // OpenMessageCenter.
                        messageId = "-1";
                    }
                    // Calls the UI method by type and method name with the confirmation title and
                    // the link's alert text (both as empty strings instead of null), then the
                    // message id, and returns at once without the page-request path.
                    pageViewModel.InvokeUIMethod("AppLogic.Utils.UiUtils+DeepLink", "OpenMessageCenter", confirmationAlert.EmptyIfNull(), alert.EmptyIfNull(), messageId.ToInt());
                    deepLink.CurrentState = SSDeepLink.State.Finished;
                    handled = true;
                    return true;
                }

                case "teamcard":
                case "matchteamcard": {
                    string teamcardId = deepLink.GetQueryParameterValue("teamcardId");
                    // Wrapping the UI call in an action lets ConfirmAndInvoke run it either
                    // immediately or from the dialog's proceed command.
                    action = () => {
                        pageViewModel.InvokeUIMethod("AppLogic.Utils.UiUtils+DeepLink", "OpenMatchTeamCard", teamcardId.ToInt());
                    };
                    ConfirmAndInvoke(deepLink, page, alert, confirmationAlert, confirmationCaption, action);
                    deepLink.CurrentState = SSDeepLink.State.Finished;
                    handled = true;
                    return true;
                }

                case "ho_activity":
                case "hoactivity": {
                    string hoactivityId = deepLink.GetQueryParameterValue("activityId");
                    action = () => {
                        pageViewModel.InvokeUIMethod("AppLogic.Utils.UiUtils+DeepLink", "OpenHOActivity", hoactivityId.ToInt());
                    };
                    ConfirmAndInvoke(deepLink, page, alert, confirmationAlert, confirmationCaption, action);
                    deepLink.CurrentState = SSDeepLink.State.Finished;
                    handled = true;
                    return true;
                }

                case "exercise": {
                    int exerciseId = deepLink.GetQueryParameterValue("exerciseId").ToInt();
                    pageRequest = new PageRequest<int>("ExerciseItem", exerciseId) { AllowUpdate = false };
                    handled = true;
                    break;
                }

                case "exercisetraining": {
                    int exerciseTrainingId = deepLink.GetQueryParameterValue("exerciseTrainingId").ToInt();
                    pageRequest = new PageRequest<int>("ExerciseTrainingItem", exerciseTrainingId) { AllowUpdate = false };
                    handled = true;
                    break;
                }

                case "stats":
                case "teamstats": {
                    int teamId = deepLink.GetQueryParameterValue("teamId").ToInt();
                    bool isReferee = deepLink.GetQueryParameterValue("referee").ToInt().ToBoolean();

                    // referee=1 counts only when the user has the Ref_Referee type. Otherwise statistics open
                    // with isReferee false.
                    if (isReferee && !UserType.HasTypeID((int)UserType.TypeName.Ref_Referee)) {
                        isReferee = false;
                    }

                    pageRequest = new PageRequest<(int? teamId, bool isReferee)>("TeamStatistics",
                        (teamId <= 0 ? null : teamId, isReferee)) { AllowUpdate = false };
                    deepLink.CurrentState = SSDeepLink.State.Finished;
                    handled = true;
                    break;
                }

                case "favorites": {
                    pageRequest = new PageRequest<object>("FavoritesPage");
                    ParseSubPath(deepLink, pageRequest);
                    handled = true;
                    break;
                }

                case "refereedialog": {
                    int threadId = deepLink.GetQueryParameterValue("threadId").ToInt();
                    pageRequest = new PageRequest<int>("RefereeDialogPage", threadId) { AllowUpdate = false };
                    handled = true;
                    break;
                }
            }

            // An unmatched name is tried first as a registered page type under that exact name,
            // then with "Page" appended. Example: "profile" tries "profile" and then
            // "profilePage". A name already ending in "Page" (case-sensitive) is not extended, so
            // "profilepage" would become "profilepagePage".
            if (!handled) {
                if (AppPageManager.SharedInstance.GetPageType(page) is not null) {
                    pageRequest = new PageRequest(page) { AllowUpdate = false };
                } else {
                    //Legacy support: Adds "Page" to the end of the page string, if not already present
                    if (!page.EndsWith("Page", StringComparison.Ordinal)) {
                        string pageWithPage = page + "Page";
                        if (AppPageManager.SharedInstance.GetPageType(pageWithPage) is not null) {
                            pageRequest = new PageRequest(pageWithPage) { AllowUpdate = false };
                        }
                    }
                }
            }

            // Applies subpath parsing to every built request, including the fallback ones. For
            // cases that already parsed it in the switch, the same identifiers are simply set
            // again.
            if (pageRequest is not null) {
                ParseSubPath(deepLink, pageRequest);
            }

            return ConfirmAndInvoke(deepLink, pageRequest, page, pageViewModel, alert, confirmationAlert, confirmationCaption);
        }

        if (!handled) {
            //Forward url
            var forwardUrl = deepLink.GetQueryParameterValue("forwardUrl");
            // forwardUrl is accepted when its URL-decoded form passes IsHttp with relative URLs
            // allowed. The value as received, not the decoded one, is passed to LaunchBrowser.
            if (forwardUrl.HasVisibleCharacters()) {
                if (forwardUrl.FromUrlEncoded().IsHttp(allowRelative: true)) {
                    BrowserUtils.LaunchBrowser(forwardUrl);
                    deepLink.CurrentState = SSDeepLink.State.Finished;
                    handled = true;
                }
            } else {
                //External Forward url
                var forwardUrlExt = deepLink.GetQueryParameterValue("forwardUrlExt");
                if (forwardUrlExt.IsHttp(allowRelative: true) && forwardUrlExt.FromUrlEncoded().IsHttp(allowRelative: true)) {
                    BrowserUtils.LaunchExternalBrowser(forwardUrlExt);
                    deepLink.CurrentState = SSDeepLink.State.Finished;
                    handled = true;
                }
            }
        }

        // Last resort: a link with action=mp_callback counts as handled only if
        // HandleMobilePayCallback returns true. Otherwise this method leaves the link state
        // unchanged and returns false.
        if (!handled && deepLink.GetQueryParameterValue("action") == "mp_callback" && Lib.AppResources.HandleMobilePayCallback()) {
            deepLink.CurrentState = SSDeepLink.State.Finished;
            handled = true;
        }

        return handled;
    }
    #endregion

    /// <summary>
    /// Reads the comma-separated "subpath" parameter into the request's ChildPageIdentifier and
    /// SegmentIdentifier, with later parts overwriting earlier ones. Example: "tab:lineup,seg:2"
    /// sets child "lineup" and segment "2", and "lineup,seg:2" sets child "lineup" through the
    /// legacy rule. Any exception is written to the console.
    /// </summary>
    private void ParseSubPath(SSDeepLink deepLink, PageRequest pageRequest) {
        try {
            string subpath = deepLink.GetQueryParameterValue("subpath");
            if (subpath.HasVisibleCharacters()) {
                string[] subPathParts = subpath.Split(',');
                bool isFirst = true;
                subPathParts.ForEach(x => {
                    // Legacy: will set child page identifier to name of first subpath found.
                    bool isTab = x.StartsWith("tab:");
                    // A first part such as "seg:2" is not a tab, so this branch takes it and
                    // stores the whole "seg:2" as the child identifier, leaving the segment unset.
                    if (isFirst && !isTab) {
                        pageRequest.ChildPageIdentifier = x;
                    }
                    // END legacy
                    else if (isTab) {
                        // Only the text between the first and second colon is kept: "tab:a:b"
                        // gives "a".
                        pageRequest.ChildPageIdentifier = x.Split(':')[1].Trim();
                    } else if (x.StartsWith("seg:")) {
                        pageRequest.SegmentIdentifier = x.Split(':')[1].Trim();
                    }

                    isFirst = false;
                });
            }
        } catch (Exception ex) {
            ex.WriteToConsole();
        }
    }

    /// <summary>
    /// Attaches the deep link to the request, then requests the page directly, or from the proceed
    /// command of a confirmation dialog when alertMessage has visible characters. Both paths mark
    /// the link Finished and return true. A null request returns false and, in SandboxMode only,
    /// shows a Danish notice naming the page parameter.
    /// </summary>
    private bool ConfirmAndInvoke(SSDeepLink deepLink, PageRequest? pageRequest, string pageParameter, ViewModelBase pageViewModel, string alertMessage, string alertCaption, string proceedbuttonText) {
        if (pageRequest is not null) {
            pageRequest.DeepLink = deepLink;
            if (alertMessage.HasVisibleCharacters()) {
                Command.ShowConfirmationDialog(alertMessage, alertCaption, Command.OkOption(), new Command {
                    CommandName = proceedbuttonText,
                    CommandAction = new SSAction(string.Empty, x => {
                        pageViewModel.RequestPage(pageRequest);
                    })
                });
            } else {
                pageViewModel.RequestPage(pageRequest);
            }
            deepLink.CurrentState = SSDeepLink.State.Finished;
            return true;
        } else {
            if (SandboxMode) {
                Command.ShowAlertDialog($"Det valgte side ID ({pageParameter}) understøtter ikke deep linking i øjeblikket.", "Info");
            }
            deepLink.CurrentState = SSDeepLink.State.Finished;
            return false;
        }
    }
    /// <summary>
    /// Runs the same confirmation flow for a direct UI action. It always marks the link Finished
    /// and returns true, even when proceedAction is null.
    /// </summary>
    private bool ConfirmAndInvoke(SSDeepLink deepLink, string pageParameter, string alertMessage, string alertCaption, string proceedbuttonText, Action? proceedAction) {
        if (alertMessage.HasVisibleCharacters()) {
            Command.ShowConfirmationDialog(alertMessage, alertCaption, Command.OkOption(), new Command {
                CommandName = proceedbuttonText,
                CommandAction = new SSAction(string.Empty, x => {
                    proceedAction?.Invoke();
                })
            });
        } else {
            proceedAction?.Invoke();
        }
        deepLink.CurrentState = SSDeepLink.State.Finished;
        return true;
    }

}

/// <summary>
/// Notification info tagged with a PushNotificationType; the payload is stored in the inherited
/// Data property.
/// </summary>
public class FootballNotificationInfo : SSNotificationInfo {
    public FootballNotificationInfo() { }
    public FootballNotificationInfo(PushNotificationType type, object data) {
        Type = type;
        Data = data;
    }
    public PushNotificationType Type { get; set; }
}
public static class FootballNotificationUtils {
    /// <summary>
    /// Maps a notification type to a short Danish label. Any type not listed returns an empty
    /// string.
    /// </summary>
    public static string GetNotificationRegarding(PushNotificationType type) {
        switch (type) {
            case PushNotificationType.News: {
                return "Nyheds";
            }
            case PushNotificationType.Match: {
                return "Kamp";
            }
            case PushNotificationType.Billing: {
                return "Købs";
            }
            case PushNotificationType.MessageCenter: {
                return "Beskedcenter";
            }
            case PushNotificationType.MatchTeamCard: {
                return "Holdkort";
            }
            default:
                return "";
        }
    }

    /// <summary>
    /// The notification center uses the first value as the dialog caption and the second as the
    /// proceed-button text. A null target is treated as empty, names are compared in lower case,
    /// and unknown names get ("Notifikation", "Vis").
    /// </summary>
    public static (string alert, string caption) GetNotificationConfirmationTexts(string? target) {
        if (target is null) target = "";
        switch (target.ToLower()) {
            case "match": {
                return ("Kampnotifikation", "Vis kamp");
            }
            case "newslist": {
                return ("Nyhedsnotifikation", "Vis nyheder");
            }
            case "newsitem":
            case "news": {
                return ("Nyhedsnotifikation", "Vis nyhed");
            }
            case "messagecenter": {
                return ("Beskedcenternotifikation", "Gå til beskedcenter");
            }
            case "messagecenteritem": {
                return ("Beskedcenternotifikation", "Gå til besked");
            }
            case "teamcard":
            case "matchteamcard": {
                return ("Holdkortnotifikation", "Vis holdkort");
            }
            case "ho_activity":
            case "hoactivity": {
                return ("KampKlarnotifikation", "Vis KampKlar aktivitet");
            }
            default: return ("Notifikation", "Vis");
        }
    }
}
