/*
 * Drives the editing of a club CMS news draft: it loads the club's folders and categories, lets
 * the user pick a folder, categories and an image focus point through picker sheets, saves the
 * draft locally and publishes it to the club CMS. GetClubCMSNewsInfo should run first, with Club
 * and WorkingItem already set, because it copies the draft's stored category IDs onto the loaded
 * categories' IsSelected flags and fills the folder display. After that, those flags are the live
 * selection: the category picker toggles them and SaveWorkingItem turns them back into the draft's
 * ID array. Publish checks the headline and folder, asks for confirmation, sends the draft, and on
 * success stamps and re-saves it.
 */
namespace TALTENEX.Fodbold.BLL.ViewModels;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.SQLite.Entities;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.DAL.FileIO;

public class CMSNewsComposeViewModel : ViewModelBase
{
    /// <summary>
    /// Picker choices for the image anchor; Name is the text the picker shows, and Position is
    /// written to WorkingItem.ImageAnchor and used to find the current choice.
    /// </summary>
    public FocusPoint[] FocusPointItems =
    [
        new() { Position = ImageAnchor.Top, Name = "Top", Value = "top" },
        new() { Position = ImageAnchor.Center, Name = "Center", Value = "center" },
        new() { Position = ImageAnchor.Bottom, Name = "Bund", Value = "bottom" }
    ];

    public float ImageProportion = 0.506f;
    /// <summary>
    /// Read once in the constructor and sent with the GetClubCMSNewsInfo request.
    /// </summary>
    private readonly string Username;
    private readonly string? docsFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
    private CMSNewsInfoDTO newsInfo;
    private ClubCMSNewsModel workingItem;
    private DBReturnDTO publishResult;
    private string postPublishPreviewUrl;
    /// <summary>
    /// Signal to the view: true means the user declined to view the published item, and null is the
    /// resting state.
    /// </summary>
    private bool? postPublishPreviewDismiss;
    private FocusPoint selectedFocusPoint;
    private string selectedCategoriesDisplay;
    private string selectedFolderDisplay;
    private bool isBusyPublishing;


    public CMSNewsComposeViewModel()
    {
        GetClubCMSNewsInfo = ReactiveCommand.CreateFromTask(
            _ => GetClubCMSNewsInfoImpl());
        SaveWorkingItem = ReactiveCommand.CreateFromTask(
            _ => SaveWorkingItemImpl());
        Publish = ReactiveCommand.CreateFromTask(_ => PublishImpl());
        Username = UserAccount.GetUsername();
    }

    public CMSNewsInfoDTO NewsInfo
    {
        get => newsInfo;
        set => this.RaiseAndSetIfChanged(ref newsInfo, value);
    }

    public ClubCMSNewsModel WorkingItem
    {
        get => workingItem;
        set => this.RaiseAndSetIfChanged(ref workingItem, value);
    }

    public string SelectedCategoriesDisplay
    {
        get => selectedCategoriesDisplay;
        set => this.RaiseAndSetIfChanged(ref selectedCategoriesDisplay, value);
    }

    public string SelectedFolderDisplay
    {
        get => selectedFolderDisplay;
        set => this.RaiseAndSetIfChanged(ref selectedFolderDisplay, value);
    }

    public DBReturnDTO PublishResult
    {
        get => publishResult;
        set => this.RaiseAndSetIfChanged(ref publishResult, value);
    }

    public bool IsBusyPublishing
    {
        get => isBusyPublishing;
        set => this.RaiseAndSetIfChanged(ref isBusyPublishing, value);
    }

    public string PostPublishPreviewUrl
    {
        get => postPublishPreviewUrl;
        set => this.RaiseAndSetIfChanged(ref postPublishPreviewUrl, value);
    }

    public bool? PostPublishPreviewDismiss
    {
        get => postPublishPreviewDismiss;
        set => this.RaiseAndSetIfChanged(ref postPublishPreviewDismiss, value);
    }

    public FocusPoint SelectedFocusPoint
    {
        get => selectedFocusPoint;
        set => this.RaiseAndSetIfChanged(ref selectedFocusPoint, value);
    }

    /// <summary>
    /// Must be set before GetClubCMSNewsInfo or Publish runs, because both read its ClubCMSUrl.
    /// </summary>
    public PersonClubAssignmentDTO Club { get; set; }

    public string DeleteEmptyNewsItemText =>
        "Dette udkast har intet indhold.\r\n\r\nVil du slette eller gemme det til senere redigering?";

