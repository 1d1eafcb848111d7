/*
 * Lists the laws for one laws context in a flexible-scroll page and opens the one the user picks.
 * ViewDidLoad sets up bindings and asks the view model to create its header items. Each non-null
 * PageHeaderItems value then runs InitView, which installs the FlexibleDataSource and starts the
 * form. A row tap becomes an IndexPath in SelectedListIndexPath. A change of SelectedLawsOfTheGame
 * opens the law in the browser when it is a file, or pushes a LawsOfTheGameItemFragment otherwise,
 * then clears the selection. ViewWillClose calls the view model's CleanUp.
 */
using Android.Views;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using static System.AppPageManager;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Utilities;
using AlreTor.BLL.Drawing;
using static TALTENEX.Fodbold.BLL.ViewModels.LawsOfTheGameViewModel;

namespace TALTENEX.Fodbold.Droid.AppUI.LawsOfTheGame;


public class LawsOfTheGameListFragment : FragmentBase, IViewFor<LawsOfTheGameViewModel> {
    #region ReactiveUI

    public new LawsOfTheGameViewModel? ViewModel {
        get => (LawsOfTheGameViewModel)BaseViewModel!;
        set => BaseViewModel = value;
    }

    object? IViewFor.ViewModel {
        get => ViewModel;
        set => ViewModel = (LawsOfTheGameViewModel?)value;
    }

    protected override void SetupRXValueObservables() {
        base.SetupRXValueObservables();

        valueObservables.Add(ViewModel!.WhenAnyValue(vm => vm.PageHeaderItems)
           .Where(x => x != null)
           .ObserveOn(SynchronizationContext.Current!)
           .Subscribe(x => {
               // There is no guard here, so every non-null PageHeaderItems value rebuilds the
               // flexible controller and calls InitForm again.
               InitView();
           }));


        valueObservables.Add(ViewModel!.WhenAnyValue(vm => vm.SelectedLawsOfTheGame)
           .Where(x => x != null)
           .ObserveOn(SynchronizationContext.Current!)
           .Subscribe(x => {
               // File entries open their Url in the external browser; all other entries open in
               // the in-app item page with the current laws context.
               if (x.IsFile) {
                   BrowserUtils.LaunchBrowser(x.Url);

               } else {
                   new LawsOfTheGameItemFragment(x, ViewModel.SelectedLawsContext).Push();
               }

               // Clearing the selection makes picking the same law again a new change, so it
               // reopens. The Where filter drops the null this produces.
               ViewModel.SelectedLawsOfTheGame = null;
           }));

        valueObservables.Add(ViewModel!.WhenAnyValue(vm => vm.CloseKeyboard)
           .WhereNotNull()
           .ObserveOn(SynchronizationContext.Current!)
           .Subscribe(x => {
              // The only action is resetting the flag; WhereNotNull ignores the resulting null, so
              // this does not trigger itself again.
              ViewModel.CloseKeyboard = null;
           }));
    }

    #endregion

    #region Ctor

    /// <summary>
    /// BottomContentBackgroundColor is not set here, so GetContentHeader's fallback uses whatever
    /// FragmentBase holds. The view model also gets no PageMode or AssociatedUIFeatures.
    /// </summary>
    public LawsOfTheGameListFragment(LawsOfTheGameViewModel.LawsContext lawsType) {
        PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
        Mode = PageMode.FlexibleController;
        PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
        UIFeatures = [UIFeature.FloatingMenu, UIFeature.FlatListView];
        ViewModel = new LawsOfTheGameViewModel(lawsType);
    }

    /// <summary>
    /// Leaves ViewModel unset, although SetupRXValueObservables dereferences it.
    /// </summary>
    public LawsOfTheGameListFragment() { }

    #endregion

    #region Events

    public override void ViewDidLoad() {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons();
        SetupRX();
        // SetupRX runs first, so the PageHeaderItems subscription exists when this fills the
        // header items and can call InitView.
        ViewModel!.InitPageHeadersIfNeeded();
    }

    protected override void ViewWillClose() {
        base.ViewWillClose();
        // The null-conditional call skips CleanUp when no view model was ever set.
        ViewModel?.CleanUp();
    }

    #endregion

    #region Public / Internal

    #endregion

    #region Private

    void InitView() {
        InitFlexibleController(new FlexibleDataSource(this));

        // Starts the form only after the data source is installed.
        ViewModel!.InitForm();
    }
    #endregion

    #region Other Public Members

    #endregion

    #region Other non-public Members
    class FlexibleDataSource : FlexibleScrollDataSource {
        readonly LawsOfTheGameListFragment _fragment;

        public FlexibleDataSource(LawsOfTheGameListFragment fragment) : base(false) {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment? GetHeader() {
            // Finds the first PageHeaderConfiguration item; a null PageHeaderItems throws.
            var firstTile = _fragment.ViewModel!.PageHeaderItems!.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (firstTile != null) {
                Header = PageHeaderFactory.CreateHeaderFragment(firstTile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            
            } else {
                // The base header is kept as returned, without a cast to a floating header type.
                Header = base.GetHeader();
            }
           
            return Header;
        }

        /// <summary>
        /// A null colour falls back to the fragment's BottomContentBackgroundColor.
        /// </summary>
        public override ViewGroup GetContentHeader(ColorInfo? color) => new ViewHeaders.ContentViewHeader(_fragment.Activity!) { BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor };

        public override AndroidX.Fragment.App.Fragment? GetBottom() {
            // The pager is kept on the fragment so the fragment can reach its bottom content.
            _fragment.PagerController = new PagerFragment(_fragment);

            return _fragment.PagerController;
        }
    }

    class PagerFragment : FootballContentPagerFragment {
        readonly LawsOfTheGameListFragment _fragment;

        public PagerFragment(LawsOfTheGameListFragment fragment) {
            _fragment = fragment;
        }

        /// <summary>
        /// Without the fragment reference, GetPage would dereference a null _fragment.
        /// </summary>
        public PagerFragment() { }

        protected override AndroidX.Fragment.App.Fragment? GetPage(int index) {
            // Here the callback receives a row number, and IndexPath.FromRow wraps it before it
            // reaches SelectedListIndexPath. Each page created replaces the fragment's
            // RecyclerView.
            var result = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context!,
                _fragment.UIFeatures,
                row => _fragment!.ViewModel!.SelectedListIndexPath = AlreTor.BLL.DataSet.IndexPath.FromRow(row),
                out var recyclerView);

            _fragment.RecyclerView = recyclerView;
            return SetIndexedPage(result, index);
        }
    }

    #endregion
}
