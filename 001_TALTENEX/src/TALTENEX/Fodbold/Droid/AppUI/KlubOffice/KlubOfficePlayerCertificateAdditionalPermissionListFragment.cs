/*
 * Shows a Klub Office list page inside a flexible scroll controller. The constructor builds the
 * list view model from optional club access data and a subtitle, and two extra constructors feed
 * it from a page request or with nothing. Once header items arrive, the nested data source
 * supplies the header, the content header and a pager. Each pager page builds a recycler view that
 * writes the user's selection to the view model and hands the view back to the fragment, whose
 * OnRecyclerViewSet hook then loads the list. Later resumes reload it.
 */
using static System.AppPageManager;
using System.Linq;
using Android.Graphics;
using Android.Views;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using Fragment = AndroidX.Fragment.App.Fragment;
using Direction = AlreTor.BLL.Direction;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice;

[Page("KlubOfficePlayerCertificateAdditionalPermissionListPage")]
public class KlubOfficePlayerCertificateAdditionalPermissionListFragment : FragmentBase, IViewFor<KlubOfficePlayerCertificateAdditionalPermissionListViewModel>
{
    /// <summary>
    /// Typed view over BaseViewModel; the getter's cast throws if BaseViewModel holds a different
    /// view model type.
    /// </summary>
    public KlubOfficePlayerCertificateAdditionalPermissionListViewModel? ViewModel
    {
        get => (KlubOfficePlayerCertificateAdditionalPermissionListViewModel?)BaseViewModel;
        set => BaseViewModel = value;
    }

    /// <summary>
    /// Untyped ReactiveUI entry point; assigning an object of another type throws
    /// InvalidCastException at the cast.
    /// </summary>
    object? IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (KlubOfficePlayerCertificateAdditionalPermissionListViewModel?)value;
    }
    
    /// <summary>
    /// Both arguments may be null; clubAccess goes to the view model constructor and subtitle
    /// becomes ViewSubtitle.
    /// </summary>
    public KlubOfficePlayerCertificateAdditionalPermissionListFragment(ClubAccessModel? clubAccess, string? subtitle) : base()
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
        HoldRecyclerViewRevealUntilRendered = true;
        ReceiveGlobalScrollUpdates = true;
        // FlatListView, unlike ScrollView on the form pages, matches the recycler view that the
        // pager creates.
        UIFeatures = new[] { UIFeature.FloatingMenu, UIFeature.FlatListView };
        
        // Mode and UIFeatures are assigned above, so the initializer copies this page's values
        // into the view model.
        ViewModel = new KlubOfficePlayerCertificateAdditionalPermissionListViewModel(clubAccess)
        {
            ViewSubtitle = subtitle,
            PageMode = Mode,
            AssociatedUIFeatures = UIFeatures
        };
    }

    /// <summary>
    /// Unpacks the request's payload and subtitle into the main constructor.
    /// </summary>
    public KlubOfficePlayerCertificateAdditionalPermissionListFragment(PageRequest<ClubAccessModel> pageRequest) :
        this(pageRequest.Payload, pageRequest.PageSubtitle)
    {
    }
    
    /// <summary>
    /// Chains with both values null, giving a view model with no club access and no subtitle.
    /// </summary>
    public KlubOfficePlayerCertificateAdditionalPermissionListFragment() : this(null, null)
    {
    }
    
    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        
        SetupRX();
    }

    public override void OnResume()
    {
        base.OnResume();
        // The first load comes from OnRecyclerViewSet, so a resume only reloads when resumeCount
        // is above 1; for example, when the page is first shown the count is 1 and nothing runs,
        // and when the user comes back from another page the count is 2 and the list is refreshed.
        if (resumeCount > 1)
        {
            ViewModel!.LoadList();
        }
    }

    protected override void OnPageHeaderItemsWasSet()
    {
        base.OnPageHeaderItemsWasSet();
        
        // The data source is created only after header items exist, because its GetHeader reads
        // them.
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnRecyclerViewSet()
    {
        base.OnRecyclerViewSet();
        // Initial load, which can only happen once the recycler view exists to show the rows.
        ViewModel!.LoadList();
    }

    public override void OnGlobalScrollStarted(Direction direction)
    {
        base.OnGlobalScrollStarted(direction);

        // Only an upward scroll collapses the top-aligned form; scrolls in any other direction
        // leave it as it is.
        if (direction == Direction.Up)
        {
            CollapseContentTopAlignedForm();
        }
    }
    
    /// <summary>
    /// Supplies the flexible controller's header, content header and bottom pager, and keeps the
    /// owning fragment so it can read its view model and store the pager on it.
    /// </summary>
    private class FlexibleDataSource(KlubOfficePlayerCertificateAdditionalPermissionListFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly KlubOfficePlayerCertificateAdditionalPermissionListFragment _fragment = fragment;
        
        public override FlexibleScrollHeaderFragment? GetHeader()
        {
            // The first item whose Extras is a PageHeaderConfiguration becomes the main header;
            // when there is none, the plain base header is used.
            var headerConfig = _fragment.ViewModel!.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (headerConfig != null) 
            { // main header
                // A null result from the factory falls back to the base header.
                Header = PageHeaderFactory.CreateHeaderFragment(
                             headerConfig,
                             _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                return Header;
            }

            // The cast throws if the base header is not a BaseFloatingPageHeaderFragment.
            Header = (BaseFloatingPageHeaderFragment)base.GetHeader()!;
            return Header;
        }

        /// <summary>
        /// A null color uses the fragment's BottomContentBackgroundColor; otherwise the native form
        /// of the given color is used.
        /// </summary>
        public override ViewGroup? GetContentHeader(ColorInfo? color)
            => new ContentViewHeader(_fragment.Activity!)
            {
                BackgroundColor = color == null ? _fragment.BottomContentBackgroundColor : color.NativeColor()
            };
        
        public override Fragment? GetBottom()
        {
            // The pager is kept on the fragment as PagerController as well as returned.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment(KlubOfficePlayerCertificateAdditionalPermissionListFragment fragment) : FootballContentPagerFragment
    {
        private readonly KlubOfficePlayerCertificateAdditionalPermissionListFragment _fragment = fragment;

        public PagerFragment() : this(null!)
        {
        }
        
        protected override Fragment GetPage(int index)
        {
            // The recycler page gets the view model's filter control configuration and the page's
            // UIFeatures; its callback stores each selected index path in SelectedListIndexPath.
            var contentFragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                _fragment.Context!, _fragment.ViewModel!.GetListFilterControlConfiguration(), _fragment.UIFeatures,
                c => _fragment.ViewModel!.SelectedListIndexPath = c, out var recyclerView);
            // Assigning the recycler view to the fragment leads to OnRecyclerViewSet, which
            // performs the first LoadList.
            _fragment.RecyclerView = recyclerView;

            return SetIndexedPage(contentFragment, index);
        }
    }
}
