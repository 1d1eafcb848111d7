using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ListRefresh;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Questionnaire;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels;

/// <summary>
/// The page's list (refresh window, rows by position), its header action buttons, the login,
/// media picker, tutorial and person validation requests, and the user's calendar content.
/// </summary>
public partial class ViewModelBase
{
    #region List refresh

    /// <summary>
    /// Pull-to-refresh over a time window that starts and ends now; see the overload with dates.
    /// </summary>
    protected void ConfigureListRefresh(bool forwardEnabledAsDefault = false, bool backwardEnabledAsDefault = false, string forwardTrigger = null, bool pullToRefreshEnabled = true)
    {
        var now = DateTime.Now;
        ConfigureListRefresh(forwardEnabledAsDefault, backwardEnabledAsDefault, now, now, forwardTrigger, pullToRefreshEnabled);
    }

    /// <summary>
    /// Sets up ListRefresh over the window from initialStartDate to initialEndDate. Each step of
    /// the window (a pull backward, a "fetch more" forward) is handed to the screen through
    /// ListRefreshUpdate, which then calls OnAssociatedListRefresh with the new window.
    /// </summary>
    protected void ConfigureListRefresh(bool forwardEnabledAsDefault, bool backwardEnabledAsDefault, DateTime initialStartDate, DateTime initialEndDate, string forwardTrigger = null, bool pullToRefreshEnabled = true)
    {
        var listRefresh = new ListRefreshState(initialStartDate, initialEndDate)
        {
            OverallEnabled = pullToRefreshEnabled,
            ForwardEnabled = forwardEnabledAsDefault,
            BackwardEnabled = backwardEnabledAsDefault
        };
        if (forwardTrigger != null)
        {
            listRefresh.ForwardTitle = forwardTrigger;
        }
        listRefresh.OnUpdate += (sender, window) =>
        {
            ListRefreshUpdate = listRefresh;
            ListRefreshUpdate = null;
        };
        ListRefresh = listRefresh;
    }

    /// <summary>
    /// A pull reloads the list as it is (no window to move); the page does the reload in
    /// OnAssociatedListRefresh.
    /// </summary>
    protected void ConfigureListRefreshUpdateInPlace()
    {
        ConfigureListRefresh(false, true);
        ListRefresh.BackwardTitle = ListRefreshState.UpdateInPlaceTitle;
        ListRefresh.CustomImplementation = true;
    }

    #endregion

    #region List items by position

    /// <summary>
    /// Sectioned lists set SectionedListItems.
    /// </summary>
    protected void SetListItems(List<List<ListItemModel>> listItems)
    {
        SectionedListItems = listItems;
    }

    /// <summary>
    /// Flat lists set FlatListItems.
    /// </summary>
    protected void SetListItems(List<ListItemModel> listItems)
    {
        FlatListItems = listItems;
    }

    /// <summary>
    /// The row at the index path: in the sectioned list when there is one, else in the flat list
    /// by row. Null when the position is outside the list.
    /// </summary>
    public ListItemModel ListItemModelAt(IndexPath indexPath)
    {
        if (indexPath == null)
        {
            return null;
        }
        if (_sectionedListItems.NotNullAndAny())
        {
            return indexPath.Section >= 0 && indexPath.Section < _sectionedListItems.Count
                   && indexPath.Row >= 0 && indexPath.Row < _sectionedListItems[indexPath.Section].Count
                ? _sectionedListItems[indexPath.Section][indexPath.Row]
                : null;
        }
        return ListItemModelAt(indexPath.Row);
    }

    /// <summary>
    /// The row of the flat list, or null outside it.
    /// </summary>
    public ListItemModel ListItemModelAt(int row)
    {
        var items = FlatListItems;
        return items != null && row >= 0 && row < items.Count ? items[row] : null;
    }

    /// <summary>
    /// The payload of the row when it is a T, else default.
    /// </summary>
    public T ListItemPayloadAt<T>(IndexPath indexPath)
    {
        return ListItemModelAt(indexPath)?.Payload is T payload ? payload : default;
    }

    public T ListItemPayloadAt<T>(int row)
    {
        return ListItemModelAt(row)?.Payload is T payload ? payload : default;
    }

    /// <summary>
    /// True while the row's activity indicator is on (a request for the row is running).
    /// </summary>
    protected bool IsActivityIndicatorOnAt(IndexPath indexPath, out ListItemModel listItemModel)
    {
        listItemModel = ListItemModelAt(indexPath);
        return listItemModel?.ActivityIndicator.IsOn == true;
    }

