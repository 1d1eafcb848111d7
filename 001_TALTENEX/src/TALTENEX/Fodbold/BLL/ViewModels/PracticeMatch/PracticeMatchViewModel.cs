/*
 * View model for the practice-match wishes screen. It reads the local user and person IDs once at
 * construction, fetches that user's wish list from PracticeMatchAPI on the first resume, and
 * publishes it through the change-notifying Wishes property. The page header tiles (a floating
 * header with a create button, a two-item tab bar and a content header) are built once and cached
 * in PageHeaderItems. The create button pushes an editor page and reloads the list when the editor
 * finishes and asks for a refresh. Static helpers give the view its status and empty-list texts.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Extensions;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.ControlConfiguration;

#endregion

namespace TALTENEX.Fodbold.BLL.ViewModels.PracticeMatch;

public class PracticeMatchViewModel : ViewModelBase
{
    /// <summary>
    /// Null until the first fetch; the first-resume check treats null and empty alike as not
    /// loaded.
    /// </summary>
    private List<PracticeMatchWish> _wishes = null;
    private int _userId;
    private decimal _personId;

    #region Public props

    public List<PracticeMatchWish> Wishes
    {
        get => _wishes;
        set => this.RaiseAndSetIfChanged(ref _wishes, value);
    }

    public int UserId => _userId;

    public decimal PersonId => _personId;

    #endregion

    #region Construct

    public PracticeMatchViewModel()
    {
        AnalyticsTrackingSegment = TrackingAppSegment.TK;
        // Both IDs are captured only here, so the fetches below keep using the user who was signed
        // in when the view model was created.
        _userId = AuthorizationUtils.LocalUser.UserID;
        _personId = AuthorizationUtils.LocalPerson.ID;
    }

    #endregion

    #region Lifecycle

    /// <summary>
    /// A fetch happens only on the first resume and only when no wishes are loaded yet; later
    /// resumes keep the current list. The header is initialised after the fetch returns, just
    /// before Wishes is assigned.
    /// </summary>
    public override async void OnAssociatedViewResume(bool firstResume)
    {
        base.OnAssociatedViewResume(firstResume);

        if (firstResume && _wishes.NullOrEmpty())
        {
            ShowHudSpinner();

            var wishes = await PracticeMatchAPI.GetList(_userId);

            DismissHud();

            InitPageHeaderItems();

            Wishes = wishes;
        }
    }

    #endregion

    #region Initation

    protected override void InitPageHeaderItems()
    {
        // Returning early keeps the header built only once, so repeated calls reuse the cached
        // tiles.
        if (PageHeaderItems != null)
            return;

        var topContent = new List<TileModel>();

        // If building a tile throws, the error is logged and the tiles added so far are still
        // assigned below, which can leave a partial header.
        try
        {
            topContent.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(),
                Extras = new PageHeaderConfiguration
                {
                    Title = TXT.Get("friendly_matches"),
                    ChildControlConfigurations = new List<IControlConfiguration>
                    {
                        new ButtonGroupConfiguration(ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                            AlreTor.BLL.Orientation.Horizontal, ButtonGroupConfiguration.Separator.All,
                            new ButtonConfiguration().SetText(TXT.Get("matchpractice_create_match"))
                                .SetIconBundleResource("PracticeMatchAdd_80")
                                .SetTintColor(StyleManager.AppColor.FootballBlack.ColorInfo).SetAction(() =>
                                {
                                    var request =
                                        new AppPageManager.EditPageRequest<PracticeMatchWish>(
                                            nameof(PageIdentifier.PracticeMatchWishEditorPage),
                                            PagePresentationMode.Push);
                                    RequestPage(request);
                                    // The callback is attached after the page request. It reloads
                                    // only when the editor sets RefreshPageOnEditFinished, and it
                                    // first waits 500 ms.
                                    request.EditFinished = async () =>
                                    {
                                        if (request.RefreshPageOnEditFinished)
                                        {
                                            await Task.Delay(500);
                                            ReloadWishes();
                                        }
                                    };
                                }))
                    }
                }
            });

            var tabBarConfiguration = new TabBarConfiguration();

            // Each tab item forwards its click to tabBarConfiguration.ItemClicked. The lambda
            // reads that member at click time, so whichever handler is attached by then is the one
            // invoked.
            var items = new List<AlreTor.BLL.MenuControl.SSMenuControlItemModel>
            {
                new AlreTor.BLL.MenuControl.SSMenuControlItemModel().ConfigureTabBarItem("Checkmark_80", "Godkendt",
                     item => tabBarConfiguration.ItemClicked.Invoke(item)),

                new AlreTor.BLL.MenuControl.SSMenuControlItemModel().ConfigureTabBarItem("Waiting_80", "Afventer",
                     item => tabBarConfiguration.ItemClicked.Invoke(item)),
            };

            tabBarConfiguration.ItemModels =
                items.SetIndexes().ToArray();

            topContent.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.TabBar.ToString(),
                Extras = tabBarConfiguration
            });

            topContent.Add(new TileModel
            {
                CellIdentifier = TileIdentifier.ContentViewHeader.ToString(),
                CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo
            });
        }
        catch (Exception e)
        {
            e.WriteToConsole();
        }

        PageHeaderItems = topContent;
    }

    public override void InitContextMenu()
    {
        // A single help entry that requests the PracticeMatchHelp content.
        var items = new List<ContextMenuViewModel.ItemViewModel>
        {
            new()
            {
                Title = TXT.Get("help"),
                Icon = IconType.Help_Outline,
                SelectAction = () => { RequestHelpContent("PracticeMatchHelp"); }
            }
        };

        ContextMenuItems = items;
    }

    #endregion Initiation

    /// <summary>
    /// Refetches unconditionally, unlike the first-resume load. On failure the spinner is dismissed
    /// and Wishes keeps its previous value.
    /// </summary>
    public async void ReloadWishes()
    {
        try
        {
            ShowHudSpinner();

            var wishes = await PracticeMatchAPI.GetList(_userId);

            DismissHud();

            Wishes = wishes;
        }
        catch
        {
            DismissHud();
        }
    }

    /// <summary>
    /// Approved wishes use the shared approved text; every other wish shows the pending
    /// club-approval text.
    /// </summary>
    public static string GetWishItemStatusText(PracticeMatchWish wish)
    {
        if (wish.IsApproved)
            return TXT.Approved;

        return "Afventer klubgodkendelse";
    }

    /// <summary>
    /// Maps each list type to its empty-state message. Any other value gets the generic message.
    /// </summary>
    public static string GetNoDataDescriptionForList(PracticeMatchListType type)
    {
        return type switch
        {
            PracticeMatchListType.Approved => "Ingen godkendte kampe at vise",
            PracticeMatchListType.Pending => "Ingen afventende kampe at vise",
            _ => "Ingen kampe at vise",
        };
    }
}
