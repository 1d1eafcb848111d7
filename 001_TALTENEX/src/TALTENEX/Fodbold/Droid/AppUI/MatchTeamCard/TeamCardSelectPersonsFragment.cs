/*
 * Lists players or officials that can be picked for a match team card. The constructor styles the
 * page by mode and creates the view model from the person role and the id of the parent team card
 * view model. That role and the team card's IsABList flag decide between a sectioned and a flat
 * list. Taps write the index path into the view model. A request to edit player attributes arrives
 * as a view interaction and starts an editing fragment.
 */
using AlreTor.BLL;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewInteraction;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.RxUI;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Utils;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using AlreTor.BLL.Media;
using TALTENEX.Fodbold.BLL.TeamCard;
using TALTENEX.Fodbold.BLL.Media;

namespace TALTENEX.Fodbold.Droid.AppUI.MatchTeamCard;

/// <summary>
/// View for select player or official for match.
/// </summary>
public class TeamCardSelectPersonsFragment : FragmentBase, IViewFor<TeamCardSelectPersonsViewModel_Android>
{
    private TeamCardEditPlayerAttributesFragment _playerAttributesFragment;
    private CommonTiles.FormListItemTileView _searchForm;

    #region Properties

    public new TeamCardSelectPersonsViewModel_Android ViewModel { get { return (TeamCardSelectPersonsViewModel_Android)BaseViewModel; } set { BaseViewModel = value; } }
    object IViewFor.ViewModel { get { return ViewModel; } set { ViewModel = (TeamCardSelectPersonsViewModel_Android)value; } }

    #endregion

    /// <summary>
    /// teamCardViewModelId is the parent team card view model's RuntimeID, passed as a pager child
    /// page is built.
    /// </summary>
    public TeamCardSelectPersonsFragment(PageMode mode, TeamCardRole teamCardRole, string teamCardViewModelId)
    {
        Mode = mode;

        switch (Mode)
        {
            case PageMode.Normal:
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                AdjustUIOnListViewScrolledSensitivity = 1.16f;
                break;
            case PageMode.PagerChild:
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                // As a pager child the page keeps its subscriptions when it leaves the screen.
                UnsubscribeValueObservablesOnDisappear = false;
                break;
        }

        ViewModel = new TeamCardSelectPersonsViewModel_Android(teamCardRole, teamCardViewModelId);

        // Example: Player on an AB list gives a sectioned list; Official, or Player on another
        // list, gives a flat one.
        if (ViewModel.PersonRole == TeamCardRole.Player && ViewModel.TeamCardVM.IsABList)
            UIFeatures = [UIFeature.SectionedListView];
        else
            UIFeatures = [UIFeature.FlatListView];
    }

    public TeamCardSelectPersonsFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        InitView();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();

        // Null-conditional because the no-argument constructor leaves the view model unset.
        ViewModel?.CleanUp();
    }

    #region Init

    private void InitView()
    {
        RecyclerView = RecyclerViewFactory.Add(SafeView, (indexPath) =>
        {
            ViewModel.SelectedListIndexPath = indexPath;
        }, UIFeatures);
    }

    /// <summary>
    /// Only player-attribute edits are handled; other configurations are ignored. The started
    /// fragment is kept in a field.
    /// </summary>
    protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
    {
        if (configuration is TeamCardEditPlayerAttributesViewInteraction viewInteraction)
        {
            _playerAttributesFragment = TeamCardEditPlayerAttributesFragment.Start(viewInteraction);
        }
    }

    #endregion
}
