// Developer test page: the MH tile list inside a flexible controller (scrolling header over a list page).
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using Android.OS;
using Android.Views;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels.TileDev;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;

namespace TALTENEX.Fodbold.Droid.Sandbox.TileDev
{
    /// <summary>
    /// A flexible-controller page whose header and list both come from one MHTileDevViewModel. The
    /// view model is made in the constructor, the header data source is rebuilt whenever
    /// PageHeaderItems is set, and the list page reuses the same view model.
    /// </summary>
    public class MHTileDevFlexibleFragment : FragmentBase, IViewFor<MHTileDevViewModel>
    {
        public new MHTileDevViewModel ViewModel
        {
            get => (MHTileDevViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (MHTileDevViewModel)value;
        }

        /// <summary>
        /// UIFeatures gets the sectioned list before the view model is made, since the view model's
        /// initializer copies UIFeatures into AssociatedUIFeatures.
        /// </summary>
        public MHTileDevFlexibleFragment() : base(PageMode.FlexibleController)
        {
            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Dark;
            AutoRevealPageTopBackgroundImage = false;
            AddUIFeatures(UIFeature.SectionedListView);

            ViewModel = new MHTileDevViewModel
            {
                PageMode = PageMode.FlexibleController,
                AssociatedUIFeatures = UIFeatures
            };
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Every non-null PageHeaderItems value re-initialises the controller with a fresh data
            // source. Null is filtered out because GetHeader calls FirstOrDefault on that list,
            // which throws on null.
            valueObservables.Add(ViewModel
                .WhenAnyValue(vm => vm.PageHeaderItems)
                .Where(x => x != null)
                .ObserveOn(SynchronizationContext.Current)
                .Subscribe(x => InitFlexibleController(new FlexibleDataSource(this))));
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();

            SetupRX();
        }

        class FlexibleDataSource : FlexibleScrollDataSource
        {
            readonly MHTileDevFlexibleFragment _controller;

            public FlexibleDataSource(MHTileDevFlexibleFragment fragment) : base(false)
            {
                _controller = fragment;
            }

            /// <summary>
            /// Takes the first header item whose Extras is a PageHeaderConfiguration. With none, or
            /// with a null from the factory, the base header is used. The remaining configuration
            /// items reach the fragment only when such an item exists.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var pageHeaderModel = _controller.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (pageHeaderModel != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeaderModel, _controller.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _controller.HandleNonPageHeaderConfigurationItems(_controller.ViewModel.NonPageHeaderConfigurationItems);
                    return Header;
                }

                Header = base.GetHeader();
                return Header;
            }

            /// <summary>
            /// A null colour falls back to the fragment's BottomContentBackgroundColor.
            /// </summary>
            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ContentViewHeader(_controller.Activity)
                {
                    BackgroundColor = color?.NativeColor() ?? _controller.BottomContentBackgroundColor
                };
            }

            /// <summary>
            /// The list page gets the controller's own view model, so list selections and section
            /// toggles are written to the same view model the page holds.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                return new TileListFragment(_controller.ViewModel);
            }
        }

        /// <summary>
        /// The list page under the header; it shows the controller's view model, whose tiles are
        /// built here because a flexible controller page does not build them on its first resume.
        /// </summary>
        class TileListFragment : FragmentBase
        {
            public TileListFragment()
            {
            }

            /// <summary>
            /// Prepares the list page as a pager child with the gray background and the sectioned
            /// list, and takes the shared view model as its BaseViewModel.
            /// </summary>
            public TileListFragment(MHTileDevViewModel viewModel) : base(PageMode.PagerChild)
            {
                Mode = PageMode.PagerChild;
                PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                AddUIFeatures(UIFeature.SectionedListView);
                BaseViewModel = viewModel;
            }

            /// <summary>
            /// The recycler is added to SafeView with callbacks that write the tapped index path
            /// and the toggled section index into the view model. SetupRX runs before InitTiles so
            /// the subscriptions are in place when the tiles are made.
            /// </summary>
            public override void OnViewCreated(View view, Bundle savedInstanceState)
            {
                base.OnViewCreated(view, savedInstanceState);

                var viewModel = (MHTileDevViewModel)BaseViewModel;
                RecyclerView = RecyclerViewFactory.Add(
                    SafeView,
                    ip => viewModel.SelectedListIndexPath = ip,
                    index => viewModel.SectionHeaderCollapseToggled = index,
                    UIFeatures);
                // The list takes the page's gray so it matches the controller background behind
                // it.
                RecyclerView.SetBackgroundColor(PageBackgroundColor);

                SetupRX();
                viewModel.InitTiles();
            }
        }
    }
}
