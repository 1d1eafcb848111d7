/*
 * Shows the club-office practice match request form as an Android page. The constructor sets the
 * page's mode, colors, header image and feature list, then builds the view model from the page
 * request. Both ViewModel properties read and write BaseViewModel. When header items arrive, a
 * FlexibleDataSource gives the flexible controller its header, its content header and a
 * PagerFragment for the body. That pager's page creates a scroll view, stores it on this fragment
 * and only then asks the view model to build its forms, while mail dialog interactions are
 * answered by pushing a dialog page.
 */
using static System.AppPageManager;
using System.Drawing;
using System.Linq;
using ReactiveUI;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.PageRequests;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice
{
    [AlreTor.BLL.UI.Page("KlubOfficePracticeMatchRequestPage")]
    public class KlubOfficePracticeMatchRequestFragment : FragmentBase, IViewFor<KlubOfficePracticeMatchRequestViewModel>
    {
        /// <summary>
        /// Typed view over BaseViewModel. The getter's cast throws InvalidCastException if another
        /// view model type was stored there, while null passes through unchanged.
        /// </summary>
        public new KlubOfficePracticeMatchRequestViewModel ViewModel
        {
            get => (KlubOfficePracticeMatchRequestViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// ReactiveUI's untyped entry point goes through the typed property, so both share one
        /// backing value and the same cast rule.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (KlubOfficePracticeMatchRequestViewModel)value;
        }

        /// <summary>
        /// Mode and UIFeatures must be assigned before the view model is created, because its
        /// initializer hands their current values to it. pageRequest is passed on without checks.
        /// </summary>
        public KlubOfficePracticeMatchRequestFragment(KlubOfficePracticeMatchRequestPageRequest pageRequest)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
            ReceiveGlobalScrollUpdates = true;

            // FloatingMenu stays first, as the inline note requires. ScrollView matches the
            // scroll-view content that PagerFragment.GetPage builds.
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,//always must be first
                UIFeature.ScrollView
            };

            ViewModel = new KlubOfficePracticeMatchRequestViewModel(pageRequest) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// The data source is created here rather than in the constructor because its GetHeader
        /// reads ViewModel.PageHeaderItems.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            InitFlexibleController(new FlexibleDataSource(this));
        }

        private class FlexibleDataSource : AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollDataSource
        {
            private readonly KlubOfficePracticeMatchRequestFragment _fragment;

            public FlexibleDataSource(KlubOfficePracticeMatchRequestFragment fragment)
                : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the first header item whose Extras is a PageHeaderConfiguration, and falls back
            /// to the base header when the factory returns null. Only this path passes the
            /// remaining items to HandleNonPageHeaderConfigurationItems. Without such an item, the
            /// base header is cast to BaseFloatingPageHeaderFragment, which throws if it is another
            /// type.
            /// </summary>
            public override AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollHeaderFragment GetHeader()
            {
                var configurationHeader = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is PageHeaderConfiguration);
                if (configurationHeader != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(configurationHeader, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (BaseFloatingPageHeaderFragment)base.GetHeader();
                }
                return Header;
            }

            /// <summary>
            /// A null color falls back to the fragment's BottomContentBackgroundColor; a given
            /// color is converted with NativeColor.
            /// </summary>
            public override Android.Views.ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ViewHeaders.ContentViewHeader(_fragment.Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
            }

            /// <summary>
            /// The pager is stored on the fragment as PagerController as well as returned, so the
            /// fragment keeps a handle to its body pager.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        /// <summary>
        /// Body pager for this page. GetBottom builds it with the constructor that takes the owning
        /// fragment, and GetPage reads that fragment on every call.
        /// </summary>
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly KlubOfficePracticeMatchRequestFragment _fragment;

            public PagerFragment(KlubOfficePracticeMatchRequestFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Each call builds a new scroll view fragment and replaces the fragment's ScrollView
            /// before InitForms runs, so the forms are created once a scroll view is in place.
            /// SetIndexedPage then ties the page to index.
            /// </summary>
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                var fragment = FootballFlexibleContentFragment.CreateScrollViewFragment(Context, out var scrollViewExtended);
                _fragment.ScrollView = scrollViewExtended;
                _fragment.ScrollView.StackViewSpacing = StyleManager.Dimension.TileInnerSpacing;

                _fragment.ViewModel.InitForms();

                return SetIndexedPage(fragment, index);
            }
        }

        /// <summary>
        /// Any scroll start, up or down, hides the soft keyboard after the base handling.
        /// </summary>
        public override void OnGlobalScrollStarted(AlreTor.BLL.Direction direction)
        {
            base.OnGlobalScrollStarted(direction);
            DismissKeyboard();
        }

        /// <summary>
        /// Interactions already marked handled are ignored. A mail dialog interaction is wrapped in
        /// a KlubOfficeMailDialogPage request, pushed as a new page and marked handled. Other
        /// configuration types fall through untouched, and the base method is never called.
        /// </summary>
        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            if (configuration.IsHandled)
            {
                return;
            }

            if (configuration is KlubOfficeMailDialogViewInteraction klubOfficeMailDialogViewInteraction)
            {
                var page = new KlubOfficeMailDialogFragment(new PageRequest<KlubOfficeMailDialogViewInteraction>("KlubOfficeMailDialogPage", klubOfficeMailDialogViewInteraction));
                page.Push();
                configuration.IsHandled = true;
                return;
            }
        }
    }
}
