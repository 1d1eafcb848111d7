/*
 * Shows the favorites match program as a sectioned list under a segmented control, as a child page
 * inside a pager. The constructor creates the view model with this page's mode and UI features.
 * ViewDidLoad hands over the request origin, initialises the form, builds the views and then sets
 * up bindings. ViewWillClose lets the view model clean up. A list selection either moves the list
 * refresh forward or opens a match page.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Match;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;

namespace TALTENEX.Fodbold.Droid.AppUI.Favorites
{
public class FavoritesMatchProgramFragment : FragmentBase, IViewFor<FavoritesMatchProgramViewModel>
{
    public FavoritesMatchProgramViewModel ViewModel
    {
        get => (FavoritesMatchProgramViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (FavoritesMatchProgramViewModel)value;
    }

    public FavoritesMatchProgramFragment() 
    {
        Mode = PageMode.PagerChild;
        PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
        UIFeatures = [UIFeature.SectionedListView];
        // The view model receives the mode and features assigned just above, so those assignments
        // must stay before it is created.
        ViewModel = new FavoritesMatchProgramViewModel { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // PageRequestOrigin is copied before InitMatchProgramForm runs, and InitView runs before
        // SetupRX so the segmented control and list exist when bindings are set up.
        ViewModel.PageRequestOrigin = PageRequestOrigin;
        ViewModel.InitMatchProgramForm();

        InitView();
        SetupRX();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();

        ViewModel?.CleanUp();
    }

    private void InitView()
    {
        SegmentedControl = SegmentedControlFactory.Add(SafeView, ViewModel.SegmentedControlConfiguration);
        // The list is placed relative to the segmented control; a row tap is converted into an
        // IndexPath and stored as the view model's selection.
        RecyclerView = RecyclerViewFactory.Add(SafeView, SegmentedControl, 0, (indexPath) =>
        {
            ViewModel.SelectedListIndexPath = IndexPath.FromRowSection(indexPath.Row, indexPath.Section);
        }, UIFeatures);

        RecyclerView.SetBackgroundColor(PageBackgroundColor);
        ViewModel.EstimatedListItemsHeight = 150.Px();
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        if (listItem.IsFetchForwardItem)
        {
            ViewModel.ListRefresh.Forward();
            return;
        }

        // Rows whose payload is not a UnifiedMatch are ignored.
        if (listItem.Payload is UnifiedMatch match)
        {
            // The match opens on its facts only when the tile allows facts, the result may be
            // shown, and the match is live or finished. For example, a live match with
            // CanShowFacts and ShowResult true gets "MatchFact", while a finished match with
            // ShowResult false opens with an empty deep link.
            bool matchHasFacts = (listItem.TileConfiguration as MatchProgramTileConfiguration).CanShowFacts && match.ShowResult;
            bool canPushMatch = (match.LiveScoreStatus == LiveScoreStatus.Finished || match.LiveScoreStatus == LiveScoreStatus.Live) && matchHasFacts;
            new MatchFragment(match.MatchId, match.PoolId, deepLinkID: canPushMatch ? "MatchFact" : "").Push();
        }
    }
}
}
