/*
 * A view model for composing a club CMS news item. It loads the club's CMS news info (categories,
 * folders, CMS user id) for the logged-in user and syncs it with the draft held in WorkingItem.
 * Folder, category and focus-point pickers build sheet items whose callbacks change the draft or
 * the shared category DTOs, and they refresh the display strings. Saving turns the selected
 * categories back into IDs and writes the draft to file. Publishing checks the headline and
 * folder, asks for confirmation, sends the item to the CMS service, stamps the publish time, saves
 * again and can offer a preview. Club and WorkingItem must be assigned before the commands run.
 */
using Android.Net;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.ViewModels;
using Newtonsoft.Json;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using AlreTor.BLL;
using AlreTor.BLL.DAL.Remote.Service;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.RxUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.DAL.FileIO;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
  public class ClubCMSComposerViewModel : ViewModelBase
  {
    CMSNewsInfoDTO _newsInfo;
    ClubCMSNewsModel _workingItem;
    string _selectedCategoriesDisplay;
    string _selectedFolderDisplay;
    DBReturnDTO _publishResult;
    bool _isBusyPublishing;
    string _postPublishPreviewUrl;
    /// <summary>
    /// Nullable so PublishImpl can pulse it: true and then null gives two change notifications per
    /// dismissal.
    /// </summary>
    bool? _postPublishPreviewDismiss;
    FocusPoint _selectedFocusPoint;


    /// <summary>
    /// Supplies ClubCMSUrl to both the news-info fetch and the publish call. It raises no change
    /// notification.
    /// </summary>
    public PersonClubAssignmentDTO Club { get; set; }

    public CMSNewsInfoDTO NewsInfo
    {
      get => _newsInfo;
      set => this.RaiseAndSetIfChanged(ref _newsInfo, value);
    }

    public ClubCMSNewsModel WorkingItem
    {
      get => _workingItem;
      set => this.RaiseAndSetIfChanged(ref _workingItem, value);
    }

    public string SelectedCategoriesDisplay
    {
      get => _selectedCategoriesDisplay;
      set => this.RaiseAndSetIfChanged(ref _selectedCategoriesDisplay, value);
    }

    public string SelectedFolderDisplay
    {
      get => _selectedFolderDisplay;
      set => this.RaiseAndSetIfChanged(ref _selectedFolderDisplay, value);
    }

    /// <summary>
    /// Fixed Danish texts that the views bind to directly. Only the button and caption keys go
    /// through TXT.
    /// </summary>
    public string DeleteEmptyNewsItemText => $"Dette udkast har intet indhold.\r\n\r\nVil du slette eller gemme det til senere redigering?";

    public string ImageSelectionViewTitle => $"Nyhedsbillede";

    public (string topText, string bottomText) ImageSelectionTopInfoText => ($"Vælg et billede fra biblioteket, eller tag et nyt med kameraet.", $"Anfør en eventuel billedtekst og tryk derefter på pil tilbage for at fortsætte redigering af nyheden.");

    public string SaveEmptyDraftMessage => $"Dette udkast har intet indhold.\r\nVil du stadig gemme det?";

    public string SaveDraftSuccessToastText => $"Udkastet blev gemt";
    
    public string SaveDraftFailureToastText => $"Udkastet blev IKKE gemt!";

    public string PublishBlockedDialogCaption => $"Udgivelse afvist";
    
    public string PublishFailureText => $"Pokkers! Der skete en fejl ved udgivelsen.\r\n\r\nPrøv igen lidt senere.";

    public string LeadTextDescription => $"Denne tekst vises under overskriften på topnyheden.";

    public string ImageTextDescription => $"Denne tekst vises nederst på selve billedet.";

    public string AuthorDescription => $"Vises sammen med datoen, under billedet på en nyhed.";

    public string CategoryDescription => $"Bruges til emneinddeling af nyheder";

    public DBReturnDTO PublishResult
    {
      get => _publishResult;
      set => this.RaiseAndSetIfChanged(ref _publishResult, value);
    }

    public bool IsBusyPublishing
    {
      get => _isBusyPublishing;
      set => this.RaiseAndSetIfChanged(ref _isBusyPublishing, value);
    }

    public string PostPublishPreviewUrl
    {
      get => _postPublishPreviewUrl;
      set => this.RaiseAndSetIfChanged(ref _postPublishPreviewUrl, value);
    }

    public bool? PostPublishPreviewDismiss
    {
      get => _postPublishPreviewDismiss;
      set => this.RaiseAndSetIfChanged(ref _postPublishPreviewDismiss, value);
    }

    // Whether editing is going on or not
    public bool IsEdit { get; set; } = false;

    /// <summary>
    /// These are expression-bodied, so each read of a command property creates a new
    /// ReactiveCommand. Subscribe to and execute the same instance. The cancellation token is
    /// ignored.
    /// </summary>
    public ReactiveCommand<Unit, CMSNewsInfoDTO> GetClubCMSNewsInfo => ReactiveCommand.CreateFromTask(cancelToken => GetClubCMSNewsInfoImpl());

    public ReactiveCommand<Unit, DBReturnDTO> SaveWorkingItem => ReactiveCommand.CreateFromTask(cancelToken => SaveWorkingItemImpl());

    public ReactiveCommand<Unit, DBReturnDTO> Publish => ReactiveCommand.CreateFromTask(cancelToken => PublishImpl());
    
    /// <summary>
    /// Position is the value matched against WorkingItem.ImageAnchor. Name is the picker title.
    /// Value is not read in this class.
    /// </summary>
    public FocusPoint[] FocusPointItems = new[]
    {
        new FocusPoint { Position = AlreTor.BLL.ImageAnchor.Top, Name = "Top", Value = "top" },
        new FocusPoint { Position = AlreTor.BLL.ImageAnchor.Center, Name = "Center", Value = "center" },
        new FocusPoint { Position = AlreTor.BLL.ImageAnchor.Bottom, Name = "Bund", Value = "bottom" }
    };

    public FocusPoint SelectedFocusPoint
    {
        get => _selectedFocusPoint;
        set => this.RaiseAndSetIfChanged(ref _selectedFocusPoint, value);
    }
    
    public float ImageProportion = 0.506F;

    /// <summary>
    /// Tags the screen with the CMS segment and switches screen tracking to manual, so screens are
    /// recorded through calls such as TrackAnalyticsScreen in AnalyticsTrackImageOpen.
    /// </summary>
    public ClubCMSComposerViewModel()
    {
      AnalyticsTrackingSegment = TrackingAppSegment.CMS;

      AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
    }

    // Impl
    private async Task<CMSNewsInfoDTO> GetClubCMSNewsInfoImpl()
    {
      // The order matters: NewsInfo must be assigned before the category state and display are
      // rebuilt from it. Any exception, such as a null Club, returns null, but NewsInfo may
      // already hold the fetched value. When the draft has a FolderId above zero that matches no
      // folder, SelectedFolderDisplay keeps its previous text. The placeholder is used only on the
      // else branch.
      try
      {
        // FETCH CLUB CMS NEWS INFO
        NewsInfo = await ServiceAPI.ClubCMS.GetClubCMSNewsInfo(AuthorizationUtils.LocalUser.Username, Club.ClubCMSUrl);

        // UPDATE SELECTED CATEGORY ITEMS FROM AVAILABLE LIST
        UpdateSelectedCategoriesStateFromAvailable();

        // UPDATE SELECTED CATEGORY DISPLAY
        UpdateSelectedCategoriesDisplay();
        
        // UPDATE SELECTED FOLDER DISPLAY
        if (WorkingItem != null && WorkingItem.FolderId > 0 && NewsInfo != null && NewsInfo.Folders.NotNullAndAny())
        {
          // SingleOrDefault throws if two folders share an Id. The catch below then makes the
          // command return null.
          var selectedFolder = NewsInfo.Folders.SingleOrDefault(x => x.Id == WorkingItem.FolderId);

          if (selectedFolder != null)
          {
            SelectedFolderDisplay = selectedFolder.Name; 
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
        return null;
      }
    }

    /// <summary>
    /// Only checked categories become IDs. For example, with available Ids 3, 5 and 8 and only 3
    /// and 8 checked, WorkingItem.Categories becomes [3, 8]. With none checked it becomes null.
    /// When NewsInfo or its categories are missing, the stored IDs are left as they are. The draft
    /// is then written through AppFileAPI, and any exception is wrapped by
    /// DBReturnDTO.FromException instead of thrown.
    /// </summary>
    private async Task<DBReturnDTO> SaveWorkingItemImpl()
    {
      try
      {
        // Forces the rest of the method to run as a continuation after an await.
        await Task.Delay(1); // needed, so as not to block thread


        // PREPARE CATEGORIES
        List<int> categoryIDs = new List<int>();

        // Loop selected
        if (NewsInfo != null && NewsInfo.Categories.NotNullAndAny())
        {
          // Convert checked categories to Ids to be sent to API on update and save
          NewsInfo.Categories.Where(x => x.IsSelected).ForEach(x => categoryIDs.Add(x.Id));

          // ASSIGN WORKING ITEM PROP-VALUES (kept as stored while NewsInfo is missing)
          WorkingItem.Categories = categoryIDs.Any() ? categoryIDs.ToArray() : null;
        }


        // UPDATE SELECTED CATEGORY DISPLAY
        UpdateSelectedCategoriesDisplay();


        // SAVE TO FILE
        return AppFileAPI.ClubCMS.SaveNewsDraft(WorkingItem);
      }
      catch (Exception e)
      {
        return DBReturnDTO.FromException(e);
      }
    }

    /// <summary>
    /// Returns null without setting PublishResult when validation fails or the user cancels. In
    /// every other case the API result, or the wrapped exception, is stored in PublishResult and
    /// returned.
    /// </summary>
    private async Task<DBReturnDTO> PublishImpl()
    {
      try
      {
        // VALIDATE HEADLINE
        if (_workingItem.Headline.NullOrEmpty())
        {
          // The alert is not awaited, so the method returns at once while the dialog shows.
          RxInteraction.Command.ShowAlertDialog(
            message: $"Nyheden kan ikke udgives da der mangler en overskrift.",
            caption: PublishBlockedDialogCaption,
            buttonTitle: TXT.Get("ok"));
          
          return null; // Abort
        }
        
        // VALIDATE FOLDER ID
        if (_workingItem.FolderId == 0)
        {
          // A FolderId of 0 means no folder has been picked. PickFolder assigns a real Id, and the
          // fetch only treats values above zero as chosen.
          RxInteraction.Command.ShowAlertDialog(
            message: $"Nyheden kan ikke udgives da der mangler at blive valgt en placering.",
            caption: PublishBlockedDialogCaption,
            buttonTitle: TXT.Get("ok"));
          
          return null; // Abort
        }


        // CONFIRM PUBLISH
        var publishConfirmResult = await RxInteraction.Command.AwaitConfirmationDialog(
          message: $"BEMÆRK: Efter nyheden er udgivet vil det ikke længere være muligt at redigere den fra denne enhed.\r\n\r\n" +
          $"Redigering skal herefter foretages fra Klub-CMS",
          caption: $"Udgiv nyheden?",
          recoveryOption1: RxInteraction.Command.ConfirmOption("Udgiv"),
          recoveryOption2: RxInteraction.Command.CancelOption());

        // Any answer other than the positive "Udgiv" option, including dismissal, ends the publish
        // with null.
        if (publishConfirmResult.IsPositive() == false) return null; // Abort


        // UPDATE USER-STATUS: PUBLISHING
        this.ShowHudSpinner("Udgiver...");

        // cmsUserId comes from NewsInfo, so the news info must have loaded first. Otherwise the
        // exception is caught and stored in PublishResult. The image is uploaded under the draft's
        // Guid with a .jpg extension.
        var apiResult = await ServiceAPI.ClubCMS.InsertClubCMSNews(headline: _workingItem.Headline,
          leadText: _workingItem.LeadText,
          content: _workingItem.Content,
          imageText: _workingItem.ImageText,
          author: _workingItem.Author,
          folderId: _workingItem.FolderId,
          cmsUserId: _newsInfo.CMSUserId,
          base64ImageData: _workingItem.UploadImage,
          imageFileName: $"{_workingItem.Guid}.jpg",
          categoryIDs: _workingItem.Categories,
          url: Club.ClubCMSUrl,
          imageAnchor: _workingItem.ImageAnchor);

        // The spinner is dismissed before the result is inspected, whether the call succeeded or
        // not. The catch block dismisses it too, for exceptions thrown after it was shown.
        this.DismissHud();

        // UPDATE USER-STATUS: DONE
        if (apiResult.IsSuccess)
        {
          // Update published time
          _workingItem.PublishedDateTime = DateTime.Now.Ticks;

          // Soft save to freshly write last published time
          await SaveWorkingItemImpl();


          // PREVIEW?
          if (apiResult.HasData && apiResult.Data.IsHttp())
          {
            // A preview is offered only when the result carries data that IsHttp accepts. The
            // API's Message becomes the dialog body.
            var previewConfirmResult = await RxInteraction.Command.AwaitConfirmationDialog(
              message: apiResult.Message,
              caption: $"Nyhed udgivet!",
              recoveryOption1: new RxInteraction.Command
              {
                CommandName = TXT.Get("show", "the_news_item"),
                CommandRecoveryOption = RxInteraction.Command.RecoveryOption.Confirm,
              },
              recoveryOption2: new RxInteraction.Command
              {
                CommandName = TXT.Get("ok"),
                CommandRecoveryOption = RxInteraction.Command.RecoveryOption.Cancel,
              });
            
            if (previewConfirmResult.IsPositive())
            {
              // The view reacts to this URL to open the published item.
              PostPublishPreviewUrl = apiResult.Data;
            }
            else
            {
              // Setting true and then null raises two notifications. Subscribers see a dismiss
              // signal each time, even after an earlier dismissal.
              PostPublishPreviewDismiss = true;
              PostPublishPreviewDismiss = null;
            }
          }
        }
        else
        {
          // A ServiceResponseException gets the generic retry text. Any other failure shows the
          // API's own message.
          this.ShowAlertDialog(
            message: apiResult.LocalException is ServiceResponseException ? PublishFailureText : apiResult.Message,
            TXT.Get("error"),
            TXT.Get("ok"));
        }

        // PUBLISH RESULT
        PublishResult = apiResult;
      }
      catch (Exception e)
      {
        this.DismissHud();

        PublishResult = DBReturnDTO.FromException(e);
      }

      return PublishResult;
    }

    /// <summary>
    /// Joins the names of the selected categories with ", ". For example, with "Senior" and "U17"
    /// selected, the result is "Senior, U17". The separator check re-runs the filter for every
    /// item, so the last selected category gets no trailing comma. An empty or whitespace-only
    /// result falls back to the placeholder "Vælg emneord".
    /// </summary>
    public void UpdateSelectedCategoriesDisplay()
    {
      IEnumerable<CMSNewsCategoryDTO> selected;
      
      string display = "";

      if (NewsInfo != null && NewsInfo.Categories.NotNullAndAny())
      {
        // Select displayed categories and loop them
        selected = NewsInfo.Categories.Where(x => x.IsSelected);

        selected.ForEach(x =>
        {
          display += $"{x.Name}";

          // Comma-separated
          if (x != selected.Last())
          {
            display += $", ";
          }
        });
      }

      if (display.HasVisibleCharacters())
      {
        SelectedCategoriesDisplay = display;
      }
      else
      {
        SelectedCategoriesDisplay = "Vælg emneord";
      }
    }

    // When fetching WorkingItem-s, we also need to check items that was selected
    private void UpdateSelectedCategoriesStateFromAvailable()
    {
      // This only marks matches as selected and never clears a flag, so categories already
      // selected on the shared DTOs stay selected. Stored IDs missing from the available list are
      // skipped. A duplicate Id in NewsInfo makes SingleOrDefault throw, which the fetch command
      // turns into null.
      if (WorkingItem != null && WorkingItem.Categories.NotNullAndAny() && NewsInfo != null && NewsInfo.Categories.NotNullAndAny())
      {
        WorkingItem.Categories.ForEach(x =>
        {
          // Get Category with same Id as Category from WorkingItem
          var sameCategory = NewsInfo.Categories.SingleOrDefault(y => y.Id == x);

          if (sameCategory != null)
          {
            sameCategory.IsSelected = true;
          }
        });
      }
    }

    // FOLDER PICKER
    public void PickFolder()
    {
      // Each tap flips IsSelected on that folder DTO and always assigns its Id to the draft. The
      // preselected index is -1 when the draft's FolderId matches no folder, such as 0 on a new
      // draft.
      var folderPickerSheetItems = new List<PickerSheetListItemModel>();

      if (NewsInfo == null || NewsInfo.Folders.NullOrEmpty())
      {
        // Unlike PickCategory, a missing folder list is reported to the user instead of being
        // skipped silently.
        ShowAlertDialog("Ingen mapper tilgængelige", TXT.Info, TXT.Ok);

        return;
      }

      var folders = NewsInfo.Folders;

      folders.ForEach(x => folderPickerSheetItems.Add(new PickerSheetListItemModel
      {
        Title = x.Name,
        Payload = x,
        ItemSelected = (a) =>
        {
          var folder = (a as ListItemModel).Payload as CMSNewsFolderDTO;
          
          // Update state
          folder.IsSelected = !folder.IsSelected;

          // Assign Folder Id
          _workingItem.FolderId = folder.Id;

          // Show display
          SelectedFolderDisplay = folder.Name;
        }
      }));

      var currentFolderItemIndex = Array.FindIndex(folders.ToArray(), x => x.Id == _workingItem.FolderId);

      // Configure only ItemSelected-action. No need for other handlers
      RequestPickerSheet(TXT.Get("pick", "folder"), folderPickerSheetItems.ToArray(), currentFolderItemIndex);
    }

    // CATEGORY PICKER
    public void PickCategory()
    {
      // Categories allow multiple selection. Each tap flips one category and rebuilds the display
      // string. The draft's ID array is only updated on save. The preselected index is the first
      // selected category, or -1 when none is selected.
      var categoryPickerSheetItems = new List<PickerSheetListItemModel>();

      // Nothing is shown when NewsInfo or its categories are missing.
      if (NewsInfo == null || NewsInfo.Categories.NullOrEmpty())
      {
        return;
      }

      var categories = NewsInfo.Categories;

      categories.ForEach(x => categoryPickerSheetItems.Add(new PickerSheetListItemModel
      {
        Title = x.Name,
        Payload = x,
        ItemSelected = (a) =>
        {
          var category = (a as ListItemModel).Payload as CMSNewsCategoryDTO;
          
          // Update state
          category.IsSelected = !category.IsSelected;

          // Show display
          UpdateSelectedCategoriesDisplay();
        }
      }));

      var currentCategoryItemIndex = Array.FindIndex(categories.ToArray(), x => x.IsSelected);

      // Configure only ItemSelected-action. No need for other handlers
      RequestPickerSheet(TXT.Get("pick", "team"), categoryPickerSheetItems.ToArray(), currentCategoryItemIndex);
    }
    
    // FOCUS POINT PICKER
    public void PickFocusPoint()
    {
      // FindIndex reads SelectedFocusPoint.Position, so SelectedFocusPoint must be non-null first,
      // for example through InitSelectedFocusPoint. A tap stores the chosen point and copies its
      // Position to WorkingItem.ImageAnchor, which PublishImpl sends as imageAnchor.
      var focusPointPickerSheetItems = new List<PickerSheetListItemModel>();

      var focusPoints = FocusPointItems;

      focusPoints.ForEach(x => focusPointPickerSheetItems.Add(new PickerSheetListItemModel
      {
        Title = x.Name,
        Payload = x,
        ItemSelected = (a) =>
        {
          var focusPoint = (a as ListItemModel).Payload as FocusPoint;
          
          // Update state
          SelectedFocusPoint = focusPoint;

          // Assign image anchor
          WorkingItem.ImageAnchor = SelectedFocusPoint.Position;
        }
      }));

      var currentFocusPointItemIndex = Array.FindIndex(focusPoints, x => x.Position == SelectedFocusPoint.Position);

      // Configure only ItemSelected-action. No need for other handlers
      RequestPickerSheet(TXT.Get("pick", "imageFocusPoint"), focusPointPickerSheetItems.ToArray(), currentFocusPointItemIndex);
    }
    
    public void InitSelectedFocusPoint()
    {
        // Requires WorkingItem. The result is null when its ImageAnchor matches none of the three
        // entries in FocusPointItems.
        SelectedFocusPoint = FocusPointItems.FirstOrDefault(x => x.Position == WorkingItem.ImageAnchor);
    }

    // ANALYTICS
    public override string AnalyticsTrackingScreenName => IsEdit ? $"ClubCMSComposer/Edit" : $"ClubCMSComposer/Create";

    /// <summary>
    /// Sets the sub-path only for this one tracking call, then clears it so later screen tracking
    /// omits "Image".
    /// </summary>
    public void AnalyticsTrackImageOpen()
    {
      this.AnalyticsTrackingSubPath = "Image";

      this.TrackAnalyticsScreen();
      
      this.AnalyticsTrackingSubPath = "";
    }
  }

  /// <summary>
  /// Pairs an image anchor with a picker title and a string value. Only Position and Name are read
  /// in this file.
  /// </summary>
  public class FocusPoint
  {
      public AlreTor.BLL.ImageAnchor Position { get; set; }
      public string Name { get; set; }
      public string Value { get; set; }
  }
}
