/*
 * Lists courses on a flexible page with a red header and a gray sectioned list below it, and
 * choosing a row pushes a CourseFragment for that course. On first start the fragment sets up
 * navigation buttons and subscriptions and asks for header items. The base class's
 * OnPageHeaderItemsWasSet hook then builds the flexible controller through FlexibleDataSource. The
 * course list is fetched on the first resume, and the recycler view created by the data source's
 * GetBottom becomes the fragment's RecyclerView, whose row selections are written to the view
 * model.
 */
using TALTENEX.Fodbold.BLL;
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
using AlreTor.BLL.DataSet;
using AlreTor.BLL.ErrorHandling;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.Course
{
    public class CourseListFragment : FragmentBase, IViewFor<CourseListViewModel>
    {
        #region Business properties
        public CourseListViewModel ViewModel
        {
            get => (CourseListViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CourseListViewModel)value;
        }
        #endregion

        #region Construction
        /// <summary>
        /// This parameterless constructor does the full setup, because the list page needs no
        /// course passed in.
        /// </summary>
        public CourseListFragment()
        {
            Mode = PageMode.FlexibleController;
            PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
            StatusBarStyle = VisualAppearance.Light;
            PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
            BottomContentBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new UIFeature[] { UIFeature.FloatingMenu, UIFeature.SectionedListView };
            ViewModel = new CourseListViewModel() { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }
        #endregion

        #region Setup RX
        /// <summary>
        /// Only UserContentError is observed here. Non-null errors go to ShowUserContentError on
        /// the synchronization context that is current when this method runs.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.UserContentError)
                                          .Where(x => x != null)
                                          .ObserveOn(SynchronizationContext.Current)
                                          .Subscribe(x => ShowUserContentError(x)));
        }
        #endregion

        #region OnFirstStart
        protected override void OnFirstStart()
        {
            base.OnFirstStart();

            // Set default navigationbar buttons where needed
            SetDefaultNavigationBarButtons();

            // Activation
            SetupRX();

            // Content
            ViewModel.InitPageHeadersIfNeeded();
        }
        #endregion

        #region OnResume
        /// <summary>
        /// Runs GetCourseList only when resumeCount is 1, so later resumes do not refetch the list.
        /// Subscribe is needed because a ReactiveUI command's Execute observable does nothing until
        /// it is subscribed.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (resumeCount == 1)
            {
                ViewModel.GetCourseList.Execute().Subscribe();
            }
        }
        #endregion

        #region OnPageHeaderItemsWasSet
        /// <summary>
        /// Builds the flexible controller when the base class signals that header items were set,
        /// instead of observing PageHeaderItems directly.
        /// </summary>
        protected override void OnPageHeaderItemsWasSet()
        {
            InitView();
        }
        #endregion

        #region InitView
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

        #region OnListIndexPathSelected
        /// <summary>
        /// Reads the CourseDTO payload stored at the selected index path and pushes a new
        /// CourseFragment built from it.
        /// </summary>
        protected override void OnListIndexPathSelected(IndexPath indexPath)
        {
            base.OnListIndexPathSelected(indexPath);
            new CourseFragment(ViewModel.ListItemPayloadAt<CourseDTO>(indexPath)).Push();
        }
        #endregion

        #region Inner classes
        private class FlexibleDataSource : FlexibleScrollDataSource
        {
            private readonly CourseListFragment _fragment;

            public FlexibleDataSource(CourseListFragment fragment) : base(true)
            {
                _fragment = fragment;
            }

            /// <summary>
            /// Picks the first header item whose Extras is a PageHeaderConfiguration and lets the
            /// factory build its header. It falls back to the base header when the factory returns
            /// null or no such item exists. The non-header items go to the fragment only in the
            /// first case.
            /// </summary>
            public override FlexibleScrollHeaderFragment GetHeader()
            {
                var tile = _fragment.ViewModel.PageHeaderItems.FirstOrDefault(x => x.Extras is Fodbold.BLL.ControlConfiguration.PageHeaderConfiguration);

                if (tile != null)
                {
                    Header = PageHeaderFactory.CreateHeaderFragment(tile, _fragment.ViewModel.NonPageHeaderConfigurationItems) ?? base.GetHeader();
                    _fragment.HandleNonPageHeaderConfigurationItems(_fragment.ViewModel.NonPageHeaderConfigurationItems);
                }
                else
                {
                    Header = base.GetHeader();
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
            /// Builds the recycler-view fragment with the page's UI features and returns the
            /// created list through the out parameter, so the fragment can keep it as RecyclerView.
            /// Row selections are routed into SelectedListIndexPath.
            /// </summary>
            public override AndroidX.Fragment.App.Fragment GetBottom()
            {
                var frag = FootballFlexibleContentFragment.CreateRecyclerViewFragment(_fragment.Context, _fragment.UIFeatures, index => _fragment.ViewModel.SelectedListIndexPath = index, out RecyclerViewExtended list);
                _fragment.RecyclerView = list;
                return frag;
            }
        }
        #endregion
    }
}
