/*
 * Shows a club's practice match requests as a sectioned list on an Android page. Two constructors
 * chain into the one that configures the page, holds the recycler view reveal until rendered, and
 * builds the list view model from a club access model and a subtitle. After header items are set,
 * a FlexibleDataSource supplies the header, the content header and a PagerFragment. That pager's
 * page creates the recycler view with a filter button and a selection callback. The
 * OnRecyclerViewSet hook then starts loading the list, and upward scroll starts collapse the
 * content-top form.
 */
using static System.AppPageManager;
using System.Drawing;
using System.Linq;
using ReactiveUI;
using AlreTor;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.DataSet;
using AlreTor.BLL.Drawing;
using AlreTor.BLL.RxUI;
using AlreTor.BLL.UI;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Java.Interop;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO.KlubOffice;
using TALTENEX.Fodbold.BLL.KlubOffice;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;

namespace TALTENEX.Fodbold.Droid.AppUI.KlubOffice
{
    [AlreTor.BLL.UI.Page("KlubOfficePracticeMatchRequestListPage")]
    public class KlubOfficePracticeMatchRequestListFragment : FragmentBase, IViewFor<KlubOfficePracticeMatchRequestListViewModel>
    {
        /// <summary>
        /// Typed view over BaseViewModel. Its cast throws InvalidCastException if another view
        /// model type is stored there, and null passes through.
        /// </summary>
        public new KlubOfficePracticeMatchRequestListViewModel ViewModel
        {
            get => (KlubOfficePracticeMatchRequestListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        /// <summary>
        /// Untyped ReactiveUI entry that routes through the typed property, so both views share the
        /// same value and cast.
        /// </summary>
        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (KlubOfficePracticeMatchRequestListViewModel)value;
        }

        /// <summary>
        /// Mode and UIFeatures are set before the view model so the initializer can pass their
        /// values on. clubAccess and subtitle go in unchecked, and both are null when the
        /// parameterless constructor is used.
        /// </summary>
        public KlubOfficePracticeMatchRequestListFragment(ClubAccessModel clubAccess, string subtitle)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = AlreTor.BLL.VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("KlubOffice");
            HoldRecyclerViewRevealUntilRendered = true;
            ReceiveGlobalScrollUpdates = true;

            // The order is fixed by the inline notes. The same array is handed to
            // CreateRecyclerViewFragment in GetPage.
            UIFeatures = new[]
            {
                UIFeature.FloatingMenu,//always must be first
                UIFeature.SectionedListView//always must be second
            };

            ViewModel = new KlubOfficePracticeMatchRequestListViewModel(clubAccess) { ViewSubtitle = subtitle, PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }

        /// <summary>
        /// Unpacks Payload and PageSubtitle from the request. A null pageRequest throws
        /// NullReferenceException before the main constructor runs.
        /// </summary>
        public KlubOfficePracticeMatchRequestListFragment(PageRequest<ClubAccessModel> pageRequest)
            : this(pageRequest.Payload, pageRequest.PageSubtitle)
        {
        }

        public KlubOfficePracticeMatchRequestListFragment()
            : this(null, null)
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetDefaultNavigationBarButtons();
            SetupRX();
        }

        /// <summary>
        /// The data source is created only at this point because its GetHeader reads the view
        /// model's PageHeaderItems.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            base.OnPageHeaderItemsWasSet();
            InitFlexibleController(new FlexibleDataSource(this));
        }

        private class FlexibleDataSource : AlreTor.BLL.CurrentPlatform.FlexibleScroll.FlexibleScrollDataSource
        {
            private readonly KlubOfficePracticeMatchRequestListFragment _fragment;

            public FlexibleDataSource(KlubOfficePracticeMatchRequestListFragment fragment)
                : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// A PageHeaderConfiguration item yields a factory header, or the base header if the
            /// factory returns null, and only then are the remaining items handled. Otherwise the
            /// base header is cast, which throws if it is not a BaseFloatingPageHeaderFragment.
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
            /// A null color means the fragment's BottomContentBackgroundColor is used; otherwise
            /// the color is converted with NativeColor.
            /// </summary>
            public override Android.Views.ViewGroup GetContentHeader(ColorInfo color)
            {
                return new ViewHeaders.ContentViewHeader(_fragment.Activity) { BackgroundColor = color != null ? color.NativeColor() : _fragment.BottomContentBackgroundColor };
            }

            /// <summary>
            /// Also stores the pager on the fragment as PagerController.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }

        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly KlubOfficePracticeMatchRequestListFragment _fragment;

            public PagerFragment(KlubOfficePracticeMatchRequestListFragment fragment)
            {
                _fragment = fragment;
            }

            public PagerFragment()
            {
            }

            /// <summary>
            /// Builds the list page with the fragment's Context. The filter button calls
            /// ViewModel.BeginFilterList, the fragment's UIFeatures are passed on, and each
            /// selected index path c is written to ViewModel.SelectedListIndexPath. The new
            /// recycler view replaces the fragment's RecyclerView before SetIndexedPage ties the
            /// page to index.
            /// </summary>
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                var fragment = FootballFlexibleContentFragment.CreateRecyclerViewFragment(
                    _fragment.Context,
                    new FilterButtonInfo(_fragment.ViewModel.BeginFilterList),
                    _fragment.UIFeatures,
                    (c) => { _fragment.ViewModel.SelectedListIndexPath = c; },
                    out var recyclerViewExtended
                );
                _fragment.RecyclerView = recyclerViewExtended;

                return SetIndexedPage(fragment, index);
            }
        }

        /// <summary>
        /// Loading starts after the base hook, so the list is requested only once a recycler view
        /// has been set.
        /// </summary>
        protected override void OnRecyclerViewSet()
        {
            base.OnRecyclerViewSet();
            ViewModel.LoadList();
        }

        /// <summary>
        /// Only an upward scroll start collapses the content-top form. A downward start runs just
        /// the base handling, and the keyboard is left alone here.
        /// </summary>
        public override void OnGlobalScrollStarted(AlreTor.BLL.Direction direction)
        {
            base.OnGlobalScrollStarted(direction);
            if (direction == AlreTor.BLL.Direction.Up)
            {
                CollapseContentTopAlignedForm();
            }
        }
    }
}
