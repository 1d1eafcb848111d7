/*
 * Shows one course as a flexible page: a red header area above a gray three-page pager holding the
 * members, info and scan pages for the course passed in. The constructor builds the
 * CourseViewModel from that course. ViewDidLoad activates subscriptions and asks for header items,
 * and once PageHeaderItems is non-null, InitView hands a FlexibleDataSource to the base flexible
 * controller. The data source builds the header and the PagerFragment, and stores the pager in
 * PagerController so that tab selections can switch pages and notify the page in slot 2.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Model;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.ViewHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.CurrentPlatform.Views;
using AlreTor.BLL.ErrorHandling;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.Course
{
    public class CourseFragment : FragmentBase, IViewFor<CourseViewModel>
    {
        #region Business properties
        public CourseViewModel ViewModel
        {
            get => (CourseViewModel)BaseViewModel;
            set => BaseViewModel = value; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CourseViewModel)value;
        }
        #endregion

        #region Construction
        [Obsolete("Only to be used by Xamarin")]
        public CourseFragment() { }

        public CourseFragment(CourseDTO course)
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            UIFeatures = new UIFeature[] { UIFeature.FloatingMenu };
            ViewModel = new CourseViewModel(course) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }
        #endregion

        #region Setup RX
        /// <summary>
        /// Adds two subscriptions to valueObservables. Each non-null PageHeaderItems value reruns
        /// InitView, so a later header list rebuilds the flexible controller again, and each
        /// non-null UserContentError goes to ShowUserContentError. Both observe on the
        /// SynchronizationContext that is current when this method runs.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Only call InitView when appearance is known
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.PageHeaderItems)
                                           .WhereNotNull()
                                           .ObserveOn(SynchronizationContext.Current)
                                           .Subscribe(x => { InitView(); }));

            // User content error
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UserContentError)
                                    .WhereNotNull()
                                    .ObserveOn(SynchronizationContext.Current)
                                    .Subscribe(ShowUserContentError));
        }
        #endregion

        #region ViewDidLoad
        /// <summary>
        /// Navigation buttons and subscriptions are set up before InitPageHeadersIfNeeded, so the
        /// PageHeaderItems subscription is in place when header items arrive.
        /// </summary>
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // Set default navigationbar buttons where needed
            SetDefaultNavigationBarButtons();

            // Activation
            SetupRX();

            // Content
            ViewModel.InitPageHeadersIfNeeded();
        }
        #endregion

        #region FlexibleController
        /// <summary>
        /// Switches the pager to the chosen tab, then forwards the index to the page in slot 2 of
        /// the pager's source fragments, whose CourseScanFragment override treats index 2 as its
        /// own page being shown. If that slot is missing, empty or not a FragmentBase, the
        /// exception is logged and the page switch already made stands. In this file
        /// PagerController is set only in FlexibleDataSource.GetBottom.
        /// </summary>
        protected override void OnTabBarIndexSelected(int index)
        {
            PagerController.ShowPage(index);

            // Avoid casting exceptions here
            try
            {
                (PagerController.SourceFragments[2] as FragmentBase).OnControllingPagerDidChangePage(index);
            }
            catch (Exception ex)
            {
                SSLogger.Log(ex);
            }
        }

        private void InitView()
        {
            // FlexibleController handeling
            InitFlexibleController(new FlexibleDataSource(this));
        }
        #endregion

        #region ShowUserContentError
        private void ShowUserContentError(ErrorInfo error)
        {
        }
        #endregion

        #region Inner classes
        #region FlexibleDataSource

        /// <summary>
        /// Supplies the header, content header and bottom content of the flexible page from the
        /// owning fragment's view model.
        /// </summary>
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly CourseFragment _fragment;


            public FlexibleDataSource(CourseFragment fragment) : base(false)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Uses the first header item whose Extras is a PageHeaderConfiguration and falls back
            /// to the base header when the factory returns null. The non-header items go to the
            /// fragment only when such an item exists. Whichever header is chosen must be a
            /// CourseItemHeaderFragment, since the result is cast to that type.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var tile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is Fodbold.BLL.ControlConfiguration.PageHeaderConfiguration);

                if (tile != null)
                {
                    Header = (TALTENEX.Fodbold.Droid.AppUI.PageHeaders.CourseItemHeaderFragment)(PageHeaderFactory.CreateHeaderFragment(tile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader());
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = (TALTENEX.Fodbold.Droid.AppUI.PageHeaders.CourseItemHeaderFragment)base.GetHeader();
                }

                return Header;
            }

            public override Android.Views.ViewGroup GetContentHeader(AlreTor.BLL.Drawing.ColorInfo color)
            {
                return new ContentViewHeader(_fragment.Activity)
                {
                    // Default color if no color provided
                    // This is done to handle callbacks affecting UI
                    // on iOS that might happen on previous views in the navigationstack
                    BackgroundColor = color?.NativeColor() ?? _fragment.BottomContentBackgroundColor
                };
            }

            /// <summary>
            /// Each call creates a new PagerFragment and records it as the fragment's
            /// PagerController, which OnTabBarIndexSelected then drives.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                _fragment.PagerController = new PagerFragment(_fragment);
                return _fragment.PagerController;
            }
        }
        #endregion

        #region PagerFragment

        /// <summary>
        /// Three-page pager whose pages are built in PagerChild mode from the parent view model's
        /// course, so they take the gray background and keep their subscriptions while hidden.
        /// </summary>
        private class PagerFragment : FootballContentPagerFragment
        {
            private readonly CourseFragment _fragment;

            public PagerFragment(CourseFragment fragment) : base(3, fragment.BottomContentBackgroundColor)
            {
                _fragment = fragment;
            }

            public PagerFragment() { }

            /// <summary>
            /// Reuses a page already held for this index and builds one only when none exists; an
            /// index matching no TabFlag case leaves frag null, and that null is what
            /// SetIndexedPage receives.
            /// </summary>
            protected override AndroidX.Fragment.App.Fragment GetPage(int index)
            {
                var frag = GetIndexedPage(index);

                if (frag == null)
                {
                    switch (index)
                    {
                        case (int)CourseViewModel.TabFlag.Members:
                            frag = new CourseMembersFragment(PageMode.PagerChild, _fragment.ViewModel.Course);
                            break;

                        case (int)CourseViewModel.TabFlag.Info:
                            frag = new CourseInfoFragment(PageMode.PagerChild, _fragment.ViewModel.Course);
                            break;

                        case (int)CourseViewModel.TabFlag.Scan:
                            frag = new CourseScanFragment(PageMode.PagerChild, _fragment.ViewModel.Course);
                            break;
                    }
                }

                return SetIndexedPage(frag, index);
            }
        }
        #endregion
        #endregion
    }
}
