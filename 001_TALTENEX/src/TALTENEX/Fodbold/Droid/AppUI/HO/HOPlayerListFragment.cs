/*
 * Shows the member list for one team as a child page of a pager. The constructor builds the view
 * model from the team DTO. ViewDidLoad creates the list, wires the reactive bindings and then
 * starts loading the members. Taps on list items go through OnListItemSelected, which either opens
 * a player's detail page or asks the view model for a sort order.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using System;

namespace TALTENEX.Fodbold.Droid.AppUI.HO;

public class HOPlayerListFragment : FragmentBase, IViewFor<HOPlayerListViewModel>
{
    /// <summary>
    /// The view model is kept in the base class's BaseViewModel, and the getter casts it back to
    /// the concrete type.
    /// </summary>
    public new HOPlayerListViewModel? ViewModel { get => (HOPlayerListViewModel?) BaseViewModel; set => BaseViewModel = value; }
    object? IViewFor.ViewModel { get => ViewModel; set => ViewModel = (HOPlayerListViewModel?) value; }

    public HOPlayerListFragment(TALTENEX.Fodbold.BLL.DAL.AppService.DTO.HOTeamDTO hoTeam)
    {
        // Mode and UIFeatures are set before the view model is created because the initializer
        // below copies both into it.
        Mode   = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        AddUIFeature(UIFeature.FlatListView);

        ViewModel = new HOPlayerListViewModel(hoTeam)
        {
            PageMode   = Mode,
            AssociatedUIFeatures     = UIFeatures
        };
    }
    public HOPlayerListFragment() { }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        InitView();
        SetupRX();
        // A ReactiveUI command's Execute only runs once it is subscribed, so Subscribe() here is
        // what starts loading the members.
        ViewModel.GetHOTeamMemberList.Execute().Subscribe();
    }

    private void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, ip =>
        {
            // The selected index path is handed to the view model, which owns the selection.
            ViewModel.SelectedListIndexPath = ip;
        },UIFeatures);
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        // The two checks are independent. A player payload opens HOPlayerFragment with the team's
        // club id, club GUID, role and team id. A sorting cell makes the view model offer a sort
        // order.
        if (listItem.Payload is BLL.DAL.AppService.DTO.HOTeamMemberDTO player)
        {
            new HOPlayerFragment(player,ViewModel.Team.ClubId,ViewModel.Team.ClubGUID,ViewModel.TeamRole,ViewModel.Team.Id).Push();
        }
        if (listItem.CellIdentifier == TileIdentifier.SortingListItem.ToString())
        {
            ViewModel.PickSorting();
        }

    }
}
