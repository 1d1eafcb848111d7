/*
 * Shows the order lines of a club activity as a sectioned list inside the activity pager. The
 * constructor builds a ClubActivityViewModel for the activity and optional contact person and
 * flags it for order lines. ViewDidLoad creates the list, then binds it through SetupRX. Row taps
 * are passed back to the view model, and the view model is cleaned up when the view closes.
 */
using TALTENEX.Fodbold.BLL;
using TALTENEX.Fodbold.BLL.DAL.AppService.DTO;
using TALTENEX.Fodbold.BLL.Styling;

using TALTENEX.Fodbold.Droid.AppLogic.Factory;
using TALTENEX.Fodbold.Droid.AppLogic.Utils;
using TALTENEX.Fodbold.Droid.AppUI.PageHeaders;
using TALTENEX.Fodbold.Droid.AppUI.CommonTiles;

using TALTENEX.Fodbold.BLL.ControlConfiguration;

using AlreTor.BLL.CurrentPlatform;
using AlreTor.BLL.CurrentPlatform.FlexibleScroll;
using AlreTor.BLL.ViewModels;
using AlreTor.BLL.DataSet;

using Android.OS;
using Android.Widget;
using Android.Views;
using AndroidX.Fragment.App;

using ReactiveUI;

using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;

using TALTENEX.Fodbold.Droid.AppUI.ClubActivities.Tiles;
using TALTENEX.Fodbold.BLL.ViewModels.ClubActivities;
using TALTENEX.Fodbold.Droid.AppUI.Base;
 

namespace TALTENEX.Fodbold.Droid.AppUI.ClubActivities.ClubActivitiesItem
{
    public class ClubActivitiesItemOrdersFragment : FragmentBase, IViewFor<ClubActivityViewModel>
    {
        ClubActivityDTO activity;


        public ClubActivityViewModel ViewModel
        {
            get => (ClubActivityViewModel)BaseViewModel;
            set => BaseViewModel = value;
        }
        object? IViewFor.ViewModel
        {
            get => ViewModel;
            set => ViewModel = (ClubActivityViewModel)value;
        }

        /// <summary>
        /// The false argument, together with IsOrderLines, selects the order-line content, where
        /// the info tab passes true and sets IsInfo.
        /// </summary>
        public ClubActivitiesItemOrdersFragment(ClubActivityDTO activity, PersonDTO? contactPerson = null)
        {
            Mode = PageMode.PagerChild;

            PageBackgroundColor = StyleManager.AppColor.BackgroundGray.Color;
            UIFeatures = new[] { UIFeature.SectionedListView };

            ViewModel = new ClubActivityViewModel(activity, false, contactPerson)
            {
                PageMode = Mode,
                AssociatedUIFeatures = UIFeatures
            };

            // Set after the object initializer, so it is applied once PageMode and
            // AssociatedUIFeatures are already assigned.
            ViewModel.IsOrderLines = true;
        }

        /// <summary>
        /// Leaves ViewModel unset; ViewWillClose tolerates that through its null-conditional call.
        /// </summary>
        public ClubActivitiesItemOrdersFragment()
        {
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();

            // OBJECTS IS CREATED HERE:
            InitView();
            // The RecyclerView is created before SetupRX binds data to it.
            SetupRX();
        }

        protected override void ViewWillClose()
        {
            base.ViewWillClose();
            ViewModel?.CleanUp();
        }

        private void InitView() {
            RecyclerView = RecyclerViewFactory.Add(SafeView, indexPath =>
            {
                // Each tap stores the tapped index path on the view model, which acts on the
                // selection.
                ViewModel.SelectedListIndexPath = indexPath;
            }, UIFeatures);
        }
    }



}
