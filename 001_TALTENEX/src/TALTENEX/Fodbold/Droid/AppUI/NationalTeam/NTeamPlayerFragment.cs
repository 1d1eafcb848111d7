/*
 * Shows one national-team player as a page with a person header (name, birthday and age, profile
 * image) above a pager of list content, driven by an NTeamPlayerViewModel built from player,
 * gender and team type. ViewDidLoad sets up the reactive subscriptions first and only then
 * prepares header items and runs GetPlayer, so the values those produce reach the subscribers. A
 * non-null PageHeaderItems builds the flexible controller through FlexibleDataSource, which
 * creates the header and a PagerFragment for the bottom, and a non-null Player refreshes the
 * header texts and image. The nested classes keep a reference to this fragment and write its
 * Header, PagerController and RecyclerView.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.UI;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using AndroidX.Fragment.App;
using Android.Views;
using AlreTor.BLL.CurrentPlatform;

namespace TALTENEX.Fodbold.Droid.AppUI.NationalTeam;

[Page("NTeamPlayerPage")]
public class NTeamPlayerFragment : FragmentBase, IViewFor<NTeamPlayerViewModel>
{
    public new NTeamPlayerViewModel ViewModel
    {
        get => (NTeamPlayerViewModel)BaseViewModel;
        set => BaseViewModel = value;
    }

    object? IViewFor.ViewModel
    {
        get => ViewModel;
        set => ViewModel = (NTeamPlayerViewModel?)value;
    }
    
    public NTeamPlayerFragment(NTeamPlayerDTO player,
                              Gender gender,
                              NTeamTeamTypeDTO teamType)
    {
        Mode = PageMode.FlexibleController;
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;

        UIFeatures = new UIFeature[]
        {
            UIFeature.FloatingMenu,
            UIFeature.FlatListView
        };
        
        ViewModel = new NTeamPlayerViewModel(player, gender, teamType);
    }

    /// <summary>
    /// Unpacks the request payload in tuple order: Item1 is the player, Item2 the gender and Item3
    /// the team type.
    /// </summary>
    public NTeamPlayerFragment(System.AppPageManager.PageRequest<Tuple<NTeamPlayerDTO, Gender, NTeamTeamTypeDTO>> pageRequest) : this(pageRequest.Payload.Item1, pageRequest.Payload.Item2, pageRequest.Payload.Item3)
    {
        
    }
    
    // We need the default constructor, otherwise the app will crash when recreated. The reason is
    // that when the app has been closed by the OS in order to save resources, the app will be recreated.
    // If this class has no default constructor, the app will crash on recreation.
    public NTeamPlayerFragment()
    { }
    
    /// <summary>
    /// Both subscriptions observe on the SynchronizationContext current when this method runs and
    /// are kept in valueObservables; WhereNotNull keeps either callback from running before its
    /// value exists.
    /// </summary>
    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // Every non-null PageHeaderItems value rebuilds the flexible controller, header and pager
        // included.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x =>
        {
            InitView();
        }));
        
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.Player).WhereNotNull().ObserveOn(SynchronizationContext.Current).Subscribe(x =>
        {
            UpdateData();
        }));      
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();

        ViewModel.InitPageHeadersIfNeeded();
        // Subscribe with no handlers only starts the command; the loaded player arrives through
        // the Player property and its subscription.
        ViewModel.GetPlayer.Execute().Subscribe();
    }
    
    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }
    
    private void UpdateData()
    {
        // InitForm runs before the header checks, so the form is prepared even when the header
        // view is not ready yet.
        ViewModel.InitForm();

        try
        {
            // If HeaderFragment is not a PersonPageHeaderFragment, the as-cast yields null and the
            // property access throws; the empty catch discards that and any other failure, leaving
            // the header unchanged until the next Player value.
            var personHeaderView = (HeaderFragment as PersonPageHeaderFragment).HeaderView;

            if (personHeaderView == null)
                return;
        
            var fullName = ViewModel.Player.FullName();

            // Two-line subtitle: birthday text first, age text second.
            var subtitle = $"{ViewModel.PlayerBirthdayText}{Environment.NewLine}{ViewModel.PlayerAgeText}";

            var bannerUrl = ViewModel.Player.ProfileImageUrl;

            (personHeaderView as PersonPageHeaderView).UpdateTextsAndImage(fullName, subtitle, bannerUrl, true);
        }
        catch (Exception)
        {
            
        }
    }
    
    private class FlexibleDataSource : FlexibleScrollDataSource
    {
        private readonly NTeamPlayerFragment _fragment;
        
        public FlexibleDataSource(NTeamPlayerFragment fragment) : base(false)
        {
            _fragment = fragment;
        }
        
        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // Uses the first header item whose Extras is a PageHeaderConfiguration, falling back
            // to the base header when none exists or the factory returns null. Either result is
            // cast to PersonPageHeaderFragment, which UpdateData relies on, and the cast throws
            // for any other type.
            var tileModel = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            
            if (tileModel != null)
            {
                Header = (PersonPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(tileModel, _fragment.ViewModel.NonPageHeaderConfigurationItems) 
                    ?? base.GetHeader());
                
                // The non-header items are handed to the fragment only when a configured header
                // item was found.
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
                Header = (PersonPageHeaderFragment)base.GetHeader();

            return Header;
        }
        
        public override ViewGroup GetContentHeader(ColorInfo? color)
        {
            // A null color falls back to the fragment's BottomContentBackgroundColor.
            var ch = new AppUI.ViewHeaders.ContentViewHeader(_fragment.Activity)
            {
                BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor
            };
            
            return ch;
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // Each call creates a new PagerFragment and replaces the fragment's PagerController
            // with it.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }    
    
    private class PagerFragment : FootballContentPagerFragment
    {
        private readonly NTeamPlayerFragment _fragment;
        
        public PagerFragment(NTeamPlayerFragment fragment)
        {
            _fragment = fragment;
        }
        
        public PagerFragment()
        { }
        
        /// <summary>
        /// Every page gets its own recycler-view fragment, and each call overwrites the fragment's
        /// RecyclerView, so it holds the most recently created page's list; a selected row goes
        /// through IndexPath.FromRow before being stored in the view model.
        /// </summary>
        protected override AndroidX.Fragment.App.Fragment GetPage(int index)
        {
            var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, _fragment.UIFeatures,
                indexPath =>
                {
                    _fragment.ViewModel.SelectedListIndexPath = AlreTor.BLL.DataSet.IndexPath.FromRow(indexPath);
                }, out var recyclerView);

            _fragment.RecyclerView = recyclerView;
            return SetIndexedPage(fragment, index);
        }
    }
}
