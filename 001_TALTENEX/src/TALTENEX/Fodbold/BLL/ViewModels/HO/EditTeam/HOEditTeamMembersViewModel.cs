/*
 * Loads a team's members from the service, sorts them by first name and then last name, and turns
 * each one into a list tile showing a profile image, a group-colour square and an optional
 * shirt-number row. Loading runs through a reactive command. It is triggered on the first resume,
 * when IsDirty is set, or when a "member list is dirty" message arrives on the bus, and that
 * message also passes a dirty signal on to the person list. Results are stored in TeamMembers and
 * then drawn into SectionedListItems as one section, or as a no-data section when there are none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Media;
using static TALTENEX.Fodbold.BLL.Styling.StyleManager;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam
{
    public class HOEditTeamMembersViewModel : HOViewModelBase
    {
        private List<TeamMemberModel> _teamMembers;

        public HOTeamDTO HOTeam { get; private set; }

        public List<TeamMemberModel> TeamMembers
        {
            get => _teamMembers;
            set => this.RaiseAndSetIfChanged(ref _teamMembers, value);
        }

        /// <summary>
        /// Each access of this property creates a new command wrapping GetTeamMemberListImpl, so
        /// callers must execute and subscribe to start a load; the value it emits is the service
        /// response.
        /// </summary>
        public ReactiveCommand<Unit, List<TeamMemberModel>> GetTeamMemberList => ReactiveCommand.CreateFromTask<List<TeamMemberModel>>(_ => GetTeamMemberListImpl());


        public HOEditTeamMembersViewModel(HOTeamDTO hoTeam)
        {
            HOTeam = hoTeam;
            // The subscription is kept in valueObservables; each "member list is dirty" message
            // reloads this list and then asks the person list to reload as well.
            valueObservables.Add(RxMessageBus.Listen<bool>("HOEditTeamMemberListIsDirty").Subscribe( x =>
            {
                GetTeamMemberList.Execute().Subscribe();
                RxMessageBus.SendMessage(true, "HOPersonListIsDirty");
            }));

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        // A pager child is not finished by its own page; the edit team page ends it here.
        public override void OnParentPagerFinish()
        {
            base.OnParentPagerFinish();
            CleanUp();
        }
        private async Task<List<TeamMemberModel>> GetTeamMemberListImpl()
        {
            try
            {
                IsBusy = true;
                // IsBusy is cleared after the await returns, and in the catch block if the call
                // throws.
                var response = await ServiceAPI.TeamMember.GetTeamMemberList(HOTeam.Id, HOTeam.ClubGUID);
                IsBusy = false;
                // On a null response TeamMembers keeps its previous value, so UpdateTiles below
                // redraws the old list.
                if (response != null)
                {
                    TeamMembers = response.OrderBy(x => x.Person.FirstName).ThenBy(x => x.Person.LastName).ToList();
                }

                UpdateTiles();
                // The returned list is the raw response in service order, not the sorted copy
                // stored in TeamMembers.
                return response;
            }
            catch
            {
                IsBusy = false;
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                // A failure shows the default error dialog and hands null to the command's
                // subscribers instead of rethrowing.
                return null;
            }
        }

        public override void OnAssociatedViewResume(bool firstResume)
        {
            base.OnAssociatedViewResume(firstResume);
            // Reloads only on the first resume or when the view is marked dirty; other resumes
            // keep the current tiles.
            if (firstResume || IsDirty)
            {
                GetTeamMemberList.Execute().Subscribe();
            }
        }
        private void UpdateTiles()
        {
            var items = new List<ListItemModel>();
            // A null TeamMembers skips the loop, leaving items empty so the no-data section is
            // shown.
            TeamMembers?.ForEach(item =>
            {
                var tileConfig = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = true,
                    UnderlyingViewModelProviderId = RuntimeID,
                    LeftSideImageShape = Shape2D.Circle,
                    LeftSideImageLeftMargin = 15,
                    LeftSideImage = new ImageReference(item.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageSize = Dimension.Images.PersonList,
                    LabelLeftSideMargin = 0,
                    TitleFontSize = AppFont.Body.Size,
                    RightAccessoryRightMargin = Dimension.TileInnerSpacing,
                    LeftSideSquareColor = item.TeamMemberGroup != null ? AlreTor.BLL.Drawing.ColorInfo.FromHex(item.TeamMemberGroup.Color.HexValue) : AlreTor.BLL.Drawing.ColorInfo.White,
                  
                };
              
                var listItem = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    TileConfiguration = tileConfig,
                    Title = item.Person.FirstName + " " + item.Person.LastName,
                    ShowChevron = true,
                    Payload = item,
                    SectionHeaderConfiguration = new ListSectionHeaderConfiguration
                    {
                        IgnoreTitle = true
                    }
                    
                };
                listItem.ActivityIndicator.IsEnabled = true;

                List<TextRow> textRows = new List<TextRow>();
                // Only members with a shirt number get a detail row; the others get an empty
                // TextDetails array.
                if (item.ShirtNumber.HasValue) 
                {
                    textRows.Add(new TextRow()
                    {
                        Text = "Trøjenummer: " + item.ShirtNumber.ToString(),
                        TextColor = AppColor.FootballBlack.ColorInfo,
                        TextSize = AppFont.BodySmall.Size,
                        TextFontWeight = AlreTor.BLL.SystemFontWeight.Light
                    });
                }
                listItem.TextDetails = textRows.ToArray();
                


                items.Add(listItem);
                
            });

            if (items.NullOrEmpty())
            {
                // An empty list is shown as a single no-data section telling the user that no
                // players were found.
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der blev ikke fundet nogen spillere");
            }
            else
            {
                // All members go into one section, in the sorted order of TeamMembers.
                SectionedListItems = new List<List<ListItemModel>> { items };
            }
        }
    }
}