    public string ImageSelectionViewTitle => "Nyhedsbillede";

    public (string top, string bottom) ImageSelectionTopInfoText => (
        "Vælg et billede fra biblioteket, eller tag et nyt med kameraet.",
        "Anfør en eventuel billedtekst og tryk derefter på pil tilbage for at fortsætte redigering af nyheden.");

    public string SaveEmptyDraftMessage =>
        "Dette udkast har intet indhold.\r\nVil du stadig gemme det?";

    public string SaveDraftSuccessToastText => "Udkastet blev gemt";
    public string SaveDraftFailureToastText => "Udkastet blev IKKE gemt!";
    public string PublishBlockedDialogCaption => "Udgivelse afvist";
    public string PublishFailureText => "Pokkers! Der skete en fejl ved udgivelsen.\r\n\r\nPrøv igen lidt senere.";

    public string LeadTextDescription => "Denne tekst vises under overskriften på topnyheden.";
    public string ImageTextDescription => "Denne tekst vises nederst på selve billedet.";
    public string AuthorDescription => "Vises sammen med datoen, under billedet på en nyhed.";
    public string CategoryDescription => "Bruges til emneinddeling af nyheder";


    public ReactiveCommand<Unit, CMSNewsInfoDTO> GetClubCMSNewsInfo { get; private set; }

    public ReactiveCommand<Unit, DBReturnDTO> SaveWorkingItem { get; private set; }

    public ReactiveCommand<Unit, DBReturnDTO> Publish { get; private set; }


    private async Task<CMSNewsInfoDTO> GetClubCMSNewsInfoImpl()
    {
        try
        {
            NewsInfo = await ServiceAPI.ClubCMS.GetClubCMSNewsInfo(Username, Club.ClubCMSUrl);
            // Order matters: the flags are restored from the draft first, so the display built
            // next reflects them.
            UpdateSelectedCategoriesStateFromAvailable();
            UpdateSelectedCategoriesDisplay();
            // The folder display is restored only for a draft with a positive FolderId; if that ID
            // is not among the loaded folders, the display keeps its previous text. Example:
            // FolderId 7 with folders {3, 7} shows folder 7's name, while FolderId 0 shows the
            // placeholder.
            if (WorkingItem is { FolderId: > 0 } &&
                NewsInfo is not null &&
                NewsInfo.Folders.NotNullAndAny())
            {
                // SingleOrDefault throws if two folders share the ID, and the catch below turns
                // that into a null result.
                var representingFolder = NewsInfo.Folders.SingleOrDefault(x => x.Id == WorkingItem.FolderId);
                if (representingFolder is not null)
                {
                    SelectedFolderDisplay = representingFolder.Name;
                }
            }
            else
            {
                SelectedFolderDisplay = "Vælg placering";
            }

            return NewsInfo;
        }
        catch
        {
            // Any failure is swallowed and the command emits null; NewsInfo may already have been
            // replaced by then.
            return null;
        }
    }

    /// <summary>
    /// Categories are rebuilt from the selected flags on each save; a save before NewsInfo loads
    /// keeps the draft's stored categories.
    /// </summary>
    private async Task<DBReturnDTO> SaveWorkingItemImpl()
    {
        try
        {
            await Task.Delay(1);
            var categoryIDs = new List<int>();
            // An empty selection is stored as null, not as an empty array: selected IDs 4 and 9
            // give [4, 9], and none selected gives null.
            if (newsInfo is not null &&
                newsInfo.Categories.NotNullAndAny())
            {
                NewsInfo.Categories.Where(x => x.IsSelected)
                    .ForEach(x => categoryIDs.Add(x.Id));
                WorkingItem.Categories = categoryIDs.Any() ? categoryIDs.ToArray() : null;
            }

            UpdateSelectedCategoriesDisplay();
            return AppFileAPI.ClubCMS.SaveNewsDraft(workingItem);
        }
        catch (Exception ex)
        {
            // Failures come back as a DBReturnDTO built from the exception, so callers check the
            // result rather than the command's error stream.
            return DBReturnDTO.FromException(ex);
        }
    }

