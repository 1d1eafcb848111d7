/*
 * Shows general information about one course as a flat list, either as a full page or as a child
 * page of a pager. The constructor styles the page by mode and builds a CourseInfoViewModel for
 * the course. ViewDidLoad builds the list, activates subscriptions and then loads the form, and
 * ViewWillClose lets the view model clean up.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using ReactiveUI;
using AlreTor.BLL;
using System;
using System.Linq;

namespace TALTENEX.Fodbold.Droid.AppUI.Course
{
    public class CourseInfoFragment : FragmentBase, IViewFor<CourseInfoViewModel>
    {
        #region Business properties
        public CourseInfoViewModel ViewModel
        {
            get => (CourseInfoViewModel)BaseViewModel;
            set => BaseViewModel = value; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CourseInfoViewModel)value;
        }
        #endregion

        #region Construction
        [Obsolete("Only to be used by Xamarin")]
        public CourseInfoFragment() { }

        public CourseInfoFragment(PageMode mode, CourseDTO course)
        {
            Mode = mode;

            // Normal mode gets the red page styling and header image. PagerChild mode gets a gray
            // background and keeps its value subscriptions when it disappears, since the pager
            // hides and shows it. Any other mode gets neither.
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
            ViewModel = new CourseInfoViewModel(course) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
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

        #region InitView
        /// <summary>
        /// FloatingMenu is appended only for the list created here, so UIFeatures and the view
        /// model's AssociatedUIFeatures keep FlatListView alone. A selected row is written to
        /// SelectedListIndexPath.
        /// </summary>
        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView, 
                                                   indexPath => ViewModel.SelectedListIndexPath = indexPath,
                                                   UIFeatures.Append(UIFeature.FloatingMenu).ToArray());
        }
        #endregion
    }
}
