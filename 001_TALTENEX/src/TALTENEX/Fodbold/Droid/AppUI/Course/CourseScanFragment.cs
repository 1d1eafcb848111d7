/*
 * Shows the scanning page for one course as a flat list whose row at adapter position 1 holds a
 * CourseScanTileView. It resumes that tile's scanning, pauses it, or forwards pager changes to it
 * as the app and the parent pager change state. The constructor builds the view model from the
 * course. ViewDidLoad builds the list, activates subscriptions and loads the form.
 * GetCourseMembers refetches the members on a CourseScannerListIsDirty bus message or when IsDirty
 * is seen on resume.
 */
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Reactive.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Course
{
    public class CourseScanFragment : FragmentBase, IViewFor<CourseScanViewModel>
    {
        #region Business properties
        public CourseScanViewModel ViewModel
        {
            get => (CourseScanViewModel)BaseViewModel;
            set => BaseViewModel = value; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CourseScanViewModel)value;
        }
        #endregion

        #region Construction
        [Obsolete("Only to be used by Xamarin")]
        public CourseScanFragment() { }

        public CourseScanFragment(PageMode mode, CourseDTO course)
        {
            Mode = mode;

            // Normal mode gets red styling and the header image. PagerChild mode gets gray and
            // keeps its value subscriptions while the pager hides it.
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

            UIFeatures = new UIFeature[] { UIFeature.FlatListView };
            ViewModel = new CourseScanViewModel(course, false) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }
        #endregion

        #region Setup RX
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // We might want to refresh
            valueObservables.Add(MessageBus.Current.Listen<bool>("CourseScannerListIsDirty")
                                        .Subscribe(x => ViewModel.GetCourseMembers.Execute().Subscribe()));
        }
        #endregion

        #region OnResume
        /// <summary>
        /// Here a dirty flag only refetches members through GetCourseMembers instead of reloading
        /// the whole form, and the flag is cleared first.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();

            if (ViewModel.IsDirty)
            {
                ViewModel.IsDirty = false;
                ViewModel.GetCourseMembers.Execute().Subscribe();
            }
        }
        #endregion

        #region ViewDidLoad
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            InitView();
            SetupRX();
            ViewModel.InitForm();
        }
        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            ViewModel?.CleanUp();
        }
        #endregion

        #region Keep your torch off handeling
        /// <summary>
        /// Scanning resumes only when this page is visible. If the list or the row at position 1 is
        /// not available, the null-conditional chain yields null and nothing happens. That row must
        /// hold a ListCellBase whose CellView is a CourseScanTileView, or the casts throw.
        /// </summary>
        public override void OnAppDidActivate()
        {
            base.OnAppDidActivate();

            if (IsVisible)
            {
                var cell = (Tiles.CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                cell?.ResumeScanning();
            }
        }
        /// <summary>
        /// Mirrors OnAppDidActivate: a visible page pauses the tile's scanning when the app is
        /// about to go inactive.
        /// </summary>
        public override void OnAppWillDeactivate()
        {
            base.OnAppWillDeactivate();

            if (IsVisible)
            {
                var cell = (Tiles.CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                cell?.PauseScanning();
            }
        }
        /// <summary>
        /// CourseFragment passes each selected tab index here. Index 2 lets the tile react and
        /// refreshes the info box text. Any other index pauses scanning, so it does not keep
        /// running behind another page.
        /// </summary>
        public override void OnControllingPagerDidChangePage(int index)
        {
            if (index == 2)
            {
                var cell = (Tiles.CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                cell?.OnControllingPagerDidChangePage();
                ViewModel.UpdateInfoBoxText();
            }
            else
            {
                var cell = (Tiles.CourseScanTileView)((ListCellBase)RecyclerView?.FindViewHolderForAdapterPosition(1))?.CellView;
                cell?.PauseScanning();
            }
        }
        #endregion

        #region InitView
        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView, 
                                                   indexPath => ViewModel.SelectedListIndexPath = indexPath,
                                                   UIFeatures);
        }
        #endregion
    }
}
