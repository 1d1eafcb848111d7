/*
 * Builds a news settings page as a flexible scroll page. Its view model is created with true, and
 * the page uses the floating menu and flat list features. Loading the view wires the subscriptions
 * and then asks the view model for the news settings header items. When those items arrive, the
 * flexible controller is built: a header from the page header configuration, a content header, and
 * a pager whose page is a recycler view. Selected rows are written back to the view model. News
 * unions are requested on the first resume only.
 */
using System;
using System.Linq;
using System.Threading;
using Android.Content;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;
using TALTENEX.Fodbold.Droid.AppUI.Controls.FDK;
using TALTENEX.Fodbold.Droid.AppUI.News;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.ErrorHandling;
using AndroidX.Fragment;
using Android.Views;
using System.Reactive.Linq;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.News;

public class NewsSettingsFragment : FragmentBase, IViewFor<NewsListViewModel>
{
    /// <summary>
    /// Stores the view model in BaseViewModel and casts it back on read.
    /// </summary>
    public new NewsListViewModel ViewModel { get => (NewsListViewModel)BaseViewModel; set => BaseViewModel = value; }
    object IViewFor.ViewModel { get => ViewModel; set => ViewModel = (NewsListViewModel)value; }

    public NewsSettingsFragment()
    {
        PageBackgroundColor = TALTENEX.Fodbold.BLL.Styling.StyleManager.AppColor.BackgroundRed.Color;
        StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
        Mode = PageMode.FlexibleController;

        PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
        // Assigns the feature list outright rather than adding to the base list, so only these two
        // features are set.
        UIFeatures = [
            UIFeature.FloatingMenu,
            UIFeature.FlatListView
        ];
        ViewModel = new NewsListViewModel(true); 
    }

    protected override void SetupRXValueObservables()
    {
        base.SetupRXValueObservables();

        // Any non-null PageHeaderItems value rebuilds the flexible controller on the
        // SynchronizationContext current when the chain is built.
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems).Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                InitView();
            }));
        valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UserContentError).Where(x => x != null)
            .ObserveOn(SynchronizationContext.Current).Subscribe(x => {
                ShowUserContentError(x);
            }));
    }

    public override void ViewDidLoad()
    {
        base.ViewDidLoad();
        SetDefaultNavigationBarButtons(null);
        SetupRX();

        // Called after SetupRX, so the header items it produces arrive through the PageHeaderItems
        // subscription and trigger InitView.
        ViewModel.InitPageHeaderNewsSettingsItems();
    }

    public override void OnResume()
    {
        base.OnResume();

        // Runs only while resumeCount equals 1. Subscribe is needed because a ReactiveCommand's
        // Execute does nothing until subscribed.
        if (resumeCount == 1)
        {
            ViewModel.GetNewsUnions.Execute().Subscribe();
        }
    }

    void ShowUserContentError(ErrorInfo error)
    {
    }

    private void InitView()
    {
        InitFlexibleController(new FlexibleDataSource(this));
    }

    protected override void OnListIndexPathSelected(IndexPath indexPath)
    {
        base.OnListIndexPathSelected(indexPath);
    }

    
    class FlexibleDataSource : FlexibleScrollDataSource
    {
        private NewsSettingsFragment _fragment;

        public FlexibleDataSource(NewsSettingsFragment fragment) : base(false)
        {
            _fragment = fragment;
        }

        public override FlexibleScrollHeaderFragment GetHeader()
        {
            TileModel model2 = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
            if (model2 != null)
            {
                // The cast requires the factory result, or the base header, to be a
                // BaseFloatingPageHeaderFragment, otherwise it throws InvalidCastException. Items
                // that are not header configuration go to the fragment only when a configured
                // header tile exists.
                Header = (TALTENEX.Fodbold.Droid.AppUI.PageHeaders.BaseFloatingPageHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(model2, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
            }
            else
            {
                Header = (TALTENEX.Fodbold.Droid.AppUI.PageHeaders.BaseFloatingPageHeaderFragment)base.GetHeader();
            }

            return Header;
        }

        public override ViewGroup GetContentHeader(ColorInfo color)
        {
            // A null colour falls back to the fragment's bottom content background colour.
            return new ContentViewHeader(_fragment.Activity) { BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor };
        }

        public override AndroidX.Fragment.App.Fragment GetBottom()
        {
            // The pager is kept on the fragment, and no initial page index is set here.
            _fragment.PagerController = new PagerFragment(_fragment);
            return _fragment.PagerController;
        }
    }

    class PagerFragment : FootballContentPagerFragment
    {
        private NewsSettingsFragment _fragment;
        public PagerFragment(NewsSettingsFragment fragment)
        {
            _fragment = fragment;
        }

        public PagerFragment()
        {
        }

        protected override Fragment GetPage(int index)
        {
            // Uses the fragment's own feature list, FloatingMenu plus FlatListView, for the list
            // page.
            var uiFeatures = _fragment.UIFeatures;
            // Each call builds a new recycler page with no cached-page lookup. A selected row
            // number becomes a row IndexPath on the view model.
            var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(Context, uiFeatures, (int indexPath) => {
                _fragment.ViewModel.SelectedListIndexPath = IndexPath.FromRow(indexPath);
            }, out var recyclerView);
            // Exposes the newest recycler view to the fragment, replacing any earlier one.
            _fragment.RecyclerView = recyclerView;

            return SetIndexedPage(fragment, index);
        }
    }
}
