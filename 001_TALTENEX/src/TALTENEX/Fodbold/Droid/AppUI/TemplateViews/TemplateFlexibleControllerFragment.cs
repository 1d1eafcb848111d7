/*
 * Builds a flexible-scroll page made of a header, a content header and a bottom pager of content
 * pages. The constructor sets colours, status bar style, header image, features and the view
 * model; ViewDidLoad adds navigation buttons and reactive bindings. Once page header items arrive,
 * InitView hands a FlexibleDataSource to InitFlexibleController. The data source builds each area,
 * creates the PagerFragment and stores it in PagerController, which tab selections use to switch
 * pages. Each pager page is a new TemplateFlexibleContentFragment.
 */
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.Drawing;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace TALTENEX.Fodbold.Droid.AppUI.TemplateViews
{
    public class TemplateFlexibleControllerFragment : FragmentBase, IViewFor<TemplateFlexibleControllerViewModel>
    {
        public new TemplateFlexibleControllerViewModel ViewModel
        {
            get => (TemplateFlexibleControllerViewModel)base.BaseViewModel;
            set => base.BaseViewModel = value;
        }

        object ReactiveUI.IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (TemplateFlexibleControllerViewModel)value;
        }

        public TemplateFlexibleControllerFragment() : base(PageMode.FlexibleController)
        {
            // The red page colour is for the page itself; the gray one is the fallback for content
            // headers built in GetContentHeader.
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;

            StatusBarStyle = VisualAppearance.Light;

            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            AutoRevealPageTopBackgroundImage = true;

            // Assigns the whole array rather than calling AddUIFeatures as the child pages do.
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,
                UIFeature.ContextMenu
            };

            ViewModel = new TemplateFlexibleControllerViewModel();
        }
        

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            SetDefaultNavigationBarButtons();
            SetupRX();
        }
        /// <summary>
        /// PagerController is the instance created by FlexibleDataSource.GetBottom.
        /// </summary>
        protected override void OnTabBarIndexSelected(int index)
        {
            PagerController.ShowPage(index);
        }

        /// <summary>
        /// The controller is initialised only after header items are set, because the data source's
        /// GetHeader reads ViewModel.PageHeaderItems.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();

            InitView();
        }

        private void InitView()
        {
            InitFlexibleController(new FlexibleDataSource(this));
            
        }

        /// <summary>
        /// Supplies the three areas of the flexible controller, reading the view model and colours
        /// through the owning fragment.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly TemplateFlexibleControllerFragment _fragment;

            public FlexibleDataSource(TemplateFlexibleControllerFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            public override FlexibleScrollHeaderFragment GetHeader()
            {
                // Takes the first item whose Extras is a PageHeaderConfiguration; for items
                // [plain, config A, config B] this is config A.
                var pageHeader = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if(pageHeader is not null)
                {
                    // Falls back to the default header if the factory returns null; in both cases
                    // the fragment then handles the non-configuration items.
                    Header = PageHeaderFactory.CreateHeaderFragment(pageHeader, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    // With no configuration item, the default header is used and
                    // HandleNonPageHeaderConfigurationItems is not called.
                    Header = base.GetHeader();
                }


                return Header;
            }

            public override ViewGroup GetContentHeader(ColorInfo color)
            {
                // Uses the supplied colour when given; with null it falls back to
                // BottomContentBackgroundColor, the BackgroundGray from the constructor.
                return new ContentViewHeader(_fragment.Activity)
                {
                    BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor,
                };
            }

            public override Fragment GetBottom()
            {
                // Each call creates a new PagerFragment that replaces PagerController and starts
                // at InitialTabIndex.
                _fragment.PagerController = new PagerFragment(_fragment)
                {
                    InitialPageIndex = _fragment.InitialTabIndex,
                };
                return _fragment.PagerController;
            }
        }


        /// <summary>
        /// Bottom pager; GetPage returns a new TemplateFlexibleContentFragment for every position,
        /// so pages differ only by their place in the pager.
        /// </summary>
        public class PagerFragment : FootballContentPagerFragment
        {
            private readonly TemplateFlexibleControllerFragment _fragment;

            public PagerFragment(TemplateFlexibleControllerFragment fragment) : base(5)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Android needs a public parameterless constructor to re-create fragments; here
            /// _fragment stays null, and GetPage does not use it.
            /// </summary>
            public PagerFragment() : base()
            {
                
            }
            protected override Fragment GetPage(int position)
            {                
                return new TemplateFlexibleContentFragment();
            }
        }
    }
}
