/*
 * Shows a list of clubs as a flexible-scroll page. The constructor sets the styling and features
 * and creates the view model. ViewDidLoad wires the reactive subscriptions and asks the view model
 * for page headers, and once PageHeaderItems is non-null, InitView builds the flexible controller
 * from the nested data source. That source supplies the floating header, the content header and a
 * pager whose pages host a recycler view. A row tap writes SelectedListIndexPath, a non-null
 * SelectedClub pushes that club's news list, and OnResume reloads the club list on every resume.
 */
using System;
using System.Reactive.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using static AlreTor.BLL.RxUI.RxInteraction;
using AndroidColor = Android.Graphics.Color;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.ClubCMS;

public class ClubCMSClubListFragment : FragmentBase, IViewFor<ClubCMSClubListViewModel>
{
    // This is the strongly typed ViewModel property
    public new ClubCMSClubListViewModel ViewModel
    {
        // The view model is stored in the base class's BaseViewModel, so this property only casts;
        // an object of another type stored there makes the getter throw InvalidCastException.
        get => (ClubCMSClubListViewModel)base.BaseViewModel;
        set => base.BaseViewModel = value;
    }

    // This is the non-strongly typed equivalent required by IViewFor
    object IViewFor.ViewModel
    {
        get => ViewModel;
        // A null value passes through the cast, but an object of another type throws.
        set => ViewModel = (ClubCMSClubListViewModel)value;
    }

    public ClubCMSClubListFragment()
    {
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = VisualAppearance.Light;
        Mode = PageMode.FlexibleController;

        PageTopBackgroundImageReference = new("ClubPage");

        UIFeatures = [
            UIFeature.FloatingMenu,
            UIFeature.SectionedListView,
            UIFeature.ContextMenu,
        ];

        // The view model is created in the constructor because ViewDidLoad dereferences ViewModel
        // when it calls SetupRX and InitPageHeadersIfNeeded.
        ViewModel = new();
    }

    protected override void SetupRXValueObservables()
    {
        // The base subscriptions are set up first, and this page appends its own to the same
        // valueObservables collection.
        base.SetupRXValueObservables();

        // The Where skips null values, and ObserveOn delivers callbacks on the
        // SynchronizationContext that is current when this pipeline is built.
        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.PageHeaderItems)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x =>
            {
                // Every non-null PageHeaderItems value rebuilds the flexible controller, not just
                // the first one.
                InitView();
            }));

        valueObservables.Add(ViewModel
            .WhenAnyValue(vm => vm.SelectedClub)
            .Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(x =>
            {
                // The selection is reset before the push, so picking the same club again is a new
                // change; the null this emits is dropped by the Where above.
                ViewModel.SelectedClub = null;
                new ClubCMSClubNewsListFragment(x).Push();
            }));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();

        // The headers are requested after the subscriptions exist, and the PageHeaderItems
        // subscription then calls InitView.
        ViewModel.InitPageHeadersIfNeeded();
    }

    public override void OnResume()
    {
        base.OnResume();

        // ReactiveCommand.Execute returns a cold observable, so the empty Subscribe is what starts
        // the reload; the result is not read here.
        ViewModel.GetClubCMSClubList.Execute().Subscribe();
    }

    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    #region Flexible Controller:
    private class FlexibleDataSource(ClubCMSClubListFragment fragment) : FlexibleScrollDataSource(false)
    {
        private readonly ClubCMSClubListFragment _fragment = fragment;

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            // The first item whose Extras is a PageHeaderConfiguration drives the header, and any
            // later matches are ignored.
            var item = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (item != null)
            {
                // If the factory returns null, the base header is used instead; a non-null result
                // of another type makes the cast throw.
                Header = (BaseFloatingPageHeaderFragment?)PageHeaderFactory.CreateHeaderFragment(item, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
            }
            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo? color)
        {
            // The caller's colour wins, and when it is null the fragment's
            // BottomContentBackgroundColor is used.
            return new ViewHeaders.ContentViewHeader(_fragment.Activity!)
            {
                BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
            };
        }

        public override Fragment GetBottom()
        {
            // The pager is stored on the fragment so the fragment can reach it later.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    private class PagerFragment : FootballContentPagerFragment
    {
        private ClubCMSClubListFragment _fragment;

        public PagerFragment(ClubCMSClubListFragment fragment)
        {
            _fragment = fragment;
        }

        /// <summary>
        /// This constructor leaves _fragment null, so GetPage relies on the pager having been built
        /// through the other constructor.
        /// </summary>
        public PagerFragment() { }

        protected override Fragment GetPage(int index)
        {
            var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                base.Context!,
                _fragment.UIFeatures,
                (item) => { _fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(item); },
                out var recyclerView);
            // Each call overwrites the fragment's RecyclerView, so the fragment holds the recycler
            // view of the most recently created page.
            _fragment.RecyclerView = recyclerView;
            return SetIndexedPage(fragment, index);
        }
    }
    #endregion

    #region Widgets:
    #endregion
}
