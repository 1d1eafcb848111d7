/*
 * Loads a team's member groups and shows them as a tappable list. The GetTeamMemberGroups command
 * fetches the groups for the team's Id and ClubGUID, sorts them by name, and rebuilds
 * SectionedListItems. The command runs once in the constructor. It runs again each time a bool is
 * published on "HOEditTeamMemberGroupListIsDirty", whatever its value. Tapping a group row
 * requests the HOEditTeamGroup page with that group and the team. When the list is empty, a button
 * requests the same page with a null group.
 */
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.API;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.TeamMember;
using TALTENEX.Fodbold.BLL.Model;
using ReactiveUI;
using AlreTor.BLL;
using static System.AppPageManager;
using System.Reactive;

namespace TALTENEX.Fodbold.BLL.ViewModels.HO.EditTeam;

public class HOEditTeamMemberGroupsViewModel : HOViewModelBase
{
    #region Properties
    private List<TeamMemberGroupModel> _teamMemberGroups;

    public HOTeamDTO HOTeam { get; private set; }

    public ReactiveCommand<Unit, List<TeamMemberGroupModel>> GetTeamMemberGroups { get; private set; }

    public List<TeamMemberGroupModel> TeamMemberGroups
    {
        get { return this._teamMemberGroups; }
        set { this.RaiseAndSetIfChanged(ref _teamMemberGroups, value); }
    }
    #endregion

    #region Constructors
    public HOEditTeamMemberGroupsViewModel(HOTeamDTO hoTeam)
    {
        this.HOTeam = hoTeam;

        this.GetTeamMemberGroups = ReactiveCommand.CreateFromTask(async (token) => await GetTeamMemberGroupsImpl());
        this.GetTeamMemberGroups.Execute().Subscribe();
        // The subscription is stored in valueObservables. Each message triggers a fresh fetch,
        // whatever bool it carries.
        valueObservables.Add(RxMessageBus.Listen<bool>("HOEditTeamMemberGroupListIsDirty").Subscribe(x =>
        {
            this.GetTeamMemberGroups.Execute().Subscribe();
        }));
        this.AnalyticsTrackingSegment = TrackingAppSegment.KK;
    }
    #endregion

    // A pager child is not finished by its own page; the edit team page ends it here.
    public override void OnParentPagerFinish()
    {
        base.OnParentPagerFinish();
        CleanUp();
    }

    #region Methods
    private async Task<List<TeamMemberGroupModel>> GetTeamMemberGroupsImpl()
    {
        this.IsBusy = true;
        var result = await ServiceAPI.TeamMember.GetTeamMemberGroupList(HOTeam.Id, HOTeam.ClubGUID);
        this.IsBusy = false;

        // A null result keeps the previous TeamMemberGroups. UpdateTiles still runs and redraws
        // that old list, and the null is returned to the command.
        if (result != null)
        {
            // Sorting uses the default string order. For example, "U12" and "Keepere" are shown as
            // "Keepere", then "U12".
            this.TeamMemberGroups = result.OrderBy(x => x.Name).ToList();
        }

        UpdateTiles();
        return result;
    }

    public override void OnAssociatedListItemSelected(ListItemModel listItem)
    {
        base.OnAssociatedListItemSelected(listItem);
        // Only rows whose Payload is a TeamMemberGroupModel navigate. Other payloads get only the
        // base handling.
        if (listItem.Payload is TeamMemberGroupModel teamMemberGroup)
        {
            this.RequestPage(new PageRequest<(TeamMemberGroupModel TeamMemberGroup, HOTeamDTO HOTeam)>(PageIdentifier.HOEditTeamGroup, (teamMemberGroup, HOTeam)));
        }
    }

    private void UpdateTiles()
    {
        var items = new List<ListItemModel>();
        this.TeamMemberGroups?.ForEach(item =>
        {
            var listItemTileConfiguration = new ListItemTileConfiguration(TileIdentifier.ListItem)
            {
                ShowVisualClickEffect = true,
                LeftSideSquareColor = AlreTor.BLL.Drawing.ColorInfo.FromHex(item.Color.HexValue)
            };

            var listItem = new ListItemModel()
            {
                CellIdentifier = TileIdentifier.ListItem.ToString(),
                TileConfiguration = listItemTileConfiguration,
                Title = item.Name,
                ShowChevron = true,
                Payload = item,
                SectionHeaderConfiguration = new ListSectionHeaderConfiguration()
                {
                    IgnoreTitle = true
                }
            };
            items.Add(listItem);
        });

        // When there are no groups, either a null or an empty list, an empty-data message with a
        // create button replaces the list.
        if (items.NullOrEmpty())
        {
            this.SectionedListItems = ListItemModelFactory.NoDataDescription.SectionedList("Der blev ikke fundet nogen spillergrupper", new ButtonConfiguration("Opret spillergruppe", ButtonConfiguration.ColorStyle.BlackGhost, AlreTor.BLL.SizeCategory.Large, () =>
            {
                this.RequestPage(new PageRequest<(TeamMemberGroupModel TeamMemberGroup, HOTeamDTO HOTeam)>(PageIdentifier.HOEditTeamGroup, (null, HOTeam)));
            }));
            return;
        }

        // All groups go into one section.
        var result = new List<List<ListItemModel>>()
        {
            items
        };

        this.SectionedListItems = result;
    }

    #endregion
}