    private async Task<DBReturnDTO> PublishImpl()
    {
        try
        {
            // Each blocked case shows an alert and returns null without touching PublishResult.
            if (workingItem.Headline.NullOrEmpty())
            {
                RxInteraction.Command.ShowAlertDialog(
                    "Nyheden kan ikke udgives da der mangler en overskrift.",
                    PublishBlockedDialogCaption, TXT.Get("ok"));
                return null;
            }

            if (workingItem.FolderId == 0)
            {
                RxInteraction.Command.ShowAlertDialog(
                    "Nyheden kan ikke udgives da der mangler at blive valgt en placering.",
                    PublishBlockedDialogCaption, TXT.Get("ok"));
                return null;
            }

            // Cancelling also returns null, and nothing has been sent yet.
            var confirmation = await RxInteraction.Command.AwaitConfirmationDialog(
                "BEMÆRK: Efter nyheden er udgivet vil det ikke længere være muligt at redigere den fra denne enhed.\r\n\r\nRedigering skal herefter foretages fra Klub-CMS",
                "Udgiv nyheden?", RxInteraction.Command.ConfirmOption("Udgiv"),
                RxInteraction.Command.CancelOption());
            if (!confirmation.IsPositive())
            {
                return null;
            }

            // The spinner is dismissed right after the call and again in the catch, so it does not
            // stay up when the call throws.
            ShowHudSpinner("Udgiver...");
            // Needs NewsInfo loaded for CMSUserId; the image is uploaded under the draft's Guid
            // with a .jpg suffix.
            var result = await ServiceAPI.ClubCMS.InsertClubCMSNews(
                workingItem.Headline,
                workingItem.LeadText,
                workingItem.Content,
                workingItem.ImageText,
                workingItem.Author,
                workingItem.FolderId,
                newsInfo.CMSUserId,
                workingItem.UploadImage,
                workingItem.Guid + ".jpg",
                workingItem.Categories,
                Club.ClubCMSUrl,
                workingItem.ImageAnchor);
            DismissHud();
            if (result.IsSuccess)
            {
                // Local-time ticks mark the draft as published. The re-save also rebuilds its
                // categories from the current flags, and its own result is ignored.
                workingItem.PublishedDateTime = DateTime.Now.Ticks;
                await SaveWorkingItemImpl();
                // The follow-up dialog appears only when the service returned an http address as
                // data, and it uses the service message as its text.
                if (result.HasData && result.Data.IsHttp())
                {
                    // Give user optionality to view the created news in a browser.
                    var openExistingConfirmation = await RxInteraction.Command.AwaitConfirmationDialog(
                        result.Message, "Nyhed udgivet!",
                        new RxInteraction.Command
                            { CommandName = TXT.Get("show", "the_news_item"), CommandRecoveryOption = RxInteraction.Command.RecoveryOption.Confirm },
                        new RxInteraction.Command { CommandName = TXT.Get("ok"), CommandRecoveryOption = RxInteraction.Command.RecoveryOption.Cancel });
                    if (openExistingConfirmation.IsPositive())
                    {
                        PostPublishPreviewUrl = result.Data;
                    }
                    else
                    {
                        // Set and then cleared at once: RaiseAndSetIfChanged only notifies on a
                        // change, so going back to null lets a later dismissal notify again.
                        PostPublishPreviewDismiss = true;
                        PostPublishPreviewDismiss = null;
                    }
                }
            }
            else
            {
                // Service response errors get the generic failure text; other failures show the
                // message carried in the result.
                var message = result.LocalException is ServiceResponseException
                    ? PublishFailureText
                    : result.Message;
                ShowAlertDialog(message, TXT.Get("error"), TXT.Get("ok"));
            }

            PublishResult = result;
        }
        catch (Exception ex)
        {
            DismissHud();
            // An exception from the dialogs or the service call ends here, with a result built
            // from it.
            PublishResult = DBReturnDTO.FromException(ex);
        }

        return PublishResult;
    }

    /// <summary>
    /// Joins the names of the selected categories with ", " in collection order, so A and C
    /// selected out of A, B, C gives "A, C". With nothing selected or no categories loaded, it
    /// shows the placeholder.
    /// </summary>
    public void UpdateSelectedCategoriesDisplay()
    {
        var text = "";
        if (NewsInfo is not null &&
            NewsInfo.Categories.NotNullAndAny())
        {
            //Assumption-> An impacted category cannot occur more than once in the overall collection
            var selected = NewsInfo.Categories.Where(x => x.IsSelected);
            selected.ForEach(x =>
            {
                text += x.Name;
                // Every item except the last is followed by the separator.
                if (x != selected.Last())
                {
                    text += ", ";
                }
            });
        }

        if (text.HasVisibleCharacters())
        {
            SelectedCategoriesDisplay = text;
        }
        else
        {
            SelectedCategoriesDisplay = "Vælg emneord";
        }
    }

