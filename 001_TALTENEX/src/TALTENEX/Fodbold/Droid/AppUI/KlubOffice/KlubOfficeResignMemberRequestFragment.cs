/*
 * Shows the club-office form for a member resignation request as an Android page. The constructor
 * configures mode, colors, header image and features, then builds the view model from the page
 * request, and both ViewModel properties share BaseViewModel. After header items are set, a
 * FlexibleDataSource supplies the header, the content header and a PagerFragment, whose page only
 * creates and stores the scroll view. The form itself is built in OnScrollViewSet, once that
 * scroll view exists. Scroll starts dismiss the keyboard, and mail dialog interactions push a
 * dialog page.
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
    [AlreTor.BLL.UI.Page("KlubOfficeResignMemberRequestPage")]
    public class KlubOfficeResignMemberRequestFragment : FragmentBase, IViewFor<KlubOfficeResignMemberRequestViewModel>
    {
        /// <summary>
        /// Typed view over BaseViewModel. The getter's cast throws InvalidCastException for another
        /// view model type, while null passes through.
        /// </summary>
        public new KlubOfficeResignMemberRequestViewModel ViewModel
        {
            get => (KlubOfficeResignMemberRequestViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Untyped ReactiveUI entry that routes through the typed property, so both views share one
        /// backing value.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (KlubOfficeResignMemberRequestViewModel)value;
        }

        /// <summary>
        /// The page settings come first because the view model's initializer reads Mode and
        /// UIFeatures when it is created. pageRequest is passed on without checks.
        /// </summary>
        public KlubOfficeResignMemberRequestFragment(KlubOfficeResignMemberRequestPageRequest pageRequest)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
            ReceiveGlobalScrollUpdates = true;
            // FloatingMenu stays first per the inline note. ScrollView matches the scroll-view
            // content that GetPage builds.
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,//always must be first
                UIFeature.ScrollView
            };

            ViewModel = new KlubOfficeResignMemberRequestViewModel(pageRequest) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// The data source is made here, not in the constructor, because its GetHeader reads
        /// ViewModel.PageHeaderItems.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            InitFlexibleController(new FlexibleDataSource(this));
        }

        private class FlexibleDataSource : AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollDataSource
        {
            private readonly KlubOfficeResignMemberRequestFragment _fragment;

            public FlexibleDataSource(KlubOfficeResignMemberRequestFragment fragment)
                : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Takes the first item whose Extras is a PageHeaderConfiguration. If the factory
            /// returns null, the base header is used instead, and the other items are handled only
            /// on this path. With no such item, the base header is cast to
            /// BaseFloatingPageHeaderFragment, which throws if it is another type.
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
            /// A null color falls back to the fragment's BottomContentBackgroundColor; otherwise
            /// the color is converted with NativeColor.
            /// </summary>
            public override Android.Views.ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ViewHeaders.ContentViewHeader(_fragment.Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
            }

            /// <summary>
            /// The pager is also kept on the fragment as PagerController.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        /// <summary>
        /// Body pager. GetBottom builds it with the owning fragment, which GetPage uses on every
        /// call.
        /// </summary>
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly KlubOfficeResignMemberRequestFragment _fragment;

            public PagerFragment(KlubOfficeResignMemberRequestFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Each call makes a new scroll view fragment, replaces the fragment's ScrollView and
            /// sets its tile spacing. Unlike the practice match page, form setup is left to
            /// OnScrollViewSet.
            /// </summary>
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                var fragment = FootballFlexibleContentFragment.CreateScrollViewFragment(Context, out var scrollViewExtended);
                _fragment.ScrollView = scrollViewExtended;
                _fragment.ScrollView.StackViewSpacing = StyleManager.Dimension.TileInnerSpacing;

                return SetIndexedPage(fragment, index);
            }
        }

        /// <summary>
        /// InitForm runs after the base hook, so the form is built only once a scroll view has been
        /// assigned.
        /// </summary>
        protected override void OnScrollViewSet()
        {
            base.OnScrollViewSet();
            ViewModel.InitForm();
        }

        /// <summary>
        /// Every scroll start, up or down, dismisses the soft keyboard after the base handling.
        /// </summary>
        public override void OnGlobalScrollStarted(AlreTor.BLL.Direction direction)
        {
            base.OnGlobalScrollStarted(direction);
            DismissKeyboard();
        }

        /// <summary>
        /// Handled interactions are skipped. A mail dialog interaction becomes a
        /// KlubOfficeMailDialogPage request, is pushed and is marked handled. Other types are left
        /// as they are, and the base method is not called.
        /// </summary>
        protected override void BeginRxViewInteraction(RxViewInteractionConfiguration configuration)
        {
            if (configuration.IsHandled)
            {
                return;
            }

            if (configuration is KlubOfficeMailDialogViewInteraction klubOfficeMailDialogViewInteraction)
            {
                if (configuration.IsHandled)
                    return;
                var page = new KlubOfficeMailDialogFragment(new PageRequest<KlubOfficeMailDialogViewInteraction>("KlubOfficeMailDialogPage", klubOfficeMailDialogViewInteraction));
                page.Push();
                configuration.IsHandled = true;
                return;
            }
        }
    }
}
