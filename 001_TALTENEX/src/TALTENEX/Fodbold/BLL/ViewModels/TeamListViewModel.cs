/*
 * Loads the teams of one pool and turns them into list tiles for a page. The GetTeams command runs
 * GetTeamsImpl, which fetches the teams through ServiceAPI.Pool, stores them in Teams, and wraps
 * each team in a list item with a logo and a row of three buttons. Each button passes back its
 * item's row, and the handlers use that row to look up the team in the teams field. This means the
 * item order must match the list order. The page header tiles are built once, separately from the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static System.AppPageManager;
using System.Reactive;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Maps;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using Media = AlreTor.BLL.Media;
using Orientation = AlreTor.BLL.Orientation;

namespace TALTENEX.Fodbold.BLL.ViewModels
{
    public class TeamListViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor and sent to the service as a string on every load.
        /// </summary>
        private readonly int poolId;
        
        private List<TeamInfoDTO> teams;
        private TeamInfoDTO selectedTeam;

        #region Binding
        public List<TeamInfoDTO> Teams
        {
            get
            {
                return teams;
            }
            set
            {
                this.RaiseAndSetIfChanged(ref teams, value);
            }
        }

        public TeamInfoDTO SelectedTeam
        {
            get { return selectedTeam; }
            set
            {
                this.RaiseAndSetIfChanged(ref selectedTeam , value);
            }
        }
        #endregion

        /// <summary>
        /// The getter builds a new command on each read, so callers should keep and reuse the
        /// instance they execute.
        /// </summary>
        public ReactiveCommand<Unit, List<TeamInfoDTO>> GetTeams
        {
            get => ReactiveCommand.CreateFromTask(_ => GetTeamsImpl());
        }

        public TeamListViewModel(int poolId)
        {
            this.poolId = poolId;

            ViewModelProvider.Instance.Set(this.RuntimeID, this);

            AnalyticsTrackingSegment = TrackingAppSegment.TU;
            AddAnalyticsTrackingParameter("PoolId", poolId);
        }

        #region Event Handlers

        private async Task<List<TeamInfoDTO>> GetTeamsImpl()
        {
            IsBusy = true;
            var (success, result, message) = await ServiceAPI.Pool.GetPoolTeamList(poolId.ToString());

            IsBusy = false;

            // If the call fails or returns nothing, Teams becomes an empty list rather than null,
            // so the wrapping below produces zero items and the handlers still index a list.
            if (success && result.NotNullAndAny())
            {
                Teams = result;
            }
            else
            {
                Teams = new List<TeamInfoDTO>();
            }

            var items = ListItemModelFactory.Wrap<TeamInfoDTO>(Teams, TileIdentifier.ListItem);
            // Numbers the items in the order ForEach visits them, giving each button group its
            // row. Row 0 is resolved to teams[0] in the handlers, which relies on Wrap keeping the
            // order of Teams.
            var counter = 0;
            items.ForEach(x =>
            {
                var teamInfoDTO = (TeamInfoDTO)x.Data;
                x.Title = teamInfoDTO.Name;
                x.ShowChevron = false;
                x.ShowVisualClickEffect = false;

                // Builds the remote name as Logo + "." + LogoExt; for example, "abc" and "png"
                // give "abc.png". If either part has no visible characters, the embedded
                // placeholder is used instead.
                var imgReference = (teamInfoDTO.Logo.HasVisibleCharacters() && teamInfoDTO.LogoExt.HasVisibleCharacters()) ?
                    new AlreTor.BLL.Media.ImageReference($"{teamInfoDTO.Logo}.{teamInfoDTO.LogoExt}", AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ClubLogoDummy") :
                    new AlreTor.BLL.Media.ImageReference("ClubLogoDummy", AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource);

                // Three buttons in the order club, contact and map. Each callback receives the
                // IndexPath given here and forwards it to its handler.
                var buttonConfig = ButtonGroupConfiguration.Create(
                    ButtonGroupConfiguration.ButtonTypes.SSIconButton,
                    Orientation.Horizontal,
                    ButtonGroupConfiguration.Separator.TopEdge | ButtonGroupConfiguration.Separator.Middle,
                    IndexPath.FromRow(counter),
                    ("Klub", "ic_club_48pt", (IndexPath ip) => { this.HandleClubInfoButtonSelected(ip); }),
                    ("Kontakt", "ic_perm_contact_calendar_36pt", (IndexPath ip) => {this.HandleContactButtonSelected(ip); }),
                    ("Kort", "Maps_80", (IndexPath ip) => { this.HandleLocationButtonSelected(ip); }));

                x.Extras = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo,
                    LeftSideImage = imgReference,
                    LeftSideImageSize = StyleManager.Dimension.Images.ClubOrTeamListLogo,
                    LeftSideImageInspectionTitle = teamInfoDTO.Name,
                    LeftSideImageInspectionEnabled = true,
                    RightAccessoryWidth = 38,
                    LeftSideImageLeftMargin = 20,
                    LeftSideImageVerticalAlignment = Alignment.None,
                    BottomAnchoredButtonGroupConfiguration = buttonConfig,
                    RemoveButtonGroupPadding = true,
                    ShowVisualClickEffect = false
                };
                counter++;
            });
            // Replaces the whole item list on every load rather than appending to it.
            this.FlatListItems = items;

            // The same list stored in Teams becomes the command's result.
            return this.Teams;
        }
        protected override void InitPageHeaderItems()
        {
            // Headers are built only on the first call; later calls keep the existing items.
            if (this.PageHeaderItems != null)
            {
                return;
            }
            var items = new List<TileModel>();
            try
            {
                var pageheaderConfig = new PageHeaderConfiguration()
                {
                    Title = base.ViewTitle,
                    Summary = this.ViewSummary,
                    SummaryTextAlignment = TextAlignment.Center
                };
                items.Add(new TileModel { CellIdentifier = TileIdentifier.BaseFloatingPageHeader.ToString(), Extras = pageheaderConfig });
                items.Add(new TileModel { CellIdentifier = TileIdentifier.ContentViewHeader.ToString(), CellBackgroundColor = StyleManager.AppColor.BackgroundGray.ColorInfo });
            }
            catch (Exception ex)
            {
                // On failure the error is only printed, and PageHeaderItems still gets whatever
                // tiles were added before the exception, which may be none.
                ex.WriteToConsole();
            }
            this.PageHeaderItems = items;
        }

        #endregion

        #region Help methods

        private void HandleClubInfoButtonSelected(IndexPath indexPath)
        {
            // The row comes from the counter in GetTeamsImpl, and the handler reads the teams
            // field at click time, so it sees the list from the latest load.
            var team = teams[indexPath.Row];
            RequestPage(new ClubPageRequest(team.ClubID, 3));
        }

        private void HandleContactButtonSelected(IndexPath indexPath)
        {
            var team = teams[indexPath.Row];
            RequestPage(new TeamInfoPageRequest(team.TeamID, team.PoolID, 2));
        }
        private void HandleLocationButtonSelected(IndexPath indexPath)
        {
            var team = this.teams[indexPath.Row];
            // Copies the team's stadium fields into the map model, turning StadiumID into a string
            // for ID.
            var mapModel = new MapModel
            {
                ID = team.StadiumID.ToString(),
                LocationName = team.StadiumName,
                Address = team.StadiumAddress,
                Zip = team.StadiumZip,
                City = team.StadiumCity,
                Latitude = team.StadiumLatitude,
                Longitude = team.StadiumLongitude
            };

            RequestMap(mapModel);
        }
        #endregion
    }
}
