/*
 * Lists the user's favorite teams as a pager child and lets them be reordered, deleted or opened.
 * While resumed, a message-bus listener for "SetTableEditable" turns the current favorites into
 * sortable items and pushes an editor. The editor's close and delete callbacks write the new order
 * back and run the view model's commands. On pause the listener is dropped, and on resume it is
 * added again. Tapping a team opens its pool page, but an archived team instead gets a picker
 * sheet with three actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using static TALTENEX.Fodbold.BLL.Lib;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ViewModels.Sortable;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using TALTENEX.Fodbold.Droid.AppUI.Pool;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using Java.Lang;
using Microsoft.Maui.Graphics;
using Newtonsoft.Json;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using StringExtensions = AlreTor.BLL.StringExtensions;
using Console = System.Console;
using Exception = System.Exception;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.Droid.AppUI.SortableList;

namespace TALTENEX.Fodbold.Droid.AppUI.Favorites;

public class FavoritesTeamFragment : FragmentBase, IViewFor<FavoritesTeamViewModel>
{
    public new FavoritesTeamViewModel ViewModel { get => (FavoritesTeamViewModel)BaseViewModel; set => BaseViewModel = value; }

    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (FavoritesTeamViewModel)value; }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // Each message on this contract builds a fresh snapshot of FavoriteTeams and pushes a new
        // sortable editor.
        valueObservables.Add(
            MessageBus.Current.Listen<bool>("SetTableEditable")
            .ObserveOn(SynchronizationContext.Current)
            .Subscribe(visible =>
            {
                List<SortableItem> items = [];

                ViewModel.FavoriteTeams.ForEach(item =>
                {
                    // Details hold the row name, with the pool name in parentheses when both are
                    // visible, for example "R (P)". With only a row name, that name is used alone.
                    // A season line is appended whenever TournamentSeason is visible.
                    List<string> details = [];
                    if (item.PoolName.HasVisibleCharacters() && item.RowName.HasVisibleCharacters())
                    {
                        details.Add(item.RowName + (item.PoolName.HasVisibleCharacters() ? $" ({item.PoolName})" : ""));
                    }
                    else if (item.RowName.HasVisibleCharacters())
                    {
                        details.Add(item.RowName ?? "");
                    }
                    if (item.TournamentSeason.HasVisibleCharacters())
                    {
                        details.Add(item.RowName.HasVisibleCharacters() ? $"Sæson {item.TournamentSeason}" : $"Sæson {item.TournamentSeason}");
                    }
                    

                    // The original UserTeam rides along as Payload so OnClose can cast it back. A
                    // missing Priority becomes 0.
                    items.Add(new SortableItem
                    {
                        Id = item.Id,
                        Title = item.TeamName,
                        TitleFontSize = StyleManager.AppFont.Body.Size,
                        Details = details,
                        DetailsFontSize = StyleManager.AppFont.BodySmall.Size,
                        LeftImage = new ImageReference(item.ClubImageUrl, ImageReference.ReferenceType.RemoteUrl),
                        LeftImageSize = 30,
                        Priority = item.Priority ?? 0,
                        Payload = item
                    });
                });

                new SortableListFragment()
                {
                    Title = "Rediger",
                    Summary = "Her kan du sortere og fjerne favoritter.\nSwipe til højre på et hold for at slette.",
                    Items = items,

                    OnClose = sortedItems =>
                    {
                        // The order from the editor replaces FavoriteTeams before
                        // UpdateRowPriority runs. ReactiveCommand.Execute returns a lazy
                        // observable, so Subscribe is what actually starts it.
                        List<UserTeam> teams = [.. sortedItems.Select(x => (UserTeam)x.Payload)];

                        ViewModel.FavoriteTeams = teams;
                        ViewModel.UpdateRowPriority.Execute().Subscribe();
                    },

                    OnDelete = teamId =>
                    {
                        // Receives the Id of the swiped team and runs DeleteTeam with it.
                        ViewModel.DeleteTeam.Execute(teamId).Subscribe();
                    },
                }
                .Push();

            }));

    }


    /// <summary>
    /// Runs as a pager child on a gray background with only the flat list feature, and creates its
    /// view model right away.
    /// </summary>
    public FavoritesTeamFragment()
    {
        Mode = PageMode.PagerChild;

        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

        UIFeatures = [
            UIFeature.FlatListView
        ];

        ViewModel = new FavoritesTeamViewModel();

    }

    /// <summary>
    /// Builds the list before asking the view model to load data.
    /// </summary>
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        InitView();
        ViewModel.GetData();
    }

    /// <summary>
    /// Pairs with OnResume, so the message-bus listener is removed while paused and rebuilt on
    /// return.
    /// </summary>
    public override void OnPause()
    {
        base.OnPause();
        UnsubscribeValueObservables();
    }

    public override void OnResume()
    {
        base.OnResume();
        SetupRXValueObservables();
    }



    private void InitView()
    {
        

        // Converts the row reported by the factory into an IndexPath for the view model's
        // selection.
        RecyclerView = RecyclerViewFactory.Add(
            SafeView,
            indexPath =>
            {
                ViewModel.SelectedListIndexPath = IndexPath.FromRow(indexPath);
                
            },
            UIFeatures);

    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        object payload = listItem.Payload;

        if (payload is UserTeam selectedItem)
        {
            // Archived teams get a sheet offering the club page, the team's match program in its
            // pool, or removal of the favorite.
            if (selectedItem.IsArchived)
            {
                ViewModel.RequestPickerSheet(TXT.Get("inactive_row"), [
                    new PickerSheetListItemModel {
                        Title = TXT.Get("inactive_row_picker_new_season"),
                        LeftSideImage = new ImageReference(
                            selectedItem.ClubImageUrl,
                            ImageReference.ReferenceType.RemoteUrl,
                            placeholderImageResource: AppResources.GetClubLogoDummyImageResName()),
                        LeftIconAlpha = 0.85f,
                        ItemSelected = item => new ClubFragment(selectedItem.ClubId).Push()
                    },
                     new PickerSheetListItemModel {
                        Title = TXT.Get("inactive_row_picker_match_program"),
                        LeftSideImage = new ImageReference("Result_80", ImageReference.ReferenceType.EmbeddedResource, fgColor: StyleManager.AppColor.FootballBlack.ColorInfo),
                        LeftIconAlpha = 0.85f,
                        ItemSelected = item => new PoolFragment(new RowPoolTeamModel(selectedItem.RowId, selectedItem.PoolId, selectedItem.TeamId), targetPage: PoolViewModel.PageNodeFlag.MatchProgramTeam).Push()
                    },
                     new PickerSheetListItemModel {
                        Title = TXT.Get("inactive_row_picker_remove_team"),
                        LeftSideImage = new ImageReference("RecycleBin_80", ImageReference.ReferenceType.EmbeddedResource, fgColor: StyleManager.AppColor.TaltenexRed.ColorInfo),
                        LeftIconAlpha = 0.85f,
                        ItemSelected = item =>
                        {
                            ViewModel.DeleteTeam.Execute(selectedItem.Id).Subscribe();
                        }
                    },
                ], -1);
                // Returning here keeps an archived team from also opening the pool page below.
                return;
            }
            
        
            // Active teams open their pool page directly from the row, pool and team ids.
            new PoolFragment(new RowPoolTeamModel(selectedItem.RowId, selectedItem.PoolId, selectedItem.TeamId)).Push();

        }


    }


}
