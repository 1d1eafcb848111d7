/*
 * Drives the access step of creating a team activity: a flat list that lets the user limit sign-up
 * to chosen persons or groups of the team. The constructor resolves the parent activity view model
 * by provider id and starts loading the person list, while groups load only when their tab is
 * first chosen. Every state change, whether a fetch finishing, a toggle flipping or a row being
 * tapped, ends in UpdateListItems, which rebuilds the whole row list from the activity and the
 * cached member and group lists. Selections are written straight into the shared activity's
 * PersonAccessList and GroupAccessList, so the parent view model holds them.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.HO;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.CreateActivity
{
    public class HOCreateActivityAccessViewModel : HOViewModelBase
    {
        #region Properties

        /// <summary>
        /// Parent create-activity view model, shared through the provider; its HOTeam and Activity
        /// supply the ids for every fetch and receive every toggle made on this page.
        /// </summary>
        public HOCreateActivityViewModel ActivityVM { get; private set; }
        /// <summary>
        /// Built lazily by GetSegmentedControlConfiguration and then reused, so the two tab
        /// handlers are created only once.
        /// </summary>
        public SegmentedControlConfiguration SegmentedControlConfiguration { get; private set; }

        #region Innerstate

        /// <summary>
        /// Chooses the tab shown below the segmented control: false lists persons (the starting
        /// state), true lists groups. GetAccessListItems reads it.
        /// </summary>
        private bool _isGroupsSelected;
        /// <summary>
        /// Replaced only by a non-null fetch result; its items are mutated in place when a row is
        /// selected.
        /// </summary>
        private List<TeamMemberModel> _accessMembers;
        public List<TeamMemberModel> AccessMembers
        {
            get => _accessMembers;
            set => this.RaiseAndSetIfChanged(ref _accessMembers, value);
        }

        private List<TeamMemberGroupModel> _accessGroups;
        public List<TeamMemberGroupModel> AccessGroups
        {
            get => _accessGroups;
            set => this.RaiseAndSetIfChanged(ref _accessGroups, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each read of these properties builds a new command around its fetch method; callers
        /// execute it and subscribe at once to start the work.
        /// </summary>
        public ReactiveCommand<Unit, List<TeamMemberModel>> GetTeamActivityPersonAccessList => ReactiveCommand.CreateFromTask(GetTeamActivityPersonAccessListImpl);
        public ReactiveCommand<Unit, List<TeamMemberGroupModel>> GetTeamActivityTeamMemberGroupAccessList => ReactiveCommand.CreateFromTask(GetTeamActivityTeamMemberGroupAccessListImpl);

        #endregion
        #endregion

        public HOCreateActivityAccessViewModel(string underlyingViewModelProviderId)
        {
            // The explicit cast throws InvalidCastException if the id resolves to a view model of
            // another type.
            ActivityVM = (HOCreateActivityViewModel)ViewModelProvider.Instance.Get(underlyingViewModelProviderId);
            // Only the person list is loaded up front, matching persons being the default tab;
            // groups wait until their tab is chosen.
            GetTeamActivityPersonAccessList.Execute().Subscribe();
            AnalyticsTrackingSegment = TrackingAppSegment.KK;
        }

        private async Task<List<TeamMemberModel>> GetTeamActivityPersonAccessListImpl()
        {
            IsBusy = true;
            // The team id, club id and activity id together identify the activity whose person
            // access list is fetched.
            var response = await ServiceAPI.HOTeamActivity.GetTeamActivityPersonAccessList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID, ActivityVM.Activity.Id);

            // On a null response the previous list stays, yet the busy flag is still cleared, the
            // rows are rebuilt and null is returned to the command.
            if (response != null)
                AccessMembers = response;

            IsBusy = false;
            // Waits 200 ms after clearing the busy flag before the rows are rebuilt; the group
            // fetch below rebuilds at once.
            await Task.Delay(200);
            UpdateListItems();
            return response;
        }

        private async Task<List<TeamMemberGroupModel>> GetTeamActivityTeamMemberGroupAccessListImpl()
        {
            IsBusy = true;
            var response = await ServiceAPI.HOTeamActivity.GetTeamActivityTeamMemberGroupAccessList(ActivityVM.HOTeam.Id, ActivityVM.HOTeam.ClubGUID, ActivityVM.Activity.Id);

            if (response != null)
                AccessGroups = response;

            IsBusy = false;
            UpdateListItems();
            return response;
        }

        /// <summary>
        /// Being async void, the base handler runs first and the scroll to top happens 250 ms
        /// later, without the caller waiting for it.
        /// </summary>
        public override async void OnAssociatedListFirstRender()
        {
            base.OnAssociatedListFirstRender();
            await Task.Delay(250);
            RequestScrollPageToTop(true);
        }

        public override void OnAssociatedListItemSelected(ListItemModel listItem)
        {
            base.OnAssociatedListItemSelected(listItem);

            // Only plain list rows, which are the person and group rows, toggle selection; the
            // toggles and the segmented control use other cell identifiers.
            if (listItem.CellIdentifier == TileIdentifier.ListItem.ToString())
            {
                if (listItem.Payload is TeamMemberModel teamMember)
                {
                    // Looks up the tapped payload in the current member list; nothing changes when
                    // no entry matches.
                    var member = AccessMembers.FirstOrDefault(x => x == teamMember);
                    if (member != null)
                    {
                        // Three-state toggle: null (never set) and false both become true, and
                        // true becomes false. For example, a member loaded with IsSelected null
                        // turns selected and its person id is appended.
                        member.IsSelected = teamMember.IsSelected == null ? true : teamMember.IsSelected == true ? false : true;
                        // The id list is created on first use so the Add below never meets null.
                        if (ActivityVM.Activity.PersonAccessList == null) ActivityVM.Activity.PersonAccessList = new List<decimal>();
                        // Deselecting removes one occurrence of the person id.
                        if (member.IsSelected.Value) ActivityVM.Activity.PersonAccessList.Add(member.Person.Id);
                        else ActivityVM.Activity.PersonAccessList.Remove(member.Person.Id);
                    }
                }

                if (listItem.Payload is TeamMemberGroupModel teamMemberGroup)
                {
                    var group = AccessGroups.FirstOrDefault(x => x == teamMemberGroup);
                    if (group != null)
                    {
                        // Same toggle as for persons, recording the group id in GroupAccessList
                        // instead.
                        group.IsSelected = teamMemberGroup.IsSelected == null ? true : teamMemberGroup.IsSelected == true ? false : true;
                        if (ActivityVM.Activity.GroupAccessList == null) ActivityVM.Activity.GroupAccessList = new List<int>();
                        if (group.IsSelected.Value) ActivityVM.Activity.GroupAccessList.Add(group.Id);
                        else ActivityVM.Activity.GroupAccessList.Remove(group.Id);
                    }
                }

                // Rebuild so the checkbox image of the tapped row reflects its new IsSelected
                // value.
                UpdateListItems();
            }

            // Info boxes act only when they carry a ClickAction; of the two built in this class,
            // only the empty-groups box sets one.
            if (listItem.CellIdentifier == TileIdentifier.InfoBoxTileView.ToString())
            {
                if (listItem.ClickAction != null)
                    listItem.ClickAction();
            }
        }

        public void UpdateListItems()
        {
            // The limited-access toggle is always the first row, whatever the activity's state.
            var listItems = new List<ListItemModel>(){
                new ListItemModel
                {
                    CellIdentifier = TileIdentifier.CheckboxListItem.ToString(),
                    TileConfiguration = GetCheckboxConfiguration()
                }
            };

            // With access unlimited the page shows that single toggle. Switching it on adds the
            // visibility toggle, the tab control and the rows of the selected tab. Example:
            // HasLimitedAccess true, the groups tab chosen and three groups give six rows.
            if (ActivityVM.Activity.HasLimitedAccess)
            {
                listItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.CheckboxListItem.ToString(),
                    TileConfiguration = GetVisibleToAllConfiguration()
                });

                listItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.SegmentedControl.ToString(),
                    Extras = GetSegmentedControlConfiguration()
                });
                listItems.AddRange(GetAccessListItems());
            }

            // Assigning a fresh list replaces every row at once.
            FlatListItems = listItems;
        }

        public ListItemCheckboxTileConfiguration GetCheckboxConfiguration()
        {
            return new ListItemCheckboxTileConfiguration(TileIdentifier.CheckboxListItem)
            {
                InitiallyChecked = ActivityVM.Activity.HasLimitedAccess,
                Text = "Begræns til-/framelding",
                IsToggleSwitch = true,
                CheckedChanged = (bool isChecked, int id) =>
                {
                    // Writes the flag to the shared activity and rebuilds, which shows or hides
                    // every row after the first.
                    ActivityVM.Activity.HasLimitedAccess = isChecked;
                    this.UpdateListItems();
                },
                ShowVisualClickEffect = false,
            };
        }

        public ListItemCheckboxTileConfiguration GetVisibleToAllConfiguration()
        {
            return new ListItemCheckboxTileConfiguration(TileIdentifier.CheckboxListItem)
            {
                InitiallyChecked = ActivityVM.Activity.VisibleToAll,
                Text = "Fuld synlighed for alle",
                IsToggleSwitch = true,
                CheckedChanged = (bool isChecked, int id) =>
                {
                    // Only the activity flag changes here; the rebuild redraws the same set of
                    // rows.
                    ActivityVM.Activity.VisibleToAll = isChecked;
                    this.UpdateListItems();
                },
                ShowVisualClickEffect = false,
            };
        }

        public SegmentedControlConfiguration GetSegmentedControlConfiguration()
        {
            // Created once; later rebuilds get back this same instance rather than new handlers.
            if (SegmentedControlConfiguration is null)
            {
                SegmentedControlConfiguration = new SegmentedControlConfiguration(
                        SegmentedControlStyle.Red,
                        new AlreTor.BLL.MenuControl.SSMenuControlItemModel[]
                        {
                            new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                .SetTitle(TXT.Get("persons"))
                                .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                                .SetTitleColor(ColorInfo.Black)
                                .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                {
                                    // Switching to persons refetches only when the list is null or
                                    // empty; otherwise the cached list is redrawn. The fetch
                                    // rebuilds the rows itself when it completes.
                                    this._isGroupsSelected = false;

                                    if (AccessMembers.NullOrEmpty())
                                        this.GetTeamActivityPersonAccessList.Execute().Subscribe();
                                    else
                                        this.UpdateListItems();
                                }),
                            new AlreTor.BLL.MenuControl.SSMenuControlItemModel()
                                .SetTitle(TXT.Get("groups"))
                                .SetTitleFont(Lib.AppResources.GetSegmentedControlFont())
                                .SetTitleColor(ColorInfo.Black)
                                .SetItemClicked((AlreTor.BLL.MenuControl.SSMenuControlItemModel item) =>
                                {
                                    // The first switch to groups triggers the group fetch, and an
                                    // empty result leads to a refetch on every later switch as
                                    // well.
                                    this._isGroupsSelected = true;

                                    if (AccessGroups.NullOrEmpty())
                                        this.GetTeamActivityTeamMemberGroupAccessList.Execute().Subscribe();
                                    else
                                        this.UpdateListItems();
                                })
                        }
                    );
            }

            return SegmentedControlConfiguration;
        }


        #region Builders

        public List<ListItemModel> GetAccessListItems()
        {
            // Picks the rows for the tab set by the segmented control handlers.
            if (_isGroupsSelected)
                return GetAccessGroupsListItems();

            return GetAccessMembersListItems();
        }

        List<ListItemModel> GetAccessMembersListItems()
        {
            var listItems = new List<ListItemModel>();
            // A null or empty list yields a single info box row with no click action in place of
            // member rows.
            if (AccessMembers.NotNullAndAny())
            {
                this.AccessMembers.ForEach(x =>
                {
                    var rowIndex = 0;
                    var teamMemberItem = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        Title = x.Person.FullName(),
                        IndexPath = AlreTor.BLL.DataSet.IndexPath.FromRowSection(rowIndex, 2),
                        ShowChevron = false,
                        Payload = x,
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            ShowVisualClickEffect = false,
                            TitleFontSize = StyleManager.AppFont.Body.Size,
                            LeftSideImageShape = Shape2D.Circle,
                            LeftSideImageLeftMargin = 15,
                            LabelLeftSideMargin = 0,
                            LeftSideImage = new ImageReference(x.Person.ImageUrl, ImageReference.ReferenceType.RemoteUrl, StyleManager.ImageResource.ProfileDummy),
                            LeftSideImageInspectionEnabled = true,
                            LeftSideImageInspectionTitle = x.Person.FullName(),
                            LeftSideSquareColor = new ColorInfo(255, 255, 255),
                            RightAccessoryWidth = 36, RightAccessoryRightMargin = 0
                        }
                    };

                    // A null IsSelected shows as unchecked, the same as false.
                    var checkboxImagePath = x.IsSelected.GetValueOrDefault() ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
                    // The checkbox accessory carries the row itself as its payload.
                    teamMemberItem.RightAccessories = new ListItemAccessoryConfiguration[]
                    {
                        ListItemAccessoryConfiguration.ImageAccessory(new ImageReference(checkboxImagePath, ImageReference.ReferenceType.EmbeddedResource))
                            .SetPayload(teamMemberItem)
                    };
                    listItems.Add(teamMemberItem);
                });
            }
            else
            {
                listItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = TXT.Get("ho_edit_activity_no_persons_available"),
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                });
            }
            return listItems;
        }

        List<ListItemModel> GetAccessGroupsListItems()
        {
            var listItems = new List<ListItemModel>();
            if (AccessGroups.NotNullAndAny())
            {
                this.AccessGroups.ForEach(x =>
                {
                    var rowIndex = 0;
                    // Group rows hide the left image by giving it size 0 and show the group colour
                    // square instead, falling back to white when HexValue is null, empty or
                    // whitespace.
                    var teamMemberItem = new ListItemModel
                    {
                        CellIdentifier = TileIdentifier.ListItem.ToString(),
                        Title = x.Name,
                        IndexPath = AlreTor.BLL.DataSet.IndexPath.FromRowSection(rowIndex, 2),
                        ShowChevron = false,
                        Payload = x,
                        TileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
                        {
                            ShowVisualClickEffect = false,
                            TitleFontSize = StyleManager.AppFont.Body.Size,
                            LeftSideImageSize = 0,
                            LeftSideSquareColor = !string.IsNullOrWhiteSpace(x.Color.HexValue) ? new ColorInfo(x.Color.HexValue) : new ColorInfo(255, 255, 255),
                            RightAccessoryWidth = 36, RightAccessoryRightMargin = 0
                        }
                    };

                    var checkboxImagePath = x.IsSelected.GetValueOrDefault() ? StyleManager.ImageResource.CheckboxChecked : StyleManager.ImageResource.CheckboxUnchecked;
                    teamMemberItem.RightAccessories = new ListItemAccessoryConfiguration[]
                    {
                        ListItemAccessoryConfiguration.ImageAccessory(new ImageReference(checkboxImagePath, ImageReference.ReferenceType.EmbeddedResource))
                            .SetPayload(teamMemberItem)
                    };

                    listItems.Add(teamMemberItem);
                });
            }
            else
            {
                // Unlike the persons box, this one is tappable: OnAssociatedListItemSelected runs
                // its ClickAction, which opens a guide page in the browser.
                listItems.Add(new ListItemModel
                {
                    CellIdentifier = TileIdentifier.InfoBoxTileView.ToString(),
                    Payload = TXT.Get("ho_edit_activity_no_groups_available"),
                    TileConfiguration = new InfoBoxTileConfiguration(TileIdentifier.InfoBoxTileView)
                    {
                        ShowVisualClickEffect = true,
                        UnderlyingViewModelProviderId = RuntimeID,
                    },
                    ShowChevron = true,
                    ClickAction = () => RequestBrowser("https://clubservice.example/kampklar/vejledning/til-traenere-og-holdledere/kampklar-spillere/kampklar-spillergrupper/")
                });
            }
            return listItems;
        }
        #endregion
    }
}