    protected bool IsActivityIndicatorOnAt(int row, out ListItemModel listItemModel)
    {
        listItemModel = ListItemModelAt(row);
        return listItemModel?.ActivityIndicator.IsOn == true;
    }

    #endregion

    #region Page header and footer

    /// <summary>
    /// The header of the page, when it has one of the page header kinds.
    /// </summary>
    public PageHeaderConfiguration PageHeaderConfiguration { get; set; }

    /// <summary>
    /// Puts the buttons in the header's action button group (made on first use) and lets the
    /// header apply them. Without a header nothing happens.
    /// </summary>
    protected void UpdatePageHeaderActionButtons(ButtonConfiguration[] buttons)
    {
        var header = PageHeaderConfiguration;
        if (header == null)
        {
            return;
        }
        var group = header.ChildControlConfigurations
            .OfType<ButtonGroupConfiguration>()
            .FirstOrDefault(x => x.Identifier == PageHeaderConfiguration.ActionButtonGroupDefaultIdentifier);
        if (group == null)
        {
            group = new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton, Orientation.Horizontal)
            {
                Identifier = PageHeaderConfiguration.ActionButtonGroupDefaultIdentifier
            };
            header.ChildControlConfigurations.Add(group);
        }
        group.ButtonConfigurations = buttons ?? Array.Empty<ButtonConfiguration>();
        header.CommitUpdates?.Invoke();
    }

    /// <summary>
    /// The tile the obsolete search form helpers (InitSearchFormConfiguration, UpdateSearchForm*)
    /// act on.
    /// </summary>
    protected SearchFormListItemTileConfiguration SearchFormConfiguration { get; set; }

    /// <summary>
    /// Pages set PageFooterItems here.
    /// </summary>
    protected virtual void InitPageFooterItems() { }

    #endregion

    #region Alerts and requests

    protected void ShowAlertUnexpectedError()
    {
        ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Ok);
    }

    /// <summary>
    /// Presents login; the action runs once the user has logged in.
    /// </summary>
    public void RequestLoginPage(Action loggedInAction = null)
    {
        LoginRequest = new LoginViewModel.LoginPageRequest(loggedInAction);
        LoginRequest = null;
    }

    /// <summary>
    /// Runs the action at once when the user is logged in, else after login.
    /// </summary>
    public void RequestLoginPage1(Action loggedInAction)
    {
        LoginRequest1 = new LoginViewModel.LoginPageRequest(loggedInAction);
        LoginRequest1 = null;
    }

    /// <summary>
    /// As RequestLoginPage1; destroyedAction runs when the login page closes.
    /// </summary>
    public void RequestLoginPage2(Action loggedInAction, Action destroyedAction)
    {
        LoginRequest2 = new LoginViewModel.LoginPageRequest(loggedInAction, destroyedAction);
        LoginRequest2 = null;
    }

    public void RequestPersonValidationDialog()
    {
        PersonValidationDialogRequest = true;
        PersonValidationDialogRequest = null;
    }

    #endregion

    #region Media picker

    /// <summary>
    /// The picked or taken image; null when the user cancelled, removed the image or the picker
    /// was aborted.
    /// </summary>
    protected async Task<MediaPickerImage> RequestImageFromMediaPickerAsync(MediaPickerSettings settings)
    {
        RequestedMediaPickerReturnType = typeof(MediaPickerImage);
        return await RequestFromMediaPickerAsync(settings) as MediaPickerImage;
    }

    /// <summary>
    /// The picked or taken image as base64 text; null as above.
    /// </summary>
    protected async Task<string> RequestImageDataFromMediaPickerAsync(MediaPickerSettings settings)
    {
        RequestedMediaPickerReturnType = typeof(string);
        return await RequestFromMediaPickerAsync(settings) as string;
    }

    /// <summary>
    /// With a pre-pick message the user confirms it first; declining picks nothing. The screen
    /// gets the sources ("library", "camera") and hands the result back as the output payload.
    /// </summary>
    private async Task<object> RequestFromMediaPickerAsync(MediaPickerSettings settings)
    {
        settings ??= MediaPickerSettings.Default;
        if (settings.PrePickUserMessage.HasVisibleCharacters())
        {
            var consent = await RxInteraction.Command.AwaitConfirmationDialog(settings.PrePickUserMessage, settings.PrePickUserMessageTitle,
                RxInteraction.Command.CancelOption(),
                RxInteraction.Command.GetRecoveryOptionCommand(settings.PrePickUserMessageContinueButtonText, RxInteraction.Command.RecoveryOption.Continue));
            if (consent != RxInteraction.Command.RecoveryOption.Continue)
            {
                return null;
            }
        }

        RxInteraction.Command.InputPayload = settings.PickerSources
            .Select(x => x == MediaPickerSource.Camera ? "camera" : "library")
            .ToArray();
        var result = await RxInteraction.Interactions.Commands.Handle(new RxInteraction.Command
        {
            Message = settings.PickerTitle,
            InteractionType = RxInteraction.Command.InteractionTypes.MediaPicker
        });
        if (result != RxInteraction.Command.RecoveryOption.Data)
        {
            return null;
        }
        var output = RxInteraction.Command.OutputPayload;
        if (settings.SquareCropped)
        {
            if (output is MediaPickerImage image)
            {
                image.CreateBase64SquareCroppedIfNeeded();
            }
            else if (output is string base64)
            {
                output = AlreTor.BLL.CurrentPlatform.Utilities.ImageUtils.CenterSquareCrop(base64);
            }
        }
        return output;
    }

    #endregion

    #region Questionnaire

    /// <summary>
    /// The questionnaire this page has open; null when none is.
    /// </summary>
    public QuestionnaireViewInteraction ActiveQuestionnaireViewInteraction { get; set; }

    /// <summary>
    /// The questionnaire that page shows; null when none is open.
    /// </summary>
    public TALTENEX.Fodbold.BLL.DAL.AppService.DTO.Questionnaire.QuestionnaireModel ActiveQuestionnaire { get; set; }

    /// <summary>
    /// Opens the questionnaire page, with the page's extra form pages after the questions. The
    /// interaction is made active at once (callers set its callbacks right after this call); the
    /// questionnaire itself is fetched first, and when it cannot be had the user is told and
    /// nothing opens.
    /// </summary>
    protected async void BeginOpenQuestionnarie(int questionnaireId, string title = null, QuestionnaireSource source = null)
    {
        var viewInteraction = new QuestionnaireViewInteraction { Source = source };
        ActiveQuestionnaireViewInteraction = viewInteraction;

        ShowHudSpinner();
        var questionnaire = await ServiceAPI.Questionnaire.GetQuestionnaire(questionnaireId);
        DismissHud();

        if (questionnaire == null)
        {
            ShowAlertUnexpectedError();
            return;
        }
        ActiveQuestionnaire = questionnaire;
        RequestPage(new QuestionnairePageRequest(questionnaire)
        {
            PageTitle = title,
            ViewInteraction = viewInteraction,
            AdditionalFormControlCobfigurations = GetQuestionnaireAdditionalPageControlConfigurations()
        });
    }

    #endregion

    #region Tutorial and user content

    /// <summary>
    /// The page name the tutorial is looked up by (PageTutorialsDictionary).
    /// </summary>
    public string PageTutorialName { get; set; }

    /// <summary>
    /// Shows the page's tutorial slides, once: a tutorial already watched (kept in the local
    /// database) is shown again only when forced, i.e. asked for by the user.
    /// </summary>
    protected async void GetPageTutorial(bool force = false)
    {
        if (PageTutorialName == null || !PageTutorialsDictionary.TryGetValue(PageTutorialName, out int tutorialId))
        {
            return;
        }
        if (!force && DAL.SQLite.Entities.Tutorial.SelectByTutorialId(tutorialId).NotNullAndAny())
        {
            return;
        }
        var tutorials = await ServiceAPI.Device.GetListTutorialUrl();
        var slides = tutorials?.Where(x => x.TutorialId == tutorialId).OrderBy(x => x.Priority).ToArray();
        if (slides.NullOrEmpty())
        {
            return;
        }
        slides.ForEach(x => x.IsUserRequest = force);
        TutorialSlides = slides;
        TutorialSlides = null;
    }

    /// <summary>
    /// Loads the logged-in user's calendar addresses into UserContent; without a user, or when
    /// the fetch fails, UserContent stays as it is.
    /// </summary>
    protected void GetUserContent()
    {
        var user = AuthorizationUtils.LocalUser;
        if (user == null)
        {
            return;
        }
        var userContent = new UserContentDTO();
        userContent.OnComplete += (sender, args) => UserContent = userContent;
        userContent.Fetch(user.UserID);
    }

    #endregion

    /// <summary>Asks the list to reload; with rows given only those rows of the section are reloaded.</summary>
    public void RequestListReload(bool animateInsertionOrDeletion, int section = 0, params int[] rows)
    {
        var indexPaths = rows != null && rows.Length > 0 ? rows.Select(row => new IndexPath(row, section)).ToArray() : null;
        ListReloadRequest = (this, null, indexPaths, animateInsertionOrDeletion);
        ListReloadRequest = null;
    }
}
