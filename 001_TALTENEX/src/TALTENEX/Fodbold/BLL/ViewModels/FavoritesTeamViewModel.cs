/*
 * Loads the current user's favorite teams from the user-team service and turns them into list rows
 * for a flexible page. It also writes changes back, either by saving a new priority order or by
 * deleting a team. Each write path reloads the list afterwards through the same load method, so
 * FlatListItems and FavoriteTeams are refreshed after every change. FavoriteTeams keeps the loaded
 * teams in display order, and saving priorities reads that order, so a load that returns teams
 * must run before priorities are saved. The view resume hook reloads the data on every resume
 * after the first and records a manual analytics screen hit.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using AlreTor.BLL;
using AlreTor.BLL.Analytics;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.DAL.Remote.Service.DTO;
using AlreTor.BLL.Media;
using ReactiveUI;
using System;
using static System.AppPageManager;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class FavoritesTeamViewModel : ViewModelBase    {
        #region Backing vars
        /// <summary>
        /// Holds the teams from the last load that returned a non-empty list. It stays unchanged
        /// when a load returns nothing or fails, and it is null until such a load has happened.
        /// </summary>
        private List<UserTeam> _favoriteTeams;
        #endregion
        
        #region Binding related properties        
        public List<UserTeam> FavoriteTeams { get => _favoriteTeams; set => this.RaiseAndSetIfChanged(ref _favoriteTeams, value); }
        #endregion

        #region Commands
        /// <summary>
        /// Each read of these properties builds a new ReactiveCommand around the matching Impl
        /// method. GetFavoritTeams always yields null, because its results go to FlatListItems and
        /// FavoriteTeams instead.
        /// </summary>
        public ReactiveCommand<Unit, List<UserTeamDTO>> GetFavoritTeams => ReactiveCommand.CreateFromTask(_ => GetFavoritTeamsImpl());
        public ReactiveCommand<Unit, bool> UpdateRowPriority  => ReactiveCommand.CreateFromTask(_ => UpdateRowPriorityImpl());
        public ReactiveCommand<int, DBReturnDTO> DeleteTeam  => ReactiveCommand.CreateFromTask<int, DBReturnDTO>(DeleteTeamImpl);
        #endregion

        #region Construtor
        public FavoritesTeamViewModel()
        {
            InitAnalytics();
        }

        #endregion

        #region Command Implementations

        private async Task<List<UserTeamDTO>> GetFavoritTeamsImpl()
        {
            IsBusy = true;
            var teamList = new List<UserTeamDTO>();
            // Asks for the current user's team list with a true flag. IsBusy is cleared right
            // after the call, before the rows are built.
            var response = await ServiceAPI.UserTeam.GetListUserTeam(Lib.AppResources.GetCurrentUserID(), true);
            IsBusy = false;

            // A null response is shown as one error row. A response with a null or empty list is
            // shown as one no-favorites row and leaves FavoriteTeams untouched.
            if(response != null)
            {
                if(response.List.NullOrEmpty())
                {
                    FlatListItems = [
                        ListItemModelFactory.NoDataDescription.Item(TXT.NoFavoriteTeamsMessage),
                    ];
                }
                else
                {
                    // Wraps each team as a list item; the cast below expects each item's Data to
                    // be the UserTeam it wraps.
                    var listItemModel = ListItemModelFactory.Wrap(response.List, TileIdentifier.ListItem);

                    listItemModel.ForEach(x =>
                    {
                        var model = (UserTeam)x.Data;                        

                        var tileCellConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            DateViewTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                            CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                            UnderlyingViewModelProviderId = RuntimeID,
                            TitleFontSize = (int)StyleManager.AppFont.BodySmall.Size,
                            TitleTextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                            LeftSideImage = new ImageReference(model.ClubImageUrl, ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy"),
                            LeftSideImageLeftMargin = 20,
                            LeftSideImageInspectionTitle = model.ClubName,
                            LeftSideImageInspectionEnabled = true
                        };

                        x.Title = model.TeamName;

                        // Detail rows are added only for row, pool and season values that have
                        // visible characters, so a team with just a pool name gets one line.
                        var rows = new List<TextRow>();
                        if (model.RowName.HasVisibleCharacters()) rows.Add(new TextRow(model.RowName, (int)StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                        if (model.PoolName.HasVisibleCharacters()) rows.Add(new TextRow(model.PoolName, (int)StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));
                        if (model.TournamentSeason.HasVisibleCharacters()) rows.Add(new TextRow("Sæson "+model.TournamentSeason, (int)StyleManager.AppFont.BodySmall.Size, SystemFontWeight.Regular, StyleManager.AppColor.FootballBlack.ColorInfo));

                        x.TextDetails = rows.ToArray();

                        // A live match, which needs both ids above zero, takes priority over the
                        // archived state. For example, match 12 with pool 0 falls through to the
                        // archived check. Only teams that are neither live nor archived show a
                        // chevron.
                        if (model.LiveScoreMatchId > 0 && model.LiveScorePoolId > 0)
                        {
                            // Tapping the live icon opens the match page on its match-facts child
                            // page for this team; the ids are cast to int.
                            var liveLabel = ListItemAccessoryConfiguration.ImageButtonAccessory(new ImageReference("Live_Inverse_80", ImageReference.ReferenceType.EmbeddedResource, StyleManager.AppColor.TaltenexRed.ColorInfo), _ => RequestPage(new PageRequests.MatchPageRequest((int)model.LiveScoreMatchId, (int)model.LiveScorePoolId, model.TeamId){ChildPageIdentifier = "MatchFact"}));
                            liveLabel.ButtonIconSize = StyleManager.Dimension.Images.ButtonIconSizeXLarge;
                            x.RightAccessories = [liveLabel];
                            x.ShowChevron = false;
                        }
                        else if (model.IsArchived)
                        {
                            var inactiveLabel = ListItemAccessoryConfiguration.StatusTagAccessory(TXT.Get("inactive"), StatusStyle.Warning);
                            x.RightAccessories = [inactiveLabel];
                            x.ShowChevron = false;
                        }
                        else x.ShowChevron = true;

                        x.Extras = tileCellConfiguration;
                    });
                    
                    // Both are assigned only after every item is configured, so bindings see
                    // finished rows.
                    FavoriteTeams = response.List;
                    FlatListItems = listItemModel;
                }
            }
            else
            {
                FlatListItems = [
                        ListItemModelFactory.NoDataDescription.Item("Der skete en fejl"),
                    ];
            }

            return null;
        }

        private async Task<bool> UpdateRowPriorityImpl()
        {
            IsBusy = true;
            // Saves each team's list index as its priority, one awaited call at a time; with three
            // teams the priorities become 0, 1 and 2 in current list order. Throws if
            // FavoriteTeams was never loaded.
            for (int i = 0; i < FavoriteTeams.Count; i++)
            {
                await ServiceAPI.UserTeam.UpdatePriority(FavoriteTeams[i].Id, i);
            }
            IsBusy = false;
            // Reloads so the rows reflect the saved order; this call sets IsBusy again.
            await GetFavoritTeamsImpl();
            return true;
        }

        private async Task<DBReturnDTO> DeleteTeamImpl(int userTeamId)
        {
            IsBusy = true;
            var response = await ServiceAPI.UserTeam.DeleteUserTeam(userTeamId);
            IsBusy = false;
            // The list is reloaded whatever the delete response says, and that response is
            // returned unchanged.
            await GetFavoritTeamsImpl();
            return response;
        }
        #endregion

        #region Helpers
        public async Task GetData()
        {
           await GetFavoritTeams.Execute();
        }
        #endregion
        
        #region Flexible page management

        public override void OnAssociatedViewResume(bool firstResume)
        {
            // The first resume starts no load here. Later resumes start GetData without awaiting
            // it, so tracking and the base resume run while the load is still in flight.
            if (!firstResume) GetData();
            SetTrackingSubPath();
            base.OnAssociatedViewResume(firstResume);
        }
        #endregion

        #region Analytics
        public override string AnalyticsTrackingScreenName { get => "Favorites"; }
        /// <summary>
        /// Switches to manual screen tracking, so a screen hit is sent only when SetTrackingSubPath
        /// calls TrackAnalyticsScreen.
        /// </summary>
        private void InitAnalytics()
        {
            AnalyticsScreenTrackingMode = AnalyticsScreenTrackingModes.Manual;
            AnalyticsTrackingSegment = TrackingAppSegment.MH;
        }
        private void SetTrackingSubPath()
        {
            // The sub path is set before tracking so the hit is recorded under it.
            AnalyticsTrackingSubPath = "Teams";
            TrackAnalyticsScreen();
        }
        #endregion
    }
}
