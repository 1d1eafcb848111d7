/*
 * Hosts a course scanner page as a list-based fragment backed by a CourseScanViewModel. The
 * constructor sets styling from the page mode and creates the view model. ViewDidLoad then builds
 * the RecyclerView, wires reactive bindings and initializes the form. Course members are reloaded
 * whenever a "CourseScannerListIsDirty" message arrives, or on resume if the view model is flagged
 * dirty. App activation and deactivation and pager page changes are passed on to the scanner tile
 * at adapter position 1.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Club;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using System;
using TALTENEX.Fodbold.Droid.AppUI.Course.Tiles;

namespace TALTENEX.Fodbold.Droid.AppUI.Course.CourseItem
{
    public class CourseScanFragment : FragmentBase, IViewFor<CourseScanViewModel>
    {
        /// <summary>
        /// The view model lives in the base's BaseViewModel, so the getter throws
        /// InvalidCastException if another view model type was stored there.
        /// </summary>
        public new CourseScanViewModel ViewModel
        {
            get { return (CourseScanViewModel)BaseViewModel; }
            set { BaseViewModel = value; }
        }
        object IViewFor.ViewModel
        {
            get { return ViewModel; }
            set { ViewModel = (CourseScanViewModel)value; }
        }
        
        public CourseScanFragment(PageMode mode, CourseDTO course) : base()
        {
            Mode = mode;

            // Only Normal and PagerChild are handled; any other mode keeps the base defaults.
            // PagerChild keeps value observables subscribed while the page is hidden.
            switch (Mode)
            {
                case PageMode.Normal:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundRed.Color;
                    StatusBarStyle = VisualAppearance.Light;
                    PageTopBackgroundImageReference = new PageHeaderImageReference("ClubPage");
                    AdjustUIOnListViewScrolledSensitivity = 1.16f;
                    break;

                case PageMode.PagerChild:
                    PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
                    UnsubscribeValueObservablesOnDisappear = false;
                    break;
            }

            UIFeatures = new[] { UIFeature.FlatListView };
            ViewModel = new CourseScanViewModel(course, false);
        }

        /// <summary>
        /// This constructor assigns no mode and no view model.
        /// </summary>
        public CourseScanFragment ()
        {
        }

        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // Any message on this contract triggers a reload; the bool payload is ignored.
            valueObservables.Add(
                MessageBus.Current.Listen<bool>("CourseScannerListIsDirty").Subscribe(x =>
                {
                    // A ReactiveCommand runs only when its Execute observable is subscribed, so
                    // the empty Subscribe is what starts the reload.
                    ViewModel.GetCourseMembers.Execute().Subscribe();
                })
            );
        }


        public override void OnResume()
        {
            base.OnResume();

            if (ViewModel.IsDirty)
            {
                // Clearing the flag before reloading means each dirty marking causes one reload on
                // resume.
                ViewModel.IsDirty = false;
                ViewModel.GetCourseMembers.Execute().Subscribe();
            }
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // InitView runs first so that RecyclerView exists before the bindings and form
            // initialization.
            InitView();

            SetupRX();
            ViewModel.InitForm();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();

            ViewModel?.CleanUp();
        }

        // Activity App and UI State Callbacks
        public override void OnAppDidActivate()
        {
            base.OnAppDidActivate();

            // Only a visible page resumes the camera scanning.
            if (IsVisible)
            {
                // Acts only when the scanner tile's holder at position 1 is laid out.
                var tileView = (CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                tileView?.ResumeScanning();
            }
        }

        public override void OnAppWillDeactivate()
        {
            base.OnAppWillDeactivate();

            if (IsVisible)
            {
                var tileView = (CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                tileView?.PauseScanning();
            }
        }

        // Pager Callbacks
        public override void OnControllingPagerDidChangePage(int index)
        {
            // Page index 2 is treated as the scanner's page. Showing it refreshes the tile and the
            // info box text, and switching to any other page pauses scanning.
            if (index == 2)
            {
                var tileView = (CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                tileView?.OnControllingPagerDidChangePage();
                ViewModel.UpdateInfoBoxText();
            }
            else
            {
                var tileView = (CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                tileView?.PauseScanning();
            }
        }

        // Private
        void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView, (indexPath) =>
            {
                // A tapped row only records its index path in the view model.
                ViewModel.SelectedListIndexPath = indexPath;

            }, UIFeatures);
        }
    }
}
