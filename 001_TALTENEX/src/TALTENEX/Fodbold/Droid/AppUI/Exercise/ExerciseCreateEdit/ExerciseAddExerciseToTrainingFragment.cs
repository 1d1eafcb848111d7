/*
 * Shows a page for adding one exercise to a training session: a white page with a slim header and
 * a flat list, driven by a view model built from the given ExerciseTrainingDTO. The constructor
 * sets the styling and the UIFeatures array before it creates the view model, which receives the
 * same mode and feature set. On first start the fragment wires its reactive bindings, adds the
 * header, places the list and then asks the view model to build its forms. Tapping a row stores
 * its index path on the view model, and closing the page calls the view model's CleanUp.
 */
using System.Linq;
using Android.Views;
using Android.Widget;
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.ControlConfiguration;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.ViewModels.Exercise;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.Views;
using TALTENEX.Fodbold.BLL.Styling;

namespace TALTENEX.Fodbold.Droid.AppUI.Exercise.ExerciseCreateEdit
{
    public class ExerciseAddExerciseToTrainingFragment : FragmentBase, IViewFor<ExerciseAddExerciseToTrainingViewModel>, IActivatableView
    {
        public ExerciseAddExerciseToTrainingViewModel ViewModel
        {
            get => (ExerciseAddExerciseToTrainingViewModel) BaseViewModel;
            set => BaseViewModel = value;
        }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ExerciseAddExerciseToTrainingViewModel)value;
        }

        /// <summary>
        /// Mode and UIFeatures are assigned before the view model is created because its object
        /// initializer reads both. If these steps were reordered, the view model would get the
        /// values that held before this constructor ran.
        /// </summary>
        public ExerciseAddExerciseToTrainingFragment(ExerciseTrainingDTO exercise)
        {
            Mode = PageMode.Normal;
            PageBackgroundColor = StyleManager.AppColor.White.Color;
            BottomContentBackgroundColor = StyleManager.AppColor.White.Color;
            StatusBarStyle = VisualAppearance.Dark;
            
            BottomGapFillerViewColor = StyleManager.AppColor.BackgroundRed.Color;

            UIFeatures = new[]
            {
                UIFeature.FloatingMenu, 
                UIFeature.SlimPageHeader, 
                UIFeature.ContentViewHeader, 
                UIFeature.FlatListView
            };

            ViewModel = new ExerciseAddExerciseToTrainingViewModel(exercise)
            {
                PageMode = Mode, AssociatedUIFeatures = UIFeatures
            };
        }

        /// <summary>
        /// CleanUp runs after the base close handling, and the null-conditional skips it when no
        /// view model has been set.
        /// </summary>
        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            ViewModel?.CleanUp();
        }

        protected override void OnFirstStart()
        {
            base.OnFirstStart();
            SetDefaultNavigationBarButtons();
            InitView();
        }

        /// <summary>
        /// SetupRX runs first so the bindings exist before InitForms fills the view model.
        /// InitHeader must come before InitRecyclerview, because RecyclerViewFactory.Add receives
        /// _headerView, which would still be null otherwise.
        /// </summary>
        void InitView()
        {
            SetupRX();
            InitHeader();
            InitRecyclerview();
            ViewModel.InitForms();     
        }

        void InitHeader()
        {
            _headerView = PageHeaderFactory.CreateSlim(Context,
                new SlimPageHeaderConfiguration()
                {
                    Title = "Tilføj øvelse"
                });
            SafeView.Add(_headerView);
            // Pins the header to the top, stretches it across the width with the 15.Px() margin
            // and lets its height wrap its content.
            new[]
            {
                _headerView.ConstrainTop(),
                _headerView.ConstrainFillWidth(15.Px()),
                _headerView.ConstrainWrapHeight(),
            }.Activate();
        }

        void InitRecyclerview()
        {
            // UIFeatures already holds FloatingMenu, so Append adds a second copy: the array
            // passed on has five entries, with FloatingMenu twice.
            RecyclerView = RecyclerViewFactory.Add(SafeView, _headerView, 0, indexPath =>
                {
                    ViewModel.SelectedListIndexPath = indexPath;
                }
                ,UIFeatures.Append(UIFeature.FloatingMenu).ToArray());
            RecyclerView.SetBackgroundColor(StyleManager.AppColor.Transparent.Color);
        }

        /// <summary>
        /// Set in InitHeader and passed to RecyclerViewFactory.Add.
        /// </summary>
        private SlimPageHeaderView _headerView;       
    }
}
