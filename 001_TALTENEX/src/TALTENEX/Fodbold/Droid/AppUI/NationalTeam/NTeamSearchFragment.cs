/*
 * Shows a page where the user picks a national team from a sectioned list, under a slim header and
 * a sponsor banner. The constructor sets the page styling and features and creates the view model.
 * ViewDidLoad builds the header and banner before the list, because the list is anchored below the
 * banner. Only after that does it set up the reactive bindings and ask the view model to
 * initialise its forms. Row taps are written back to the view model as SelectedListIndexPath, and
 * closing the page calls the view model's CleanUp.
 */
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.Sponsor;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using TALTENEX.Fodbold.BLL.Sponsor;

namespace TALTENEX.Fodbold.Droid.AppUI.NationalTeam;

public class NTeamSearchFragment : FragmentBase, IViewFor<NTeamSearchViewModel>
{
    #region Property members

    /// <summary>
    /// A typed view over BaseViewModel. Both accessors go through the base storage, so this
    /// property and the IViewFor property always agree.
    /// </summary>
    public new NTeamSearchViewModel ViewModel
    {
        get => (NTeamSearchViewModel)BaseViewModel;
        set
        {
            BaseViewModel = value;
        }
    }

    object IViewFor.ViewModel
    {
        get => ViewModel;
        set
        {
            // Assigning a value of any other type throws InvalidCastException here.
            ViewModel = (NTeamSearchViewModel)value;
        }
    }
    #endregion

    #region Constructors

    public NTeamSearchFragment()
    {
        Mode = PageMode.Normal;
        PageBackgroundColor = StyleManager.AppColor.White.Color;
        BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
        ViewModel = new NTeamSearchViewModel();
        BottomGapFillerViewColor = StyleManager.AppColor.BackgroundRed.Color;
        UIFeatures = new[]
        {
            UIFeature.FloatingMenu,
            UIFeature.SlimPageHeader,
            UIFeature.ContentViewHeader,
            UIFeature.SectionedListView
        };
    }

    #endregion

    #region Lifecycle

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        InitHeader();
        InitView();
        SetupRX();
        ViewModel.InitForms();
    }

    protected override void ViewWillClose()
    {
        base.ViewWillClose();
        ViewModel?.CleanUp();
    }

    #endregion

    #region UI

    private SlimPageHeaderView _headerView;
    private BannerView2 _bannerView;

    private void InitHeader()
    {
        _headerView = PageHeaderFactory.CreateSlim(Context, new SlimPageHeaderConfiguration {
            Title = "Vælg landshold"
        });
        SafeView.Add(_headerView);
        ANLayoutConstraints.Activate(
            _headerView.ConstrainTop(),
            _headerView.ConstrainFillWidth(15.Px()),
            _headerView.ConstrainWrapHeight()
        );

        var sponsorInfo = new SponsorInfo(SponsorInfo.GetBannerType(SponsorBannerType.NationalTeam_Search));
        _bannerView = new BannerView2(Context, sponsorInfo.BannerType, 1f, sponsorInfo.KeyValuePairs);
        _bannerView.BottomMarginWhenExpanded = 200.Px();
        SafeView.Add(_bannerView);
        // The banner starts at zero height and collapses if loading fails, so a failed banner
        // leaves no gap between the header and the list.
        _bannerView.LoadFailure += (s, o) => _bannerView.Collapse();
        ANLayoutConstraints.Activate(
            _bannerView.Constrain(ConstraintAnchor.Top, _headerView, ConstraintAnchor.Bottom),
            _bannerView.ConstrainFillWidth(),
            _bannerView.ConstrainHeight(0) // starts out collapsed
        );
    }

    private void InitView()
    {
        // The list is placed below _bannerView. A selected row arrives as indexPath and is
        // converted with IndexPath.FromRow before it is stored on the view model. The UIFeatures
        // set in the constructor, including SectionedListView, are passed through.
        RecyclerView = RecyclerViewFactory.Add(SafeView, _bannerView, 0, indexPath => { ViewModel.SelectedListIndexPath = AlreTor.BLL.DataSet.IndexPath.FromRow(indexPath); }, UIFeatures);
    }

    #endregion
}
