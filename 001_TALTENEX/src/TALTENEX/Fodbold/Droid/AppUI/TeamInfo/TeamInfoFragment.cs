// The team info page: a segmented control (general, statistics, contacts) over the team info view model's list.
using System;
using ReactiveUI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.UI;

namespace TALTENEX.Fodbold.Droid.AppUI.TeamInfo;

[Page("TeamInfoPage")]
public class TeamInfoFragment : FragmentBase, IViewFor<TeamInfoViewModel>
{
    /// <summary>
    /// The typed view model is stored in FragmentBase's BaseViewModel, and this property casts it
    /// back.
    /// </summary>
    public TeamInfoViewModel ViewModel
    {
        get => (TeamInfoViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// ReactiveUI sets the model through this untyped property. A value of any other type throws
    /// InvalidCastException here.
    /// </summary>
    object IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (TeamInfoViewModel)value;
    }

    /// <summary>
    /// initialSegment opens the statistics (1) or the contacts (2) segment first; else the general one.
    /// </summary>
    public TeamInfoFragment(PageMode mode, int teamId, int poolId, int initialSegment = 0)
    {
        Mode = mode;

        // In pager-child mode only a gray background is set. Every other mode gets the red
        // background, a light status bar and the ClubPage header image.
        switch (Mode)
        {
            case PageMode.PagerChild:
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                break;
            default:
                PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                StatusBarStyle = VisualAppearance.Light;
                PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                break;
        }

        UIFeatures = [UIFeature.SectionedListView];

        // The view model receives the same UI features as the page, together with the segment to
        // open first.
        ViewModel = new TeamInfoViewModel(teamId, poolId, mode)
                    {
                        InitialSegment = initialSegment,
                        AssociatedUIFeatures = UIFeatures
                    };
    }

    /// <summary>
    /// Page requests always open in Normal mode. The child page identifier is read as the initial
    /// segment number.
    /// </summary>
    public TeamInfoFragment(TeamInfoPageRequest pageRequest)
        : this(PageMode.Normal, pageRequest.TeamId, pageRequest.PoolId, pageRequest.ChildPageIdentifier.ToInt())
    {
    }

    /// <summary>
    /// This constructor sets neither Mode nor ViewModel. ViewDidLoad dereferences ViewModel, so a
    /// view model must be assigned before this instance loads.
    /// </summary>
    public TeamInfoFragment()
    {
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();

        // The segmented control is created first because the recycler view is anchored below it
        // with a 10 px gap.
        SegmentedControl = SegmentedControlFactory.Add(SafeView, ViewModel.SegmentedControlConfiguration);

        RecyclerView = RecyclerViewFactory.Add(SafeView,
                                               SegmentedControl,
                                               10.Px(),
                                               (Action<IndexPath>)(ip => ViewModel.SelectedListIndexPath = ip),
                                               UIFeatures);

        // Bindings start only after both controls exist.
        SetupRX();
    }

    protected override void OnFirstResume()
    {
        // Initial data is requested on the first resume only.
        ViewModel.GetInitialData();
    }

    protected override void OnListItemSelected(ListItemModel listItem)
    {
        // The two identifier checks are independent. A cell matching neither check is ignored.
        if (listItem.CellIdentifier == TileIdentifier.SortingListItem.ToString())
        {
            ViewModel.PickSearchFilter();
        }

        if (listItem.CellIdentifier == TileIdentifier.InfoBoxTileView.ToString())
        {
            ViewModel.OpenInfoBoxLink();
        }
    }
}
