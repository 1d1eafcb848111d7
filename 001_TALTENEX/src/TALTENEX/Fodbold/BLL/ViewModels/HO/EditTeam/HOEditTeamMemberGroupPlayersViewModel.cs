/*
 * Lets a user choose which members of a team belong to one player group, showing each member as a
 * row with a checkbox. Given a group, the constructor starts the list command, which loads the
 * team's members by team and club, sorts them by name and builds the rows. Given no group, it
 * shows only an info tile. Tapping a row toggles the member in or out of this group, or, after
 * confirmation, moves the member from another group. The change goes through the update command,
 * which posts it and broadcasts that the member list is dirty, and a failed update restores the
 * member's previous group locally.
 */
using TALTENEX.Fodbold.BLL.Auth;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.FDK;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.Timing;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam
{
    public class HOEditTeamMemberGroupPlayersViewModel : HOViewModelBase
    {
        #region Private fields

        /// <summary>
        /// The group being edited. Its TeamId and ClubId scope the member query, and its Id decides
        /// which rows are checked and which group id the update sends.
        /// </summary>
        private TeamMemberGroupModel _teamMemberGroup;

        /// <summary>
        /// Members sorted by first name, then last name. It stays null until a load returns a list,
        /// and UpdateTiles treats null like an empty list.
        /// </summary>
        private List<TeamMemberModel> _teamMembers;

        #endregion

        #region Public properties

        public TeamMemberGroupModel TeamMemberGroup
        {
            get => _teamMemberGroup;
            set => this.RaiseAndSetIfChanged(ref _teamMemberGroup, value);
        }

        public List<TeamMemberModel> TeamMembers
        {
            get => _teamMembers;
            set => this.RaiseAndSetIfChanged(ref _teamMembers, value);
        }

        #endregion

        #region ReactiveCommands

        /// <summary>
        /// Lists all members of the team
        /// </summary>
        public ReactiveCommand<Unit, List<TeamMemberModel>> GetTeamMemberList => ReactiveCommand.CreateFromTask(_ => GetTeamMemberListImpl());

        /// <summary>
        /// Used to update a single team member's player group association. A member without a group is removed from the group.
        /// </summary>
        public ReactiveCommand<TeamMemberModel, DBReturnStatus> UpdateTeamMemberGroup => ReactiveCommand.CreateFromTask<TeamMemberModel, DBReturnStatus>(UpdateTeamMemberGroupImpl);

        #endregion

        #region Constructor

        public HOEditTeamMemberGroupPlayersViewModel(TeamMemberGroupModel teamMemberGroup)
        {
            if (teamMemberGroup != null)
            {
                TeamMemberGroup = teamMemberGroup;

                // ReactiveCommand execution is lazy, so Subscribe is what starts the load. The
                // constructor returns before the members arrive, and the rows appear once
                // UpdateTiles runs.
                GetTeamMemberList.Execute().Subscribe();
            }
            else
            {
                // With no group there are no team or club ids to query, so the list shows a single
                // info tile saying that people can only be picked once the group has been saved.
                ShowNotSavedTile();
            }

            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        #endregion

        #region Reactive command executions

        private async Task<List<TeamMemberModel>> GetTeamMemberListImpl()
        {
            try
            {
                IsBusy = true;

                var apiResponse = await ServiceAPI.TeamMember.GetTeamMemberList(TeamMemberGroup.TeamId, TeamMemberGroup.ClubId);

                IsBusy = false;

                // The command's result is the response as received, and only the TeamMembers copy
                // is sorted. A null response leaves TeamMembers unchanged, yet UpdateTiles still
                // runs.
                if (apiResponse != null)
                {
                    TeamMembers = apiResponse.OrderBy(x => x.Person.FirstName).ThenBy(x => x.Person.LastName).ToList();
                }

                UpdateTiles();

                return apiResponse;
            }
            catch
            {
                // Any exception clears the busy flag, shows a generic error and yields null rather
                // than escaping the command.
                IsBusy = false;
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return null;
            }
        }

        private async Task<DBReturnStatus> UpdateTeamMemberGroupImpl(TeamMemberModel teamMember)
        {
            try
            {
                // The group id sent is this view's group id whenever the member has any group set,
                // and null otherwise, which removes the member. Callers must therefore assign this
                // view's group, or null, to the member before executing, as the selection handler
                // does.
                var apiResponse = await ServiceAPI.TeamMember.UpdateTeamMemberTeamMemberGroup(AuthorizationUtils.LocalUser.UserID, teamMember.Person.Id, TeamMemberGroup.TeamId, TeamMemberGroup.ClubId, teamMember.TeamMemberGroup != null ? TeamMemberGroup.Id : (int?)null);

                if (apiResponse == null)
                {
                    // A null response counts as failure: an error is shown, a FromNullResponse
                    // status is returned and no dirty message is sent.
                    ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                    return DBReturnStatus.FromNullResponse();
                }

                // Broadcasts true under the HOEditTeamMemberListIsDirty key for every non-null
                // response, whatever its status.
                RxMessageBus.SendMessage(true, "HOEditTeamMemberListIsDirty");

                return apiResponse;
            }
            catch(Exception e)
            {
                // Exceptions become a failed status instead of being rethrown, so the caller's
                // IsSuccess check also covers thrown errors.
                ShowAlertDialog(TXT.DefaultErrorMessage, TXT.Error, TXT.Close);
                return DBReturnStatus.FromException(e);
            }
        }

        #endregion

        #region Virtual overrides

        public async override void OnAssociatedListIndexPathSelected(AlreTor.BLL.DataSet.IndexPath indexPath)
        {
            // The row's indicator stays on while its update runs, so this check ignores repeat
            // taps on that row until it finishes.
            if (IsActivityIndicatorOnAt(indexPath, out _))
                return;

            var item = SectionedListItems.FromIndexPath(indexPath);
            // The "checkbox" key matches the accessory id set in UpdateTiles. The lookup may
            // return null, which is checked before any image change.
            var checkboxAccessory = item.GetRightAccessory("checkbox");
            var memberModel = ListItemPayloadAt<TeamMemberModel>(indexPath);

            // When no member payload is found at the tapped path, the tap does nothing.
            if (memberModel != null)
            {
                // The throttle is started before any work and awaited only at the very end, after
                // the indicator is off.
                var throttle = Throttle.Initialize(500);
                
                item.ActivityIndicator.On("checkbox");
                // The indicator is already on during this wait, so it shows for at least 300 ms
                // before any dialog or request.
                await Task.Delay(300);

                // Example with this view's group Id 3: a member in group 7 takes this branch and
                // must confirm the move, while a member in group 3 or in no group goes to the
                // toggle branch below.
                if (memberModel.TeamMemberGroup != null
                    && memberModel.TeamMemberGroup.Id != TeamMemberGroup.Id)
                {
                    // The dialog names the person and their current group and asks whether to add
                    // them to this group instead.
                    var dialogTask = RxInteraction.Command.AwaitConfirmationDialog($"{memberModel.Person.FirstName} er allerede del af spillergruppen {memberModel.TeamMemberGroup.Name}.\nEr du sikker på at du vil tilføje {memberModel.Person.FirstName} til denne spillergruppe istedet?", TXT.Confirm, RxInteraction.Command.ConfirmOption(), RxInteraction.Command.CancelOption());
                    var dialogResponse = await dialogTask;

                    if (dialogResponse.IsPositive())
                    {
                        var previousTeamMemberGroup = memberModel.TeamMemberGroup;
                        // The member is assigned this view's group before executing, because the
                        // update command derives the sent group id from whether the member has a
                        // group.
                        memberModel.TeamMemberGroup = TeamMemberGroup;
                        var updateTask = UpdateTeamMemberGroup.Execute(memberModel);
                        var updateResponse = await updateTask;

                        if (updateResponse.IsSuccess)
                        {
                            // A moved member no longer belongs to another group, so the row's
                            // group detail line is cleared. A cancelled dialog leaves the member
                            // and the row unchanged.
                            item.TextDetails = new TextRow[] { };

                            if (checkboxAccessory != null)
                                checkboxAccessory.Image.Reference = StyleManager.ImageResource.CheckboxChecked;
                        }
                        else
                        {
                            // Restoring the previous group keeps the local model in line with the
                            // failed request. The checkbox image was never changed, so it needs no
                            // reset.
                            memberModel.TeamMemberGroup = previousTeamMemberGroup;

                            ShowAlertDialog(updateResponse.MessageText, TXT.Error, TXT.Close);
                        }
                    }
                }
                else
                {
                    var previousTeamMemberGroup = memberModel.TeamMemberGroup;
                    // Toggle: a member in this group gets null and is removed, and a member with
                    // no group gets this group. For example, an unchecked member shows a checked
                    // box once the request succeeds.
                    memberModel.TeamMemberGroup = memberModel.TeamMemberGroup != null ? (TeamMemberGroupModel)null : TeamMemberGroup;
                    var updateTask = UpdateTeamMemberGroup.Execute(memberModel);
                    var updateResponse = await updateTask;

                    if (updateResponse.IsSuccess)
                    {
                        if (checkboxAccessory != null)
                            checkboxAccessory.Image.Reference = memberModel.TeamMemberGroup != null ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
                    }
                    else
                    {
                        // The same rollback as in the move branch: the checkbox keeps its old
                        // image and the previous group is put back.
                        memberModel.TeamMemberGroup = previousTeamMemberGroup;

                        ShowAlertDialog(updateResponse.MessageText, TXT.Error, TXT.Close);
                    }
                }

                // The reload runs on every outcome, including a cancelled dialog, so that cleared
                // details and swapped images are redrawn.
                RequestListReload();
                item.ActivityIndicator.Off("checkbox");

                await throttle.Finalize();
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds one section of rows from TeamMembers. Each row carries its member as payload,
        /// which the selection handler reads back when the row is tapped.
        /// </summary>
        private void UpdateTiles()
        {
            var items = new List<ListItemModel>();

            TeamMembers?.ForEach(item =>
            {
                var itemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                {
                    ShowVisualClickEffect = false,
                    UnderlyingViewModelProviderId = RuntimeID,
                    LeftSideImageShape = AlreTor.BLL.Shape2D.Circle,
                    LeftSideImageLeftMargin = 15,
                    LeftSideImage = new AlreTor.BLL.Media.ImageReference(item.Person.ImageUrl, AlreTor.BLL.Media.ImageReference.ReferenceType.RemoteUrl, "ProfileImageDummy"),
                    LeftSideImageSize = StyleManager.Dimension.Images.PersonList,
                    LabelLeftSideMargin = 0,
                    TitleFontSize = StyleManager.AppFont.Body.Size
                };

                var listItem = new ListItemModel
                {
                    CellIdentifier = TileIdentifier.ListItem.ToString(),
                    TileConfiguration = itemTileConfiguration,
                    Title = $"{item.Person.FirstName} {item.Person.LastName}",
                    ShowChevron = false,
                    Payload = item,
                    SectionHeaderConfiguration = new ListSectionHeaderConfiguration { IgnoreTitle = true }
                };

                // Enabling the indicator lets the selection handler turn it on and off under the
                // "checkbox" key.
                listItem.ActivityIndicator.IsEnabled = true;

                // Example with this group Id 3: a member in group 7 gets a detail line naming that
                // group and an unchecked box, a member in group 3 gets no detail and a checked
                // box, and a member with no group gets no detail and an unchecked box.
                if (item.TeamMemberGroup != null && item.TeamMemberGroup.Id != TeamMemberGroup.Id)
                {
                    listItem.TextDetails = new AlreTor.BLL.DataSet.TextRow[] {
                        new AlreTor.BLL.DataSet.TextRow
                        {
                            Text = $"Spillergruppe: {item.TeamMemberGroup.Name}",
                            TextColor = StyleManager.AppColor.FootballBlack.ColorInfo,
                            TextSize = StyleManager.AppFont.BodySmall.Size,
                            TextFontWeight = SystemFontWeight.Light,
                        }
                    };
                }
                else
                {
                    listItem.TextDetails = new AlreTor.BLL.DataSet.TextRow[] { };
                }

                var checkboxImageReference = new AlreTor.BLL.Media.ImageReference();

                if (item.TeamMemberGroup != null && item.TeamMemberGroup.Id == TeamMemberGroup.Id)
                {
                    checkboxImageReference = new AlreTor.BLL.Media.ImageReference(StyleManager.ImageResource.CheckboxChecked, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource);
                }
                else
                {
                    checkboxImageReference = new AlreTor.BLL.Media.ImageReference(StyleManager.ImageResource.CheckboxUnchecked, AlreTor.BLL.Media.ImageReference.ReferenceType.EmbeddedResource);
                }

                // The accessory id "checkbox" is the key the selection handler uses for both the
                // image lookup and the activity indicator.
                listItem.RightAccessories = new ListItemAccessoryConfiguration[]
                {
                    ListItemAccessoryConfiguration.ImageAccessory("checkbox", checkboxImageReference, 30).SetPayload(listItem),
                };

                items.Add(listItem);
            });

            // A null or empty member list, as after a null response on the first load, yields the
            // no-data section instead of an empty section.
            if (items.NullOrEmpty())
            {
                SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList($"Der blev ikke fundet nogen spillergrupper");
            }
            else
            {
                SectionedListItems = new List<List<ListItemModel>> { items };
            }
        }

        /// <summary>
        /// Replaces the whole list with one info-box row whose payload is the message text.
        /// </summary>
        private void ShowNotSavedTile()
        {
            SectionedListItems = new List<List<ListItemModel>> {
                new List<ListItemModel> {
                    new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                        Payload = "Personer kan ikke vælges før spillergruppen er blevet gemt første gang.",
                        TileConfiguration = new TALTENEX.Fodbold.BLL.ControlConfiguration.InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    }
                }
            };
        }

        #endregion
    }
}