    private void UpdateSelectedCategoriesStateFromAvailable()
    {
        // Only ever sets flags to true, so flags already set on the loaded categories are kept,
        // and draft IDs missing from them are ignored.
        if (WorkingItem is not null &&
            WorkingItem.Categories.NotNullAndAny() &&
            NewsInfo is not null &&
            NewsInfo.Categories.NotNullAndAny())
        {
            // Flag selected the categories appropriately
            WorkingItem.Categories.ForEach(x =>
            {
                // A category ID that appears twice in NewsInfo makes SingleOrDefault throw.
                var inImpactSet = NewsInfo.Categories.SingleOrDefault(y => y.Id == x);
                if (inImpactSet is not null)
                {
                    inImpactSet.IsSelected = true;
                }
            });
        }
    }

    /// <summary>
    /// Preselects the draft's current folder; FindIndex gives -1 when FolderId matches none, for
    /// example a new draft with FolderId 0.
    /// </summary>
    public void PickFolder()
    {
        var items = new List<PickerSheetListItemModel>();
        if (NewsInfo is null ||
            NewsInfo.Folders.NullOrEmpty())
        {
            ShowAlertDialog("Ingen mapper tilgængelige", TXT.Info, TXT.Ok);
            return;
        }

        var folders = NewsInfo.Folders;
        folders.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    // Choosing a folder writes its ID to the draft at once, unlike categories,
                    // which reach the draft only on save; the folder's IsSelected flag is toggled
                    // rather than set exclusively.
                    var folder = (CMSNewsFolderDTO)((ListItemModel)a).Payload;
                    folder.IsSelected = !folder.IsSelected;
                    workingItem.FolderId = folder.Id;
                    SelectedFolderDisplay = folder.Name;
                }
            });
        });

        RequestPickerSheet(TXT.Get("pick", "folder"), items.ToArray(), Array.FindIndex(folders.ToArray(), x => x.Id == workingItem.FolderId));
    }

    /// <summary>
    /// Each pick toggles one category's flag and refreshes the display, so several can be selected;
    /// the picker opens at the first selected category, or at -1 if none is selected.
    /// </summary>
    public void PickCategory()
    {
        var items = new List<PickerSheetListItemModel>();
        // Needs NewsInfo loaded, as in PickFolder.
        if (NewsInfo is null ||
            NewsInfo.Categories.NullOrEmpty())
        {
            ShowAlertDialog("Ingen emneord tilgængelige", TXT.Info, TXT.Ok);
            return;
        }

        var cats = NewsInfo.Categories;
        cats.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = (a) =>
                {
                    var category = (CMSNewsCategoryDTO)((ListItemModel)a).Payload;
                    category.IsSelected = !category.IsSelected;
                    UpdateSelectedCategoriesDisplay();
                }
            });
        });

        RequestPickerSheet(TXT.Get("pick", "team"), items.ToArray(), Array.FindIndex(cats.ToArray(), x => x.IsSelected));
    }

    /// <summary>
    /// Requires SelectedFocusPoint to be set, normally by InitSelectedFocusPoint, because the
    /// preselect lookup reads its Position.
    /// </summary>
    public void PickFocusPoint()
    {
        var items = new List<PickerSheetListItemModel>();
        var focusPoints = FocusPointItems;
        focusPoints.ForEach(x =>
        {
            items.Add(new PickerSheetListItemModel()
            {
                Title = x.Name,
                Payload = x,
                ItemSelected = a =>
                {
                    var listItem = (ListItemModel)a;
                    SelectedFocusPoint = (FocusPoint)listItem.Payload;
                    // The pick is written to the draft straight away.
                    WorkingItem.ImageAnchor = SelectedFocusPoint.Position;
                }
            });
        });
        RequestPickerSheet(TXT.Get("pick", "imageFocusPoint"), items.ToArray(),
            Array.FindIndex(focusPoints, x => x.Position == SelectedFocusPoint.Position));
    }

    public void InitSelectedFocusPoint()
    {
        // Leaves SelectedFocusPoint null when the draft's anchor matches none of the three items.
        SelectedFocusPoint = FocusPointItems.FirstOrDefault(x => x.Position == WorkingItem.ImageAnchor);
    }
}
