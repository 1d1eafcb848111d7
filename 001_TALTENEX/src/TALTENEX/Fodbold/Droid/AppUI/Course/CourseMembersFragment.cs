/*
 * Shows the members of one course as a sectioned list, either as a full page or as a pager child,
 * and opens a dialog with a member's details when the view model asks for it. The constructor
 * builds the view model from the course. ViewDidLoad builds the list, activates subscriptions and
 * loads the form. A refresh comes by two paths: a CourseMemberListIsDirty message on the
 * ReactiveUI message bus refetches the member list, and an IsDirty flag seen on resume reloads the
 * whole form.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Media;
using TALTENEX.Fodbold.BLL.Styling;
using TALTENEX.Fodbold.BLL.ViewModels;
using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppUI.Base;
using TALTENEX.Fodbold.Droid.AppUI.Controls;
using TALTENEX.Fodbold.Droid.AppUI.Course.Dialogs;
using Microsoft.Maui.ApplicationModel;
using ReactiveUI;
using AlreTor.BLL;
using AlreTor.BLL.DataSet;
using System;
using System.Reactive.Linq;
using System.Threading;

namespace TALTENEX.Fodbold.Droid.AppUI.Course
{
    public class CourseMembersFragment : FragmentBase, IViewFor<CourseMembersViewModel>
    {
        #region Business properties
        public CourseMembersViewModel ViewModel
        {
            get => (CourseMembersViewModel)BaseViewModel;
            set => BaseViewModel = value; }

        object IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (CourseMembersViewModel)value;
        }
        #endregion

        #region Construction
        [Obsolete("Only to be used by Xamarin")]
        public CourseMembersFragment() { }

        public CourseMembersFragment(PageMode mode, CourseDTO course)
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


            UIFeatures = new UIFeature[] { UIFeature.SectionedListView };
            ViewModel = new CourseMembersViewModel(course) { PageMode = Mode, AssociatedUIFeatures = UIFeatures };
        }
        #endregion

        #region Setup RX
        /// <summary>
        /// The bus message's bool value is ignored, and any such message runs GetCourseMemberList.
        /// ShowPersonDialog is set back to null before the dialog opens, so the next non-null value
        /// counts as a change and opens the dialog again.
        /// </summary>
        protected override void SetupRXValueObservables()
        {
            base.SetupRXValueObservables();

            // We might want to refresh
            valueObservables.Add(MessageBus.Current.Listen<bool>("CourseMemberListIsDirty")
                                        .Subscribe(x => ViewModel.GetCourseMemberList.Execute().Subscribe()));

            // A member has been clicked, show dialog with member info
            valueObservables.Add(ViewModel.WhenAnyValue(vm => vm.ShowPersonDialog)
                                        .WhereNotNull()
                                        .ObserveOn(SynchronizationContext.Current)
                                        .Subscribe((x) => { ViewModel.ShowPersonDialog = null; ShowPersonDialog(); }));
        }
        #endregion

        #region OnResume
        public override void OnResume()
        {
            base.OnResume();

            // The flag is cleared before InitForm, so each dirty mark causes one reload.
            if (ViewModel.IsDirty)
            {
                ViewModel.IsDirty = false;
                ViewModel.InitForm();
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

        #region InitView
        private void InitView()
        {
            RecyclerView = RecyclerViewFactory.Add(SafeView,
                                                   indexPath => ViewModel.SelectedListIndexPath = indexPath,
                                                   UIFeatures);
        }
        #endregion

        #region ShowPersonDialog
        /// <summary>
        /// Queues the work on the main thread, so ViewModel.Member is read when the queued action
        /// runs; it supplies the dialog title and content. Closing the dialog clears Member.
        /// </summary>
        private void ShowPersonDialog()
        {
            MainThread.BeginInvokeOnMainThread((System.Action)delegate
            {
                var person = new FootballDialog<CoursePersonDialogContentView>(ViewModel.Member.PersonName, new CoursePersonDialogContentView(Context, ViewModel.Member, ViewModel.Course, true));
                person.Show();
                person.WillClose += () => ViewModel.Member = null;
            });
        }
        #endregion
    }
}
